/*
 * SidebarEvaporatorData adds the evaporator processor to the base placeable data. The panel binds
 * a slider to the evaporator's temperature. Each change stores the rounded value, shows the
 * temperature in the selected unit, and refreshes energy, description and per-resource flow. The
 * listener is attached on enter and removed on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarEvaporatorData : SidebarPlaceableData
{
	public ProcessorEvaporator evaporator;

	public override SidebarMenu.SidebarPanelType GetPanelType()
	{
		return SidebarMenu.SidebarPanelType.Evaporator;
	}

	public SidebarEvaporatorData(ProcessorEvaporator evaporator, PlaceableObject placeableObject) : base(evaporator, placeableObject)
	{
		this.evaporator = evaporator;
	}
}

public class SidebarEvaporator : SidebarPlaceable<SidebarEvaporatorData>
{
	[SerializeField] private Text energyDisplay = default;
	[SerializeField] private Slider temperatureSlider = default;
	[SerializeField] private Text temperatureDisplay = default;

	[SerializeField] private ProcessorFlowVisualizerByTag processorFlowVisualizerByTag = default;

	#region Setup
	public override void InitializePanel(SidebarMenu menuManager)
	{
		base.InitializePanel(menuManager);
	}

	public override void OnPanelEnter()
	{
		base.OnPanelEnter();

		if (temperatureSlider != null)
		{
			temperatureSlider.onValueChanged.AddListener(OnSliderValueChanged);

			if (currentData != null && currentData.evaporator != null)
			{
				//Trigger the event manually, if the temp has been changed in background. Ensures description etc. is updated.
				if (temperatureSlider.value == currentData.evaporator.temperature)
				{
					temperatureSlider.onValueChanged.Invoke(currentData.evaporator.temperature);
				}
				else
				{
					temperatureSlider.value = currentData.evaporator.temperature;
				}

				// Written after the slider sync, so energy is shown even when no change event
				// fires.
				energyDisplay.text = currentData.evaporator.GetEnergyCost().ToString();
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

		if (temperatureSlider != null)
		{
			temperatureSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
		}
	}

	public override void BuildPanelFromCustomData(SidebarEvaporatorData panelData)
	{
		base.BuildPanelFromCustomData(panelData);

		temperatureSlider.value = panelData.evaporator.temperature;

		processorFlowVisualizerByTag.Build(panelData);
	}
	#endregion

	private void OnSliderValueChanged(float value)
	{
		if (currentData != null && currentData.evaporator != null)
		{
			// The stored temperature is rounded, while the display converts the raw slider value
			// to the selected unit and rounds after converting.
			currentData.evaporator.temperature = Mathf.RoundToInt(value);

			temperatureDisplay.text = Mathf.RoundToInt(SelectedUnitConversion.GetTemperature(value)) + " " + SelectedUnitConversion.GetTemperatureSymbol();
			energyDisplay.text = currentData.evaporator.GetEnergyCost().ToString();

			UpdateDescriptionText();

			// Passes the evaporator's lookup method so the visualizer can ask which output each
			// resource goes to at the new temperature.
			processorFlowVisualizerByTag.UpdateFlowPerResource(currentData.evaporator.GetOutputIndexForResource);
		}
	}
}
