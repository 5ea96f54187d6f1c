/*
 * A ghost. The arrow keys and swipes push it through swipeBall, a shooting flipper that hits it
 * launches it along the flipper's up axis, faster on a super hit, and a hole scores it through
 * scoreBall, which adds its value to the shared score, counts it and destroys it; GameManager then
 * drops it from ballList.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	public int value = 100;
	public float swipeSpeed = 4f;
	public float launchSpeed = 10f;
	public float superLaunchSpeed = 15f;
	/// <summary>
	/// The same 1000 that Hole adds to the value it shows for a bonus hole.
	/// </summary>
	private int scoreBonus = 1000;
	private Rigidbody2D rb2d;
	/// <summary>
	/// ModifyScore changes only static fields, so this instance adds to the scene's score.
	/// </summary>
	GameManager gameManager = new GameManager ();
	ScoreHandler scoreHandler = new ScoreHandler ();

	void Awake ()
	{
		rb2d = GetComponent<Rigidbody2D> ();
	}

	public int GetValue ()
	{
		return value;
	}

	/// <summary>
	/// Adds swipeSpeed along the angle in degrees: 0 is up, 90 left, -90 right and 180 down.
	/// </summary>
	public void swipeBall (float angle)
	{
		float radians = angle * Mathf.Deg2Rad;
		rb2d.velocity += new Vector2 (-Mathf.Sin (radians), Mathf.Cos (radians)) * swipeSpeed;
	}

	public void scoreBall (bool bonus)
	{
		gameManager.ModifyScore (bonus ? value + scoreBonus : value);
		scoreHandler.addGhostCount ();
		Destroy (gameObject);
	}

	void OnCollisionEnter2D (Collision2D hit)
	{
		if (hit.gameObject.tag != "Player") {
			return;
		}
		Player player = hit.gameObject.GetComponent<Player> ();
		if (player.Shooting ()) {
			rb2d.velocity = hit.gameObject.transform.up * (player.GetSuperHit () ? superLaunchSpeed : launchSpeed);
		}
	}
}
