// The first scene the player opens (stand-in for the scene file): the splash screen.
using UnityEngine;
using UnityEngine.SceneManagement;

static class SplashScene
{
	public static void Build(Scene scene)
	{
		SplashScreen splash = Wire.Make<SplashScreen>("SplashScreen");
		CanvasGroup logo = Wire.Make<CanvasGroup>("Logo", splash.transform);
		Wire.Set(splash, "canvasGroups", new[] { logo });
		Wire.Set(splash, "fadeCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)));
	}
}
