using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Holds the load request. When the load ends only previousScene is kept, for LoadPreviousScene.
/// </summary>
public class SceneLoadParameters
{
	public string messageWhileLoading;
	public string sceneToLoad;
	public string previousScene;
}

public class SceneLoader
{
	/// <summary>
	/// True from StartLoading until a non-loading-screen scene finishes loading in Single mode.
	/// While it is set, LoadScene refuses new requests.
	/// </summary>
	public static bool IsLoading
	{
		get
		{
			return isLoading;
		}
	}

	public const string sceneMainMenu = "MainMenu";
	public const string sceneLoadingScreen = "LoadingScreen";

	// Place your scene names here and add them to file as a const string.
	private static bool isLoading;
	private static SceneLoadParameters loadParameters;
	private static float loadStartTime;
	private static Color customEnterLoadColor;
	private static bool useCustomLoadColor;

	public static void Initialize()
	{
		// Nothing else needed to set - but just in case we wanted to add anything here...
	}

	/// <summary>
	/// Subscribes to sceneLoaded once for the life of the game. The static constructor runs on
	/// first use of SceneLoader, which Initialize can trigger early.
	/// </summary>
	static SceneLoader()
	{
		// Called automatically when the game starts in the first setup scene
		isLoading = false;
		loadStartTime = 0.0f;
		customEnterLoadColor = ScreenFader.DefaultFadeColor;
		useCustomLoadColor = false;

		SceneManager.sceneLoaded += OnLoadFinished;

		Debug.Log ("Initializing SceneLoader.");
	}

	/// <summary>
	/// Set a custom color to fade to when entering the scene load. This will stay until the scene load
	/// is finished. To return it to default, call ClearCustomEnterLoadColor.
	/// </summary>
	public static void SetCustomEnterLoadColor(Color customLoadColor)
	{
		customEnterLoadColor = customLoadColor;
		useCustomLoadColor = true;
	}

	public static void ClearCustomEnterLoadColor()
	{
		customEnterLoadColor = ScreenFader.DefaultFadeColor;
		useCustomLoadColor = false;
	}

	/// <summary>
	/// The immediate flag skips the fade and delay and jumps straight to the loading screen.
	/// </summary>
	public static void LoadScene(string sceneToLoadName, bool immediateLoad = false, float delayBeforeFade = 0.0f)
	{
		if (IsLoading) {
			Debug.LogError ("[SceneLoader] Already loading a scene.");
			return;
		}
        
		if (string.IsNullOrEmpty(sceneToLoadName)) {
			Debug.LogError("[SceneLoader] Scene name is null or empty!");
			return;
		}

		loadParameters = new SceneLoadParameters();
		loadParameters.previousScene = SceneManager.GetActiveScene().name;
		loadParameters.sceneToLoad = sceneToLoadName;

		StartLoading (immediateLoad, delayBeforeFade);
	}

	/// <summary>
	/// Loads the scene that was left by the last load. Before any load it logs an error, and during
	/// a load LoadScene refuses.
	/// </summary>
	public static void LoadPreviousScene(bool immediateLoad = false, float delayBeforeFade = 0.0f)
	{
		if (loadParameters == null || string.IsNullOrEmpty(loadParameters.previousScene))
		{
			Debug.LogError("[SceneLoader] A previous scene does not exist.");
			return;
		}

		LoadScene(loadParameters.previousScene, immediateLoad, delayBeforeFade);
	}

	private static void StartLoading(bool immediate, float delayBeforeFade = 0.0f)
	{
		if (string.IsNullOrEmpty (loadParameters.sceneToLoad)) {
			Debug.LogError ("[SceneLoader] Trying to load a scene name that is empty or null.");
			return;
		}

		isLoading = true;
		Debug.Log ("================================= SCENE LOAD START: " + loadParameters.sceneToLoad + " ======================================");

		loadStartTime = Time.unscaledTime;

		if (immediate) {
			SceneManager.LoadScene (sceneLoadingScreen, LoadSceneMode.Single);
		} else {
			// First fade to black before loading the new scene. When the loading scene has finished loading (and it should be instant)
			// Start the async loading of the new scene.
			var unityEventHelper = UnityEventsUtil.GetUnityEventHelper();
			unityEventHelper.StartCoroutine(LoadRoutine(delayBeforeFade));
		}
	}

	private static void OnLoadFinished(Scene scene, LoadSceneMode loadSceneMode)
	{
		// Additive loads and the loading screen itself do not end the load. Only the target scene
		// arriving in Single mode does.
		if (loadSceneMode != LoadSceneMode.Single || scene.name == sceneLoadingScreen) {
			return; // Wait for the loading screen to appear.
		}

		EndLoading ();
	}

	private static void EndLoading()
	{
		isLoading = false;

		var elapsedTime = Time.unscaledTime - loadStartTime;
		string sceneToLoadName = loadParameters != null ? loadParameters.sceneToLoad : string.Empty;

		Debug.Log ("================================= SCENE LOAD END (" + elapsedTime + "s) : " + sceneToLoadName + " ======================================");

		loadParameters = new SceneLoadParameters { previousScene = loadParameters != null ? loadParameters.previousScene : null };

		// Fade from black when coming into a new scene
		Color enterLoadColor = useCustomLoadColor ? customEnterLoadColor : ScreenFader.DefaultFadeColor;
		ScreenFader.FadeInCamera(ScreenFader.defaultFadeTime, enterLoadColor);
	}

	static IEnumerator LoadRoutine(float delayBeforeFade)
	{
		// Resets the time scale because WaitForSeconds uses scaled time and would stall if the
		// game were paused at 0.
		Time.timeScale = 1;

		if (delayBeforeFade > 0.0f)
		{
			yield return new WaitForSeconds(delayBeforeFade);
		}

		ScreenFader.FadeOutCamera(ScreenFader.defaultFadeTime, useCustomLoadColor ? customEnterLoadColor : ScreenFader.DefaultFadeColor);
		// Waits 0.1 s longer than the fade so the screen is fully covered before the scene swap.
		yield return new WaitForSeconds (ScreenFader.defaultFadeTime + 0.1f);

		// Load our blank scene that tells us when to fade in... also shows progress bar :)
		SceneManager.LoadScene (sceneLoadingScreen, LoadSceneMode.Single);
    }

	/// <summary>
	/// Returns the scene you want to load. Used by the loading screen.
	/// </summary>
	public static string GetSceneToLoad()
	{
		if (loadParameters == null)
			return string.Empty;

		return loadParameters.sceneToLoad;
	}
}
