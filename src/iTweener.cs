using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the fluent iTween builders. The chained setters collect the settings every tween type
/// shares; subclasses add their own keys in BuildHashtable, and Execute hands the table to iTween.
/// </summary>
public class iTweener : MonoBehaviour
{
	public enum TweenType
	{
		RotateBy,
		RotateTo,
		MoveTo,
		ScaleTo,
		PunchPosition,
		PunchRotation,
		PunchScale,
		ShakePosition,
		ShakeRotation,
		ShakeScale
	}

	/// <summary>
	/// Marks a vector setting that was never given.
	/// </summary>
	protected static readonly Vector3 NOTHING = new Vector3(-9999f, -9999f, -9999f);

	public TweenType type;

	public GameObject _subject;
	public float _time;
	private bool _timeSet;
	public float _speed;
	private bool _speedSet;
	public float _delay;
	private bool _delaySet;
	public iTween.EaseType _easeType;
	private bool _easeTypeSet;
	public iTween.LoopType _loopType;
	private bool _loopTypeSet;
	public bool _ignoreTimeScale;
	private bool _ignoreTimeScaleSet;
	public bool _stopOthers;

	public iTweener Subject(GameObject go)
	{
		_subject = go;
		return this;
	}

	public iTweener Time(float time)
	{
		_time = time;
		_timeSet = true;
		return this;
	}

	/// <summary>
	/// iTween uses the speed instead of the time when both are given.
	/// </summary>
	public iTweener Speed(float speed)
	{
		_speed = speed;
		_speedSet = true;
		return this;
	}

	public iTweener Delay(float delay)
	{
		_delay = delay;
		_delaySet = true;
		return this;
	}

	public iTweener EaseType(iTween.EaseType easeType)
	{
		_easeType = easeType;
		_easeTypeSet = true;
		return this;
	}

	public iTweener Looptype(iTween.LoopType loopType)
	{
		_loopType = loopType;
		_loopTypeSet = true;
		return this;
	}

	public iTweener IgnoreTimeScale(bool ignore)
	{
		_ignoreTimeScale = ignore;
		_ignoreTimeScaleSet = true;
		return this;
	}

	/// <summary>
	/// When set, Execute first stops every tween running on the subject.
	/// </summary>
	public iTweener StopOthers(bool stop)
	{
		_stopOthers = stop;
		return this;
	}

	/// <summary>
	/// Only the settings that were given are added, so iTween's own defaults apply to the rest.
	/// </summary>
	protected virtual Hashtable BuildHashtable()
	{
		Hashtable hash = new Hashtable();

		if (_timeSet)
		{
			hash.Add("time", _time);
		}

		if (_speedSet)
		{
			hash.Add("speed", _speed);
		}

		if (_delaySet)
		{
			hash.Add("delay", _delay);
		}

		if (_easeTypeSet)
		{
			hash.Add("easetype", _easeType);
		}

		if (_loopTypeSet)
		{
			hash.Add("looptype", _loopType);
		}

		if (_ignoreTimeScaleSet)
		{
			hash.Add("ignoretimescale", _ignoreTimeScale);
		}

		return hash;
	}

	public void Execute()
	{
		GameObject subject = _subject != null ? _subject : gameObject;

		if (_stopOthers)
		{
			iTween.Stop(subject);
		}

		Hashtable hash = BuildHashtable();

		switch (type)
		{
			case TweenType.RotateBy:
				iTween.RotateBy(subject, hash);
				break;
			case TweenType.RotateTo:
				iTween.RotateTo(subject, hash);
				break;
			case TweenType.MoveTo:
				iTween.MoveTo(subject, hash);
				break;
			case TweenType.ScaleTo:
				iTween.ScaleTo(subject, hash);
				break;
			case TweenType.PunchPosition:
				iTween.PunchPosition(subject, hash);
				break;
			case TweenType.PunchRotation:
				iTween.PunchRotation(subject, hash);
				break;
			case TweenType.PunchScale:
				iTween.PunchScale(subject, hash);
				break;
			case TweenType.ShakePosition:
				iTween.ShakePosition(subject, hash);
				break;
			case TweenType.ShakeRotation:
				iTween.ShakeRotation(subject, hash);
				break;
			case TweenType.ShakeScale:
				iTween.ShakeScale(subject, hash);
				break;
		}
	}
}
