/*
 * Plays a one-shot AudioClip picked by name, typically from an animation event. Start falls back
 * to an AudioSource on the same object, and disables the component if there is none.
 */
using UnityEngine;

public class AnimationEventPlaySound : MonoBehaviour
{
	[SerializeField]
	private AudioSource source;

	[SerializeField]
	private AudioClip[] clips;

	private void Start()
	{
		if (source == null)
		{
			source = GetComponent<AudioSource>();
		}
		if (source == null)
		{
			Debug.LogError("[" + this + "] AudioSource was null. Disabling.");
			base.enabled = false;
		}
	}

	public void PlaySound(string soundName)
	{
		if (string.IsNullOrEmpty(soundName))
		{
			Debug.LogError("[" + this + "] Passed AudioClip name was null or empty.");
			return;
		}
		// This is a linear search by asset name, and the first clip whose name matches wins, so a
		// later clip with the same name is never played.
		for (int i = 0; i < clips.Length; i++)
		{
			if (((Object)clips[i]).name == soundName)
			{
				source.PlayOneShot(clips[i]);
				return;
			}
		}
		Debug.LogError("[" + this + "] No AudioClip attached with name: " + soundName);
	}
}
