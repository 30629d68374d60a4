/*
 * Drives the setup flow. BeginSetupSequence gathers every ISetupSequenceState under this object
 * and initializes each. It then plays a two-logo boot animation before entering the first stage.
 * The back and forward buttons step through stageOrder, and each change exits the old state,
 * resets button visibility and enters the new one. States call back through ChangeHeaderLocalized
 * and the button setters, and the header is retyped letter by letter by one routine at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SetupSequence : MonoBehaviour
{
    public enum SetupStateType
    {
        None,
        LanguageSelector,
        Welcome1,
        Welcome2,
        Name,
        Mission,
        Diagnostics,
        CourseOfAction,
        QuestionnaireID
    }

    public interface ISetupSequenceState
    {
        SetupStateType StateType { get; }

        void OnStateInitialize(SetupSequence setupSequence);

        void OnStateEnter();

        void OnStateUpdate();

        void OnStateExit();
    }

    [SerializeField]
    private Image logoAI;
    [SerializeField]
    private Image logoCompany;

    [SerializeField]
    private Text headerText;

    [SerializeField]
    private Button buttonBack;
    [SerializeField]
    private Button buttonForward;

    [SerializeField]
    private AudioClip bootSound1;
    [SerializeField]
    private AudioClip bootSound2;
    [SerializeField]
    private AudioClip firstStateSound;

    /// <summary>
    /// Filled once by BeginSetupSequence, keyed by each state's own StateType.
    /// </summary>
    private Dictionary<SetupStateType, ISetupSequenceState> stateDictionary = new Dictionary<SetupStateType, ISetupSequenceState>();

    private Coroutine headerUpdateRoutine;

    private ISetupSequenceState currentState;

    /// <summary>
    /// Stays -1 until the boot animation reaches SetStage(0), which keeps both buttons hidden
    /// during boot.
    /// </summary>
    private int currentStateIndex = -1;

    private AudioSource headerWriteSoundSource;

    /// <summary>
    /// None and QuestionnaireID are not in this order, so states of those types are initialized but
    /// never entered by stepping.
    /// </summary>
    private SetupStateType[] stageOrder = new SetupStateType[7]
    {
        SetupStateType.LanguageSelector,
        SetupStateType.Welcome1,
        SetupStateType.Welcome2,
        SetupStateType.Name,
        SetupStateType.Mission,
        SetupStateType.Diagnostics,
        SetupStateType.CourseOfAction
    };

    /// <summary>
    /// Out-of-range indexes map to the first or last stage, so -1 reads as LanguageSelector.
    /// </summary>
    private SetupStateType CurrentStateType
    {
        get
        {
            if (currentStateIndex < 0)
            {
                return stageOrder[0];
            }
            if (currentStateIndex >= stageOrder.Length)
            {
                return stageOrder[stageOrder.Length - 1];
            }
            return stageOrder[currentStateIndex];
        }
    }

    /// <summary>
    /// These write-only setters pass straight through to the buttons. UpdateButtons resets
    /// visibility on each stage change, but interactable stays as the last state set it.
    /// </summary>
    public bool ForwardInteractable
    {
        set
        {
            buttonForward.interactable = value;
        }
    }

    public bool ForwardVisible
    {
        set
        {
            buttonForward.gameObject.SetActive(value);
        }
    }

    public bool BackInteractable
    {
        set
        {
            buttonBack.interactable = value;
        }
    }

    public bool BackVisible
    {
        set
        {
            buttonBack.gameObject.SetActive(value);
        }
    }

    private void Start()
    {
        buttonBack.onClick.AddListener(DecreaseState);
        buttonForward.onClick.AddListener(IncreaseState);
    }

    public void BeginSetupSequence()
    {
        // Passing true includes inactive children. Dictionary.Add throws if two states share a
        // StateType, and it would also throw on a second call because every key would be added
        // again.
        ISetupSequenceState[] componentsInChildren = gameObject.GetComponentsInChildren<ISetupSequenceState>(true);
        foreach (ISetupSequenceState iSetupSequenceState in componentsInChildren)
        {
            stateDictionary.Add(iSetupSequenceState.StateType, iSetupSequenceState);
        }
        // All states are initialized, and so hide themselves, before any of them is entered.
        foreach (ISetupSequenceState value in stateDictionary.Values)
        {
            value.OnStateInitialize(this);
        }
        StartCoroutine(SetupSequenceRoutine());
    }

    private IEnumerator SetupSequenceRoutine()
    {
        UpdateButtons();
        logoAI.gameObject.SetActive(false);
        logoCompany.gameObject.SetActive(false);
        ChangeHeaderLocalized(string.Empty);
        yield return new WaitForSeconds(0.5f);
        logoCompany.gameObject.SetActive(true);
        float duration = 1.5f;
        float timer = 0f;
        // Only the alpha changes, so logoCompany keeps its own tint here and at the fade-out.
        logoCompany.color = logoCompany.color.aSet(0f);
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, bootSound1);
        while (timer < duration)
        {
            logoCompany.color = logoCompany.color.aSet(timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        // duration stays 1 s for both the logoCompany fade-out and the logoAI fade-in that
        // follows.
        duration = 1f;
        timer = 0f;
        while (timer < duration)
        {
            logoCompany.color = logoCompany.color.aSet(1f - timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        logoCompany.color = logoCompany.color.aSet(0f);
        logoCompany.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        logoAI.gameObject.SetActive(true);
        timer = 0f;
        logoAI.color = logoAI.color.aSet(0f);
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, bootSound2);
        while (timer < duration)
        {
            logoAI.color = logoAI.color.aSet(timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        logoAI.color = logoAI.color.aSet(1f);
        yield return new WaitForSeconds(0.5f);
        // The Animator's atTop flag is set 0.5 s after logoAI is fully shown, and the first stage
        // starts 1.5 s later.
        logoAI.GetComponent<Animator>().SetBool("atTop", value: true);
        yield return new WaitForSeconds(1.5f);
        SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, firstStateSound);
        SetStage(0);
    }

    /// <summary>
    /// An empty key types an empty header, which clears it. A missing key logs an error and leaves
    /// the current header and its typing untouched.
    /// </summary>
    public void ChangeHeaderLocalized(string key)
    {
        string text = string.Empty;
        if (!string.IsNullOrEmpty(key) && !I2.Loc.LocalizationManager.TryGetTranslation(key, out text))
        {
            Debug.LogError("[" + this + "] Localization key not found: " + key);
        }
        else
        {
            ChangeHeaderDirect(text);
        }
    }

    /// <summary>
    /// Stopping the previous routine first means a quick stage change never interleaves two
    /// headers.
    /// </summary>
    public void ChangeHeaderDirect(string newText)
    {
        if (headerUpdateRoutine != null)
        {
            StopCoroutine(headerUpdateRoutine);
        }
        headerUpdateRoutine = StartCoroutine(HeaderUpdateRoutine(newText));
    }

    /// <summary>
    /// Same typing rule as the course-of-action lines: 0.025 s per non-whitespace character, with
    /// spaces added instantly.
    /// </summary>
    private IEnumerator HeaderUpdateRoutine(string newText)
    {
        headerText.text = string.Empty;
        WaitForSeconds letterInterval = new WaitForSeconds(0.025f);
        for (int i = 0; i < newText.Length; i++)
        {
            char c = newText[i];
            headerText.text += c.ToString();
            if (!char.IsWhiteSpace(c))
            {
                yield return letterInterval;
            }
        }
        headerUpdateRoutine = null;
    }

    /// <summary>
    /// The old state exits before UpdateButtons, and the new one enters after it, so button changes
    /// a state makes on entry override the defaults.
    /// </summary>
    private void SetStage(int stageIndex)
    {
        currentStateIndex = stageIndex;
        currentStateIndex = Mathf.Clamp(currentStateIndex, 0, stageOrder.Length - 1);
        ISetupSequenceState iSetupSequenceState = null;
        SetupStateType setupStateType = stageOrder[stageIndex];
        // If no state was registered for that stage type, currentState becomes null and the stage
        // shows only the buttons.
        foreach (KeyValuePair<SetupStateType, ISetupSequenceState> item in stateDictionary)
        {
            if (item.Key == setupStateType)
            {
                iSetupSequenceState = item.Value;
                break;
            }
        }
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = iSetupSequenceState;
        UpdateButtons();
        if (currentState != null)
        {
            currentState.OnStateEnter();
        }
    }

    private void UpdateButtons()
    {
        // Back shows from index 1 on. Forward hides on index 6, CourseOfAction, which moves on
        // through its own control button.
        buttonBack.gameObject.SetActive(currentStateIndex >= 1);
        buttonForward.gameObject.SetActive(currentStateIndex >= 0 && currentStateIndex < stageOrder.Length - 1);
    }

    private void IncreaseState()
    {
        SetStage(currentStateIndex + 1);
    }

    private void DecreaseState()
    {
        SetStage(currentStateIndex - 1);
    }
}
