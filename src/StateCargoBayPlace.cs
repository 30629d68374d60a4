/*
 * Used while an object is being placed. On enter, the level, section and AI buttons become
 * non-interactable and the exit button is hidden. Each frame, the camera rail scrolls when the
 * mouse is within 40 pixels of a screen edge. On exit, the exit button is shown again and the
 * solution is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateCargoBayPlace : GameStateManager.GameState {

	CameraRailMover cameraRailMover;
	Button levelButton;
	Button sectionButton;
	Button aiButton;
	Button exitButton;

	// This is set in code.
	Vector2 screenScrollAreas = new Vector2(40, 40);
	/// <summary>
	/// Scroll speed in view units per second for each axis, applied through ScrollView.
	/// </summary>
	Vector2 screenScrollUnitPerSec = new Vector2(0.2f, 0.2f);

	[SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
	public StateCargoBayPlace(GameStateManager stateManager, CameraRailMover cameraRailMover, InGameUI inGameUI) : base(stateManager)
	{
		this.cameraRailMover = cameraRailMover;
		// Turned off at construction, like in StateCargoBayMove.
		cameraRailMover.enabled = false;
		levelButton = inGameUI.levelSelectButton;
		sectionButton = inGameUI.sectionButton;
		aiButton = inGameUI.aiButton;
		exitButton = inGameUI.exitButton;
	}

	public override void OnStateEnter()
	{
		levelButton.interactable = false;
		sectionButton.interactable = false;
		aiButton.interactable = false;
		exitButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// The scroll amount is per second, scaled by deltaTime, so the scroll speed does not depend on
	/// frame rate.
	/// </summary>
	public override void OnStateUpdate()
	{
		// Input.mousePosition is in pixels with the origin at the bottom left, so a small y means
		// the bottom edge. Left wins over right, but the axes are checked separately, so corners
		// scroll diagonally. At 60 fps, deltaTime is about 0.0167, so each frame scrolls by 0.2 ×
		// 0.0167 ≈ 0.0033.
		if (Input.mousePosition.x < screenScrollAreas.x)
		{
			cameraRailMover.ScrollView(-screenScrollUnitPerSec.x * Time.deltaTime, 0);
		}
		else if (Screen.width - Input.mousePosition.x < screenScrollAreas.x)
		{
			cameraRailMover.ScrollView(screenScrollUnitPerSec.x * Time.deltaTime, 0);
		}
		if (Input.mousePosition.y < screenScrollAreas.y)
		{
			cameraRailMover.ScrollView(0, -screenScrollUnitPerSec.y * Time.deltaTime);
		}
		else if (Screen.height - Input.mousePosition.y < screenScrollAreas.y)
		{
			cameraRailMover.ScrollView(0, screenScrollUnitPerSec.y * Time.deltaTime);
		}
	}

	public override void OnStateExit()
	{
		exitButton.gameObject.SetActive(true);
		SolutionBuilder.SaveCurrentSolution();
	}
}
