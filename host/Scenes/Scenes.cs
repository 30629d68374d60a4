// Registers one builder per scene the game loads (the stand-in for the scene files); the first is
// the scene the player opens with.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;

static class Scenes
{
	/// <summary>Registers the builder; what it leaves empty gets the scene's blank art.</summary>
	static void Add(string name, Action<Scene> build)
	{
		Player.RegisterScene(name, scene =>
		{
			build(scene);
			foreach (GameObject root in scene.GetRootGameObjects())
				Wire.BlankAll(root);
		});
	}

	public static void Register()
	{
		Add("Splash", SplashScene.Build);
		Add("Internal_Main", InternalMainScene.Build);
		Add("LoadingScreen", LoadingScreenScene.Build);
		Add("Intro01_Full", Intro01FullScene.Build);
		Add("Intro02", Intro02Scene.Build);
		Add("IntroMemo", IntroMemoScene.Build);
		Add("ZalbetorBeforeSurveyScreen", ZalbetorScene.Build);
		Add(DebugToolsScene.Name, DebugToolsScene.Build);
		Add(SectionScenes.Bridge, SectionBridgeScene.Build);
		Add(SectionScenes.Cargo, SectionCargoScene.Build);
		Add(SectionScenes.Printer, SectionPrinterScene.Build);
		Add(SectionScenes.AICore, SectionAICoreScene.Build);
	}
}
