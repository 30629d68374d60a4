// The pre-game questionnaire scene (stand-in for the scene file): the event system and the
// ZalbetorBeforeSurveyScreen with its two texts.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class ZalbetorScene
{
	public static void Build(Scene scene)
	{
		Wire.Make<EventSystem>("EventSystem");
		ZalbetorBeforeSurveyScreen screen = Wire.Make<ZalbetorBeforeSurveyScreen>("ZalbetorBeforeSurveyScreen");
		Wire.Set(screen, "text01", new TextAsset("Welcome! Before you play, we would like to ask you a few questions."));
		Wire.Set(screen, "text02", new TextAsset("Please fill in the questionnaire, then continue to the game."));
	}
}
