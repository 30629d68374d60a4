/*
 * Lets the player choose one resource from a grid that has one button per entry in
 * ResourceInventory.allResources, built once when the canvas initializes the panel. Clicking a
 * resource moves a single shared highlight onto its button and fills the info area with the
 * resource's name and visible tags, drawn from a pool of tag icons that grows on demand. The
 * Select button passes the current choice to the callback given to SetCallback and then closes the
 * panel, which also clears that callback. Each OpenPanel clears the choice and works out again
 * which buttons are usable for the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupResourceSelector : PopupPanel
{
    [SerializeField] private Button buttonPrefab;

    [SerializeField] private Text resourceTitle;
    [SerializeField] private TagIcon tagPrefab;

    [SerializeField] private ScrollRect infoScrollRect;

    [SerializeField] private Button selectButton;

    [SerializeField] private RectTransform selectHighlight;

    /// <summary>
    /// Tag icons created so far. An inactive icon counts as free and an active one as in use.
    /// </summary>
    private List<TagIcon> tagDisplayPool = new List<TagIcon>();
    /// <summary>
    /// One button per resource, used to enable only the buttons a level allows. A resource listed
    /// twice in allResources would make Add throw.
    /// </summary>
    private Dictionary<Resource, Button> buttons = new Dictionary<Resource, Button>();
    /// <summary>
    /// Cleared by ClosePanel, so a callback set for one opening is never invoked by a later one.
    /// </summary>
    private Action<Resource> onResourcePicked;

    private Resource selectedResource;

    public override void InitializePanel(PopupCanvas parentCanvas)
    {
        // The buttons and the Select listener are set up here rather than in OpenPanel, so they
        // persist across openings.
        BuildSelector();
        selectButton.onClick.AddListener(OnSelectClicked);
    }

    public void SetCallback(Action<Resource> callback)
    {
        if (callback == null)
        {
            // A null callback is still stored. Select then closes the panel without reporting a
            // choice.
            Debug.LogWarning($"[{this}] Callback for resource selector was null.");
        }

        onResourcePicked = callback;
    }

    public override void OpenPanel()
    {
        base.OpenPanel();
        // Every opening starts with nothing chosen, the highlight hidden and the info area empty.
        selectedResource = null;
        selectHighlight.gameObject.SetActive(false);
        UpdateButtons();
        BuildInfoPanel(null);
    }

    private void BuildSelector()
    {
        for (int i = 0; i < ResourceInventory.allResources.Count; i++)
        {
            var resource = ResourceInventory.allResources[i];
            // ReSharper disable once Unity.InstantiateWithoutParent
            var buttonInstance = Instantiate(buttonPrefab);
            // SetParent with its default keeps the clone's world position while placing it next to
            // the template.
            buttonInstance.transform.SetParent(buttonPrefab.transform.parent);
            buttonInstance.name = "Button_" + resource.name;
            buttonInstance.gameObject.SetActive(true);
            var icon = buttonInstance.gameObject.FindComponentInChildren<Image>(true, "ResourceIcon");
            icon.sprite = resource.icon;
            // buttonInstance and resource are locals of this iteration, so each listener reports
            // its own button and resource.
            buttonInstance.onClick.AddListener(() => { OnResourceButtonClicked(buttonInstance, resource); });
            buttons.Add(resource, buttonInstance);
        }

        // The template is hidden after cloning so it never shows up as an entry.
        buttonPrefab.gameObject.SetActive(false);
        selectHighlight.gameObject.SetActive(false);
    }

    public override void ClosePanel()
    {
        base.ClosePanel();
        // OnSelectClicked calls this after invoking the callback, so one SetCallback yields at
        // most one reported choice.
        onResourcePicked = null;
    }

    private void DeselectButtons()
    {
        selectHighlight.gameObject.SetActive(false);
    }

    private void OnResourceButtonClicked(Button button, Resource selected)
    {
        selectedResource = selected;
        selectHighlight.gameObject.SetActive(true);
        // The single highlight is moved under the clicked button and keeps its local layout
        // (false), so it follows that button instead of being duplicated.
        selectHighlight.SetParent(button.transform, false);
        BuildInfoPanel(selectedResource);
    }

    private void BuildInfoPanel(Resource resource)
    {
        tagPrefab.gameObject.SetActive(false);

        // A null resource, as OpenPanel passes, hides the info area and blanks the title.
        if (resource == null)
        {
            infoScrollRect.gameObject.SetActive(false);
            resourceTitle.text = string.Empty;
            return;
        }

        infoScrollRect.gameObject.SetActive(true);
        resourceTitle.text = resource.ResourceName;
        // All pooled icons are freed first so no tags from the previous resource remain. For
        // example, after showing 4 tags and then 2, two icons are reused and two stay hidden.
        HideAllTagDisplays();

        foreach (var tag in resource.tags)
        {
            if (tag.hidden)
            {
                continue;
            }

            GetTagDisplayFromPool().SetTag(tag);
        }
    }

    private TagIcon GetTagDisplayFromPool()
    {
        // The first inactive icon is reused. A new one is created only when all icons are active,
        // so the pool grows to the largest number of visible tags shown at once.
        foreach (var display in tagDisplayPool)
        {
            if (display.gameObject.activeSelf)
            {
                continue;
            }

            display.gameObject.SetActive(true);
            return display;
        }

        // There is no spare tag display in the pool, so we create a new one.
        var newDisplay = Instantiate(tagPrefab);
        newDisplay.transform.SetParent(tagPrefab.transform.parent);
        newDisplay.gameObject.SetActive(true);
        // Named by its index in the pool, so the first icon is TagDisplay_0.
        newDisplay.name = "TagDisplay_" + tagDisplayPool.Count;
        tagDisplayPool.Add(newDisplay);
        return newDisplay;
    }

    private void HideAllTagDisplays()
    {
        foreach (var tagIcon in tagDisplayPool)
        {
            tagIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fires with the resource clicked since the panel opened, which can be null if nothing was
    /// clicked.
    /// </summary>
    private void OnSelectClicked()
    {
        onResourcePicked?.Invoke(selectedResource);
        ClosePanel();
    }

    /// <summary>
    /// With no current level, every button is enabled. With a level, all buttons start disabled and
    /// only the level's included resources are enabled again, plus the solvent when the current
    /// solution already contains one.
    /// </summary>
    private void UpdateButtons()
    {
        var level = SolutionRunner.GetCurrentLevel();
        //  If there is no level, all items can be used.
        var enableAllButtons = true;
        
        if (level != null)
        {
            // Otherwise, disable all and only enable the items you can use.
            enableAllButtons = false;
        }

        foreach (var button in buttons.Values)
        {
            button.interactable = enableAllButtons;
        }

        if (level != null)
        {
            foreach (var resource in level.AllIncludedResources)
            {
                // Resources that the level lists but that have no button are skipped.
                if (buttons.ContainsKey(resource))
                {
                    buttons[resource].interactable = true;
                }
            }

            var solution = SolutionBuilder.CurrentSolution;

            if (SolutionBuilder.SolutionContainsSolvent())
            {
                var solventResource = ResourceInventory.GetResourceFromID("resource_solvent");

                if (buttons.ContainsKey(solventResource))
                {
                    buttons[solventResource].interactable = true;
                }
            }
        }
    }
}
