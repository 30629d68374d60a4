// The cargo bay section scene (stand-in for the scene file): its switch handler and dependency
// finder, the camera rail, selection, particle creator, container dispenser and visualizer.
using UnityEngine;
using UnityEngine.SceneManagement;

static class SectionCargoScene
{
	public static void Build(Scene scene)
	{
		SectionSwitchHandlerCargo handler = Wire.Make<SectionSwitchHandlerCargo>("SectionSwitchHandler");
		Transform cameraRoot = Wire.Go("CameraRoot").transform;
		Wire.Set(handler, "cameraRoot", cameraRoot);

		CameraRailMover rail = Wire.Make<CameraRailMover>("CameraRail");
		Wire.Go("NearPoint", rail.transform);
		Wire.Go("FarPoint", rail.transform);
		Wire.Set(rail, "cameraRoot", cameraRoot);

		SelectionManager selection = Wire.Make<SelectionManager>("SelectionManager");
		ParticleCreator particles = Wire.Make<ParticleCreator>("ParticleCreator");
		ContainerDispenser dispenser = Wire.Make<ContainerDispenser>("ContainerDispenser");
		ContainerVisualizer visualizer = Wire.Make<ContainerVisualizer>("ContainerVisualizer");

		SceneDependencyFinderCargo finder = Wire.Make<SceneDependencyFinderCargo>("SceneDependencyFinderCargo");
		Wire.Set(finder, "particleCreator", particles);
		Wire.Set(finder, "cameraRailMover", rail);
		Wire.Set(finder, "selectionManager", selection);
		Wire.Set(finder, "containerVisualizer", visualizer);
		Wire.Set(finder, "containerDispenser", dispenser);
	}
}
