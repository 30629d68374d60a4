/*
 * Loads every ship section scene additively and switches between them. Loading runs as a per-frame
 * state machine bound through UnityEventsUtil and gated by three calls in order.
 * PreloadAllSections loads each scene up to Unity's 0.9 hold point. InitializeAllSections lets the
 * scenes activate one by one while capturing each scene's light probes. DoSceneLinking registers
 * each scene's SectionSwitchHandler and resolves dependencies. The second and third calls may come
 * before their stage is reached, because their flags wait until then. SetSectionActive then moves
 * lights, the active scene and light probes to the chosen section and fades in a post-processing
 * volume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using UnityEngine.Events;

public static class ShipSectionManager
{
    /// <summary>
    /// Current step of LoadProcessUpdate; each stage moves to the next once its queue drains and
    /// its gate flag is set.
    /// </summary>
    private enum SectionLoadStage
    {
        None,
        LoadingAssets,
        InitializeScenes,
        LinkingScenes,
    }
    /// <summary>
    /// Visible sections only, sorted by ascending sortingPriority and fixed once the static
    /// constructor has run.
    /// </summary>
    public static ReadOnlyCollection<ShipSection> shipSections;
    public static Dictionary<ShipSection, SectionSwitchHandler> sectionSwitchHandlers = new Dictionary<ShipSection, SectionSwitchHandler>();
    public static ShipSection CurrentShipSection { get; private set; }
    private static SectionLoadStage loadStage = SectionLoadStage.None;
    public static float SectionPreloadProgress { get; private set; }
    private static Queue<string> scenesToLoad = new Queue<string>();
    private static Queue<AsyncOperation> scenesToActivate = new Queue<AsyncOperation>();
    /// <summary>
    /// The single load or activation in flight; both stages process one scene at a time.
    /// </summary>
    private static AsyncOperation sceneBeingProcessed = null;
    private static string sceneBeingActivated = string.Empty;
    private static Action onPreloadDone = null;
    private static Action onSceneInitializeDone = null;
    private static Action onSceneLinkingDone = null;
    private static bool allowActivation = false;
    private static bool allowSceneLinking = false;
    /// <summary>
    /// Seeded true for each visible section. Hidden sections have no entry, so IsSectionAccessible
    /// throws KeyNotFoundException for them until SetSectionAccessible adds one.
    /// </summary>
    private static Dictionary<ShipSection, bool> accessibleDictionary = new Dictionary<ShipSection, bool>();
    public const string SectionNameCargoBay = "Section_Cargo";
    public const string SectionNamePrinter = "Section_Printer";
    public const string SectionNameBridge = "Section_Bridge";
    public const string SectionNameAICore = "Section_AICore";
    /// <summary>
    /// Light probes captured per scene name right after that scene activates, and reapplied by
    /// AssignLightProbes on each switch.
    /// </summary>
    private static Dictionary<string, LightProbes> lightProbes = new Dictionary<string, LightProbes>();
    /// <summary>
    /// Maps each load operation back to its scene name so the activation stage can key light probes
    /// by name.
    /// </summary>
    private static Dictionary<AsyncOperation, string> sceneLoadOperations = new Dictionary<AsyncOperation, string>();

    static ShipSectionManager()
    {
        // Runs on first use of the class and loads every ShipSection asset under the ShipSections
        // resources folder.
        var _shipSections = Resources.LoadAll<ShipSection>("ShipSections");
        var shipSectionList = new List<ShipSection>();
        foreach (var ss in _shipSections)
        {
            if (ss.hidden == false)
            {
                shipSectionList.Add(ss);
                accessibleDictionary.Add(ss, true);
            }
        }
        shipSectionList.Sort((x, y) => x.sortingPriority.CompareTo(y.sortingPriority));
        shipSections = new ReadOnlyCollection<ShipSection>(shipSectionList);

        Debug.Log("[ShipSectionManager] Found " + shipSections.Count + " ship sections.");
    }

    public static void PreloadAllSections(Action preloadDoneCallback)
    {
        lightProbes.Clear();

        SectionPreloadProgress = 0;
        loadStage = SectionLoadStage.LoadingAssets;

        scenesToLoad.Clear();
        // Handlers are cleared so that a repeat preload registers them afresh during linking.
        sectionSwitchHandlers.Clear();

        allowActivation = false;
        allowSceneLinking = false;

        onPreloadDone = preloadDoneCallback;

        FindMainSceneContext();

        foreach (var ss in shipSections)
        {
            scenesToLoad.Enqueue(ss.sceneName);
        }

        // From here LoadProcessUpdate runs each frame until linking finishes and unbinds it.
        UnityEventsUtil.BindUpdate(LoadProcessUpdate);
    }

    private static void FindMainSceneContext()
    {
    }

	public static void InitializeAllSections(Action initializeDoneCallback)
    {
        allowActivation = true;
        onSceneInitializeDone = initializeDoneCallback;
    }

    public static void DoSceneLinking(Action sceneLinkingDoneCallback)
    {
        allowSceneLinking = true;
        onSceneLinkingDone = sceneLinkingDoneCallback;
    }

    private static void LoadProcessUpdate()
    {
		switch (loadStage)
		{
			default:
			case SectionLoadStage.None:
			{
				break;
			}		
			case SectionLoadStage.LoadingAssets:
			{
				if (sceneBeingProcessed == null)
				{
					var scene = scenesToLoad.Dequeue();
                    Debug.Log("[ShipSectionManager] Loading: " + scene);
					sceneBeingProcessed = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
					// Holding activation makes Unity stop this load at progress 0.9, the threshold
					// checked below.
					sceneBeingProcessed.allowSceneActivation = false;
                    sceneLoadOperations.Add(sceneBeingProcessed, scene);
				}
                // Completed scenes plus the fraction of the current one, divided by the total.
                // With 4 sections and the second scene at 0.45, scenesToLoad holds 2, so (4 - 2 -
                // 1 + 0.5) / 4 = 0.375.
                SectionPreloadProgress = (shipSections.Count - scenesToLoad.Count - 1 + (sceneBeingProcessed.progress / 0.9f)) / shipSections.Count;
				if (sceneBeingProcessed.progress >= 0.9f)
				{
					// Queued in load order, so scenes activate in the same order that shipSections
					// lists them.
					scenesToActivate.Enqueue(sceneBeingProcessed);
					sceneBeingProcessed = null;
					if (scenesToLoad.Count <= 0)
					{
                        if (onPreloadDone != null) onPreloadDone();
                        onPreloadDone = null;
                        loadStage = SectionLoadStage.InitializeScenes;
                        Debug.Log("Finalized asset loading. =======================");
					}
				}
				break;
			}
			case SectionLoadStage.InitializeScenes:
			{
                if (allowActivation == false) return;
				if (sceneBeingProcessed == null)
				{
					// Setting allowSceneActivation lets the held load finish and its scene awake.
					sceneBeingProcessed = scenesToActivate.Dequeue();
					sceneBeingProcessed.allowSceneActivation = true;
				}
                SectionPreloadProgress = 1f;
				if (sceneBeingProcessed.isDone)
				{
                    var sceneName = sceneLoadOperations[sceneBeingProcessed];
					sceneBeingProcessed = null;
                    // Read right after this scene activates, so the current global light probes
                    // are stored as this scene's.
                    if (LightmapSettings.lightProbes != null) lightProbes.Add(sceneName, LightmapSettings.lightProbes);
                    if (scenesToActivate.Count <= 0)
                    {
                        if (onSceneInitializeDone != null) onSceneInitializeDone();
                        onSceneInitializeDone = null;
                        allowActivation = false;
                        // Operations are dropped only after all have activated, because each
                        // lookup above needs its entry.
                        sceneLoadOperations.Clear();
                        loadStage = SectionLoadStage.LinkingScenes;
                        Debug.Log("Finalized scene initialization. =======================");
                    }
				}
                break;
			}
			case SectionLoadStage.LinkingScenes:
			{
                if (allowSceneLinking == false) return;
                // Linking is done in one pass within a single frame, not spread across frames like
                // the stages above.
                allowSceneLinking = false;
				for (int i = 0; i < shipSections.Count; ++i)
				{
                    var shipSection = shipSections[i];
                    var scene = SceneManager.GetSceneByName(shipSection.sceneName);
                    if (scene.IsValid())
                    {
                        var rootObjects = scene.GetRootGameObjects();
                        foreach (var gameObject in rootObjects)
                        {
                            // Only root objects named exactly SectionSwitchHandler are checked, so
                            // a handler deeper in the hierarchy is not found.
                            if (gameObject.name == "SectionSwitchHandler")
                            {
                                var switchHandler = gameObject.GetComponent<SectionSwitchHandler>();
                                if (switchHandler != null)
                                {
                                    switchHandler.FindAllSceneLights(rootObjects);
                                    // Every section's lights start off, and SetSectionActive turns
                                    // on only the lights of the section being entered.
                                    switchHandler.SetLightsEnabled(false);
                                    switchHandler.OnInitialize();
                                    sectionSwitchHandlers.Add(shipSection, switchHandler);
                                }
                            }
                        }
                    }
				}

                // Resolve all dependencies.
				DependencyInjection.ResolveAllDependencies(DependencyHierarchyType.DefaultGame);
				SectionPreloadProgress = 1f;
				// Unbinding ends the state machine; loadStage stays at LinkingScenes until the
				// next PreloadAllSections.
				UnityEventsUtil.UnbindUpdate(LoadProcessUpdate);
				if (onSceneLinkingDone != null) onSceneLinkingDone();
				Debug.Log("Finalized scene linking. =======================");
				onSceneLinkingDone = null;
                break;
			}

		}
    }

    public static ShipSection GetSectionByName(string sectionName)
    {
        foreach (var ss in shipSections)
        {
            if (ss != null && ss.name == sectionName)
            {
                return ss;
            }
        }

        // Matches the asset name, not sceneName, and returns null when there is no match, which
        // SetSectionActive then reports.
        Debug.LogError("[ShipSectionManager] No ShipSection named: " + sectionName);
        return null;
    }

    public static void SetSectionActive(string sectionName)
    {
        SetSectionActive(GetSectionByName(sectionName));
    }

    public static void SetSectionActive(ShipSection section)
    {
        if (section == null)
        {
            Debug.LogError("[ShipSectionManager] Section was null!");
            return;
        }

        if (string.IsNullOrEmpty(section.sceneName))
        {
            Debug.LogError("[ShipSectionManager] Section name was empty!");
            return;
        }

        // Re-entering the current section is ignored, so its enter and leave callbacks are not run
        // twice in a row.
        if (CurrentShipSection == section)
        {
            Debug.LogWarning("[ShipSectionManager] Already in ship section: " + section.name + ". Ignoring.");
            return;
        }

        // Finds only a scene that is already loaded, so the lookup fails if preloading has not
        // loaded this one.
        var scene = SceneManager.GetSceneByName(section.sceneName);
        if (scene.IsValid() == false)
        {
            Debug.LogError("[ShipSectionManager] Invalid scene name!: " + section.sceneName + ". Was the scene loaded already?");
            return;
        }
        Debug.Log("[ShipSectionManager] Activating section: " + section.name + ". Scene name: " + section.sceneName);
        
        if (CurrentShipSection != null && sectionSwitchHandlers.ContainsKey(CurrentShipSection) == true)
        {
            var switchHandler = sectionSwitchHandlers[CurrentShipSection];
            switchHandler.SetLightsEnabled(false);
            switchHandler.OnSectionLeave();
        }

        // Set between the leave and enter calls, so the old handler's OnSectionLeave runs before
        // the switch and OnSectionEnter runs with the new section already current.
        CurrentShipSection = section;

        if (sectionSwitchHandlers.ContainsKey(section) == true)
        {
            var switchHandler = sectionSwitchHandlers[section];
            switchHandler.SetLightsEnabled(true);
            switchHandler.OnSectionEnter();
        }
        
        // Making this the active scene sends newly created objects into it; the light probes and
        // the fade follow.
        SceneManager.SetActiveScene(scene);
        AssignLightProbes(scene.name);
        PlaySectionSwitchAnimation();
    }

    private static void AssignLightProbes(string sceneName)
    {
        if (lightProbes.ContainsKey(sceneName) == false)
        {
            Debug.Log("No lightprobes for scene: " + sceneName);
            return;
        }
        LightmapSettings.lightProbes = lightProbes[sceneName];
    }

    public static void SetAllSectionsAccessible(bool accessible)
    {
        foreach (var ss in shipSections)
        {
            SetSectionAccessible(ss, accessible);
        }
    }

    public static void SetSectionAccessible(ShipSection section, bool accessible)
    {
        accessibleDictionary[section] = accessible;
    }

    public static bool IsSectionAccessible(ShipSection section)
    {
        return accessibleDictionary[section];
    }

    private static Volume sectionSwitchProcessingVolume = null;
    /// <summary>
    /// Created lazily on the first switch as a global volume at priority 100 and weight 0, so it
    /// overrides lower-priority volumes only while faded in.
    /// </summary>
    private static Volume SectionSwitchProcessingVolume
    {
        get
        {
            if (sectionSwitchProcessingVolume == null)
            {
                var go = new GameObject("SectionSwitchProcessingVolume");
                sectionSwitchProcessingVolume = go.AddComponent<Volume>();
                sectionSwitchProcessingVolume.isGlobal = true;
                sectionSwitchProcessingVolume.priority = 100f;
                sectionSwitchProcessingVolume.weight = 0f;
                sectionSwitchProcessingVolume.profile = Resources.Load<VolumeProfile>("VolumeProfiles/SectionSwitchVolumeProfile01");
            }
            return sectionSwitchProcessingVolume;
        }
    }

    private static float sectionSwitchAnimDuration = 0.35f;
    /// <summary>
    /// Calling again during a fade restarts it from full weight.
    /// </summary>
    public static void PlaySectionSwitchAnimation()
    {
        SectionSwitchProcessingVolume.weight = 1f;
        UnityEventsUtil.BindUpdate(UpdateSectionSwitchPostProcessing);
    }

    private static void UpdateSectionSwitchPostProcessing()
    {
        // Weight falls by deltaTime / 0.35 each frame. At 60 fps that is about 0.048 per frame, so
        // it reaches 0 after roughly 21 frames.
        float togo = SectionSwitchProcessingVolume.weight - Time.deltaTime * (1f / sectionSwitchAnimDuration);
        togo = Mathf.Clamp01(togo);
        SectionSwitchProcessingVolume.weight = togo;

        // Clamp01 makes the weight land exactly on 0, which ends the fade.
        if (togo <= 0)
        {
            UnityEventsUtil.UnbindUpdate(UpdateSectionSwitchPostProcessing);
        }
    }
}
