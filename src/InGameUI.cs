using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using ALTALIA.Save;

public class InGameUI : MonoBehaviour
{
    [SerializeField]
    private SidebarMenu sidebarMenu;

    [SerializeField]
    private SectionSelector sectionSelector;
    public SectionSelector SectionSelector { get { return sectionSelector; } }

    [SerializeField]
    private RectTransform surveyButton;
    public Button levelSelectButton;
    public Button sectionButton;
    public Button aiButton;
    public Button exitButton;


    public enum InGameUIGroup
    {
        LevelSelect,
        GameMain,
        SectionSelect,
        PrinterSelect
    }


    private Dictionary<InGameUIGroup, Transform> menuModes = new Dictionary<InGameUIGroup, Transform>();
    private InGameUIGroup currentActiveGroup = InGameUIGroup.GameMain;


    private void Awake()
    {
        // Get all top-level sub-UI roots, and add them to Dictionary.
        foreach (InGameUIGroup uiGroup in Enum.GetValues(typeof(InGameUIGroup)))
        {
            Transform foundTransform = transform.Find(uiGroup.ToString());

            if (foundTransform == null)
            {
                Debug.LogError("[" + this + "] Did not find transform: " + uiGroup.ToString());
                continue;
            }

            menuModes.Add(uiGroup, foundTransform);
        }


        // Add listener to survey button.
        Button surveyBtn = surveyButton.GetComponentInChildren<Button>();
        surveyBtn.onClick.AddListener(ShowSurveyPopup);

        SetSurveyButtonVisible(false, false);
    }


    // Toggle between the different UI trees.
    public void SetMode(InGameUIGroup uiGroup)
    {
        Debug.Log("[" + this + "] Setting active UI group: " + uiGroup);
        currentActiveGroup = uiGroup;

        // Display current UI group, and hide the rest.
        foreach (KeyValuePair<InGameUIGroup, Transform> button in menuModes)
        {
            if (button.Key == currentActiveGroup)
                button.Value.gameObject.SetActive(true);
            else
                button.Value.gameObject.SetActive(false);
        }
    }

    public InGameUIGroup GetMode()
    {
        return currentActiveGroup;
    }

    public SidebarMenu SidebarMenu
    {
        get { return sidebarMenu; }
    }

    public void SetSurveyButtonVisible(bool visible, bool blink)
    {
        surveyButton.gameObject.SetActive(visible);

        // set imageTransparencyPulse enabled / disabled
        UIImageTransparencyPulse[] imageTransparencyPulse = surveyButton.GetComponentsInChildren<UIImageTransparencyPulse>();
        foreach (UIImageTransparencyPulse anim in imageTransparencyPulse)
        {
            anim.enabled = blink;
        }
    }

    private void ShowSurveyPopup()
    {
		PopupCanvas.use.ShowGenericPopup("This will take you to the post-game questionnaire.", string.Empty,
			new PopupGeneric.ButtonInfo("Go to questionnaire", GoToSurvey),
			new PopupGeneric.ButtonInfo("Cancel", CancelSurveyPopup));
    }

    private void GoToSurvey(PopupGeneric popup)
    {
        popup.ClosePanel();
#if UNITY_WEBGL
        Application.OpenURL(ZalbetorLinkFormatter.GetAfterSurveyLink());
#endif
    }


    private void CancelSurveyPopup(PopupGeneric popup)
    {
        popup.ClosePanel();
    }

    public void PromptQuitGamePopup()
    {
        string header = I2.Loc.LocalizationManager.GetTranslation("quit_header");
        string message = I2.Loc.LocalizationManager.GetTranslation("quit_message");
        string yesString = I2.Loc.LocalizationManager.GetTranslation("generic_yes");
        string noString = I2.Loc.LocalizationManager.GetTranslation("generic_no");

        PopupCanvas.use.ShowGenericPopup(message, header,
            new PopupGeneric.ButtonInfo(yesString, QuitGame),
            new PopupGeneric.ButtonInfo(noString, CancelQuitGamePopup));
    }

    private void QuitGame(PopupGeneric popup)
    {
        Debug.Log("Quitting_Game");
        Application.Quit();
    }

    private void CancelQuitGamePopup(PopupGeneric popup)
    {
        popup.ClosePanel();
    }

	public void PromptDeleteSavePopup()
	{
        string header = I2.Loc.LocalizationManager.GetTranslation("aicore_confirmdelete");
        string message = I2.Loc.LocalizationManager.GetTranslation("aicore_deletesavewarning");
        string yesString = I2.Loc.LocalizationManager.GetTranslation("generic_yes");
        string noString = I2.Loc.LocalizationManager.GetTranslation("generic_no");

        PopupCanvas.use.ShowGenericPopup(message, header,
                                         new PopupGeneric.ButtonInfo(yesString, ConfirmResetDeletion),
                                         new PopupGeneric.ButtonInfo(noString, CancelQuitGamePopup));
	}

	private void ConfirmResetDeletion(PopupGeneric source)	  
	{
        PopupCanvas.use.RemovePanel(source);
        GameSave.Reset();
        SolutionBuilder.DeleteAllSavedSolutions();
	}

	public void CancelResetDeletion(PopupGeneric source)
	{
        PopupCanvas.use.RemovePanel(source);
	}
}
