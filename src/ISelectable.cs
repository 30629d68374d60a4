using UnityEngine;

/// <summary>
/// Something the SelectionManager can hover and select with the pointer.
/// </summary>
public interface ISelectable
{
	bool CanBeSelected(SelectionModeFlags mode);

	void ForceUnselectable();

	GameObject AttachedGameObject { get; }

	void OnSelect();

	void OnUnselect();

	void OnHoverEnter();

	void OnHoverLeave();
}
