using UnityEngine;
using UnityEngine.UI;

//This class for the popup that appears when the player successfully places an item from the parts tray onto a build plate
public class PopupBuildSuccess : PopupPanel
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text text;
    [SerializeField]
    private AudioSource soundSource;
    private Coroutine closeRoutine;
	
	//Initial open/close
    public override void InitializePanel(PopupCanvas parentCanvas)
    {
    }

    /// <summary>
    /// Reopening restarts the 5.5 s auto close instead of starting a second timer.
    /// </summary>
    public override void OpenPanel()
    {
        base.OpenPanel();
        if (closeRoutine != null)
        {
            StopCoroutine(closeRoutine);
        }
        this.closeRoutine = StartCoroutine(this.CloseRoutine());
        soundSource.Play();
    }

    public override void ClosePanel()
    {
        // Any pending auto close is cancelled, so it cannot close the panel again later.
        base.ClosePanel();
        if (closeRoutine != null)
        {
            StopCoroutine(closeRoutine);
            closeRoutine = default;
        }
    }

    private System.Collections.IEnumerator CloseRoutine()
    {
        yield return new WaitForSeconds(5.5f);
        // The handle is cleared first, so ClosePanel does not stop the coroutine that is calling
        // it.
        this.closeRoutine = default;
        this.ClosePanel();
    }
	
	//Customize to reflect piece being placed
    public void Customize(Sprite sprite, string textKey)
    {
        this.icon.sprite = sprite;
        this.text.text = I2.Loc.LocalizationManager.GetTranslation(textKey);
    }
	
}
