/*
 * Lets the player pick one broken object for the focused Memo to repair. Entering locks three
 * navigation buttons, switches the selection manager into repair mode after saving its previous
 * mode, subscribes to the static selection event and highlights broken equipment. The first
 * selection ends the state: it unsubscribes, repairs the target if it is a broken repair target,
 * and returns to the previous state, whose exit restores the saved mode.
 */
using UnityEngine;

public class StateMemoSelectRepair : GameStateManager.GameState {
    private UnityEngine.UI.Button levelButton;
    private UnityEngine.UI.Button sectionButton;
    private UnityEngine.UI.Button aiButton;

    private SelectionManager selectionManager;
    private SelectionModeFlags selectionManagerMode;

    [SimpleInject]
    public StateMemoSelectRepair(GameStateManager stateManager, InGameUI inGameUI, SelectionManager selectionManager) :
        base(stateManager) {
        levelButton = inGameUI.levelSelectButton;
        sectionButton = inGameUI.sectionButton;
        aiButton = inGameUI.aiButton;

        this.selectionManager = selectionManager;
    }

    public override void OnStateEnter() {
        levelButton.interactable = false;
        sectionButton.interactable = false;
        aiButton.interactable = false;

        selectionManager.enabled = true;
        // The mode in use before entering is saved here so OnStateExit can put it back.
        selectionManagerMode = selectionManager.SelectionPurpose;
        selectionManager.SelectionPurpose = SelectionModeFlags.MemoRepair;

        SelectionManager.onSelectionChanged += OnMadeSelectionForRepair;
        MemoInteractablePicker.use.SetHighlightBrokenEquipment(true);
    }

    private void OnMadeSelectionForRepair(ISelectable selectable) {
        // Unsubscribing first makes this one-shot: only the first selection is handled. A null or
        // non-repairable pick still ends the state.
        SelectionManager.onSelectionChanged -= OnMadeSelectionForRepair;
        selectionManager.SelectionPurpose = SelectionModeFlags.Default;
        MemoInteractablePicker.use.SetHighlightBrokenEquipment(false);

        if (selectable != null && selectable is IMemoRepairTarget && (selectable as IMemoRepairTarget).IsBroken) {
            if (MemoMenu.use.FocusMemo != null) {
                MemoMenu.use.FocusMemo.EnvironmentInteraction.Repair(selectable as IMemoRepairTarget);
            } else {
                Debug.LogError("[" + this + "] No focus Memo selected.");
            }
        }

        stateManager.GoToPreviousState();
    }

    public override void OnStateUpdate() {

    }

    public override void OnStateExit() {
        selectionManager.SelectionPurpose = selectionManagerMode;
    }
}
