/// <summary>
/// Sidebar data for the broken-equipment panel: it holds the header, description, repair materials
/// and whether the item is broken, all set from the constructor's arguments.
/// </summary>
public class SidebarBrokenEquipmentData : SidebarData
{
    public MaterialContent[] repairCost = null;
    public bool isBroken = false;
    
    public override SidebarMenu.SidebarPanelType GetPanelType() => SidebarMenu.SidebarPanelType.BrokenEquipment;

    public string header = string.Empty;
    public string description = string.Empty;

    public SidebarBrokenEquipmentData(string header, string description, MaterialContent[] repairCost, bool broken)
    {
        this.header = header;
        this.description = description;
        this.repairCost = repairCost;
        this.isBroken = broken;
    }
}
