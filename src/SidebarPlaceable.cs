/*
 * Shared panel behaviour for objects placed in the world. The data carries the placed object and
 * its solution item. Building stores the data and shows the remove button unless the item belongs
 * to a hint. Entering shows the panel and the move tool. Each frame the panel closes the sidebar
 * once the placed object reads null. The description text comes from a localization key built from
 * the solution item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public abstract class SidebarPlaceableData:SidebarData {
	public PlaceableObject placeableObject;
    public SolutionItem solutionItem;

	public SidebarPlaceableData(SolutionItem solutionItem, PlaceableObject placeableObject) {
		this.placeableObject = placeableObject;
        this.solutionItem = solutionItem;
	}
}

public abstract class SidebarPlaceable<T> : SidebarPanelCustom<T> where T : SidebarPlaceableData {

	[SerializeField] protected Button removeButton;
	[SerializeField] protected TextMeshProUGUI descriptionText;

	protected SidebarMenu menuManager;

	/// <summary>
	/// Kept after exit, so a panel reopened by type alone still shows the last object it was built
	/// for.
	/// </summary>
	protected T currentData = null;

	public override void InitializePanel(SidebarMenu menuManager) {
		this.gameObject.SetActive(false);

		this.menuManager = menuManager;

		this.removeButton.onClick.AddListener(OnClickedRemove);

	}

	public override void BuildPanelFromCustomData(T panelData) {
		this.currentData = panelData;

        this.removeButton.gameObject.SetActive(true);
        // The button is re-enabled first so a previous hint item does not leave it hidden; hint
        // items then hide it again.
        if(this.currentData != null && this.currentData.solutionItem != null && this.currentData.solutionItem.IsPartOfHint) {
            this.removeButton.gameObject.SetActive(false);
        }
	}

	public override void OnPanelEnter() {
		this.gameObject.SetActive(true);
		this.menuManager.MoveTool.SetVisible(true);
        this.UpdateDescriptionText();
	}

	public override void OnPanelUpdate() {
		if (currentData != null && currentData.placeableObject == null) {
			Debug.Log("[" + this + "] Closing sidebar because placeable object was destroyed or null.");
			// Closing goes through the menu so OnPanelExit runs and the move tool is hidden.
			menuManager.ShowPanelFromType(SidebarMenu.SidebarPanelType.None);
		}
	}

	public override void OnPanelExit() {
		this.gameObject.SetActive(false);
		this.menuManager.MoveTool.SetVisible(false);
	}

	private void OnClickedRemove() {
		if (currentData == null || currentData.placeableObject == null) { return; }
		currentData.placeableObject.Remove();
	}

	protected void UpdateDescriptionText() {
		if (descriptionText == null) {
			Debug.LogError("[" + this + "] Missing description text.");
			return;
		}
        if(currentData != null && currentData.solutionItem != null) {
            // The key is the item's localization key with "_description" appended, filled with the
            // item's own variables.
            descriptionText.text = UITextUtil.ParseUIText(currentData.solutionItem.LocalizationKey + "_description", currentData.solutionItem.GetDescriptionTextVariables());
        }
	}

    string InsertColors(string unformatted) {
        string pattern = "({\\d+})";
        // Wraps each numbered placeholder in a colour tag: "{0} kg" becomes
        // "<color=#00ffff>{0}</color> kg".
        return System.Text.RegularExpressions.Regex.Replace(unformatted, pattern, "<color=#00ffff>$1</color>");
    }

    string InsertVariables(string unformatted, string[] variableStrings) {
        // With no variables the text is returned unchanged, so string.Format never sees an empty
        // argument list.
        if(variableStrings == null || variableStrings.Length == 0) {
            return unformatted;
        }

        return string.Format(unformatted, variableStrings);
    }

    string InsertImageTags(string unformatted) {
        // Turns "[[icon]]" into <sprite name="icon">; the "]]" replacement closes the quote and
        // the tag.
        unformatted = unformatted.Replace("[[", "<sprite name=\"");
        unformatted = unformatted.Replace("]]", "\">");
        return unformatted;
    }
}
