/*
 * Maps values between a float range and a 0–1 fraction, taking endpoints in either order, and
 * draws random values from the range through that mapping.
 */
using System;
using UnityEngine;


[Serializable]
public class DataRange
{
	public float from;
	public float to;

	public DataRange(float from, float to)
	{
		this.from = from;
		this.to = to;
	}

	/// <summary>
	/// Values outside the range clamp to 0 or 1; for example from 10, to 2, val 4 gives 0.25,
	/// measured from the smaller end.
	/// </summary>
	public float PercentageInInterval(float val)
	{
		float min = from < to ? from : to;
		float max = from > to ? from : to;

		if(val < min)
		{
			return 0;
		}

		if(val > max)
		{
			return 1;
		}

		float shift = Mathf.Abs(min);
		min += shift;
		max += shift;
		val += shift;

		float length = max - min;
		return (val - min) / length;
	}

	/// <summary>
	/// A reversed range inverts the fraction, so 0 returns from; for example from 10, to 2, 0.25
	/// gives 8.
	/// </summary>
	public float ValueFromPercentage(float percentage)
	{
		percentage = Mathf.Clamp01(percentage);

		bool reverse = this.from > this.to;
		float min = reverse ? to : from;
		float max = reverse ? from : to;
		percentage = reverse ? 1 - percentage : percentage;

		float shift = Mathf.Abs(min);
		min += shift;
		max += shift;

		float length = max - min;

		return percentage * length + min - shift;
	}

	public float Random()
	{
		return ValueFromPercentage(UnityEngine.Random.value);
	}
}
