/*
 * Counts the round down and shows the whole seconds left. SpeedUp makes it run faster while on,
 * Increase adds time, and at zero it ends the round through the GameManager on "Main Camera". It
 * holds while the game is paused or over, so GameOver is called once.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	public float roundTime = 60f;
	public float increaseBy = 5f;
	public float speedUpBy = 3f;
	private float timeLeft;
	private bool speedUp;
	private SuperTextMesh timerText;

	void Awake ()
	{
		timeLeft = roundTime;
		timerText = GetComponent<SuperTextMesh> ();
	}

	void Update ()
	{
		if (PauseGame.paused || GameManager.gameover) {
			return;
		}
		timeLeft -= speedUp ? Time.deltaTime * speedUpBy : Time.deltaTime;
		if (timeLeft <= 0f) {
			timeLeft = 0f;
			GameObject.Find ("Main Camera").GetComponent<GameManager> ().GameOver ();
		}
		timerText.text = Mathf.CeilToInt (timeLeft).ToString ();
	}

	public void SpeedUp (bool on)
	{
		speedUp = on;
	}

	public void Increase ()
	{
		timeLeft += increaseBy;
	}
}
