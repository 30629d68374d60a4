// The bridge section scene (stand-in for the scene file): its switch handler and dependency
// finder, the bridge camera controller, the console, the progression screen, Bob, the robot and
// the intro cutscene's actors, points and junk piles.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the bridge around Origin: one camera controller is shared by the progression screen,
/// console and dependency finder, and one progression screen by the handler, console, cutscene
/// manager and finder.
/// </summary>
static class SectionBridgeScene
{
	/// <summary>Where the bridge sits in the world, apart from the other sections loaded beside it.</summary>
	public static readonly Vector3 Origin = new Vector3(-100, 0, 0);

	public static void Build(Scene scene)
	{
		SectionSwitchHandlerBridge handler = Wire.Make<SectionSwitchHandlerBridge>("SectionSwitchHandler");
		// Lands at world (-100, 3, -10); the cutscene manager later takes the same root as its
		// camera parent.
		Transform cameraRoot = Point("CameraRoot", new Vector3(0, 3, -10));
		Wire.Set(handler, "cameraRoot", cameraRoot);

		CameraControllerBridge cameraController = Wire.Make<CameraControllerBridge>("CameraControllerBridge");

		ProgressionUI progression = Wire.Make<ProgressionUI>("ProgressionUI");
		// GraphicRaycaster requires a Canvas, so adding it also gives this object one and lets
		// pointer clicks reach its buttons.
		progression.gameObject.AddComponent<GraphicRaycaster>();
		progression.buttonParent = Wire.Go("Buttons", progression.transform).transform;
		// The three state templates are live children of the button parent, and each gets a
		// ComponentIcon image.
		progression.prefabFixed = ComponentButton("ButtonFixed", progression.buttonParent);
		progression.prefabBroken = ComponentButton("ButtonBroken", progression.buttonParent);
		progression.prefabRepairable = ComponentButton("ButtonRepairable", progression.buttonParent);
		// A new list, so adding to or removing from the screen's components leaves
		// ShipComponentAssets.All unchanged.
		progression.shipComponents = new List<ShipComponent>(ShipComponentAssets.All);
		progression.bridgeCamController = cameraController;
		progression.ceilingPosition = Point("CeilingPosition", new Vector3(0, 6, -6));
		progression.widgetScanningImage = Wire.Make<Image>("WidgetScanningImage", progression.transform);
		progression.widgetScanningImage.gameObject.AddComponent<RadialFillLoop>();
		Wire.Set(handler, "progressionUI", progression);

		SelectableBridgeConsole console = Wire.Make<SelectableBridgeConsole>("BridgeConsole");
		// Placed by hand, not through Point, so Origin is added here: (-100, 1, 0), and the 2 unit
		// box spans y 0 to 2.
		console.transform.position = Origin + new Vector3(0, 1, 0);
		console.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		Wire.Set(console, "bridgeCamController", cameraController);
		Wire.Set(console, "progressionUI", progression);
		Wire.Set(console, "viewTarget", Point("ConsoleViewTarget", new Vector3(0, 2, -3)));

		// Bob, the ship's trapped bot: animator, agent, head look-at and talk bubble on one root.
		GameObject bob = Wire.Go("Bob");
		Transform bobStuckPoint = Point("BobStuckPoint", new Vector3(3, 0, 2));
		// Bob starts on his stuck point at (-97, 0, 2).
		bob.transform.position = bobStuckPoint.position;
		Animator bobAnimator = bob.AddComponent<Animator>();
		NavMeshAgent bobAgent = bob.AddComponent<NavMeshAgent>();
		bobAgent.stoppingDistance = 0.1f;
		MemoPathFinder bobPathFinder = bob.AddComponent<MemoPathFinder>();
		// The path finder drives this agent, which stops 0.1 units short of its destination.
		Wire.Set(bobPathFinder, "navMeshAgent", bobAgent);
		BobSimpleHeadLookAt bobHead = bob.AddComponent<BobSimpleHeadLookAt>();
		Wire.Set(bobHead, "headBone", Wire.Go("Head", bob.transform).transform);
		CharacterTalkBubble bobBubble = Wire.Make<CharacterTalkBubble>("TalkBubble", bob.transform);

		BobRubbleHoldable rubble = Wire.Make<BobRubbleHoldable>("BobRubble");
		Wire.Set(rubble, "attachedRigidbody", rubble.gameObject.AddComponent<Rigidbody>());

		BridgeCutsceneManager cutscenes = Wire.Make<BridgeCutsceneManager>("BridgeCutsceneManager");
		Wire.Set(cutscenes, "bobAnimator", bobAnimator);
		Wire.Set(cutscenes, "bobRubbleParentPoint", Wire.Go("RubbleParentPoint", bob.transform).transform);
		Wire.Set(cutscenes, "bobRubble", rubble.transform);
		Wire.Set(cutscenes, "bobStuckPoint", bobStuckPoint);
		// The robot is built at a marker at (-102, 0, 1), and what Build returns becomes the
		// cutscene's memo node.
		Wire.Set(cutscenes, "memoNode", RobotPrefab.Build(Point("Robot", new Vector3(-2, 0, 1))));
		Wire.Set(cutscenes, "memoEnterPoint", Point("MemoEnterPoint", new Vector3(-3, -1, 0)));
		Wire.Set(cutscenes, "trapDoorAnimator", Wire.Make<Animator>("TrapDoor"));
		Wire.Set(cutscenes, "bobTalkBubble", bobBubble);
		// Four explore points, kept in this order in the list.
		Wire.Set(cutscenes, "memoExplorePoints", new List<Transform>
		{
			Point("MemoExplorePoint1", new Vector3(-3, 0, 3)),
			Point("MemoExplorePoint2", new Vector3(0, 0, 4)),
			Point("MemoExplorePoint3", new Vector3(4, 0, 4)),
			Point("MemoExplorePoint4", new Vector3(1, 0, 1)),
		});
		Wire.Set(cutscenes, "cameraParent", cameraRoot);
		Wire.Set(cutscenes, "bobNavMeshAgent", bobPathFinder);
		Wire.Set(cutscenes, "byScreenPosition", Point("ByScreenPosition", new Vector3(1, 0, -1)));
		Wire.Set(cutscenes, "progressionUI", progression);
		Wire.Set(cutscenes, "bridgeConsoleSelectable", console);
		Wire.Set(cutscenes, "fixableJunkRoots", new List<Transform> { Point("JunkPile1", new Vector3(-4, 0, 5)), Point("JunkPile2", new Vector3(5, 0, 5)) });
		// 22050 mono samples at 44100 Hz make each clip half a second of audio.
		Wire.Set(cutscenes, "memoCuriousSounds", new List<AudioClip> { AudioClip.Create("MemoCurious1", 22050, 1, 44100, false), AudioClip.Create("MemoCurious2", 22050, 1, 44100, false) });
		Wire.Set(cutscenes, "bobSimpleHeadLookAt", bobHead);

		// The finder holds the same camera controller, progression screen and cutscene manager
		// built above.
		SceneDependencyFinderBridge finder = Wire.Make<SceneDependencyFinderBridge>("SceneDependencyFinderBridge");
		Wire.Set(finder, "bridgeCamController", cameraController);
		Wire.Set(finder, "progressionUI", progression);
		Wire.Set(finder, "bridgeIntroCutscene", cutscenes);
	}

	/// <summary>A marker object (scene root) at the position on the bridge.</summary>
	static Transform Point(string name, Vector3 position)
	{
		// Every point is a scene-root object offset by Origin, so (0, 3, -10) lands at (-100, 3,
		// -10).
		Transform point = Wire.Go(name).transform;
		point.position = Origin + position;
		return point;
	}

	static ShipComponentButton ComponentButton(string name, Transform parent)
	{
		// Each button gets a child Image named ComponentIcon.
		ShipComponentButton button = Wire.Make<ShipComponentButton>(name, parent);
		Wire.Make<Image>("ComponentIcon", button.transform);
		return button;
	}
}
