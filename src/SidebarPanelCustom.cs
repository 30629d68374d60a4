/*
 * Pairs each kind of sidebar data with its panel type and lets a panel receive data of its own
 * type; null or other-typed data is logged and not built.
 */
using UnityEngine;

public abstract class SidebarData {
	public abstract SidebarMenu.SidebarPanelType GetPanelType();
}

public abstract class SidebarPanelCustom<T> : SidebarPanel where T:SidebarData {


	public abstract void BuildPanelFromCustomData(T panelData);

	public override void BuildPanelFromData(SidebarData data) {
		T panelData = data as T;

		if (panelData == null) {
			Debug.LogError("[" + this + "] Could not cast data to type: " + typeof(T).ToString());
			return;
		}

		BuildPanelFromCustomData(panelData);
	}
}
