/*
 * Carries a magnet processor to its sidebar panel alongside the base placeable data and selects
 * the magnet panel type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarMagnetData : SidebarPlaceableData
{
	public ProcessorMagnet magnet;

	public override SidebarMenu.SidebarPanelType GetPanelType()
	{
		return SidebarMenu.SidebarPanelType.Magnet;
	}

	public SidebarMagnetData(ProcessorMagnet magnet, PlaceableObject placeableObject) : base(magnet, placeableObject)
	{
		this.magnet = magnet;
	}
}
