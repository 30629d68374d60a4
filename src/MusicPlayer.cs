/*
 * Starts the first entry of tracks on Start. PlayTrackOnLoop swaps the source's clip and restarts
 * playback; looping itself depends on the AudioSource's own loop setting.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioSource audioSource;

	[SerializeField]
	private AudioClip[] tracks;

	private void Start()
	{
		if (tracks != null && tracks.Length != 0)
		{
			PlayTrackOnLoop(tracks[0]);
		}
	}

	public void PlayTrackOnLoop(AudioClip track)
	{
		audioSource.clip = track;
		audioSource.Play();
	}
}
