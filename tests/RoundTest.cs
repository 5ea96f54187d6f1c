// Each test plays the example's board from a fresh scene, with the game's static fields reset.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class RoundTest
{
	protected RoundTest ()
	{
		GameManager.ballList = null;
		GameManager.gameover = false;
		PauseGame.paused = false;
		Board.Build ();
	}

	/// <summary>
	/// Plays lines of input as the example does and returns what they wrote.
	/// </summary>
	protected static string Play (params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (string line in lines) {
				Board.Play (line);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static string Text (string name)
	{
		return Find<SuperTextMesh> (name).text;
	}

	/// <summary>
	/// The first ghost, spawned when there is none yet, put at rest at x, y.
	/// </summary>
	protected static GameObject Ghost (float x, float y)
	{
		if (GameManager.ballList == null || GameManager.ballList.Count == 0) {
			Play ("140");
		}
		GameObject ghost = GameManager.ballList [0];
		ghost.transform.position = new Vector3 (x, y);
		ghost.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
		return ghost;
	}

	protected static Vector2 Velocity (GameObject gameObject)
	{
		return gameObject.GetComponent<Rigidbody2D> ().velocity;
	}
}
