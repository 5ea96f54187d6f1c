/*
 * Spawns ghosts at a rotating spawn point on a per-count timer that fills a bar. After a start
 * delay it spawns at once when no ghost is left, then waits ballSpawnTimerMax[count - 1] before
 * each further spawn. At three ghosts it shakes past half the wait, and when the wait runs out it
 * speeds up the Timer instead of spawning, undoing this once a ghost is removed. Taps and Space
 * move the active spawn point to the next one.
 */
using UnityEngine;

public class GhostSpawner : MonoBehaviour
{
	public GameObject[] balls;
	/// <summary>
	/// Static, so every spawner shares these waits, indexed by ghost count minus 1; Awake resets
	/// all three to 4.5.
	/// </summary>
	static float[] ballSpawnTimerMax = new float[3];
	public AudioClip[] spawnSounds;
	private float ballSpawnTimerFull=4.5f;
	private float ballSpawnTimer;
	private float ballSpawnSpeedUpBy=0.3f;
	private float lastBallSpawnModifier=0.25f;
	private int lastBallCount=3;
	private float startGameTimerMax=2.2f;
	private GameObject barFill;
	private GameObject barOutline;
	private Vector3 barFillPos;
	private Vector3 barEmptyPos;
	private GameObject[] spawnList;
	private bool startGame;
	private float startGameTimer;
	private Timer timer;
	private bool speedup;
	// Use this for initialization
	void Awake ()
	{
		barFill = GameObject.Find ("ghostBarFill").gameObject;
		barOutline = GameObject.Find ("GhostBar").gameObject;
		spawnList = GameObject.FindGameObjectsWithTag ("SpawnPoint");
		barFillPos = barFill.transform.position;
		barEmptyPos = barFill.transform.position;
		// The empty bar sits 2.1 units left of its full position, and the bar fills by lerping
		// between the two.
		barEmptyPos.x -= 2.1f;
		timer = GameObject.Find ("Timer").gameObject.GetComponent<Timer> ();
		for (int i = 0; i < 3; i++) {
			ballSpawnTimerMax [i] = ballSpawnTimerFull;
		}
		barFill.transform.position = barEmptyPos;
		PrimeSpawnPoints ();
		// A random point is activated and then advanced once, so play starts at the point after
		// the random pick.
		tickSpawnPoints ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PauseGame.paused) {
			return;
		}
		if (GameManager.gameover == true) {
			return;
		}
		int ballCurrent = GameManager.ballList.Count;
		if (startGame == false) {
			startGameTimer += Time.deltaTime;
			if (startGameTimer >= startGameTimerMax) {
				startGame = true;
			}
			return;
		} else if (ballCurrent == 0) {
			SpawnGhost ();
			return;
		}

		// At lastBallCount ghosts the wait gets 0.25 extra, e.g. 4.5 + 0.25 = 4.75; the bar below
		// uses the wait without it, so it reads full at 4.5 because Lerp clamps.
		float timerMaxWait=GameManager.ballList.Count==lastBallCount ? 
			ballSpawnTimerMax[ballCurrent-1]+lastBallSpawnModifier : ballSpawnTimerMax[ballCurrent-1];
		ballSpawnTimer += Time.deltaTime;
		barFill.transform.position = Vector3.Lerp (barEmptyPos, barFillPos, ballSpawnTimer / ballSpawnTimerMax [ballCurrent - 1]);
		// With three ghosts and a 4.5 second wait, shaking starts once the timer passes 2.25.
		if (ballSpawnTimer > ballSpawnTimerMax [2] / 2f && GameManager.ballList.Count == 3) {
			GetComponent<Screenshake> ().Shake ();
		}
		if (ballCurrent < 3 && speedup) {
			timer.SpeedUp (false);
			speedup = false;
		}
		// The timer is not reset on speed-up: if it stands at 4.8 and a ghost is removed, the next
		// frame clears speedup and, since 4.8 > 4.5, spawns straight away.
		if (ballSpawnTimer > timerMaxWait&&speedup==false) {
			if (ballCurrent < 3) {
				SpawnGhost ();
			} else {
				barFill.transform.position = barFillPos;
				speedup = true;
				timer.SpeedUp (true);
			}
		}
		if (Input.touchCount > 0) {
			var t = Input.touches [0];
			if (t.phase == TouchPhase.Began) {
				tickSpawnPoints ();
			}
		}
		if (Input.GetKeyDown(KeyCode.Space)) {
			tickSpawnPoints ();
		}
	}

	/// <summary>
	/// Spawns at most one ghost, at the first active point with up to 0.1 random jitter, and resets
	/// the timer even when nothing spawns; the sound gets louder with the new count.
	/// </summary>
	private void SpawnGhost ()
	{
		ballSpawnTimer = 0f;
		bool hasSpawned = false;
		for (int i = 0; i < spawnList.Length; i++) {
			if (spawnList [i].GetComponent<SpawnPoint> ().GetActive () && hasSpawned == false && GameManager.ballList.Count<3) {
				hasSpawned = true;
				GameObject ball = balls [Random.Range (0, balls.Length)];
				GameObject newBall = Instantiate (ball, new Vector3 (spawnList [i].gameObject.transform.position.x + Random.Range (-0.1f, 0.1f), spawnList [i].gameObject.transform.position.y + Random.Range (-0.1f, 0.1f)), Quaternion.identity);
				GameManager.ballList.Add (newBall);
				if (GameManager.ballList.Count == 1) {
					Camera.main.GetComponent<SoundManager> ().PlaySingle (spawnSounds [0], 0.2f, 1f, 1f);
				} else if (GameManager.ballList.Count == 2) {
					Camera.main.GetComponent<SoundManager> ().PlaySingle (spawnSounds [1], 0.3f, 1f, 1f);
				} else if (GameManager.ballList.Count == 3) {
					Camera.main.GetComponent<SoundManager> ().PlaySingle (spawnSounds [2], 0.5f, 1f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// Activates the point after the last active one and wraps: with 4 points, 3 is followed by 0.
	/// If none is active, index 1 becomes active.
	/// </summary>
	private void tickSpawnPoints ()
	{
		int lastActive = 0;
		for (int i = 0; i < spawnList.Length; i++) {
			if (spawnList [i].GetComponent<SpawnPoint> ().GetActive ()) {
				lastActive = i;
			}
			spawnList [i].GetComponent<SpawnPoint> ().MakeInactive ();
		}
		int nextActive = ++lastActive;
		if (nextActive > spawnList.Length - 1) {
			nextActive = 0;
		}
		spawnList [nextActive].GetComponent<SpawnPoint> ().MakeActive ();
	}

	public void PrimeSpawnPoints ()
	{
		for (int i = 0; i < spawnList.Length; i++) {
			spawnList [i].GetComponent<SpawnPoint> ().MakeInactive ();
		}
		spawnList [Random.Range (0, spawnList.Length)].GetComponent<SpawnPoint> ().MakeActive ();
	}

	/// <summary>
	/// Shortens the wait for the current count by 0.3; needs at least one ghost, since the index is
	/// count minus 1.
	/// </summary>
	public void speedUpGhostSpawning ()
	{
		ballSpawnTimerMax [GameManager.ballList.Count - 1] -= ballSpawnSpeedUpBy;
	}

	public void setLastBall (int _lastBallCount)
	{
		lastBallCount = _lastBallCount;
	}

	public void SetStartGameTimerMax (float set)
	{
		startGameTimerMax = set;
	}
}
