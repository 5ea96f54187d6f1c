/*
 * Runs a round: it holds the shared score and ghost list, turns arrow keys and touch swipes into
 * one push angle for every ghost, and keeps exactly one hole in bonus mode by moving the bonus to
 * the next hole whenever none has it. Other scripts read the static ballList and gameover fields
 * and add points through ModifyScore. GameOver freezes all of this and passes score and time to
 * ScoreHandler.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Static, so ModifyScore on any GameManager instance adds to this one total.
	/// </summary>
	private static int score = 0;
	private SuperTextMesh scoreText;
	private GameObject gameplayUI;
	private ScoreHandler scoreHandler = new ScoreHandler ();
	private GameObject[] holeList;
	private float timePlayed;
	private int lastBonusHole = -1;
	private Vector2 swipeStartPos = new Vector2 ();
	private Vector2 swipeEndPos = new Vector2 ();

	private int oldScore;
	static public List<GameObject> ballList = null;
	static public bool gameover;
	// Use this for initialization
	void Start ()
	{
		MusicManager.FindMusicManager ().PlayGameplayMusic (false);
		holeList = GameObject.FindGameObjectsWithTag ("Hole");
		scoreText = GameObject.Find ("ScoreText") != null ? GameObject.Find ("ScoreText").GetComponent<SuperTextMesh> () : null;
		gameplayUI = GameObject.Find ("GameplayUI");
		scoreHandler.resetGhostCount ();
		gameover = false;
		ballList = new List<GameObject> ();
		GameObject[] tmpBalls = GameObject.FindGameObjectsWithTag ("Ball");
		foreach (GameObject tmpBall in tmpBalls) {
			ballList.Add (tmpBall);
		}
		score = 0;
	}
	
	void Update ()
	{
		if (PauseGame.paused) {
			return;
		}
		if (gameover == true) {
			return;
		}
		timePlayed += Time.deltaTime;
		// The label is rewritten only when the score changes, and is never rewritten while it is
		// 0; for example 12500 shows as "12,500".
		if (score != 0 && oldScore != score) {
			oldScore = score;
			if (scoreText != null) {
				scoreText.text = score.ToString ("###,###,###");
			}
		}
		BallHandling ();
		BonusHoleHandling ();
	}

	public void ModifyScore (int amount)
	{
		if (gameover == true) {
			return;
		}
		score += amount;
	}

	void BallHandling ()
	{
		// Walks backward so RemoveAt does not shift entries still to be checked; destroyed ghosts
		// compare equal to null here.
		for (int i = ballList.Count - 1; i > -1; i--) {
			if (ballList [i] == null) {
				ballList.RemoveAt (i);
			}
		}
		// Up gives 0, Down 180, Left 90 and Right -90; Left or Right pressed with Up or Down gives
		// the angle halfway between, so Up+Left gives 45 and Down+Right gives -135.
		int dir = -1;
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			dir = 0;
		} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			dir = 180;
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			dir = dir == -1 ? 90 : (dir == 0 ? 45 : 135);
		} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			dir = dir == -1 ? -90 : (dir == 0 ? -45 : -135);
		}
		if (dir != -1) {
			for (int i = 0; i < ballList.Count; i++) {
				ballList [i].GetComponent<Ball> ().swipeBall (dir);
			}
		}
		if (Input.touchCount > 0) {
			var t = Input.touches [0];
			switch (t.phase) {
			case TouchPhase.Began:
				swipeStartPos = t.position;
				break;
			
			case TouchPhase.Ended:
				swipeEndPos = t.position;
				if (Vector2.Distance (swipeStartPos, swipeEndPos) > 2f) {
					// Angle in degrees, with 0 meaning up: an upward swipe gives Atan2(0, +) = 0,
					// a rightward swipe gives -90 and a leftward one gives 90, matching the key
					// directions. Swipes of 2 pixels or less are ignored.
					float angle = Mathf.Atan2 (swipeStartPos.x - swipeEndPos.x, swipeEndPos.y - swipeStartPos.y) * Mathf.Rad2Deg;
					for (int i = 0; i < ballList.Count; i++) {
						ballList [i].GetComponent<Ball> ().swipeBall (angle);
					}
				}
				break;
			}
		}
	}

	void BonusHoleHandling ()
	{
		bool bonusOn = false;
		// If several holes are in bonus mode, lastBonusHole ends up as the highest such index.
		for (int i = 0; i < holeList.Length; i++) {
			if (holeList [i].GetComponent<Hole> ().getBonusState () == true) {
				bonusOn = true;
				lastBonusHole = i;
			}
		}
		// Hole clears its own bonus when a ghost is scored, so the next Update moves the bonus on
		// by one and wraps around: with 3 holes, index 2 is followed by 0, and the starting -1
		// gives 0.
		if (bonusOn == false) {
			int nextHole = lastBonusHole + 1;
			if (nextHole > holeList.Length - 1) {
				nextHole = 0;
			}
			holeList [nextHole].GetComponent<Hole> ().SetBonusBool (true);
		}
	}

	/// <summary>
	/// Clears the bonus on every hole and resets lastBonusHole, so the next Update hands the bonus
	/// to hole 0.
	/// </summary>
	public void InitilizeHoleList ()
	{
		print ("init holes");
		holeList = GameObject.FindGameObjectsWithTag ("Hole");
		print ("holeList length: " + holeList.Length);
		lastBonusHole = -1;
		for (int i = 0; i < holeList.Length; i++) {
			print ("hole made small");
			holeList [i].GetComponent<Hole> ().SetBonusBool (false);
		}
	}

	/// <summary>
	/// Only empties the list and does not destroy the ghosts. Setting gameover stops Update,
	/// ModifyScore and the other scripts that check it, and the play time is rounded to whole
	/// seconds.
	/// </summary>
	public void GameOver ()
	{
		for (int i = ballList.Count - 1; i > -1; i--) {
			ballList.RemoveAt (i);
		}
		gameover = true;
		gameplayUI.GetComponent<Animator> ().SetTrigger ("Gameover");
		scoreHandler.setScore (score);
		scoreHandler.setTime (Mathf.RoundToInt (timePlayed));
	}
}
