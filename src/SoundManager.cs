/*
 * Plays the game's sound effects through the AudioSource beside it, each at a random pitch within
 * the given range.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private AudioSource source;

	void Awake ()
	{
		source = GetComponent<AudioSource> ();
	}

	public void RandomizeSfx (float volume, float pitchLow, float pitchHigh, AudioClip[] clips)
	{
		PlaySingle (clips [Random.Range (0, clips.Length)], volume, pitchLow, pitchHigh);
	}

	public void PlaySingle (AudioClip clip, float volume, float pitchLow, float pitchHigh)
	{
		source.clip = clip;
		source.volume = volume;
		source.pitch = Random.Range (pitchLow, pitchHigh);
		source.Play ();
	}
}
