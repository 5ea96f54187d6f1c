/*
 * Gives points for ghost hits on a bumper-like object, through either a collision or a trigger
 * depending on scoreOnCollision. A sound plays on every hit, but points and a label appear only if
 * more than delayLimit seconds have passed since the last scored hit. Points go into GameManager's
 * shared static score.
 */
using UnityEngine;

public class ScoreGimmick : MonoBehaviour
{
	public GameObject scoreBling;
	public int scoreValue;
	/// <summary>
	/// Grows each frame and is reset on each scored hit, so hits within delayLimit of each other
	/// score once.
	/// </summary>
	private float delay=0;
	public float delayLimit=.5f;
	public AudioClip[] Efx;
	public float PitchHigh=1.1f;
	public float PitchLow=.9f;
	public bool scoreOnImpact = true;
	/// <summary>
	/// ModifyScore changes only static fields, so this instance adds to the same score as the
	/// scene's GameManager.
	/// </summary>
	GameManager gameManager = new GameManager ();
	public bool scoreOnCollision=true;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		delay += Time.deltaTime;
	}

	/// <summary>
	/// scoreOnCollision decides which handler is live: true uses this one and false uses the
	/// trigger handler below.
	/// </summary>
	void OnCollisionEnter2D(Collision2D ball){
		if (!scoreOnCollision) {
			return;
		}
		if (!scoreOnImpact) {
			return;
		}
		if (ball.gameObject.tag != "Ball") {
			return;
		}
		scoreIt ();
	}
	void OnTriggerEnter2D(Collider2D ball){
		if (scoreOnCollision) {
			return;
		}
		if (!scoreOnImpact) {
			return;
		}
		if (ball.gameObject.tag != "Ball") {
			return;
		}
		scoreIt ();
	}

	/// <summary>
	/// A scoreValue of 0 mutes the object entirely; otherwise the sound plays even when the delay
	/// withholds the points.
	/// </summary>
	public void scoreIt ()
	{
		if (scoreValue == 0) {
			return;
		}
		Camera.main.GetComponent<SoundManager> ().RandomizeSfx (0.35f, PitchLow, PitchHigh, Efx);
		if (delay > delayLimit) {
			GameObject bling = Instantiate (scoreBling, transform.position, Quaternion.identity);
			bling.GetComponent<TextBling> ().SetUIText (scoreValue.ToString(), true);
			gameManager.ModifyScore (scoreValue);
			delay = 0;
		}
	}

	public void setScore(int _scoreValue){
		scoreValue = _scoreValue;
	}
}
