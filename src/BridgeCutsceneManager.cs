/*
 * Runs the bridge's one-time intro cutscene from save progress and shows repair junk based on how
 * many levels are finished. RunCutScenes first resets the scene with ClearAllCutScenes. When the
 * saved bridge cutscene progress is 0, it writes 1, saves, and starts IntroCoroutine. The progress
 * is stored as soon as the coroutine starts, so the intro counts as played before it ends. The
 * coroutine goes through its steps in order, waiting on fixed delays, talk bubbles finishing, and
 * path-finder arrival callbacks that set the shared destinationReached flag. UpdateCleanupState
 * works on its own and hides one junk root for every five finished levels.
 */
using System.Collections;
using UnityEngine;
using ALTALIA.Save;
using I2.Loc;

public class BridgeCutsceneManager : MonoBehaviour
{
    /// <summary>
    /// Shared arrival flag for both the memo's and the bot's path finders. Each TravelTo is
    /// followed by setting it to false, OnDestinationReached sets it to true, and the coroutine
    /// polls it every frame. It starts true so nothing appears to be waiting before any travel
    /// begins.
    /// </summary>
    private bool destinationReached = true;

    [SerializeField]
    private Animator bobAnimator;

    [SerializeField]
    private Transform bobRubbleParentPoint;
    [SerializeField]
    private Transform bobRubble;
    [SerializeField]
    private Transform bobStuckPoint;

    [SerializeField]
    private MemoNode memoNode;
    [SerializeField]
    private Transform memoEnterPoint;

    [SerializeField]
    private Animator trapDoorAnimator;

    [SerializeField]
    private CharacterTalkBubble bobTalkBubble;

    [SerializeField]
    private Transform[] memoExplorePoints;

    [SerializeField]
    private Transform cameraParent;

    [SerializeField]
    private MemoPathFinder bobNavMeshAgent;

    [SerializeField]
    private Transform byScreenPosition;

    [SerializeField]
    private ProgressionUI progressionUI;

    [SerializeField]
    private Sprite memoAskCargoBaySprite;

    [SerializeField]
    private SelectableBridgeConsole bridgeConsoleSelectable;

    [SerializeField]
    private Transform[] fixableJunkRoots;

    [SerializeField]
    private AudioClip[] memoCuriousSounds;

    [SerializeField]
    private Sprite memoTalkIconWrong;
    [SerializeField]
    private Sprite memoTalkIconRight;

    [SerializeField]
    private BobSimpleHeadLookAt bobSimpleHeadLookAt;

    /// <summary>
    /// Stays null until ReceiveDependencies runs. IntroCoroutine checks for null before hiding or
    /// restoring it.
    /// </summary>
    private InGameUI inGameUI;

    [SimpleInject]
    private void ReceiveDependencies(InGameUI inGameUI)
    {
        this.inGameUI = inGameUI;
    }

    public void RunCutScenes()
    {
        // Resets the scene every time, even when no cutscene plays, so the bridge always starts
        // from the same resting setup.
        ClearAllCutScenes();

        int progress = GameSave.data.gameProgressData.bridgeCutsceneProgress;
        bool writeToSave = false;
        // Only progress 0 starts the intro. With any other value the scene stays as cleared and
        // nothing is saved.
        if (progress == 0)
        {
            writeToSave = true;
            progress = 1;
            PlayIntroCutScene();
        }

        // Progress is saved right after the coroutine is started, not when it finishes.
        if (writeToSave)
        {
            GameSave.data.gameProgressData.bridgeCutsceneProgress = progress;
            GameSave.Save();
        }
    }

