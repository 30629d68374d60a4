/*
 * Placeholder state with empty callbacks; while it is active, the manager runs no per-frame logic.
 */
using I2.Loc;
using UnityEngine;

public class StateCutscene : GameStateManager.GameState {
	public StateCutscene(GameStateManager manager) : base(manager) {
	}

	public override void OnStateEnter() {

	}

	public override void OnStateUpdate() {
	}

	public override void OnStateExit() {
	}
}
