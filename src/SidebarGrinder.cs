/*
 * SidebarGrinderData adds the grinder processor to the base placeable data. The panel binds a
 * slider to the grinder's maximum particle size. Each change stores the rounded size and refreshes
 * the energy text and the description. The listener exists only between enter and exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarGrinderData : SidebarPlaceableData
{
    public ProcessorGrinder grinder;

    public override SidebarMenu.SidebarPanelType GetPanelType()
    {
        return SidebarMenu.SidebarPanelType.Grinder;
    }

    public SidebarGrinderData(ProcessorGrinder grinder, PlaceableObject placeableObject) : base(grinder, placeableObject)
    {
        this.grinder = grinder;
    }
}

public class SidebarGrinder : SidebarPlaceable<SidebarGrinderData>
{
    [SerializeField] private Text energyDisplay = default;
    [SerializeField] Slider sizeSlider = default;

    #region Setup
    public override void InitializePanel(SidebarMenu menuManager)
    {
        base.InitializePanel(menuManager);
    }

    public override void OnPanelEnter()
    {
        base.OnPanelEnter();

        if (sizeSlider != null)
        {
            sizeSlider.onValueChanged.AddListener(OnSliderValueChanged);

            if (currentData != null && currentData.grinder != null)
            {
                // Assigning an equal value raises no event, so the handler is invoked directly to
                // refresh the texts.
                if (sizeSlider.value == currentData.grinder.maxParticleSize)
                {
                    sizeSlider.onValueChanged.Invoke(currentData.grinder.maxParticleSize);
                }
                else
                {
                    sizeSlider.value = currentData.grinder.maxParticleSize;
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

        if (sizeSlider != null)
        {
            sizeSlider.onValueChanged.RemoveListener(OnSliderValueChanged);
        }
    }

    public override void BuildPanelFromCustomData(SidebarGrinderData panelData)
    {
        base.BuildPanelFromCustomData(panelData);

        sizeSlider.value = panelData.grinder.maxParticleSize;
    }
    #endregion

    private void OnSliderValueChanged(float value)
    {
        if (currentData != null && currentData.grinder != null)
        {
            // A slider value of 4.4 is stored as size 4.
            currentData.grinder.maxParticleSize = Mathf.RoundToInt(value);

            // Shows the grinder's per-step energy field, read after the new size has been written.
            energyDisplay.text = currentData.grinder.energyPerStep.ToString();

            UpdateDescriptionText();
        }
    }
}
