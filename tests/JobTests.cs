// One test a job, each played through the example's board as a player plays it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from RoundTest's fresh board and checks one player-facing behaviour through
/// what Play writes and the scene state it leaves.
/// </summary>
public class JobTests : RoundTest
{
	[Fact]
	public void RoundStartsWithMusicNoGhostsScoreZeroAndTheBonusOnHoleZero ()
	{
		// The 500 is added before the round's first line, and only the 100 added afterwards
		// reaches ScoreText, so starting the round discards the earlier score.
		Find<GameManager> ("Main Camera").ModifyScore (500);
		string output = Play ("1");
		Assert.Contains ("sound gameplay", output);
		Assert.Empty (GameManager.ballList);
		// Of the three holes, only Hole0 holds the bonus at the start.
		Assert.Equal (new[] { true, false, false }, new[] { "Hole0", "Hole1", "Hole2" }.Select (h => Find<Hole> (h).getBonusState ()));
		Find<GameManager> ("Main Camera").ModifyScore (100);
		Play ("1");
		Assert.Equal ("100", Text ("ScoreText"));
	}

	[Fact]
	public void ScoreLabelShowsTheScoreWithThousandsSeparators ()
	{
		Play ("1");
		// 1234567 is shown as "1,234,567", with digits grouped in threes and split by commas.
		Find<GameManager> ("Main Camera").ModifyScore (1234567);
		Play ("1");
		Assert.Equal ("1,234,567", Text ("ScoreText"));
	}

	/// <summary>
	/// Diagonal keys split the push of 4 across both axes: 4 × cos 45° ≈ 2.83, compared to two
	/// decimal places.
	/// </summary>
	[Theory]
	[InlineData ("up", 0f, 4f)]
	[InlineData ("down", 0f, -4f)]
	[InlineData ("up left", -2.83f, 2.83f)]
	[InlineData ("down right", 2.83f, -2.83f)]
	[InlineData ("left", -4f, 0f)]
	[InlineData ("right", 4f, 0f)]
	public void ArrowKeysPushEveryGhostAtTheirAngle (string keys, float x, float y)
	{
		// These lines bring two ghosts, so the push is checked on more than one ghost.
		Play ("140", "275");
		Play ("1 " + keys);
		Assert.Equal (2, GameManager.ballList.Count);
		foreach (GameObject ghost in GameManager.ballList) {
			Assert.Equal (x, Velocity (ghost).x, 2);
			Assert.Equal (y, Velocity (ghost).y, 2);
		}
	}

	/// <summary>
	/// An 80-pixel swipe pushes at 4 in that direction, while a 2-pixel swipe leaves the ghost at
	/// rest.
	/// </summary>
	[Theory]
	[InlineData (0f, 80f, 0f, 4f)]
	[InlineData (80f, 0f, 4f, 0f)]
	[InlineData (-80f, 0f, -4f, 0f)]
	[InlineData (2f, 0f, 0f, 0f)]
	public void SwipesOverTwoPixelsPushGhostsAlongTheSwipe (float x, float y, float pushX, float pushY)
	{
		// Ghost puts the ghost at rest, so any velocity afterwards comes from the swipe.
		GameObject ghost = Ghost (0f, 2f);
		// The touch starts at (10, 10) and ends offset by x and y; for x = 80 it ends at (90, 10).
		Play ("1 touch began 10 10", "1 touch ended " + (10 + x) + " " + (10 + y));
		Assert.Equal (pushX, Velocity (ghost).x, 2);
		Assert.Equal (pushY, Velocity (ghost).y, 2);
	}

	[Fact]
	public void BonusMovesOnAfterAScoreAndInitilizeHoleListHandsItToHoleZero ()
	{
		// Scoring the resting ghost at (-1.5, 9) moves the bonus from Hole0 to Hole1.
		Ghost (-1.5f, 9f);
		Play ("1");
		Assert.False (Find<Hole> ("Hole0").getBonusState ());
		Assert.True (Find<Hole> ("Hole1").getBonusState ());
		// The bonus returning to Hole0 is checked only after the next line.
		Find<GameManager> ("Main Camera").InitilizeHoleList ();
		Play ("1");
		Assert.True (Find<Hole> ("Hole0").getBonusState ());
		Assert.False (Find<Hole> ("Hole1").getBonusState ());
	}

