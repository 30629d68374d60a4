/*
 * Shows a chain of popups. The first text leads to the second. Opening the questionnaire shows the
 * second text again with both buttons and opens the survey link, so the questionnaire can be
 * reopened as often as wanted. Continuing to the game records that the survey screen was seen,
 * saves, and loads the main scene.
 */
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZalbetorBeforeSurveyScreen : MonoBehaviour 
{
    [SerializeField] TextAsset text01 = null;
    [SerializeField] TextAsset text02 = null;

    void Start()
    {
        PopupCanvas.use.ShowGenericPopup(text01.text, string.Empty, new PopupGeneric.ButtonInfo[]
        {
            new PopupGeneric.ButtonInfo("Continue", OnContinueFirstIntro)
        });
    }
        
    void OnContinueFirstIntro(PopupGeneric popup)
    {
        popup.ClosePanel();

        PopupCanvas.use.ShowGenericPopup(text02.text, string.Empty, new PopupGeneric.ButtonInfo[]
        {
            new PopupGeneric.ButtonInfo("Go to questionnaire", OnClickOpenQuestionnaire),
        });
    }
    void OnClickOpenQuestionnaire(PopupGeneric popup)
    {
        popup.ClosePanel();

        PopupCanvas.use.ShowGenericPopup(text02.text, string.Empty, new PopupGeneric.ButtonInfo[]
        {
            new PopupGeneric.ButtonInfo("Go to questionnaire", OnClickOpenQuestionnaire),
            new PopupGeneric.ButtonInfo("Continue to game", OnClickGoToGame),
        });

        Application.OpenURL(ZalbetorLinkFormatter.GetBeforeSurveyLink());
    }
    void OnClickGoToGame(PopupGeneric popup)
    {
        popup.ClosePanel();
        // The flag is saved before the scene loads, so the record survives the scene change.
        GameSave.data.gameProgressData.beforeSurveySeen = true;
        GameSave.Save();
        SceneManager.LoadScene("Internal_Main");
    }
}
