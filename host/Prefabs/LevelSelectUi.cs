// The UI prefab's level-select group (stand-in for the prefab file), hidden at first: the
// LevelSelector with its level collection, the level button template (image and number label)
// under the list root, the locked/open and finished sprites, the info panel with its playable area
// (record texts, select button) and non-playable area (required machine template), the origin
// icon, and the exit and printer buttons.
using UnityEngine;
using UnityEngine.UI;

static class LevelSelectUi
{
	public static void Add(Transform levelSelectGroup)
	{
		// The group is hidden until the level-select state shows it (the selector builds on enable).
		levelSelectGroup.gameObject.SetActive(false);
		LevelSelector selector = Wire.Make<LevelSelector>("LevelSelector", levelSelectGroup);
		Wire.Set(selector, "levelCollection", LevelAssets.Collection);

		Button levelButton = PopupCanvasPrefab.TextButton("LevelButton", Wire.Make<RectTransform>("Levels", selector.transform).transform);
		levelButton.image = levelButton.gameObject.AddComponent<Image>();
		Wire.Set(selector, "levelButtonPrefab", levelButton);
		Sprite full = Icon("LevelFull");
		levelButton.image.sprite = full;
		Wire.Set(selector, "fullIcon", full);
		Wire.Set(selector, "emptyIcon", Icon("LevelEmpty"));

		RectTransform info = Wire.Make<RectTransform>("InfoPanel", selector.transform);
		Wire.Set(selector, "infoPanel", info);
		RectTransform playable = Wire.Make<RectTransform>("PlayableArea", info);
		Wire.Set(selector, "playableArea", playable);
		Wire.Set(selector, "recordTime", Wire.Make<Text>("RecordTime", playable));
		Wire.Set(selector, "recordEnergy", Wire.Make<Text>("RecordEnergy", playable));
		RectTransform nonPlayable = Wire.Make<RectTransform>("NonPlayableArea", info);
		Wire.Set(selector, "nonPlayableArea", nonPlayable);
		RequiredSolutionItemButton required = Wire.Make<RequiredSolutionItemButton>("RequiredItem", Wire.Make<RectTransform>("RequiredItems", nonPlayable).transform);
		required.text = Wire.Make<Text>("Text", required.transform);
		Wire.Set(selector, "processorIconPrefab", required);
		Wire.Set(selector, "originIcon", Wire.Make<Image>("OriginIcon", info));

		Wire.Set(selector, "selectButton", PopupCanvasPrefab.TextButton("SelectButton", playable));
		Wire.Set(selector, "exitButton", PopupCanvasPrefab.TextButton("ExitButton", selector.transform));
		Wire.Set(selector, "printerButton", PopupCanvasPrefab.TextButton("PrinterButton", selector.transform));
	}

	static Sprite Icon(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}
}
