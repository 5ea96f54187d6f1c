// The rules and branches that the jobs rest on.
using UnityEngine;
using Xunit;

public class RuleTests : RoundTest
{
	[Fact]
	public void TheBonusPassesToTheNextHoleAndWrapsFromTheLastToTheFirst ()
	{
		Play ("1");
		// Hole2 is given the bonus by hand, and clearing it lets the next line hand the bonus to
		// Hole0, so the passing wraps from the last hole.
		Find<Hole> ("Hole0").SetBonusBool (false);
		Find<Hole> ("Hole2").SetBonusBool (true);
		Play ("1");
		Find<Hole> ("Hole2").SetBonusBool (false);
		Play ("1");
		Assert.True (Find<Hole> ("Hole0").getBonusState ());
		Assert.False (Find<Hole> ("Hole1").getBonusState ());
	}

	/// <summary>
	/// An offset of 1.05 scores and 1.15 does not; an upward speed of 7.5 scores and 9 does not.
	/// </summary>
	[Theory]
	[InlineData (1.05f, 0f, true)]
	[InlineData (1.15f, 0f, false)]
	[InlineData (0f, 9f, false)]
	[InlineData (0f, 7.5f, true)]
	public void AHoleScoresOnlyAGhostUnderEightAndWithinOnePointOne (float offset, float speed, bool scored)
	{
		GameObject ghost = Ghost (offset, 5.5f);
		ghost.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, speed);
		Play ("1");
		Assert.Equal (scored, ghost == null);
	}

	[Fact]
	public void TheOnlyGhostScoredIsReplacedAtOnce ()
	{
		// The list holds one ghost two lines after the only ghost is scored.
		GameObject ghost = Ghost (0f, 5.5f);
		Play ("2");
		Assert.True (ghost == null);
		Assert.Single (GameManager.ballList);
	}

	[Fact]
	public void ABumperOnTriggersScoresTriggerHitsAndNotCollisions ()
	{
		// With scoreOnCollision off, a plain collision writes no bump; once the collider is a
		// trigger, the hit scores 250.
		Find<ScoreGimmick> ("Bumper").scoreOnCollision = false;
		Ghost (-1.5f, 5f);
		Assert.DoesNotContain ("bump", Play ("1"));
		Find<Collider2D> ("Bumper").isTrigger = true;
		Ghost (-1.5f, 7f);
		Play ("1");
		Ghost (-1.5f, 5f);
		Assert.Contains ("label 250", Play ("1"));
	}

	[Fact]
	public void AFlipperIgnoresHoldingUntilItIsBackAtRest ()
	{
		Transform flipper = GameObject.Find ("FlipperLeft").transform;
		// Space held again before the flipper is back at -1 does not pull it down; once it has
		// come to rest, 5 lines of space do.
		Play ("5 space", "2", "2 space");
		Assert.True (flipper.position.y > -1f);
		Play ("5 space");
		Assert.True (flipper.position.y < -1f);
	}

	[Fact]
	public void AFlipperWithoutSuperchargeOrInputNeitherChargesNorMoves ()
	{
		Player player = Find<Player> ("FlipperLeft");
		foreach (GameObject flipper in GameObject.FindGameObjectsWithTag ("Player")) {
			// With supercharging off on every flipper tagged Player, a 20-line hold neither
			// freezes time nor sets super hit.
			flipper.GetComponent<Player> ().SetSupercharable (false);
		}
		Play ("20 space", "1");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (player.GetSuperHit ());
		Play ("20");
		// With interaction off, holding space leaves the flipper at -1.
		player.SetInteractive (false);
		Play ("20 space");
		Assert.Equal (-1f, player.transform.position.y, 0.1f);
	}
}
