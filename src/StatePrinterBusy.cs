/*
 * State held while the printer is working. Entering hides the level button and locks the section
 * and exit buttons. Each update polls the printer; once it is done, it shows a success popup for
 * the last print job, clears the sidebar and moves to level select or printer idle, depending on
 * the static fromLevelScreen flag.
 */
using UnityEngine;

public class StatePrinterBusy : GameStateManager.GameState {
    private Omnifacturer omnifacturer;
    private UnityEngine.UI.Button sectionButton;
    private UnityEngine.UI.Button levelButton;
    private UnityEngine.UI.Button exitButton;

    /// <summary>
    /// Set outside this class before entering; exit clears it, so it applies to one busy period
    /// only.
    /// </summary>
    public static bool fromLevelScreen = false;

    [SimpleInject(DependencyHierarchyType.DefaultGame)]
    public StatePrinterBusy(GameStateManager stateManager, Omnifacturer omnifacturer, InGameUI inGameUI) : base(stateManager) {
        this.omnifacturer = omnifacturer;
        this.levelButton = inGameUI.levelSelectButton;
        this.sectionButton = inGameUI.sectionButton;
        exitButton = inGameUI.exitButton;
    }

    public override void OnStateEnter() {
        levelButton.gameObject.SetActive(false);
        sectionButton.interactable = false;
        exitButton.interactable = false;
    }

    public override void OnStateUpdate() {
        if (omnifacturer.IsDone) {
            Omnifacturer.PrintJob printjob = omnifacturer.GetLastPrintJob();
            PopupCanvas.use.ShowBuildSuccessMessage(printjob.icon, printjob.nameKey);

            SidebarMenu.use.ShowPanelFromType(SidebarMenu.SidebarPanelType.None);
            if (fromLevelScreen) {
                stateManager.GoToState(GameStateManager.GameStateType.LevelSelect, true);
            } else {
                stateManager.GoToState(GameStateManager.GameStateType.PrinterIdle, true);
            }
        }
    }

    public override void OnStateExit() {
        fromLevelScreen = false;
        // The exit button stays locked here; when the next state is printer idle, its OnStateEnter
        // re-enables it.
        sectionButton.interactable = true;
    }
}
