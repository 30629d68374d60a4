/*
 * Sidebar for processors with no settings of their own, showing a header text next to the shared
 * remove button and description.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only header is set by the constructor; description keeps its empty default.
/// </summary>
public class SidebarProcesssorGenericData : SidebarPlaceableData {
	public string header = string.Empty;
    public string description = string.Empty;
    
	public SidebarProcesssorGenericData(SolutionItem solutionItem, PlaceableObject placeableObject, string header) : base(solutionItem, placeableObject) {
		this.header = header;
	}
	public override SidebarMenu.SidebarPanelType GetPanelType() {
		return SidebarMenu.SidebarPanelType.ProcessorGeneric;
	}
}

public class SidebarProcessorGeneric : SidebarPlaceable<SidebarProcesssorGenericData> {

	[SerializeField] private Text header;

	/// <summary>
	/// Runs the shared build first so currentData and the remove button are set before the header
	/// text.
	/// </summary>
	public override void BuildPanelFromCustomData(SidebarProcesssorGenericData panelData) {
		base.BuildPanelFromCustomData(panelData);
		this.header.text = panelData.header;
	}

	private void OnClickedRemove() {
		if (currentData == null || currentData.placeableObject == null) { return; }
		currentData.placeableObject.Remove();
	}

}
