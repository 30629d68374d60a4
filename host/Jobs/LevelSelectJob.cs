// Job script: choose a level. From the Bridge (or wherever the last job left the game) through the
// section selector to the cargo bay's level list: each level's look (locked, open, finished), the
// info panel's records or missing machines, a locked level that can't be picked; Select loads the
// start level into the container preview and Install moves into the cargo bay (CargoBayMove).
using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

static class LevelSelectJob
{
	public static void Run()
	{
		Game.Start(() =>
		{
			// One finished level with records, one unlocked level pinged as new, one locked.
			Game.SaveIntroPlayed();
			GameSave.data.AddLevelFlag("Level01", LevelFlags.Finished);
			GameSave.data.GetLevelSaveData("Level01").recordTime = 95;
			GameSave.data.GetLevelSaveData("Level01").recordEnergy = 42;
			GameSave.data.AddLevelFlag("Level02", LevelFlags.Unlocked);
			GameSave.data.pingLevelIDs.Add("Level02");
		});
		GoToLevelSelect();
		LevelSelector selector = Game.Find<LevelSelector>();
		Console.WriteLine("[host] pinged levels in the save: " + string.Join(", ", GameSave.data.pingLevelIDs));
		Dictionary<string, Button> buttons = LevelButtons(selector, true);
		Game.Wait(1f);
		Console.WriteLine("[host] pinged levels in the save after the ping: " + GameSave.data.pingLevelIDs.Count);

		foreach (string level in buttons.Keys)
		{
			Game.Click(buttons[level]);
			PrintInfoPanel(selector, level);
		}
		Game.Click(Button(selector, "exitButton"));
		Console.WriteLine("[host] after Exit: state " + Game.State);
		EnterCargoBay("Level01", PrintLoadedLevel);
		Console.WriteLine("[host] camera under " + Camera.main.transform.parent.name + " at " + Camera.main.transform.position);
		Console.WriteLine("[host] sidebar panel shown: " + ShownPanel());
	}

	/// <summary>To the level list: from the cargo bay by its level button, from elsewhere through the section selector.</summary>
	static void GoToLevelSelect()
	{
		Game.Until(() => new[] { GameStateManager.GameStateType.Bridge, GameStateManager.GameStateType.PrinterIdle, GameStateManager.GameStateType.AICore,
			GameStateManager.GameStateType.CargoBayMove, GameStateManager.GameStateType.LevelSelect, GameStateManager.GameStateType.SectionSelect }.Contains(Game.State), "a state with the section button");
		if (Game.State == GameStateManager.GameStateType.CargoBayMove)
			Game.Click(Game.Find<InGameUI>().levelSelectButton);
		else if (Game.State != GameStateManager.GameStateType.LevelSelect)
			BridgeJob.GoToSection("Section_Cargo");
		Game.Until(() => Game.State == GameStateManager.GameStateType.LevelSelect, "the level list");
	}

	/// <summary>
	/// Picks the level in the list, selects it, and installs the container from the preview into
	/// the cargo bay, answering the hint popups; preview runs while the container is shown.
	/// </summary>
	public static void EnterCargoBay(string level, Action preview = null)
	{
		GoToLevelSelect();
		LevelSelector selector = Game.Find<LevelSelector>();
		Game.Click(LevelButtons(selector, false)[level]);
		Game.Click(Button(selector, "selectButton"));
		Game.Until(() => Game.State == GameStateManager.GameStateType.ContainerPreview, "the container preview");
		Game.Wait(0.5f);
		preview?.Invoke();
		Game.Click(Button(Game.Find<ContainerVisualizer>(), "installButton"));
		ConfirmPopups(() => Game.State == GameStateManager.GameStateType.CargoBayMove);
		Game.Until(() => Game.State == GameStateManager.GameStateType.CargoBayMove, "CargoBayMove after the install");
		ConfirmPopups(() => false, 2f);
	}

