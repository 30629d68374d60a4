// The main scene (stand-in for the scene file): the start sequence, the game state manager and
// its dependency finder, the start-screen camera, and the camera and UI prefabs it swaps in.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class InternalMainScene
{
	public static void Build(Scene scene)
	{
		Wire.Make<EventSystem>("EventSystem");

		GameStateManager stateManager = Wire.Make<GameStateManager>("GameStateManager");
		Wire.Set(Wire.Make<SceneDependencyFinderMain>("SceneDependencyFinderMain"), "stateManager", stateManager);

		Camera startCamera = Wire.Make<Camera>("StartScreenCamera");
		startCamera.tag = "MainCamera";

		GameStartSequence start = Wire.Make<GameStartSequence>("GameStartSequence");
		Wire.Set(start, "gameStateManager", stateManager);
		Wire.Set(start, "progressCounter", Wire.Make<Text>("ProgressCounter", start.transform));
		Wire.Set(start, "objectsDestroyedAfterInit", new[] { Wire.Go("LoadingCanvas") });
		Wire.Set(start, "cameraPrefab", CameraPrefab.Get());
		Wire.Set(start, "uiPrefab", UiPrefab.Get());
		Wire.Set(start, "startScreenCamera", startCamera.gameObject);
	}
}
