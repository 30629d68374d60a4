// Job script: print a machine and a ship component. From wherever the game is, to the printer
// through the section selection; click the Omnifacturer, pick an unlocked project, print it and
// watch the progress to the success popup; then try one that can't be printed.
using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

static class PrintJob
{
	public static void Run()
	{
		Game.Start(() =>
		{
			// A save where a finished level unlocked the grinder and the antenna.
			Game.SaveIntroPlayed();
			ProcessorInventory.UnlockProcessor("Grinder");
			GameSave.data.gameProgressData.AddProgressEntry("ShipComponent_Antenna");
		});
		Game.Until(() => Game.State != GameStateManager.GameStateType.None && Game.State != GameStateManager.GameStateType.GameStart, "a game state");
		if (Game.State != GameStateManager.GameStateType.PrinterIdle && Game.State != GameStateManager.GameStateType.LevelSelect)
			BridgeJob.GoToSection(ShipSectionManager.SectionNamePrinter);

		PrinterSelector selector = Game.Find<PrinterSelector>();
		List<PrinterProjectButton> shown = OpenPrinter();
		PrinterProjectButton machine = shown.FirstOrDefault(b => MachineNames().Contains(b.name));
		PrinterProjectButton component = shown.FirstOrDefault(b => b.name.StartsWith("Button_ShipComponent_"));
		if (machine == null || component == null)
			Console.WriteLine("[host] not printable now: " + (machine == null ? "no machine " : "") + (component == null ? "no ship component" : ""));
		if (machine != null)
		{
			Print(selector, machine);
			shown = OpenPrinter();
		}
		if (component != null)
		{
			Print(selector, component);
			shown = OpenPrinter();
		}

		// Printed projects (and locked ones) are no longer offered: clicking one gives no select button.
		PrinterProjectButton unprintable = machine ?? component ?? Projects().First(b => !b.gameObject.activeSelf);
		Game.Click(unprintable.button);
		Button select = (Button)Wire.Get(selector, "selectButton");
		Console.WriteLine("[host] tried " + unprintable.name + " (" + (unprintable.gameObject.activeSelf ? "shown" : "not shown") + "): "
			+ (select.gameObject.activeSelf ? "select button shown" : "refused, no select button"));
		Game.Click((Button)Wire.Get(selector, "exitButton"));
		Console.WriteLine("[host] left the printer selector to " + Game.State);

		foreach (var entry in GameSave.data.builtProcessors.Where(e => MachineNames().Contains("Button_" + e.id)))
			Console.WriteLine("[host] saved machine: " + entry.id + " built " + entry.amount);
		foreach (var entry in GameSave.data.gameProgressData.progressEntries)
			Console.WriteLine("[host] saved ship component: " + entry.key + " " + entry.state);
	}

	static IEnumerable<string> MachineNames()
	{
		return SolutionBuilder.solutionItemInfos.Select(i => "Button_" + i.name);
	}

	static IEnumerable<PrinterProjectButton> Projects()
	{
		return Game.Find<PrinterSelector>().GetComponentsInChildren<PrinterProjectButton>(true).Where(b => b.name.StartsWith("Button_"));
	}

	/// <summary>
	/// Opens the printer selector: from the printer room by clicking the Omnifacturer, from the level
	/// screen by its printer button (a print then returns there); returns the projects it shows.
	/// </summary>
	static List<PrinterProjectButton> OpenPrinter()
	{
		if (Game.State == GameStateManager.GameStateType.LevelSelect)
			Game.Click((Button)Wire.Get(Game.Find<LevelSelector>(), "printerButton"));
		else
			Game.ClickWorld(Game.Find<SelectablePrinter>().transform.position);
		Game.Until(() => Game.State == GameStateManager.GameStateType.PrinterSelect, "the printer selector");
		Console.WriteLine("[host] printer lists: " + string.Join(", ", Projects().Select(b => b.name.Substring(7) + (b.gameObject.activeSelf ? "" : " (not shown)"))));
		return Projects().Where(b => b.gameObject.activeSelf).ToList();
	}

	/// <summary>Picks the project, presses select, and follows the print to its popup.</summary>
	static void Print(PrinterSelector selector, PrinterProjectButton project)
	{
		Game.Click(project.button);
		Console.WriteLine("[host] selected: " + ((Text)Wire.Get(selector, "buildableHeader")).text);
		Game.Click((Button)Wire.Get(selector, "selectButton"));
		Game.Until(() => Game.State == GameStateManager.GameStateType.PrinterBusy, "printing");
		Omnifacturer omnifacturer = Game.Find<Omnifacturer>();
		Text progress = (Text)Wire.Get(omnifacturer, "progressText");
		for (int i = 0; i < 3; i++)
		{
			Game.Wait(3f);
			Console.WriteLine("[host] printing " + omnifacturer.State + ": " + progress.text);
		}
		bool fromLevelScreen = StatePrinterBusy.fromLevelScreen;
		Game.Until(() => Game.State == (fromLevelScreen ? GameStateManager.GameStateType.LevelSelect : GameStateManager.GameStateType.PrinterIdle), "the end of the print", 60f);
		PopupBuildSuccess popup = PopupCanvas.use.buildSuccess;
		Console.WriteLine("[host] build success popup " + (popup.gameObject.activeSelf ? "shown" : "hidden") + ": " + ((Text)Wire.Get(popup, "text")).text);
	}
}
