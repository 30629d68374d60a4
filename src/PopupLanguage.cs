/*
 * A language picker that rebuilds one button per localization language each time it opens and
 * marks the current language. Clicking a button sets that language, reports the change to
 * GameAnalytics, updates the marks and removes the popup through the canvas given to
 * InitializePanel.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class PopupLanguage : PopupPanel
{
    [SerializeField] private Button languageButtonPrefab;

    private PopupCanvas parentCanvas;
    
    private Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    public override void InitializePanel(PopupCanvas parentCanvas)
    {
        gameObject.SetActive(false);
        languageButtonPrefab.gameObject.SetActive(false);
        this.parentCanvas = parentCanvas;
    }

    public override void OpenPanel()
    {
        base.OpenPanel();
        languageButtonPrefab.gameObject.SetActive(false);

        // Buttons from an earlier opening are destroyed and the map is cleared first, because the
        // map is keyed by language code and a leftover key would make Add throw.
        foreach (var button in buttons.Values)
        {
            Destroy(button.gameObject);
        }
        
        buttons.Clear();
        
        var languages = LocalizationManager.GetAllLanguages();
        var languageCodes = LocalizationManager.GetAllLanguagesCode();
        var number = 0;

        // Names and codes are paired by index i, so the third name gets the third code. A code
        // that appears twice would make buttons.Add throw.
        for (int i = 0; i < languages.Count; i++)
        {
            var language = languages[i];
            var languageCode = languageCodes[i];
            var languageButton = languageButtonPrefab.InstantiateUnderSameParent();
            languageButton.GetComponentInChildren<Text>().text = language;
            languageButton.interactable = true;
            // languageCode is declared inside the loop, so each listener captures its own code.
            languageButton.onClick.AddListener(() => { DoButtonCallBack(languageCode); });
            languageButton.gameObject.SetActive(true);
            buttons.Add(languageCode, languageButton);
            number++;
        }

        UpdateSelection(LocalizationManager.CurrentLanguageCode);
    }

    private void DoButtonCallBack(string languageCode)
    {
        LocalizationManager.CurrentLanguageCode = languageCode;
        GameAnalytics.LanguageChange(languageCode);
        UpdateSelection(languageCode);
        parentCanvas.RemovePanel(this);
    }

    private void UpdateSelection(string languageCode)
    {
        foreach (var pair in buttons)
        {
            // Each button needs a direct child named Selection. Only the child under the button
            // whose code matches is shown.
            pair.Value.transform.Find("Selection").gameObject.SetActive(pair.Key == languageCode);
        }
    }
}
