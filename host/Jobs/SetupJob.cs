// Job script: the first-start setup in Intro02. The boot text runs, then the wizard is walked with
// its Back and Forward buttons: language, name (empty, a refused '<', then typed), mission,
// diagnostics and course of action, whose button hands over to IntroMemo.
using System;
using System.IO;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the setup wizard page by page, and Stage is the synchronisation point: after each Back or
/// Forward it waits until the expected screen is active and the shared header shows that page's
/// localized title. The static setup field is filled in Run once SetupSequence is found; Stage and
/// Pick read headerText through it, so neither may be called before that assignment. Pick matches
/// language buttons by the label that Label reads.
/// </summary>
static class SetupJob
{
	/// <summary>
	/// Null until Run assigns it, and not reset between runs.
	/// </summary>
	static SetupSequence setup;

	public static void Run()
	{
		Game.Start(null, "Intro02");
		Game.Until(() => Game.SceneLoaded("Intro02"), "Intro02");
		setup = Game.Find<SetupSequence>();
		Button back = (Button)Wire.Get(setup, "buttonBack");
		Button forward = (Button)Wire.Get(setup, "buttonForward");
		Text boot = Game.Find<BootSequenceAnimation>().transform.parent.Find("ContainerBoot/BootText").GetComponent<Text>();
		// The line count is taken only after "Loading setup" appears; trimming first keeps leading
		// or trailing blank lines out of the count.
		Game.Until(() => boot.text.Contains("Loading setup"), "the boot text typed line by line");
		Console.WriteLine("[host] boot text lines: " + boot.text.Trim().Split(Environment.NewLine).Length);

		LanguageSelectorBoot languages = Stage<LanguageSelectorBoot>("setup_setsystemlanguage");
		Button[] choices = languages.GetComponentsInChildren<Button>().ToArray();
		foreach (Button choice in choices)
			Console.WriteLine("[host] language button: " + Label(choice) + (choice.interactable ? "" : " (greyed)"));
		// First throws if every language button is interactable; the next log shows whether the
		// language code stayed the same after the greyed click.
		Game.Click(choices.First(b => !b.interactable));
		Console.WriteLine("[host] language after a greyed one: " + I2.Loc.LocalizationManager.CurrentLanguageCode);
		Pick(choices, "Italiano");
		// Ends on English, and Stage looks up each header with GetTranslation in the current
		// language, so later waits compare against English titles.
		Pick(choices, "English");

		Game.Click(forward);
		Stage<SetupWelcomeScreen>("setup_welcomeheader");
		Game.Click(forward);
		Stage<SetupWelcome2Screen>("setup_welcomeheader2");
		// Back then Forward checks that Back returns to the first welcome page and that Forward
		// resumes from there.
		Game.Click(back);
		Stage<SetupWelcomeScreen>("setup_welcomeheader");
		Game.Click(forward);
		Stage<SetupWelcome2Screen>("setup_welcomeheader2");
		Game.Click(forward);

		SetupNameScreen nameScreen = Stage<SetupNameScreen>("setup_name");
		InputField field = (InputField)Wire.Get(nameScreen, "nameField");
		Console.WriteLine("[host] name empty, Forward interactable: " + forward.interactable);
		// With the name empty this Forward should leave the name page active, which the next line
		// logs.
		Game.Click(forward);
		Console.WriteLine("[host] still on the name page: " + nameScreen.gameObject.activeSelf);
		// Append passes text through the field's input handling, so the logged text shows whether
		// the '<' was kept or dropped.
		field.Append("<");
		Console.WriteLine("[host] typed '<', name field: \"" + field.text + "\", Forward interactable: " + forward.interactable);
		field.Append("Ada");
		Console.WriteLine("[host] typed 'Ada', name field: \"" + field.text + "\", Forward interactable: " + forward.interactable);
		Game.Click(forward);
		// The name is cut out between the playerName tags; if the tag is absent, the [1] index
		// throws.
		string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Save.txt"));
		Console.WriteLine("[host] Save.txt player name: " + save.Split("<playerName>")[1].Split("</playerName>")[0]);

		Stage<SetupMissionScreen>("setup_missionheader");
		Game.Click(forward);
		Stage<SetupDiagnosticsScreen>("setup_diagnosticsheader");
		// Logged before the wait, showing whether Forward is hidden while the diagnostics scan
		// runs.
		Console.WriteLine("[host] Forward shown during the scan: " + forward.gameObject.activeSelf);
		Game.Until(() => forward.gameObject.activeSelf, "the diagnostics scan finished");
		Game.Click(forward);

		SetupCourseOfActionScreen course = Stage<SetupCourseOfActionScreen>("setup_courseofactionheader");
		Console.WriteLine("[host] Forward shown on the last stage: " + forward.gameObject.activeSelf);
		Button control = (Button)Wire.Get(course, "controlButton");
		Game.Until(() => control.gameObject.activeSelf, "the course of action typed");
		foreach (Text line in (Text[])Wire.Get(course, "textItems"))
			Console.WriteLine("[host] course of action: " + line.text);
		Game.Click(control);
		// An exact string match: a counter that stops short of "100.00 %" or is formatted
		// differently makes this wait run until it times out.
		Game.Until(() => ((Text)Wire.Get(course, "progressCounter")).text == "100.00 %", "the take-control animation at 100.00 %");
		Game.Until(() => Game.SceneLoaded("IntroMemo"), "IntroMemo after the setup");
	}

	/// <summary>Waits until the stage's screen shows and its header is typed, and prints the header.</summary>
	static T Stage<T>(string key) where T : Component
	{
		T screen = Game.Find<T>();
		Text header = (Text)Wire.Get(setup, "headerText");
		string text = I2.Loc.LocalizationManager.GetTranslation(key);
		// Example: Stage<SetupNameScreen>("setup_name") returns only when that screen is active
		// and the header equals the translation of setup_name, so a header still being typed fails
		// the check.
		Game.Until(() => screen.gameObject.activeSelf && header.text == text, "setup page " + typeof(T).Name + ": " + text);
		return screen;
	}

	static string Label(Button button)
	{
		return button.GetComponentInChildren<Text>().text;
	}

	static void Pick(Button[] choices, string language)
	{
		Game.Click(choices.First(b => Label(b) == language));
		Text header = (Text)Wire.Get(setup, "headerText");
		// After a pick the header shows the chosen language's own name, the same text as the
		// button label.
		Game.Until(() => header.text == language, "header shows " + language);
		Console.WriteLine("[host] language chosen: " + I2.Loc.LocalizationManager.CurrentLanguageCode);
	}
}
