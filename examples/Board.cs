/*
 * Does the engine's part for a round: builds the board's scene in code, as a scene file would
 * hold it, and plays frames from lines of typed input. Each line is a frame count and what is held
 * for those frames: keys (space, escape, up, down, left, right), a key being down on the first of
 * the frames, and "touch PHASE X Y"; the line "gizmos" draws the editor gizmos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Board
{
	public static int frame;
	private static HashSet<GameObject> labelsSeen = new HashSet<GameObject> ();

	public static void Build ()
	{
		FrameLoop.Reset (1);
		frame = 0;
		labelsSeen.Clear ();
		Sprite blank = new Sprite { name = "blank" };
		Sprite lit = new Sprite { name = "lit" };

		GameObject mainCamera = Make ("Main Camera", 0f, 4f, "MainCamera");
		mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<AudioSource> ();
		mainCamera.AddComponent<SoundManager> ();
		mainCamera.AddComponent<Hitstop> ();
		mainCamera.AddComponent<Kickback> ();
		mainCamera.AddComponent<GameManager> ();
		GameObject music = Make ("MusicManager", 0f, 0f);
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicManager> ().gameplayMusic = Clip ("gameplay");
		GameObject timer = Make ("Timer", -3f, 11f);
		timer.AddComponent<SuperTextMesh> ();
		timer.AddComponent<Timer> ();
		Make ("ScoreText", 3f, 11f).AddComponent<SuperTextMesh> ().text = "0";
		Make ("GameplayUI", 0f, 4f).AddComponent<Animator> ();
		Make ("PauseButton", 4f, 11f).AddComponent<PauseGame> ();

		float[,] spawnPoints = { { -1.5f, 0.2f }, { 0f, 2f }, { 1.5f, 0.2f } };
		for (int i = 0; i < spawnPoints.GetLength (0); i++) {
			GameObject point = Make ("SpawnPoint" + i, spawnPoints [i, 0], spawnPoints [i, 1], "SpawnPoint");
			point.AddComponent<SpriteRenderer> ();
			SpawnPoint spawnPoint = point.AddComponent<SpawnPoint> ();
			spawnPoint.activeSprite = lit;
			spawnPoint.inactiveSprite = blank;
		}
		Make ("ghostBarFill", 0f, 10f).AddComponent<SpriteRenderer> ().sprite = blank;
		Make ("GhostBar", 0f, 10f).AddComponent<SpriteRenderer> ().sprite = blank;
		GameObject ghostPrefab = FrameLoop.Prefab ("Ghost");
		ghostPrefab.tag = "Ball";
		ghostPrefab.AddComponent<Rigidbody2D> ().drag = 1f;
		ghostPrefab.AddComponent<Collider2D> ().radius = 0.4f;
		ghostPrefab.AddComponent<SpriteRenderer> ().sprite = blank;
		ghostPrefab.AddComponent<Ball> ();
		GameObject labelPrefab = FrameLoop.Prefab ("ScoreLabel");
		labelPrefab.tag = "ScoreLabel";
		labelPrefab.AddComponent<SuperTextMesh> ();
		labelPrefab.AddComponent<TextBling> ();
		GameObject spawnBar = Make ("GhostSpawnBar", 0f, 10f);
		spawnBar.AddComponent<Screenshake> ();
		GhostSpawner spawner = spawnBar.AddComponent<GhostSpawner> ();
		spawner.balls = new[] { ghostPrefab };
		spawner.spawnSounds = Clips ("spawn1", "spawn2", "spawn3");

		// The left column runs from a flipper past the bumper into hole 0, the middle one from
		// spawn point 1 into hole 1.
		float[,] holes = { { -1.5f, 9f }, { 0f, 5.5f }, { 1.5f, 9f } };
		for (int i = 0; i < holes.GetLength (0); i++) {
			GameObject hole = Make ("Hole" + i, holes [i, 0], holes [i, 1], "Hole");
			Make ("bigParticle", holes [i, 0], holes [i, 1], parent: hole);
			Make ("smallParticle", holes [i, 0], holes [i, 1], parent: hole);
			hole.AddComponent<Animator> ();
			hole.AddComponent<ShakeOnImpact> ();
			Collider2D portal = hole.AddComponent<Collider2D> ();
			portal.isTrigger = true;
			portal.radius = 1f;
			Hole script = hole.AddComponent<Hole> ();
			script.scoreBling = labelPrefab;
			script.bonusSound = Clips ("bonus");
			script.noBonusSound = Clips ("portal");
		}
		foreach (float x in new[] { -1.5f, 1.5f }) {
			GameObject flipper = Make (x < 0 ? "FlipperLeft" : "FlipperRight", x, -1f, "Player");
			flipper.AddComponent<SpriteRenderer> ().sprite = blank;
			flipper.AddComponent<Rigidbody2D> ();
			flipper.AddComponent<Collider2D> ().radius = 0.6f;
			flipper.AddComponent<Player> ().ShotSounds = Clips ("shot1", "shot2");
		}
		GameObject bumper = Make ("Bumper", -1.5f, 5f);
		bumper.AddComponent<Collider2D> ();
		ScoreGimmick gimmick = bumper.AddComponent<ScoreGimmick> ();
		gimmick.scoreBling = labelPrefab;
		gimmick.scoreValue = 250;
		gimmick.Efx = Clips ("bump");

		GameObject counterObject = Make ("GhostCounter", 3f, 10f);
		SpriteRenderer[] icons = new SpriteRenderer[3];
		for (int i = 0; i < icons.Length; i++) {
			icons [i] = Make ("GhostIcon" + i, 2.5f + i * 0.5f, 10f, parent: counterObject).AddComponent<SpriteRenderer> ();
		}
		GhostCounter counter = counterObject.AddComponent<GhostCounter> ();
		counter.ghostOn = lit;
		counter.ghostOff = blank;
		counter.ghostSprite = icons;
		GameObject eyes = Make ("Eyes", 4f, 4f);
		Make ("pupils", 4f, 4f, parent: eyes);
		eyes.AddComponent<Animator> ();
		eyes.AddComponent<ShakeOnImpact> ();
		eyes.AddComponent<EyeBlinking> ();
	}

	public static GameObject Make (string name, float x, float y, string tag = "Untagged", GameObject parent = null)
	{
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.position = new Vector3 (x, y);
		if (parent != null) {
			made.transform.SetParent (parent.transform);
		}
		return made;
	}

	private static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	private static AudioClip[] Clips (params string[] names)
	{
		return names.Select (Clip).ToArray ();
	}

	/// <summary>
	/// Plays one line of input, writing each score label as it appears.
	/// </summary>
	public static void Play (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words [0] == "gizmos") {
			FrameLoop.DrawGizmos ();
			return;
		}
		List<KeyCode> keys = new List<KeyCode> ();
		List<Touch> touches = new List<Touch> ();
		for (int i = 1; i < words.Length; i++) {
			if (words [i] == "touch") {
				touches.Add (new Touch {
					phase = Enum.Parse<TouchPhase> (words [i + 1], true),
					position = new Vector2 (float.Parse (words [i + 2], CultureInfo.InvariantCulture), float.Parse (words [i + 3], CultureInfo.InvariantCulture))
				});
				i += 3;
			} else {
				keys.Add (Enum.TryParse (words [i], true, out KeyCode key) ? key : Enum.Parse<KeyCode> (words [i] + "Arrow", true));
			}
		}
		for (int i = 0; i < int.Parse (words [0]); i++) {
			FrameLoop.Step (keys, i == 0 ? keys : new List<KeyCode> (), touches.ToArray ());
			frame++;
			foreach (GameObject label in GameObject.FindGameObjectsWithTag ("ScoreLabel").Where (labelsSeen.Add)) {
				Console.WriteLine ("label " + label.GetComponent<SuperTextMesh> ().text.Replace ("\n", " "));
			}
		}
	}

	public static string Status ()
	{
		GhostCounter counter = GameObject.Find ("GhostCounter").GetComponent<GhostCounter> ();
		GameObject spawnPoint = GameObject.FindGameObjectsWithTag ("SpawnPoint").FirstOrDefault (p => p.GetComponent<SpawnPoint> ().GetActive ());
		return string.Format ("{0:0.00}s | score {1} | time {2} | ghosts [{3}] | icons {4} | spawn {5} | bonus {6} | eyes {7} | {8}{9}",
			frame * FrameLoop.frameTime,
			GameObject.Find ("ScoreText").GetComponent<SuperTextMesh> ().text,
			GameObject.Find ("Timer").GetComponent<SuperTextMesh> ().text,
			string.Join (" ", GameManager.ballList.Select (b => b.transform.position)),
			counter.ghostSprite.Count (s => s.sprite == counter.ghostOn),
			spawnPoint?.name,
			string.Join (" ", GameObject.FindGameObjectsWithTag ("Hole").Where (h => h.GetComponent<Hole> ().getBonusState ()).Select (h => h.name)),
			GameObject.Find ("Eyes").GetComponent<Animator> ().GetBool ("EyesOpen") ? "open" : "closed",
			PauseGame.paused ? "paused" : "playing",
			GameManager.gameover ? " | game over" : "");
	}
}
