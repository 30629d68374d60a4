/*
 * Button that reports two pointer gestures through events. onClickBegin fires on every press, and
 * onClickDrag fires once per press when the pointer, while held, moves beyond dragThreshold, as
 * checked in Update. The button also fades all its child graphics toward the ColorBlock color for
 * its normal, highlighted or pressed state. Initialize must run first, since it collects those
 * graphics and sets the label and icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;


public class PlanningDragButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    public event Action onClickBegin;
    public event Action onClickDrag;

    public ColorBlock colors;

    // Required Components
    [SerializeField] private Text label;
    [SerializeField] private Image icon;

    // Button Touch Settings
    public float fadeSpeed = 10f;
    /// <summary>
    /// A distance in the units of InputManager.MousePosition; a press becomes a drag once the
    /// pointer is more than 5 units from where it went down.
    /// </summary>
    private float dragThreshold = 5f;

    private bool pointerDown = false;
    /// <summary>
    /// Latches after onClickDrag fires so that it fires at most once per press; it is reset on both
    /// press and release.
    /// </summary>
    private bool longClickDone = false;
    private Vector3 clickMousePos;

    Color originalColor;  // Default color of the button
    private Graphic[] graphics = null;

    private Color targetColor;
    
    public void Initialize(SolutionItemInfo solutionItemInfo)
    {
	    if (solutionItemInfo == null)
	    {
		    Debug.LogError("PlanningDragButton: placeable was null!");
		    return;
	    }
	    
        // Includes inactive children; until this runs, graphics is null and FadeToColor does
        // nothing, which is also the case after a null argument.
        graphics = gameObject.GetComponentsInChildren<Graphic>(true);

        if (solutionItemInfo != null && !string.IsNullOrEmpty(solutionItemInfo.localizationKey))
        {
	        string localised = I2.Loc.LocalizationManager.GetTranslation(solutionItemInfo.localizationKey + "_header");

	        if (string.IsNullOrEmpty(localised))
	        {
		        label.text = string.Empty;
	        }
	        else
	        {
		        label.text = localised;
	        }
        }
        else
        {
	        label.text = string.Empty;
        }

        if (solutionItemInfo != null && solutionItemInfo.icon != null)
        {
            icon.sprite = solutionItemInfo.icon;
        }

        targetColor = colors.normalColor;
    }

    void OnDestroy()
    {
        // Drops all subscribers so their handlers are no longer referenced once the button is
        // destroyed.
        onClickBegin = null;
        onClickDrag = null;
    }

    private void Update()
    {
        FadeToColor(targetColor);

        if (pointerDown == false || longClickDone == true)
        {
            return;
        }

        if (Vector3.Distance(clickMousePos, InputManager.MousePosition) > dragThreshold)
        {
            longClickDone = true;

            if(onClickDrag != null) onClickDrag();
        }
    }

    // Things to get executed when START Dragging
    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        longClickDone = false;
        clickMousePos = InputManager.MousePosition;
        targetColor = colors.pressedColor;
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, DefaultAssetList.use.buttonSound1);

        if (onClickBegin != null) onClickBegin();
    }

    // Things to get executed when END Dragging
    public void OnPointerUp(PointerEventData eventData)
    {
        // targetColor is left at pressedColor here; it changes only on pointer enter or exit.
        pointerDown = false;
        longClickDone = false;
    }

    // Don't remove, this is for Unitys code
    public void OnDrag(PointerEventData eventData) { }

    private void FadeToColor(Color newColor)
    {
        if (graphics == null) return;
        foreach (var graphic in graphics)
        {
            // Each frame closes the fraction deltaTime*fadeSpeed of the remaining gap, about 0.17
            // at 60 fps, so the color eases toward the target without a fixed end time.
            graphic.color = Color.Lerp(graphic.color, newColor, Time.deltaTime * fadeSpeed);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        targetColor = colors.highlightedColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        targetColor = colors.normalColor;
    }
}
