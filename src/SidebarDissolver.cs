/*
 * SidebarDissolverData adds the dissolver processor to the base placeable data. The panel binds a
 * slider to the dissolver's solvent units. While the panel is open, each slider change writes the
 * rounded value back to the dissolver and refreshes the energy cost, the description and the flow
 * visualizer texts. The listener is added on enter and removed on exit, so slider changes outside
 * that window do not reach the processor.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarDissolverData : SidebarPlaceableData
{
    public ProcessorDissolver dissolver;

    public override SidebarMenu.SidebarPanelType GetPanelType()
    {
        return SidebarMenu.SidebarPanelType.Dissolver;
    }

    public SidebarDissolverData(ProcessorDissolver dissolver, PlaceableObject placeableObject) : base(dissolver, placeableObject)
    {
        this.dissolver = dissolver;
    }
}

public class SidebarDissolver : SidebarPlaceable<SidebarDissolverData>
{
    [SerializeField] private Text energyDisplay = default;
    [SerializeField] private Slider solventUnitSlider = default;

    [SerializeField] private ProcessorFlowVisualizerByTagDissolver dissolvedFlowVisualizer = default;

    #region Setup
    public override void InitializePanel(SidebarMenu menuManager)
    {
        base.InitializePanel(menuManager);
    }

    public override void OnPanelEnter()
    {
        base.OnPanelEnter();

        if (solventUnitSlider != null)
        {
            solventUnitSlider.onValueChanged.AddListener(OnSliderValueChanged);

            if (currentData != null && currentData.dissolver != null)
            {
                // Assigning a slider the value it already has raises no change event, so the
                // handler is invoked directly to bring the texts up to date. Otherwise, assigning
                // the new value raises it.
                if (solventUnitSlider.value == currentData.dissolver.solventUnits)
                {
                    solventUnitSlider.onValueChanged.Invoke(currentData.dissolver.solventUnits);
                }
                else
                {
                    solventUnitSlider.value = currentData.dissolver.solventUnits;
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

        if (solventUnitSlider != null)
        {
            solventUnitSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
        }
    }

    public override void BuildPanelFromCustomData(SidebarDissolverData panelData)
    {
        base.BuildPanelFromCustomData(panelData);

        // Set here while no listener is attached; the texts are refreshed on enter.
        solventUnitSlider.value = panelData.dissolver.solventUnits;

        dissolvedFlowVisualizer.Build(panelData);
    }
    #endregion

    private void OnSliderValueChanged(float value)
    {
        if (currentData != null && currentData.dissolver != null)
        {
            // Stored as a whole number, so a slider value of 2.6 becomes 3 units.
            currentData.dissolver.solventUnits = Mathf.RoundToInt(value);

            energyDisplay.text = currentData.dissolver.GetEnergyCost().ToString();

            UpdateDescriptionText();

            // Receives the rounded unit count, the same value stored on the dissolver.
            dissolvedFlowVisualizer.UpdateTexts(currentData.dissolver.solventUnits);
        }
    }
}
