// Job script: repair broken equipment with the robot, in the printer room. The sidebar shows a
// broken item's repair cost against the stored resources; the robot's menu enters the repair pick,
// the robot walks over and repairs the item picked; picking an item that works repairs nothing.
using System;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

static class RepairJob
{
	public static void Run()
	{
		Game.Start(() =>
		{
			// A save after the robot's intro, with a few resources stored.
			Game.SaveIntroPlayed();
			ResourceInventory.AddResource("resource_iron", 3);
			ResourceInventory.AddResource("resource_plastic", 10);
		});
		Game.Until(() => Game.State != GameStateManager.GameStateType.None && Game.State != GameStateManager.GameStateType.GameStart, "a game state");
		// The level list (where a print asked from there returns) is left through a level, into the cargo bay.
		if (Game.State == GameStateManager.GameStateType.LevelSelect)
			LevelSelectJob.EnterCargoBay("Level01");
		if (Game.State != GameStateManager.GameStateType.PrinterIdle)
			BridgeJob.GoToSection(ShipSectionManager.SectionNamePrinter);

		MemoRepairTarget[] items = Resources.FindObjectsOfTypeAll<MemoRepairTarget>().Where(t => t.gameObject.scene.name == SectionScenes.Printer).OrderBy(t => t.name).ToArray();
		MemoRepairTarget fan = items.First(t => t.name == "CoolingFan");
		MemoNode robot = Resources.FindObjectsOfTypeAll<MemoNode>().First(n => n.gameObject.scene.name == SectionScenes.Printer);
		ShowSidebar(fan);

		PickForRepair(robot, fan);
		Console.WriteLine("[host] state after the pick: " + Game.State + ", robot busy: " + robot.EnvironmentInteraction.IsDoingAction);
		Game.Until(() => !fan.IsBroken, "the robot repairing " + fan.name, 60f);
		Console.WriteLine("[host] robot at " + robot.transform.position + " (travel point " + fan.GetTravelPosition() + ")");
		Game.Until(() => !robot.EnvironmentInteraction.IsDoingAction, "the robot's cheer");

		PickForRepair(robot, fan);
		Game.Wait(2f);
		Console.WriteLine("[host] picked the working " + fan.name + ": state " + Game.State + ", robot busy: " + robot.EnvironmentInteraction.IsDoingAction + (robot.EnvironmentInteraction.IsDoingAction ? "" : " (refused)"));

		foreach (MemoRepairTarget item in items)
			ShowSidebar(item);
		foreach (MemoRepairTarget item in items)
			Console.WriteLine("[host] " + item.name + " broken: " + item.IsBroken);
	}

	/// <summary>Opens the robot's menu, presses Repair and clicks the item.</summary>
	static void PickForRepair(MemoNode robot, MemoRepairTarget item)
	{
		Game.ClickWorld(robot.MemoFloat.transform.position);
		Game.Click(MemoMenu.use.buttonRepair);
		Game.Until(() => Game.State == GameStateManager.GameStateType.MemoSelectRepair, "the repair pick");
		foreach (MemoRepairTarget target in Resources.FindObjectsOfTypeAll<MemoRepairTarget>().Where(t => t.gameObject.scene.isLoaded))
			Console.WriteLine("[host] " + target.name + " highlighted: " + Wire.Get(target.GetComponent<SelectHighlighter>(), "currentHighlight"));
		Game.ClickWorld(item.transform.position);
	}

	/// <summary>Clicks the item as the player does and prints the broken-equipment sidebar.</summary>
	static void ShowSidebar(MemoRepairTarget item)
	{
		Game.ClickWorld(item.transform.position);
		SidebarBrokenEquipment panel = Game.Find<SidebarBrokenEquipment>();
		string cost = string.Join(", ", panel.GetComponentsInChildren<SimpleResourceIcon>().Select(i => i.amountCounter.text + (i.amountCounter.color == Color.white ? "" : " missing")));
		Console.WriteLine("[host] sidebar " + (panel.gameObject.activeSelf ? "shown" : "hidden") + ": " + ((Text)Wire.Get(panel, "header")).text
			+ ", repair cost " + (((GameObject)Wire.Get(panel, "groupRepair")).activeSelf ? cost : "hidden"));
	}
}
