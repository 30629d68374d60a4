// Scene builder (stand-in for the scene file).
using UnityEngine.SceneManagement;

static class IntroMemoScene
{
	public static void Build(Scene scene)
	{
	}
}
