// The UI prefab's printer-select group (stand-in for the prefab file): the PrinterSelector with its
// project list (one button template for machines, one for ship components) and its buttons.
using UnityEngine;
using UnityEngine.UI;

static class PrinterSelectUi
{
	public static void Add(Transform printerSelectGroup)
	{
		PrinterSelector selector = Wire.Make<PrinterSelector>("PrinterSelector", printerSelectGroup);
		RectTransform panel = Wire.Make<RectTransform>("ProjectPanel", selector.transform);
		Wire.Set(selector, "projectPanel", panel);
		Transform content = Wire.Go("Content", panel).transform;
		Wire.Set(selector, "projectButtonPrefabProcessor", ProjectButton("ProjectButtonProcessor", content));
		Wire.Set(selector, "projectButtonPrefabShipComponent", ProjectButton("ProjectButtonShipComponent", content));
		Wire.Set(selector, "selectButton", PopupCanvasPrefab.TextButton("SelectButton", selector.transform));
		Wire.Set(selector, "exitButton", PopupCanvasPrefab.TextButton("ExitButton", selector.transform));
	}

	static PrinterProjectButton ProjectButton(string name, Transform parent)
	{
		PrinterProjectButton project = Wire.Make<PrinterProjectButton>(name, parent);
		project.button = project.gameObject.AddComponent<Button>();
		project.icon = Wire.Make<Image>("Icon", project.transform);
		return project;
	}
}
