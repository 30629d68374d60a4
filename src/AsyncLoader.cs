using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the loading screen in three stages across frames: start the load, follow its progress,
/// then activate the scene.
/// </summary>
public class AsyncLoader : MonoBehaviour
{
	public List<SceneLoadAnimator> animators = new List<SceneLoadAnimator>();

	AsyncOperation loadOperation;

    private bool cursorState = true;
	private float loadingProgress;
	private int loadingStage;

	void Update ()
	{
		// Stage 0 runs exactly once. loadingStage is raised before the error checks, so a failure
		// does not retry next frame.
		if (loadingStage == 0)
		{
			// Wait for the scene to load - screen is entirely black
			// Once we finish a frame in black, fade in loading screen elements
            ScreenFader.FadeInCamera(0.25f, ScreenFader.DefaultFadeColor);

            loadingStage++;
			Debug.Log("[" + this + "] Entered loading screen.");

			loadingProgress = 0;
			UpdateAnimators(loadingProgress);

			string sceneToLoad = SceneLoader.GetSceneToLoad();

			if (string.IsNullOrEmpty(sceneToLoad))
			{
				Debug.LogError("[" + this + "] Scene to load was null or empty. Loading could not continue.");
				enabled = false;
				return;
			}

            // Stores the cursor's previous visibility so stage 2 can restore it.
            cursorState = Cursor.visible;
            Cursor.visible = false;

            // After fading in the screen, begin the async load of the new scene
            loadOperation = SceneManager.LoadSceneAsync(sceneToLoad);

			if (loadOperation == null)
			{
				Debug.LogError("[" + this + "] Scene did not exist!");
				Cursor.visible = cursorState;
				enabled = false;
				return;
			}

			// Don't execeute until we're explicitly told to do so.
			loadOperation.allowSceneActivation = false;
		}
		else if (loadingStage == 1)
		{
			// Tick the current loading progress.
			if (loadOperation.isDone == false)
			{
				loadingProgress = loadOperation.progress;
				UpdateAnimators(loadingProgress);

				if (loadingProgress >= 0.9f)
				{
					loadingStage++;
					// Shows a full bar, because the 0.9 cap would otherwise leave it at 90%.
					loadingProgress = 1.0f;
					UpdateAnimators(loadingProgress);
				}
			}		
		}
		else if (loadingStage == 2)
		{
            Cursor.visible = cursorState;

            // Moves past stage 2 so the scene is activated only once; later frames do nothing.
            loadingStage++;
			loadOperation.allowSceneActivation = true;
		}
	}

	protected void UpdateAnimators(float progress)
	{
		foreach (var anim in animators)
		{
			anim.UpdateAnimator(progress);
		}
	}
}
