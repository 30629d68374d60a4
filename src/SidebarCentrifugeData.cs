/*
 * Sidebar data for the centrifuge panel, which keeps the centrifuge in a typed field in addition
 * to what the base constructor receives.
 */
using UnityEngine;

public class SidebarCentrifugeData : SidebarPlaceableData
{
    public ProcessorCentrifuge centrifuge;
    
    public override SidebarMenu.SidebarPanelType GetPanelType() => SidebarMenu.SidebarPanelType.Centrifuge;

    public SidebarCentrifugeData(ProcessorCentrifuge centrifuge, PlaceableObject placeableObject) : base(centrifuge, placeableObject)
    {
        this.centrifuge = centrifuge;
    }
}
