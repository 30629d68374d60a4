// The loading screen scene (stand-in for the scene file): the AsyncLoader that loads the scene
// SceneLoader asked for.
using UnityEngine.SceneManagement;

static class LoadingScreenScene
{
	public static void Build(Scene scene)
	{
		Wire.Make<AsyncLoader>("AsyncLoader");
	}
}
