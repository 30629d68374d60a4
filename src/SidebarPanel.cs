/*
 * Declares the lifecycle each sidebar panel implements: initialize once, build from data, enter,
 * update each frame, exit.
 */
using UnityEngine;

public abstract class SidebarPanel : MonoBehaviour {

	public abstract void InitializePanel(SidebarMenu menuManager);

	public abstract void BuildPanelFromData(SidebarData data);
	public abstract void OnPanelEnter();
	public abstract void OnPanelUpdate();
	public abstract void OnPanelExit();
}
