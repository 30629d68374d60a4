// The sidebar menu's panels in the UI prefab (stand-in for the prefab file): one child named after
// each SidebarMenu.SidebarPanelType, holding that panel's component and the parts it looks up
// (sliders with their ranges, flow visualizers with their templates, the build button template),
// and the move tool's arrow buttons.
using UnityEngine;
using UnityEngine.UI;

static class SidebarPanels
{
	public static void Add(Transform sidebar)
	{
		// Find("MoveTool") only works because UiPrefab.Build creates the PlaceableMoveTool child
		// before calling Add; on a sidebar without that child Find returns null and GetComponent
		// throws a NullReferenceException.
		PlaceableMoveTool moveTool = sidebar.Find("MoveTool").GetComponent<PlaceableMoveTool>();
		moveTool.gameObject.AddComponent<CanvasGroup>();
		// None of the four arrow buttons is stored in a field, so they can only be reached through
		// the move tool by these exact names.
		foreach (string arrow in new[] { "ButtonUp", "ButtonDown", "ButtonLeft", "ButtonRight" })
			PopupCanvasPrefab.TextButton(arrow, moveTool.transform);

		// The Generic panel gets only its two text children, Header and Info, with no field
		// assignments.
		SidebarGeneric generic = Wire.Make<SidebarGeneric>("Generic", sidebar);
		Wire.Make<Text>("Header", generic.transform);
		Wire.Make<Text>("Info", generic.transform);

		SidebarBuilding building = Wire.Make<SidebarBuilding>("Building", sidebar);
		ScrollRect scroll = Wire.Make<ScrollRect>("ScrollRect", building.transform);
		Wire.Set(building, "scrollRect", scroll);
		// The drag button template sits under a Buttons holder inside the scroll rect, and the
		// panel receives the template rather than any live button.
		PlanningDragButton dragButton = Wire.Make<PlanningDragButton>("DragButton", Wire.Make<RectTransform>("Buttons", scroll.transform).transform);
		Wire.Make<Text>("Label", dragButton.transform);
		// GetComponentInChildren<Text> finds the Label made on the line above, because it is the
		// only Text under the drag button.
		Wire.Set(dragButton, "label", dragButton.GetComponentInChildren<Text>());
		Wire.Set(building, "dragButtonPrefab", dragButton);

		SidebarContainer container = Wire.Make<SidebarContainer>("Container", sidebar);
		// This particle icon template is kept only by its place under Particles; a CanvasGroup is
		// added to it, unlike the ParticleIcon template made later for the results panel.
		ParticleIconTemplate("ParticleIconPrefab", Wire.Make<RectTransform>("Particles", container.transform).transform).gameObject.AddComponent<CanvasGroup>();
		// None of the three run controls is stored in a field; SurveyJob looks up
		// "ButtonRunSolution" by this name under the Container panel, so renaming it breaks that
		// lookup.
		PopupCanvasPrefab.TextButton("ButtonRunSolution", container.transform);
		Button fastForward = PopupCanvasPrefab.TextButton("ButtonFastforwardSolution", container.transform);
		fastForward.image = fastForward.gameObject.AddComponent<Image>();
		fastForward.gameObject.AddComponent<UIBlinkFastForward>();
		PopupCanvasPrefab.TextButton("ButtonStopSolution", container.transform);

		SidebarTestResults results = Wire.Make<SidebarTestResults>("TestResults", sidebar);
		Transform area = Wire.Make<RectTransform>("AreaResults", results.transform).transform;
		Wire.Set(results, "areaResults", area);
		// The same scroll object fills two fields: its transform becomes groupRecycled and the
		// ScrollRect itself becomes recycledScrollWindow.
		ScrollRect recycled = Scroll("Recycled", area);
		Wire.Set(results, "groupRecycled", recycled.transform);
		Wire.Set(results, "recycledScrollWindow", recycled);
		// The recycle icon template is built inside the recycled scroll, and its parts (canvas
		// group, recover bar with required point and score text, storage counter) are assigned
		// directly to its own fields.
		ResourceRecoverGroup recoverGroup = Wire.Make<ResourceRecoverGroup>("RecycleIcon", recycled.transform);
		recoverGroup.canvasGroup = recoverGroup.gameObject.AddComponent<CanvasGroup>();
		recoverGroup.recoverBar = Wire.Make<ResourceRecoverBar>("RecoverBar", recoverGroup.transform);
		recoverGroup.recoverBar.requiredPoint = Wire.Make<Image>("RequiredPoint", recoverGroup.recoverBar.transform).rectTransform;
		Wire.Set(recoverGroup.recoverBar, "scoreText", Wire.Make<Text>("ScoreText", recoverGroup.recoverBar.transform));
		recoverGroup.storageCounter = Wire.Make<Text>("StorageCounter", recoverGroup.transform);
		Wire.Set(results, "recycleIconPrefab", recoverGroup);
		ScrollRect unrecycled = Scroll("Unrecycled", area);
		Wire.Set(results, "groupUnrecycled", unrecycled.transform);
		// The unrecycled group gets a fresh ParticleIcon template from ParticleIconTemplate rather
		// than sharing the one under the Container panel.
		Wire.Set(results, "particleIconPrefab", ParticleIconTemplate("ParticleIcon", unrecycled.transform));
		Wire.Set(results, "timerText", Wire.Make<Text>("Time", area));
		Wire.Set(results, "energyText", Wire.Make<Text>("Energy", area));
		Wire.Set(results, "changeMarkerTime", Wire.Make<Image>("ChangeMarkerTime", area));
		Wire.Set(results, "changeMarkerEnergy", Wire.Make<Image>("ChangeMarkerEnergy", area));
		Transform errors = Wire.Make<RectTransform>("AreaErrors", results.transform).transform;
		Wire.Set(results, "areaErrors", errors);
		// The message's text is on the button itself: the panel is still hidden while it is filled.
		TMPro.TextMeshProUGUI error = Wire.Make<TMPro.TextMeshProUGUI>("ErrorMessage", Wire.Make<RectTransform>("Errors", errors).transform);
		error.gameObject.AddComponent<Button>();
		Wire.Set(results, "errorMessagePrefab", error.transform);
		Canvas worldError = Wire.Make<Canvas>("ErrorMessageWorld", results.transform);
		Wire.Make<TMPro.TextMeshProUGUI>("Text", worldError.transform);
		Wire.Set(results, "errorMessageWorldPrefab", worldError);
		// SurveyJob reads buttonAccept and buttonRetry back through Wire.Get and waits for one of
		// them to become active, so these field names are what that job depends on.
		Wire.Set(results, "buttonAccept", PopupCanvasPrefab.TextButton("ButtonAccept", results.transform));
		Wire.Set(results, "buttonRetry", PopupCanvasPrefab.TextButton("ButtonRetry", results.transform));

		SidebarReceptor receptor = Wire.Make<SidebarReceptor>("Receptor", sidebar);
		Wire.Set(receptor, "resourceButton", PopupCanvasPrefab.TextButton("ResourceButton", receptor.transform));

		// The Grinder panel is made inline, and sidebar.Find("Grinder") then returns that new
		// child as the slider's parent. Its size range is 1 to 16 in whole steps.
		Wire.Set(Wire.Make<SidebarGrinder>("Grinder", sidebar), "sizeSlider", Slider("SizeSlider", sidebar.Find("Grinder"), 1f, 16f, true));

		SidebarThermal thermal = Wire.Make<SidebarThermal>("Thermal", sidebar);
		// The range is 0 to 2000 in whole steps; the handy test solution's thermal temperature of
		// 200 lies inside it.
		Wire.Set(thermal, "temperatureSlider", Slider("TemperatureSlider", thermal.transform, 0f, 2000f, true));
		Wire.Set(thermal, "flowVisualizerByTag", FlowByTag(thermal.transform));

		SidebarMagnet magnet = Wire.Make<SidebarMagnet>("Magnet", sidebar);
		// Fractional values from 0 to 1 are allowed, which covers the test solution's magnet
		// threshold of 0.4.
		Wire.Set(magnet, "thresholdSlider", Slider("ThresholdSlider", magnet.transform, 0f, 1f, false));
		Wire.Set(magnet, "processorFlowVisualizerMagnet", FlowMagnet(magnet.transform));

		SidebarSieve sieve = Wire.Make<SidebarSieve>("Sieve", sidebar);
		// The range is 1 to 16 in whole steps; the test solution's sieve cutoff of 2 lies inside
		// it.
		Wire.Set(sieve, "particleSizeSlider", Slider("SizeSlider", sieve.transform, 1f, 16f, true));
		Wire.Set(sieve, "processorFlowVisualizerSieve", Wire.Make<ProcessorFlowVisualizerSieve>("FlowVisualizer", sieve.transform));

		SidebarEddyCurrent eddy = Wire.Make<SidebarEddyCurrent>("EddyCurrent", sidebar);
		Wire.Set(eddy, "thresholdSlider", Slider("ThresholdSlider", eddy.transform, 0f, 1f, false));
		// The eddy current panel's field is also named processorFlowVisualizerMagnet and gets the
		// same magnet-style visualizer that the Magnet panel uses.
		Wire.Set(eddy, "processorFlowVisualizerMagnet", FlowMagnet(eddy.transform));

		Wire.Make<SidebarProcessorGeneric>("ProcessorGeneric", sidebar);

		SidebarBrokenEquipment broken = Wire.Make<SidebarBrokenEquipment>("BrokenEquipment", sidebar);
		Wire.Set(broken, "resourceIconPrefab", Wire.Make<SimpleResourceIcon>("ResourceIcon", Wire.Make<RectTransform>("Cost", broken.transform).transform));

		SideBarCentrifuge centrifuge = Wire.Make<SideBarCentrifuge>("Centrifuge", sidebar);
		// The density range is 100 to 20000 and is not limited to whole numbers.
		Wire.Set(centrifuge, "densitySlider", Slider("DensitySlider", centrifuge.transform, 100f, 20000f, false));
		Wire.Set(centrifuge, "flowVisualizer", FlowByTag(centrifuge.transform));

		SidebarDissolver dissolver = Wire.Make<SidebarDissolver>("Dissolver", sidebar);
		Wire.Set(dissolver, "solventUnitSlider", Slider("SolventSlider", dissolver.transform, 1f, 16f, true));
		ProcessorFlowVisualizerByTagDissolver dissolved = Wire.Make<ProcessorFlowVisualizerByTagDissolver>("FlowVisualizer", dissolver.transform);
		// The dissolver's visualizer takes a plain Image template inside a grid layout rather than
		// the RelevantTag rows the other by-tag visualizers use.
		Wire.Set(dissolved, "resourceIconPrefab", Wire.Make<Image>("ResourceIcon", Wire.Make<GridLayoutGroup>("Icons", dissolved.transform).transform));
		Wire.Set(dissolver, "dissolvedFlowVisualizer", dissolved);

		SidebarEvaporator evaporator = Wire.Make<SidebarEvaporator>("Evaporator", sidebar);
		// The evaporator's range is 0 to 500 in whole steps, a quarter of the thermal's top value.
		Wire.Set(evaporator, "temperatureSlider", Slider("TemperatureSlider", evaporator.transform, 0f, 500f, true));
		Wire.Set(evaporator, "processorFlowVisualizerByTag", FlowByTag(evaporator.transform));
	}

