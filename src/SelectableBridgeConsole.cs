/*
 * Makes the bridge console selectable. Selecting moves the bridge camera to viewTarget and turns
 * on the progression UI, and unselecting turns the UI off again. Whether it can be selected
 * ignores the mode and rests only on the selectable flag, which ForceUnselectable and
 * UnforceUnselectable switch. Start turns the UI off.
 */
using UnityEngine;

public class SelectableBridgeConsole : MonoBehaviour, ICustomSelectable
{
    [SerializeField] bool selectable = true;
    [SerializeField] CameraControllerBridge bridgeCamController;
    [SerializeField] ProgressionUI progressionUI;
    [SerializeField] Transform viewTarget;

    GameStateManager stateManager;

    void Start()
    {
        progressionUI.SetUIEnabled(false);
    }

    [SimpleInject(DependencyHierarchyType.DefaultGame)]
    private void ReceiveDependencies(GameStateManager stateManager)
    {
        this.stateManager = stateManager;
    }

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        return selectable;
    }

    public void ForceUnselectable()
    {
        selectable = false;
    }

    public void UnforceUnselectable()
    {
        selectable = true;
    }

    public void OnSelect()
    {
        Debug.Log("[" + this + "] Selected UI progression.");

        bridgeCamController.AnimateToTransform(viewTarget);
        progressionUI.SetUIEnabled(true);
    }

    public void OnUnselect()
    {
        progressionUI.SetUIEnabled(false);
    }

    public GameObject AttachedGameObject
    {
        get
        {
            return gameObject;
        }
    }
    /// <summary>
    /// Hover highlighting is skipped when no SelectHighlighter is attached.
    /// </summary>
    public void OnHoverEnter()
    {
        SelectHighlighter highlighter = GetComponent<SelectHighlighter>();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Hover);
        }
    }

    public void OnHoverLeave()
    {
        SelectHighlighter highlighter = GetComponent<SelectHighlighter>();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }

    public void SetInteractiveMode()
    {
    }
}
