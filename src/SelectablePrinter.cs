/*
 * Makes the printer selectable once the Omnifacturer reports IsDone. Selecting clears the current
 * selection and switches the game to the PrinterSelect state. Hover drives an optional
 * SelectHighlighter that is fetched in Start.
 */
using UnityEngine;

public class SelectablePrinter : MonoBehaviour, ICustomSelectable
{
    [SerializeField] bool selectable = true;
    [SerializeField] Omnifacturer omnifacturer;
    [SerializeField] SelectionManager selectionManager;

    GameStateManager stateManager;    
    SelectHighlighter highlighter;

    [SimpleInject(DependencyHierarchyType.DefaultGame)]
    private void ReceiveDependencies(GameStateManager stateManager, SelectionManager selectionManager)
    {
        this.stateManager = stateManager;
        // Replaces any selectionManager that was assigned in the inspector.
        this.selectionManager = selectionManager;
    }

    void Start()
    {
        highlighter = GetComponent<SelectHighlighter>();
    }

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        // The selection mode is not checked here.
        return selectable && omnifacturer.IsDone;
    }

    public void ForceUnselectable()
    {
        selectable = false;
    }

    public void OnSelect()
    {
        Debug.Log("[" + this + "] Selected Omnifacturer.");

        selectionManager.ClearSelection();
        stateManager.GoToState(GameStateManager.GameStateType.PrinterSelect, false);
    }

    public void OnUnselect()
    {
    }

    public GameObject AttachedGameObject
    {
        get
        {
            return gameObject;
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
        if(highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }
}
