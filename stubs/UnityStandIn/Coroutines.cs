// Part of the engine stand-in: runs coroutines and Invoke calls the way Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityStandIn
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
		}

		static readonly List<Invocation> invocations = new List<Invocation>();

		internal static void Reset()
		{
			running.Clear();
			invocations.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutine.stack.Push(routine);
			running.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine coroutine in running.ToArray())
			{
				if (coroutine.owner == (object)owner && match(coroutine))
					Finish(coroutine);
			}
		}

		/// <summary>Stops every coroutine of the behaviours on this object (it was deactivated or destroyed).</summary>
		internal static void StopAll(GameObject go)
		{
			foreach (Coroutine coroutine in running.ToArray())
			{
				if ((object)coroutine.owner.gameObjectValue == go)
					Finish(coroutine);
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			Stop(owner, c => true);
		}

		static void Finish(Coroutine coroutine)
		{
			coroutine.finished = true;
			coroutine.stack.Clear();
			running.Remove(coroutine);
		}

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		static void Step(Coroutine coroutine)
		{
			coroutine.waitingFor = null;
			while (!coroutine.finished)
			{
				IEnumerator top = coroutine.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(coroutine);
					return;
				}
				if (coroutine.finished)
					return;
				if (!more)
				{
					coroutine.stack.Pop();
					if (coroutine.stack.Count == 0)
					{
						Finish(coroutine);
						return;
					}
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					coroutine.stack.Push(nested);
					continue;
				}
				coroutine.waitingFor = current;
				coroutine.resumeFrame = Time.frameCount + 1;
				WaitForSeconds seconds = current as WaitForSeconds;
				if (seconds != null)
					coroutine.resumeTime = Time.time + seconds.seconds;
				return;
			}
		}

		static bool Ready(Coroutine coroutine, bool endOfFrame)
		{
			object wait = coroutine.waitingFor;
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (wait is WaitForSeconds)
				return Time.frameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeTime;
			Coroutine other = wait as Coroutine;
			if (other != null)
				return other.finished;
			AsyncOperation operation = wait as AsyncOperation;
			if (operation != null)
				return operation.isDone;
			// Any other yielded object resumes in the next frame after Update, because this loop
			// has no fixed step. That includes WaitForFixedUpdate, which Unity resumes only after
			// the next FixedUpdate.
			return Time.frameCount >= coroutine.resumeFrame;
		}

		/// <summary>Resumes the coroutines whose wait is over: after Update, or at the end of the frame.</summary>
		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine coroutine in running.ToArray())
			{
				if (coroutine.finished || !running.Contains(coroutine))
					continue;
				if (coroutine.owner.destroyed)
				{
					Finish(coroutine);
					continue;
				}
				if (Ready(coroutine, endOfFrame))
					Step(coroutine);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
		{
			invocations.Add(new Invocation { owner = owner, methodName = methodName, time = Time.time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return invocations.Any(i => i.owner == (object)owner && i.methodName == methodName);
		}

		internal static void RunInvocations()
		{
			foreach (Invocation invocation in invocations.ToArray())
			{
				if (invocation.owner.destroyed)
				{
					invocations.Remove(invocation);
					continue;
				}
				if (Time.time < invocation.time)
					continue;
				invocations.Remove(invocation);
				// A method name that the owner lacks is dropped here without any message, since
				// Messages.Invoke just returns false. Unity logs an error for an Invoke whose
				// method it cannot call.
				Messages.Invoke(invocation.owner, invocation.methodName);
			}
		}
	}
}
