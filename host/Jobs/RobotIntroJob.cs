// Job script: robot intro. In IntroMemo the player clicks beside the sleeping robot, then on it,
// switches it on, has it repair the power panel, dismisses the ship-sections popup and leaves
// through the section map for Internal_Main; the intro is saved as played with the starting
// resources.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Walks the robot intro in a fixed order, with each click gated by a Game.Until wait on a game
/// state, a component flag or a loaded scene, so no click lands before the scene is ready for it.
/// Selected reads the selection manager's private currentSelected field through Wire.Get to log
/// what each click picked. ActivePopup serves both as the wait condition for the popup and as the
/// way to fetch it. The run ends by parsing Save.txt from disk, so the log shows what was written
/// rather than what GameSave.data holds in memory.
/// </summary>
static class RobotIntroJob
{
	public static void Run()
	{
		Game.Start(() => GameSave.data.playerName = "Ada", "IntroMemo");
		Game.Until(() => Game.SceneLoaded("IntroMemo"), "the IntroMemo scene");
		MemoNode memo = Game.Find<MemoNode>();
		MemoMenu menu = Game.Find<MemoMenu>();
		SelectionManager selection = Game.Find<SelectionManager>();
		// Both conditions are needed: the cut-scene state alone does not mean the menu's On button
		// is showing yet.
		Game.Until(() => Game.State == GameStateManager.GameStateType.CutScene && menu.buttonOn.gameObject.activeSelf, "the sleeping robot waiting to be switched on");

		// A control click three units to the right of the robot; comparing its log line with the
		// next one shows a miss beside the robot against a hit on MemoFloat.
		Game.ClickWorld(memo.transform.position + Vector3.right * 3f);
		Console.WriteLine("[host] after a click beside the robot: selected " + Selected(selection) + ", menu open " + menu.buttonOn.gameObject.activeInHierarchy);
		Game.ClickWorld(memo.MemoFloat.transform.position);
		Console.WriteLine("[host] after a click on the robot: selected " + Selected(selection) + ", menu open " + menu.buttonOn.gameObject.activeInHierarchy);
		Game.Click(menu.buttonOn);

		// The robot counts as awake only once it is selectable and its pathfinding is running;
		// clicking it earlier could open no Repair option.
		Game.Until(() => memo.Selectable.selectable && memo.PathFinder.PathFindingActive, "the robot awake by the broken power panel");
		foreach (ResourceInventory.ResourceInventoryEntry entry in GameSave.data.storedResources)
			Console.WriteLine("[host] resource in stock: " + entry.id + " x" + entry.amount);
		Game.ClickWorld(memo.MemoFloat.transform.position);
		Game.Click(menu.buttonRepair);
		SelectableBrokenEquipment panel = Game.Find<SelectableBrokenEquipment>();
		Game.ClickWorld(panel.transform.position);
		Game.Until(() => !panel.IsBroken, "the power panel repaired");

		// ActivePopup is called again on the next line because the wait only returns once it is
		// non-null.
		Game.Until(() => ActivePopup() != null, "the ship-sections popup", 60f);
		PopupGeneric popup = ActivePopup();
		Console.WriteLine("[host] popup: " + ((TMPro.TextMeshProUGUI)Wire.Get(popup, "header")).text + ": " + ((TMPro.TextMeshProUGUI)Wire.Get(popup, "textPanel")).text);
		// Dismisses by the first Button in child order, so adding a button above it in the popup's
		// hierarchy changes which one is pressed.
		Game.Click(popup.GetComponentsInChildren<Button>().First());

		InGameUI ui = Game.Find<InGameUI>();
		Game.Click(ui.sectionButton);
		ShipSectionButton[] shown = ui.SectionSelector.GetButtonRoot().GetComponentsInChildren<ShipSectionButton>();
		Console.WriteLine("[host] section map shows " + shown.Length + " section button(s), Bridge accessible: " + ShipSectionManager.IsSectionAccessible(ShipSectionManager.GetSectionByName("Section_Bridge")));
		Game.Click(shown.First().button);
		Game.Until(() => Game.SceneLoaded("Internal_Main"), "Internal_Main after the intro");
		// Element(...) returns null for a missing element, so a save without gameProgressData or
		// storedResources throws here.
		XElement save = XDocument.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "Save.txt"))).Root;
		Console.WriteLine("[host] Save.txt: introPlayed " + save.Element("gameProgressData").Element("introPlayed").Value + ", stored resources: "
			+ string.Join(", ", save.Element("storedResources").Elements().Select(e => e.Element("id").Value + " x" + e.Element("amount").Value)));
	}

	static string Selected(SelectionManager selection)
	{
		object selected = Wire.Get(selection, "currentSelected");
		// A null field means nothing is selected; any other value must implement ISelectable or
		// the cast throws.
		return selected == null ? "nothing" : ((ISelectable)selected).AttachedGameObject.name;
	}

	static PopupGeneric ActivePopup()
	{
		// FindObjectsOfType skips inactive objects, so a hidden popup reads as none and the result
		// is null.
		return UnityEngine.Object.FindObjectsOfType<PopupGeneric>().FirstOrDefault();
	}
}
