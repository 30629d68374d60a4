/*
 * Lets the player pick the resource a receptor targets. The resource button opens a resource
 * selector, and the chosen resource is written to the receptor and shown as the button's icon.
 * Building shows the current target's icon, or a fallback icon when none is set. Hint items hide
 * the button entirely.
 */
using UnityEngine;
using UnityEngine.UI;


public class SidebarReceptorData : SidebarPlaceableData {
	public Receptor receptor;
	public override SidebarMenu.SidebarPanelType GetPanelType() {
		return SidebarMenu.SidebarPanelType.Receptor;
	}
	
	/// <summary>
	/// The receptor is also passed to the base as the solution item, so the description and hint
	/// checks use it.
	/// </summary>
	public SidebarReceptorData(Receptor receptor, PlaceableObject placeableObject) : base(receptor, placeableObject) {
		this.receptor = receptor;
	}
}


public class SidebarReceptor : SidebarPlaceable<SidebarReceptorData> {

	[SerializeField] private Sprite noResourceIcon = null;

	[SerializeField] private Button resourceButton;
	[SerializeField] private Image resourceButtonImage;

	public override void InitializePanel(SidebarMenu menuManager) {
		base.InitializePanel(menuManager);
		this.resourceButton.onClick.AddListener(OnButtonClicked);
	}

	public override void OnPanelEnter() {
		base.OnPanelEnter();
	}

	public override void OnPanelUpdate() {
		base.OnPanelUpdate();
	}

	public override void OnPanelExit() {
		base.OnPanelExit();
	}

	public override void BuildPanelFromCustomData(SidebarReceptorData panelData) {
		base.BuildPanelFromCustomData(panelData);

		// The base build has already stored the data, so this check only stops the
		// receptor-specific part.
		if (panelData == null || panelData.solutionItem == null) {
			Debug.LogError("[" + this + "] Panel data was null!");
			return;
		}

        // Returning here leaves the button sprite unchanged, since the button is hidden anyway.
        if(panelData.solutionItem.IsPartOfHint) {
            this.resourceButton.gameObject.SetActive(false);
            return;
        }
        else {
            this.resourceButton.gameObject.SetActive(true);
        }

		Resource resource = panelData.receptor.TargetResource;

		if (resource != null) {
			resourceButtonImage.sprite = resource.icon;
		}
		else {
			resourceButtonImage.sprite = noResourceIcon;
		}
	}

	private void OnButtonClicked() {
		PopupCanvas.use.ShowResourceSelector(OnResourceSelected);
	}

	private void OnResourceSelected(Resource resource) {
		// A null selection changes neither the receptor nor the icon.
		if (resource == null) { return; }

		if (currentData != null && currentData.receptor != null) {
			currentData.receptor.TargetResource = resource;
		}

		resourceButtonImage.sprite = resource.icon;
	}
}
