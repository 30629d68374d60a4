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
			canvas.resourceSelector = selector;

			canvas.buildSuccess = Wire.Make<PopupBuildSuccess>("PopupBuildSuccess", canvas.transform);

			PopupLanguage language = Wire.Make<PopupLanguage>("PopupLanguage", canvas.transform);
			Button languageButton = TextButton("LanguageButton", language.transform);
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
		Button button = Wire.Make<Button>(name, parent);
		Wire.Make<Text>("Text", button.transform);
		return button;
	}
}
