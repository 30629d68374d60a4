/*
 * Provides four arrow buttons that nudge the currently selected placeable one step and then
 * re-parse the solution. Selection changes arrive through SelectionManager.onSelectionChanged.
 * SetVisible only sets a flag, and Update fades the CanvasGroup toward it while toggling the
 * buttons' interactable state. Initialize is idempotent and called from every entry point, so the
 * references exist whichever runs first.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]
public class PlaceableMoveTool : SyrotiaSingletonExisting<PlaceableMoveTool>
{
    /// <summary>
    /// Alpha change per second; 4 means a full fade takes a quarter second.
    /// </summary>
    private float fadeSpeed = 4f;
    private CanvasGroup canvasGroup;
    private PlaceableObject currentSelectedPlaceable;
    private bool isVisible;
    /// <summary>
    /// Tracks the buttons' interactable state so it is switched only once per fade direction.
    /// </summary>
    private bool isActive;
    
    private Button moveUp;
    private Button moveDown;
    private Button moveLeft;
    private Button moveRight;
    
    private bool initialized = false;
    private Button[] allButtons;
    
    private void Initialize()
    {
        if (initialized)
        {
            return;
        }

        initialized = true;
        
        canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        isVisible = false;

        moveUp = gameObject.FindComponentInChildren<Button>(true, "ButtonUp");
        moveDown = gameObject.FindComponentInChildren<Button>(true, "ButtonDown");
        moveLeft = gameObject.FindComponentInChildren<Button>(true, "ButtonLeft");
        moveRight = gameObject.FindComponentInChildren<Button>(true, "ButtonRight");

        moveUp.onClick.AddListener(MoveUp);
        moveDown.onClick.AddListener(MoveDown);
        moveLeft.onClick.AddListener(MoveLeft);
        moveRight.onClick.AddListener(MoveRight);

        allButtons = GetComponentsInChildren<Button>(true);
        SelectionManager.onSelectionChanged += OnSelectionChanged;
        
        // Starts hidden at alpha 0 with buttons disabled until the first fade-in.
        SetChildrenButtonsInteraction(false);
    }

    private void Awake()
    {
        Initialize();
    }

    private void OnSelectionChanged(ISelectable selectable)
    {
        PlaceableObject selectedPlaceable = null;
        if (selectable != null)
        {
            // Stays null when nothing is selected or the selection has no PlaceableObject, which
            // makes the move buttons do nothing.
            selectedPlaceable = selectable.AttachedGameObject.GetComponent<PlaceableObject>();
        }
        currentSelectedPlaceable = selectedPlaceable;
    }

    private void Update()
    {
        ApplyFade();
    }

    void SetChildrenButtonsInteraction(bool activate)
    {
        Initialize();
        foreach (Button button in allButtons)
        {
            button.interactable = activate;
        }
    }

    void ApplyFade()
    {
        Initialize();   
        float start = canvasGroup.alpha;

        // Buttons turn interactable as soon as fading in begins and lose interaction as soon as
        // fading out begins, not when the fade ends.
        if (isVisible && start < 1)
        {
            canvasGroup.alpha += Time.deltaTime * fadeSpeed;
            if (!isActive)
            {
                isActive = true;
                SetChildrenButtonsInteraction(isActive);
            }
        }
        else if(!isVisible && start > 0)
        {
            canvasGroup.alpha -= Time.deltaTime * fadeSpeed;
            if (isActive)
            {
                isActive = false;
                SetChildrenButtonsInteraction(isActive);
            }
        }
    }

    void MoveUp()
    {
        Initialize();
        if (currentSelectedPlaceable != null && isVisible)
        {
            // Up passes -1 on the second axis and down passes +1. The solution is re-parsed even
            // when no move happened.
            currentSelectedPlaceable.Move(0, -1);
        }
        SolutionBuilder.ParseSolution();
    }

    void MoveDown()
    {
        Initialize();
        if (currentSelectedPlaceable != null && isVisible)
        {
            currentSelectedPlaceable.Move(0, 1);
        }
        SolutionBuilder.ParseSolution();
    }
    void MoveLeft()
    {
        Initialize();
        if (currentSelectedPlaceable != null && isVisible)
        {
            currentSelectedPlaceable.Move(-1, 0);
        }
        SolutionBuilder.ParseSolution();
    }
    void MoveRight()
    {
        Initialize();
        if (currentSelectedPlaceable != null && isVisible)
        {
            currentSelectedPlaceable.Move(1, 0);
        }
        SolutionBuilder.ParseSolution();
    }

    /// <summary>
    /// Takes effect over the following frames through ApplyFade.
    /// </summary>
    public void SetVisible(bool show)
    {
        isVisible = show;
    }
}