	[Fact]
	public void GhostsSpawnAfterTheStartDelayThenAfterTheWaitThatFillsTheBar ()
	{
		// Nothing spawns during "132"; two more bring the first ghost with the quietest spawn
		// sound, volume 0.20.
		Play ("132");
		Assert.Empty (GameManager.ballList);
		Assert.Contains ("sound spawn1 volume 0.20", Play ("2"));
		Assert.Single (GameManager.ballList);
		Play ("135");
		// Partway through the wait, the bar's fill sits at x = -1.05, within 0.02.
		Assert.Equal (-1.05f, GameObject.Find ("ghostBarFill").transform.position.x, 0.02f);
		// The second ghost comes after 135 + 130 + 10 = 275 more, the same 275 that then brings
		// the third, and each spawn sound is louder than the last.
		Play ("130");
		Assert.Single (GameManager.ballList);
		Assert.Contains ("sound spawn2 volume 0.30", Play ("10"));
		Assert.Equal (2, GameManager.ballList.Count);
		Assert.Contains ("sound spawn3 volume 0.50", Play ("275"));
		Assert.Equal (3, GameManager.ballList.Count);
	}

	[Fact]
	public void ThreeGhostsShakeTheBarThenSpeedUpTheTimerUntilAGhostGoes ()
	{
		// These lines bring three ghosts, yet the bar still rests at (0, 10) until the next 40
		// lines move it.
		Play ("140", "275", "275", "100");
		Vector3 bar = GameObject.Find ("GhostSpawnBar").transform.position;
		Assert.True (bar.x == 0f && bar.y == 10f);
		Play ("40");
		bar = GameObject.Find ("GhostSpawnBar").transform.position;
		Assert.False (bar.x == 0f && bar.y == 10f);
		Play ("150");
		// With three ghosts, 60 lines take 3 off the Timer text; once a ghost is scored, the same
		// 60 take only 1.
		int before = int.Parse (Text ("Timer"));
		Play ("60");
		Assert.Equal (before - 3, int.Parse (Text ("Timer")));
		// A ghost at (0, 5.5) is in a hole's reach, and the count reads 3 again after it is
		// scored.
		Ghost (0f, 5.5f);
		Play ("2");
		Assert.Equal (3, GameManager.ballList.Count);
		before = int.Parse (Text ("Timer"));
		Play ("60");
		Assert.Equal (before - 1, int.Parse (Text ("Timer")));
	}

	[Fact]
	public void SpaceOrATapMovesTheActiveSpawnPointOnAndWraps ()
	{
		// SpawnPoint1 is active once the first ghost has come; space moves it to 2, and a tap
		// wraps it to 0.
		Play ("140");
		Assert.True (Find<SpawnPoint> ("SpawnPoint1").GetActive ());
		Play ("1 space");
		Assert.True (Find<SpawnPoint> ("SpawnPoint2").GetActive ());
		Play ("1 touch began 0 0");
		Assert.True (Find<SpawnPoint> ("SpawnPoint0").GetActive ());
		// Only one of the spawn points tagged SpawnPoint is active at a time.
		Assert.Single (GameObject.FindGameObjectsWithTag ("SpawnPoint"), p => p.GetComponent<SpawnPoint> ().GetActive ());
	}

	[Fact]
	public void SpawnerSettingsChangeTheStartDelayTheWaitAndTheLastGhostCount ()
	{
		GhostSpawner spawner = Find<GhostSpawner> ("GhostSpawnBar");
		// With the start delay at 0.5, 35 lines bring the first ghost, against 134 without this
		// change.
		spawner.SetStartGameTimerMax (0.5f);
		Play ("35");
		Assert.Single (GameManager.ballList);
		// After the speed-up, 255 lines bring the second ghost, where 275 were needed before.
		spawner.speedUpGhostSpawning ();
		Play ("255");
		Assert.Equal (2, GameManager.ballList.Count);
		// With setLastBall (2), 275 lines no longer bring the third ghost; it comes 10 lines
		// later.
		spawner.setLastBall (2);
		Play ("275");
		Assert.Equal (2, GameManager.ballList.Count);
		Play ("10");
		Assert.Equal (3, GameManager.ballList.Count);
	}

	[Fact]
	public void ABonusHoleScoresASlowCloseGhostWithACompliment ()
	{
		// Hole0 holds the bonus here; scoring the ghost at (-1.5, 9.5) plays the bonus sound,
		// shows a compliment with 1100, and clears Hole0's bonus.
		GameObject ghost = Ghost (-1.5f, 9.5f);
		string output = Play ("1");
		Assert.Contains ("sound bonus", output);
		// The compliment is any text without '<' inside a size .9 tag, followed by the points.
		Assert.Matches ("label <size=.9>[^<]+</size> 1100", output);
		// Unity's == reports a destroyed object as null, so this checks that the ghost was
		// removed.
		Assert.True (ghost == null);
		Assert.False (Find<Hole> ("Hole0").getBonusState ());
		Play ("1");
		Assert.Equal ("1,100", Text ("ScoreText"));
	}

