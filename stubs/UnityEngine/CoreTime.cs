// Stand-in for UnityEngine.Time, Debug and Application (Unity's API, plain .NET implementation):
// time from the player's fixed frame step, log lines on the console.
using System;
using System.IO;
using UnityStandIn;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This advances by the fixed frame step, the same as unscaledTime, unlike Unity, where it
		/// follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = Mathf.Max(0f, value); }
		}

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * scale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += step;
			realtimeSinceStartup += step;
		}

		internal static void ResetTime()
		{
			scale = 1f;
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
		}
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		static void Write(LogType type, string message, string stackTrace = "")
		{
			string prefix = type == LogType.Log ? "" : type + ": ";
			Console.WriteLine(prefix + message);
			Application.RaiseLog(message, stackTrace, type);
		}

		public static void Log(object message) { Write(LogType.Log, message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The context is ignored here; in Unity it marks the object in the Editor when the log
		/// line is selected.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, message == null ? "Null" : message.ToString(), Environment.StackTrace); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception)
		{
			string stackTrace = exception.StackTrace ?? "";
			string[] frames = stackTrace.Split('\n');
			string top = string.Join("\n", frames, 0, Math.Min(3, frames.Length));
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + (top.Length > 0 ? "\n" + top : ""), stackTrace);
		}
		/// <summary>
		/// Nothing is drawn in this stub, unlike Unity, where the line shows in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public static class Application
	{
		internal static string persistentDataPathValue = Path.Combine(Path.GetTempPath(), "standin-persistent");

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;

		public static string persistentDataPath { get { return persistentDataPathValue; } }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string version { get; set; } = "1.0";

		internal static void RaiseLog(string message, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
				logMessageReceived(message, stackTrace, type);
			if (logMessageReceivedThreaded != null)
				logMessageReceivedThreaded(message, stackTrace, type);
		}

		/// <summary>
		/// Only a console line is written; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			if (quitting != null)
				quitting();
			Player.RequestQuit();
		}

		public static void Quit(int exitCode)
		{
			// The exit code is ignored here, unlike Unity, where a standalone player exits with
			// it.
			Quit();
		}
	}
}
