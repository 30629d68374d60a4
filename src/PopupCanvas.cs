/*
 * Lazily creates one popup canvas from a Resources prefab the first time use is read, and every
 * popup is opened through it. Creation collects each PopupPanel under the prefab, initializes it
 * with this canvas and closes it, so all start hidden. The resource selector and build-success
 * panels are reused by activating and opening them each time. Generic and language popups are
 * cloned next to their template on each call, tracked in allPanels, and destroyed later through
 * RemovePanel.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using SyrotiaUI;

/// <summary>
/// PopupCanvas for all general popups. 
/// </summary>
public class PopupCanvas : MonoBehaviour
{
    public const string PATH = "Prefabs/UI/PopupCanvas";
    public PopupResourceSelector resourceSelector;
    public PopupBuildSuccess buildSuccess;
    public PopupLanguage languageSelector;
    [SerializeField] private PopupGeneric genericPopupPrefab;

    public const string LocalizeKeyContinue = "generic_continue";
    public const string LocalizeKeyOK = "generic_ok";
    public const string LocalizeKeyYes = "generic_yes";
    public const string LocalizeKeyNo = "generic_no";
    public const string LocalizeKeySelect = "generic_select";

    private static PopupCanvas instance;

    public static PopupCanvas use
    {
        get
        {
            // Unity's overloaded == treats a destroyed canvas as null, so a new one is created on
            // the next access after the old one is gone.
            if (instance == null)
            {
                instance = Create();
            }

            return instance;
        }
    }

    private static PopupCanvas Create()
    {
        var popupCanvas = Instantiate(Resources.Load<PopupCanvas>(PATH));
        // The true argument includes inactive children, so panels that are disabled in the prefab
        // are still initialized and tracked.
        popupCanvas.allPanels.AddRange(popupCanvas.gameObject.GetComponentsInChildren<PopupPanel>(true));

        foreach (var panel in popupCanvas.allPanels)
        {
            panel.InitializePanel(popupCanvas);
        }

        popupCanvas.CloseAll();
        return popupCanvas;
    }

    private void CloseAll()
    {
        foreach (var panel in allPanels)
        {
            panel.ClosePanel();
        }
    }

    private readonly List<PopupPanel> allPanels = new List<PopupPanel>();

    #region Popups

    public void ShowResourceSelector(System.Action<Resource> callback)
    {
        // ClosePanel on the selector clears its callback, so the callback has to be set again on
        // every show, after the panel is activated and before it opens.
        resourceSelector.gameObject.SetActive(true);
        resourceSelector.SetCallback(callback);
        resourceSelector.OpenPanel();
    }

    public void ShowBuildSuccessMessage(Sprite sprite, string textKey)
    {
        buildSuccess.gameObject.SetActive(true);
        buildSuccess.Customize(sprite, textKey);
        buildSuccess.OpenPanel();
    }

    public void ShowGenericPopup(string message, string header = "", params PopupGeneric.ButtonInfo[] buttonInfos)
    {
        // A fresh copy is made for every call, so several generic popups can be open at once, and
        // each stays in allPanels until RemovePanel destroys it.
        var popup = genericPopupPrefab.InstantiateUnderSameParent();
        allPanels.Add(popup);
        popup.InitializePanel(this);
        popup.SetData(message, header, buttonInfos);
        popup.OpenPanel();
    }

    public void ShowLanguageSelector()
    {
        // The clone is opened instead of languageSelector itself, so the panel referenced by the
        // field stays closed and is never destroyed by RemovePanel on the clone.
        var languagePopup = languageSelector.InstantiateUnderSameParent();
        allPanels.Add(languagePopup);
        languagePopup.InitializePanel(this);
        languagePopup.OpenPanel();
    }

    #endregion

    /// <summary>
    /// Hides the panel through OnRemovePanel, stops tracking it and destroys its GameObject. A null
    /// panel is ignored.
    /// </summary>
    public void RemovePanel(PopupPanel panel)
    {
        if (panel == null)
        {
            return;
        }

        panel.OnRemovePanel();

        if (allPanels.Contains(panel))
        {
            allPanels.Remove(panel);
        }

        Destroy(panel.gameObject);
    }
}
