// The sidebar menu's panels in the UI prefab (stand-in for the prefab file): one child named after
// each SidebarMenu.SidebarPanelType, holding that panel's component and the parts it looks up.
using UnityEngine;

static class SidebarPanels
{
	public static void Add(Transform sidebar)
	{
		Wire.Make<SidebarGeneric>("Generic", sidebar);
		Wire.Make<SidebarBuilding>("Building", sidebar);
		Wire.Make<SidebarContainer>("Container", sidebar);
		Wire.Make<SidebarTestResults>("TestResults", sidebar);
		Wire.Make<SidebarReceptor>("Receptor", sidebar);
		Wire.Make<SidebarGrinder>("Grinder", sidebar);
		Wire.Make<SidebarThermal>("Thermal", sidebar);
		Wire.Make<SidebarMagnet>("Magnet", sidebar);
		Wire.Make<SidebarSieve>("Sieve", sidebar);
		Wire.Make<SidebarEddyCurrent>("EddyCurrent", sidebar);
		Wire.Make<SidebarProcessorGeneric>("ProcessorGeneric", sidebar);
		Wire.Make<SidebarBrokenEquipment>("BrokenEquipment", sidebar);
		Wire.Make<SideBarCentrifuge>("Centrifuge", sidebar);
		Wire.Make<SidebarDissolver>("Dissolver", sidebar);
		Wire.Make<SidebarEvaporator>("Evaporator", sidebar);
	}
}