	static ScrollRect Scroll(string name, Transform parent)
	{
		return Wire.Make<RectTransform>(name, parent).gameObject.AddComponent<ScrollRect>();
	}

	/// <summary>
	/// Each call builds a separate Slider under the given panel. With wholeNumbers true, Unity's
	/// Slider keeps values at integers.
	/// </summary>
	static Slider Slider(string name, Transform panel, float min, float max, bool wholeNumbers)
	{
		Slider slider = Wire.Make<Slider>(name, panel);
		slider.minValue = min;
		slider.maxValue = max;
		slider.wholeNumbers = wholeNumbers;
		return slider;
	}

	/// <summary>A flow visualizer that files each level resource's tags under the output it takes.</summary>
	static ProcessorFlowVisualizerByTag FlowByTag(Transform panel)
	{
		ProcessorFlowVisualizerByTag flow = Wire.Make<ProcessorFlowVisualizerByTag>("FlowVisualizer", panel);
		// Exactly two output groups are created, Output0 and Output1, in that order in the array.
		Wire.Set(flow, "outputGroups", new[] { Wire.Make<CanvasGroup>("Output0", flow.transform), Wire.Make<CanvasGroup>("Output1", flow.transform) });
		Wire.Set(flow, "relevantTagPrefab", RelevantTag(flow.transform));
		return flow;
	}

