/*
 * Shows a plain header and description. SidebarGenericData carries the two strings; the panel
 * finds its two Text children by name on init and copies the strings into them on build.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidebarGenericData : SidebarData
{
	/// <summary>
	/// These defaults are always overwritten by the constructor with whatever is passed, null
	/// included.
	/// </summary>
	public string header = string.Empty;
	public string description = string.Empty;

	public SidebarGenericData(string header, string description)
	{
		this.header = header;
		this.description = description;
	}

    public override SidebarMenu.SidebarPanelType GetPanelType()
    {
        return SidebarMenu.SidebarPanelType.Generic;
    }
}

public class SidebarGeneric : SidebarPanelCustom<SidebarGenericData>
{
	private Text header;
	private Text info;

	public override void InitializePanel(SidebarMenu menuManager)
	{
		header = gameObject.FindComponentInChildren<Text>(true, "Header");
		info = gameObject.FindComponentInChildren<Text>(true, "Info");

		gameObject.SetActive(false);
	}

	public override void BuildPanelFromCustomData(SidebarGenericData panelData)
	{
		header.text = panelData.header;
		info.text = panelData.description;
	}

	public override void OnPanelEnter()
	{
		gameObject.SetActive(true);
	}

	public override void OnPanelUpdate()
	{

	}

	public override void OnPanelExit()
	{
		gameObject.SetActive(false);
	}
}
