/*
 * Ship section picker: on its first play-mode enable it builds one button per ship section, and on
 * every enable it shows only the accessible sections and puts a border on the current one.
 * Clicking a section makes it active and enters that section's entry state through the injected
 * GameStateManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SectionSelector : MonoBehaviour
{
    [SerializeField] private ShipSectionButton sectionButtonPrefab;
    [SerializeField] private Button exitButton = null;

    /// <summary>
    /// Maps each section to its button so UpdateSelector can toggle visibility and borders without
    /// rebuilding.
    /// </summary>
    private Dictionary<ShipSection, ShipSectionButton> sectionButtons = new Dictionary<ShipSection, ShipSectionButton>();
    
    private GameStateManager stateManager;
    
    private bool built;

    [SimpleInject]
    void ReceiveDependencies(GameStateManager stateManager)
    {
        this.stateManager = stateManager;
    }

    private void Start()
    {
        exitButton.onClick.AddListener(OnExitButtonClick);
    }

    // Called when becoming visible
    private void OnEnable()
    {
        // This is called in the editor too and OnEnable seems to happen before awake
        if (!Application.isPlaying) return;
        
        if (built == false)
            BuildSelector();

        UpdateSelector();
    }

    private void BuildSelector()
    {
        Debug.Log($"[{this}] Building section selector.");
        
        sectionButtons.Clear();
        
        Transform buttonRoot = sectionButtonPrefab.transform.parent;
        sectionButtonPrefab.gameObject.SetActive(false);
        
        // Clear existing buttons
        for (int i = 0; i < buttonRoot.childCount; i++)
        {
            Transform child = buttonRoot.GetChild(i);

            if (child.transform == sectionButtonPrefab.transform) continue;
            
            // Destroy is deferred to the end of the frame, so the loop's indices stay valid.
            Destroy(child.gameObject);
        }

        // Instantiate the buttons
        for(int i = 0; i < ShipSectionManager.shipSections.Count; i++)
        {
            ShipSection section = ShipSectionManager.shipSections[i];

            ShipSectionButton newButton = Instantiate(sectionButtonPrefab) ;
            newButton.gameObject.SetActive(true);
            newButton.transform.SetParent(buttonRoot);
            
            newButton.icon.sprite = section.sectionIcon;
            
            Image videoFeed = newButton.videoFeed;
            // Each button gets a random alpha between 0.8 and 1, fixed at build time.
            videoFeed.color = new Color(1, 1, 1, Random.Range(0.8f, 1));
            videoFeed.sprite = section.sectionDefaultVideoFeed;
            
            // section is a per-iteration local, so each listener gets its own section.
            newButton.button.onClick.AddListener(() => { OnSectionButtonClick(section); });
            sectionButtons.Add(section, newButton);
        }

        built = true;
    }

    private void UpdateSelector()
    {
        ShipSection thisSection = ShipSectionManager.CurrentShipSection;
        foreach (KeyValuePair<ShipSection, ShipSectionButton> pair in sectionButtons)
        {
            ShipSectionButton button = pair.Value;
            button.gameObject.SetActive(ShipSectionManager.IsSectionAccessible(pair.Key));
            button.border.gameObject.SetActive(pair.Key == thisSection);
        }
    }

    private void OnSectionButtonClick(ShipSection section)
    {
        if (section == null)
        {
            Debug.LogWarning($"[{this}] Selected section is null!");
            return;
        }
        
        // The section is made active before the state switch.
        ShipSectionManager.SetSectionActive(section);
        stateManager.GoToState(section.entryState);
    }

    private void OnExitButtonClick()
    {
        stateManager.GoToPreviousState();
    }

    /// <summary>
    /// These expose the button container and the exit button to other code.
    /// </summary>
    public Transform GetButtonRoot() => sectionButtonPrefab.transform.parent;
    public Button GetExitButton() => exitButton;
}
