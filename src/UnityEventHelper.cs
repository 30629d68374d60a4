/*
 * Routes Unity's Update and OnApplicationQuit messages to plain Action delegates. The first time
 * any UnityEventsUtil method runs, it creates one UnityEventHelper on a new GameObject kept across
 * scene loads, and it forwards every bind and unbind to that helper. Binding ignores null and
 * delegates already registered, so each handler runs at most once per frame or quit.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// This class provides all the necessary events you need from Unity itself.
/// </summary>
public class UnityEventHelper : MonoBehaviour 
{
	private event Action onUpdate = null;

	private event Action onApplicationQuit = null;

	public void BindUpdate(Action updateMethod)
	{
		if (updateMethod == null)
			return;

		// Contains compares delegates by equality, so a second method-group conversion of the same
		// method counts as a duplicate.
		if (onUpdate != null && onUpdate.GetInvocationList().Contains(updateMethod))
			return;
		
		onUpdate += updateMethod;
	}

	public void UnbindUpdate(Action updateMethod)
	{
		if (updateMethod == null)
			return;

		if (onUpdate != null && !onUpdate.GetInvocationList().Contains(updateMethod))
			return;
		
		onUpdate -= updateMethod;
	}

	public void BindOnApplicationQuit(Action onApplicationQuitMethod)
	{
		if (onApplicationQuitMethod == null)
			return;

		if (onApplicationQuit != null && onApplicationQuit.GetInvocationList().Contains(onApplicationQuitMethod))
			return;
		
		onApplicationQuit += onApplicationQuitMethod;
	}

	public void UnbindOnApplicationQuit(Action onApplicationQuitMethod)
	{
		if (onApplicationQuitMethod == null)
			return;

		if (onApplicationQuit != null && !onApplicationQuit.GetInvocationList().Contains(onApplicationQuitMethod))
			return;
		
		onApplicationQuit -= onApplicationQuitMethod;
	}

	#region Unity Messages

	void OnApplicationQuit()
	{
		// Invocation walks the delegate list as it stood when called, so a handler may unbind
		// itself during the call.
		if (onApplicationQuit != null)
			onApplicationQuit.Invoke ();
	}

	void Update()
	{
		if (onUpdate != null)
			onUpdate.Invoke ();
	}

	#endregion
}

public abstract class UnityEventsUtil
{
	private static UnityEventHelper unityEventHelper = null;

	public static UnityEventHelper GetUnityEventHelper()
	{
		// Unity's overloaded null check also treats a destroyed helper as null, so a new one is
		// created.
		if (unityEventHelper == null)
		{
			unityEventHelper = new GameObject ("_MonobehaviourEventReceiver").AddComponent<UnityEventHelper> ();
			GameObject.DontDestroyOnLoad (unityEventHelper);
		}

		return unityEventHelper;
	}

	public static void BindUpdate(Action updateMethod)
	{
		GetUnityEventHelper ().BindUpdate (updateMethod);
	}

	public static void UnbindUpdate(Action updateMethod)
	{
		GetUnityEventHelper ().UnbindUpdate (updateMethod);
	}

	public static void BindOnApplicationQuit(Action onApplicationQuitMethod)
	{
		GetUnityEventHelper ().BindOnApplicationQuit (onApplicationQuitMethod);
	}

	public static void UnbindOnApplicationQuit(Action onApplicationQuitMethod)
	{
		GetUnityEventHelper ().UnbindOnApplicationQuit (onApplicationQuitMethod);
	}
}
