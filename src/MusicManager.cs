/*
 * Plays the music through the AudioSource beside it. FindMusicManager returns the scene's
 * "MusicManager", making one when there is none.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public AudioClip gameplayMusic;
	private AudioSource source;

	void Awake ()
	{
		source = GetComponent<AudioSource> ();
	}

	public static MusicManager FindMusicManager ()
	{
		GameObject musicObject = GameObject.Find ("MusicManager");
		if (musicObject == null) {
			musicObject = new GameObject ("MusicManager");
			musicObject.AddComponent<AudioSource> ();
			musicObject.AddComponent<MusicManager> ();
		}
		return musicObject.GetComponent<MusicManager> ();
	}

	/// <summary>
	/// Without restart, gameplay music that is already playing plays on.
	/// </summary>
	public void PlayGameplayMusic (bool restart)
	{
		if (!restart && source.isPlaying && source.clip == gameplayMusic) {
			return;
		}
		source.clip = gameplayMusic;
		source.Play ();
	}
}
