/*
 * For a selected solution item, shows one tag display per resource in the current level plus the
 * solvent, listing the resource's tags that the item marks relevant. Displays come from a pool
 * under the template's parent. UpdateFlowPerResource later moves each active display into the
 * output group a callback picks for its resource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProcessorFlowVisualizerByTag : MonoBehaviour
{
    [SerializeField] private CanvasGroup[] outputGroups = null;
    [SerializeField] private RelevantTag relevantTagPrefab = null;

    private List<RelevantTag> relevantTagPool = new List<RelevantTag>();
    /// <summary>
    /// Scratch list reused across calls to gather matching tags.
    /// </summary>
    private List<Resource.ResourceTag> tmpTags = new List<Resource.ResourceTag>();

    private void Start()
    {
        relevantTagPrefab.gameObject.SetActive(false);
    }

    public void Clear()
    {
        HideAllRelevantTagDisplays();
    }

    public void AddRelevantTagDisplayForResource(Resource resource, string[] tagIDs)
    {
        tmpTags.Clear();
        // Null or empty IDs leave the list empty, yet a display is still shown for the resource; a
        // tag matching two equal IDs is added twice.
        if (tagIDs != null && tagIDs.Length > 0)
        {
            foreach (var tag in resource.tags)
            {
                foreach (var id in tagIDs)
                {
                    if (tag.key.Equals(id))
                    {
                        tmpTags.Add(tag);
                    }
                }
            }
        }

        RelevantTag relevantTag = GetRelevantTagDisplayFromPool();

        relevantTag.AssociatedResource = resource;
        relevantTag.Show(tmpTags);
    }

    private RelevantTag GetRelevantTagDisplayFromPool()
    {
        // Reuses the first pooled display whose GameObject is inactive; otherwise a new one is
        // cloned, parented beside the template and named by its pool index.
        foreach (var poolItem in relevantTagPool)
        {
            if (!poolItem.gameObject.activeSelf)
            {
                poolItem.gameObject.SetActive(true);
                return poolItem;
            }
        }

        RelevantTag newElement = Instantiate(relevantTagPrefab);
        newElement.transform.SetParent(relevantTagPrefab.transform.parent);
        newElement.gameObject.SetActive(true);
        newElement.name = "RelevantTag_" + relevantTagPool.Count;
        newElement.gameObject.SetActive(true);
        relevantTagPool.Add(newElement);
        return newElement;
    }

    private void HideAllRelevantTagDisplays()
    {
        foreach (var poolItem in relevantTagPool)
        {
            poolItem.Hide();
        }
    }

    public void Build(SidebarPlaceableData data)
    {
        relevantTagPrefab.gameObject.SetActive(false);
        
        Clear();
        if (data.solutionItem == null)
        {
            return;
        }

        // display all included resources that have a relevant tag
        var currentContainer = SolutionRunner.GetCurrentLevel();
        var tagIDs = data.solutionItem.GetRelevantTags();

        foreach (var resource in currentContainer.AllIncludedResources)
        {
            AddRelevantTagDisplayForResource(resource, tagIDs);
        }

        // display the solvent
        if (SolutionBuilder.SolutionContainsSolvent())
        {
            // The solvent is looked up by ID and shown with the same tag filter.
            var solvent = ResourceInventory.GetResourceFromID("resource_solvent");
            AddRelevantTagDisplayForResource(solvent, tagIDs);
        }
    }
    
    public void UpdateFlowPerResource(Func<Resource, int> chooseOutputIndex)
    {
        foreach (var relevantTag in relevantTagPool)
        {
            if (!relevantTag.gameObject.activeSelf)
                continue;

            var index = chooseOutputIndex(relevantTag.AssociatedResource);
            Debug.Log(index);
            // The callback's index must lie within outputGroups; false keeps the display's local
            // layout values when reparenting.
            relevantTag.transform.SetParent(outputGroups[index].transform, false);
        }
    }
}
