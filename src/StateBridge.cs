/*
 * Sets up the bridge view. On enter it shows the main UI group, hides the sidebar and the
 * level-select button, enables selection and the section and AI buttons, and links the section and
 * exit buttons. Once the UI is set up, it rebuilds the progression buttons, updates the bridge
 * cleanup state and runs the bridge cutscenes. On exit it detaches the listeners, resets the
 * empty-click sidebar and clears the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateBridge : GameStateManager.GameState
{

    InGameUI inGameUI;
    Button levelButton;
    Button sectionButton;
    Button aiButton;
    Button exitButton;
    SelectionManager selectionManager;
    ProgressionUI progressionUI;
    BridgeCutsceneManager bridgeCutsceneManager;

    [SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
    public StateBridge(GameStateManager stateManager, InGameUI inGameUI, SelectionManager selectionManager, ProgressionUI progressionUI, BridgeCutsceneManager bridgeCutsceneManager) : base(stateManager)
    {
        this.inGameUI = inGameUI;
        this.selectionManager = selectionManager;
        levelButton = inGameUI.levelSelectButton;
        sectionButton = inGameUI.sectionButton;
        aiButton = inGameUI.aiButton;
        exitButton = inGameUI.exitButton;

        this.progressionUI = progressionUI;
        this.bridgeCutsceneManager = bridgeCutsceneManager;
    }

    public override void OnStateEnter()
    {
        inGameUI.SetMode(InGameUI.InGameUIGroup.GameMain);
        inGameUI.SidebarMenu.HideAll();
        selectionManager.SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType.None);
        // Selection is switched on here, because other states such as StateGameStart turn it off.
        selectionManager.enabled = true;

        levelButton.gameObject.SetActive(false);

        sectionButton.interactable = true;
        sectionButton.onClick.AddListener(GoToSectionSelect);

        aiButton.interactable = true;

        exitButton.gameObject.SetActive(true);
        exitButton.onClick.AddListener(inGameUI.PromptQuitGamePopup);
        exitButton.interactable = true;

        // Runs in this order: progression buttons are rebuilt, then the cleanup state is updated,
        // then the cutscenes start.
        progressionUI.RebuildButtons();
        bridgeCutsceneManager.UpdateCleanupState();
        bridgeCutsceneManager.RunCutScenes();
    }

    public override void OnStateUpdate()
    {

    }

    public override void OnStateExit()
    {
        levelButton.onClick.RemoveListener(GoToLevelSelect);
        sectionButton.onClick.RemoveListener(GoToSectionSelect);
        exitButton.onClick.RemoveListener(inGameUI.PromptQuitGamePopup);
        selectionManager.SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType.None);
        // Clears the selection so that nothing picked on the bridge stays selected in the next
        // state.
        selectionManager.ClearSelection();
    }

    void GoToLevelSelect()
    {
        stateManager.GoToState(GameStateManager.GameStateType.LevelSelect);
    }

    void GoToSectionSelect()
    {
        stateManager.GoToState(GameStateManager.GameStateType.SectionSelect);
    }
}
