/*
 * Keeps the count of scored ghosts, and the score and play time of a finished round. The values
 * are static, so every ScoreHandler that GameManager, Hole and Ball make shares them.
 */
public class ScoreHandler
{
	private static int ghostCount;
	private static int score;
	private static int time;

	public void resetGhostCount ()
	{
		ghostCount = 0;
	}

	public int getGhostCount ()
	{
		return ghostCount;
	}

	public void addGhostCount ()
	{
		ghostCount++;
	}

	public void setScore (int _score)
	{
		score = _score;
	}

	public int getScore ()
	{
		return score;
	}

	public void setTime (int _time)
	{
		time = _time;
	}

	public int getTime ()
	{
		return time;
	}
}
