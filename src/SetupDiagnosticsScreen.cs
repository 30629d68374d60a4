/*
 * Plays the diagnostics stage. After a pause it reveals each blip with a sound at random spacing,
 * then shows a pulsing warning text, and only then shows the forward button. The scan restarts
 * from scratch on every entry, and deactivating the object on exit halts it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SetupDiagnosticsScreen : MonoBehaviour, SetupSequence.ISetupSequenceState
{
    [SerializeField]
    private GameObject[] blips;
    [SerializeField]
    private Text warningText;

    [SerializeField]
    private AudioClip problemBlip;
    [SerializeField]
    private AudioClip warningBlip;

    private SetupSequence setupSequence;

    private Coroutine scanRoutine;

    public void OnStateInitialize(SetupSequence setupSequence)
    {
        gameObject.SetActive(false);
        this.setupSequence = setupSequence;
        foreach (GameObject item in blips)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void OnStateEnter()
    {
        gameObject.SetActive(true);
        setupSequence.ChangeHeaderLocalized("setup_diagnosticsheader");
        if (scanRoutine != null)
        {
            StopCoroutine(scanRoutine);
        }
        scanRoutine = StartCoroutine(ScanRoutine());
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator ScanRoutine()
    {
        foreach (GameObject item in blips)
        {
            item.gameObject.SetActive(false);
        }
        warningText.gameObject.SetActive(false);
        // Forward is made interactable but hidden for the scan, so advancing waits until the
        // warning has pulsed. Back stays as SetupSequence left it.
        setupSequence.ForwardInteractable = true;
        setupSequence.ForwardVisible = false;
        yield return new WaitForSeconds(1.5f);
        GameObject[] array = blips;
        foreach (GameObject blip in array)
        {
            // The random wait comes before each reveal, so n blips take between 0.2n and 0.5n
            // seconds, e.g. 1 to 2.5 s for five.
            yield return new WaitForSeconds(Random.Range(0.2f, 0.5f));
            blip.gameObject.SetActive(true);
            SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, problemBlip);
        }
        yield return new WaitForSeconds(0.5f);
        warningText.gameObject.SetActive(true);
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, warningBlip);
        float duration = 0.5f;
        float timer = 0f;
        // Three pulses of 0.5 s each. Each is one full sine wave, so the remapped alpha swings
        // from 0.75 up to 1, down to 0.5 and back.
        for (int i = 0; i < 3; i++)
        {
            timer = 0f;
            while (timer < duration)
            {
                warningText.color = warningText.color.aSet(Mathf.Sin(timer / duration * Mathf.PI * 2f).Remap(-1f, 1f, 0.5f, 1f));
                timer += Time.deltaTime;
                yield return null;
            }
        }
        // Reached about 1.5 s after the warning appears. If the stage is left sooner, the routine
        // stops and the next stage change in SetupSequence resets button visibility anyway.
        setupSequence.ForwardVisible = true;
        scanRoutine = null;
    }

    public SetupSequence.SetupStateType StateType => SetupSequence.SetupStateType.Diagnostics;
}
