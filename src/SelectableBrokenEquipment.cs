/*
 * Lets a MemoRepairTarget on the same object be picked in the default selection mode and shown in
 * the sidebar with a localized header and description, its repair cost and its broken state. Awake
 * disables the component when no MemoRepairTarget is attached; IsBroken, GetSideBarData and
 * CanBeSelected then return false, null and false.
 */
using I2.Loc;
using UnityEngine;

public class SelectableBrokenEquipment : MonoBehaviour, IUISelectable
{
    /// <summary>
    /// Not initialized here, so it is false unless set in the inspector or from other code.
    /// </summary>
    public bool selectable;

    MemoRepairTarget repairTarget;
    SelectHighlighter highlighter;

    void Awake()
    {
        repairTarget = GetComponent<MemoRepairTarget>();
        highlighter = GetComponent<SelectHighlighter>();

        if(repairTarget == null)
        {
            Debug.LogError("[" + this + "] Could not find attached MemoRepairTarget.");
            // Disabling does not stop other scripts from calling the public members, which is why
            // IsBroken, GetSideBarData and CanBeSelected check for null themselves.
            enabled = false;
            return;
        }
    }

    public bool IsBroken
    {
        get
        {
            if(repairTarget == null)
            {
                return false;
            }
            return repairTarget.IsBroken;
        }
    }

    public SidebarData GetSideBarData()
    {
        if(repairTarget == null)
        {
            return null;
        }
        // The header and description keys are translated through the I2 LocalizationManager each
        // time the data is built.
        return new SidebarBrokenEquipmentData(LocalizationManager.GetTranslation(repairTarget.headerKey), LocalizationManager.GetTranslation(repairTarget.descriptionKey), repairTarget.GetRepairCost(), repairTarget.IsBroken);
    }

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        if (repairTarget == null)
        {
            return false;
        }
        // Also blocked while the repair target reports an interaction in progress.
        return selectable && mode.HasFlag(SelectionModeFlags.Default) && !repairTarget.InteractionInProgress;
    }

    public void ForceUnselectable()
    {
        selectable = false;
    }

    public GameObject AttachedGameObject
    {
        get
        {
            return gameObject;
        }
    }

    public void OnSelect()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Normal);
        }
    }

    public void OnUnselect()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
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
