/*
 * Runs the host's start job twice. On a fresh save it shows the intro and saves introPlayed as
 * false. With --intro-played it links each ship section to its switch handler and enters the
 * Bridge. SceneLoaderTests drives SceneLoader in process through a loading screen to a target
 * scene and back, and checks that a second load is refused while one is running.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartJobTests
{
	[Fact]
	public void FreshSaveAsksForTheIntro()
	{
		HostRun run = HostRun.Job("start");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("Showing intro scene.", run.Output);
		Assert.Contains("[host] reached: Intro01_Full on a new save", run.Output);
		Assert.Contains("<introPlayed>false</introPlayed>", run.File("Save.txt"));
	}

	[Fact]
	public void PlayedIntroLinksTheSectionsAndEntersTheBridge()
	{
		HostRun run = HostRun.Job("start --intro-played");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("GameManager: Transitioning to state: Bridge", run.Output);
		foreach (string section in new[] { "Bridge", "Cargo", "Printer", "AICore" })
			Assert.Contains("[host] section linked: Section_" + section + " -> SectionSwitchHandler" + section, run.Output);
		Assert.Contains("[host] current section: Section_Bridge", run.Output);
	}
}

public class SceneLoaderTests
{
	[Fact]
	public void LoadingScreenLoadsTheTargetAndRefusesASecondLoad()
	{
		UnityStandIn.Player.Reset();
		// Origin and Target are built empty; only LoadingScreen is built by
		// LoadingScreenScene.Build.
		UnityStandIn.Player.RegisterScene("Origin", scene => { });
		UnityStandIn.Player.RegisterScene("LoadingScreen", LoadingScreenScene.Build);
		UnityStandIn.Player.RegisterScene("Target", scene => { });
		UnityStandIn.Player.Start("Origin");
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		UnityEngine.Application.logMessageReceived += (message, stack, type) => log.Add(message);

		SceneLoader.LoadScene("Target");
		// This second call comes while the first load is still running, so it is refused with a
		// log line.
		SceneLoader.LoadScene("Target");
		Assert.Contains("[SceneLoader] Already loading a scene.", log);

		Assert.True(UnityStandIn.Player.RunUntil(() => !SceneLoader.IsLoading, 10f));
		Assert.True(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Target").isLoaded);
		// The loading screen must be gone once the target is in.
		Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("LoadingScreen").isLoaded);
		Assert.Contains("[SceneManager] LoadScene LoadingScreen (Single)", log);
		Assert.Contains(log, line => line.StartsWith("================================= SCENE LOAD END") && line.EndsWith(": Target ======================================"));

		// Origin is the scene that was active before the first load, so it is the one this returns
		// to.
		SceneLoader.LoadPreviousScene();
		Assert.True(UnityStandIn.Player.RunUntil(() => !SceneLoader.IsLoading, 10f));
		Assert.True(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Origin").isLoaded);
	}
}
