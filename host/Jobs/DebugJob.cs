// Job script: the AI log and the debug tools. With a level loaded, the console and test level menu
// toggled with Tab (unlock levels and machines, build the handy test solution); in the AI core,
// two AI log messages and the log window opened and closed with the AI button; then the
// developers' test scene opened beside the game: the compact level string, a screenshot and the
// tween demo.
using System;
using System.IO;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

static class DebugJob
{
	public static void Run()
	{
		Game.Start(Game.SaveIntroPlayed);
		if (Game.State != GameStateManager.GameStateType.CargoBayMove)
			LevelSelectJob.EnterCargoBay("Level01");
		PressTab();
		Player.Frame();
		Console.WriteLine("[host] console shows " + HostInput.LabelsDrawn.Count + " labels: " + HostInput.LabelsDrawn.First() + " ... " + HostInput.LabelsDrawn.Last());
		foreach (string button in new[] { "Unlock all levels", "Unlock all Processors", "Build handy test scene" })
		{
			Console.WriteLine("[host] debug menu: " + button);
			HostInput.PressGuiButton(button);
			Player.Frame();
		}
		Console.WriteLine("[host] unlocked levels: " + string.Join(", ", GameSave.data.savedLevels.Where(l => l.HasFlag(LevelFlags.Unlocked)).Select(l => l.levelID)));
		Console.WriteLine("[host] unlocked machines: " + string.Join(", ", GameSave.data.builtProcessors.Select(p => p.id)));
		foreach (SolutionItem item in SolutionBuilder.GetSolutionRoot().GetComponentsInChildren<SolutionItem>())
			Console.WriteLine("[host] in " + SolutionRunner.GetCurrentLevel().name + ": " + item.name + (item.IsPartOfHint ? " (hint)" : "") + " on tile " + item.GetBlueprint().x + "," + item.GetBlueprint().y);
		PressTab();
		Player.Frame();
		Console.WriteLine("[host] console labels after Tab: " + HostInput.LabelsDrawn.Count);

		OptionsJob.GoToAICore();
		InGameUI ui = Game.Find<InGameUI>();

		AILog.AddMessageFromKey("hint_cargobay");
		Game.Wait(1f);
		AILog.AddMessageFromKey("hint_clickcontainer");
		Game.Wait(1f);
		AILogWindow window = Game.Find<AILogWindow>();
		RectTransform preview = ui.aiButton.GetComponent<TopBarAILogButton>().previewWindow;
		Console.WriteLine("[host] AI log preview shown: " + preview.gameObject.activeSelf + ", text: " + preview.GetComponentInChildren<Text>(true).text);
		Game.Click(ui.aiButton);
		Console.WriteLine("[host] AI log window visible: " + window.GetWindowVisible());
		foreach (Text line in window.transform.Find("List").GetComponentsInChildren<Text>())
			Console.WriteLine("[host] AI log window message: " + line.text);
		Game.Click(((Button)Wire.Get(window, "closeButton")));
		Console.WriteLine("[host] AI log window visible: " + window.GetWindowVisible());

		SceneManager.LoadScene(DebugToolsScene.Name, LoadSceneMode.Additive);
		Player.Frame();
		TestConversion conversion = Game.Find<TestConversion>();
		Console.WriteLine("[host] compact level read: " + conversion.contents.particles.Count + " particles: " + ContainerContents.ToCompactString(conversion.contents).Replace(Environment.NewLine, " | "));

		// The screenshot's relative name lands in the player's working folder: here the data folder.
		string workingFolder = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(Application.persistentDataPath);
		Game.Find<TakeMassiveScreenshot>().screenshot = true;
		Player.Frame();
		Directory.SetCurrentDirectory(workingFolder);
		foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*.png"))
			Console.WriteLine("[host] screenshot file: " + Path.GetFileName(file) + " (" + new FileInfo(file).Length + " bytes)");

		Transform tween = Game.Find<TestTweens>().transform;
		// A look 0.15 s into each of the demo's 26 tweens (each adds its tweener to the object).
		for (int step = 1; step <= 26; step++)
		{
			Player.RunUntil(() => tween.GetComponents<iTweener>().Length >= step, 5f);
			Game.Wait(0.15f);
			Console.WriteLine("[host] tween demo " + step + " " + tween.GetComponents<iTweener>().Last().type + ": position " + tween.localPosition + ", rotation " + tween.localEulerAngles + ", scale " + tween.localScale);
		}
		SceneManager.UnloadSceneAsync(DebugToolsScene.Name);
		Player.Frame();
	}

	public static void PressTab()
	{
		HostInput.PressKey(KeyCode.Tab);
		Player.Frame();
		HostInput.ReleaseKey(KeyCode.Tab);
	}
}
