// The AI core section scene (stand-in for the scene file): its switch handler.
using UnityEngine;
using UnityEngine.SceneManagement;

static class SectionAICoreScene
{
	public static void Build(Scene scene)
	{
		SectionSwitchHandlerAICore handler = Wire.Make<SectionSwitchHandlerAICore>("SectionSwitchHandler");
		Wire.Set(handler, "cameraRoot", Wire.Go("CameraRoot").transform);
	}
}
