// Job script: surveys and analytics. The pre-game questionnaire screen (its popups, the survey
// address opened in the browser, beforeSurveySeen saved, back to Internal_Main and the Bridge),
// the after-game and SurveyMonkey addresses built from the save, and the analytics events
// recorded in the session while a level is loaded and solved (by this job when alone).
using System;
using System.IO;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

static class SurveyJob
{
	const string SurveyScene = "ZalbetorBeforeSurveyScreen";

	public static void Run()
	{
		bool solvedBefore = Analytics.RecordedEvents.Any(e => e.name == "LevelFirstSolve");
		// Nothing in the game loads the questionnaire scene (GameStartSequence.LoadZalbetorSurveyIntro
		// has no caller): the host opens it, as a build that shows it does.
		if (Game.Started)
			SceneManager.LoadScene(SurveyScene);
		Game.Start(() =>
		{
			Game.SaveIntroPlayed();
			GameSave.data.AddLevelFlag("Level01", LevelFlags.Unlocked | LevelFlags.Finished);
			GameSave.data.AddLevelFlag("Level02", LevelFlags.Unlocked | LevelFlags.Finished);
			GameSave.data.AddLevelFlag("Level03", LevelFlags.Unlocked);
			GameSave.data.meta.totalPlayTime = 1800f;
		}, SurveyScene);
		Game.Until(() => Game.SceneLoaded(SurveyScene) && UnityEngine.Object.FindObjectOfType<PopupGeneric>() != null, "the questionnaire screen");
		OptionsJob.ClickPopupButton("Continue");
		OptionsJob.ClickPopupButton("Go to questionnaire");
		OptionsJob.ClickPopupButton("Continue to game");
		string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Save.txt"));
		Console.WriteLine("[host] Save.txt beforeSurveySeen: " + save.Contains("<beforeSurveySeen>true</beforeSurveySeen>"));
		Game.Until(() => Game.State == GameStateManager.GameStateType.Bridge, "the Bridge after the questionnaire");

		// Nothing in the game opens these two on this platform (the survey button is never shown
		// and opens its address only in WebGL builds): the host asks for them.
		Console.WriteLine("[host] after-game survey address: " + ZalbetorLinkFormatter.GetAfterSurveyLink());
		Console.WriteLine("[host] SurveyMonkey address: " + SurveyMonkeyFeedback.GetSurveyMonkeyLink());

		if (!solvedBefore)
			SolveLevel01();
		foreach (RecordedAnalyticsEvent recorded in Analytics.RecordedEvents)
			Console.WriteLine("[host] analytics event: " + recorded.name + " " + string.Join(" ", recorded.data.Select(pair => pair.Key + "=" + pair.Value)));
	}

	/// <summary>
	/// A level loaded and solved twice: Level01 from the level list with the test level menu's handy
	/// test solution, run from the dispenser's sidebar; Accept after the first run, Retry after the second.
	/// </summary>
	static void SolveLevel01()
	{
		for (int run = 0; run < 2; run++)
		{
			LevelSelectJob.EnterCargoBay("Level01");
			DebugJob.PressTab();
			HostInput.PressGuiButton("Build handy test scene");
			Player.Frame();
			HostInput.PressGuiButton("Close menu");
			Player.Frame();
			Game.ClickWorld(Game.Find<ContainerDispenser>().transform.position + Vector3.up);
			Game.Click(Game.Find<SidebarContainer>().transform.Find("ButtonRunSolution").GetComponent<Button>());
			SidebarTestResults results = Game.Find<SidebarTestResults>();
			Button next = (Button)Wire.Get(results, run == 0 ? "buttonAccept" : "buttonRetry");
			Game.Until(() => results.isActiveAndEnabled && next.gameObject.activeSelf, "the results of run " + (run + 1), 300f);
			Game.Click(next);
			LevelSelectJob.ConfirmPopups(() => Game.State == GameStateManager.GameStateType.LevelSelect || Game.State == GameStateManager.GameStateType.CargoBayMove, 30f);
		}
	}
}