	[Fact]
	public void EveryFifthGhostFloatsTheCountDownAndAddsTime ()
	{
		// Four ghosts are scored first so that the fifth is the one checked.
		for (int i = 0; i < 4; i++) {
			Ghost (0f, 5.5f);
			Play ("3");
		}
		Ghost (0f, 5.5f);
		int before = int.Parse (Text ("Timer"));
		string output = Play ("1");
		// The fifth score floats a size 1.3 label reading 5 and raises the Timer text by 4 to 5.
		Assert.Contains ("label <size=1.3>5</size>", output);
		Assert.InRange (int.Parse (Text ("Timer")) - before, 4, 5);
		// The count label is picked from the objects tagged ScoreLabel by its 1.3 size tag, and it
		// must sink over the next 10 lines.
		GameObject count = GameObject.FindGameObjectsWithTag ("ScoreLabel").Single (l => l.GetComponent<SuperTextMesh> ().text.Contains ("1.3"));
		float y = count.transform.position.y;
		Play ("10");
		Assert.True (count.transform.position.y < y);
	}

	[Fact]
	public void AFlipperPullsBackLaunchesAGhostStopsAndReturns ()
	{
		// The ghost sits at (-1.5, 0.2), just above the left flipper's rest height of -1.
		GameObject ghost = Ghost (-1.5f, 0.2f);
		Transform flipper = GameObject.Find ("FlipperLeft").transform;
		// Holding space pulls the flipper below -1.5; the next line without space fires it up at
		// 40, with one shot sound, and lifts the camera above 4.
		Play ("10 space");
		Assert.True (flipper.position.y < -1.5f);
		string output = Play ("1");
		Assert.Equal (40f, Velocity (flipper.gameObject).y);
		Assert.Single (output.Split ('\n'), l => l.StartsWith ("sound shot"));
		Assert.True (GameObject.Find ("Main Camera").transform.position.y > 4f);
		// Two lines later the ghost rises at 10 and the flipper has stopped; ten more bring the
		// flipper back to -1, within 0.1.
		Play ("2");
		Assert.Equal (10f, Velocity (ghost).y, 2);
		Assert.Equal (0f, Velocity (flipper.gameObject).y);
		Play ("10");
		Assert.Equal (-1f, flipper.position.y, 0.1f);
	}

	[Fact]
	public void AHeldChargeSuperchargesTheFlipperWithAHitstop ()
	{
		GameObject ghost = Ghost (-1.5f, 0.2f);
		GameObject flipper = GameObject.Find ("FlipperLeft");
		Material outline = flipper.GetComponent<Renderer> ().material;
		// A 20-line hold, against 10 above, charges the flipper: its outline widens to 0.25, the
		// release freezes time for 7 lines, and the ghost leaves at 15 instead of 10.
		Play ("20 space");
		Assert.Equal (0.25f, outline.GetFloat ("_OutlineWidth"));
		Play ("1");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (flipper.GetComponent<Player> ().GetSuperHit ());
		Play ("7");
		Assert.Equal (1f, Time.timeScale);
		Play ("2");
		Assert.Equal (15f, Velocity (ghost).y, 2);
		// One line after the hit, both the super hit and the outline reset.
		Play ("1");
		Assert.False (flipper.GetComponent<Player> ().GetSuperHit ());
		Assert.Equal (0f, outline.GetFloat ("_OutlineWidth"));
	}

	[Fact]
	public void TheBumperSoundsOnEveryHitAndScoresOnlyAfterItsDelay ()
	{
		GameObject ghost = Ghost (-1.5f, 5f);
		string output = Play ("1");
		Assert.Contains ("sound bump", output);
		Assert.Contains ("label 250", output);
		// Moving the ghost off and back gives a second hit that still sounds but shows no label,
		// so the score stays 250.
		Ghost (-1.5f, 7f);
		Play ("1");
		Ghost (-1.5f, 5f);
		output = Play ("1");
		Assert.Contains ("sound bump", output);
		Assert.DoesNotContain ("label", output);
		Assert.Equal ("250", Text ("ScoreText"));
		// After setScore (0) and a 60-line gap, a fresh hit writes nothing that contains bump.
		Find<ScoreGimmick> ("Bumper").setScore (0);
		Ghost (-1.5f, 7f);
		Play ("60");
		Ghost (-1.5f, 5f);
		Assert.DoesNotContain ("bump", Play ("1"));
	}

