/*
 * SidebarEddyCurrentData adds the eddy current processor to the base placeable data. The panel
 * binds a slider to the processor's non-ferrous threshold, held as a fraction. Each change stores
 * the raw value, shows it as a whole percentage, and refreshes the energy cost, the description
 * and the visualizer's cutoff. The listener lives only between enter and exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarEddyCurrentData : SidebarPlaceableData
{
	public ProcessorEddyCurrent eddyCurrent;

	public override SidebarMenu.SidebarPanelType GetPanelType()
	{
		return SidebarMenu.SidebarPanelType.EddyCurrent;
	}

	public SidebarEddyCurrentData(ProcessorEddyCurrent eddyCurrent, PlaceableObject placeableObject) : base(eddyCurrent, placeableObject)
	{
		this.eddyCurrent = eddyCurrent;
	}
}

public class SidebarEddyCurrent : SidebarPlaceable<SidebarEddyCurrentData>
{
	[SerializeField] private Text energyDisplay = default;
    [SerializeField] Slider thresholdSlider = default;
    [SerializeField] private Text nonFerrousContentLabel = default;

    [SerializeField] private ProcessorFlowVisualizerMagnet processorFlowVisualizerMagnet = default;

    #region Setup
    public override void InitializePanel(SidebarMenu menuManager)
    {
        base.InitializePanel(menuManager);
    }

    public override void OnPanelEnter()
    {
        base.OnPanelEnter();

        if (thresholdSlider != null)
        {
            thresholdSlider.onValueChanged.AddListener(OnSliderValueChanged);

            if (currentData != null && currentData.eddyCurrent != null)
            {
                // An equal value would raise no change event when assigned, so the handler is
                // invoked by hand to refresh the labels.
                if (thresholdSlider.value == currentData.eddyCurrent.nonFerrousThreshold)
                {
                    thresholdSlider.onValueChanged.Invoke(currentData.eddyCurrent.nonFerrousThreshold);
                }
                else
                {
                    thresholdSlider.value = currentData.eddyCurrent.nonFerrousThreshold;
                }
            }
        }
    }

    public override void OnPanelUpdate()
    {
        base.OnPanelUpdate();
    }

    public override void OnPanelExit()
    {
        base.OnPanelExit();

        if (thresholdSlider != null)
        {
            thresholdSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
        }
    }

    public override void BuildPanelFromCustomData(SidebarEddyCurrentData panelData)
    {
        base.BuildPanelFromCustomData(panelData);

		thresholdSlider.value = panelData.eddyCurrent.nonFerrousThreshold;

        processorFlowVisualizerMagnet.Build(panelData);
    }
    #endregion

    private void OnSliderValueChanged(float value)
    {
        if (currentData != null && currentData.eddyCurrent != null)
        {
            // Unlike the other processor panels, the threshold is stored unrounded.
            currentData.eddyCurrent.nonFerrousThreshold = value;

            // The percentage is floored, so 0.357 becomes 35 and shows as "35 %"; the same integer
            // is passed to the visualizer as its cutoff.
            int displayValue = Mathf.FloorToInt(value * 100);

            nonFerrousContentLabel.text = displayValue.ToString() + " %";

            energyDisplay.text = currentData.eddyCurrent.GetEnergyCost().ToString();

            UpdateDescriptionText();

            processorFlowVisualizerMagnet.UpdateCutoff(displayValue);
        }
    }
}
