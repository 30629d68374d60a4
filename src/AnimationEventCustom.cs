/*
 * Lets an animation event fire inspector-configured UnityEvents by string id. CallCustomEvent
 * scans customEvents and invokes every entry whose id matches.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class AnimationEventCustom : MonoBehaviour
{
	[Serializable]
	public class AnimationEvent
	{
		public string id = "NewEventID";

		public UnityEvent callback;
	}

	public AnimationEvent[] customEvents;

	public void CallCustomEvent(string id)
	{
		AnimationEvent[] array = customEvents;
		foreach (AnimationEvent animationEvent in array)
		{
			// Null entries and null callbacks are skipped, and duplicate ids all fire, in array
			// order.
			if (animationEvent != null && animationEvent.id == id && animationEvent.callback != null)
			{
				animationEvent.callback.Invoke();
			}
		}
	}
}