	/// <summary>The level buttons by level name (the label is the 1-based index in the collection), with their looks.</summary>
	static Dictionary<string, Button> LevelButtons(LevelSelector selector, bool print)
	{
		Dictionary<string, Button> buttons = new Dictionary<string, Button>();
		Button template = Button(selector, "levelButtonPrefab");
		foreach (Button button in template.transform.parent.GetComponentsInChildren<Button>().Where(b => b != template))
		{
			string label = button.GetComponentInChildren<Text>().text;
			string level = LevelAssets.Collection.levels[int.Parse(label) - 1].name;
			buttons[level] = button;
			if (print)
				Console.WriteLine("[host] level button " + label + " (" + level + "): " + (button.interactable ? "open" : "locked")
				+ ", " + (button.image.sprite.name == "LevelEmpty" ? "finished" : "not finished") + " look");
		}
		return buttons;
	}

	static void PrintInfoPanel(LevelSelector selector, string level)
	{
		RectTransform info = (RectTransform)Wire.Get(selector, "infoPanel");
		if (!info.gameObject.activeSelf)
		{
			Console.WriteLine("[host] after picking " + level + ": no info panel");
			return;
		}
		Console.Write("[host] after picking " + level + (LevelButtons(selector, false)[level].interactable ? "" : " (locked, the click is refused)") + ": ");
		if (((RectTransform)Wire.Get(selector, "playableArea")).gameObject.activeSelf)
		{
			Console.WriteLine("info panel playable, record time " + ((Text)Wire.Get(selector, "recordTime")).text + ", record energy " + ((Text)Wire.Get(selector, "recordEnergy")).text);
			return;
		}
		RequiredSolutionItemButton template = (RequiredSolutionItemButton)Wire.Get(selector, "processorIconPrefab");
		IEnumerable<string> missing = template.transform.parent.GetComponentsInChildren<RequiredSolutionItemButton>().Select(r => r.text.text);
		Console.WriteLine("info panel not playable, machines missing: " + string.Join(", ", missing));
	}

	static Button Button(Component owner, string field)
	{
		return (Button)Wire.Get(owner, field);
	}

	static void PrintLoadedLevel()
	{
		ContainerContents level = SolutionRunner.GetCurrentLevel();
		ContainerDispenser dispenser = Game.Find<ContainerDispenser>();
		ContainerVisualizer visualizer = Game.Find<ContainerVisualizer>();
		Console.WriteLine("[host] loaded level: " + level.name + ", dispenser holds " + ((ContainerContents)Wire.Get(dispenser, "containerContents")).name
			+ ", level timer " + (GameTimers.HasTimer(level.name) ? "running" : "missing"));
		foreach (SolutionItem item in SolutionBuilder.GetSolutionRoot().GetComponentsInChildren<SolutionItem>())
			Console.WriteLine("[host] built: " + item.name + (item.IsPartOfHint ? " (hint)" : "") + " on tile " + item.GetBlueprint().x + "," + item.GetBlueprint().y);
		foreach (Transform extra in SolutionBuilder.GetExtraObjectRoot())
			Console.WriteLine("[host] extra object: " + extra.name + " at " + extra.position);
		Transform particles = (Transform)Wire.Get(visualizer, "particleParent");
		Console.WriteLine("[host] preview: " + particles.childCount + " particles, container " + ((Text)Wire.Get(visualizer, "containerIndexDisplay")).text
			+ ", origin logo " + (((MeshRenderer)Wire.Get(visualizer, "containerOriginImage")).enabled ? "shown" : "hidden")
			+ ", camera under " + Camera.main.transform.parent.name);
	}

	/// <summary>Answers each generic popup that opens (its first button) until the condition holds.</summary>
	public static void ConfirmPopups(Func<bool> until, float seconds = 5f)
	{
		for (float waited = 0f; waited < seconds && !until(); waited += 0.1f)
		{
			PopupGeneric popup = UnityEngine.Object.FindObjectsOfType<PopupGeneric>().FirstOrDefault();
			if (popup != null)
			{
				Console.WriteLine("[host] popup: " + ((TMPro.TMP_Text)Wire.Get(popup, "textPanel")).text);
				Game.Click(popup.GetComponentsInChildren<Button>().First());
			}
			Game.Wait(0.1f);
		}
	}

	public static string ShownPanel()
	{
		SidebarMenu menu = Game.Find<SidebarMenu>();
		SidebarPanel panel = (SidebarPanel)Wire.Get(menu, "currentPanel");
		return panel == null ? "none" : panel.name;
	}
}
