// Job script: options and quitting, in the AI core. The saved volumes on the mixer from the start,
// the quit popups one Exit click opens after a visit to the printer room, the options menu's volume
// sliders and temperature buttons (saved in Config.txt), the language popup, delete save (cancelled,
// then confirmed), and the exit button's quit popup, which ends the session.
using System;
using System.IO;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

static class OptionsJob
{
	public static void Run()
	{
		Game.Start(() =>
		{
			Game.SaveIntroPlayed();
			// A layout saved in an earlier session.
			Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Solutions"));
			// Seeds a Level01 layout file so that PrintSaveFiles has a file to list before and
			// after the save is deleted.
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "Solutions", "Level01.txt"), DebugUi.HandyTestSolution);
			// Volumes chosen in an earlier session, unless one this job ran left its own.
			if (!File.Exists(Path.Combine(Application.persistentDataPath, "Config.txt")))
			{
				GameConfig.data.volumeMusic = 0.5f;
				GameConfig.data.volumeEffects = 0.25f;
				GameConfig.Save();
			}
		});
		Game.Until(() => Game.State == GameStateManager.GameStateType.Bridge, "the Bridge");
		// Read before any menu opens, so these values come from the config loaded at start.
		PrintMixer();
		BridgeJob.GoToSection(ShipSectionManager.SectionNamePrinter);
		GoToAICore();
		OptionsMenu options = Game.Find<OptionsMenu>();
		Slider music = (Slider)Wire.Get(options, "sliderMusic");
		Slider effects = (Slider)Wire.Get(options, "sliderEffects");
		Console.WriteLine("[host] options at start: music " + music.value + ", effects " + effects.value + ", temperatures in " + GameConfig.data.temperatureScale);
		PrintMixer();

		InGameUI ui = Game.Find<InGameUI>();
		Game.Click(ui.exitButton);
		// Counts every generic popup under the popup canvas after a single click; ClickPopupButton
		// then answers only the newest one.
		Console.WriteLine("[host] quit popups one Exit click opens: " + UnityEngine.Object.FindObjectOfType<PopupCanvas>().GetComponentsInChildren<PopupGeneric>().Length);
		ClickPopupButton(I2.Loc.LocalizationManager.GetTranslation("generic_no"));

		// Sets both sliders as a drag would, then lets one frame pass before the mixer is read
		// again.
		music.value = 0.25f;
		effects.value = 0.5f;
		Player.Frame();
		PrintMixer();

		PrintTemperatures();
		// The sequence ends on Imperial, so the Config.txt printed next holds Fahrenheit, and each
		// click is followed by the iron and water strings in the new scale.
		foreach (string button in new[] { "btnImperial", "btnMetric", "btnImperial" })
		{
			Game.Click((Button)Wire.Get(options, button));
			PrintTemperatures();
		}
		Console.WriteLine("[host] Config.txt: " + File.ReadAllText(Path.Combine(Application.persistentDataPath, "Config.txt")).Replace(Environment.NewLine, ""));

		Game.Click((Button)Wire.Get(options, "btnLanguage"));
		PopupLanguage language = UnityEngine.Object.FindObjectsOfType<PopupLanguage>().Last();
		Console.WriteLine("[host] language popup: " + string.Join(", ", language.GetComponentsInChildren<Button>().Select(b => b.GetComponentInChildren<Text>().text)));
		ClickPopupButton("Italiano");
		Console.WriteLine("[host] language: " + I2.Loc.LocalizationManager.CurrentLanguageCode + ", quit_header reads: " + I2.Loc.LocalizationManager.GetTranslation("quit_header"));

		// After Italian is picked, the button labels are translated, so Yes and No are looked up
		// rather than written out.
		string yes = I2.Loc.LocalizationManager.GetTranslation("generic_yes");
		string no = I2.Loc.LocalizationManager.GetTranslation("generic_no");
		// Delete save is refused first and then confirmed, and the save files are printed after
		// each answer to compare the two outcomes.
		Game.Click((Button)Wire.Get(options, "btnDeleteData"));
		ClickPopupButton(no);
		PrintSaveFiles();
		Game.Click((Button)Wire.Get(options, "btnDeleteData"));
		ClickPopupButton(yes);
		PrintSaveFiles();

		// The first Exit is refused and the second confirmed, so HasQuit shows the state after the
		// confirmed quit.
		Game.Click(ui.exitButton);
		ClickPopupButton(no);
		Game.Click(ui.exitButton);
		ClickPopupButton(yes);
		Console.WriteLine("[host] player quit: " + Player.HasQuit);
	}

	/// <summary>
	/// Loads the mixer asset from Resources on each call and reads both exposed parameters, which
	/// are in decibels, so they show what the volume sliders and Config.txt have set.
	/// </summary>
	static void PrintMixer()
	{
		UnityEngine.Audio.AudioMixer mixer = Resources.Load<UnityEngine.Audio.AudioMixer>("Internal/AudioMixerMain");
		mixer.GetFloat("MusicVolume", out float musicDb);
		mixer.GetFloat("EffectsVolume", out float effectsDb);
		Console.WriteLine("[host] mixer: MusicVolume " + musicDb + " dB, EffectsVolume " + effectsDb + " dB");
	}

	static void PrintTemperatures()
	{
		Resource iron = ResourceInventory.GetResourceFromID("resource_iron");
		Resource water = ResourceInventory.GetResourceFromID("resource_water");
		Console.WriteLine("[host] shown: iron melts at " + ResourceTagUtility.GetStyledTagValueString(iron.tags.First(t => t.key == ResourceTagUtility.MeltingPoint))
			+ ", water boils at " + ResourceTagUtility.GetStyledTagValueString(water.tags.First(t => t.key == ResourceTagUtility.BoilingPoint)));
	}

	static void PrintSaveFiles()
	{
		string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Save.txt"));
		// Without a Solutions folder the list is empty instead of failing.
		string[] layouts = Directory.Exists(Path.Combine(Application.persistentDataPath, "Solutions")) ? Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Solutions")) : new string[0];
		Console.WriteLine("[host] Save.txt introPlayed " + save.Contains("<introPlayed>true</introPlayed>") + ", layout files: " + string.Join(", ", layouts.Select(Path.GetFileName)));
	}

	/// <summary>From the Bridge or another section, through the section selector, to the AI core.</summary>
	public static void GoToAICore()
	{
		// Unlike the level list route, LevelSelect is not among these states, so a caller there
		// waits until the game leaves it; already in the AI core, nothing is clicked.
		var withSectionButton = new[] { GameStateManager.GameStateType.Bridge, GameStateManager.GameStateType.AICore, GameStateManager.GameStateType.PrinterIdle, GameStateManager.GameStateType.CargoBayMove, GameStateManager.GameStateType.SectionSelect };
		Game.Until(() => withSectionButton.Contains(Game.State), "a state with the section button");
		if (Game.State != GameStateManager.GameStateType.AICore)
			BridgeJob.GoToSection(ShipSectionManager.SectionNameAICore);
	}

	/// <summary>Prints the newest open popup and clicks its button with that label.</summary>
	public static void ClickPopupButton(string label)
	{
		PopupCanvas canvas = UnityEngine.Object.FindObjectOfType<PopupCanvas>();
		// Takes the last popup child as the newest; with none open, only the chosen label is
		// printed before the click.
		PopupGeneric popup = canvas.GetComponentsInChildren<PopupGeneric>().LastOrDefault();
		if (popup != null)
		{
			TMPro.TextMeshProUGUI header = (TMPro.TextMeshProUGUI)Wire.Get(popup, "header");
			Console.WriteLine("[host] popup: " + (header.gameObject.activeSelf ? header.text + ": " : "") + ((TMPro.TextMeshProUGUI)Wire.Get(popup, "textPanel")).text);
		}
		Console.WriteLine("[host] popup button: " + label);
		// Last picks the matching button nearest the end of the canvas, so with stacked popups the
		// newest is answered; if no button carries the label, Last throws.
		Game.Click(canvas.GetComponentsInChildren<Button>().Last(b => b.GetComponentInChildren<Text>().text == label));
	}
}
