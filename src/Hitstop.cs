/*
 * Freezes play for a moment: Stop sets the time scale to 0 for stopTime seconds of real time,
 * then back to 1.
 */
using UnityEngine;

public class Hitstop : MonoBehaviour
{
	public float stopTime = 0.1f;
	private float stopTimer;

	void Update ()
	{
		if (stopTimer <= 0f) {
			return;
		}
		stopTimer -= Time.unscaledDeltaTime;
		if (stopTimer <= 0f) {
			Time.timeScale = 1f;
		}
	}

	public void Stop ()
	{
		stopTimer = stopTime;
		Time.timeScale = 0f;
	}
}
