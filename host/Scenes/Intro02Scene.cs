// The boot and setup scene (stand-in for the scene file): BootSequenceAnimation with its boot text,
// and the SetupSequence wizard with its Back and Forward buttons and one screen per stage.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the boot and setup screens on one canvas, handing each component references to the
/// objects made beside it.
/// </summary>
static class Intro02Scene
{
	/// <summary>
	/// Joined with Environment.NewLine into the single TextAsset given to the boot sequence, so the
	/// array order is the line order of that text.
	/// </summary>
	static readonly string[] bootLines =
	{
		"CosmiClean OS boot loader",
		"Memory check ... OK",
		"Recycling core ... OK",
		"Navigation ... OFFLINE",
		"Maintenance unit ... DORMANT",
		"Loading setup",
	};

	public static void Build(Scene scene)
	{
		Wire.Make<EventSystem>("EventSystem");
		// Both containers, the boot sequence and every later UI object hang under this one canvas.
		Transform canvas = Wire.Make<Canvas>("Canvas").transform;

		BootSequenceAnimation boot = Wire.Make<BootSequenceAnimation>("BootSequence", canvas);
		RectTransform containerBoot = Wire.Make<RectTransform>("ContainerBoot", canvas);
		RectTransform containerSetup = Wire.Make<RectTransform>("ContainerSetup", canvas);
		// The boot sequence holds both containers, and it also gets the SetupSequence made inside
		// the setup container below.
		Wire.Set(boot, "containerBoot", containerBoot);
		Wire.Set(boot, "containerSetup", containerSetup);
		Wire.Set(boot, "scrollRect", Wire.Make<ScrollRect>("BootScroll", containerBoot));
		// Four items in this order; only the third carries a Text component, and the others are
		// bare objects.
		Wire.Set(boot, "textItems", new[] { Wire.Go("BootLogo", containerBoot), Wire.Go("BootVersion", containerBoot), Wire.Make<Text>("BootText", containerBoot).gameObject, Wire.Go("BootDone", containerBoot) });
		// The six lines become one text with five newline separators, and the separator depends on
		// the platform.
		Wire.Set(boot, "bootText", new TextAsset(string.Join(Environment.NewLine, bootLines)));

		SetupSequence setup = Wire.Make<SetupSequence>("SetupSequence", containerSetup);
		Wire.Set(boot, "setupSequence", setup);
		Image logoAI = Wire.Make<Image>("LogoAI", setup.transform);
		logoAI.gameObject.AddComponent<Animator>();
		Wire.Set(setup, "logoAI", logoAI);
		Wire.Set(setup, "headerText", Wire.Make<Text>("Header", setup.transform));
		Wire.Set(setup, "buttonBack", Wire.Make<Button>("ButtonBack", setup.transform));
		Wire.Set(setup, "buttonForward", Wire.Make<Button>("ButtonForward", setup.transform));

		// The language list: a hidden template text button with its selection mark.
		LanguageSelectorBoot languages = Wire.Make<LanguageSelectorBoot>("ScreenLanguage", setup.transform);
		// The template button sits under a LanguageList object inside the language screen; the
		// Text and the Selection child are added to that same button object.
		Button template = Wire.Make<Button>("LanguageButton", Wire.Go("LanguageList", languages.transform).transform);
		template.gameObject.AddComponent<Text>();
		Wire.Go("Selection", template.transform);
		Wire.Set(languages, "languageButtonPrefab", template);

		// The screens are made one after another under the setup object, after the language
		// screen, logo, header and two buttons; only the name, diagnostics and course screens get
		// references set.
		Wire.Make<SetupWelcomeScreen>("ScreenWelcome", setup.transform);
		Wire.Make<SetupWelcome2Screen>("ScreenWelcome2", setup.transform);
		SetupNameScreen name = Wire.Make<SetupNameScreen>("ScreenName", setup.transform);
		Wire.Set(name, "nameField", Wire.Make<InputField>("NameField", name.transform));
		Wire.Make<SetupMissionScreen>("ScreenMission", setup.transform);
		SetupDiagnosticsScreen diagnostics = Wire.Make<SetupDiagnosticsScreen>("ScreenDiagnostics", setup.transform);
		Wire.Set(diagnostics, "blips", new[] { Wire.Go("Blip01", diagnostics.transform), Wire.Go("Blip02", diagnostics.transform), Wire.Go("Blip03", diagnostics.transform) });
		SetupCourseOfActionScreen course = Wire.Make<SetupCourseOfActionScreen>("ScreenCourseOfAction", setup.transform);
		// Four lines kept in array order, all children of the course screen beside its
		// take-control button.
		Wire.Set(course, "textItems", new[] { Wire.Make<Text>("Line01", course.transform), Wire.Make<Text>("Line02", course.transform), Wire.Make<Text>("Line03", course.transform), Wire.Make<Text>("Line04", course.transform) });
		Wire.Set(course, "controlButton", Wire.Make<Button>("ButtonTakeControl", course.transform));
	}
}
