using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that has no MonoBehaviour of its own. Each routine is tied to an owner
/// GameObject and ends when the owner is destroyed.
/// </summary>
public class SyrotiaCoroutines : SyrotiaSingletonRuntime<SyrotiaCoroutines>
{
	public ISyrotiaCoroutineHandle StartRoutine(IEnumerator routine, GameObject owner)
	{
		RoutineHandle handle = new RoutineHandle(this, routine, owner);
		handle.Begin();
		return handle;
	}

	private class RoutineHandle : ISyrotiaCoroutineHandle
	{
		private SyrotiaCoroutines runner;
		private IEnumerator routine;
		private GameObject owner;
		private bool hasOwner;
		private Coroutine coroutine;
		private bool running;

		public RoutineHandle(SyrotiaCoroutines runner, IEnumerator routine, GameObject owner)
		{
			this.runner = runner;
			this.routine = routine;
			this.owner = owner;
			// A routine started without an owner runs until it ends or is stopped.
			hasOwner = !ReferenceEquals(owner, null);
		}

		public bool Running
		{
			get { return running; }
		}

		public void Begin()
		{
			running = true;
			Coroutine started = runner.StartCoroutine(Run());
			// A routine that ends on its first step is already done here.
			if (running)
			{
				coroutine = started;
			}
		}

		public void StopRoutine()
		{
			if (!running)
			{
				return;
			}

			running = false;

			if (runner != null && coroutine != null)
			{
				runner.StopCoroutine(coroutine);
			}

			coroutine = null;
		}

		private bool OwnerAlive()
		{
			return !hasOwner || owner != null;
		}

		/// <summary>
		/// Steps the routine itself so the owner is checked before every step.
		/// </summary>
		private IEnumerator Run()
		{
			while (running && OwnerAlive() && routine.MoveNext())
			{
				yield return routine.Current;
			}

			running = false;
			coroutine = null;
		}
	}
}
