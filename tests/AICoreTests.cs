/*
 * Runs the AI core jobs through HostRun, which returns the exit code, the captured output and the
 * files written under its data path, then checks output lines and saved XML. The options test runs
 * its job a second time on the first run's data path, so that run starts from what the first one
 * saved. The last test calls AILog directly and subscribes to its static event for the test's
 * length only.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The AI core's jobs: the AI log and debug tools, the surveys and analytics, the options and quitting.</summary>
public class AICoreTests
{
	[Fact]
	public void DebugJobShowsTheLogAndUnlocksEverything()
	{
		HostRun run = HostRun.Job("debug");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] AI log preview shown: True, text: Click the container to see what is inside.", run.Output);
		Assert.Contains("[host] AI log window visible: True", run.Output);
		Assert.Contains("[host] AI log window message: This is the cargo bay. Pick a container to start sorting.", run.Output);
		Assert.Contains("[host] AI log window message: Click the container to see what is inside.", run.Output);
		Assert.Contains("[host] console shows", run.Output);
		Assert.Contains("Unlocking 3 levels. Storing save file.", run.Output);
		string save = run.File("Save.txt");
		foreach (string level in new[] { "Level01", "Level02", "Level03" })
			Assert.Matches("<levelID>" + level + "</levelID>\\s*(<[^>]+>[^<]*</[^>]+>\\s*)*<levelFlags>Unlocked</levelFlags>", save);
		Assert.Contains("<id>Grinder</id>", save);
		// The capture takes the name up to ".png" before the opening parenthesis, and the file is
		// then looked up relative to the run's data path.
		Match screenshot = Regex.Match(run.Output, @"\[host\] screenshot file: (.+\.png) \(");
		Assert.True(screenshot.Success && File.Exists(Path.Combine(run.DataPath, screenshot.Groups[1].Value)));
		Assert.Contains("[host] compact level read: 2 particles: 3 iron solid | 2 copper solid |  | 5 water liquid", run.Output);
	}

	[Fact]
	public void SurveyJobOpensTheAddressesWithTheSaveAndRecordsTheEvents()
	{
		HostRun run = HostRun.Job("survey");
		Assert.Equal(0, run.ExitCode);
		// The user ID is checked only for its form, 32 lowercase hex characters, since its value
		// differs between runs.
		Assert.Matches(@"\[Application\] OpenURL https://forms\.survey\.example/view\.php\?id=1001&userid=[0-9a-f]{32}", run.Output);
		// pltime is matched as 18 followed by two digits, so any value from 1800 to 1899 passes.
		Assert.Matches(@"after-game survey address: https://forms\.survey\.example/view\.php\?id=1002&userid=[0-9a-f]{32}&finlev=2&pltime=18\d\d", run.Output);
		Assert.Contains("&lvl_unlock=3&lvl_finish=2", run.Output);
		Assert.Contains("<beforeSurveySeen>true</beforeSurveySeen>", run.File("Save.txt"));
		Assert.Contains("[host] reached: the Bridge after the questionnaire", run.Output);
		Assert.Contains("[host] analytics event: LevelLoad level=Level01", run.Output);
		Assert.Matches(@"\[host\] analytics event: LevelFirstSolve level=Level01 solveTime=\d+ energy=\d+ runTime=\d+ sol=c", run.Output);
		Assert.Contains("[host] analytics event: FirstSolve_Level01 level=Level01", run.Output);
		Assert.Contains("[host] analytics event: LevelSolutionAdjust level=Level01", run.Output);
	}

	[Fact]
	public void OptionsJobSavesTheConfigDeletesTheSaveAndQuits()
	{
		HostRun run = HostRun.Job("options");
		Assert.Equal(0, run.ExitCode);
		// Both dB values equal 20·log10 of the volume: 0.5 gives -6.0206 and 0.25 gives -12.0412.
		// The pattern is appended to the lines below, so the mixer line must come directly after
		// them.
		const string savedVolumes = @"\[host\] mixer: MusicVolume -6\.0206 dB, EffectsVolume -12\.0412 dB";
		Assert.Matches(@"\[host\] reached: the Bridge\r?\n" + savedVolumes, run.Output);
		Assert.Matches(@"\[host\] options at start: music 0\.5, effects 0\.25, temperatures in Celsius\r?\n" + savedVolumes, run.Output);
		Assert.Contains("[host] quit popups one Exit click opens: 1", run.Output);
		Assert.Contains("[host] mixer: MusicVolume -12.0412 dB, EffectsVolume -6.0206 dB", run.Output);
		Assert.Contains("[host] shown: iron melts at 2800 °F, water boils at 212 °F", run.Output);
		string config = run.File("Config.txt");
		Assert.Contains("<temperatureScale>Fahrenheit</temperatureScale>", config);
		Assert.Contains("<volumeMusic>0.25</volumeMusic>", config);
		Assert.Contains("<volumeEffects>0.5</volumeEffects>", config);
		Assert.Contains("[Analytics] CustomEvent LanguageChange language=it", run.Output);
		Assert.Contains("<introPlayed>false</introPlayed>", run.File("Save.txt"));
		// Deleting the save must leave the Solutions folder empty; the folder itself has to
		// remain, or GetFiles would throw.
		Assert.Empty(Directory.GetFiles(Path.Combine(run.DataPath, "Solutions")));
		Assert.Contains("Play session of", run.Output);
		Assert.Contains("[host] player quit: True", run.Output);

		// Reusing the data path makes this run read the Config.txt written above, so the swapped
		// volumes and Fahrenheit are shown at start.
		HostRun again = HostRun.Job("options", run.DataPath);
		Assert.Contains("[host] options at start: music 0.25, effects 0.5, temperatures in Fahrenheit", again.Output);
	}

	[Fact]
	public void AMissingLogKeyReachesNoListener()
	{
		UnityStandIn.Player.Reset();
		string received = null;
		System.Action<string> listener = message => received = message;
		AILog.onMessageAdded += listener;
		try
		{
			// An unknown key must not raise onMessageAdded with any text: received stays null.
			AILog.AddMessageFromKey("no_such_key");
			Assert.Null(received);
			AILog.AddMessageFromKey("hint_cargobay");
			Assert.Equal("This is the cargo bay. Pick a container to start sorting.", received);
		}
		finally
		{
			// The event is static, so the listener is removed even when an assertion fails,
			// keeping it from catching messages in later tests.
			AILog.onMessageAdded -= listener;
		}
	}
}
