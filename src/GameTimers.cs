/*
 * Keeps named stopwatches that advance on their own. The static constructor registers Update
 * through UnityEventsUtil.BindUpdate, and each tick adds scaled or unscaled delta time to every
 * unpaused timer. Timers are created, read, reset, paused and removed by string key. Operations on
 * a missing key log a message and do nothing, and GetTimer returns 0 in that case.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameTimers
{
	private class Timer
	{
		/// <summary>
		/// When true, the timer uses Time.deltaTime, which follows Time.timeScale and stops at a
		/// time scale of 0. When false, it uses Time.unscaledDeltaTime, which keeps running.
		/// </summary>
		public bool scaledTime = true;

		public bool paused;

		private float timerValue;

		public float GetValue()
		{
			return timerValue;
		}

		public void Reset()
		{
			timerValue = 0f;
		}

		public void Update()
		{
			if (!paused)
			{
				if (scaledTime)
				{
					timerValue += Time.deltaTime;
				}
				else
				{
					timerValue += Time.unscaledDeltaTime;
				}
			}
		}
	}

	private static Dictionary<string, Timer> timers;

	static GameTimers()
	{
		timers = new Dictionary<string, Timer>();
		// This runs on first access to any GameTimers member, so timers tick from then on with no
		// separate setup call.
		UnityEventsUtil.BindUpdate(Update);
	}

	private static void Update()
	{
		foreach (Timer value in timers.Values)
		{
			value.Update();
		}
	}

	public static void CreateTimer(string key, bool scaledTime, bool isPausedAtStart = false)
	{
		// A duplicate key is rejected, and the existing timer keeps its value and settings.
		if (timers.ContainsKey(key))
		{
			Debug.LogError("[GameTimers] A timer with id " + key + " already exists.");
			return;
		}
		Timer timer = new Timer();
		timer.scaledTime = scaledTime;
		timer.paused = isPausedAtStart;
		timers.Add(key, timer);
	}

	public static bool HasTimer(string key)
	{
		return timers.ContainsKey(key);
	}

	public static void RemoveTimer(string key)
	{
		if (!timers.ContainsKey(key))
		{
			Debug.LogWarning("[GameTimers] No timer found with id " + key);
		}
		else
		{
			timers.Remove(key);
		}
	}

	public static float GetTimer(string key)
	{
		if (!timers.ContainsKey(key))
		{
			Debug.LogError("[GameTimers] Returning 0. No timer found with id " + key);
			return 0f;
		}
		return timers[key].GetValue();
	}

	public static void ResetTimer(string key)
	{
		if (!timers.ContainsKey(key))
		{
			Debug.LogError("[GameTimers] No timer found with id " + key);
		}
		else
		{
			// Resetting zeroes the value but keeps the paused and scaled settings.
			timers[key].Reset();
		}
	}

	public static void SetTimerPaused(string key, bool paused)
	{
		if (!timers.ContainsKey(key))
		{
			Debug.LogError("[GameTimers] No timer found with id " + key);
		}
		else
		{
			timers[key].paused = paused;
		}
	}
}
