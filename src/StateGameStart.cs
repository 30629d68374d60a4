/*
 * Waiting state at startup. Entering turns off camera movement and selection. Each frame checks
 * for a current level, and once one exists the state moves to CargoBayMove. This state's exit
 * turns both systems back on.
 */
using UnityEngine;

public class StateGameStart : GameStateManager.GameState
{
	CameraRailMover cameraRailMover;
	SelectionManager selectionManager;

	[SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
	public StateGameStart(GameStateManager stateManager, CameraRailMover cameraRailMover, SelectionManager selectionManager) : base(stateManager)
	{
		this.cameraRailMover = cameraRailMover;
		this.selectionManager = selectionManager;
	}

	public override void OnStateEnter()
	{
		cameraRailMover.enabled = false;
		selectionManager.enabled = false;
	}

	public override void OnStateUpdate()
	{
		// Wait for level to load
		if (SolutionRunner.GetCurrentLevel() == null)
			return;

		// Calling GoToState from inside OnStateUpdate runs this state's OnStateExit before the
		// call returns.
		stateManager.GoToState(GameStateManager.GameStateType.CargoBayMove);
	}

	public override void OnStateExit()
	{
		cameraRailMover.enabled = true;
		selectionManager.enabled = true;
	}
}
