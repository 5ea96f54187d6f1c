/*
 * A portal that scores a ghost once the ghost is slow and close enough inside it. It plays a
 * sound, spawns a floating score label and, in bonus mode, adds a compliment and 1000 to the shown
 * value. It hands the ghost to Ball.scoreBall and drops its own bonus so GameManager can pass it
 * on. When ScoreHandler's ghost count is a multiple of five, it shows that count and extends the
 * Timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hole : MonoBehaviour
{
	private Animator animation;
	private GameObject bigParticle;
	private GameObject smallParticle;
	private bool bonusOn;
	public List<string> compliments;
	public GameObject scoreBling;
	public AudioClip[] bonusSound;
	public AudioClip[] noBonusSound;
	GameManager gameManager = new GameManager ();
	ScoreHandler scoreHandler = new ScoreHandler ();
	int scoreBonus = 1000;
	private Timer timer;

	void Awake ()
	{
		// Default compliments are used only when none were set in the inspector.
		if (compliments.Count == 0) {
			compliments = new List<string> (new string[] {
				"Nice!",
				"Great!",
				"Awesome!",
				"Rad!",
				"Wow!",
				"Fantastic!",
				"Perfect!",
				"Cool!",
				"Noice!",
				"Swish!",
				"Slam Dunk!",
				"Well Done!",
				"Yass!",
				"Marvelous!",
				"Aww Yiss!",
				"Yuh!",
				"Coolio!",
				"Groovy!",
				"Incredible!",
				"Chill!",
				"Sick!",
				"Epic!",
				"Boss!",
				"Birdy!",
				"Ace!",
				"Busted!",
				"Yeaaah!",
			});
		}
		// The Timer is optional; without one, the every-fifth-ghost step skips Increase.
		if(GameObject.Find("Timer")!=null){
			timer = GameObject.Find ("Timer").gameObject.GetComponent<Timer> ();

		}
		animation = GetComponent<Animator> ();
		bigParticle = transform.Find ("bigParticle").gameObject;
		smallParticle = transform.Find ("smallParticle").gameObject;
		// Every hole starts as a plain portal; GameManager picks which hole gets the bonus.
		SetBonusBool (false);
	}

	void LateUpdate ()
	{
	}

	void OnTriggerStay2D (Collider2D ball)
	{
		float ballDistance = Vector3.Distance (ball.transform.position, transform.position);
		if (ball.tag == "Ball") {
			// A stay trigger is checked each physics step while the ghost overlaps, so the ghost
			// is scored on the first step its speed is under 8 and it is within 1.1 units of the
			// centre.
			if (ball.attachedRigidbody.velocity.magnitude < 8f && ballDistance < 1.1) {
				if (bonusOn) {
					Camera.main.GetComponent<SoundManager> ().RandomizeSfx (0.35f, 1, 1, bonusSound);
				} else {
					Camera.main.GetComponent<SoundManager> ().RandomizeSfx (0.35f, 0.9f, 0.9f, noBonusSound);
				}
				GameObject bling = Instantiate (scoreBling, transform.position, Quaternion.identity);
				string boni = bonusOn ? "<size=.9>" + compliments [Random.Range (0, compliments.Count)] + "</size>\n" : string.Empty;
				int val = bonusOn ? ball.GetComponent<Ball> ().GetValue () + scoreBonus :
					ball.GetComponent<Ball> ().GetValue ();
				bling.GetComponent<TextBling> ().SetUIText (boni + val.ToString (), true);
				bling.GetComponent<TextBling> ().SetLifeSpan (1.5f);
				ball.GetComponent<Ball> ().scoreBall (bonusOn);
				// Zero also passes this check, as does any multiple of five.
				if (scoreHandler.getGhostCount () % 5 == 0) {
					GameObject bling2 = Instantiate (scoreBling, transform.position, Quaternion.identity);
					bling2.GetComponent<TextBling> ().FloatDown ();
					bling2.GetComponent<TextBling> ().SetLifeSpan (1.5f);
					bling2.GetComponent<TextBling> ().SetUIText ("<size=1.3>" + scoreHandler.getGhostCount () + "</size>", false);
					if (timer != null) {
						timer.Increase ();
					}
				}
				SetBonusBool (false);
			}
		}
	}

	/// <summary>
	/// Each call, including the one in Awake, swaps the big and small particles, sets the animator
	/// flag and shakes the hole.
	/// </summary>
	public void SetBonusBool (bool _bonus)
	{
		bonusOn = _bonus;
		bigParticle.SetActive (_bonus);
		smallParticle.SetActive (!_bonus);
		animation.SetBool ("BigPortal", _bonus);
		GetComponent<ShakeOnImpact> ().ShakeMe ();
	}

	public bool getBonusState ()
	{
		return bonusOn;
	}
}
