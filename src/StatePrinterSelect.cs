/*
 * Printer choice state: entering switches the UI to the printer-select group and marks the printer
 * connected; nothing is undone on exit.
 */
using UnityEngine;

public class StatePrinterSelect : GameStateManager.GameState {
    private InGameUI inGameUI;
    private Omnifacturer omnifacturer;

    [SimpleInject(DependencyHierarchyType.DefaultGame)]
    public StatePrinterSelect(GameStateManager stateManager, InGameUI inGameUI, Omnifacturer omnifacturer) : base(stateManager) {
        this.inGameUI = inGameUI;
        this.omnifacturer = omnifacturer;
    }

    public override void OnStateEnter() {
        inGameUI.SetMode(InGameUI.InGameUIGroup.PrinterSelect);

        omnifacturer.State = Omnifacturer.OmnifacturerState.Connected;
    }

    public override void OnStateUpdate() {

    }

    public override void OnStateExit() {

    }
}
