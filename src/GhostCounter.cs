/*
 * Shows up to three ghost icons lit or unlit to match how many ghosts GameManager currently
 * tracks, and tells the spawner that the number of icon slots is the full ghost count.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhostCounter : MonoBehaviour
{
	private GameManager gameManager;
	private GhostSpawner ghostSpawner;
	private int ghostCount;
	public Sprite ghostOn;
	public Sprite ghostOff;
	public SpriteRenderer[] ghostSprite;
	// Use this for initialization
	void Start ()
	{
		gameManager = GameObject.Find ("Main Camera").GetComponent<GameManager> ();
		ghostSpawner = GameObject.Find ("GhostSpawnBar").GetComponent<GhostSpawner> ();
		// Sets the spawner's lastBallCount, which is the count that gets the extra spawn delay.
		ghostSpawner.setLastBall (ghostSprite.Length);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Needs at least three renderers; counts above 3 match no case and leave the icons as they
		// were.
		switch (GameManager.ballList.Count) {
		case 0:
			ghostSprite [0].sprite = ghostOff;
			ghostSprite [1].sprite = ghostOff;
			ghostSprite [2].sprite = ghostOff;
			break;
		case 1:
			ghostSprite [0].sprite = ghostOn;
			ghostSprite [1].sprite = ghostOff;
			ghostSprite [2].sprite = ghostOff;
			break;
		case 2:
			ghostSprite [0].sprite = ghostOn;
			ghostSprite [1].sprite = ghostOn;
			ghostSprite [2].sprite = ghostOff;
			break;
		case 3:
			ghostSprite [0].sprite = ghostOn;
			ghostSprite [1].sprite = ghostOn;
			ghostSprite [2].sprite = ghostOn;
			break;
		}
	}
}
