/*
 * Shows one pooled row per resource in the current level, plus the solvent resource when the
 * solution contains solvent. Each row lists which of that resource's tags match the selected
 * solution item's relevant tag keys. Build drives the flow: it hides the prefab template, hides
 * every pooled row through Clear, and then asks AddRelevantTagDisplayForResource for each row.
 * That method filters the tags and takes an inactive row from the pool or clones a new one.
 * UpdateCutoff separately writes a percentage into two labels.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProcessorFlowVisualizerMagnet : MonoBehaviour
{
    [SerializeField]
	private TextMeshProUGUI nonMagneticText;

	[SerializeField]
	private TextMeshProUGUI magneticText;

	[SerializeField]
	private RelevantTag relevantTagPrefab;

	private List<RelevantTag> relevantTagPool = new List<RelevantTag>();

	/// <summary>
	/// Scratch list reused across calls; it is cleared at the start of every call, so it only holds
	/// the most recent resource's matches.
	/// </summary>
	private List<Resource.ResourceTag> tmpTags = new List<Resource.ResourceTag>();

	public void Clear()
	{
		HideAllRelevantTagDisplays();
	}

	public void AddRelevantTagDisplayForResource(Resource resource, string[] tagIDs)
	{
		tmpTags.Clear();
		// With null or empty tag IDs nothing matches, so the row gets an empty list and shows its
		// invalid-tag icon.
		if (tagIDs != null && tagIDs.Length != 0)
		{
			foreach (Resource.ResourceTag tag in resource.tags)
			{
				foreach (string tagId in tagIDs)
				{
					// A key listed twice in tagIDs adds the matching tag twice, e.g. ["a","a"]
					// yields two icons for tag "a".
					if (tag.key.Equals(tagId))
					{
						tmpTags.Add(tag);
					}
				}
			}
		}
		RelevantTag relevantTagDisplayFromPool = GetRelevantTagDisplayFromPool();
		relevantTagDisplayFromPool.AssociatedResource = resource;
		relevantTagDisplayFromPool.Show(tmpTags);
	}

	private RelevantTag GetRelevantTagDisplayFromPool()
	{
		foreach (RelevantTag item in relevantTagPool)
		{
			if (!item.gameObject.activeSelf)
			{
				item.gameObject.SetActive(value: true);
				return item;
			}
		}
		// No inactive row is left, so the prefab is cloned beside itself and named by pool index;
		// the fourth clone becomes "RelevantTag_3".
		RelevantTag relevantTag = Object.Instantiate(relevantTagPrefab);
		relevantTag.transform.SetParent(relevantTagPrefab.transform.parent);
		relevantTag.name = "RelevantTag_" + relevantTagPool.Count;
		relevantTag.gameObject.SetActive(value: true);
		relevantTagPool.Add(relevantTag);
		return relevantTag;
	}

	private void HideAllRelevantTagDisplays()
	{
		foreach (RelevantTag item in relevantTagPool)
		{
			item.Hide();
		}
	}

	public void Build(SidebarPlaceableData data)
	{
		// The template is hidden so it never shows as a row; it is not part of the pool.
		relevantTagPrefab.gameObject.SetActive(value: false);
		Clear();
		if (data.solutionItem == null)
		{
			return;
		}
		ContainerContents currentLevel = SolutionRunner.GetCurrentLevel();
		string[] relevantTags = data.solutionItem.GetRelevantTags();
		foreach (Resource allIncludedResource in currentLevel.AllIncludedResources)
		{
			AddRelevantTagDisplayForResource(allIncludedResource, relevantTags);
		}
		if (SolutionBuilder.SolutionContainsSolvent())
		{
			Resource resourceFromID = ResourceInventory.GetResourceFromID("resource_solvent");
			AddRelevantTagDisplayForResource(resourceFromID, relevantTags);
		}
	}

	public void UpdateCutoff(int percentageCutoff)
	{
		nonMagneticText.text = percentageCutoff + "%";
		magneticText.text = percentageCutoff + "%";
	}
}
