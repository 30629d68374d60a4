// The PopupCanvas prefab (stand-in for the prefab file in Resources/Prefabs/UI): the generic,
// resource-selector, build-success and language popups with their button templates.
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

static class PopupCanvasPrefab
{
	public static PopupCanvas Build()
	{
		return Player.MakeAsset(() =>
		{
			PopupCanvas canvas = Wire.Make<PopupCanvas>("PopupCanvas");
			canvas.gameObject.AddComponent<Canvas>();

			PopupGeneric generic = Wire.Make<PopupGeneric>("PopupGeneric", canvas.transform);
			Wire.Set(generic, "buttonPrefab", TextButton("Button", generic.transform));
			Wire.Set(canvas, "genericPopupPrefab", generic);

			PopupResourceSelector selector = Wire.Make<PopupResourceSelector>("PopupResourceSelector", canvas.transform);
			Button resourceButton = TextButton("ResourceButton", selector.transform);
			Wire.Make<Image>("ResourceIcon", resourceButton.transform);
			Wire.Set(selector, "buttonPrefab", resourceButton);
			Wire.Set(selector, "tagPrefab", Wire.Make<TagIcon>("TagIcon", Wire.Go("Tags", selector.transform).transform));
			Wire.Set(selector, "selectButton", TextButton("SelectButton", selector.transform));
			canvas.resourceSelector = selector;

			canvas.buildSuccess = Wire.Make<PopupBuildSuccess>("PopupBuildSuccess", canvas.transform);

			PopupLanguage language = Wire.Make<PopupLanguage>("PopupLanguage", canvas.transform);
			// The label is the button's own graphic: the popup reads it while the clone is still inactive.
			Button languageButton = Wire.Make<Text>("LanguageButton", language.transform).gameObject.AddComponent<Button>();
			Wire.Go("Selection", languageButton.transform);
			Wire.Set(language, "languageButtonPrefab", languageButton);
			canvas.languageSelector = language;
			Wire.BlankAll(canvas.gameObject);
			return canvas;
		});
	}

	/// <summary>A button with a text label child.</summary>
	public static Button TextButton(string name, Transform parent)
	{
		Button button = Wire.Make<RectTransform>(name, parent).gameObject.AddComponent<Button>();
		Wire.Make<Text>("Text", button.transform);
		return button;
	}
}
