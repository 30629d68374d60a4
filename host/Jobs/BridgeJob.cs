// Job script: the bridge. The once-per-save intro cutscene (watched to its end), the junk piles,
// section selection to two other sections and back, the console that opens the progression
// screen with each ship component's state, a scan, and on to the printer.
using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

static class BridgeJob
{
	public static void Run()
	{
		Game.Start(() =>
		{
			// A save where the intro was played, one ship component unlocked by a finished level
			// and one printed; a second start keeps the save as the first left it.
			GameProgressData progress = GameSave.data.gameProgressData;
			if (progress.introPlayed)
				return;
			progress.introPlayed = true;
			progress.AddProgressEntry("ShipComponent_Antenna");
			progress.AddProgressEntry("ShipComponent_Thrusters");
			progress.SetProgressState("ShipComponent_Thrusters", GameProgressData.GameProgressState.Repaired);
		});
		Game.Until(() => Game.State == GameStateManager.GameStateType.Bridge, "the Bridge state");
		WatchTalkBubbles();
		InGameUI ui = Game.Find<InGameUI>();
		Game.Wait(0.5f);
		if (!ui.gameObject.activeSelf)
		{
			Console.WriteLine("[host] the bridge intro cutscene is playing");
			Game.Until(() => ui.gameObject.activeSelf, "the end of the bridge intro cutscene", 300f);
			Game.Wait(1f);
		}
		else
		{
			Console.WriteLine("[host] no bridge intro cutscene on this start");
		}
		Console.WriteLine("[host] bridge cutscene progress in the save: " + GameSave.data.gameProgressData.bridgeCutsceneProgress);
		var junk = (Transform[])Wire.Get(Game.Find<BridgeCutsceneManager>(), "fixableJunkRoots");
		Console.WriteLine("[host] junk piles shown: " + junk.Count(j => j.gameObject.activeSelf) + " of " + junk.Length);

		GoToSection(ShipSectionManager.SectionNamePrinter);
		GoToSection(ShipSectionManager.SectionNameAICore);
		GoToSection(ShipSectionManager.SectionNameBridge);

		SelectableBridgeConsole console = Game.Find<SelectableBridgeConsole>();
		Game.ClickWorld(console.transform.position);
		Game.Wait(1.5f);
		Console.WriteLine("[host] camera after the console click: " + Camera.main.transform.position + " (console view " + ((Transform)Wire.Get(console, "viewTarget")).position + ")");

		ProgressionUI progression = Game.Find<ProgressionUI>();
		List<ShipComponentButton> buttons = progression.buttonParent.GetComponentsInChildren<ShipComponentButton>().ToList();
		foreach (ShipComponentButton button in buttons)
			Console.WriteLine("[host] progression screen: " + button.label.text + " shown as " + button.name.Replace("(Clone)", ""));
		ShipComponentButton repairable = buttons.FirstOrDefault(b => b.name.StartsWith("ButtonRepairable"));
		// One scan per look (repairable, repaired, broken).
		foreach (ShipComponentButton button in buttons.GroupBy(b => b.name).Select(g => g.First()))
		{
			Game.Click(button.Button);
			Game.Wait(2f);
			Console.WriteLine("[host] scanned " + button.label.text + ": printer button " + Shown(progression.goToPrinterButton.gameObject)
				+ ", broken warning " + Shown(progression.brokenWarning) + ", repaired message " + Shown(progression.normalMessage));
		}
		if (repairable != null)
		{
			Game.Click(repairable.Button);
			Game.Wait(2f);
			Game.Click(progression.goToPrinterButton);
			Game.Until(() => Game.State == GameStateManager.GameStateType.PrinterIdle, "the printer from the progression screen");
		}
		else
		{
			Game.Click(progression.exitButton);
			GoToSection(ShipSectionManager.SectionNamePrinter);
		}
		Console.WriteLine("[host] current section: " + ShipSectionManager.CurrentShipSection.name);
	}

	static string Shown(GameObject go)
	{
		return go.activeSelf ? "shown" : "hidden";
	}

	/// <summary>Prints each talk bubble as it opens (Bob's and the robot's).</summary>
	static void WatchTalkBubbles()
	{
		foreach (CharacterTalkBubble bubble in Resources.FindObjectsOfTypeAll<CharacterTalkBubble>().Where(b => b.gameObject.scene.isLoaded))
		{
			CharacterTalkBubble speaker = bubble;
			speaker.onStartedBubble += () =>
			{
				string text = ((TMPro.TMP_Text)Wire.Get(speaker, "textBox")).text;
				Console.WriteLine("[host] talk bubble (" + (speaker.GetComponentInParent<MemoNode>() != null ? "robot" : "Bob") + "): " + (string.IsNullOrEmpty(text) ? "(picture)" : text));
			};
		}
	}

	/// <summary>
	/// Switches section as the player does: the in-game section button, then the section's button
	/// in the section selector; waits for the section's entry state.
	/// </summary>
	public static void GoToSection(string sectionName)
	{
		InGameUI ui = Game.Find<InGameUI>();
		ShipSection section = ShipSectionManager.GetSectionByName(sectionName);
		if (Game.State != GameStateManager.GameStateType.SectionSelect)
		{
			Game.Click(ui.sectionButton);
			Game.Until(() => Game.State == GameStateManager.GameStateType.SectionSelect, "the section selector");
		}
		var sectionButtons = (Dictionary<ShipSection, ShipSectionButton>)Wire.Get(ui.SectionSelector, "sectionButtons");
		Console.WriteLine("[host] section selector lists: " + string.Join(", ", sectionButtons.Where(p => p.Value.gameObject.activeSelf).Select(p => p.Key.name + (p.Value.border.gameObject.activeSelf ? " (current)" : ""))));
		Game.Click(sectionButtons[section].button);
		Game.Until(() => Game.State == section.entryState, sectionName + " in state " + section.entryState);
		Console.WriteLine("[host] current section: " + ShipSectionManager.CurrentShipSection.name + ", camera under " + Camera.main.transform.parent.name + " of " + Camera.main.transform.parent.gameObject.scene.name);
	}
}
