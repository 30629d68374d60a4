/*
 * Draws an in-game log console and an FPS readout with IMGUI. Awake subscribes HandleLog to
 * Unity's threaded log event, and HandleLog appends to a shared message list under a lock. When
 * the debug toggle is on, OnGUI draws that list colored by log type, and its Clear button empties
 * the list through ClearConsole.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoleWindow : SyrotiaSingletonRuntime<ConsoleWindow>
{
    public int			maxMessages     = 100;
    public Rect			windowCoordinates = new Rect(0f, 0f, 500f, 200f);

    private Vector2		scrollPosition  = Vector2.zero;

    private List<LogMessage> logMessages = new List<LogMessage>();

    private bool showingWindow = false;
    private bool showingFPS = false;

    private void Awake()
    {
        // The threaded event can fire from any thread, which is why every access to logMessages is
        // locked.
        Application.logMessageReceivedThreaded += HandleLog;
    }

    private void Update()
	{
        // Rebuilt each frame with the same width and height, so the window stays pinned to the
        // top-right corner when the screen size changes.
        windowCoordinates = new Rect(Screen.width - windowCoordinates.width, 0f, windowCoordinates.width, windowCoordinates.height);
		if (InputManager.GetButton(InputActionID.ToggleDebug))
		{
            showingWindow = !showingWindow;
            showingFPS = !showingFPS;
		}
	}

    public void ClearConsole()
    {
        lock (logMessages) logMessages.Clear();
    }

    private void HandleLog(string logString, string stackTrace, LogType logType)
    {
        // Once full, the whole window's worth is dropped at once rather than only the oldest, so
        // the list shrinks to a single message. The lock keeps OnGUI's loop from seeing the list
        // change under it.
        lock (logMessages)
        {
            if (logMessages.Count >= maxMessages) logMessages.RemoveRange(0, maxMessages);
            logMessages.Add(new LogMessage(logString, stackTrace, logType));
        }
        // The scroll view clamps an infinite y offset to its bottom, so the newest message is in
        // view on the next OnGUI.
        scrollPosition = new Vector2(0, float.PositiveInfinity);
    }

    private void OnGUI()
    {
        if (showingFPS) DrawFPS();
        if (!showingWindow) return;

        GUI.Box(windowCoordinates, "");
        GUILayout.BeginArea(windowCoordinates);
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true, GUILayout.Width(windowCoordinates.width), GUILayout.Height(windowCoordinates.height));

        lock (logMessages)
        foreach (LogMessage m in logMessages)
        {
            if (m.logType == LogType.Warning)
                GUI.color = Color.yellow;
            else if (m.logType == LogType.Error || m.logType == LogType.Assert || m.logType == LogType.Exception)
                GUI.color = Color.red;
            else GUI.color = Color.white;
            GUILayout.Label(m.logString);
        }

        GUILayout.EndScrollView();
        GUILayout.EndArea();

        // The button row sits in a 50-unit strip directly below the console window.
        GUILayout.BeginArea(new Rect(windowCoordinates.x, windowCoordinates.y + windowCoordinates.height, windowCoordinates.width, 50f));
        // Reset so the button is not tinted by the last message's color.
        GUI.color = Color.white;
        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Clear", GUILayout.Width(100f)))
        {
            ClearConsole();
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }

    private void DrawFPS()
    {
        GUILayout.BeginArea(new Rect(Screen.width - windowCoordinates.width - 60f, 0f, 60f, 20f));
        // Uses a single frame's delta, so the value jumps from frame to frame; a 0.016 s frame
        // reads 62.
        GUILayout.Label("FPS: " + Mathf.FloorToInt(1f / Time.deltaTime).ToString());
        GUILayout.EndArea();
    }

    private class LogMessage
    {
        public string logString = "";
        public string stackTrace = "";
        public LogType logType = LogType.Log;

        public LogMessage(string _logString, string _stackTrace, LogType _logType)
        {
            logString = _logString;
            stackTrace = _stackTrace;
            logType = _logType;
        }
    }


}
