/*
 * A top-bar button toggles the full AI log window. Every new AILog message shows a preview strip:
 * it widens from 0 to 1100 over 0.5 s, holds for 10 s, narrows back and hides. A new message stops
 * the running preview and restarts it from zero width with the new text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//This class handles showing different AI feedback for the current level
public class TopBarAILogButton : MonoBehaviour
{
	//Dependencies
    public RectTransform previewWindow;
    public AILogWindow fullWindow;
	
	private Coroutine foldRoutine;

    private void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(this.ToggleWindow);
        this.previewWindow.gameObject.SetActive(false);
        // OnDestroy removes this subscription, so the static event never calls a destroyed button.
        AILog.onMessageAdded += this.OnMessageAdded;
    }

    private void OnDestroy()
    {
        AILog.onMessageAdded -= this.OnMessageAdded;
    }

    private void OnMessageAdded(string message)
    {
        if (this.foldRoutine != null)
        {
            StopCoroutine(this.foldRoutine);
        }
        this.foldRoutine = StartCoroutine(this.FoldRoutine(message));
    }
    
    private void ToggleWindow()
    {
        this.fullWindow.SetWindowVisible(!this.fullWindow.GetWindowVisible());
    }

    private IEnumerator FoldRoutine(string message)
    {
        this.previewWindow.gameObject.SetActive(true);
        float foldDuration = 0.5f;
        float stayDuration = 10f;
        float width = 1100f;

        float timer = 0f;

        CanvasGroup canvasGroup = this.previewWindow.GetComponent<CanvasGroup>();
        this.previewWindow.GetComponentInChildren<Text>().text = message;
        //Unfold
        while (timer < foldDuration)
        {
            timer += Time.deltaTime;
            float fraction = Mathf.Clamp01(timer / foldDuration);
            this.previewWindow.sizeDelta = this.previewWindow.sizeDelta.xSet(width * fraction);
            // Alpha is twice the fraction, so it reaches 1 when the strip is half open, 0.25 s in.
            canvasGroup.alpha = fraction * 2f;
            yield return null;
        }
        // The width is set to the exact target after the loop, whatever the last frame's step.
        this.previewWindow.sizeDelta = this.previewWindow.sizeDelta.xSet(width);

        //Hold
        yield return new WaitForSeconds(stayDuration);

        //Fold
        timer = 0f;
        while (timer < foldDuration)
        {
            timer += Time.deltaTime;
            // The fold runs the fraction from 1 down to 0, so width and alpha shrink in reverse of
            // the unfold.
            float fraction = 1f - Mathf.Clamp01(timer / foldDuration);
            this.previewWindow.sizeDelta = this.previewWindow.sizeDelta.xSet(width * fraction);
            canvasGroup.alpha = fraction * 2f;
            yield return null;
        }
        this.previewWindow.sizeDelta = this.previewWindow.sizeDelta.xSet(0f);
        this.previewWindow.gameObject.SetActive(false);
        // Clearing the handle means the next message has no routine to stop.
        foldRoutine = default;
    }
}
