/*
 * A row showing a resource's icon and a pooled set of tag icons. Show hides every icon, then fills
 * one icon per tag, or a single invalid-tag icon when the list is null or empty, and activates the
 * row. Hide deactivates the row and all its icons so the owning pool can hand it out again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RelevantTag : MonoBehaviour
{
    [SerializeField]
	private Image resourceIcon;

	[SerializeField]
	private TagIcon resourceTagPrefab;

	[SerializeField]
	private Sprite invalidTagSprite;

	private List<TagIcon> tagDisplayPool = new List<TagIcon>();

	private Resource associatedResource;

	public Resource AssociatedResource
	{
		get
		{
			return associatedResource;
		}
		set
		{
			// Null is rejected because the setter reads the resource's icon straight away.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			associatedResource = value;
			resourceIcon.sprite = associatedResource.icon;
		}
	}

	public void Show(List<Resource.ResourceTag> tags)
	{
		HideAllTagDisplays();
		if (tags == null || tags.Count == 0)
		{
			GetTagIconFromPool().SetCustom(invalidTagSprite);
		}
		else
		{
			foreach (Resource.ResourceTag tag in tags)
			{
				GetTagIconFromPool().SetTag(tag);
			}
		}
		base.gameObject.SetActive(value: true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(value: false);
		HideAllTagDisplays();
	}

	private TagIcon GetTagIconFromPool()
	{
		foreach (TagIcon item in tagDisplayPool)
		{
			if (!item.gameObject.activeSelf)
			{
				item.gameObject.SetActive(value: true);
				return item;
			}
		}
		// Clones go under the prefab's parent; the prefab itself stays hidden by
		// HideAllTagDisplays and is never pooled.
		TagIcon tagIcon = UnityEngine.Object.Instantiate(resourceTagPrefab);
		tagIcon.transform.SetParent(resourceTagPrefab.transform.parent);
		tagIcon.gameObject.SetActive(value: true);
		tagIcon.name = "TagDisplay_" + tagDisplayPool.Count;
		tagDisplayPool.Add(tagIcon);
		return tagIcon;
	}

	private void HideAllTagDisplays()
	{
		// Hiding the template here keeps it out of every row's visible icons.
		resourceTagPrefab.gameObject.SetActive(value: false);
		foreach (TagIcon tagDisplay in tagDisplayPool)
		{
			tagDisplay.gameObject.SetActive(value: false);
		}
	}
}
