/*
 * The Escape key pauses and resumes the game; the other scripts hold while paused is set.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
	static public bool paused;

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			paused = !paused;
		}
	}
}
