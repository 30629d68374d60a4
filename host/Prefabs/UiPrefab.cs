// The in-game UI prefab (stand-in for the prefab file) that the start sequence instantiates:
// InGameUI with its groups and buttons, the sidebar menu with its panels, the section selector.
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

static class UiPrefab
{
	/// <summary>
	/// Built once on first use and handed back on later calls.
	/// </summary>
	static GameObject prefab;

	public static GameObject Get()
	{
		// Unity's == null is also true for a destroyed object, so Get rebuilds the prefab if the
		// cached one has been destroyed.
		if (prefab == null)
			prefab = Player.MakeAsset(Build);
		return prefab;
	}

	static GameObject Build()
	{
		InGameUI ui = Wire.Make<InGameUI>("InGameUI");
		ui.gameObject.AddComponent<Canvas>();
		// One child is made for each InGameUIGroup value, named by ToString; the later Find calls
		// for GameMain, SectionSelect, LevelSelect and PrinterSelect return null unless those
		// names are enum values.
		foreach (InGameUI.InGameUIGroup group in System.Enum.GetValues(typeof(InGameUI.InGameUIGroup)))
			Wire.Go(group.ToString(), ui.transform);
		Transform main = ui.transform.Find("GameMain");
		ui.levelSelectButton = PopupCanvasPrefab.TextButton("LevelSelectButton", main);
		Wire.Make<Image>("Icon", ui.levelSelectButton.transform);
		ui.sectionButton = PopupCanvasPrefab.TextButton("SectionButton", main);
		Wire.Make<Image>("Icon", ui.sectionButton.transform);
		ui.aiButton = PopupCanvasPrefab.TextButton("AIButton", main);
		ui.exitButton = PopupCanvasPrefab.TextButton("ExitButton", main);

		// The surveyButton field receives the wrapper RectTransform, and the actual Button is its
		// child.
		RectTransform survey = Wire.Make<RectTransform>("SurveyButton", main);
		PopupCanvasPrefab.TextButton("Button", survey);
		Wire.Set(ui, "surveyButton", survey);

		SidebarMenu sidebar = Wire.Make<SidebarMenu>("SidebarMenu", main);
		Wire.Set(sidebar, "sidebarGroup", sidebar.gameObject.AddComponent<CanvasGroup>());
		Wire.Set(sidebar, "moveTool", Wire.Make<PlaceableMoveTool>("MoveTool", sidebar.transform));
		// This must run after the MoveTool child exists, because SidebarPanels.Add finds it by
		// name.
		SidebarPanels.Add(sidebar.transform);
		Wire.Set(ui, "sidebarMenu", sidebar);

		SectionSelector selector = Wire.Make<SectionSelector>("SectionSelector", ui.transform.Find("SectionSelect"));
		ShipSectionButton sectionButton = Wire.Make<ShipSectionButton>("SectionButtonPrefab", selector.transform);
		sectionButton.button = PopupCanvasPrefab.TextButton("Button", sectionButton.transform);
		Wire.Set(selector, "sectionButtonPrefab", sectionButton);
		Wire.Set(selector, "exitButton", PopupCanvasPrefab.TextButton("ExitButton", selector.transform));
		Wire.Set(ui, "sectionSelector", selector);

		LevelSelectUi.Add(ui.transform.Find("LevelSelect"));
		PrinterSelectUi.Add(ui.transform.Find("PrinterSelect"));
		DebugUi.Add(ui);
		RobotPrefab.AddMenu(ui);

		// BlankAll runs last so it reaches every object built above, including the ones added by
		// the helper classes.
		Wire.BlankAll(ui.gameObject);
		return ui.gameObject;
	}
}
