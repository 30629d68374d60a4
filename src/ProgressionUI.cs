/*
 * Builds one button per ship component, choosing the button prefab from the component's saved
 * progress state. Clicking a button selects its component. Selection runs a scan animation on a
 * marker and shows the printer button, a broken warning or a normal message, depending on that
 * state. Update eases the marker toward scanPosition, and the scan coroutine rewrites scanPosition
 * and scanSpeed. ReceiveDependencies must supply the state and selection managers before
 * GoToPrinter or LeaveScreen is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

public class ProgressionUI : MonoBehaviour
{
    public ShipComponentButton prefabFixed;
    public ShipComponentButton prefabBroken;
    public ShipComponentButton prefabRepairable;
    public Transform buttonParent;
    public List<ShipComponent> shipComponents = new List<ShipComponent>();

    public RectTransform normalView;
    public RectTransform outsideCameraView;

    public Button exitButton;
    public Transform ceilingPosition;

    public CameraControllerBridge bridgeCamController;
    public Button goToPrinterButton;
    public GameObject brokenWarning;
    public GameObject normalMessage;

    private ShipComponent selectedShipComponent;

    /// <summary>
    /// The point the scan marker eases toward, in anchored UI coordinates; the scan routine stores
    /// it with its y negated.
    /// </summary>
    public Vector2 scanPosition = new Vector2(380, -100);
    /// <summary>
    /// Random search points are drawn from 0..x and 0..y before their y is negated.
    /// </summary>
    public Vector2 scanBounds = new Vector2(750, 350);
    public RectTransform scanTarget;
    public GameObject widgetScanning;
    public Text widgetScanningText;
    public Image widgetScanningImage;
    /// <summary>
    /// Holds the running scan so that a new selection can stop it.
    /// </summary>
    Coroutine scanRoutine;

    private float scanSpeed = 1;
    GameStateManager stateManager;
    SelectionManager selectionManager;

    [SimpleInject]
    public void ReceiveDependencies(GameStateManager gameStateManager, SelectionManager selectionManager)
    {
        // Stores the managers that LeaveScreen and GoToPrinter depend on.
        stateManager = gameStateManager;
        this.selectionManager = selectionManager;
    }

    void Start()
    {
        // The three prefabs stay hidden as templates; only their clones are activated.
        prefabBroken.gameObject.SetActive(false);
        prefabFixed.gameObject.SetActive(false);
        prefabRepairable.gameObject.SetActive(false);
        
        widgetScanning.SetActive(false);
        scanTarget.anchoredPosition = scanPosition;

        RebuildButtons();
        goToPrinterButton.onClick.AddListener(GoToPrinter);
        // Starting with no selection hides the marker, the printer button, the warning and the
        // message.
        SetSelectedShipComponent(null);
        exitButton.onClick.AddListener(LeaveScreen);
    }

    void Update() {
        // At speed 10 and 60 frames per second, each frame covers about a sixth of the remaining
        // distance; at speed 1 the movement is ten times slower.
        scanTarget.anchoredPosition = Vector2.Lerp(scanTarget.anchoredPosition, scanPosition, Time.deltaTime * scanSpeed);
    }

    void LeaveScreen()
    {
        Debug.Log("Leaving Progression UI.");
        selectionManager.ClearSelection();
        bridgeCamController.AnimateToTransform(ceilingPosition);
    }

    /// <summary>
    /// Removes the current buttons, then creates one for each entry in shipComponents, in list
    /// order.
    /// </summary>
    public void RebuildButtons() {
        Debug.Log("[" + this + "] Rebuilding progress UI.");
        ClearAllButtons();
        // build new ones
        foreach (ShipComponent shipComponent in shipComponents) {
            // Progress is looked up by the component asset's name.
            GameProgressData.GameProgressState componentProgressState = GameSave.data.gameProgressData.GetProgressState(shipComponent.name);
            // The click delegate captures this per-iteration copy, so each button selects its own
            // component.
            ShipComponent currentComponent = shipComponent;
            ShipComponentButton newButtonObject;
            switch(componentProgressState)
            {
                case GameProgressData.GameProgressState.Unlocked:
                    {
                        newButtonObject = prefabRepairable.InstantiateUnderSameParent();
                    }
                    break;
                case GameProgressData.GameProgressState.Repaired:
                    {
                        newButtonObject = prefabFixed.InstantiateUnderSameParent();
                        break;
                    }
                // A state other than Unlocked or Repaired, like None, gets the broken prefab.
                default:
                case GameProgressData.GameProgressState.None:
                    {
                        newButtonObject = prefabBroken.InstantiateUnderSameParent();
                        break;
                    }
            }
            newButtonObject.SetTextKey(currentComponent.localisationKey);
            newButtonObject.Button.onClick.AddListener(delegate
            {
                SetSelectedShipComponent(currentComponent);
            });
            newButtonObject.gameObject.SetActive(true);
            newButtonObject.gameObject.FindComponentInChildren<Image>(true, "ComponentIcon").sprite = shipComponent.icon;
        }
    }

    /// <summary>
    /// Destroys every child of buttonParent except the three templates, which RebuildButtons still
    /// needs for cloning.
    /// </summary>
    public void ClearAllButtons()
    {
        // clear
        List<Transform> children = new List<Transform>();
        // Children are collected first and destroyed in a second pass, after enumeration has
        // finished.
        foreach (Transform child in buttonParent)
        {
            if (child != prefabBroken.transform && child != prefabFixed.transform && child != prefabRepairable.transform)
            {
                children.Add(child);
            }
        }
        foreach (Transform child in children)
        {
            Destroy(child.gameObject);
        }
    }
    void SetSelectedShipComponent(ShipComponent selected) {
        selectedShipComponent = selected;
        // The marker is visible only while a component is selected.
        scanTarget.gameObject.SetActive(selected != null);
        if (selected == null) {
            goToPrinterButton.gameObject.SetActive(false);
            brokenWarning.gameObject.SetActive(false);
            normalMessage.gameObject.SetActive(false);
            return;
        }
        ScanToPosition(selected.scanPostion);
        
        GameProgressData.GameProgressState componentProgressState = GameSave.data.gameProgressData.GetProgressState(selected.name);
        
        // Exactly one of the three elements is shown for each of Unlocked, None and Repaired; any
        // other state shows none.
        goToPrinterButton.gameObject.SetActive(componentProgressState == GameProgressData.GameProgressState.Unlocked);
        brokenWarning.gameObject.SetActive(componentProgressState == GameProgressData.GameProgressState.None);
        normalMessage.gameObject.SetActive(componentProgressState == GameProgressData.GameProgressState.Repaired);
    }
    void GoToPrinter()
    {
        // Looks up the printer section by its fixed name, makes that section active, and moves to
        // its entry state.
        ShipSection printer = ShipSectionManager.GetSectionByName("Section_Printer");
        ShipSectionManager.SetSectionActive(printer);
        stateManager.GoToState(printer.entryState, false);
    }

    void ScanToPosition(Vector2 position) {
        // Stopping the previous scan prevents two routines from writing scanPosition at once.
        if (scanRoutine != null) { StopCoroutine(scanRoutine); }
        scanRoutine = StartCoroutine(ScanToPositionRoutine(position));
    }

    IEnumerator ScanToPositionRoutine(Vector2 pos) {
        string txtSearching = I2.Loc.LocalizationManager.GetTranslation("bridge_searching");
        string txtFound = I2.Loc.LocalizationManager.GetTranslation("bridge_found");
        
        widgetScanning.SetActive(true);
        widgetScanningText.text = txtSearching;
        widgetScanningImage.gameObject.SetActive(true);
        // The radial fill starts empty and runs clockwise.
        widgetScanningImage.fillAmount = 0;
        widgetScanningImage.fillClockwise = true;
        widgetScanningImage.GetComponent<RadialFillLoop>().clockwise = true;
        
        // Multiplying by (1, -1) negates y, so a search point of (400, 200) becomes (400, -200).
        Vector2 positionFlip = new Vector2(1, -1);
        
        scanSpeed = 1;
        // Three random points, each held for 0.333 seconds at slow speed, give about one second of
        // looking around.
        for (int i = 0; i < 3; i++) { // look around
            Vector2 searchPosition = new Vector2(UnityEngine.Random.Range(0, scanBounds.x), UnityEngine.Random.Range(0, scanBounds.y));
            scanPosition = searchPosition;
            scanPosition.Scale(positionFlip);
            yield return new WaitForSeconds(0.333f);
        }
        // The final target is approached ten times faster and held for 0.5 seconds.
        scanSpeed = 10;
        scanPosition = pos;
        scanPosition.Scale(positionFlip);
        yield return new WaitForSeconds(0.5f);

        widgetScanningText.text = txtFound;
        widgetScanningImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        widgetScanning.SetActive(false);
        // Clearing the handle marks that no scan is running.
        scanRoutine = null;
        yield return null;
    }

    public void SetUIEnabled(bool on)
    {
        // Turning off the raycaster stops clicks on this canvas; the exit button is hidden as
        // well.
        GetComponent<GraphicRaycaster>().enabled = on;
        exitButton.gameObject.SetActive(on);
    }

    public enum ProgressionUIMode
    {
        Normal,
        OutsideCamera,
    }

    /// <summary>
    /// Exactly one of the two views is active for either mode.
    /// </summary>
    public void SetMode(ProgressionUIMode mode)
    {
        normalView.gameObject.SetActive(mode == ProgressionUIMode.Normal);
        outsideCameraView.gameObject.SetActive(mode == ProgressionUIMode.OutsideCamera);
    }

    private void OnEnable()
    {
    }
}
