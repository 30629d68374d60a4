/*
 * Drives the level selection screen: each time it is enabled it rebuilds one numbered button per
 * level in the level collection, sets each button's lock state and sprite from the saved level
 * data, and briefly pulses the buttons of levels the save lists as pinged. Clicking a level fills
 * the info panel. The panel shows records when every required processor has been built, and
 * otherwise lists the processors that have not been built. The select, exit and printer buttons
 * hand control to the injected GameStateManager, so ReceiveDependencies must have run before any
 * of them is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using ALTALIA.Save;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{
    [SerializeField] private LevelCollection levelCollection;
    [SerializeField] private Button levelButtonPrefab = null;
    [SerializeField] private Button selectButton = null;
    
    [SerializeField] private RectTransform infoPanel = null;
    
    [SerializeField] private ParticleIcon particleIconPrefab = null;

    [SerializeField] private Sprite fullIcon = null;
    [SerializeField] private Sprite emptyIcon = null;

    [SerializeField] private Button exitButton = null;
    
    [SerializeField] private RectTransform playableArea = null;
    [SerializeField] private RectTransform nonPlayableArea = null;
    
    [SerializeField] private RequiredSolutionItemButton processorIconPrefab = null;

    [SerializeField] private Button printerButton = null;
    
    [SerializeField] private Text recordTime = null;
    [SerializeField] private Text recordEnergy = null;
    
    [SerializeField] private Image originIcon = null;

    /// <summary>
    /// Level chosen by the last level-button click; it stays null until one is clicked, and it is
    /// what the select button loads.
    /// </summary>
    private ContainerContents selectedLevel = null;
    
    private GameStateManager stateManager;
    
    [SimpleInject]
    void ReceiveDependencies(GameStateManager stateManager)
    {
        this.stateManager = stateManager;
    }
    
    // Start is called before the first frame update
    private void Start()
    {
        selectButton.onClick.AddListener(OnSelectButtonClick);
        exitButton.onClick.AddListener(OnExitButtonClick);
        printerButton.onClick.AddListener(OnPrinterButtonClick);

        if (levelCollection != null)
        {
            // Listeners are added here once, while the level buttons are rebuilt in OnEnable on
            // every activation.
            levelCollection.AssignIndices();
        }
    }
    
    // Called when becoming visible
    private void OnEnable()
    {
        // Emptied before rebuilding so only buttons created by this rebuild are pulsed; the old
        // buttons are being destroyed.
        pingedButtons.Clear();
        BuildSelector();
        // Passing null hides the info panel until a level is picked.
        BuildLevelInfoPanel(null);
    }

    private void BuildSelector()
    {
        if (levelCollection == null)
        {
            Debug.LogError($"[{this}] Level collection was null! Could not build level selector.");
            return;
        }
        
        Debug.Log($"[{this}] Rebuilding level selector.");
        
        // The hidden prefab button lives under the same parent as its clones and serves as their
        // template; it is kept while every other child is destroyed.
        Transform buttonRoot = levelButtonPrefab.transform.parent;
        levelButtonPrefab.gameObject.SetActive(false);
        
        // Clear existing buttons
        for (int i = 0; i < buttonRoot.childCount; i++)
        {
            Transform child = buttonRoot.GetChild(i);

            if (child.transform == levelButtonPrefab.transform) continue;
            
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay stable during this loop.
            Destroy(child.gameObject);
        }

        // Position the whole root so that we don't see the building, it's just for procedural generation
        levelButtonPrefab.transform.parent.localPosition = Vector3.zero;
        
        // Instantiate the buttons
        for (int i = 0; i < levelCollection.levels.Length; i++)
        {
            Button newButton = Instantiate(levelButtonPrefab);
            newButton.gameObject.SetActive(true);
            newButton.transform.SetParent(buttonRoot);
            // Labels are 1-based and zero-padded to three digits, so index 4 shows "005". The
            // label is written before the null check, so a null level still gets a numbered button
            // with no click listener and the prefab's interactable state and sprite.
            newButton.GetComponentInChildren<Text>().text = (i + 1).ToString("D3");
            
            ContainerContents level = levelCollection.levels[i];
            if (level == null)
            {
                Debug.LogError($"[{this}] Level at index {i} was null!");
                continue;
            }
            
            // level is declared inside the loop body, so each closure captures its own level
            // rather than the last one.
            newButton.onClick.AddListener(() => { OnLevelButtonClick(level); });
            
            // Get saved data for this level if player completed it before
            LevelSaveData saveData = GameSave.data.GetLevelSaveData(level.name, false);
            
            // Load in the first level as we need something to click on
            if (levelCollection.startLevel != null && levelCollection.startLevel == level)
            {
                // The start level is always clickable, even with no save data; with none, its
                // sprite is left as the prefab's.
                newButton.interactable = true;
                if (saveData != null)
                {
                    // A flag test, as for every other level, so Finished shows the empty icon
                    // whatever other flags are saved with it.
                    if (saveData.HasFlag(LevelFlags.Finished))
                    {
                        newButton.image.sprite = emptyIcon;
                    }
                    else
                    {
                        newButton.image.sprite = fullIcon;
                    }
                }
            }
            else
            {
                SetButtonState(newButton, saveData);
            }
            
            // If this level is pinged, add it to the list of pinged buttons for us to animate
            if (GameSave.data.pingLevelIDs.Contains(level.name))
            {
                pingedButtons.Add(newButton);
            }
        }

        // Stops a pulse routine still running from an earlier build before starting a new one.
        if (pingRoutine != null)
        {
            StopCoroutine(pingRoutine);
        }

        pingRoutine = StartCoroutine(PingButtonRoutine());
    }

    /// <summary>
    /// Handle of the running pulse routine; it is set back to null when the routine finishes, so
    /// BuildSelector only stops a live one.
    /// </summary>
    private Coroutine pingRoutine;
    private List<Button> pingedButtons = new List<Button>();
    
    private IEnumerator PingButtonRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log($"[{this}] Pinging new level buttons.");
        // The ping list is cleared and written to the save here, so each pinged level is pulsed
        // only on the first build that shows it.
        GameSave.data.pingLevelIDs.Clear();
        GameSave.Save();
        
        // Eight pulses of 0.25 s each, so the pulsing lasts about 2 s after the 0.5 s delay.
        int count = 8;
        float stageDuration = 0.25f;
        float timer = 0;
        
        for (int i = 0; i < count; i++)
        {
            timer = 0;
            while (timer < stageDuration)
            {
                timer += Time.deltaTime;
                // fade follows half a sine wave over each pulse: 0 at the start, 1 at 0.125 s and
                // back to 0 at 0.25 s, so the multiplier rises from 1 to 1.25 and back.
                float fade = Mathf.Sin(timer / stageDuration * Mathf.PI);
                foreach (Button pingedButton in pingedButtons)
                {
                    ColorBlock colorBlock = pingedButton.colors;
                    colorBlock.colorMultiplier = 1 + fade * 0.25f;
                    pingedButton.colors = colorBlock;
                }
                yield return null;
            }
            
            foreach (Button pingedButton in pingedButtons)
            {
                ColorBlock colorBlock = pingedButton.colors;
                // The last frame can push timer past stageDuration, so each pulse ends by setting
                // the multiplier back to exactly 1.
                colorBlock.colorMultiplier = 1;
                pingedButton.colors = colorBlock;
            }
        }

        pingRoutine = null;
        yield return null;
    }

    /// <summary>
    /// Locks buttons with no save data and shows fullIcon on them; otherwise the Unlocked flag
    /// decides whether the button can be clicked and the Finished flag swaps in emptyIcon.
    /// </summary>
    private void SetButtonState(Button button, LevelSaveData levelData)
    {
        if (levelData == null)
        {
            button.interactable = false;
            button.image.sprite = fullIcon;
            return;
        }
        
        button.interactable = levelData.HasFlag(LevelFlags.Unlocked);

        if (levelData.HasFlag(LevelFlags.Finished))
        {
            button.image.sprite = emptyIcon;
        }
        else
        {
            button.image.sprite = fullIcon;
        }
    }

    /// <summary>
    /// Pool of particle icons; inactive entries are free for GetParticleIcon to reuse.
    /// </summary>
    private List<ParticleIcon> particleIcons = new List<ParticleIcon>();

    private void OnLevelButtonClick(ContainerContents level)
    {
        selectedLevel = level;
        
        if (selectedLevel == null)
        {
            Debug.LogError($"[{this}] Selected level was null!");
            return;
        }
        
        BuildLevelInfoPanel(selectedLevel);
    }
    
    private void BuildLevelInfoPanel(ContainerContents level)
    {
        if (level == null)
        {
            infoPanel.gameObject.SetActive(false);
            return;
        }
        
        infoPanel.gameObject.SetActive(true);
        
        // Access stays true when the level has no required items; one unbuilt item is enough to
        // deny it.
        bool access = true;
        
        if (level.requiredSolutionItems != null)
        {
            foreach (SolutionItem processorItem in level.requiredSolutionItems)
            {
                if (!ProcessorInventory.ProcessorHasBeenBuilt(processorItem.name))
                {
                    access = false;
                }
            }
        }

        playableArea.gameObject.SetActive(access);
        nonPlayableArea.gameObject.SetActive(!access);
        
        // "???" remains for either record when there is no save data or the stored value is
        // negative.
        string timeString = "???";
        string energyString = "???";

        // Cleared first so a level without an origin logo does not keep the previous level's logo.
        originIcon.overrideSprite = null;
        if (level.origin != null && level.origin.logo != null)
        {
            originIcon.overrideSprite = level.origin.logo;
        }
        
        if (access)
        {
            // Get saved data for this level if player completed it before
            LevelSaveData saveData = GameSave.data.GetLevelSaveData(level.name, false);

            if (saveData != null)
            {
                if (saveData.recordTime >= 0)
                {
                    timeString = TimeUtility.FormatTimerSeconds(saveData.recordTime);
                }

                if (saveData.recordEnergy >= 0)
                {
                    energyString = saveData.recordEnergy.ToString();
                }
            }

            recordTime.text = timeString;
            recordEnergy.text = energyString;
        }
        else
        {
            // The hidden prefab is the template for the required-item icons; icons left from a
            // previously shown level are destroyed below.
            processorIconPrefab.gameObject.SetActive(false);
            
            foreach (Transform child in processorIconPrefab.transform.parent)
            {
                if (child.transform == processorIconPrefab.transform) continue;
            
                Destroy(child.gameObject);
            }
            
            // requiredSolutionItems is non-null here, because access can only become false inside
            // the null check above.
            foreach (SolutionItem requiredSolitionItem in level.requiredSolutionItems)
            {
                RequiredSolutionItemButton newIconDisplay = processorIconPrefab.InstantiateUnderSameParent();
                newIconDisplay.gameObject.SetActive(true);
                // The label comes from the item's localization key with "_header" appended.
                newIconDisplay.SetData(requiredSolitionItem.Icon, Color.white,
                    LocalizationManager.GetTranslation(requiredSolitionItem.info.localizationKey + "_header"));
            }
        }
    }
    
    /// <summary>
    /// Returns every pooled icon to the pool by deactivating it; the objects are kept for reuse.
    /// </summary>
    private void ClearParticleIcons()
    {
        for (int i = 0; i < particleIcons.Count; i++)
        {
            particleIcons[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses the first inactive pooled icon; only when all are in use does it instantiate a new
    /// one and place it under the prefab's parent.
    /// </summary>
    private ParticleIcon GetParticleIcon()
    {
        for (int i = 0; i < particleIcons.Count; i++)
        {
            ParticleIcon icon = particleIcons[i];
            if (!icon.gameObject.activeSelf)
            {
                icon.gameObject.SetActive(true);
                return icon;
            }
        }

        ParticleIcon newIcon = Instantiate(particleIconPrefab);
        particleIcons.Add(newIcon);
        newIcon.gameObject.SetActive(true);
        newIcon.transform.SetParent(particleIconPrefab.transform.parent);
        return newIcon;
    }
    
    private void OnSelectButtonClick()
    {
        if (selectedLevel == null)
        {
            Debug.LogWarning($"[{this}] Selected level is null!");
            return;
        }
            
        // The level is loaded before the section and state change.
        SolutionRunner.LoadLevel(selectedLevel);
            
        ShipSectionManager.SetSectionActive("Section_Cargo");
            
        stateManager.GoToState(GameStateManager.GameStateType.ContainerPreview);
    }

    private void OnExitButtonClick()
    {
        stateManager.GoToPreviousState();
    }
    
    private void OnPrinterButtonClick()
    {
        // The flag is set before GoToState, so it is already true when the state change runs.
        StatePrinterBusy.fromLevelScreen = true;
        ShipSectionManager.SetSectionActive("Section_Printer");
        stateManager.GoToState(GameStateManager.GameStateType.PrinterSelect);
    }
}
