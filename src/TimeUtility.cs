using System;
using UnityEngine;

/// <summary>
/// For time-related calculations.
/// </summary>
public class TimeUtility 
{
	/// <summary>
	/// Takes a time value in seconds and return it in a MM:SS format.
	/// </summary>
	/// <param name="timerValueInSeconds">Timer value in seconds.</param>
	/// <returns>MM:SS formatted string of time value.</returns>
	public static string FormatTimerSeconds(float timerValueInSeconds) 
	{
		TimeSpan t = TimeSpan.FromSeconds(timerValueInSeconds);
		// Only the minute and second parts are shown, so hours are dropped: 3725 seconds gives
		// 02:05.
		return t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
	}
}
