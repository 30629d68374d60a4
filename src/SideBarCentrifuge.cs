/*
 * Sidebar panel for a centrifuge: it binds a density slider to the centrifuge's densityThreshold
 * and shows the rounded threshold with the density unit and the energy cost. It also refreshes the
 * flow visualizer on each change. The slider listener is added on panel enter and removed on panel
 * exit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class SideBarCentrifuge : SidebarPlaceable<SidebarCentrifugeData>
{
    [SerializeField] private Text energyDisplay;
    
    [SerializeField] private Slider densitySlider;
    [SerializeField] private Text densityDisplay;

    [SerializeField] private ProcessorFlowVisualizerByTag flowVisualizer;
    
    public override void InitializePanel(SidebarMenu menuManager)
    {
        base.InitializePanel(menuManager);
    }

    public override void OnPanelEnter()
    {
        base.OnPanelEnter();

        if (densitySlider != null)
        {
            densitySlider.onValueChanged.AddListener(OnSliderValueChanged);

            if (currentData != null && currentData.centrifuge != null)
            {
                // Setting a Slider to its current value raises no onValueChanged, so the handler
                // is invoked directly to refresh the displays.
                if (densitySlider.value == currentData.centrifuge.densityThreshold)
                {
                    densitySlider.onValueChanged.Invoke(currentData.centrifuge.densityThreshold);
                }
                else
                {
                    densitySlider.value = currentData.centrifuge.densityThreshold;    
                }
                
                energyDisplay.text = currentData.centrifuge.GetEnergyCost().ToString();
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

        if (densitySlider != null)
        {
            // Removing the listener here keeps repeated panel enters from stacking listeners.
            densitySlider.onValueChanged.RemoveListener(OnSliderValueChanged);    
        }
    }

    public override void BuildPanelFromCustomData(SidebarCentrifugeData panelData)
    {
        base.BuildPanelFromCustomData(panelData);

        densitySlider.value = panelData.centrifuge.densityThreshold;
        flowVisualizer.Build(panelData);
    }

    private void OnSliderValueChanged(float value)
    {
        if (currentData != null && currentData.centrifuge != null)
        {
            // Mathf.RoundToInt rounds halves to even, so 2.6 gives 3 and 2.5 gives 2.
            currentData.centrifuge.densityThreshold = Mathf.RoundToInt(value);
            densityDisplay.text = Mathf.RoundToInt(value).ToString() + SelectedUnitConversion.GetDensitySymbol();
            energyDisplay.text = currentData.centrifuge.GetEnergyCost().ToString();
            
            UpdateDescriptionText();

            flowVisualizer.UpdateFlowPerResource(currentData.centrifuge.GetOutputIndexForResource);
        }
    }
}
