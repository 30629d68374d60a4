/*
 * Shows the result of a solution test run in the sidebar. BuildPanelFromCustomData compares time
 * and energy with the records, then fills either the error list or the resource-recovery rows and
 * unrecycled-particle icons. OnPanelEnter plays an intro sequence that reveals the rows from
 * recoverGroups one by one, then shows Retry and, if the minimums were met, Accept. Accept writes
 * finish flags, records, unlocks and resources to the save, then StoreResources animates the valid
 * rows, shows unlock popups and changes game state. Retry resumes the level timer and returns to
 * CargoBayMove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SidebarTestResults : SidebarPanelCustom<SidebarTestResultsData>
{
    /// <summary>
    /// Maps each row made by BuildWindowResults to whether it meets its target. The intro sequence
    /// reads it in enumeration order, and StoreResources animates only the rows marked true. It is
    /// cleared on every build and on exit.
    /// </summary>
    private Dictionary<ResourceRecoverGroup, bool> recoverGroups = new Dictionary<ResourceRecoverGroup, bool>();
    [SerializeField]
    private RectTransform areaResults;
    [SerializeField]
    private RectTransform areaErrors;
    [SerializeField]
    private RectTransform groupRecycled;
    [SerializeField]
    private RectTransform groupUnrecycled;
    [SerializeField]
    private ResourceRecoverGroup recycleIconPrefab;
    [SerializeField]
    private Button buttonAccept;
    [SerializeField]
    private Button buttonRetry;
    [SerializeField]
    private ParticleIcon particleIconPrefab;
    [SerializeField]
    private ScrollRect recycledScrollWindow;
    [SerializeField]
    private RectTransform errorMessagePrefab;
    [SerializeField]
    private Text timerText;
    [SerializeField]
    private Text energyText;
    [SerializeField]
    private Image changeMarkerTime;
    [SerializeField]
    private Image changeMarkerEnergy;
    [SerializeField]
    private Canvas errorMessageWorldPrefab;
    /// <summary>
    /// Pool of world-space error labels. GetErrorCanvasWorld reuses hidden ones before creating new
    /// ones, and HideErrorMessagesWorld only hides them.
    /// </summary>
    private List<Canvas> errorMessagesWorld = new List<Canvas>();
    [Header("Audio")]
    [SerializeField]
    private AudioClip appearSound02;
    private CameraRailMover cameraMover;
    private GameStateManager stateManager;
    private SidebarTestResultsData currentData;
    private Coroutine windowAnimSequence;
    private bool isAnimating;
    /// <summary>
    /// Decides whether Accept appears when the intro ends. It is false after an error build or when
    /// any minimum is not met.
    /// </summary>
    private bool collectedMinimum = true;
    /// <summary>
    /// Set by StoreResources before each unlock popup and cleared by either popup button, so the
    /// coroutine can wait for the player's choice.
    /// </summary>
    private bool waitingForPopupConfirm;
    /// <summary>
    /// Set only by the "go to bridge" popup button. It is read after all popups to pick the next
    /// state, so one bridge choice is enough.
    /// </summary>
    private bool exitToBridge;

    /// <summary>
    /// Receives the state manager and camera mover through the injection attribute. Retry,
    /// StoreResources and the error buttons use these later.
    /// </summary>
    [SimpleInject(new DependencyHierarchyType[]
    {
        DependencyHierarchyType.DefaultGame
    })]
    private void ReceiveDependencies(GameStateManager stateManager, CameraRailMover cameraMover)
    {
        this.stateManager = stateManager;
        this.cameraMover = cameraMover;
    }

    public override void InitializePanel(SidebarMenu menuManager)
    {
        // The two prefabs are template children that new rows are cloned next to, so they are
        // hidden to keep them out of the list.
        base.gameObject.SetActive(false);
        this.recycleIconPrefab.gameObject.SetActive(false);
        this.particleIconPrefab.gameObject.SetActive(false);
        // Listeners are added here and never removed, so this must run once per panel or each
        // click would fire twice.
        this.buttonAccept.onClick.AddListener(new UnityAction(this.OnClickAccept));
        this.buttonRetry.onClick.AddListener(new UnityAction(this.OnClickRetry));
    }

    public override void OnPanelEnter()
    {
        base.gameObject.SetActive(true);
        // Stops any running sequence so two coroutines never drive the same rows.
        if (this.windowAnimSequence != null)
        {
            base.StopCoroutine(this.windowAnimSequence);
        }
        this.windowAnimSequence = base.StartCoroutine(this.WindowAnimSequence());
    }

    private IEnumerator WindowAnimSequence()
    {
        // While this is true, OnPanelUpdate scrolls the recycled list toward new rows.
        this.isAnimating = true;
        this.buttonRetry.gameObject.SetActive(false);
        this.buttonAccept.gameObject.SetActive(false);
        // All rows are hidden first, so each can then appear in turn.
        foreach (ResourceRecoverGroup item in this.recoverGroups.Keys)
        {
            item.gameObject.SetActive(false);
            item.recoverBar.gameObject.SetActive(false);
        }
        foreach (KeyValuePair<ResourceRecoverGroup, bool> kvp in this.recoverGroups)
        {
            ResourceRecoverGroup currentGroup = kvp.Key;
            currentGroup.gameObject.SetActive(true);
            // Each row shows as valid while it fades in and its bar animates. Its real pass/fail
            // state is applied only after the bar finishes.
            currentGroup.SetValid(true);
            currentGroup.canvasGroup.alpha = 0f;
            yield return null;
            float timer = 0f;
            float fadeDuration = 0.5f;
            while (timer < fadeDuration)
            {
                timer += Time.deltaTime;
                // Alpha is elapsed time divided by 0.5 s, so after 0.25 s the row is half visible.
                currentGroup.canvasGroup.alpha = Mathf.Clamp01(timer / fadeDuration);
                yield return null;
            }
            currentGroup.canvasGroup.alpha = 1f;

            SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, appearSound02);
            yield return new WaitForSeconds(0.2f);
            currentGroup.recoverBar.gameObject.SetActive(true);
            currentGroup.recoverBar.AnimateResult();
            while (currentGroup.recoverBar.IsAnimating())
            {
                yield return null;
            }
            currentGroup.SetValid(kvp.Value);
        }
        yield return new WaitForSeconds(0.25f);
        this.buttonRetry.gameObject.SetActive(true);
        // Retry is always offered. Accept appears only when collectedMinimum is true, so after
        // errors only Retry shows.
        this.buttonAccept.gameObject.SetActive(this.collectedMinimum);
        this.isAnimating = false;
        // Clearing the handle marks the sequence as finished for the next Enter or Accept.
        this.windowAnimSequence = null;
    }
    public override void OnPanelUpdate()
    {
        if (this.isAnimating)
        {
            // Each frame this closes a deltaTime*10 share of the gap to 0, the bottom of a
            // ScrollRect. At 60 fps that is about a sixth per frame, so the view follows rows as
            // they are added.
            this.recycledScrollWindow.verticalNormalizedPosition = Mathf.Lerp(this.recycledScrollWindow.verticalNormalizedPosition, 0f, Time.deltaTime * 10f);
        }
    }
    public override void OnPanelExit()
    {
        if (this.windowAnimSequence != null)
        {
            base.StopCoroutine(this.windowAnimSequence);
        }
        // Only the map is cleared here. The row objects stay under the template's parent until the
        // next results build destroys them.
        this.recoverGroups.Clear();
        this.HideErrorMessagesWorld();
        base.gameObject.SetActive(false);
    }

    public override void BuildPanelFromCustomData(SidebarTestResultsData panelData)
    {
        this.currentData = panelData;
        // An error build adds no rows, so the intro then only waits and shows Retry.
        this.recoverGroups.Clear();
        int solutionTime = panelData.solutionTime;
        int solutionEnergy = panelData.solutionEnergy;
        int recordSolutionTime = panelData.recordSolutionTime;
        int recordSolutionEnergy = panelData.recordSolutionEnergy;
        Color colorBetterScore = ColorReference.colorBetterScore;
        Color colorWorseScore = ColorReference.colorWorseScore;
        Color colorNoChange = Color.white;
        // Lower is better. Below the record gets the better color and an upright marker; above
        // gets the worse color and a marker turned 180°; equal hides the marker and uses white. A
        // time of 90 against a record of 120 counts as better.
        if (solutionTime < recordSolutionTime)
        {
            this.changeMarkerTime.gameObject.SetActive(true);
            this.changeMarkerTime.color = colorBetterScore;
            this.changeMarkerTime.rectTransform.localEulerAngles = Vector3.zero;
            this.timerText.color = colorBetterScore;
            this.timerText.text = TimeUtility.FormatTimerSeconds(panelData.solutionTime);
        }
        else if (solutionTime > recordSolutionTime)
        {
            this.changeMarkerTime.gameObject.SetActive(true);
            this.changeMarkerTime.color = colorWorseScore;
            this.changeMarkerTime.rectTransform.localEulerAngles = new Vector3(0f, 0f, 180f);
            this.timerText.color = colorWorseScore;
            this.timerText.text = TimeUtility.FormatTimerSeconds(panelData.solutionTime);
        }
        else
        {
            this.changeMarkerTime.gameObject.SetActive(false);
            this.timerText.color = colorNoChange;
            this.timerText.text = TimeUtility.FormatTimerSeconds(panelData.solutionTime);
        }
        // Energy follows the same lower-is-better rule as time.
        if (solutionEnergy < recordSolutionEnergy)
        {
            this.changeMarkerEnergy.gameObject.SetActive(true);
            this.changeMarkerEnergy.color = colorBetterScore;
            this.changeMarkerEnergy.rectTransform.localEulerAngles = Vector3.zero;
            this.energyText.color = colorBetterScore;
            this.energyText.text = panelData.solutionEnergy.ToString();
        }
        else if (solutionEnergy > recordSolutionEnergy)
        {
            this.changeMarkerEnergy.gameObject.SetActive(true);
            this.changeMarkerEnergy.color = colorWorseScore;
            this.changeMarkerEnergy.rectTransform.localEulerAngles = new Vector3(0f, 0f, 180f);
            this.energyText.color = colorWorseScore;
            this.energyText.text = panelData.solutionEnergy.ToString();
        }
        else
        {
            this.changeMarkerEnergy.gameObject.SetActive(false);
            this.energyText.color = colorNoChange;
            this.energyText.text = panelData.solutionEnergy.ToString();
        }
        // Errors take precedence: exactly one of the two areas is shown.
        var hasErrors = panelData.errors.Count > 0;
        this.areaResults.gameObject.SetActive(!hasErrors);
        this.areaErrors.gameObject.SetActive(hasErrors);
        if (hasErrors)
            this.BuildWindowErrors(panelData);
        else
            this.BuildWindowResults(panelData);
    }

    private void BuildWindowErrors(SidebarTestResultsData panelData)
    {
        // Errors block Accept for this result, and the intro ends the same way.
        this.collectedMinimum = false;
        this.buttonRetry.gameObject.SetActive(true);
        this.buttonAccept.gameObject.SetActive(false);
        
        // Error entries are siblings of the template under its parent. Every child is hidden,
        // including the template, which can then be reused as the first entry.
        var root = this.errorMessagePrefab.transform.parent;
        foreach (Transform t in root)
        {
            t.gameObject.SetActive(false);
        }

        foreach (var error in panelData.errors)
        {
            this.BuildErrorMessageWorld(error);
            Transform potentialNew = null;
            // Takes the first hidden child. Each reused entry is activated, so the next error gets
            // the next hidden one, and a new instance is made only when none are left. With 3
            // children and 5 errors, 2 are instantiated.
            foreach (Transform t in root)
            {
                if (!t.gameObject.activeSelf)
                {
                    potentialNew = t;
                    break;
                }
            }
            if (potentialNew == null)
            {
                potentialNew = Instantiate(this.errorMessagePrefab);
                potentialNew.SetParent(root, false);
            }
            potentialNew.gameObject.SetActive(true);
            potentialNew.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = UITextUtil.ParseUIText(error.messageKey, error.variableStrings);

            Button errorButton = potentialNew.GetComponent<Button>();
            // Entries are reused across builds, so old focus actions are removed before binding
            // this error's source.
            errorButton.onClick.RemoveAllListeners();
            var source = error.source;
            // Errors without a source get a button that does nothing on click.
            if (error.source != default)
            {
                errorButton.onClick.AddListener(()=> this.FocusCameraOnSolutionItem(source));
            }
        }
    }

    private void FocusCameraOnSolutionItem(SolutionItem solutionItem)
    {
        // The camera target is the item's position moved 3 units toward negative Z.
        this.cameraMover.AnimateTo(solutionItem.transform.position + Vector3.forward * - 3, 0.5f);
    }

    private void BuildWindowResults(SidebarTestResultsData panelData)
    {
        // Success is assumed until a missing or short resource is found.
        this.collectedMinimum = true;

        //Build Resource Recovery
        if (this.currentData.recycledResources == null || this.currentData.recycledResources.Count < 1)
        {
            this.groupRecycled.gameObject.SetActive(false);
            //Check for minimum collectables
            if (this.currentData.currentLevel.minimumToCollect != null && this.currentData.currentLevel.minimumToCollect.Count > 0)
            {
                this.collectedMinimum = false;
            }
        }
        else
        {
            this.groupRecycled.gameObject.SetActive(true);
            // A value of 1 puts the list at its top.
            this.groupRecycled.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1f;
            Transform root = this.recycleIconPrefab.transform.parent;
            // Destroy takes effect later, so childCount and indexes stay stable during this loop.
            // The template itself is skipped.
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                if (child != this.recycleIconPrefab.transform)
                {
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
            // Copies the map so required resources that were never recycled can be added with 0
            // without changing currentData.
            Dictionary<Resource, int> resourceData = new Dictionary<Resource, int>(this.currentData.recycledResources);

            // Each required resource missing from the recycled map gets a zero row and fails the
            // result.
            foreach (MaterialContent minimumResource in this.currentData.currentLevel.minimumToCollect)
            {
                if (!this.currentData.recycledResources.ContainsKey(minimumResource.resource))
                {
                    resourceData.Add(minimumResource.resource, 0);
                    this.collectedMinimum = false;
                }
            }

            foreach (KeyValuePair<Resource, int> kvp in resourceData)
            {
                int maxCollectable = 0;
                int recoverScore = 0;
                int targetScore = 0;
                // maxCollectable is the level's total of this resource, and recoverScore is the
                // amount recycled.
                maxCollectable = this.currentData.currentLevel.GetTotalResourceCount(kvp.Key);
                ResourceRecoverGroup newEntry = Instantiate<ResourceRecoverGroup>(this.recycleIconPrefab);
                newEntry.transform.SetParent(this.recycleIconPrefab.transform.parent, false);
                newEntry.gameObject.SetActive(true);
                newEntry.TargetResource = kvp.Key;
                newEntry.dataArea.gameObject.SetActive(true);
                newEntry.storageArea.gameObject.SetActive(false);
                recoverScore = kvp.Value;
                // Every minimum entry for this resource adds to the target. With entries of 3 and
                // 2 and 4 recycled, the target is 5 and the row fails.
                foreach (MaterialContent minimumResource in this.currentData.currentLevel.minimumToCollect)
                {
                    if (minimumResource != null && minimumResource.resource == kvp.Key)
                    {
                        targetScore += minimumResource.amount;
                    }
                }
                newEntry.recoverScore = recoverScore;
                newEntry.targetScore = targetScore;
                newEntry.maxCollectable = maxCollectable;
                // When the level holds none of this resource, the bar gets a zero target and zero
                // maximum.
                if (maxCollectable > 0)
                {
                    newEntry.recoverBar.SetData(recoverScore, targetScore, maxCollectable);
                }
                else
                {
                    newEntry.recoverBar.SetData(recoverScore, 0, 0);
                }
                // The row counts as valid when it meets its target. A resource with no minimum has
                // a target of 0, so it always passes; a row below its target blocks Accept.
                this.recoverGroups.Add(newEntry, recoverScore >= targetScore);
                if (recoverScore < targetScore) this.collectedMinimum = false;
            }
        }
        //Build unrecovered icons
        if (this.currentData.unrecycledParticles == null || this.currentData.unrecycledParticles.Count < 1)
        {
            this.groupUnrecycled.gameObject.SetActive(false);
            return;
        }
        this.groupUnrecycled.gameObject.SetActive(true);
        this.groupUnrecycled.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1f;
        Transform root2 = this.particleIconPrefab.transform.parent;
        // Same deferred cleanup as the recycled rows, keeping only the template.
        for (int j = 0; j < root2.childCount; j++)
        {
            Transform child2 = root2.GetChild(j);
            if (child2 != this.particleIconPrefab.transform)
            {
                UnityEngine.Object.Destroy(child2.gameObject);
            }
        }
        foreach (ParticleData particleData in this.currentData.unrecycledParticles)
        {
            ParticleIcon newEntry2 = Instantiate<ParticleIcon>(this.particleIconPrefab);
            newEntry2.transform.SetParent(this.particleIconPrefab.transform.parent, false);
            newEntry2.gameObject.SetActive(true);
            newEntry2.BuildParticle(particleData);
        }
    }

    private void OnClickAccept()
    {
        // Hiding both buttons stops Accept or Retry from firing while resources are stored.
        this.buttonRetry.gameObject.SetActive(false);
        this.buttonAccept.gameObject.SetActive(false);
        GameTimers.RemoveTimer(this.currentData.currentLevel.name);
        if (this.currentData != null && this.currentData.currentLevel != default)
        {
            var levelName = this.currentData.currentLevel.name;
            // Records mean lower is better, and a negative record means none yet. A record of 120
            // with a solution of 95 becomes 95; a solution of 130 leaves 120.
            GameSave.data.AddLevelFlag(this.currentData.currentLevel.name, LevelFlags.Finished);
            var saveData = GameSave.data.GetLevelSaveData(levelName, false);
            if (saveData != null)
            {
                if (saveData.recordEnergy < 0 || this.currentData.solutionEnergy < saveData.recordEnergy)
                {
                    saveData.recordEnergy = this.currentData.solutionEnergy;
                }
                if (saveData.recordTime < 0 || this.currentData.solutionTime < saveData.recordTime)
                {
                    saveData.recordTime = this.currentData.solutionTime;
                }
            }
            // Each unlocked level gets the Unlocked flag and is added to pingLevelIDs.
            if (this.currentData.currentLevel.unlockedLevels != null)
            {
                foreach (var level in this.currentData.currentLevel.unlockedLevels)
                {
                    if (level != default)
                    {
                        GameSave.data.AddLevelFlag(level.name, LevelFlags.Unlocked);
                        GameSave.data.pingLevelIDs.Add(level.name);
                    }
                }
            }
            if (this.currentData.currentLevel.unlockedKeys != null)
            {
                foreach(var key in this.currentData.currentLevel.unlockedKeys)
                {
                    ProcessorInventory.UnlockProcessor(key);
                }
            }
            if (this.currentData.currentLevel.unlockedShipComponents != null)
            {
                foreach(var part in this.currentData.currentLevel.unlockedShipComponents)
                {
                    if (part != default)
                    {
                        GameSave.data.gameProgressData.AddProgressEntry(part.name);
                    }
                }
            }
        }
        // Every recycled resource goes into the inventory, whatever each row's pass state.
        foreach (KeyValuePair<Resource, int> resourceEntry in this.currentData.recycledResources)
        {
            ResourceInventory.AddResource(resourceEntry.Key, resourceEntry.Value);
        }
        // Saves once, after all flags, records, unlocks and resources are written.
        GameSave.Save();
        if (this.windowAnimSequence != null)
        {
            base.StopCoroutine(this.windowAnimSequence);
        }
        // The store sequence replaces any running intro, using the same handle.
        this.windowAnimSequence = base.StartCoroutine(this.StoreResources());
    }

    private void OnClickRetry()
    {
        this.buttonRetry.gameObject.SetActive(false);
        this.buttonAccept.gameObject.SetActive(false);
        // Retry unpauses the level's timer, returns to the CargoBayMove state and closes the
        // sidebar.
        GameTimers.SetTimerPaused(this.currentData.currentLevel.name, false);
        this.stateManager.GoToState(GameStateManager.GameStateType.CargoBayMove, false);
        SyrotiaSingletonExisting<SidebarMenu>.use.ShowPanelFromType(SidebarMenu.SidebarPanelType.None);
    }

    private IEnumerator StoreResources()
    {
        // Only rows that met their target play the store animation. Each waits for its own
        // animation, then hides and pauses 0.25 s.
        foreach (KeyValuePair<ResourceRecoverGroup, bool> kvp in this.recoverGroups)
        {
            if (kvp.Value)
            {
                ResourceRecoverGroup currentGroup = kvp.Key;
                currentGroup.DoStoreAnimation(currentGroup.recoverScore);
                while (currentGroup.IsAnimating())
                {
                    yield return null;
                }
                currentGroup.gameObject.SetActive(false);
                yield return new WaitForSeconds(0.25f);
            }
        }
        yield return new WaitForSeconds(0.25f);
        this.exitToBridge = false;
        this.waitingForPopupConfirm = false;
        // One popup appears per unlocked component, one after another. The loop waits until a
        // button callback clears waitingForPopupConfirm.
        if(this.currentData.currentLevel.unlockedShipComponents != null)
        {
            foreach(var part in this.currentData.currentLevel.unlockedShipComponents)
            {
                if (part != null)
                {
                    var message = part.LocalizedName;
                    var content = I2.Loc.LocalizationManager.GetTranslation("shipcomponent_unlockmessage");
                    // The translated text is used as a format string with the component's name as
                    // {0}.
                    content = string.Format(content, message);
                    this.waitingForPopupConfirm = true;
                    PopupCanvas.use.ShowGenericPopup(content, string.Empty
                        , new PopupGeneric.ButtonInfo(I2.Loc.LocalizationManager.GetTranslation("generic_continue"), this.ConfirmedUnlockDefault)
                        , new PopupGeneric.ButtonInfo(I2.Loc.LocalizationManager.GetTranslation("container_gotobridge"), this.ConfirmedUnlockToBridge)
                        );
                    while(this.waitingForPopupConfirm)
                    {
                        yield return null;
                    }
                }
            }
        }
        // The handle is cleared before the sidebar closes and the next state is chosen.
        this.windowAnimSequence = null;
        SyrotiaSingletonExisting<SidebarMenu>.use.ShowPanelFromType(SidebarMenu.SidebarPanelType.None);
        if (this.exitToBridge)
        {
            // The bridge exit clears the current level, activates the section named
            // "Section_Bridge" and enters its entry state.
            SolutionRunner.ForceClearCurrentLevel();
            var section = ShipSectionManager.GetSectionByName("Section_Bridge");
            ShipSectionManager.SetSectionActive(section);
            stateManager.GoToState(section.entryState, false);
        }
        else
        {
            this.stateManager.GoToState(GameStateManager.GameStateType.LevelSelect, false);
        }
    }

    /// <summary>
    /// The Continue button releases the wait in StoreResources and closes the popup.
    /// </summary>
    private void ConfirmedUnlockDefault(PopupPanel panel)
    {
        this.waitingForPopupConfirm = false;
        PopupCanvas.use.RemovePanel(panel);
    }

    /// <summary>
    /// Same as Continue, but also marks the exit to go to the bridge.
    /// </summary>
    private void ConfirmedUnlockToBridge(PopupPanel panel)
    {
        this.exitToBridge = true;
        this.waitingForPopupConfirm = false;
        PopupCanvas.use.RemovePanel(panel);
    }

    /// <summary>
    /// The returned canvas is always active, either a reused hidden one or a new pooled instance.
    /// </summary>
    private Canvas GetErrorCanvasWorld()
    {
        //Re-use existing message thats currently hidden
        foreach (Canvas message in this.errorMessagesWorld)
        {
            if (!message.gameObject.activeSelf)
            {
                message.gameObject.SetActive(true);
                return message;
            }
        }
        //Build new one
        Canvas newMessage = Instantiate(this.errorMessageWorldPrefab);
        this.errorMessagesWorld.Add(newMessage);
        newMessage.gameObject.SetActive(true);
        return newMessage;
    }

    private void HideErrorMessagesWorld()
    {
        foreach (Canvas c in this.errorMessagesWorld)
        {
            c.gameObject.SetActive(false);
        }
    }

    private void BuildErrorMessageWorld(SolutionRunner.SolutionError error)
    {
        Component c = this.GetErrorCanvasWorld();
        c.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = UITextUtil.ParseUIText(error.messageKey, error.variableStrings);
        if (error.source != null)
        {
            // The label sits 2.8 units above the source. Without a source, a reused canvas keeps
            // its last position.
            c.transform.position = error.source.transform.position + Vector3.up * 2.8f;
        }
    }
}
