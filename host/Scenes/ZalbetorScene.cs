// Scene builder (stand-in for the scene file).
using UnityEngine.SceneManagement;

static class ZalbetorScene
{
	public static void Build(Scene scene)
	{
	}
}
