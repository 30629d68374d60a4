/*
 * Base for panels shown only by type; any attempt to build them from data just logs an error.
 */
using UnityEngine;

public abstract class SidebarPanelFixed : SidebarPanel {
	public override void BuildPanelFromData(SidebarData data) {
		Debug.LogError("SidebarPanelFixed: This type of panel is not designed to receive SidebarData. Use a class deriving from SidebarPanelCustom<T> instead.");
	}
}
