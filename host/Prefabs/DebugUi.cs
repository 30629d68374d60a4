// The UI prefab's AI log window, its top-bar button (the AI button), the console window and the
// test level menu (stand-in for the prefab file).
using UnityEngine;
using UnityEngine.UI;

static class DebugUi
{
	/// <summary>
	/// A solution of the start level below its hint belts, as the editor saves one: a magnet, a
	/// thermal, an eddy current and a sieve, each output on a receptor.
	/// </summary>
	public const string HandyTestSolution = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\n"
		+ "<GameSolution xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><blueprints>\n"
		+ "<SolutionItemBlueprint xsi:type=\"MagnetBlueprint\"><itemID>Magnet</itemID><x>6</x><y>3</y><metalThresholdData>0.4</metalThresholdData></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ThermalBlueprint\"><itemID>Thermal</itemID><x>5</x><y>5</y><temperatureData>200</temperatureData></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ReceptorBlueprint\"><itemID>Receptor</itemID><x>4</x><y>7</y><resourceID>resource_plastic</resourceID></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ReceptorBlueprint\"><itemID>Receptor</itemID><x>6</x><y>7</y><resourceID>resource_iron</resourceID></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ConveyorBeltBlueprint\"><itemID>Conveyor</itemID><x>7</x><y>5</y></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ConveyorBeltBlueprint\"><itemID>Conveyor</itemID><x>7</x><y>6</y></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"EddyCurrentBlueprint\"><itemID>EddyCurrent</itemID><x>7</x><y>7</y><nonFerrousThresholdData>0.5</nonFerrousThresholdData></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ReceptorBlueprint\"><itemID>Receptor</itemID><x>6</x><y>9</y><resourceID>resource_copper</resourceID></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"SieveBlueprint\"><itemID>Sieve</itemID><x>8</x><y>9</y><particleSizeCutoffData>2</particleSizeCutoffData></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ReceptorBlueprint\"><itemID>Receptor</itemID><x>7</x><y>11</y><resourceID>resource_glass</resourceID></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ReceptorBlueprint\"><itemID>Receptor</itemID><x>9</x><y>11</y><resourceID>resource_plastic</resourceID></SolutionItemBlueprint>\n"
		+ "</blueprints></GameSolution>\n";

	public static void Add(InGameUI ui)
	{
		AILogWindow window = Wire.Make<AILogWindow>("AILogWindow", ui.transform);
		RectTransform contents = Wire.Make<RectTransform>("Contents", window.transform);
		// The message list sits beside the panel the window hides, so messages come in while it is hidden.
		RectTransform list = Wire.Make<RectTransform>("List", window.transform);
		RectTransform message = Wire.Make<RectTransform>("Message", list);
		Wire.Make<Text>("Text", message);
		Wire.Set(window, "contents", contents);
		Wire.Set(window, "messagePrefab", message);
		Wire.Set(window, "closeButton", PopupCanvasPrefab.TextButton("CloseButton", contents));

		TopBarAILogButton logButton = ui.aiButton.gameObject.AddComponent<TopBarAILogButton>();
		logButton.fullWindow = window;
		logButton.previewWindow = Wire.Make<RectTransform>("Preview", logButton.transform);
		logButton.previewWindow.gameObject.AddComponent<CanvasGroup>();
		Wire.Make<Text>("Text", logButton.previewWindow);

		Wire.Make<ConsoleWindow>("ConsoleWindow", ui.transform);

		TestLevelMenu menu = Wire.Make<TestLevelMenu>("TestLevelMenu", ui.transform);
		LevelSelector levels = ui.GetComponentInChildren<LevelSelector>(true);
		if (levels != null)
			menu.levelCollection = (LevelCollection)Wire.Get(levels, "levelCollection");
		menu.handyTestSolution = new TextAsset(HandyTestSolution);
	}
}
