using UnityEngine;

/// <summary>
/// An object the Memo robot can pick up and carry.
/// </summary>
public interface IMemoHoldable : IMemoInteractable
{
	void OnHoldStart(Transform parent);

	void OnHoldEnd();
}
