/*
 * Runs the host's intro and setup jobs and checks their logged milestones. The intro stays in shot
 * 02 until the screen is pressed, then loads Intro02. Setup keeps Forward disabled for an empty
 * name or a typed '<', saves a typed name and loads IntroMemo.
 */
using Xunit;

public class IntroSetupTests
{
	[Fact]
	public void IntroWaitsForTheScreenPressAndLoadsIntro02()
	{
		HostRun run = HostRun.Job("intro");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] reached: the ship took off", run.Output);
		Assert.Contains("[host] still in shot 02 before the press: True", run.Output);
		Assert.Contains("[host] error screen blinking after the press: False", run.Output);
		Assert.Contains("[host] construction sign at (0.0, 0.0, 1.0), its whirl path ends at (0.0, 0.0, 1.0)", run.Output);
		Assert.Contains("[SceneManager] LoadScene Intro02 (Single)", run.Output);
		Assert.Contains("[host] reached: Intro02 after the intro", run.Output);
	}

	[Fact]
	public void SetupRefusesAnEmptyOrBracketedNameSavesTheTypedOneAndLoadsIntroMemo()
	{
		HostRun run = HostRun.Job("setup");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] language button: Français (greyed)", run.Output);
		Assert.Contains("[Analytics] CustomEvent LanguageChange language=it", run.Output);
		Assert.Contains("[host] name empty, Forward interactable: False", run.Output);
		Assert.Contains("[host] still on the name page: True", run.Output);
		// Typing '<' leaves the field empty, so the name still counts as empty and Forward stays
		// disabled.
		Assert.Contains("[host] typed '<', name field: \"\", Forward interactable: False", run.Output);
		Assert.Contains("[host] typed 'Ada', name field: \"Ada\", Forward interactable: True", run.Output);
		// The accepted name must reach the save file in the job's data folder.
		Assert.Contains("<playerName>Ada</playerName>", run.File("Save.txt"));
		Assert.Contains("[SceneManager] LoadScene IntroMemo (Single)", run.Output);
		Assert.Contains("[host] reached: IntroMemo after the setup", run.Output);
	}
}
