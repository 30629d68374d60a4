/*
 * Holds a popup button's label and click action, both fixed by the constructor and exposed
 * read-only.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupButton
{
    public string Label => this.label;
    public Action OnClick => this.onClick;

    private string label = string.Empty;
    private Action onClick;

    public PopupButton(string label, Action onClick)
    {
        this.label = label;
        this.onClick = onClick;
    }
}
