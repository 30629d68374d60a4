/*
 * Receives animation events on a Memo node and forwards them to the node's display animator, sound
 * player and holo plan object. The holo plan is hidden at Start until an event turns it on.
 */
using System;
using UnityEngine;

public class MemoAnimationEventReceiver : MemoComponent
{
	private void Start()
	{
		((Component)base.Node.HoloPlan).gameObject.SetActive(false);
	}

	private void SetDisplayState(string displayData)
	{
		try
		{
			// Enum.Parse matches member names case-sensitively, and an unknown name throws the
			// ArgumentException caught below.
			MemoDisplayAnimator.MemoDisplayState memoDisplayState = (MemoDisplayAnimator.MemoDisplayState)Enum.Parse(typeof(MemoDisplayAnimator.MemoDisplayState), displayData);
			base.Node.DisplayAnimator.SetDisplayState(memoDisplayState);
		}
		catch (ArgumentException)
		{
			Debug.LogError("[" + this + "] " + displayData + " is not a member of the MemoDisplayState enum.");
		}
	}

	private void DoBlink()
	{
		base.Node.DisplayAnimator.ForceBlink();
	}

	private void PlaySound(string clipName)
	{
		base.Node.MemoSound.PlayByName(clipName);
	}

	private void SetHoloPlanActive(int active)
	{
		((Component)base.Node.HoloPlan).gameObject.SetActive(active != 0);
	}
}
