/*
 * Owns every sidebar panel and decides which one, if any, is showing. Start collects one child
 * panel per SidebarPanelType except None, found by the child's name, and initializes each. Showing
 * a panel first exits the previous one, then builds it from data when data is given, turns on
 * raycast blocking and enters it. Update drives the current panel each frame and fades the canvas
 * group in while a panel is current and out after it clears.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class SidebarMenu : SyrotiaSingletonExisting<SidebarMenu> {
	public enum SidebarPanelType {
		None,
		Generic,
		Building,
		Container,
		TestResults,
		Receptor,
		Grinder,
		Thermal,
		Magnet,
		Sieve,
		EddyCurrent,
		ProcessorGeneric,
		BrokenEquipment,
		Centrifuge,
		Dissolver,
		Evaporator,
	}

	[SerializeField] private CanvasGroup sidebarGroup;
	[SerializeField] private PlaceableMoveTool moveTool;

	/// <summary>
	/// Filled once in Start; a type whose child or component is missing is logged and left out, and
	/// showing it later logs an error and leaves no panel current.
	/// </summary>
	private Dictionary<SidebarPanelType, SidebarPanel> panels = new Dictionary<SidebarPanelType, SidebarPanel>();

	private SidebarPanel currentPanel = null;

	private float menuVisibility = 0f;
	/// <summary>
	/// Alpha change per second: at 8, a full fade from 0 to 1 takes about 0.125 seconds, about 8
	/// frames at 60 fps.
	/// </summary>
	private float menuFadeSpeed = 8f;

    private GameStateManager stateManager;
    public PlaceableMoveTool MoveTool {get {return moveTool;}}

	// Use this for initialization
	void Start () {
		foreach (SidebarPanelType panelType in System.Enum.GetValues(typeof(SidebarPanelType))) {
			if (panelType == SidebarPanelType.None) { continue; }

			Transform t = this.transform.Find(panelType.ToString());
			if (t == null) {
				Debug.LogError("No sidebar found named : " + panelType.ToString());
				continue;
			}

			SidebarPanel panel = t.gameObject.GetComponent<SidebarPanel>();

			if (panel == null) {
				Debug.LogError("No SidebarPanel found on gameobject: " + TransformExtensions.Path(t));
				continue;
			}

			panels.Add(panelType, panel);
			panel.InitializePanel(this);
		}

		// Starts invisible and with no current panel, so clicks pass through until something is
		// shown.
		sidebarGroup.alpha = 0f;
		ShowPanelFromData(null);
		UpdateRaycastBlock();
	}

	public void ShowPanelFromData(SidebarData sidebarData) {

		if (this.currentPanel != null) {
			this.currentPanel.OnPanelExit();
		}

		this.currentPanel = null;

		if (sidebarData == null) {

			Debug.Log("[" + this + "] Hiding sidebar.");
			UpdateRaycastBlock();
			return;
		}

		SidebarPanelType panelType = sidebarData.GetPanelType();

		if (!panels.ContainsKey(panelType)) {
			Debug.LogError("[" + this + "] No sidebar was found for type: " + panelType.ToString());
			UpdateRaycastBlock();
			return;
		}

		Debug.Log("[" + this + "] Showing panel type: " + panelType);

		this.currentPanel = panels[panelType];
		// Building comes before OnPanelEnter so the panel enters with its new data in place; data
		// of the wrong type is only logged by the panel, which still enters.
		this.currentPanel.BuildPanelFromData(sidebarData);

		UpdateRaycastBlock();

		this.currentPanel.OnPanelEnter();
	}

	public void HideAll() {
		ShowPanelFromType(SidebarPanelType.None);
	}

	/// <summary>
	/// Unlike ShowPanelFromData, this never calls BuildPanelFromData, so the panel enters with
	/// whatever data it last held; None just closes the current panel.
	/// </summary>
	public void ShowPanelFromType(SidebarPanelType panelType) {
		if (this.currentPanel != null) {
			this.currentPanel.OnPanelExit();
		}

		this.currentPanel = null;

		if (panelType == SidebarPanelType.None) {
			Debug.Log("[" + this + "] Showing panel type: " + panelType);
			UpdateRaycastBlock();
			return;
		}

		if (!panels.ContainsKey(panelType)) {
			Debug.LogError("[" + this + "] No sidebar was found for type: " + panelType.ToString());
			UpdateRaycastBlock();
			return;
		}


		Debug.Log("[" + this + "] Showing panel type: " + panelType);

		this.currentPanel = panels[panelType];
		
		UpdateRaycastBlock();

		this.currentPanel.OnPanelEnter();
	}

	private void UpdateRaycastBlock() {
		if (sidebarGroup != null) {
			// Pointer input is only intercepted while a panel is current, not while the alpha is
			// still fading out.
			this.sidebarGroup.blocksRaycasts = this.currentPanel != null;
		}
	}

	// Update is called once per frame
	void Update () {
		if (this.currentPanel != null) {
			this.currentPanel.OnPanelUpdate();

			if (menuVisibility < 1f) {
				// Clamp01 keeps the alpha within 0..1 when a frame's step overshoots.
				menuVisibility = Mathf.Clamp01(menuVisibility + Time.deltaTime * menuFadeSpeed);
				sidebarGroup.alpha = menuVisibility;
			}

		}
		else if (menuVisibility > 0f) {
			menuVisibility = Mathf.Clamp01(menuVisibility - Time.deltaTime * menuFadeSpeed);
			sidebarGroup.alpha = menuVisibility;
		}
	}
}
