/*
 * Tracks which ISelectable the pointer hovers over and which one was last clicked, by raycasting
 * from the main camera each frame unless the pointer is over UI. Candidates are the components on
 * the nearest collider hit, and the first one that accepts the current SelectionPurpose wins. A
 * change of selection unselects the old object, selects the new one, updates the sidebar and
 * raises the static onSelectionChanged event. Changing SelectionPurpose clears the selection, and
 * destroyed objects are dropped at the start of each check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SelectionModeFlagsExtensions
{
	public static bool HasFlag(this SelectionModeFlags e, SelectionModeFlags flag)
	{
		// Returns true only when every bit of flag is also set in e. For example, a flag of zero
		// is always reported as present.
		return ((e & flag) == flag);
	}
}

public class SelectionManager : MonoBehaviour
{
	/// <summary>
	/// Static, so subscribers hear about changes from any SelectionManager. It is raised only from
	/// CheckSelection, with null after a click on empty space. ClearSelection does not raise it.
	/// </summary>
	public static event Action<ISelectable> onSelectionChanged;

	private SelectionModeFlags selectionMode = SelectionModeFlags.Default;
	
	public SelectionModeFlags SelectionPurpose
	{
		get => selectionMode;
		set
		{
			var prevMode = selectionMode;
			selectionMode = value;

			// Only an actual change of mode clears the selection, so setting the same mode again
			// keeps it.
			if (prevMode != selectionMode)
			{
				ClearSelection();
			}

			Debug.Log($"[{this}] Switched SelectionManager mode to: {selectionMode.ToString()}");
		}
	}
	
	private SidebarMenu sideBarMenu;
	/// <summary>
	/// The sidebar panel shown when a click selects nothing, set through
	/// SetSidebarWhenClickedOnNothing.
	/// </summary>
	private SidebarMenu.SidebarPanelType clickedOnNothingType;

	[SimpleInject]
	private void ReceiveDependencies(SidebarMenu sideBarMenu)
	{
		this.sideBarMenu = sideBarMenu;
	}

	/// <summary>
	/// Reused by GetComponents on every raycast so the candidate list is refilled in place instead
	/// of being allocated anew each frame.
	/// </summary>
	private List<ISelectable> selectionBuffer = new List<ISelectable>(20);
	
	private	ISelectable currentSelected = null;
	private ISelectable currentHover = null;
	
	private void Update()
	{
		// Selection runs before hover, so an object clicked this frame is already currentSelected
		// when hover skips it.
		CheckSelection();
		CheckHover();
	}

	private void CheckHover()
	{
		// A destroyed hovered object is forgotten without calling OnHoverLeave on it.
		if (IsDestroyedObject(currentHover))
		{
			currentHover = null;
		}
		
		// While the pointer is over UI, the current hover is kept rather than cleared.
		if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		{
			return;
		}
		
		var ray = SyrotiaCamera.mainCamera.ScreenPointToRay(InputManager.MousePosition);
		RaycastHit hit;

		ISelectable hoverObject = null;

		// Only the nearest non-trigger collider within 100 units counts, so an object behind it
		// cannot be hovered.
		if (Physics.Raycast(ray, out hit, 100f, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
		{ 
			hit.collider.GetComponents(selectionBuffer);

			if (selectionBuffer != null && selectionBuffer.Count > 0)
			{
				for (int i = 0; i < selectionBuffer.Count; i++)
				{
					var selectable = selectionBuffer[i];

					if (selectable == null)
					{
						continue;
					}

					if (selectable.CanBeSelected(SelectionPurpose))
					{
						hoverObject = selectable;
						break;
					}
				}
			}			
		}

		if (hoverObject == currentSelected)	// We're same as current sleected object, no hover required
		{
			hoverObject = null;
		}

		// Leave fires on the old target before Enter fires on the new one, and neither fires when
		// the target is unchanged.
		if (currentHover != hoverObject)
		{
			currentHover?.OnHoverLeave();
			currentHover = hoverObject;
			currentHover?.OnHoverEnter();
		}
	}

	private void CheckSelection()
	{
		if (IsDestroyedObject(currentSelected))
		{
			currentSelected = null;
		}
		
		// Only a press that is not over UI can change the selection.
		if (!InputManager.Down || UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			return;

		var ray = SyrotiaCamera.mainCamera.ScreenPointToRay(InputManager.MousePosition);
		RaycastHit hit;
		
		ISelectable newSelectable = null;

		if (Physics.Raycast(ray, out hit, 100f, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
		{
			hit.collider.GetComponents(selectionBuffer);

			if (selectionBuffer != null && selectionBuffer.Count > 0)
			{
				for (int i = 0; i < selectionBuffer.Count; i++)
				{
					var selectable = selectionBuffer[i];

					if (selectable == null)
					{
						continue;
					}

					if (selectable.CanBeSelected(SelectionPurpose))
					{
						newSelectable = selectable;
						var parent = hit.collider.gameObject;
						break;
					}
				}
			}			
		}

		if (currentSelected != newSelectable)
		{
			// Hover is reset without OnHoverLeave. The sidebar first falls back to the nothing
			// panel, and an IUISelectable then replaces it with its own data.
			SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, DefaultAssetList.use.selectSound);
			currentHover = null;
			
			if (sideBarMenu != null)
			{
				sideBarMenu.ShowPanelFromType(clickedOnNothingType);
			}

			if (currentSelected != null)
			{
				currentSelected.OnUnselect();
			}

			currentSelected = newSelectable;

			currentSelected?.OnSelect();

			if (currentSelected is IUISelectable uiSelectable && sideBarMenu != null)
			{
				sideBarMenu.ShowPanelFromData(uiSelectable.GetSideBarData());
			}
			
			onSelectionChanged?.Invoke(currentSelected);
		}
		else
		{
			// Clicking empty space while nothing is selected shows the fallback panel again.
			// Clicking the already selected object changes nothing.
			if (currentSelected == null && sideBarMenu != null)
			{
				sideBarMenu.ShowPanelFromType(clickedOnNothingType);
			}
		}
	}

	public void SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType panelType)
	{
		clickedOnNothingType = panelType;
	}

	/// <summary>
	/// Unselects only an object that still exists. The sidebar and onSelectionChanged are left
	/// untouched.
	/// </summary>
	public void ClearSelection()
	{
		if (currentSelected != null && !IsDestroyedObject(currentSelected))
		{
			currentSelected.OnUnselect();
		}

		currentSelected = null;
	}

	private bool IsDestroyedObject(ISelectable selectable)
	{
		if (selectable == null)
		{
			return false;
		}

		// UnityEngine.Object overrides Equals, so a destroyed object behind the interface reports
		// Equals(null) as true, while the reference check above still sees it as non-null.
		return selectable.Equals(null);
	}
}
