// The bridge section scene (stand-in for the scene file): its switch handler and dependency
// finder, the bridge camera controller, the progression screen and the cutscene manager.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class SectionBridgeScene
{
	public static void Build(Scene scene)
	{
		SectionSwitchHandlerBridge handler = Wire.Make<SectionSwitchHandlerBridge>("SectionSwitchHandler");
		Wire.Set(handler, "cameraRoot", Wire.Go("CameraRoot").transform);

		CameraControllerBridge cameraController = Wire.Make<CameraControllerBridge>("CameraControllerBridge");

		ProgressionUI progression = Wire.Make<ProgressionUI>("ProgressionUI");
		progression.gameObject.AddComponent<GraphicRaycaster>();
		progression.buttonParent = Wire.Go("Buttons", progression.transform).transform;
		progression.prefabFixed = ComponentButton("ButtonFixed", progression.buttonParent);
		progression.prefabBroken = ComponentButton("ButtonBroken", progression.buttonParent);
		progression.prefabRepairable = ComponentButton("ButtonRepairable", progression.buttonParent);
		progression.bridgeCamController = cameraController;
		Wire.Set(handler, "progressionUI", progression);

		BridgeCutsceneManager cutscenes = Wire.Make<BridgeCutsceneManager>("BridgeCutsceneManager");
		Wire.Set(cutscenes, "progressionUI", progression);

		SceneDependencyFinderBridge finder = Wire.Make<SceneDependencyFinderBridge>("SceneDependencyFinderBridge");
		Wire.Set(finder, "bridgeCamController", cameraController);
		Wire.Set(finder, "progressionUI", progression);
		Wire.Set(finder, "bridgeIntroCutscene", cutscenes);
	}

	static ShipComponentButton ComponentButton(string name, Transform parent)
	{
		ShipComponentButton button = Wire.Make<ShipComponentButton>(name, parent);
		Wire.Make<Image>("ComponentIcon", button.transform);
		return button;
	}
}
