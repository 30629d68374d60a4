/*
 * Covers the cargo bay: the level-select and build jobs run through HostRun and are checked
 * against output and saved files, while the later tests build objects with Wire, drive frames with
 * Player and call the level list, SolutionBuilder, CameraRailMover and DragHandler directly. Each
 * direct test starts with Player.Reset so state from an earlier test does not carry over.
 */
using System;
using System.IO;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>The cargo bay's jobs: choosing a level and building a solution.</summary>
public class CargoTests
{
	[Fact]
	public void LevelListShowsLocksAndRecordsThenInstallsTheStartLevel()
	{
		HostRun run = HostRun.Job("level-select");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] level button 001 (Level01): open, finished look", run.Output);
		Assert.Contains("[host] level button 002 (Level02): open, not finished look", run.Output);
		Assert.Contains("[host] level button 003 (Level03): locked, not finished look", run.Output);
		Assert.Contains("[host] after picking Level01: info panel playable, record time 01:35, record energy 42", run.Output);
		Assert.Contains("[host] after picking Level02: info panel not playable, machines missing: Grinder", run.Output);
		Assert.Contains("[host] after picking Level03 (locked, the click is refused): info panel not playable, machines missing: Grinder", run.Output);
		Assert.Contains("[host] after Exit: state SectionSelect", run.Output);
		Assert.Contains("[Analytics] CustomEvent LevelLoad level=Level01", run.Output);
		Assert.Contains("[host] extra object: ScrapPile(Clone)", run.Output);
		Assert.Contains("[host] built: Conveyor(Clone) (hint) on tile 6,2", run.Output);
		Assert.Contains("[host] preview: 5 particles, container 001, origin logo shown, camera under CameraPointPreview", run.Output);
		Assert.Contains("[host] reached: CargoBayMove after the install", run.Output);
		Assert.Contains("[host] sidebar panel shown: Building", run.Output);
		string save = run.File("Save.txt");
		// After the job the ping list must be saved empty and the cargo bay hint marked as seen.
		Assert.Contains("<pingLevelIDs />", save);
		Assert.Contains("<hintCargoBaySeen>true</hintCargoBaySeen>", save);
	}

	[Fact]
	public void BuiltLayoutIsSavedWithItsSettingsAndRestored()
	{
		HostRun run = HostRun.Job("build");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] dragging Sieve(Clone) over tile 6,3 (state CargoBayPlace): shown invalid", run.Output);
		Assert.Contains("[host] drop of Sieve on tile 6,3 refused: the machine was removed", run.Output);
		Assert.Contains("[host] conveyor trace from the entry point: ccmrr", run.Output);
		Assert.Contains("[host] thermal moved to tile 3,7", run.Output);
		Assert.Contains("[host] Select with no resource picked: receptor on tile 5,5 collects resource_iron", run.Output);
		Assert.Contains("[host] right click on Grinder(Clone): removed, 4 machines in the solution", run.Output);
		Assert.Contains("[host] restored layout matches the saved one: True", run.Output);
		Assert.Contains("[host] restored: Magnet 6,3 metalThresholdData=0.4", run.Output);
		// The saved solution is read back with SolutionBuilder.XMLToSolution, so the checks below
		// see the file as the game parses it.
		GameSolution saved = SolutionBuilder.XMLToSolution(run.File("Solutions/Level01.txt"));
		// The casts below depend on this order: index 0 is the Magnet, 1 and 2 the two Receptors,
		// 3 the Thermal.
		Assert.Equal(new[] { "Magnet 6,3", "Receptor 5,5", "Receptor 7,5", "Thermal 3,7" }, saved.blueprints.Select(b => b.itemID + " " + b.x + "," + b.y));
		Assert.Equal(0.4f, ((MagnetBlueprint)saved.blueprints[0]).metalThresholdData);
		Assert.Equal("resource_iron", ((ReceptorBlueprint)saved.blueprints[1]).resourceID);
		Assert.Equal("resource_plastic", ((ReceptorBlueprint)saved.blueprints[2]).resourceID);
		Assert.Equal(300, ((ThermalBlueprint)saved.blueprints[3]).temperatureData);
	}

	[Fact]
	public void LevelInfoNamesMissingMachinesUntilTheyAreBuilt()
	{
		Player.Reset();
		// A fresh folder under the temp directory for each run keeps this test's save apart from
		// the job tests' data.
		Player.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "cargo-test-" + Guid.NewGuid().ToString("N")));
		GameSave.data = new GameSaveData();
		ResourceAssets.Register();
		MachineAssets.Register();
		LevelAssets.Register();
		GameObject group = new GameObject("LevelSelect");
		LevelSelectUi.Add(group.transform);
		Wire.BlankAll(group);
		// Only Level02 gets a flag here; the expected interactable values show Level01 open
		// without one and Level03 locked.
		GameSave.data.AddLevelFlag("Level02", LevelFlags.Unlocked);
		group.SetActive(true);
		Player.Frame();

		Button[] buttons = group.transform.Find("LevelSelector/Levels").GetComponentsInChildren<Button>();
		Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.interactable));
		Transform info = group.transform.Find("LevelSelector/InfoPanel");
		// Clicking Level02 while no Grinder is built hides the playable area and lists exactly one
		// required machine.
		buttons[1].onClick.Invoke();
		Assert.False(info.Find("PlayableArea").gameObject.activeSelf);
		Assert.Single(info.GetComponentsInChildren<RequiredSolutionItemButton>());

		// Once a Grinder is in the inventory, clicking the same button again shows the playable
		// area, and with no record saved the time reads ???.
		ProcessorInventory.AddBuiltProcessor("Grinder");
		buttons[1].onClick.Invoke();
		Assert.True(info.Find("PlayableArea").gameObject.activeSelf);
		Assert.Equal("???", info.Find("PlayableArea/RecordTime").GetComponent<Text>().text);
	}

	[Fact]
	public void TheEntryPointIsFoundAgainOnceItsSceneWasDestroyed()
	{
		Player.Reset();
		Assets.Register();
		GameObject first = Wire.Make<ProcessorInput>("EntryPoint").gameObject;
		Assert.Same(first.transform, SolutionBuilder.GetEntryPoint().GetTransform());
		UnityEngine.Object.Destroy(first);
		// Object.Destroy is deferred until the frame ends, so a frame must pass before the second
		// entry point is made; the lookup then has to return the new one, not the destroyed one.
		Player.Frame();
		GameObject second = Wire.Make<ProcessorInput>("EntryPoint").gameObject;
		Assert.Same(second.transform, SolutionBuilder.GetEntryPoint().GetTransform());
	}

	[Fact]
	public void AZeroDurationCameraMoveSnapsAndLeavesInputOn()
	{
		Player.Reset();
		CameraRailMover rail = Wire.Make<CameraRailMover>("CameraRail");
		// With a duration of 0 the move completes inside the call: the position is set at once and
		// no animation is left running.
		rail.AnimateTo(new Vector3(2f, 0f, 3f), 0f);
		Assert.Equal(new Vector3(2f, 0f, 3f), rail.transform.position);
		Assert.False(rail.IsAnimating);
	}

	class Draggable : IDraggable
	{
		/// <summary>
		/// Counts OnDragRelease calls so the test can see whether an item was released more than
		/// once.
		/// </summary>
		public int released;
		public void OnDragStart() { }
		public void OnDragHold() { }
		public void OnDragRelease() { released++; }
	}

	[Fact]
	public void AReleasedDragItemIsLetGoAndNotReleasedAgain()
	{
		Player.Reset();
		DragHandler handler = new DragHandler(null, 10f);
		Draggable first = new Draggable();
		handler.DragItem(first);
		handler.ReleaseDragItem();
		Assert.False(handler.IsDragging());
		// Starting a new drag after the release must not call OnDragRelease on the first item
		// again, so its count stays at 1.
		handler.DragItem(new Draggable());
		Assert.Equal(1, first.released);
	}
}
