// Job script: start the game. From a fresh save the start sequence asks for the intro; with the
// intro played it preloads and links the ship sections and enters the Bridge.
using System;
using ALTALIA.Save;

static class StartJob
{
	public static void Run()
	{
		Game.Start(() =>
		{
			if (Program.Options.Contains("--intro-played"))
			{
				Game.SaveIntroPlayed();
			}
		});
		Game.Until(() => Game.SceneLoaded("Internal_Main"), "Internal_Main after the splash screen");
		if (!GameSave.data.gameProgressData.introPlayed)
		{
			Game.Until(() => Game.SceneLoaded("Intro01_Full"), "Intro01_Full on a new save");
			return;
		}
		Game.Until(() => Game.State == GameStateManager.GameStateType.Bridge, "the Bridge state");
		foreach (var pair in ShipSectionManager.sectionSwitchHandlers)
			Console.WriteLine("[host] section linked: " + pair.Key.name + " -> " + pair.Value.GetType().Name);
		Console.WriteLine("[host] current section: " + ShipSectionManager.CurrentShipSection.name);
	}
}
