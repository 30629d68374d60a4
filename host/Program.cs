// The start of the game without Unity: stands in for the Unity player. It registers the scene
// builders and assets, then plays one job, or every job in the game's order from a fresh save.
using System;
using System.IO;
using System.Linq;
using UnityStandIn;

static class Program
{
	static readonly (string name, Action run)[] jobs =
	{
		("start", StartJob.Run),
		("intro", IntroJob.Run),
		("setup", SetupJob.Run),
		("robot-intro", RobotIntroJob.Run),
		("bridge", BridgeJob.Run),
		("level-select", LevelSelectJob.Run),
		("build", BuildJob.Run),
		("run", RunJob.Run),
		("print", PrintJob.Run),
		("repair", RepairJob.Run),
		("inspect", InspectJob.Run),
		("debug", DebugJob.Run),
		("survey", SurveyJob.Run),
		("options", OptionsJob.Run),
	};

	/// <summary>Flags given after the job (such as --intro-played), for the jobs' save preparation.</summary>
	public static readonly System.Collections.Generic.HashSet<string> Options = new System.Collections.Generic.HashSet<string>();

	static int Main(string[] args)
	{
		string data = null;
		string job = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				data = args[++i];
			else if (args[i].StartsWith("--"))
				Options.Add(args[i]);
			else
				job = args[i];
		}
		if (data == null)
			data = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
		Player.SetPersistentDataPath(data);
		Console.WriteLine("[host] persistent data: " + data);
		Assets.Register();
		Scenes.Register();

		var toRun = job == null ? jobs : jobs.Where(j => j.name == job).ToArray();
		if (toRun.Length == 0)
		{
			Console.WriteLine("[host] unknown job: " + job + ". Jobs: " + string.Join(", ", jobs.Select(j => j.name)));
			return 2;
		}
		foreach (var entry in toRun)
		{
			Console.WriteLine("[host] job: " + entry.name);
			try
			{
				entry.run();
			}
			catch (Exception e)
			{
				Console.WriteLine("[host] job " + entry.name + " failed: " + e);
				Player.Quit();
				return 1;
			}
		}
		Player.Quit();
		return 0;
	}
}
