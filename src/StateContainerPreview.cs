using UnityEngine;
using UnityEngine.UI;

// This is the state where you can see the container filled with boxes, and what sort bridge will be decorated around it.
public class StateContainerPreview : GameStateManager.GameState
{

    Button levelButton;
    Button sectionButton;
    Button aiButton;
    Button exitButton;

    InGameUI inGameUI;
    ContainerVisualizer visualizer;
    ContainerDispenser dispenser;
    SelectionManager selectionManager;

    [SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
    public StateContainerPreview(GameStateManager stateManager, InGameUI inGameUI, ContainerVisualizer visualizer, ContainerDispenser dispenser, SelectionManager selectionManager) : base(stateManager)
    {
        this.inGameUI = inGameUI;
        levelButton = this.inGameUI.levelSelectButton;
        sectionButton = this.inGameUI.sectionButton;
        aiButton = this.inGameUI.aiButton;
        exitButton = inGameUI.exitButton;
        this.visualizer = visualizer;
        this.dispenser = dispenser;
        this.selectionManager = selectionManager;
    }

    public override void OnStateEnter()
    {
        inGameUI.SetMode(InGameUI.InGameUIGroup.GameMain);

        levelButton.gameObject.SetActive(true);
        levelButton.interactable = true;
        levelButton.onClick.AddListener(GoToLevelSelect);
        sectionButton.interactable = false; // slot progression is disabled at the level select state, so it doesn't make sense to be able to go back to the same state
        aiButton.interactable = true;

        exitButton.gameObject.SetActive(false);

        selectionManager.SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType.None);

        // The dispenser is hidden here. StateCargoBayMove turns it back on when entered.
        dispenser.gameObject.SetActive(false);
        visualizer.ResetAnimation();
        // The animation is reset before visualising, so the contents play from the start on each
        // visit.
        visualizer.VisualizeContents(SolutionRunner.GetCurrentLevel());
    }

    public override void OnStateUpdate()
    {

    }

    public override void OnStateExit()
    {
        exitButton.gameObject.SetActive(true);
        levelButton.onClick.RemoveListener(GoToLevelSelect);
        // Clears the selection so nothing chosen in the preview carries into the next state.
        selectionManager.ClearSelection();
    }

    void GoToLevelSelect()
    {
        stateManager.GoToState(GameStateManager.GameStateType.LevelSelect);
    }
}
