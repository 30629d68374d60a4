/*
 * Runs the robot-intro job and checks each step. A click beside the robot selects nothing, and a
 * click on it opens its menu. The repair state is entered, the panel is repaired, and
 * Internal_Main loads with the Bridge reachable. The save marks the intro as played and stores 10
 * iron and 10 plastic.
 */
using System.Text.RegularExpressions;
using Xunit;

public class RobotIntroTests
{
	[Fact]
	public void RobotRepairsThePanelAndTheGameContinuesInTheMainScene()
	{
		HostRun run = HostRun.Job("robot-intro");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] after a click beside the robot: selected nothing, menu open False", run.Output);
		Assert.Contains("[host] after a click on the robot: selected FloatRoot, menu open True", run.Output);
		Assert.Contains("GameManager: Transitioning to state: MemoSelectRepair", run.Output);
		Assert.Contains("[host] reached: the power panel repaired", run.Output);
		Assert.Contains("[host] popup: SHIP SECTIONS: Good work, Ada!", run.Output);
		Assert.Contains("[SceneManager] LoadScene Internal_Main (Single)", run.Output);
		Assert.Contains("[host] reached: Internal_Main after the intro", run.Output);
		Assert.Contains("[host] section map shows 1 section button(s), Bridge accessible: True", run.Output);
		// All whitespace is stripped, so the saved XML can be matched as one string whatever its
		// indentation.
		string save = Regex.Replace(run.File("Save.txt"), @"\s", "");
		Assert.Contains("<introPlayed>true</introPlayed>", save);
		Assert.Contains("<storedResources><ResourceInventoryEntry><amount>10</amount><id>resource_iron</id></ResourceInventoryEntry><ResourceInventoryEntry><amount>10</amount><id>resource_plastic</id></ResourceInventoryEntry></storedResources>", save);
	}
}
