// The cargo bay section scene (stand-in for the scene file): its switch handler and dependency
// finder, the camera rail with its near and far points, selection, particle creator, the tile grid
// on a floor collider with the fixed EntryPoint belt, the container dispenser beside it and the
// container visualizer with its preview, door and main camera points, the bay light that flashes on
// errors, the particle widget and the resource tooltip. The bay sits 1000 units along z, away from
// the other sections' objects.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

static class SectionCargoScene
{
	/// <summary>Where the bay's grid starts: tile (6, 0), the EntryPoint's tile, is centred here.</summary>
	public static readonly Vector3 Bay = new Vector3(0f, 0f, 1000f);

	static GameObject solidParticle;
	static GameObject liquidParticle;

	public static void Build(Scene scene)
	{
		SectionSwitchHandlerCargo handler = Wire.Make<SectionSwitchHandlerCargo>("SectionSwitchHandler");
		Transform cameraRoot = Wire.Go("CameraRoot").transform;
		Wire.Set(handler, "cameraRoot", cameraRoot);
		Transform cameraPointMain = Wire.Go("CameraPointMain", cameraRoot).transform;

		// The rail looks straight down on the grid; zoom blends between 10 and 16 units high.
		CameraRailMover rail = Wire.Make<CameraRailMover>("CameraRail");
		rail.transform.position = Bay + new Vector3(0f, 0f, -5f);
		Point("NearPoint", rail.transform, new Vector3(0f, 10f, 0f), Quaternion.Euler(90f, 0f, 0f));
		Point("FarPoint", rail.transform, new Vector3(0f, 16f, 0f), Quaternion.Euler(90f, 0f, 0f));
		rail.bounds = new Bounds(rail.transform.position, new Vector3(8f, 2f, 8f));
		rail.animateSpeedCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		Wire.Set(rail, "cameraRoot", cameraRoot);

		SelectionManager selection = Wire.Make<SelectionManager>("SelectionManager");
		ParticleCreator particles = Wire.Make<ParticleCreator>("ParticleCreator");
		BuildParticleVisuals();
		particles.baseParticleVisuals = solidParticle;
		particles.baseLiquidParticleVisuals = liquidParticle;

		// A 12 x 12 grid of 1 unit tiles; the floor's top at y 0 takes the placing and panning rays.
		TileManager tiles = Wire.Make<TileManager>("TileManager");
		tiles.transform.position = Bay;
		tiles.gridSize = new Vector2(12f, 12f);
		BoxCollider floor = Wire.Make<BoxCollider>("Floor", tiles.transform);
		floor.center = new Vector3(-0.5f, -0.05f, -5.5f);
		floor.size = new Vector3(12f, 0.1f, 12f);

		// The fixed first belt, an instance of the conveyor prefab set to initialize itself.
		ConveyorBelt entry = Object.Instantiate(MachineAssets.Info("Conveyor").solutionItem as ConveyorBelt);
		entry.name = "EntryPoint";
		entry.transform.position = Bay;
		Wire.Set(entry, "initializeSelf", true);

		// The bay's light flashes red three times on a solution error.
		LightAnimator light = Wire.Make<Light>("BayLight").gameObject.AddComponent<LightAnimator>();
		light.flashIntensityCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));

		ContainerDispenser dispenser = BuildDispenser();
		ContainerVisualizer visualizer = BuildVisualizer(cameraPointMain);

		BuildInspection();

		SceneDependencyFinderCargo finder = Wire.Make<SceneDependencyFinderCargo>("SceneDependencyFinderCargo");
		Wire.Set(finder, "particleCreator", particles);
		Wire.Set(finder, "cameraRailMover", rail);
		Wire.Set(finder, "selectionManager", selection);
		Wire.Set(finder, "containerVisualizer", visualizer);
		Wire.Set(finder, "containerDispenser", dispenser);
	}

	static Transform Point(string name, Transform parent, Vector3 position, Quaternion rotation)
	{
		Transform point = Wire.Go(name, parent).transform;
		point.localPosition = position;
		point.localRotation = rotation;
		return point;
	}

	/// <summary>The particle meshes ParticleCreator clones, solid and liquid.</summary>
	static void BuildParticleVisuals()
	{
		if (solidParticle != null)
			return;
		solidParticle = Player.MakeAsset(() => MachineAssets.Body("ParticleSolid", null).gameObject);
		liquidParticle = Player.MakeAsset(() => MachineAssets.Body("ParticleLiquid", null).gameObject);
	}

	/// <summary>
	/// The dispenser beside the entry point: its screen (default image, content scroll, particle
	/// groups each with a ParticleIcon and a Counter text) and the start point particles leave from.
	/// </summary>
	static ContainerDispenser BuildDispenser()
	{
		ContainerDispenser dispenser = Wire.Make<ContainerDispenser>("ContainerDispenser");
		dispenser.transform.position = Bay + new Vector3(0f, 0f, 3f);
		BoxCollider box = dispenser.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(2f, 2f, 1f);
		dispenser.gameObject.AddComponent<SelectHighlighter>().affectedRenderers = new[] { MachineAssets.Body("Body", dispenser.transform) };

		Transform screen = Wire.Make<Canvas>("Screen", dispenser.transform).transform;
		Wire.Set(dispenser, "contentCanvasGroup", screen.gameObject.AddComponent<CanvasGroup>());
		Wire.Set(dispenser, "defaultImage", Wire.Make<RectTransform>("DefaultImage", screen));
		RectTransform scroll = Wire.Make<RectTransform>("ContentScroll", screen);
		Wire.Set(dispenser, "contentScroll", scroll);
		// The groups sit beside the scroll, not in it: the scroll is hidden while BuildScreen looks
		// into each new group for its (active) ParticleIcon.
		RectTransform group = Wire.Make<RectTransform>("ParticleGroup", Wire.Make<RectTransform>("ParticleGroups", screen).transform);
		SidebarPanels.ParticleIconTemplate("ParticleIcon", group);
		Wire.Make<Text>("Counter", group);
		Wire.Set(dispenser, "particleGroupPrefab", group);
		Point("StartPoint", dispenser.transform, new Vector3(0f, 0.5f, -2f), Quaternion.identity);
		Wire.Set(dispenser, "startPoint", dispenser.transform.Find("StartPoint"));
		return dispenser;
	}

	/// <summary>
	/// The world widget over a clicked particle (its graphics root holding a ParticleIcon) and the
	/// resource tooltip: icon, name, the tag template (icon and value text) and the pin button.
	/// </summary>
	static void BuildInspection()
	{
		ParticleWidget widget = Wire.Make<Canvas>("ParticleWidget").gameObject.AddComponent<ParticleWidget>();
		RectTransform graphics = Wire.Make<RectTransform>("GraphicsRoot", widget.transform);
		Wire.Set(widget, "graphicsRoot", graphics);
		Wire.Set(widget, "icon", SidebarPanels.ParticleIconTemplate("ParticleIcon", graphics));

		ResourceTooltip tooltip = Wire.Make<ResourceTooltip>("ResourceTooltip", Wire.Make<Canvas>("TooltipCanvas").transform);
		Wire.Set(tooltip, "canvasRenderer", tooltip.gameObject.AddComponent<CanvasGroup>());
		Wire.Set(tooltip, "resourceLabel", Wire.Make<Text>("Label", tooltip.transform));
		TagIcon tag = Wire.Make<TagIcon>("TagIcon", Wire.Make<RectTransform>("Tags", tooltip.transform));
		Wire.Set(tag, "text", Wire.Make<Text>("Value", tag.transform));
		Wire.Set(tooltip, "resourceTagPrefab", tag);
		Button pin = PopupCanvasPrefab.TextButton("PinButton", tooltip.transform);
		pin.image = pin.gameObject.AddComponent<Image>();
		Wire.Set(tooltip, "pinButton", pin.gameObject.AddComponent<ToggleSpriteButton>());
	}

	/// <summary>
	/// The container preview 30 units beyond the bay: particle slots in a layout parent, the origin
	/// logo and index display, the install canvas with its button, and the camera's preview, door
	/// and main points.
	/// </summary>
	static ContainerVisualizer BuildVisualizer(Transform cameraPointMain)
	{
		ContainerVisualizer visualizer = Wire.Make<ContainerVisualizer>("ContainerVisualizer");
		visualizer.transform.position = Bay + new Vector3(0f, 0f, 30f);
		// A world canvas at a hundredth scale: the layout group sets the slots a unit apart, centred.
		Transform slots = Wire.Make<Canvas>("ParticleSlots", visualizer.transform).transform;
		slots.localPosition = new Vector3(0f, 1f, 0f);
		slots.localScale = Vector3.one * 0.01f;
		RectTransform slotParent = Wire.Make<RectTransform>("Slots", slots);
		HorizontalLayoutGroup layout = slotParent.gameObject.AddComponent<HorizontalLayoutGroup>();
		layout.childAlignment = TextAnchor.MiddleCenter;
		layout.spacing = 20f;
		Wire.Set(visualizer, "particlePositionParent", slotParent);
		Wire.Set(visualizer, "particlePositionPrefab", Wire.Make<RectTransform>("Slot", slotParent));
		Wire.Set(visualizer, "particleParent", Wire.Go("Particles", visualizer.transform).transform);
		Wire.Set(visualizer, "animator", visualizer.gameObject.AddComponent<Animator>());
		Wire.Set(visualizer, "containerOriginImage", MachineAssets.Body("OriginLogo", visualizer.transform));
		Wire.Set(visualizer, "containerIndexDisplay", Wire.Make<Text>("IndexDisplay", slots));
		GameObject installCanvas = Wire.Make<Canvas>("InstallCanvas", visualizer.transform).gameObject;
		Wire.Set(visualizer, "installCanvas", installCanvas);
		Wire.Set(visualizer, "installButton", PopupCanvasPrefab.TextButton("InstallButton", installCanvas.transform));
		Wire.Set(visualizer, "cameraPointPreview", Point("CameraPointPreview", visualizer.transform, new Vector3(0f, 2f, -8f), Quaternion.identity));
		Wire.Set(visualizer, "cameraDoorPoint", Point("CameraDoorPoint", visualizer.transform, new Vector3(0f, 3f, -20f), Quaternion.identity));
		Wire.Set(visualizer, "cameraPointMain", cameraPointMain);
		return visualizer;
	}
}
