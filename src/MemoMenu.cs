/*
 * Radial pop-up menu that floats over a memo node on screen. Open stores the node and makes the
 * buttons usable again. It fans the active buttons out in a circle, and Update keeps the root
 * pinned to the node's screen position each frame. The mode setters pick which single button is
 * visible. Repair moves the game into the repair selection state, and Activate raises an event for
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using Extensions;

public class MemoMenu : SyrotiaSingletonExisting<MemoMenu>, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
{
    public MemoNode FocusMemo { get; private set; }
    
    public Button buttonOn;
    public Button buttonRepair;

    public float circleRadius = 140f;

    [SerializeField]
    private RectTransform buttonRoot;
    
    /// <summary>
    /// Collected once, including inactive buttons, so buttons switched on later by the mode setters
    /// are still found and arranged.
    /// </summary>
    private Button[] allButtons;

    // dependencies
    private GameStateManager gameStateManager;

    public event Action onActivateButtonClicked;

    private void Awake()
    {
        allButtons = buttonRoot.GetComponentsInChildren<Button>(true);

        buttonRepair.onClick.AddListener(OnClickRepair);
        buttonOn.onClick.AddListener(OnClickActivate);

        // Hides the menu until Open is called.
        Close();
    }

    [SimpleInject]
    private void ReceiveDependencies(GameStateManager gameStateManager)
    {
        this.gameStateManager = gameStateManager;
    }

    private void OnEnable()
    {
        // Re-enabling the root replays the fan-out animation.
        ArrangeButtons();
    }

    /// <summary>
    /// Places active buttons evenly around a circle, starting at the top and going clockwise,
    /// animating each from the centre. With 4 active buttons, index/total gives 0, .25, .5 and .75
    /// of a turn, which becomes 90°, 0°, -90° and -180°: top, right, bottom, left.
    /// </summary>
    public void ArrangeButtons()
    {
        // find total count of buttons
        int totalActive = 0;
        foreach(Button b in allButtons)
        {
            if(b != null && b.gameObject.activeSelf) 
            {
                totalActive += 1;
            }
        }

        // ensure all submenu buttons are pushed to the center, ready to cascade out
        int index = 0;
        for(int i = 0; i < allButtons.Length; i++)
        {

            Button b = allButtons[i];

            if(b == null || !b.gameObject.activeSelf)
                continue;

            float rotation = Mathf.Clamp01(index / (float)totalActive) * 360f * Mathf.Deg2Rad;
            // Negating the angle runs the buttons clockwise, and the following quarter-turn offset
            // puts the first one at the top.
            rotation *= -1;
            rotation += Mathf.PI / 2.0f;

            RectTransform rt = b.GetComponent<RectTransform>();
            
            // Starting at the centre with zero scale lets each button grow out along its path.
            rt.anchoredPosition = Vector2.zero;
            rt.localScale = Vector3.zero;
            Vector2 localPosition = new Vector2(Mathf.Cos(rotation), Mathf.Sin(rotation)) * circleRadius;
            // Stopping running tweens lets a reopen restart cleanly instead of stacking
            // animations.
            iTweenExtensions.StopTweens(b.gameObject);
            iTweenExtensions
                .MoveTo(b.gameObject, localPosition)
                .Time(0.3f)
                .IsLocal(true)
                .Delay(index * 0.02f)
                .EaseType(iTween.EaseType.easeOutBack)
                .Execute();
            iTweenExtensions
                .ScaleTo(b.gameObject, Vector3.one)
                .Time(0.3f)
                .Delay(index * 0.02f)
                .EaseType(iTween.EaseType.easeOutBack)
                .Execute();

            index++;
        }
    }

    private void SetAllButtonsInteractable(bool interactable)
    {
        foreach (Button button in allButtons)
        {
            button.interactable = interactable;
        }
    }

    public void Open(MemoNode memoNode)
    {
        // Nothing opens while the node's interaction is already busy with an action.
        if (memoNode == null || memoNode.EnvironmentInteraction.IsDoingAction)
            return;


        buttonRoot.gameObject.SetActive(true);

        SetAllButtonsInteractable(true);

        FocusMemo = memoNode;
        CenterOnMemo(FocusMemo);
        ArrangeButtons();

        Debug.Log("[" + this + "] Opened Memo menu.");
    }

    public void Close()
    {
        buttonRoot.gameObject.SetActive(false);

        Debug.Log("[" + this + "] Closed Memo menu.");
    }

    private void Update()
    {
        if (FocusMemo != null)
        {
            CenterOnMemo(FocusMemo);
        }
    }

    private void CenterOnMemo(MemoNode memoNode)
    {
        if (memoNode == null)
            return;

        // The node's world position is turned into a screen point, and its depth is dropped.
        buttonRoot.anchoredPosition3D = SyrotiaCamera.mainCamera.WorldToScreenPoint(memoNode.MemoFloat.transform.position).zSet(0f);
    }

    private void OnClickRepair()
    {
		// Buttons stay locked until the next Open re-enables them, which blocks repeated clicks.
		SetAllButtonsInteractable(false);
        gameStateManager.GoToState(GameStateManager.GameStateType.MemoSelectRepair);
    }

    private void OnClickActivate()
    {
        // Skipped when nothing has subscribed.
        if (onActivateButtonClicked != null)
            onActivateButtonClicked();
    }

    /// <summary>
    /// Hides every button, then shows only the activate button; ArrangeButtons counts only active
    /// ones.
    /// </summary>
    public void SetOnOffMode()
    {
        foreach(Button button in allButtons)
        {
            button.gameObject.SetActive(false);
        }
        
        buttonOn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same as SetOnOffMode, but leaves only the repair button visible.
    /// </summary>
    public void SetDefaultMode()
    {
        foreach (Button button in allButtons)
        {
            button.gameObject.SetActive(false);
        }

        buttonRepair.gameObject.SetActive(true);
    }
    
    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }

    public void OnSelect(BaseEventData eventData)
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }
}
