// The loading screen scene (stand-in for the scene file): AsyncLoader with a progress animator.
using UnityEngine.SceneManagement;

static class LoadingScreenScene
{
	public static void Build(Scene scene)
	{
		AsyncLoader loader = Wire.Make<AsyncLoader>("AsyncLoader");
		loader.animators.Add(Wire.Make<SceneLoadAnimator>("ProgressBar", loader.transform));
	}
}
