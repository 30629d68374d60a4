// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity's API, plain .NET
// implementation): lookups through the GameObject, enabled state, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject
		{
			get { return gameObjectValue; }
		}

		public Transform transform
		{
			get { return gameObjectValue.transform; }
		}

		public override string name
		{
			get { return (object)gameObjectValue == null ? base.name : gameObjectValue.name; }
			set
			{
				if ((object)gameObjectValue == null)
					base.name = value;
				else
					gameObjectValue.name = value;
			}
		}

		public string tag
		{
			get { return gameObjectValue.tag; }
			set { gameObjectValue.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return gameObjectValue.CompareTag(tag);
		}

		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return gameObjectValue.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { gameObjectValue.GetComponents(results); }
		public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
		public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return gameObjectValue.GetComponentInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { gameObjectValue.GetComponentsInChildren(includeInactive, results); }
		public void GetComponentsInChildren<T>(List<T> results) { gameObjectValue.GetComponentsInChildren(results); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObjectValue.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
		public T GetComponentInParent<T>(bool includeInactive) { return gameObjectValue.GetComponentInParent<T>(includeInactive); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObjectValue.GetComponentsInParent<T>(includeInactive); }
		/// <summary>
		/// BroadcastMessage and SendMessageUpwards are not defined in this stub, unlike Unity's
		/// Component, which has both.
		/// </summary>
		public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }

		/// <summary>Messages this component has had: Awake once, OnEnable without a later OnDisable, Start once.</summary>
		internal bool awakened;
		internal bool enableSent;
		internal bool started;

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			Player.DestroyComponent(this);
		}
	}

	public partial class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				Player.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabledValue && !destroyed && gameObjectValue.activeInHierarchy; }
		}
	}

	public partial class MonoBehaviour : Behaviour
	{

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.Call(this, methodName, value) as IEnumerator;
			if (routine == null)
				return null;
			Coroutine coroutine = StartCoroutine(routine);
			if (coroutine != null)
				coroutine.methodName = methodName;
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, c => c.routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, c => c == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines()
		{
			Coroutines.Stop(this, c => true);
		}

		/// <summary>
		/// InvokeRepeating is not defined in this stub, unlike Unity's MonoBehaviour, which has it.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Coroutines.Invoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			Coroutines.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Coroutines.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Coroutines.IsInvoking(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