    public void UpdateCleanupState()
    {
        // Counts the saved levels that have the Finished flag.
        int postsFinished = 0;
        foreach(LevelSaveData level in GameSave.data.savedLevels)
        {
            if (level.HasFlag(LevelFlags.Finished))
            {
                postsFinished++;
            }
        }

        // Hides one junk root for every five finished levels, rounded down. For example, 12
        // finished gives floor(2.4) = 2, so roots 0 and 1 are hidden and the rest are shown. 4
        // finished gives 0, so all are shown.
        int maxJunkToShow = Mathf.FloorToInt((float)postsFinished / 5);
        for (int i = 0; i < fixableJunkRoots.Length; i++)
        {
            if (i < maxJunkToShow)
            {
                fixableJunkRoots[i].gameObject.SetActive(false);
            }
            else
            {
                fixableJunkRoots[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Puts back the objects the intro changes: hides the rubble, closes the trap door, hides the
    /// bot's bubble, turns the bot's pathing back on, shows the progression UI in Normal mode, and
    /// unlocks the console. It also makes the memo unselectable, and nothing here turns that back
    /// on.
    /// </summary>
    public void ClearAllCutScenes()
    {
        bobRubble.gameObject.SetActive(false);
        trapDoorAnimator.SetBool("open", false);
        // The bubble sits 1.83 units above the bot. The intro uses the same offset again before
        // the bot first speaks.
        bobTalkBubble.transform.position = bobAnimator.transform.position + Vector3.up * 1.83f;
        bobTalkBubble.Hide();
        bobNavMeshAgent.PathFindingActive = true;
        progressionUI.gameObject.SetActive(true);
        progressionUI.SetMode(ProgressionUI.ProgressionUIMode.Normal);
        bridgeConsoleSelectable.UnforceUnselectable();
        memoNode.Selectable.selectable = false;
    }

    public void PlayIntroCutScene()
    {
        // Returns at once. The sequence continues over later frames.
        StartCoroutine(IntroCoroutine());
    }

    private IEnumerator IntroCoroutine()
    {
        Debug.Log("[" + this + "] Playing bridge intro scene. =================================");
        // Switches to the cutscene audio snapshot over 1 second. The end of the coroutine switches
        // back to Main.
        SyrotiaAudio.TransitionToSnapShot("Cutscene", 1f);

        // Empty helper object used as the bot's head-look target. It is moved with iTween between
        // the memo and the camera.
        Transform bobLookAtTrackTarget = new GameObject("CutSceneBobLookAt").transform;

        yield return null;
        // Runs after a one-frame wait, and locks the console until ClearAllCutScenes unlocks it.
        bridgeConsoleSelectable.ForceUnselectable();

        if (inGameUI != null)
        {
            inGameUI.gameObject.SetActive(false);
        }

        progressionUI.gameObject.SetActive(false);
        progressionUI.SetUIEnabled(false);

        // Attaches the rubble to the parent point with a fixed local pose, so it sits on the bot
        // while the bot is stuck.
        bobRubble.gameObject.SetActive(true);
        bobRubble.parent = bobRubbleParentPoint;
        bobRubble.transform.localPosition = new Vector3(-0.088f, -0.043f, 0.342f);
        bobRubble.transform.localEulerAngles = new Vector3(0.6877705f, 84.4389f, 93.25618f);
        
        bobAnimator.transform.position = bobStuckPoint.position;
        
        // Memo pathing is off while it is placed at the entry point and moved up and down by
        // tweens. It is turned back on once it has landed.
        memoNode.PathFinder.PathFindingActive = false;
        memoNode.transform.position = memoEnterPoint.transform.position;

        bobAnimator.SetBool("stuck", true);

        bobNavMeshAgent.PathFindingActive = false;

        // Timing of the entrance: after 2s the trap opens, after 1s more the memo rises to y 1.5
        // over 1s, after 0.3s the trap closes, and after 0.8s the memo drops to y 0.
        yield return new WaitForSeconds(2f);

        trapDoorAnimator.SetBool("open", true);

        yield return new WaitForSeconds(1f);

        memoNode.gameObject.MoveTo(memoNode.transform.position.ySet(1.5f)).Time(1f).EaseType(iTween.EaseType.easeOutBack).Execute();
        
        yield return new WaitForSeconds(0.3f);

        trapDoorAnimator.SetBool("open", false);

        yield return new WaitForSeconds(0.8f);

        memoNode.gameObject.MoveTo(memoNode.transform.position.ySet(0)).Time(1f).EaseType(iTween.EaseType.easeOutBack).Execute();
        
        yield return new WaitForSeconds(0.4f);

        memoNode.PathFinder.PathFindingActive = true;

        // Visits each explore point in order. After every point except the last, it plays the next
        // curious sound and wraps to the first. With 4 points and 2 sounds, the clips play as 0,
        // 1, 0. At least one sound is needed when there are two or more points.
        int curiousSoundIndex = 0;
        for (int i = 0; i < memoExplorePoints.Length; i++)
        {
            memoNode.PathFinder.TravelTo(memoExplorePoints[i].position, OnDestinationReached);
            // The flag is reset after TravelTo. The arrival callback only fires from the path
            // finder's Update in a later frame, so the reset cannot hide an arrival.
            destinationReached = false;

            while (!destinationReached)
            {
                yield return null;
            }

            if (i < memoExplorePoints.Length - 1)
            {
                SyrotiaAudio.PlayOneShot3D(
                    AudioMixerGroupType.Effects,
                    memoCuriousSounds[curiousSoundIndex],
                    memoNode.transform.position
                );
                curiousSoundIndex++;
                if (curiousSoundIndex >= memoCuriousSounds.Length)
                {
                    curiousSoundIndex = 0;
                }
            }
        }

        memoNode.Animator.SetTrigger("scared");
        yield return new WaitForSeconds(0.6f);

        // Approach bot and pick up rubble
        IMemoHoldable rubbleHoldable = bobRubble.GetComponent<IMemoHoldable>();
        // Every travel below uses the same TravelTo, reset flag, poll each frame pattern.
        memoNode.PathFinder.TravelTo(bobAnimator.transform.position, OnDestinationReached);
        destinationReached = false;

        while (!destinationReached)
        {
            yield return null;
        }

        memoNode.EnvironmentInteraction.PickUp(rubbleHoldable);

        yield return new WaitForSeconds(3f);

        // walk back to where we came from
        memoNode.PathFinder.TravelTo(memoExplorePoints[3].position, OnDestinationReached);
        destinationReached = false;
        while (!destinationReached)
        {
            yield return null;
        }

        memoNode.EnvironmentInteraction.DropHolding();
        // Waits for the drop action to finish before the bot is freed.
        while (memoNode.EnvironmentInteraction.IsDoingAction)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        bobAnimator.SetBool("stuck", false);

        memoNode.EnvironmentInteraction.LookHappyAt(bobAnimator.transform);
        // Sends the memo to the point halfway between the bot and its current position.
        memoNode.EnvironmentInteraction.TravelTo(Vector3.Lerp(bobAnimator.transform.position, memoNode.transform.position, 0.5f));

        yield return new WaitForSeconds(7.5f);

        // Starts the bot's head tracking toward the helper target and turns off the idle face
        // animation while it talks.
        bobSimpleHeadLookAt.TrackTarget = bobLookAtTrackTarget;
        bobSimpleHeadLookAt.FadeWeightTo(0.95f, 0.5f);
        bobAnimator.SetFloat("IdleFaceAnimationWeight", 0);
        bobLookAtTrackTarget.transform.position = memoNode.Animator.transform.position;
        
        bobTalkBubble.transform.position = bobAnimator.transform.position + Vector3.up * 1.83f;
        // Queues a localized line, then waits each frame until the bubble stops talking. Every
        // later line uses the same wait.
        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk01");
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        memoNode.EnvironmentInteraction.PointAt(cameraParent.position);

        yield return new WaitForSeconds(2f);

        bobLookAtTrackTarget.gameObject.MoveTo(SyrotiaCamera.mainCamera.transform.position).Time(0.4f).EaseType(iTween.EaseType.easeInOutSine).Execute();

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk02");
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        bobLookAtTrackTarget.gameObject.MoveTo(memoNode.Animator.transform.position).Time(0.4f).EaseType(iTween.EaseType.easeInOutSine).Execute();

        memoNode.EnvironmentInteraction.LookAt(bobAnimator.transform.position);
        memoNode.EnvironmentInteraction.ShakeNo();

        // The memo first shows the localized old name in upper case with the wrong icon, then the
        // player's name in upper case with the right icon.
        memoNode.TalkBubble.QueueBubble(LocalizationManager.GetTranslation("bridge_cutscene01_oldname").ToUpper(), memoTalkIconWrong);
        while (memoNode.TalkBubble.IsTalking)
        {
            yield return null;
        }

        memoNode.TalkBubble.QueueBubble(GameSave.data.playerName.ToUpper(), memoTalkIconRight);

        memoNode.EnvironmentInteraction.LookHappyAt(SyrotiaCamera.mainCamera.transform.position);

        while (memoNode.TalkBubble.IsTalking)
        {
            yield return null;
        }

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk03", true, GameSave.data.playerName);
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        bobLookAtTrackTarget.gameObject.MoveTo(SyrotiaCamera.mainCamera.transform.position).Time(0.5f).EaseType(iTween.EaseType.easeInOutSine).Execute();

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk04", true, GameSave.data.playerName);
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        bobSimpleHeadLookAt.FadeWeightTo(0f, 0.5f);

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk05");
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        // The bot's pathing was turned off at the start. It is turned back on here so the bot can
        // walk to the on-screen spot. It reuses the same flag and callback as the memo.
        bobNavMeshAgent.PathFindingActive = true;
        bobNavMeshAgent.TravelTo(byScreenPosition.position, OnDestinationReached);
        destinationReached = false;
        while (!destinationReached)
        {
            yield return null;
        }

        memoNode.EnvironmentInteraction.LookAt(bobNavMeshAgent.transform.position);

        yield return new WaitForSeconds(0.5f);

        // The progression UI comes back in OutsideCamera mode. ClearAllCutScenes later resets it
        // to Normal.
        progressionUI.SetMode(ProgressionUI.ProgressionUIMode.OutsideCamera);
        progressionUI.gameObject.SetActive(true);

        yield return new WaitForSeconds(2f);

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk06", false);
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        // The bot walks back to where it was stuck and turns sad for the next lines.
        bobNavMeshAgent.TravelTo(bobStuckPoint.position, OnDestinationReached);
        destinationReached = false;
        while (!destinationReached)
        {
            yield return null;
        }

        memoNode.EnvironmentInteraction.LookAt(bobNavMeshAgent.transform.position);

        bobAnimator.SetBool("sad", true);

        yield return new WaitForSeconds(3f);

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk07");
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        memoNode.TalkBubble.QueueBubble(memoAskCargoBaySprite);
        while (memoNode.TalkBubble.IsTalking)
        {
            yield return null;
        }

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk08");
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        bobAnimator.SetBool("sad", false);

        bobSimpleHeadLookAt.FadeWeightTo(1f, 0.5f);
        bobLookAtTrackTarget.gameObject.MoveTo(SyrotiaCamera.mainCamera.transform.position).Time(0.4f).EaseType(iTween.EaseType.easeInOutSine).Execute();

        bobTalkBubble.QueueBubbleFromLocalizationKey("bridge_cutscene01_bobtalk09", true, GameSave.data.playerName);
        while (bobTalkBubble.IsTalking)
        {
            yield return null;
        }

        memoNode.EnvironmentInteraction.LookHappyAt(cameraParent.transform);
        bobSimpleHeadLookAt.FadeWeightTo(0f, 0.5f);
        // Fades out head tracking and restores the idle face weight that was set to 0 earlier. The
        // track target is cleared after the 1s wait, once the fade has finished.
        bobAnimator.SetFloat("IdleFaceAnimationWeight", 1f);

        yield return new WaitForSeconds(1f);
        bobSimpleHeadLookAt.TrackTarget = null;

        // Without the in-game UI nothing is re-enabled. Otherwise, after 0.5s, an attention marker
        // is placed on the section button's Icon image.
        if (inGameUI != null)
        {
            inGameUI.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            AttentionDrawer.Create(inGameUI.sectionButton.gameObject.FindComponentInChildren<UnityEngine.UI.Image>(true, "Icon").GetComponent<RectTransform>());
        }
        else
        {
            Debug.LogWarning("Can't enable InGameUI because it's not present. Are we outside of normal gameflow?");
        }

        SyrotiaAudio.TransitionToSnapShot("Main", 1f);
    }

    private void OnDestinationReached()
    {
        // Used as the arrival callback for both path finders, which is why one flag serves both
        // characters.
        destinationReached = true;
    }
}
