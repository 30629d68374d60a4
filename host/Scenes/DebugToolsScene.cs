// The developers' test scene (stand-in for the scene file, opened beside the game as a developer
// does): the tween demo, the compact level string reader and the screenshot taker.
using UnityEngine;
using UnityEngine.SceneManagement;

static class DebugToolsScene
{
	public const string Name = "DebugTools";

	/// <summary>The test level string TestConversion reads: two particles.</summary>
	const string CompactLevel = "// test container\n3 iron solid\n2 copper solid\n\n5 water liquid\n";

	public static void Build(Scene scene)
	{
		Wire.Make<TestTweens>("TweenDemo");
		Wire.Make<TestConversion>("TestConversion").testValue = new TextAsset(CompactLevel);
		Wire.Make<TakeMassiveScreenshot>("ScreenshotTaker");
	}
}
