/*
 * Lets the player select the memo. Selecting opens the memo menu for its node and unselecting
 * closes it. Selection and hover change the highlight on a SelectHighlighter found among the
 * parents during Awake.
 */
using UnityEngine;

public class MemoSelectable : MemoComponent, ICustomSelectable, ISelectable
{
    public bool selectable = true;

    private SelectHighlighter highlighter;

    private void Awake()
    {
        highlighter = GetComponentInParent<SelectHighlighter>();
    }
    
    public bool CanBeSelected(SelectionModeFlags mode)
    {
        // Both the flag and the Default mode bit are required. ForceUnselectable clears the flag,
        // and nothing in this class sets it back.
        return selectable && mode.HasFlag(SelectionModeFlags.Default);
    }

    public void OnSelect()
    {
        SyrotiaSingletonExisting<MemoMenu>.use.Open(Node);

        // The highlighter may be missing. Every highlight call is then skipped without error.
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Normal);
        }
    }

    public void OnUnselect()
    {
        SyrotiaSingletonExisting<MemoMenu>.use.Close();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }

    public GameObject AttachedGameObject
    {
        get
        {
            return gameObject;
        }
    }

    public void ForceUnselectable()
    {
        selectable = false;
    }

    public void OnHoverEnter()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Hover);
        }
    }

    public void OnHoverLeave()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }
}
