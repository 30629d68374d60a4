/*
 * Switches the in-game UI to the section-select group on entry; updates and exit do nothing.
 */
using UnityEngine;

public class StateSectionSelect : GameStateManager.GameState {
    private InGameUI inGameUI;

    [SimpleInject]
    public StateSectionSelect(GameStateManager stateManager, InGameUI inGameUI) :
        base(stateManager) {

        this.inGameUI = inGameUI;
    }

    public override void OnStateEnter() {
        inGameUI.SetMode(InGameUI.InGameUIGroup.SectionSelect);
    }

    public override void OnStateUpdate() {

    }

    public override void OnStateExit() {

    }
}
