/*
 * Base class for scene equipment that starts out broken and can be repaired in the memo repair
 * flow. On Start it registers itself with the MemoInteractablePicker and caches an optional
 * 'TravelPoint' child and a SelectHighlighter. It offers a travel position, a repair cost set in
 * the inspector, a broken flag and the selection rules for the MemoRepair mode. Setting it to not
 * broken spawns a repair effect. Highlight calls do nothing when no SelectHighlighter is attached.
 */
using I2.Loc;
using UnityEngine;

public abstract class MemoRepairTarget : MonoBehaviour, IMemoRepairTarget
{
    public string headerKey;
    public string descriptionKey;
    public GameObject repairEffect;
    
    [SerializeField] MaterialContent[] repairCost;
    
    private Transform travelPoint;
    private bool interactionInProgress;
    /// <summary>
    /// Every target starts broken until SetBroken(false) is called.
    /// </summary>
    private bool broken = true;
    public bool selectable = true;
    private SelectHighlighter highlighter;

    /// <summary>
    /// A subclass that overrides Start has to call this base version, or the target is never
    /// registered and travelPoint and highlighter stay null.
    /// </summary>
    protected virtual void Start()
    {
        SyrotiaSingletonExisting<MemoInteractablePicker>.use.RegisterBrokenEquipment(this);

        travelPoint = transform.Find("TravelPoint");
        highlighter = GetComponent<SelectHighlighter>();
    }

    /// <summary>
    /// Falls back to the object's own position when there is no child named 'TravelPoint'.
    /// </summary>
    public Vector3 GetTravelPosition()
    {
        if (travelPoint != null)
        {
            return travelPoint.position;
        }

        return transform.position;
    }

    public Vector3 GetCenter()
    {
        return transform.position;
    }

    public virtual void OnHighlightForInteract()
    {
        if (highlighter != null)
        {
            // Uses the locked highlight calls, which are kept apart from the plain SetHighlights
            // used by selection and hover.
            highlighter.SetLockedHighlight(HighlightType.InteractTarget);
        }
    }

    public virtual void OnUnHighlightForInteract()
    {
        if (highlighter != null)
        {
            highlighter.ReleaseLockedHighlight(HighlightType.Off);
        }
    }

    public MaterialContent[] GetRepairCost()
    {
        return repairCost;
    }

    /// <summary>
    /// Setting false spawns repairEffect, if there is one, 2.5 units above the travel position;
    /// setting true only updates the flag.
    /// </summary>
    public virtual void SetBroken(bool broken)
    {
        this.broken = broken;

        if (!broken)
        {
            if(repairEffect != null)
            {
                var instance = Instantiate(repairEffect);
                instance.transform.position = GetTravelPosition() + Vector3.up * 2.5f;
            }
        }
    }

    public bool IsBroken
    {
        get
        {
            return broken;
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

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        // Needs the MemoRepair mode flag and no interaction in progress.
        return selectable && !InteractionInProgress && mode.HasFlag(SelectionModeFlags.MemoRepair);
    }

    public bool InteractionInProgress
    {
        get
        {
            return interactionInProgress;
        }
        set
        {
            interactionInProgress = value;
        }
    }

    public void OnHoverEnter()
    {
        Debug.Log("hover");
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
