// The robot intro scene (stand-in for the IntroMemo scene file): the camera with its fix
// animator, the sleeping robot, the broken power panel, the door, trapdoor and hallway light, the
// intro's paths and points, the managers its dependency finder binds, the in-game UI and the
// robot's menu on its own canvas.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class IntroMemoScene
{
	public static void Build(Scene scene)
	{
		Wire.Make<EventSystem>("EventSystem");
		Camera camera = Wire.Make<Camera>("MainCamera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 2.5f, -5f);
		// Looks from (0, 2.5, -5) at (0, 0.5, 0): the direction (0, -2, 5) tilts the view about 22
		// degrees below horizontal.
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(0f, 0.5f, 0f) - camera.transform.position);
		// Handed to the intro sequence as its camera animator further down.
		Animator cameraAnimator = camera.gameObject.AddComponent<Animator>();

		GameStateManager stateManager = Wire.Make<GameStateManager>("GameStateManager");
		SelectionManager selection = Wire.Make<SelectionManager>("SelectionManager");
		MemoInteractablePicker picker = Wire.Make<MemoInteractablePicker>("MemoInteractablePicker");

		// The UI prefab is cloned, and its InGameUI is looked up on the clone's root object.
		InGameUI ui = Object.Instantiate(UiPrefab.Get()).GetComponent<InGameUI>();
		// The robot's menu sits on a canvas of its own, apart from the in-game UI the intro hides.
		MemoMenu menu = ui.GetComponentInChildren<MemoMenu>(true);
		// The true flag above lets the lookup find the menu even while it is inactive; detaching
		// it to the scene root keeps its world position, and the added Canvas lets it draw without
		// the UI's canvas.
		menu.transform.SetParent(null);
		menu.gameObject.AddComponent<Canvas>();

		// The finder gets the same instances built above, including the sidebar menu read from the
		// cloned UI.
		SceneDependencyIntroMemo finder = Wire.Make<SceneDependencyIntroMemo>("SceneDependencyIntroMemo");
		Wire.Set(finder, "selectionManager", selection);
		Wire.Set(finder, "inGameUI", ui);
		Wire.Set(finder, "gameStateManager", stateManager);
		Wire.Set(finder, "sidebarMenu", ui.SidebarMenu);
		Wire.Set(finder, "memoInteractableHighlighting", picker);

		MemoNode memo = RobotPrefab.Build(null);

		GameObject panel = Wire.Go("PowerPanel");
		panel.transform.position = new Vector3(-4f, 1f, 0f);
		// The box is centred on the panel at (-4, 1, 0), so it spans y 0 to 2 and x -4.5 to -3.5.
		panel.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 0.5f);
		Animator panelAnimator = panel.AddComponent<Animator>();
		MemoRepairTargetAnimated repairTarget = panel.AddComponent<MemoRepairTargetAnimated>();
		repairTarget.headerKey = "repair_powerpanel_header";
		repairTarget.descriptionKey = "repair_powerpanel_description";
		SelectableBrokenEquipment brokenPanel = panel.AddComponent<SelectableBrokenEquipment>();
		// Local (1.5, -1, 0) puts the travel point at world (-2.5, 0, 0) on the floor beside the
		// panel, since nothing here rotates or scales the panel.
		Wire.Go("TravelPoint", panel.transform).transform.localPosition = new Vector3(1.5f, -1f, 0f);

		DoorOpener door = Wire.Make<DoorOpener>("Door");
		Animator trapDoor = Wire.Make<Animator>("TrapDoor");
		trapDoor.transform.position = new Vector3(3f, 0f, 6f);

		MemoIntroSequence intro = Wire.Make<MemoIntroSequence>("MemoIntroSequence");
		Wire.Set(intro, "memoNode", memo);
		Wire.Set(intro, "cutSceneController", new RuntimeAnimatorController());
		Wire.Set(intro, "defaultController", new RuntimeAnimatorController());
		Wire.Set(intro, "underCameraPoint", Point("UnderCameraPoint", 0f, 1.2f, -3.5f));
		Wire.Set(intro, "cameraAnimator", cameraAnimator);
		// The paths chain: this one ends at the under-camera point, the return path starts there
		// and ends at (0, 0, -1), and the power panel path begins at that same point.
		Wire.Set(intro, "toCameraPath", Path("ToCameraPath", new Vector3(0f, 0f, 0f), new Vector3(0f, 0.8f, -2f), new Vector3(0f, 1.2f, -3.5f)));
		Wire.Set(intro, "returnPath", Path("ReturnPath", new Vector3(0f, 1.2f, -3.5f), new Vector3(0f, 0.5f, -2f), new Vector3(0f, 0f, -1f)));
		Wire.Set(intro, "toPowerPanelPath", Path("ToPowerPanelPath", new Vector3(0f, 0f, -1f), new Vector3(-1f, 0f, -1.2f), new Vector3(-2f, 0f, -1f)));
		Wire.Set(intro, "powerPanelAnimator", panelAnimator);
		Wire.Set(intro, "brokenPowerPanel", brokenPanel);
		Wire.Set(intro, "doorOpener", door);
		// The look point lies 2.5 units further along z than the exit point.
		Wire.Set(intro, "exitPoint", Point("ExitPoint", 3f, 0f, 2f));
		Wire.Set(intro, "exitPointLook", Point("ExitPointLook", 3f, 0f, 4.5f));
		Wire.Set(intro, "trapDoorAnimator", trapDoor);
		// Three units below the trap door at (3, 0, 6) and one unit nearer on z.
		Wire.Set(intro, "trapDoorExit", Point("TrapDoorExit", 3f, -3f, 5f));
	}

	static Transform Point(string name, float x, float y, float z)
	{
		Transform point = Wire.Go(name).transform;
		point.position = new Vector3(x, y, z);
		return point;
	}

	/// <summary>
	/// Names the path after its object; the nodes are appended in the order given.
	/// </summary>
	static iTweenPath Path(string name, params Vector3[] nodes)
	{
		iTweenPath path = Wire.Make<iTweenPath>(name);
		path.pathName = name;
		path.nodes.AddRange(nodes);
		return path;
	}
}
