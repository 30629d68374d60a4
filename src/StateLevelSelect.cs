/*
 * Handles the level-select screen. Entering hides the sidebar panels, remembers the current UI
 * group and switches to the LevelSelect group. Exit hides the survey button and restores the
 * remembered group. The two popup callbacks close the popup, then either highlight the survey
 * button icon or open the survey link.
 */
using UnityEngine;

public class StateLevelSelect : GameStateManager.GameState {
	InGameUI inGameUI;

	/// <summary>
	/// Stays GameMain until the first OnStateEnter replaces it.
	/// </summary>
	InGameUI.InGameUIGroup savedUIGroup = InGameUI.InGameUIGroup.GameMain;

	[SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
	public StateLevelSelect(GameStateManager stateManager, InGameUI inGameUI) : base(stateManager)
	{
		this.inGameUI = inGameUI;
	}

	void OnClickedQuestionnaireLater(PopupGeneric popup)
	{
		popup.ClosePanel();
		AttentionDrawer.Create(inGameUI.transform.Find("LevelSelect/SurveyBar/SurveyButton/Icon").GetComponent<RectTransform>());
	}

	void OnClickedOpenQuestionnaire(PopupGeneric popup)
	{
        popup.ClosePanel();
		Application.OpenURL(ZalbetorLinkFormatter.GetAfterSurveyLink());
	}

	public override void OnStateEnter()
	{
		inGameUI.SidebarMenu.ShowPanelFromType(SidebarMenu.SidebarPanelType.None);
		// Read before SetMode changes it, so exit can restore whatever group was showing.
		savedUIGroup = inGameUI.GetMode();
		inGameUI.SetMode(InGameUI.InGameUIGroup.LevelSelect);
	}

	public override void OnStateUpdate()
	{
	}

	public override void OnStateExit()
	{
		inGameUI.SetSurveyButtonVisible(false, false); // the game refuses to show the survey button outside of level select state.
		inGameUI.SetMode(savedUIGroup);
	}
}
