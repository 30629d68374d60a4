/*
 * Plays the scripted intro in which the Memo is woken, fixes a camera, guides the player through
 * repairing a power panel and leaves through a trap door. One coroutine, WakeUpRoutine, runs the
 * whole scene. It alternates fixed waits, iTween path moves and actions queued on the Memo's
 * EnvironmentInteraction, then waits for those actions to finish. It pauses for player input
 * twice: once for the activate button, which sets memoActive through OnActivateMemo, and once for
 * the power panel to stop being broken. At the end it saves that the intro was played and points
 * the player to section select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using UnityEngine.UI;
using ALTALIA.Save;

using I2.Loc;

public class MemoIntroSequence : MonoBehaviour
{
    [SerializeField]
    private MemoNode memoNode;
    [SerializeField]
    private RuntimeAnimatorController cutSceneController;
    [SerializeField]
    private RuntimeAnimatorController defaultController;
    [SerializeField]
    private Transform underCameraPoint;
    [SerializeField]
    private Animator cameraAnimator;
    [SerializeField]
    private AudioClip hingeSqueak;
    [SerializeField]
    private Volume noiseProcessingVolume;
    [SerializeField]
    private iTweenPath toCameraPath;
    [SerializeField]
    private iTweenPath returnPath;
    [SerializeField]
    private iTweenPath toPowerPanelPath;
    [SerializeField]
    private Animator powerPanelAnimator;
    [SerializeField]
    private SelectableBrokenEquipment brokenPowerPanel;
    [SerializeField]
    private DoorOpener doorOpener;
    [SerializeField]
    private Transform exitPoint;
    [SerializeField]
    private Transform exitPointLook;
    [SerializeField]
    private Animator trapDoorAnimator;
    [SerializeField]
    private Light hallwayLight;
    [SerializeField]
    private Transform trapDoorExit;

    private InGameUI inGameUI;
    private SelectionManager selectionManager;
    private GameStateManager gameStateManager;
    private bool memoActive = false;

    /// <summary>
    /// Dependency resolution for the MemoIntro hierarchy is requested before the routine starts,
    /// because the routine reads the injected UI, selection and state managers on its first lines.
    /// </summary>
    void Start()
    {
        DependencyInjection.ResolveAllDependencies(DependencyHierarchyType.MemoIntro);
        StartCoroutine(WakeUpRoutine());
    }

    [SimpleInject(DependencyHierarchyType.MemoIntro)]
    void Inject(InGameUI inGameUI, SelectionManager selectionManager, GameStateManager gameStateManager)
    {
        this.inGameUI = inGameUI;
        this.selectionManager = selectionManager;
        this.gameStateManager = gameStateManager;
    }

    IEnumerator WakeUpRoutine()
    {
        // Every section button, including inactive ones, loses its existing listeners and loads
        // the main scene instead.
        foreach (var btn in inGameUI.SectionSelector.GetButtonRoot().GetComponentsInChildren<ShipSectionButton>(true))
        {
            btn.button.onClick.RemoveAllListeners();
            btn.button.onClick.AddListener(GoToNextScene);
        }
        inGameUI.SectionSelector.GetExitButton().gameObject.SetActive(false);

        gameStateManager.Initialize(DependencyHierarchyType.MemoIntro);
        gameStateManager.GoToState(GameStateManager.GameStateType.CutScene, false);
        brokenPowerPanel.selectable = false;
        inGameUI.gameObject.SetActive(false);
        memoNode.Animator.runtimeAnimatorController = cutSceneController;
        memoNode.PathFinder.PathFindingActive = false;
        memoNode.MemoFloat.Strength = 0.0f;
        memoNode.Animator.Play("Base.TrashcanLoop");
        hallwayLight.gameObject.SetActive(false);
        
        doorOpener.SetForceClose(true);

        // The Memo's sphere collider is widened to 1.4 while it waits to be activated. The
        // original radius is kept and restored once activation arrives.
        SphereCollider memoCollider = memoNode.transform.Find("FloatRoot").GetComponent<SphereCollider>();
        float colliderRadius = memoCollider.radius;
        memoCollider.radius = 1.4f;
        memoNode.Selectable.selectable = true;
        SyrotiaSingletonExisting<MemoMenu>.use.SetOnOffMode();
        SyrotiaSingletonExisting<MemoMenu>.use.onActivateButtonClicked += OnActivateMemo;

        // Polls once per frame until OnActivateMemo sets the flag.
        while (!memoActive)
        {
            yield return null;
        }

        memoNode.Selectable.selectable = false;
        SyrotiaSingletonExisting<MemoMenu>.use.SetDefaultMode();
        selectionManager.ClearSelection();
        memoCollider.radius = colliderRadius;

        // Unsubscribes so later activate clicks no longer reach this sequence.
        SyrotiaSingletonExisting<MemoMenu>.use.onActivateButtonClicked -= OnActivateMemo;
        yield return new WaitForSeconds(1.0f);
        memoNode.Animator.Play("Base.TrashcanWakeUp");
        yield return new WaitForSeconds(7.5f);
        // Raises the float strength from 0 toward 1, which lifts the Memo into its hover.
        memoNode.MemoFloat.FadeStrength(1.0f, 1.0f);
        yield return new WaitForSeconds(0.5f);
        memoNode.Animator.CrossFade("Base.CameraFix", 0.1f);
        yield return new WaitForSeconds(4.0f);
        memoNode.gameObject.MoveTo(toCameraPath.nodes.ToArray()).MoveToPath(true).OrientToPath(true).Axis("y").IsLocal(false).Time(1.5f).EaseType(iTween.EaseType.easeInOutQuad).Execute();
        yield return new WaitForSeconds(3.0f);
        memoNode.transform.rotation = underCameraPoint.rotation;
        memoNode.Animator.Play("Base.CameraFixRotate");
        // Runs alongside the rest of the routine: it clears the camera noise effect while the fix
        // animation plays.
        StartCoroutine(FixCameraNoise());
        cameraAnimator.SetBool("fix", true);
        yield return new WaitForSeconds(0.5f);
        SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, hingeSqueak, cameraAnimator.transform.position);
        yield return new WaitForSeconds(7.5f);
        memoNode.gameObject.MoveTo(returnPath.nodes.ToArray()).OrientToPath(true).Axis("y").IsLocal(false).Time(1.5f).EaseType(iTween.EaseType.easeInOutQuad).Execute();
        // The default controller returns once the cutscene animations are over.
        memoNode.Animator.runtimeAnimatorController = defaultController;
        yield return new WaitForSeconds(1.0f);

        // Generate iron and plastic for repairing
        ResourceInventory.AddResource("resource_iron", 10);
        ResourceInventory.AddResource("resource_plastic", 10);

        powerPanelAnimator.SetBool("broken", true);
        doorOpener.SetForceClose(false);
        doorOpener.broken = true;
        inGameUI.gameObject.SetActive(true);
        inGameUI.SetMode(InGameUI.InGameUIGroup.GameMain);
        inGameUI.sectionButton.gameObject.SetActive(false);
        inGameUI.levelSelectButton.gameObject.SetActive(false);
        inGameUI.exitButton.gameObject.SetActive(false);
        inGameUI.SidebarMenu.HideAll();

        yield return new WaitForSeconds(0.2f);
        memoNode.Animator.SetTrigger("scared");

        yield return new WaitForSeconds(1.8f);
        memoNode.gameObject.MoveTo(toPowerPanelPath.nodes.ToArray()).MoveToPath(true).OrientToPath(true).Axis("y").LookAhead(0.1f).LookTime(0.1f).IsLocal(false).Time(1.5f).EaseType(iTween.EaseType.easeInOutQuad).Execute();

        yield return new WaitForSeconds(1.5f);

        // Both calls add to the same queue, so the point finishes before the confused look begins.
        // The loop below waits until the whole chain is done.
        memoNode.EnvironmentInteraction.PointAt(powerPanelAnimator.transform.position);
        memoNode.EnvironmentInteraction.LookConfusedAt(cameraAnimator.transform.position);
        while (memoNode.EnvironmentInteraction.IsDoingAction)
        {
            yield return null;
        }

        selectionManager.ClearSelection();
        // The player now selects and repairs the panel. The loop continues only when IsBroken
        // turns false.
        brokenPowerPanel.selectable = true;

        memoNode.Selectable.selectable = true;
        memoNode.PathFinder.PathFindingActive = true;
        while (brokenPowerPanel.IsBroken)
        {
            yield return null;
        }
        memoNode.Selectable.selectable = false;
        doorOpener.broken = false;

        // WaitForSeconds runs on scaled time, so a time scale of 1 makes the following waits last
        // their stated seconds.
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(2.0f);

        memoNode.EnvironmentInteraction.TravelTo(exitPoint.position);
        memoNode.EnvironmentInteraction.LookAt(exitPointLook.position);

        while (memoNode.EnvironmentInteraction.IsDoingAction)
        {
            yield return null;
        }

        hallwayLight.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        memoNode.EnvironmentInteraction.TravelTo(exitPointLook.position);

        while (memoNode.EnvironmentInteraction.IsDoingAction)
        {
            yield return null;
        }

        // Passing false lets the Memo also tilt toward the trap door. This chain is not awaited,
        // so the door opens while the look is still running.
        memoNode.EnvironmentInteraction.LookConfusedAt(trapDoorAnimator.transform.position, false);

        yield return new WaitForSeconds(1.0f);
        trapDoorAnimator.SetBool("open", true);
        yield return new WaitForSeconds(1.0f);
        // Path finding is switched off before the iTween move to trapDoorExit, as it was during
        // the earlier iTween paths.
        memoNode.PathFinder.PathFindingActive = false;
        yield return new WaitForSeconds(0.1f);
        memoNode.gameObject.MoveTo(trapDoorExit.position).Time(1.0f).EaseType(iTween.EaseType.easeInBack).Execute();
        
        yield return new WaitForSeconds(1.0f);


        // Records that the intro was played and writes the save.
        GameSave.data.gameProgressData.introPlayed = true;
        GameSave.Save();

        inGameUI.sectionButton.gameObject.SetActive(true);
        inGameUI.sectionButton.interactable = true;
        inGameUI.sectionButton.onClick.AddListener(GoToSectionSelect);
        // After the intro only Section_Bridge is left accessible.
        ShipSectionManager.SetAllSectionsAccessible(false);
        ShipSectionManager.SetSectionAccessible(ShipSectionManager.GetSectionByName("Section_Bridge"), true);

        // The translated hint text has the player's name formatted into it.
        string hintText = string.Format(LocalizationManager.GetTranslation("intro_shipsections"), GameSave.data.playerName);
        string headerText = LocalizationManager.GetTranslation("intro_shipsections_header").ToUpper();

        PopupCanvas.use.ShowGenericPopup(
                hintText,
                headerText,
                new PopupGeneric.ButtonInfo(
                    LocalizationManager.GetTranslation("generic_ok"),
                    OnButtonClick
                    )
            );

    }

    /// <summary>
    /// Removes the popup, then adds a transparency pulse and an attention marker to the section
    /// button's child Image found with "Icon", including disabled children.
    /// </summary>
    private void OnButtonClick(PopupGeneric popup)
    {
        PopupCanvas.use.RemovePanel(popup);

        inGameUI.sectionButton.gameObject.FindComponentInChildren<Image>(searchDisabled: true, "Icon").gameObject.AddComponent<UIImageTransparencyPulse>(); ;
        AttentionDrawer.Create(inGameUI.sectionButton.gameObject.FindComponentInChildren<Image>(searchDisabled: true, "Icon").GetComponent<RectTransform>());


    }

    private void GoToSectionSelect()
    {
        gameStateManager.GoToState(GameStateManager.GameStateType.SectionSelect,false);
    }



    /// <summary>
    /// After a 1 second delay, fades the noise volume weight from 1 to 0 over 1.5 seconds. Example:
    /// at 0.75 seconds into the fade the weight is 0.5. A final assignment sets the weight to
    /// exactly 0.
    /// </summary>
    IEnumerator FixCameraNoise()
    {
        yield return new WaitForSeconds(1.0f);
        float timer = 0.0f;
        float duration = 1.5f;
        while (timer < duration)
        {
            timer += Time.deltaTime;
            noiseProcessingVolume.weight = 1.0f - Mathf.Clamp01(timer / duration);
            yield return null;
        }
        noiseProcessingVolume.weight = 0.0f;
    }

    void OnActivateMemo()
    {
        memoActive = true;
    }

    /// <summary>
    /// Opens every section before loading the main scene.
    /// </summary>
    void GoToNextScene()
    {
        ShipSectionManager.SetAllSectionsAccessible(true);
        SceneManager.LoadScene("Internal_Main");

    }
}
