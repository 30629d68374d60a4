/*
 * Binds a sidebar slider to a thermal processor's temperature. SidebarThermalData pairs the
 * processor with its placeable object and selects the Thermal panel. On enter, the panel attaches
 * the slider listener and syncs the slider to the stored temperature. Each slider change writes
 * the rounded temperature back and refreshes the temperature display, energy cost, description
 * text and flow visualizer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SidebarThermalData : SidebarPlaceableData
{
    public ProcessorThermal thermalizer;

    public override SidebarMenu.SidebarPanelType GetPanelType()
    {
        return SidebarMenu.SidebarPanelType.Thermal;
    }

    public SidebarThermalData(ProcessorThermal thermalizer,PlaceableObject placeableObject) : base(thermalizer, placeableObject)
    {
        this.thermalizer = thermalizer;
    }
}

public class SidebarThermal : SidebarPlaceable<SidebarThermalData>
{
    [SerializeField]
    private Text energyDisplay;
    [SerializeField]
    private Slider temperatureSlider;
    [SerializeField]
    private Text temperatureDisplay;
    [SerializeField]
    private ProcessorFlowVisualizerByTag flowVisualizerByTag;
    
    public override void InitializePanel(SidebarMenu menuManager)
    {
        base.InitializePanel(menuManager);
    }

    public override void OnPanelEnter()
    {
        base.OnPanelEnter();
        if (this.temperatureSlider != null)
        {
            // The listener is added on every enter and removed in OnPanelExit, so the two must
            // stay paired.
            this.temperatureSlider.onValueChanged.AddListener(new UnityAction<float>(this.OnSliderValueChanged));
            if (this.currentData != null && this.currentData.thermalizer != null)
            {
                // Setting a Slider to its current value raises no onValueChanged, so the event is
                // invoked directly to refresh the displays. Otherwise the assignment below
                // triggers it.
                if (this.temperatureSlider.value == this.currentData.thermalizer.temperature)
                {
                    this.temperatureSlider.onValueChanged.Invoke(this.currentData.thermalizer.temperature);
                }
                else
                {
                    this.temperatureSlider.value = this.currentData.thermalizer.temperature;
                }
            this.energyDisplay.text = this.currentData.thermalizer.GetEnergyCost().ToString();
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
        if (this.temperatureSlider != null)
        {
            // A delegate for the same method and target matches the one added on enter, so this
            // removes it.
            this.temperatureSlider.onValueChanged.RemoveListener(new UnityAction<float>(this.OnSliderValueChanged));
        }
    }

    public override void BuildPanelFromCustomData(SidebarThermalData panelData)
    {
        base.BuildPanelFromCustomData(panelData);
        this.temperatureSlider.value = panelData.thermalizer.temperature;
        this.flowVisualizerByTag.Build(panelData);
    }

    private void OnSliderValueChanged(float value)
    {
        if (this.currentData != null && this.currentData.thermalizer != null)
        {
            // The stored temperature is rounded (20.6 becomes 21), while the display converts the
            // raw slider value into the selected unit.
            this.currentData.thermalizer.temperature = Mathf.RoundToInt(value);
            this.temperatureDisplay.text = Mathf.RoundToInt(SelectedUnitConversion.GetTemperature(value)).ToString() + " " + SelectedUnitConversion.GetTemperatureSymbol();
            this.energyDisplay.text = this.currentData.thermalizer.GetEnergyCost().ToString();
            this.UpdateDescriptionText();
            this.flowVisualizerByTag.UpdateFlowPerResource(this.currentData.thermalizer.GetOutputIndexForResource);
        }
    }
}
