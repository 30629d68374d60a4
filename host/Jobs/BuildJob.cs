// Job script: build a solution in the cargo bay (CargoBayMove on Level01). Drags machines from the
// building sidebar onto the grid (one drop on an occupied tile is refused), tunes a magnet and a
// thermal with their sliders, sets two receptors through the resource selector (and presses Select
// on it once with nothing picked), moves one machine
// with the move tool, removes one with the RemoveItem input, pans, zooms and rotates the camera,
// then leaves (the layout is saved) and loads the level again to find the same layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;

static class BuildJob
{
	public static void Run()
	{
		Game.Start(Game.SaveIntroPlayed);
		if (Game.State != GameStateManager.GameStateType.CargoBayMove)
			LevelSelectJob.EnterCargoBay("Level01");
		Console.WriteLine("[host] level: " + SolutionRunner.GetCurrentLevel().name);

		SidebarBuilding building = Game.Find<SidebarBuilding>();
		foreach (PlanningDragButton button in building.GetComponentsInChildren<PlanningDragButton>())
		{
			string id = button.name.Substring("Button_".Length);
			Console.WriteLine("[host] build list: " + ((Text)Wire.Get(button, "label")).text + " (" + id + ", built " + ProcessorInventory.GetBuiltProcessorCount(id) + ")");
		}

		SolutionItem magnet = Drag("Magnet", 6, 3);
		SolutionItem iron = Drag("Receptor", 5, 5);
		SolutionItem plastic = Drag("Receptor", 7, 5);
		Drag("Sieve", 6, 3);
		SolutionItem thermal = Drag("Thermal", 2, 7);
		SolutionItem grinder = Drag("Grinder", 10, 2);
		Console.WriteLine("[host] conveyor trace from the entry point: " + SolutionShorthandUtility.SolutionToShorthand());

		Select(magnet);
		Tune("ThresholdSlider", 0.4f);
		Console.WriteLine("[host] magnet threshold " + ((ProcessorMagnet)magnet).metalThreshold + ", energy cost " + ((ProcessorMagnet)magnet).GetEnergyCost());
		Select(thermal);
		Tune("TemperatureSlider", 300f);
		Console.WriteLine("[host] thermal temperature " + ((ProcessorThermal)thermal).temperature + ", energy cost " + ((ProcessorThermal)thermal).GetEnergyCost());
		Game.Click(Game.Find<PlaceableMoveTool>().transform.Find("ButtonRight").GetComponent<Button>());
		Console.WriteLine("[host] thermal moved to tile " + Tile(thermal));
		SetReceptor(iron, "resource_iron");
		SetReceptor(plastic, "resource_plastic");
		Select(iron);
		Game.Click(Game.Find<SidebarReceptor>().transform.Find("ResourceButton").GetComponent<Button>());
		Game.Click(Game.Find<PopupResourceSelector>().transform.Find("SelectButton").GetComponent<Button>());
		Console.WriteLine("[host] Select with no resource picked: receptor on tile " + Tile(iron) + " collects " + ((Receptor)iron).TargetResource.resourceID);

		Remove(grinder);
		MoveCamera();

		List<string> layout = Layout();
		foreach (string item in layout)
			Console.WriteLine("[host] layout: " + item);
		Game.Click(Game.Find<InGameUI>().levelSelectButton);
		Game.Until(() => Game.State == GameStateManager.GameStateType.LevelSelect, "the level list (leaving the cargo bay)");
		string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "Solutions", "Level01.txt"));
		Console.WriteLine("[host] Solutions/Level01.txt holds " + (saved.Split("<SolutionItemBlueprint").Length - 1) + " blueprints");

		LevelSelectJob.EnterCargoBay("Level01");
		List<string> restored = Layout();
		foreach (string item in restored)
			Console.WriteLine("[host] restored: " + item);
		Console.WriteLine("[host] restored layout matches the saved one: " + restored.SequenceEqual(layout));
		Console.WriteLine("[host] conveyor trace after the reload: " + SolutionShorthandUtility.SolutionToShorthand());
	}

	/// <summary>
	/// Drags a machine from its build button to the tile: press on the button, move the mouse over
	/// the tile with the button held, release. Returns the machine, or null when the drop was refused.
	/// </summary>
	public static SolutionItem Drag(string id, int x, int y)
	{
		ShowBuildingPanel();
		PlanningDragButton button = Game.Find<SidebarBuilding>().GetComponentsInChildren<PlanningDragButton>().First(b => b.name == "Button_" + id);
		PointerEventData pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		HostInput.SetMousePosition(new Vector2(1800f, 540f));
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerEnterHandler);
		HostInput.PressMouseButton(0);
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerDownHandler);
		Player.Frame();
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerExitHandler);
		int count = SolutionBuilder.CurrentSolution.blueprints.Count;
		HostInput.SetMousePosition(Camera.main.WorldToScreenPoint(TileManager.use.GetTileByCoords(x, y).worldCenterPosition));
		Player.Frames(3);
		SolutionItem item = SolutionBuilder.CurrentSolution.blueprints[count].item;
		Material look = item.transform.Find("Body").GetComponent<MeshRenderer>().sharedMaterial;
		Console.WriteLine("[host] dragging " + item.name + " over tile " + x + "," + y + " (state " + Game.State + "): shown "
			+ (look.GetColor(ShaderPropertiesUtility.hologramOverlayColor) == Color.white ? "valid" : "invalid"));
		HostInput.ReleaseMouseButton(0);
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerUpHandler);
		Player.Frames(2);
		if (item == null)
		{
			Console.WriteLine("[host] drop of " + id + " on tile " + x + "," + y + " refused: the machine was removed");
			return null;
		}
		Console.WriteLine("[host] placed " + id + " on tile " + Tile(item) + " (state " + Game.State + ")");
		return item;
	}

	/// <summary>A click on empty floor brings back the building panel, as the game does when nothing is selected.</summary>
	static void ShowBuildingPanel()
	{
		if (LevelSelectJob.ShownPanel() != "Building")
			Game.ClickWorld(TileManager.use.GetTileByCoords(1, 1).worldCenterPosition);
	}

	public static void Select(SolutionItem item)
	{
		Game.ClickWorld(item.transform.position);
		Game.Wait(0.5f);
		Console.WriteLine("[host] selected " + item.name + ": highlight " + Wire.Get(item.GetComponent<SelectHighlighter>(), "currentHighlight") + ", sidebar panel " + LevelSelectJob.ShownPanel());
	}

	/// <summary>Moves the shown panel's slider as the player drags it.</summary>
	public static void Tune(string slider, float value)
	{
		SidebarMenu menu = Game.Find<SidebarMenu>();
		menu.transform.Find(LevelSelectJob.ShownPanel() + "/" + slider).GetComponent<Slider>().value = value;
		Player.Frame();
	}

	public static void SetReceptor(SolutionItem receptor, string resourceID)
	{
		Select(receptor);
		Game.Click(Game.Find<SidebarReceptor>().transform.Find("ResourceButton").GetComponent<Button>());
		PopupResourceSelector selector = Game.Find<PopupResourceSelector>();
		Button[] buttons = selector.GetComponentsInChildren<Button>().Where(b => b.name.StartsWith("Button_")).ToArray();
		Console.WriteLine("[host] resource selector offers: " + string.Join(", ", buttons.Where(b => b.interactable).Select(b => b.name.Substring("Button_resource_".Length))));
		Game.Click(buttons.First(b => b.name == "Button_" + resourceID));
		Game.Click(selector.transform.Find("SelectButton").GetComponent<Button>());
		Console.WriteLine("[host] receptor on tile " + Tile(receptor) + " collects " + ((Receptor)receptor).TargetResource.resourceID);
	}

	/// <summary>A right click on the machine without moving: the RemoveItem input.</summary>
	public static void Remove(SolutionItem item)
	{
		HostInput.SetMousePosition(Camera.main.WorldToScreenPoint(item.transform.position));
		Player.Frame();
		HostInput.PressMouseButton(1);
		Player.Frame();
		HostInput.ReleaseMouseButton(1);
		Player.Frames(2);
		Console.WriteLine("[host] right click on " + item.name + ": " + (item == null ? "removed" : "still there") + ", " + SolutionBuilder.CurrentSolution.blueprints.Count + " machines in the solution");
	}

	/// <summary>Pans with a left drag on the floor, zooms with the wheel, rotates with a right drag.</summary>
	static void MoveCamera()
	{
		ShowBuildingPanel();
		Transform camera = Camera.main.transform;
		Console.WriteLine("[host] camera at " + camera.position + ", facing " + camera.rotation.eulerAngles);
		Vector3 start = Camera.main.WorldToScreenPoint(TileManager.use.GetTileByCoords(2, 10).worldCenterPosition);
		HostInput.SetMousePosition(start);
		HostInput.PressMouseButton(0);
		Player.Frame();
		HostInput.SetMousePosition(start + new Vector3(60f, 0f, 0f));
		Player.Frames(2);
		HostInput.ReleaseMouseButton(0);
		Player.Frame();
		Console.WriteLine("[host] after a drag on the floor: camera at " + camera.position);
		HostInput.SetAxis("Mouse ScrollWheel", 0.25f);
		Player.Frame();
		HostInput.SetAxis("Mouse ScrollWheel", 0f);
		Player.Frame();
		Console.WriteLine("[host] after the wheel: camera at " + camera.position);
		HostInput.PressMouseButton(1);
		HostInput.SetAxis("Mouse X", 3f);
		Player.Frames(3);
		HostInput.SetAxis("Mouse X", 0f);
		HostInput.ReleaseMouseButton(1);
		Player.Frame();
		Console.WriteLine("[host] after a right drag: camera facing " + camera.rotation.eulerAngles);
	}

	public static string Tile(SolutionItem item)
	{
		GameTile tile = TileManager.use.GetTileForWorldPosition(item.transform.position);
		return tile == null ? "none" : tile.x + "," + tile.y;
	}

	/// <summary>Each placed machine (not the hint) as its saved form: item id, tile and settings.</summary>
	static List<string> Layout()
	{
		List<string> items = new List<string>();
		foreach (SolutionItemBlueprint blueprint in SolutionBuilder.CurrentSolution.blueprints)
		{
			blueprint.item.GatherBlueprint();
			IEnumerable<string> settings = blueprint.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.Name + "=" + f.GetValue(blueprint));
			items.Add(blueprint.itemID + " " + blueprint.x + "," + blueprint.y + " " + string.Join(" ", settings));
		}
		items.Sort();
		return items;
	}
}
