// The printer section scene (stand-in for the scene file): its switch handler and dependency
// finder, and the Omnifacturer.
using UnityEngine;
using UnityEngine.SceneManagement;

static class SectionPrinterScene
{
	public static void Build(Scene scene)
	{
		SectionSwitchHandlerPrinter handler = Wire.Make<SectionSwitchHandlerPrinter>("SectionSwitchHandler");
		Wire.Set(handler, "cameraRoot", Wire.Go("CameraRoot").transform);

		Omnifacturer omnifacturer = Wire.Make<Omnifacturer>("Omnifacturer");
		Wire.Set(Wire.Make<SceneDependencyFinderPrinter>("SceneDependencyFinderPrinter"), "omnifacturer", omnifacturer);
	}
}
