/*
 * Runs before the first scene loads: sets up dependency injection, then the scene loader, then
 * registers the quit handler, which creates the persistent event helper object.
 */
using UnityEngine;

public class GameLoadInitialization
{
	// Method is called after the game has finished loading.
	[RuntimeInitializeOnLoadMethod (RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void OnBeforeSceneLoadRuntimeMethod()
	{
		Debug.Log ("INITIALIZATION ON GAME START: BEGIN ==================================================");
		DependencyInjection.Initialize ();
		SceneLoader.Initialize ();
		UnityEventsUtil.BindOnApplicationQuit (GameQuitHandler.OnApplicationQuit);
		Debug.Log ("INITIALIZATION ON GAME START: END ====================================================");
	}
}
