// Scene builder (stand-in for the scene file).
using UnityEngine.SceneManagement;

static class Intro01FullScene
{
	public static void Build(Scene scene)
	{
	}
}