	[Fact]
	public void GhostIconsLightOnePerGhost ()
	{
		GhostCounter counter = Find<GhostCounter> ("GhostCounter");
		// After each group of lines, the icons showing ghostOn match the ghost count, which ends
		// at three.
		foreach (string frames in new[] { "1", "140", "275", "275" }) {
			Play (frames);
			Assert.Equal (GameManager.ballList.Count, counter.ghostSprite.Count (s => s.sprite == counter.ghostOn));
		}
		Assert.Equal (3, GameManager.ballList.Count);
	}

	[Fact]
	public void EyesFollowTheNearestGhostCloseWhenNoneIsNearAndReopenWithAShake ()
	{
		Animator eyes = Find<Animator> ("Eyes");
		GameObject ghost = Ghost (0f, 2f);
		Play ("1");
		Assert.True (eyes.GetBool ("EyesOpen"));
		// A ghost at (0, 2) draws the pupils left of x = 4.
		Assert.True (GameObject.Find ("pupils").transform.position.x < 4f);
		Ghost (-3f, 2f);
		// With the ghost at (-3, 2), the eyes stay open for 230 lines and close within 20 more.
		Play ("230");
		Assert.True (eyes.GetBool ("EyesOpen"));
		Play ("20");
		Assert.False (eyes.GetBool ("EyesOpen"));
		// A ghost at (3, 4) reopens them within 2 lines, and the Eyes object is moved off x = 4.
		Ghost (3f, 4f);
		Play ("2");
		Assert.True (eyes.GetBool ("EyesOpen"));
		Assert.NotEqual (4f, GameObject.Find ("Eyes").transform.position.x);
	}

	[Fact]
	public void WhenTheTimerRunsOutTheRoundEndsAndPassesScoreAndTime ()
	{
		Play ("1");
		Find<GameManager> ("Main Camera").ModifyScore (300);
		// Lines are played until gameover; then the Timer reads 0, ghosts are cleared, and the UI
		// animator's Gameover flag is set.
		while (!GameManager.gameover) {
			Play ("1");
		}
		Assert.Equal ("0", Text ("Timer"));
		Assert.Empty (GameManager.ballList);
		Assert.True (Find<Animator> ("GameplayUI").GetBool ("Gameover"));
		// A new ScoreHandler reads back 300 and the time as Board.frame / 60, compared to whole
		// numbers.
		ScoreHandler scoreHandler = new ScoreHandler ();
		Assert.Equal (300, scoreHandler.getScore ());
		Assert.Equal (Board.frame / 60f, scoreHandler.getTime (), 0);
		// No ghost appears in the 300 lines after the end.
		Play ("300");
		Assert.Empty (GameManager.ballList);
	}

	[Fact]
	public void EscapePausesAndResumes ()
	{
		Play ("140", "1 escape");
		Assert.True (PauseGame.paused);
		string time = Text ("Timer");
		// While paused, 300 lines and space leave the Timer, the single ghost and the left flipper
		// at -1 unchanged.
		Play ("300", "1 space");
		Assert.Equal (time, Text ("Timer"));
		Assert.Single (GameManager.ballList);
		Assert.Equal (-1f, GameObject.Find ("FlipperLeft").transform.position.y);
		// Escape and 120 lines resume the countdown.
		Play ("1 escape", "120");
		Assert.False (PauseGame.paused);
		Assert.NotEqual (time, Text ("Timer"));
	}

	[Fact]
	public void GizmosDrawTheFlipperGuidesAndTheEyeRange ()
	{
		// Turning the right flipper to 90° moves its guide; each gizmo prints its colour and
		// endpoints, with magenta as (1, 0, 1) and green as (0, 1, 0).
		GameObject.Find ("FlipperRight").transform.eulerAngles = new Vector3 (0f, 0f, 90f);
		string output = Play ("gizmos");
		Assert.Contains ("gizmo RGBA(1.000, 0.000, 1.000, 1.000) (-3.00, -1.60, 0.00) to (0.00, -1.60, 0.00)", output);
		Assert.Contains ("gizmo RGBA(0.000, 1.000, 0.000, 1.000) (-3.00, -0.57, 0.00) to (0.00, -0.57, 0.00)", output);
		Assert.Contains ("gizmo RGBA(1.000, 0.000, 1.000, 1.000) (2.10, -2.50, 0.00) to (2.10, 0.50, 0.00)", output);
		// These two lines cross at (4, 4) and reach 5 to each side, the eye range.
		Assert.Contains ("gizmo RGBA(1.000, 0.000, 1.000, 1.000) (9.00, 4.00, 0.00) to (-1.00, 4.00, 0.00)", output);
		Assert.Contains ("gizmo RGBA(1.000, 0.000, 1.000, 1.000) (4.00, -1.00, 0.00) to (4.00, 9.00, 0.00)", output);
	}
}
