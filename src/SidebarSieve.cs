/*
 * Shows and edits a sieve's particle size cutoff. Building sets the slider from the sieve.
 * Entering attaches the slider listener and forces one refresh. Each slider move then stores the
 * floored value on the sieve and refreshes the size label, energy cost, description and flow
 * visualizer. Exit removes the listener again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarSieveData : SidebarPlaceableData {
	public ProcessorSieve sieve;
	public override SidebarMenu.SidebarPanelType GetPanelType() {
		return SidebarMenu.SidebarPanelType.Sieve;
	}

	public SidebarSieveData(ProcessorSieve sieve, PlaceableObject placeableObject) : base(sieve, placeableObject) {
		this.sieve = sieve;
	}
}

public class SidebarSieve : SidebarPlaceable<SidebarSieveData> {

	[SerializeField] private Text energyDisplay;
	[SerializeField] private Slider particleSizeSlider;
	[SerializeField] private Text particleSize;
    [SerializeField] private ProcessorFlowVisualizerSieve processorFlowVisualizerSieve;

	public override void InitializePanel(SidebarMenu menuManager) {
		base.InitializePanel(menuManager);
	}

	public override void OnPanelEnter() {
		base.OnPanelEnter();
		if (particleSizeSlider != null) {
			particleSizeSlider.onValueChanged.AddListener(OnSliderValueChanged);
            if(currentData != null && currentData.sieve != null)
            {
				// The listener is off while building, and a Slider fires no event when set to its
				// current value, so a matching value is pushed through Invoke to fill the labels.
				if (particleSizeSlider.value == (float)currentData.sieve.particleSizeCutoff) {
                    particleSizeSlider.onValueChanged.Invoke((float)currentData.sieve.particleSizeCutoff);
                }
                else {
					particleSizeSlider.value = (float)currentData.sieve.particleSizeCutoff;
				}

			}
		}
	}

	public override void OnPanelUpdate() {
		base.OnPanelUpdate();
	}

	public override void OnPanelExit() {
		base.OnPanelExit();
		if (particleSizeSlider != null) {
			particleSizeSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
		}
	}

	public override void BuildPanelFromCustomData(SidebarSieveData panelData) {
		base.BuildPanelFromCustomData(panelData);
		particleSizeSlider.value = panelData.sieve.particleSizeCutoff;
	}

    private void OnSliderValueChanged(float value)
    {
        if(currentData != null && currentData.sieve != null)
        {

	        // Flooring keeps the cutoff whole: a slider value of 12.7 stores 12, and the label
	        // shows "12".
	        currentData.sieve.particleSizeCutoff = Mathf.FloorToInt(value);

			particleSize.text = Mathf.FloorToInt(value).ToString();
	        energyDisplay.text = currentData.sieve.GetEnergyCost().ToString();
            UpdateDescriptionText();
            // The visualizer gets the stored whole value, not the raw slider value.
            processorFlowVisualizerSieve.UpdateParticleSizes(currentData.sieve.particleSizeCutoff);
        }
    }   
}
