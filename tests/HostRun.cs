/*
 * Runs the host assembly through the dotnet CLI for one job and keeps its combined output and exit
 * code. Tests can then read the files the job wrote into its data folder.
 */
using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the host for one job in a child process with its own save folder, as a player session.</summary>
class HostRun
{
	public string Output;
	public int ExitCode;
	public string DataPath;

	public static HostRun Job(string job, string dataPath = null)
	{
		// Without a given folder, each run gets a new temp folder named by a fresh GUID, so runs
		// never share save files.
		HostRun run = new HostRun { DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N")) };
		string hostDll = Path.Combine(AppContext.BaseDirectory, "host.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		start.ArgumentList.Add(hostDll);
		// Job words are split on single spaces, so "start --intro-played" becomes two arguments.
		foreach (string word in job.Split(' '))
			start.ArgumentList.Add(word);
		start.ArgumentList.Add("--data");
		start.ArgumentList.Add(run.DataPath);
		using (Process process = Process.Start(start))
		{
			// Stderr is read asynchronously while stdout is read to the end, so neither pipe fills
			// up and blocks the child. The stderr text is appended after stdout.
			var error = process.StandardError.ReadToEndAsync();
			run.Output = process.StandardOutput.ReadToEnd() + error.Result;
			process.WaitForExit();
			run.ExitCode = process.ExitCode;
		}
		return run;
	}

	public string File(string relativePath)
	{
		string path = Path.Combine(DataPath, relativePath);
		// Yields null for a file the job did not write.
		return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
	}
}
