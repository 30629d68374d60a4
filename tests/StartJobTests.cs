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
