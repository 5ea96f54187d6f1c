/*
 * Pushes the camera off its rest position along a kick, scaled down by kickScale, and eases it
 * back each frame.
 */
using UnityEngine;

public class Kickback : MonoBehaviour
{
	public float kickScale = 0.02f;
	public float returnRate = 0.2f;
	private Vector3 restPos;

	void Awake ()
	{
		restPos = transform.position;
	}

	void LateUpdate ()
	{
		transform.position = Vector3.Lerp (transform.position, restPos, returnRate);
	}

	public void Kick (Vector3 kick)
	{
		transform.position = restPos + kick * kickScale;
	}
}
