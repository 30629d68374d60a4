// Scene builder (stand-in for the scene file).
using UnityEngine.SceneManagement;

static class Intro02Scene
{
	public static void Build(Scene scene)
	{
	}
}
