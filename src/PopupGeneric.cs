/*
 * A message popup with an optional header and a row of buttons cloned from a hidden template
 * button. SetData fills in the texts. It then builds one button per ButtonInfo, or, when none are
 * given, arms a timer so that Update removes the popup through its parent canvas after
 * autoCloseTime seconds. A button without a callback removes the popup. A button with a callback
 * only invokes it and passes the popup, so the callback decides whether to remove it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SyrotiaUI;

public class PopupGeneric : PopupPanel
{
    /// <summary>
    /// Pairs a label with the action of one generated button. The callback may be null and receives
    /// the popup the button belongs to.
    /// </summary>
    public class ButtonInfo
    {
        public ButtonInfo(string buttonText, Action<PopupGeneric> buttonCallback)
        {
            this.buttonText = buttonText;
            this.buttonCallback = buttonCallback;
        }

        public Action<PopupGeneric> buttonCallback;
        public string buttonText = string.Empty;
    }

    [SerializeField] private TextMeshProUGUI textPanel;

    [SerializeField] private TextMeshProUGUI header;

    [SerializeField] private Button buttonPrefab;
    public float autoCloseTime = 5f;

    private float autoCloseTimer;
    private bool autoClose;

    private PopupCanvas parent;

    public override void InitializePanel(PopupCanvas parentCanvas)
    {
        parent = parentCanvas;
        // The popup starts hidden, and the template button is hidden so that only the clones made
        // in SetData appear.
        gameObject.SetActive(false);
        buttonPrefab.gameObject.SetActive(false);
    }

    public void SetData(string message, string headerText = "", params ButtonInfo[] buttonInfos)
    {
        textPanel.text = message;

        if (string.IsNullOrEmpty(headerText))
        {
            header.gameObject.SetActive(false);
        }
        else
        {
            header.gameObject.SetActive(true);
            header.text = headerText;
        }

        // Reset on every call, so a second SetData on the same popup restarts the countdown
        // instead of continuing an earlier one.
        autoClose = false;
        autoCloseTimer = 0f;

        // A null or empty button list makes the popup close by itself. For example, with
        // autoCloseTime 5 it is removed on the first frame after five seconds have passed.
        if (buttonInfos == null || buttonInfos.Length < 1)
        {
            autoClose = true;
            // Autoclose after x seconds.
            return;
        }

        foreach (var buttonInfo in buttonInfos)
        {
            var button = buttonPrefab.InstantiateUnderSameParent();
            button.GetComponentInChildren<Text>(true).text = buttonInfo.buttonText;
            button.gameObject.SetActive(true);
            button.onClick.RemoveAllListeners();
            if (buttonInfo.buttonCallback != null)
            {
                // In a C# foreach, each iteration has its own loop variable, so every button
                // captures and calls its own ButtonInfo's callback.
                button.onClick.AddListener(() => { buttonInfo.buttonCallback(this); });
            }
            else
            {
                button.onClick.AddListener(() => { PopupCanvas.use.RemovePanel(this); });
            }
        }
    }

    private void Update()
    {
        if (!autoClose)
        {
            return;
        }

        autoCloseTimer += Time.deltaTime;

        // RemovePanel destroys this GameObject at the end of the frame, so the removal does not
        // repeat on later frames.
        if (autoCloseTimer >= autoCloseTime)
        {
            parent.RemovePanel(this);
        }
    }
}
