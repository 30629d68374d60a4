// Host helpers for the job scripts: start the player once, run frames until the game reaches a
// point, and act as the player does (buttons, mouse clicks on the screen or in the world).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

static class Game
{
	public static bool Started { get; private set; }

	/// <summary>
	/// Starts the player, once: on the first scene, or on the given scene as when a scene is opened
	/// on its own; writeSave prepares the save a job run alone needs.
	/// </summary>
	public static void Start(Action writeSave = null, string firstScene = null)
	{
		if (Started)
			return;
		if (writeSave != null)
		{
			writeSave();
			ALTALIA.Save.GameSave.Save();
		}
		Started = true;
		Player.Start(firstScene);
	}

	/// <summary>What the save holds once the intro and the bridge's first cutscene were played.</summary>
	public static void SaveIntroPlayed()
	{
		ALTALIA.Save.GameSave.data.gameProgressData.introPlayed = true;
		ALTALIA.Save.GameSave.data.gameProgressData.bridgeCutsceneProgress = 1;
	}

	public static void Until(Func<bool> condition, string what, float seconds = 120f)
	{
		if (!Player.RunUntil(condition, seconds))
			throw new Exception("[host] gave up waiting for: " + what);
		Console.WriteLine("[host] reached: " + what);
	}

	public static void Wait(float seconds)
	{
		Player.Seconds(seconds);
	}

	public static bool SceneLoaded(string name)
	{
		return SceneManager.GetSceneByName(name).isLoaded;
	}

	/// <summary>A loaded object of the type, active or not.</summary>
	public static T Find<T>() where T : UnityEngine.Object
	{
		return Resources.FindObjectsOfTypeAll<T>().FirstOrDefault(o => !(o is Component) || ((Component)(object)o).gameObject.scene.isLoaded);
	}

	public static GameStateManager.GameStateType State
	{
		get
		{
			GameStateManager manager = UnityEngine.Object.FindObjectOfType<GameStateManager>();
			return manager == null ? GameStateManager.GameStateType.None : manager.GetCurrentStateType();
		}
	}

	/// <summary>Clicks a UI button as the player does, then lets a frame pass.</summary>
	public static void Click(Button button)
	{
		Console.WriteLine("[host] click button: " + button.name);
		button.OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });
		Player.Frame();
	}

	/// <summary>Moves the mouse to the screen point, presses and releases the left button.</summary>
	public static void ClickScreen(Vector2 position)
	{
		HostInput.SetMousePosition(position);
		Player.Frame();
		HostInput.PressMouseButton(0);
		Player.Frame();
		HostInput.ReleaseMouseButton(0);
		Player.Frame();
	}

	/// <summary>Clicks where the world point shows on the main camera.</summary>
	public static void ClickWorld(Vector3 position)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(position);
		Console.WriteLine("[host] click at " + position + " (screen " + screen + ")");
		ClickScreen(screen);
	}
}