	static ProcessorFlowVisualizerMagnet FlowMagnet(Transform panel)
	{
		ProcessorFlowVisualizerMagnet flow = Wire.Make<ProcessorFlowVisualizerMagnet>("FlowVisualizer", panel);
		Wire.Set(flow, "relevantTagPrefab", RelevantTag(flow.transform));
		return flow;
	}

	/// <summary>The row template of one resource with its tag icons.</summary>
	static RelevantTag RelevantTag(Transform flow)
	{
		// The row template sits under a Resources holder in the visualizer, and its own tag icon
		// template is placed inside the row.
		RelevantTag row = Wire.Make<RelevantTag>("RelevantTag", Wire.Make<RectTransform>("Resources", flow).transform);
		Wire.Set(row, "resourceTagPrefab", Wire.Make<TagIcon>("TagIcon", row.transform));
		return row;
	}

	/// <summary>
	/// A ParticleIcon template: layout components, a Border image and a grid holding the hidden
	/// ResourceIconPrefab (an image with a count text).
	/// </summary>
	public static ParticleIcon ParticleIconTemplate(string name, Transform parent)
	{
		// ParticleIcon is added to a RectTransform object so the icon lays out as UI;
		// ContentSizeFitter and HorizontalLayoutGroup sit on that same root.
		ParticleIcon icon = Wire.Make<RectTransform>(name, parent).gameObject.AddComponent<ParticleIcon>();
		icon.gameObject.AddComponent<ContentSizeFitter>();
		icon.gameObject.AddComponent<HorizontalLayoutGroup>();
		Wire.Make<Image>("Border", icon.transform);
		Image resource = Wire.Make<Image>("ResourceIconPrefab", Wire.Make<GridLayoutGroup>("Grid", icon.transform).transform);
		Wire.Make<Text>("Count", resource.transform);
		return icon;
	}
}
