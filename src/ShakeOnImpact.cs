/*
 * The shake of Screenshake under the name that holes and eyes use.
 */
public class ShakeOnImpact : Screenshake
{
}
