/*
 * State for the main view with the printer idle. Entering hides the sidebar, shows the main UI
 * group, marks the printer idle, wires the section and exit buttons, and makes clicks on empty
 * space close the sidebar. Listeners added on enter are removed on exit, so repeat visits do not
 * stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatePrinterIdle : GameStateManager.GameState {
    private InGameUI inGameUI;
    private Button levelButton;
    private Button sectionButton;
    private Button exitButton;
    private SelectionManager selectionManager;
    private Transform omnifacturerRoot;
    private Omnifacturer omnifacturer;

    [SimpleInject(DependencyHierarchyType.DefaultGame)]
    public StatePrinterIdle(GameStateManager stateManager, InGameUI inGameUI, SelectionManager selectionManager, Omnifacturer omnifacturer) : base(stateManager) {
        this.inGameUI = inGameUI;
        this.selectionManager = selectionManager;
        this.omnifacturer = omnifacturer;
        omnifacturerRoot = omnifacturer.transform;
        levelButton = inGameUI.levelSelectButton;
        sectionButton = inGameUI.sectionButton;
        exitButton = inGameUI.exitButton;
    }

    public override void OnStateEnter() {
        inGameUI.SidebarMenu.HideAll();
        inGameUI.SetMode(InGameUI.InGameUIGroup.GameMain);

        omnifacturer.State = Omnifacturer.OmnifacturerState.Idle;

        levelButton.gameObject.SetActive(false);
        sectionButton.interactable = true;
        // Paired with the RemoveListener in OnStateExit; a missing removal would make each later
        // visit open section select once more per click.
        sectionButton.onClick.AddListener(GoToSectionSelect);

        selectionManager.enabled = true;
        selectionManager.SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType.None);

        exitButton.onClick.AddListener(inGameUI.PromptQuitGamePopup);
        exitButton.interactable = true;
    }

    public override void OnStateUpdate() {

    }

    public override void OnStateExit() {
        // Method-group delegates for the same target and method compare equal, so these removals
        // match the listeners added in OnStateEnter.
        sectionButton.onClick.RemoveListener(GoToSectionSelect);
        exitButton.onClick.RemoveListener(inGameUI.PromptQuitGamePopup);
    }

    private void GoToSectionSelect() {
        stateManager.GoToState(GameStateManager.GameStateType.SectionSelect);
    }
}
