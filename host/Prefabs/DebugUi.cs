// The UI prefab's AI log window, its top-bar button (the AI button), the console window and the
// test level menu (stand-in for the prefab file).
using UnityEngine;
using UnityEngine.UI;

static class DebugUi
{
	/// <summary>Two belts and an iron receptor below the start level's hint belts, as the editor saves a solution.</summary>
	public const string HandyTestSolution = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\n"
		+ "<GameSolution xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><blueprints>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ConveyorBeltBlueprint\"><itemID>Conveyor</itemID><x>6</x><y>3</y></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ConveyorBeltBlueprint\"><itemID>Conveyor</itemID><x>6</x><y>4</y></SolutionItemBlueprint>\n"
		+ "<SolutionItemBlueprint xsi:type=\"ReceptorBlueprint\"><itemID>Receptor</itemID><x>6</x><y>5</y><resourceID>resource_iron</resourceID></SolutionItemBlueprint>\n"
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
