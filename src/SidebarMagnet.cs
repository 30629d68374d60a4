/*
 * Shows and edits a magnet's metal threshold from the sidebar. Building sets the slider and builds
 * the flow visualizer. Entering attaches the slider listener and forces one refresh. After that,
 * every slider move writes the threshold back to the magnet and refreshes the percentage label,
 * energy cost, description and visualizer cutoff. The listener is removed again on exit.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class SidebarMagnet : SidebarPlaceable<SidebarMagnetData> {
	[SerializeField] private Text energyDisplay;
	[SerializeField] private Slider thresholdSlider;
	[SerializeField] private Text magneticContentLabel;
	[SerializeField] private ProcessorFlowVisualizerMagnet processorFlowVisualizerMagnet;

	public override void InitializePanel(SidebarMenu menuManager) {
		base.InitializePanel(menuManager);
	}

	public override void OnPanelEnter() {
		base.OnPanelEnter();
		// The listener is detached while the panel is built, so the value set then refreshed
		// nothing; a Slider fires no onValueChanged when given its current value, hence the
		// explicit Invoke when the values already match.
		if (thresholdSlider != null) {
			thresholdSlider.onValueChanged.AddListener(OnSliderValueChanged);
            if(currentData != null && currentData.magnet != null)
            {
				if (thresholdSlider.value == currentData.magnet.metalThreshold) {
                    thresholdSlider.onValueChanged.Invoke(currentData.magnet.metalThreshold);
                }
                else {
					thresholdSlider.value = currentData.magnet.metalThreshold;
				}

			}
		}
	}

	public override void OnPanelUpdate() {
		base.OnPanelUpdate();
	}

	public override void OnPanelExit() {
		base.OnPanelExit();
		if (thresholdSlider != null) {
			thresholdSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
		}
	}

	public override void BuildPanelFromCustomData(SidebarMagnetData panelData) {
		base.BuildPanelFromCustomData(panelData);

		thresholdSlider.value = panelData.magnet.metalThreshold;
        processorFlowVisualizerMagnet.Build(panelData);

	}

	private void OnSliderValueChanged(float value) {
		if (currentData != null && currentData.magnet != null) {
			currentData.magnet.metalThreshold = value;

			// Flooring turns the threshold into a whole percentage: 0.375 gives 37, shown as "37
			// %".
			int whole_number = Mathf.FloorToInt(value * 100f);
            magneticContentLabel.text = whole_number.ToString() + " %";
            energyDisplay.text = currentData.magnet.GetEnergyCost().ToString();
            UpdateDescriptionText();
			processorFlowVisualizerMagnet.UpdateCutoff(whole_number);
		}
	}
}
