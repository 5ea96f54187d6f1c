/*
 * A place where GhostSpawner may spawn a ghost, shown by its sprite as active or not.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
	public Sprite activeSprite;
	public Sprite inactiveSprite;
	private bool active;

	public bool GetActive ()
	{
		return active;
	}

	public void MakeActive ()
	{
		active = true;
		GetComponent<SpriteRenderer> ().sprite = activeSprite;
	}

	public void MakeInactive ()
	{
		active = false;
		GetComponent<SpriteRenderer> ().sprite = inactiveSprite;
	}
}
