/*
 * Sets up the AI core view. On enter it shows the main UI group with the sidebar hidden and hides
 * the level-select button. It enables the section and AI buttons, links the section button to
 * SectionSelect, and links the exit button to the quit prompt. On exit it detaches those
 * listeners. The button objects come from InGameUI and are shared with other states, so every
 * listener added on enter must be removed on exit, or clicks would later fire it again from other
 * states.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateAICore : GameStateManager.GameState {

	InGameUI inGameUI;
	Button levelButton;
	Button sectionButton;
	Button aiButton;
	Button exitButton;
	SelectionManager selectionManager;

	[SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
	public StateAICore(GameStateManager stateManager, InGameUI inGameUI, SelectionManager selectionManager) : base(stateManager)
	{
		this.inGameUI = inGameUI;
		this.selectionManager = selectionManager;
		levelButton = inGameUI.levelSelectButton;
		sectionButton = inGameUI.sectionButton;
		aiButton = inGameUI.aiButton;
		exitButton = inGameUI.exitButton;
	}
	
	public override void OnStateEnter()
	{
		inGameUI.SetMode(InGameUI.InGameUIGroup.GameMain);
		inGameUI.SidebarMenu.HideAll();
		// SidebarPanelType.None means that clicking on empty space opens no sidebar panel.
		selectionManager.SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType.None);

		levelButton.gameObject.SetActive(false);

		sectionButton.interactable = true;
		sectionButton.onClick.AddListener(GoToSectionSelect);

		aiButton.interactable = true;

		exitButton.gameObject.SetActive(true);
		exitButton.onClick.AddListener(inGameUI.PromptQuitGamePopup);
		exitButton.interactable = true;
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
