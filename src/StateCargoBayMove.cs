/*
 * Drives the main cargo bay editing state. On enter it shows the container dispenser, enables
 * camera rail movement and selection, links the level and section buttons, hides the exit button,
 * and makes the Building sidebar panel both visible and the panel shown after a click on nothing.
 * On the first visit it saves a hint flag and shows a one-time popup; the popup's OK adds a pulse
 * and an attention marker to the level-select icon. Each frame while the remove input is held, the
 * placeable under the mouse is removed. Exit undoes the pulse, turns off camera movement, restores
 * the exit button and saves the current solution.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateCargoBayMove : GameStateManager.GameState {
	CameraRailMover cameraRailMover;
	InGameUI inGameUI;
	Button levelButton;
	Button sectionButton;
	Button aiButton;
	Button exitButton;
	SelectionManager selectionManager;
	ContainerDispenser dispenser;
	UIImageTransparencyPulse levelSelectPulser;

	[SimpleInject(new DependencyHierarchyType[] { DependencyHierarchyType.DefaultGame })]
	public StateCargoBayMove(GameStateManager stateManager, CameraRailMover cameraRailMover, InGameUI inGameUI, SelectionManager selectionManager, ContainerDispenser dispenser) : base(stateManager)
	{
		this.cameraRailMover = cameraRailMover;
		// Turned off at construction so the camera stays still until a state enables it.
		cameraRailMover.enabled = false;
		this.inGameUI = inGameUI;
		this.selectionManager = selectionManager;
		levelButton = inGameUI.levelSelectButton;
		sectionButton = inGameUI.sectionButton;
		aiButton = inGameUI.aiButton;
		exitButton = inGameUI.exitButton;
		this.dispenser = dispenser;
	}

	public override void OnStateEnter()
	{
		dispenser.gameObject.SetActive(true);
		inGameUI.SetMode(InGameUI.InGameUIGroup.GameMain);
		cameraRailMover.enabled = true;
		selectionManager.enabled = true;
		levelButton.gameObject.SetActive(true);
		exitButton.gameObject.SetActive(false);
		levelButton.gameObject.SetActive(true);
		levelButton.interactable = true;
		levelButton.onClick.AddListener(GoToLevelSelect);
		sectionButton.interactable = true;
		sectionButton.onClick.AddListener(GoToSectionSelect);
		aiButton.interactable = true;
		selectionManager.SetSidebarWhenClickedOnNothing(SidebarMenu.SidebarPanelType.Building);
		inGameUI.SidebarMenu.ShowPanelFromType(SidebarMenu.SidebarPanelType.Building);

		if (!ALTALIA.Save.GameSave.data.gameProgressData.hintCargoBaySeen)
		{
			ShowIntroContainerButton();
		}
	}

	void ShowIntroContainerButton()
	{
		// The flag is saved before the popup opens, so a later entry skips the hint even if the
		// popup is never confirmed.
		ALTALIA.Save.GameSave.data.gameProgressData.hintCargoBaySeen = true;
		ALTALIA.Save.GameSave.Save();

		string bodyText = I2.Loc.LocalizationManager.GetTranslation("hint_cargobay");
		PopupCanvas.use.ShowGenericPopup(bodyText, string.Empty, new PopupGeneric.ButtonInfo(I2.Loc.LocalizationManager.GetTranslation("generic_ok"), OnIntroButtonClick));
	}

	void OnIntroButtonClick(PopupGeneric popup)
	{
		PopupCanvas.use.RemovePanel(popup);
		// The pulse is added to the child Image named "Icon". The reference is kept so OnStateExit
		// can destroy it.
		levelSelectPulser = inGameUI.levelSelectButton.gameObject.FindComponentInChildren<Image>(true, "Icon").gameObject.AddComponent<UIImageTransparencyPulse>();
		AttentionDrawer.Create(inGameUI.levelSelectButton.gameObject.FindComponentInChildren<Image>(true, "Icon").GetComponent<RectTransform>());
	}

	public override void OnStateUpdate()
	{
		// Player is removing something from his container.
		if (InputManager.GetButton(InputActionID.RemoveItem))
		{
			RaycastHit hit;
			Ray ray = SyrotiaCamera.mainCamera.ScreenPointToRay(InputManager.MousePosition);
			// Only the first collider hit by the ray from the mouse position is considered.
			if (Physics.Raycast(ray, out hit)) 
			{
				PlaceableObject placeable = hit.collider.GetComponent<PlaceableObject>();
				if (placeable != null)
				{
					// A placeable without a solution item is removed directly. One with a solution
					// item is removed only when it is not IsPartOfHint, which keeps pieces such as
					// the entry point flagged by TileManager in place.
					if (placeable.GetSolutionItem() != null)
					{
						if (placeable.GetSolutionItem().IsPartOfHint == false)
						{
							placeable.Remove();
						}
					}
					else
					{
						placeable.Remove();
					}
				}
			}
		}
	}

	public override void OnStateExit()
	{
		if (levelSelectPulser != null)
		{
			Object.Destroy(levelSelectPulser);
			levelSelectPulser = null;
			var image = inGameUI.levelSelectButton.gameObject.FindComponentInChildren<Image>(true, "Icon");
			// After the pulse component is destroyed, the icon's alpha is set back to 1 through
			// aSet.
			image.color = image.color.aSet(1f);
		}
		cameraRailMover.enabled = false;
		levelButton.onClick.RemoveListener(GoToLevelSelect);
		sectionButton.onClick.RemoveListener(GoToSectionSelect);
		exitButton.gameObject.SetActive(true);
		// The solution is saved on every exit from this state.
		SolutionBuilder.SaveCurrentSolution();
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
