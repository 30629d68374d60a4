// Stand-in for the iTween plug-in's iTween component (the plug-in's API, plain .NET implementation).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component on the GameObject it animates. It waits for its delay, reads
/// its starting values, animates them over its time in Update and removes itself when done
/// (looping tweens run until stopped). Hashtable keys honoured: time, speed, delay, easetype (enum
/// or name), looptype (enum or name), islocal, space, position, path, movetopath, rotation,
/// scale, amount, x, y, z, orienttopath, lookahead, looktime, looktarget, axis, ignoretimescale,
/// name, onstart/onupdate/oncomplete with their ...target and ...params.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		linear,
		spring,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic,
		punch
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private enum Kind
	{
		MoveTo,
		MovePath,
		RotateTo,
		RotateBy,
		ScaleTo,
		PunchPosition,
		PunchRotation,
		PunchScale,
		ShakePosition,
		ShakeRotation,
		ShakeScale
	}

	private const float DefaultTime = 1f;
	private const EaseType DefaultEaseType = EaseType.easeOutExpo;
	private const float DefaultLookAhead = 0.05f;

	private Kind kind;
	private Hashtable args;
	private bool configured;
	private bool running;
	private bool disposed;
	private bool reversed;
	private float delayElapsed;
	private float elapsed;

	private string tweenName;
	private float duration;
	private float delay;
	private EaseType easeType;
	private LoopType loopType;
	private bool ignoreTimeScale;
	private bool isLocal;
	private Space space;

	// Start and end values, read when the tween starts (after its delay).
	private Vector3 startValue;
	private Vector3 endValue;
	private Quaternion startLocalRotation;
	// Offset already applied by the incremental kinds (RotateBy, PunchPosition, PunchRotation).
	private Vector3 appliedOffset;
	// Catmull-Rom control points for path moves: the path with one extra point at each end.
	private Vector3[] pathControlPoints;

	private bool orientToPath;
	private float lookAhead;
	private float lookTime;
	private string axis;

	#region Launchers

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Hashtable cleaned = CleanArgs(args);
		Launch(target, cleaned, cleaned.ContainsKey("path") ? Kind.MovePath : Kind.MoveTo);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.RotateTo);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.RotateBy);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.ScaleTo);
	}

	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.PunchPosition);
	}

	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.PunchRotation);
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.PunchScale);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.ShakePosition);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Hashtable args = new Hashtable();
		args["amount"] = amount;
		args["time"] = time;
		ShakePosition(target, args);
	}

	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.ShakeRotation);
	}

	public static void ShakeScale(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.ShakeScale);
	}

	/// <summary>
	/// Stops and removes every tween on target (not on its children). Values stay where they are.
	/// </summary>
	public static void Stop(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null)
		{
			Debug.LogError("[iTween] " + kind + " was given no target GameObject.");
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.Configure(kind, args);
	}

	/// <summary>
	/// A copy with lower-case keys and numbers as floats, so lookups need not care how the caller
	/// wrote them.
	/// </summary>
	private static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable cleaned = new Hashtable();
		if (args == null)
		{
			return cleaned;
		}
		foreach (DictionaryEntry entry in args)
		{
			object key = entry.Key;
			string text = key as string;
			if (text != null)
			{
				key = text.ToLowerInvariant();
			}
			object value = entry.Value;
			// Long and decimal values are turned into floats here as well. The plug-in's own
			// argument cleanup converts only Int32 and Double values.
			if (value is int || value is double || value is long || value is decimal)
			{
				value = Convert.ToSingle(value);
			}
			cleaned[key] = value;
		}
		return cleaned;
	}

	#endregion

	#region Setup

	private void Configure(Kind kind, Hashtable args)
	{
		this.kind = kind;
		this.args = args;
		tweenName = GetString("name", string.Empty);
		duration = GetFloat("time", DefaultTime);
		delay = GetFloat("delay", 0f);
		easeType = GetEaseType();
		loopType = GetLoopType();
		ignoreTimeScale = GetBool("ignoretimescale", false);
		isLocal = GetBool("islocal", false);
		orientToPath = GetBool("orienttopath", false);
		lookAhead = GetFloat("lookahead", DefaultLookAhead);
		lookTime = GetFloat("looktime", 0f);
		axis = GetString("axis", string.Empty);

		// Rotations and punches take an explicit space; otherwise islocal picks it when given.
		Space defaultSpace = kind == Kind.ShakeRotation || kind == Kind.PunchRotation || kind == Kind.PunchPosition || kind == Kind.RotateBy ? Space.Self : Space.World;
		if (args.ContainsKey("space") && args["space"] is Space)
		{
			space = (Space)args["space"];
		}
		else if (args.ContainsKey("islocal"))
		{
			space = isLocal ? Space.Self : Space.World;
		}
		else
		{
			space = defaultSpace;
		}
		configured = true;
	}

	/// <summary>
	/// Every tween runs here in Update and sets the Transform directly, even on an object that has
	/// a Rigidbody. The plug-in drives tweens on such objects from FixedUpdate instead.
	/// </summary>
	private void Update()
	{
		if (!configured || disposed)
		{
			return;
		}
		float deltaTime = ignoreTimeScale ? UnityEngine.Time.unscaledDeltaTime : UnityEngine.Time.deltaTime;
		if (!running)
		{
			delayElapsed += deltaTime;
			if (delayElapsed < delay)
			{
				return;
			}
			if (!Begin())
			{
				return;
			}
			if (delay > 0f)
			{
				return;
			}
		}

		elapsed += deltaTime;
		float percentage = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(reversed ? 1f - percentage : percentage, deltaTime);
		CallBack("onupdate");
		if (disposed)
		{
			return;
		}
		if (percentage >= 1f)
		{
			Complete();
		}
	}

	/// <summary>
	/// Reads the starting values, works out the end values and the duration. False when this tween
	/// gave way to an identical one already running.
	/// </summary>
	private bool Begin()
	{
		if (!ResolveConflicts())
		{
			return false;
		}
		running = true;
		appliedOffset = Vector3.zero;
		Transform t = transform;
		float distance = 0f;
		switch (kind)
		{
			case Kind.MoveTo:
				startValue = isLocal ? t.localPosition : t.position;
				endValue = ApplyAxisOverrides(GetVector3("position", startValue, false));
				distance = Vector3.Distance(startValue, endValue);
				break;
			case Kind.MovePath:
				startValue = isLocal ? t.localPosition : t.position;
				BuildPath();
				distance = PathLength();
				break;
			case Kind.RotateTo:
				startValue = isLocal ? t.localEulerAngles : t.eulerAngles;
				endValue = ApplyAxisOverrides(GetVector3("rotation", startValue, true));
				// Each angle turns the short way round.
				endValue = new Vector3(
					startValue.x + DeltaAngle(startValue.x, endValue.x),
					startValue.y + DeltaAngle(startValue.y, endValue.y),
					startValue.z + DeltaAngle(startValue.z, endValue.z));
				distance = Vector3.Distance(startValue, endValue);
				break;
			case Kind.RotateBy:
				// The amount counts full turns, as the plug-in does.
				endValue = ApplyAxisOverrides(GetVector3("amount", Vector3.zero, true)) * 360f;
				startValue = Vector3.zero;
				distance = endValue.magnitude;
				break;
			case Kind.ScaleTo:
				startValue = t.localScale;
				endValue = ApplyAxisOverrides(GetScale(startValue));
				distance = Vector3.Distance(startValue, endValue);
				break;
			case Kind.PunchPosition:
			case Kind.PunchRotation:
				endValue = ApplyAxisOverrides(GetVector3("amount", Vector3.zero, true));
				break;
			case Kind.PunchScale:
				startValue = t.localScale;
				endValue = ApplyAxisOverrides(GetVector3("amount", Vector3.zero, true));
				break;
			case Kind.ShakePosition:
				startValue = isLocal ? t.localPosition : t.position;
				endValue = ApplyAxisOverrides(GetVector3("amount", Vector3.zero, true));
				break;
			case Kind.ShakeRotation:
				startLocalRotation = t.localRotation;
				endValue = ApplyAxisOverrides(GetVector3("amount", Vector3.zero, true));
				break;
			case Kind.ShakeScale:
				startValue = t.localScale;
				endValue = ApplyAxisOverrides(GetVector3("amount", Vector3.zero, true));
				break;
		}

		if (args.ContainsKey("speed") && IsSpeedKind())
		{
			float speed = GetFloat("speed", 0f);
			if (speed > 0f)
			{
				duration = Mathf.Abs(distance) / speed;
			}
		}
		CallBack("onstart");
		return !disposed;
	}

	private bool IsSpeedKind()
	{
		return kind == Kind.MoveTo || kind == Kind.MovePath || kind == Kind.RotateTo || kind == Kind.RotateBy || kind == Kind.ScaleTo;
	}

	/// <summary>
	/// A running tween of the same kind on this object gives way to this one, unless both were
	/// given the same arguments, in which case this one gives way.
	/// </summary>
	private bool ResolveConflicts()
	{
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || other.disposed || !other.running || Family(other.kind) != Family(kind))
			{
				continue;
			}
			if (SameArgs(other.args, args))
			{
				Dispose();
				return false;
			}
			other.Dispose();
		}
		return true;
	}

	private static Kind Family(Kind kind)
	{
		return kind == Kind.MovePath ? Kind.MoveTo : kind;
	}

	private static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in a)
		{
			if (!b.ContainsKey(entry.Key))
			{
				return false;
			}
			object other = b[entry.Key];
			if (entry.Value is Vector3[] && other is Vector3[])
			{
				Vector3[] left = (Vector3[])entry.Value;
				Vector3[] right = (Vector3[])other;
				if (left.Length != right.Length)
				{
					return false;
				}
				for (int i = 0; i < left.Length; i++)
				{
					if (left[i] != right[i])
					{
						return false;
					}
				}
				continue;
			}
			if (!Equals(entry.Value, other))
			{
				return false;
			}
		}
		return true;
	}

	private void Complete()
	{
		CallBack("oncomplete");
		if (disposed)
		{
			return;
		}
		switch (loopType)
		{
			// A looping or ping-pong tween repeats at once here, with no second wait for its
			// delay. The plug-in waits the delay again before each repeat.
			case LoopType.loop:
				elapsed = 0f;
				// Incremental kinds carry on from where they are; the others start over.
				appliedOffset = Vector3.zero;
				break;
			case LoopType.pingPong:
				elapsed = 0f;
				reversed = !reversed;
				break;
			default:
				Dispose();
				break;
		}
	}

	private void Dispose()
	{
		if (disposed)
		{
			return;
		}
		disposed = true;
		running = false;
		Destroy(this);
	}

	#endregion

	#region Applying

	private void Apply(float percentage, float deltaTime)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo:
			{
				Vector3 value = EaseVector(startValue, endValue, percentage);
				SetPosition(t, value);
				if (orientToPath)
				{
					Vector3 ahead = EaseVector(startValue, endValue, Mathf.Min(1f, percentage + lookAhead));
					LookTowards(t, ToWorldPoint(t, ahead), deltaTime);
				}
				break;
			}
			case Kind.MovePath:
			{
				float eased = Evaluate(easeType, percentage);
				SetPosition(t, PathPoint(eased));
				if (orientToPath)
				{
					Vector3 ahead = PathPoint(Mathf.Min(1f, eased + lookAhead));
					LookTowards(t, ToWorldPoint(t, ahead), deltaTime);
				}
				break;
			}
			case Kind.RotateTo:
			{
				Vector3 value = EaseVector(startValue, endValue, percentage);
				if (isLocal)
				{
					t.localEulerAngles = value;
				}
				else
				{
					t.eulerAngles = value;
				}
				break;
			}
			case Kind.RotateBy:
			{
				Vector3 offset = EaseVector(Vector3.zero, endValue, percentage);
				t.Rotate(offset - appliedOffset, space);
				appliedOffset = offset;
				break;
			}
			case Kind.ScaleTo:
				t.localScale = EaseVector(startValue, endValue, percentage);
				break;
			case Kind.PunchPosition:
			{
				Vector3 offset = endValue * Punch(percentage);
				t.Translate(offset - appliedOffset, space);
				appliedOffset = offset;
				break;
			}
			case Kind.PunchRotation:
			{
				Vector3 offset = endValue * Punch(percentage);
				t.Rotate(offset - appliedOffset, space);
				appliedOffset = offset;
				break;
			}
			case Kind.PunchScale:
				t.localScale = startValue + endValue * Punch(percentage);
				break;
			case Kind.ShakePosition:
				SetPosition(t, startValue + ShakeOffset(percentage));
				break;
			case Kind.ShakeRotation:
				t.localRotation = startLocalRotation;
				if (percentage < 1f)
				{
					t.Rotate(ShakeOffset(percentage), space);
				}
				break;
			case Kind.ShakeScale:
				t.localScale = startValue + ShakeOffset(percentage);
				break;
		}

		if (args.ContainsKey("looktarget"))
		{
			Vector3 lookTarget;
			if (TryGetLookTarget(out lookTarget))
			{
				LookTowards(t, lookTarget, deltaTime);
			}
		}
	}

	private void SetPosition(Transform t, Vector3 value)
	{
		if (isLocal)
		{
			t.localPosition = value;
		}
		else
		{
			t.position = value;
		}
	}

	private Vector3 ToWorldPoint(Transform t, Vector3 point)
	{
		if (isLocal && t.parent != null)
		{
			return t.parent.TransformPoint(point);
		}
		return point;
	}

	/// <summary>
	/// Turns toward a world point, at once or eased over looktime, keeping the other axes when an
	/// axis restriction ("x", "y" or "z") is given.
	/// </summary>
	private void LookTowards(Transform t, Vector3 worldPoint, float deltaTime)
	{
		Vector3 direction = worldPoint - t.position;
		if (direction.sqrMagnitude < 1e-10f)
		{
			return;
		}
		Quaternion current = t.rotation;
		Quaternion target = Quaternion.LookRotation(direction);
		if (lookTime > 0f)
		{
			target = Quaternion.Slerp(current, target, Mathf.Clamp01(deltaTime / lookTime));
		}
		if (!string.IsNullOrEmpty(axis))
		{
			Vector3 currentAngles = current.eulerAngles;
			Vector3 targetAngles = target.eulerAngles;
			switch (axis.ToLowerInvariant())
			{
				case "x":
					targetAngles = new Vector3(targetAngles.x, currentAngles.y, currentAngles.z);
					break;
				case "y":
					targetAngles = new Vector3(currentAngles.x, targetAngles.y, currentAngles.z);
					break;
				case "z":
					targetAngles = new Vector3(currentAngles.x, currentAngles.y, targetAngles.z);
					break;
			}
			target = Quaternion.Euler(targetAngles);
		}
		t.rotation = target;
	}

	private bool TryGetLookTarget(out Vector3 point)
	{
		object value = args["looktarget"];
		if (value is Vector3)
		{
			point = (Vector3)value;
			return true;
		}
		Transform target = value as Transform;
		if (target != null)
		{
			point = target.position;
			return true;
		}
		point = Vector3.zero;
		return false;
	}

	private Vector3 ShakeOffset(float percentage)
	{
		if (percentage >= 1f)
		{
			return Vector3.zero;
		}
		// The shake fades out linearly over the tween's time.
		Vector3 size = endValue * (1f - percentage);
		return new Vector3(
			UnityEngine.Random.Range(-size.x, size.x),
			UnityEngine.Random.Range(-size.y, size.y),
			UnityEngine.Random.Range(-size.z, size.z));
	}

	private Vector3 EaseVector(Vector3 from, Vector3 to, float percentage)
	{
		float eased = Evaluate(easeType, percentage);
		return from + (to - from) * eased;
	}

	private static float DeltaAngle(float current, float target)
	{
		float delta = (target - current) % 360f;
		if (delta > 180f)
		{
			delta -= 360f;
		}
		else if (delta < -180f)
		{
			delta += 360f;
		}
		return delta;
	}

	#endregion

	#region Paths

	/// <summary>
	/// The path's points, led by the current position when movetopath is on (the default) and the
	/// path starts elsewhere, with an extra point beyond each end so the curve passes through all
	/// of them.
	/// </summary>
	private void BuildPath()
	{
		List<Vector3> points = new List<Vector3>();
		object value = args["path"];
		Vector3[] vectors = value as Vector3[];
		Transform[] transforms = value as Transform[];
		if (vectors != null)
		{
			points.AddRange(vectors);
		}
		else if (transforms != null)
		{
			foreach (Transform point in transforms)
			{
				if (point != null)
				{
					points.Add(isLocal ? point.localPosition : point.position);
				}
			}
		}
		else
		{
			Debug.LogError("[iTween] MoveTo was given a path that is neither Vector3[] nor Transform[].");
		}

		if (GetBool("movetopath", true) && (points.Count == 0 || points[0] != startValue))
		{
			points.Insert(0, startValue);
		}
		if (points.Count == 1)
		{
			points.Add(points[0]);
		}

		pathControlPoints = new Vector3[points.Count + 2];
		for (int i = 0; i < points.Count; i++)
		{
			pathControlPoints[i + 1] = points[i];
		}
		int last = points.Count - 1;
		if (points[0] == points[last] && points.Count > 2)
		{
			// A closed path continues smoothly through its joint.
			pathControlPoints[0] = points[last - 1];
			pathControlPoints[pathControlPoints.Length - 1] = points[1];
		}
		else
		{
			pathControlPoints[0] = points[0] + (points[0] - points[1]);
			pathControlPoints[pathControlPoints.Length - 1] = points[last] + (points[last] - points[last - 1]);
		}
	}

	/// <summary>
	/// The Catmull-Rom curve at u (0 = first point, 1 = last point), each section taking an equal
	/// share of u.
	/// </summary>
	private Vector3 PathPoint(float u)
	{
		Vector3[] points = pathControlPoints;
		int sections = points.Length - 3;
		int current = Mathf.Max(0, Mathf.Min(Mathf.FloorToInt(u * sections), sections - 1));
		float s = u * sections - current;
		Vector3 a = points[current];
		Vector3 b = points[current + 1];
		Vector3 c = points[current + 2];
		Vector3 d = points[current + 3];
		float s2 = s * s;
		float s3 = s2 * s;
		return 0.5f * ((b * 2f)
			+ (c - a) * s
			+ (a * 2f - b * 5f + c * 4f - d) * s2
			+ (b * 3f - a - c * 3f + d) * s3);
	}

	private float PathLength()
	{
		int samples = Mathf.Max(1, (pathControlPoints.Length - 3) * 20);
		float length = 0f;
		Vector3 previous = PathPoint(0f);
		for (int i = 1; i <= samples; i++)
		{
			Vector3 point = PathPoint((float)i / samples);
			length += Vector3.Distance(previous, point);
			previous = point;
		}
		return length;
	}

	#endregion

	#region Arguments

	private float GetFloat(string key, float fallback)
	{
		if (!args.ContainsKey(key))
		{
			return fallback;
		}
		object value = args[key];
		if (value is float)
		{
			return (float)value;
		}
		try
		{
			return Convert.ToSingle(value);
		}
		catch (Exception)
		{
			return fallback;
		}
	}

	private bool GetBool(string key, bool fallback)
	{
		if (!args.ContainsKey(key) || !(args[key] is bool))
		{
			return fallback;
		}
		return (bool)args[key];
	}

	private string GetString(string key, string fallback)
	{
		if (!args.ContainsKey(key) || args[key] == null)
		{
			return fallback;
		}
		return args[key].ToString();
	}

	/// <summary>
	/// A Vector3 value, or a Transform's position (or its euler angles when angles is true; local
	/// values when the tween is local).
	/// </summary>
	private Vector3 GetVector3(string key, Vector3 fallback, bool angles)
	{
		if (!args.ContainsKey(key))
		{
			return fallback;
		}
		object value = args[key];
		if (value is Vector3)
		{
			return (Vector3)value;
		}
		if (value is Quaternion)
		{
			return ((Quaternion)value).eulerAngles;
		}
		Transform target = value as Transform;
		if (target != null)
		{
			if (angles)
			{
				return isLocal ? target.localEulerAngles : target.eulerAngles;
			}
			return isLocal ? target.localPosition : target.position;
		}
		return fallback;
	}

	private Vector3 GetScale(Vector3 fallback)
	{
		if (args.ContainsKey("scale"))
		{
			Transform target = args["scale"] as Transform;
			if (target != null)
			{
				return target.localScale;
			}
		}
		return GetVector3("scale", fallback, false);
	}

	/// <summary>
	/// x, y and z keys replace single components of the value.
	/// </summary>
	private Vector3 ApplyAxisOverrides(Vector3 value)
	{
		if (args.ContainsKey("x"))
		{
			value.x = GetFloat("x", value.x);
		}
		if (args.ContainsKey("y"))
		{
			value.y = GetFloat("y", value.y);
		}
		if (args.ContainsKey("z"))
		{
			value.z = GetFloat("z", value.z);
		}
		return value;
	}

	private EaseType GetEaseType()
	{
		if (!args.ContainsKey("easetype"))
		{
			return DefaultEaseType;
		}
		object value = args["easetype"];
		if (value is EaseType)
		{
			return (EaseType)value;
		}
		EaseType parsed;
		if (value != null && Enum.TryParse(value.ToString(), true, out parsed))
		{
			return parsed;
		}
		return DefaultEaseType;
	}

	private LoopType GetLoopType()
	{
		if (!args.ContainsKey("looptype"))
		{
			return LoopType.none;
		}
		object value = args["looptype"];
		if (value is LoopType)
		{
			return (LoopType)value;
		}
		LoopType parsed;
		if (value != null && Enum.TryParse(value.ToString(), true, out parsed))
		{
			return parsed;
		}
		return LoopType.none;
	}

	/// <summary>
	/// Sends the named method (e.g. "oncomplete") to its target, or to this GameObject, with its
	/// params, skipping objects without that method.
	/// </summary>
	private void CallBack(string callbackKey)
	{
		if (!args.ContainsKey(callbackKey) || args[callbackKey] == null)
		{
			return;
		}
		string methodName = args[callbackKey].ToString();
		if (methodName.Length == 0)
		{
			return;
		}
		GameObject target = gameObject;
		if (args.ContainsKey(callbackKey + "target"))
		{
			GameObject given = args[callbackKey + "target"] as GameObject;
			if (given != null)
			{
				target = given;
			}
		}
		object parameters = args.ContainsKey(callbackKey + "params") ? args[callbackKey + "params"] : null;
		target.SendMessage(methodName, parameters, SendMessageOptions.DontRequireReceiver);
	}

	#endregion

	#region Easing

	/// <summary>
	/// The eased share (0 at the start, 1 at the end, possibly beyond for overshooting curves) of
	/// the way at linear progress t, from the standard easing definitions.
	/// </summary>
	private static float Evaluate(EaseType ease, float t)
	{
		if (ease == EaseType.punch)
		{
			return Punch(t);
		}
		if (t <= 0f)
		{
			return 0f;
		}
		if (t >= 1f)
		{
			return 1f;
		}
		double x = t;
		double result;
		switch (ease)
		{
			case EaseType.easeInQuad: result = x * x; break;
			case EaseType.easeOutQuad: result = 1 - (1 - x) * (1 - x); break;
			case EaseType.easeInOutQuad: result = x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2; break;
			case EaseType.easeInCubic: result = x * x * x; break;
			case EaseType.easeOutCubic: result = 1 - Math.Pow(1 - x, 3); break;
			case EaseType.easeInOutCubic: result = x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2; break;
			case EaseType.easeInQuart: result = Math.Pow(x, 4); break;
			case EaseType.easeOutQuart: result = 1 - Math.Pow(1 - x, 4); break;
			case EaseType.easeInOutQuart: result = x < 0.5 ? 8 * Math.Pow(x, 4) : 1 - Math.Pow(-2 * x + 2, 4) / 2; break;
			case EaseType.easeInQuint: result = Math.Pow(x, 5); break;
			case EaseType.easeOutQuint: result = 1 - Math.Pow(1 - x, 5); break;
			case EaseType.easeInOutQuint: result = x < 0.5 ? 16 * Math.Pow(x, 5) : 1 - Math.Pow(-2 * x + 2, 5) / 2; break;
			case EaseType.easeInSine: result = 1 - Math.Cos(x * Math.PI / 2); break;
			case EaseType.easeOutSine: result = Math.Sin(x * Math.PI / 2); break;
			case EaseType.easeInOutSine: result = -(Math.Cos(Math.PI * x) - 1) / 2; break;
			case EaseType.easeInExpo: result = Math.Pow(2, 10 * x - 10); break;
			case EaseType.easeOutExpo: result = 1 - Math.Pow(2, -10 * x); break;
			case EaseType.easeInOutExpo: result = x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2; break;
			case EaseType.easeInCirc: result = 1 - Math.Sqrt(1 - x * x); break;
			case EaseType.easeOutCirc: result = Math.Sqrt(1 - (x - 1) * (x - 1)); break;
			case EaseType.easeInOutCirc: result = x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2; break;
			// This spring curve uses a different formula from the plug-in's. Both run from 0 at
			// the start to 1 at the end, but the values in between, including the overshoot and
			// settling, differ.
			case EaseType.spring: result = 1 - Math.Pow(1 - x, 3) * Math.Cos(x * 2.5 * Math.PI); break;
			case EaseType.easeInBounce: result = 1 - BounceOut(1 - x); break;
			case EaseType.easeOutBounce: result = BounceOut(x); break;
			case EaseType.easeInOutBounce: result = x < 0.5 ? (1 - BounceOut(1 - 2 * x)) / 2 : (1 + BounceOut(2 * x - 1)) / 2; break;
			case EaseType.easeInBack: result = BackIn(x); break;
			case EaseType.easeOutBack: result = 1 - BackIn(1 - x); break;
			case EaseType.easeInOutBack: result = BackInOut(x); break;
			case EaseType.easeInElastic: result = -Math.Pow(2, 10 * x - 10) * Math.Sin((10 * x - 10.75) * (2 * Math.PI / 3)); break;
			case EaseType.easeOutElastic: result = Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * (2 * Math.PI / 3)) + 1; break;
			case EaseType.easeInOutElastic:
				result = x < 0.5
					? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * (2 * Math.PI / 4.5))) / 2
					: Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * (2 * Math.PI / 4.5)) / 2 + 1;
				break;
			default: result = x; break;
		}
		return (float)result;
	}

	private static double BounceOut(double x)
	{
		const double n = 7.5625;
		const double d = 2.75;
		if (x < 1 / d)
		{
			return n * x * x;
		}
		if (x < 2 / d)
		{
			x -= 1.5 / d;
			return n * x * x + 0.75;
		}
		if (x < 2.5 / d)
		{
			x -= 2.25 / d;
			return n * x * x + 0.9375;
		}
		x -= 2.625 / d;
		return n * x * x + 0.984375;
	}

	private static double BackIn(double x)
	{
		const double overshoot = 1.70158;
		return (overshoot + 1) * x * x * x - overshoot * x * x;
	}

	private static double BackInOut(double x)
	{
		const double overshoot = 1.70158 * 1.525;
		if (x < 0.5)
		{
			return Math.Pow(2 * x, 2) * ((overshoot + 1) * 2 * x - overshoot) / 2;
		}
		return (Math.Pow(2 * x - 2, 2) * ((overshoot + 1) * (2 * x - 2) + overshoot) + 2) / 2;
	}

	/// <summary>
	/// A quickly decaying oscillation that starts and ends at rest: 0 at t = 0 and t = 1, first
	/// swinging toward the amount.
	/// </summary>
	private static float Punch(float t)
	{
		if (t <= 0f || t >= 1f)
		{
			return 0f;
		}
		return (float)(Math.Pow(2, -10 * t) * Math.Sin(t * 2 * Math.PI / 0.3));
	}

	#endregion
}
