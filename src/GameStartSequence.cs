/*
 * Drives the first entry into the game: it either hands off to the intro scene or runs a staged
 * start-up coroutine. The coroutine calls ShipSectionManager's preload, initialize and
 * scene-linking steps strictly one after another, polling bool flags that each step's completion
 * callback sets. While the screen is faded out, it swaps the start-screen camera for freshly
 * instantiated camera and UI prefabs. It finishes by activating the bridge section, starting the
 * game state manager and fading the screen back in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameStartSequence : MonoBehaviour
{
    [SerializeField]
    private GameStateManager gameStateManager;
    [SerializeField]
    UnityEngine.UI.Text progressCounter;

    [SerializeField]
    private GameObject[] objectsDestroyedAfterInit;

    [SerializeField]
    private GameObject cameraPrefab;
    [SerializeField]
    private GameObject uiPrefab;

    [SerializeField]
    private GameObject startScreenCamera;

    private bool preloadDone;
    private bool initializeDone;
    private bool sceneLinkingDone;

    void Start()
    {
        startScreenCamera.gameObject.SetActive(true);

        // On the intro branch the coroutine never starts, since a single-mode LoadScene replaces
        // this scene.
        if (!ALTALIA.Save.GameSave.data.gameProgressData.introPlayed)
        {
            LoadIntroCutscene();
        }
        else
        {
            // Now go through this nightmare sequence of different begin methods
            // and make sure they're all called in the right order.
            StartCoroutine(GameStartRoutine());
            return;
        }
    }

    IEnumerator GameStartRoutine()
    {
        preloadDone = false;
        initializeDone = false;

        UpdateLoadingVisuals();

        // 1) Preload everything.
        ShipSectionManager.PreloadAllSections(OnPreloadDone);

        // Polling the flag each frame works whether the callback fires later or already fired
        // during the call above, and the percentage counter is refreshed every frame meanwhile.
        while (preloadDone == false)
        {
            UpdateLoadingVisuals();
            yield return null;
        }

        UpdateLoadingVisuals();
        yield return new WaitForSeconds(0.25f);
        UpdateLoadingVisuals();

        // 2) Enable all the required objects.
        ScreenFader.FadeOutCamera(ScreenFader.defaultFadeTime, ScreenFader.DefaultFadeColor);
        // Waiting slightly longer than the fade means the screen is fully covered before objects
        // are destroyed and created.
        yield return new WaitForSeconds(ScreenFader.defaultFadeTime + 0.1f);

        // Destroy old objects from preload scene first.
        foreach (GameObject item in objectsDestroyedAfterInit)
        {
            Destroy(item);
        }

        InstantiateObjects();

        yield return null;

        // 3) Then call 'initialize' everywhere.
        ShipSectionManager.InitializeAllSections(OnInitializeDone);

        while (initializeDone == false)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        // 4) Then call 'scenelink' everywhere.
        ShipSectionManager.DoSceneLinking(OnSceneLinkingDone);

        while (sceneLinkingDone == false)
        {
            yield return null;
        }

        // 5) Make a section active.
        ShipSectionManager.SetSectionActive("Section_Bridge");

        yield return null;

        gameStateManager.Initialize(DependencyHierarchyType.DefaultGame);
        gameStateManager.GoToState(GameStateManager.GameStateType.Bridge, false);

        ScreenFader.FadeInCamera(ScreenFader.defaultFadeTime, ScreenFader.DefaultFadeColor);
        yield return new WaitForSeconds(ScreenFader.defaultFadeTime);
    }

    void OnPreloadDone()
    {
        preloadDone = true;
    }

    void OnInitializeDone()
    {
        initializeDone = true;
    }

    void OnSceneLinkingDone()
    {
        sceneLinkingDone = true;
    }

    void UpdateLoadingVisuals()
    {
        // Shows preload progress as a floored percentage, e.g. a progress of 0.427 becomes 42 and
        // the text reads 42%.
        progressCounter.text = Mathf.FloorToInt(ShipSectionManager.SectionPreloadProgress * 100) + "%";
    }

    void InstantiateObjects()
    {
        GameObject cameraInstance = GameObject.Instantiate(cameraPrefab);
        // Unity names instances with a (Clone) suffix, and copying the prefab name removes it.
        cameraInstance.name = cameraPrefab.name;

        if (startScreenCamera != null)
        {
            startScreenCamera.gameObject.SetActive(false);
        }

        GameObject uiInstance = GameObject.Instantiate(uiPrefab);
        uiInstance.name = uiPrefab.name;

        SidebarMenu sidebarMenu = uiInstance.gameObject.GetComponentInChildren<SidebarMenu>();
        InGameUI inGameUI = uiInstance.GetComponent<InGameUI>();

        // The sidebar may sit anywhere under the UI root, while InGameUI must be on the root
        // itself; both are registered with DependencyInjection.
        DependencyInjection.BindReference(sidebarMenu);
        DependencyInjection.BindReference(inGameUI);
        

        Debug.Log("Instantiated cross-scene game objects.");
    }

    void LoadIntroCutscene()
    {
        Debug.Log("Showing intro scene.");
        SceneManager.LoadScene("Intro01_Full");
    }

    void LoadZalbetorSurveyIntro()
    {
        Debug.Log("Showing Zalbetor survey intro.");
        SceneManager.LoadScene("ZalbetorBeforeSurveyScreen");
    }
}
