using UnityEngine;

/// <summary>
/// Something the Memo robot walks to and interacts with.
/// </summary>
public interface IMemoInteractable : ISelectable
{
	bool InteractionInProgress { get; set; }

	Vector3 GetTravelPosition();

	Vector3 GetCenter();

	void OnHighlightForInteract();

	void OnUnHighlightForInteract();
}
