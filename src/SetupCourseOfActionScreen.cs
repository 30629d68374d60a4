/*
 * Runs the last setup stage. On entry it types localized lines letter by letter with a click per
 * character, then shows a control button. Clicking that button hides navigation, fades in a
 * connection icon, counts to 100 % over 2 s, fades the camera and loads IntroMemo. Both animations
 * run through animRoutine, so starting one stops the other, and the audio handle claimed for
 * typing is released at the end of typing or on exit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetupCourseOfActionScreen : MonoBehaviour, SetupSequence.ISetupSequenceState
{
    [SerializeField]
    private Text[] textItems;
    [SerializeField]
    private Image aiConnectedIcon;
    [SerializeField]
    private Button controlButton;

    [SerializeField]
    private AudioClip textAppearSound;
    [SerializeField]
    private AudioClip buttonAppearSound;
    [SerializeField]
    private AudioClip connectFinished;

    [SerializeField]
    private Text progressCounter;

    private SetupSequence setupSequence;

    private Coroutine animRoutine;

    private AudioSourceHandle audioHandle;

    /// <summary>
    /// The click listener is added here, once, so re-entering the stage does not stack it.
    /// </summary>
    public void OnStateInitialize(SetupSequence setupSequence)
    {
        gameObject.SetActive(false);
        this.setupSequence = setupSequence;
        foreach (Text item in textItems)
        {
            item.gameObject.SetActive(false);
        }
        progressCounter.gameObject.SetActive(false);
        controlButton.gameObject.SetActive(false);
        controlButton.onClick.AddListener(OnControlButtonClicked);
    }

    public void OnStateEnter()
    {
        gameObject.SetActive(true);
        setupSequence.ChangeHeaderLocalized("setup_courseofactionheader");
        // Re-entering restarts the typing from a blank screen rather than running two typers over
        // the same Text items.
        if (animRoutine != null)
        {
            StopCoroutine(animRoutine);
        }
        animRoutine = StartCoroutine(AnimRoutine());
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
        gameObject.SetActive(false);
        // Deactivating stops the typing, so its claimed source goes back to the pool here.
        if (audioHandle != null)
        {
            audioHandle.ReleaseIntoPool();
            audioHandle = null;
        }
    }

    private IEnumerator AnimRoutine()
    {
        progressCounter.gameObject.SetActive(false);
        foreach (Text item in textItems)
        {
            item.gameObject.SetActive(false);
        }
        controlButton.gameObject.SetActive(false);
        aiConnectedIcon.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        int counter = 1;
        // The source is set to non-spatial and non-looping before Claim, and stays claimed until
        // it is released below or in OnStateExit.
        audioHandle = SyrotiaAudio.GetAudioSourceHandle(AudioMixerGroupType.Effects);
        AudioSource source = audioHandle.GetSource();
        source.spatialBlend = 0f;
        source.clip = textAppearSound;
        source.loop = false;
        audioHandle.Claim();
        foreach (Text textItem in textItems)
        {
            textItem.gameObject.SetActive(true);
            textItem.text = string.Empty;
            // Keys run setup_courseofaction1, 2 and so on. counter only advances when a key is
            // found, so a missing key leaves that Text active but empty and the next item tries
            // the same key.
            if (I2.Loc.LocalizationManager.TryGetTranslation("setup_courseofaction" + counter, out var translation))
            {
                WaitForSeconds letterInterval = new WaitForSeconds(0.025f);
                for (int i = 0; i < translation.Length; i++)
                {
                    char c = translation[i];
                    textItem.text += c.ToString();
                    // Play restarts the clip on each character, giving one click per letter.
                    source.Play();
                    // Whitespace costs no wait, so a line of 40 non-space characters takes about 1
                    // s at 0.025 s each.
                    if (!char.IsWhiteSpace(c))
                    {
                        yield return letterInterval;
                    }
                }
                counter++;
                yield return new WaitForSeconds(0.25f);
            }
        }
        // Only reached when typing completes; if the routine is stopped early OnStateExit releases
        // the claimed source.
        audioHandle.ReleaseIntoPool();
        audioHandle = null;
        // SetupSequence hides its forward button on this last stage, so the control button is the
        // way on, and it appears only after all lines are typed.
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, buttonAppearSound);
        controlButton.gameObject.SetActive(true);
        animRoutine = null;
    }

    public SetupSequence.SetupStateType StateType => SetupSequence.SetupStateType.CourseOfAction;

    private void OnControlButtonClicked()
    {
        setupSequence.ForwardVisible = false;
        setupSequence.BackVisible = false;
        controlButton.gameObject.SetActive(false);
        if (animRoutine != null)
        {
            StopCoroutine(animRoutine);
        }
        animRoutine = StartCoroutine(TakeControlAnimation());
    }

    private IEnumerator TakeControlAnimation()
    {
        foreach (Text textItem in textItems)
        {
            textItem.gameObject.SetActive(false);
        }
        float duration = 0.5f;
        float timer = 0f;
        aiConnectedIcon.gameObject.SetActive(true);
        aiConnectedIcon.color = aiConnectedIcon.color.aSet(0f);
        // Alpha is timer / duration, rising from 0 to 1 over 0.5 s. The loop stops before reaching
        // 1, so alpha is set to exactly 1 afterwards.
        while (timer < duration)
        {
            aiConnectedIcon.color = aiConnectedIcon.color.aSet(timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        aiConnectedIcon.color = aiConnectedIcon.color.aSet(1f);
        progressCounter.gameObject.SetActive(true);
        duration = 2f;
        timer = 0f;
        while (timer < duration)
        {
            // Shows the elapsed fraction with two decimals, e.g. 1 s into the 2 s run reads 50.00
            // %. The fixed text after the loop covers the final value the loop never shows.
            progressCounter.text = (timer / duration * 100f).ToString("0.00") + " %";
            timer += Time.deltaTime;
            yield return null;
        }
        progressCounter.text = "100.00 %";
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, connectFinished);
        yield return new WaitForSeconds(1f);
        ScreenFader.FadeOutCamera(1f, ScreenFader.DefaultFadeColor);
        yield return new WaitForSeconds(1.1f);
        SceneManager.LoadScene("IntroMemo");
        animRoutine = null;
    }
}
