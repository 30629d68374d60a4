// The AI core section scene (stand-in for the scene file): its switch handler, and the canvas it
// turns on with the options menu and the AI core display.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class SectionAICoreScene
{
	public static void Build(Scene scene)
	{
		SectionSwitchHandlerAICore handler = Wire.Make<SectionSwitchHandlerAICore>("SectionSwitchHandler");
		// The camera root is a bare scene-root object left at the world origin.
		Wire.Set(handler, "cameraRoot", Wire.Go("CameraRoot").transform);
		Canvas canvas = Wire.Make<Canvas>("AICoreCanvas");
		Wire.Set(handler, "canvas", canvas);

		OptionsMenu options = Wire.Make<OptionsMenu>("OptionsMenu", canvas.transform);
		Wire.Set(options, "sliderMusic", Wire.Make<Slider>("SliderMusic", options.transform));
		Wire.Set(options, "sliderEffects", Wire.Make<Slider>("SliderEffects", options.transform));
		// Metric and imperial are image buttons; language and delete data stay plain text buttons.
		Wire.Set(options, "btnMetric", ImageButton("ButtonMetric", options.transform));
		Wire.Set(options, "btnImperial", ImageButton("ButtonImperial", options.transform));
		Wire.Set(options, "btnLanguage", PopupCanvasPrefab.TextButton("ButtonLanguage", options.transform));
		Wire.Set(options, "btnDeleteData", PopupCanvasPrefab.TextButton("ButtonDeleteData", options.transform));
		AICoreUVPanner core = Wire.Make<AICoreUVPanner>("AICore", canvas.transform);
		// The core display gets a MeshRenderer on its own object and is referenced by the options
		// menu.
		core.gameObject.AddComponent<MeshRenderer>();
		Wire.Set(options, "aICoreUVPanner", core);
	}

	/// <summary>
	/// Builds a text button, then adds an Image and makes it the button's target graphic, the one
	/// its colour transitions tint.
	/// </summary>
	static Button ImageButton(string name, Transform parent)
	{
		Button button = PopupCanvasPrefab.TextButton(name, parent);
		button.image = button.gameObject.AddComponent<Image>();
		return button;
	}
}
