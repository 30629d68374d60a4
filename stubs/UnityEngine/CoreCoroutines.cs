// Stand-in for Unity's coroutine types (Coroutine, YieldInstruction, WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, CustomYieldInstruction, WaitUntil, WaitWhile,
// AsyncOperation): Unity's API; the stand-in player loop resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool finished;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float waitUntil = -1f;

		public float waitTime { get; set; }

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public override bool keepWaiting
		{
			get
			{
				if (waitUntil < 0f)
					waitUntil = Time.realtimeSinceStartup + waitTime;
				return Time.realtimeSinceStartup < waitUntil;
			}
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitWhile(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return predicate(); }
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float progressValue;
		internal bool done;

		/// <summary>
		/// Complete never reads this flag, unlike Unity, where false holds a scene load at progress
		/// 0.9.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }

		public float progress
		{
			get { return done ? 1f : progressValue; }
		}

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>
		/// A handler added after Complete is never called here, unlike Unity, which calls it at
		/// once.
		/// </summary>
		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			done = true;
			progressValue = 1f;
			if (completed != null)
				completed(this);
		}
	}
}
