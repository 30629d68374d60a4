using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades of audio and light values over time. Each fade first sets the start value, then runs on
/// SyrotiaCoroutines and ends early if the component's GameObject is destroyed.
/// </summary>
public static class FadeExtensions
{
	public static void FadeVolume(this AudioSource source, float from, float to, float duration)
	{
		source.volume = from;
		SyrotiaCoroutines.use.StartRoutine(FadeRoutine(source, from, to, duration, value => source.volume = value), source.gameObject);
	}

	public static void FadePitch(this AudioSource source, float from, float to, float duration)
	{
		source.pitch = from;
		SyrotiaCoroutines.use.StartRoutine(FadeRoutine(source, from, to, duration, value => source.pitch = value), source.gameObject);
	}

	public static void FadeIntensity(this Light light, float from, float to, float duration)
	{
		light.intensity = from;
		SyrotiaCoroutines.use.StartRoutine(FadeRoutine(light, from, to, duration, value => light.intensity = value), light.gameObject);
	}

	/// <summary>
	/// Moves the value linearly from "from" to "to" over the duration in scaled time, and stops if
	/// the component itself is destroyed.
	/// </summary>
	private static IEnumerator FadeRoutine(Component target, float from, float to, float duration, Action<float> apply)
	{
		float timer = 0f;
		while (timer < duration)
		{
			yield return null;

			if (target == null)
			{
				yield break;
			}

			timer += UnityEngine.Time.deltaTime;
			apply(Mathf.Lerp(from, to, Mathf.Clamp01(timer / duration)));
		}

		if (target != null)
		{
			apply(to);
		}
	}
}
