/*
 * Fills a scrollable list with one drag button per visible solution item and lets the player drag
 * a newly built item into the scene. On enter it checks the current level: with none, only the
 * no-container area shows. When the level has changed, the list is rebuilt from that level's fixed
 * items, or from all built processors when it has none. Pressing a button shows that item's
 * localized description. Dragging it creates the item and hands its placeable to a drag handler,
 * and Update moves the game state between placing and moving while a drag is in progress.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SidebarBuilding : SidebarPanelFixed
{
    [SerializeField] private PlanningDragButton dragButtonPrefab = default;
    [SerializeField] private ScrollRect scrollRect = default;
    [SerializeField] private TextMeshProUGUI descriptionText = default;
    [SerializeField] private RectTransform selectArea = default;
    [SerializeField] private RectTransform infoArea = default;
    [SerializeField] private RectTransform noContainerArea = default;
    [SerializeField] private RectTransform instructionTextArea = default;

    /// <summary>
    /// Created on the first enter, just before the panel is activated, which is what lets Update
    /// use it.
    /// </summary>
    private DragHandler dragHandler;
    private GameStateManager stateManager;
    /// <summary>
    /// Level the list was last built for. Comparing against it avoids rebuilding the buttons when
    /// the same level is entered again.
    /// </summary>
    private ContainerContents currentLevel;

    [SimpleInject]
    void ReceiveDependencies(GameStateManager stateManager)
    {
        this.stateManager = stateManager;
    }

    public override void InitializePanel(SidebarMenu menuManager)
    {
        // Builds an initial list from the full solution item set; entering a level with a
        // different container replaces it.
        ConstructPanel(SolutionBuilder.solutionItemInfos);
        gameObject.SetActive(false);
    }

    public override void OnPanelEnter()
    {
        if (dragHandler == null) CreateDragHandler();

        gameObject.SetActive(true);

        ContainerContents level = SolutionRunner.GetCurrentLevel();
        bool hasLevel = level != null;

        selectArea.gameObject.SetActive(hasLevel);
        infoArea.gameObject.SetActive(hasLevel);
        instructionTextArea.gameObject.SetActive(hasLevel);
        noContainerArea.gameObject.SetActive(!hasLevel);

        if (level != null)
        {
            selectArea.gameObject.SetActive(true);
            infoArea.gameObject.SetActive(true);
            instructionTextArea.gameObject.SetActive(true);
            noContainerArea.gameObject.SetActive(false);

            // Only a level change rebuilds the buttons; re-entering the same level keeps the
            // existing list.
            if (level != currentLevel)
            {
                //We are changing level.

                currentLevel = level;

                if (currentLevel != null)
                {
                    //Build with fixed items, if any.
                    if (currentLevel.fixedSolutionItems != null && currentLevel.fixedSolutionItems.Count > 0)
                    {
                        ConstructPanel(currentLevel.fixedSolutionItems);
                    }
                    else
                    {
                        //Build with all items.
                        ConstructPanel(ProcessorInventory.GetAllBuiltProcessors());
                    }
                }
            }

            //reset scroll position
            scrollRect.verticalNormalizedPosition = 1;

            //reset shown item info
            ShowInfo(null);
        }
    }

    public override void OnPanelUpdate()
    {
    }

    public override void OnPanelExit()
    {
        gameObject.SetActive(false);
    }

    private void CreateDragHandler()
    {
        dragHandler = new DragHandler(SyrotiaCamera.mainCamera, 50, "Default");
    }

    private void ConstructPanel(System.Collections.Generic.IEnumerable<SolutionItemInfo> solutionItemInfos)
    {
        // The template is hidden and left under the same parent, so it serves as both the clone
        // source and the marker of where buttons go.
        dragButtonPrefab.gameObject.SetActive(false);
        Transform parent = dragButtonPrefab.transform.parent;

        // Walks the children backwards so destroying them does not shift the indices still to
        // visit, and skips the template so it survives to be cloned again.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            if (child == dragButtonPrefab.transform)            
                continue;            

            Destroy(child.gameObject);
        }

        foreach (SolutionItemInfo info in solutionItemInfos)
        {
            // Hidden items get no button.
            if (info.hidden)
                continue;

            PlanningDragButton button = Instantiate(dragButtonPrefab);
            button.gameObject.SetActive(true);
            button.transform.SetParent(dragButtonPrefab.transform.parent, false);
            button.name = "Button_" + info.name;
            button.Initialize(info);

            // Each button's handlers capture the item it was built for, so pressing shows that
            // item's info and dragging builds that item.
            SolutionItemInfo prefabRef = info;

            button.onClickBegin += () =>
            {
                ShowInfo(prefabRef);
            };
            button.onClickDrag += () =>
            {
                BuildItem(prefabRef);
            };
        }
    }

    private void Update()
    {
        dragHandler.CheckDragging();

        if (dragHandler.IsDragging())
        {
            // GoToState is called only when the state differs, so the state is not re-entered
            // every frame while dragging or while idle.
            if (stateManager.GetCurrentStateType() != GameStateManager.GameStateType.CargoBayPlace)
            {
                stateManager.GoToState(GameStateManager.GameStateType.CargoBayPlace);
            }
        }
        else
        {
            if (stateManager.GetCurrentStateType() == GameStateManager.GameStateType.CargoBayPlace)
            {
                stateManager.GoToState(GameStateManager.GameStateType.CargoBayMove);
            }
        }
    }

    private void BuildItem(SolutionItemInfo info)
    {
        // A new item is created on every drag start. If it has no PlaceableObject, nothing is
        // dragged and only an error is logged.
        PlaceableObject placeable = SolutionBuilder.CreateNewSolutionItem(info.solutionItem).GetComponent<PlaceableObject>();
        if (placeable != null)
        {
            dragHandler.DragItem(placeable);
        }
        else
            Debug.LogError("PlanningPanelUI: No placeable behaviour!");
    }

    private void ShowInfo(SolutionItemInfo info)
    {
        if (descriptionText == null)
        {
            Debug.LogError("[" + this + "] Missing description text.");
            return;
        }

        if (info == null)
        {
            descriptionText.text = string.Empty;
            return;
        }

        // The description key is the item's localization key plus "_description", filled in with
        // variables supplied by the solution item.
        string localizationKey = info.localizationKey + "_description";
        string[] textVariables = info.solutionItem.GetDescriptionTextVariables();
        descriptionText.text = UITextUtil.ParseUIText(localizationKey, textVariables);
    }
}
