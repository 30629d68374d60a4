/*
 * A singleton tooltip that fades in when DisplayResource is called and fades out once a
 * four-second idle timer runs out, unless pinned. DisplayResource resets the timer. Only when the
 * resource differs from the one shown does it refill the icon, the name and the pooled tag icons,
 * skipping hidden tags. Update advances the timer, hides the tooltip when it expires, and moves
 * the CanvasGroup alpha toward shown or hidden at fadeSpeed per second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]
public class ResourceTooltip : SyrotiaSingletonExisting<ResourceTooltip>
{
	[SerializeField]
	private CanvasGroup canvasRenderer;

	[SerializeField]
	private Image resourceIcon;

	[SerializeField]
	private Text resourceLabel;

	[SerializeField]
	private TagIcon resourceTagPrefab;

	[SerializeField]
	private ToggleSpriteButton pinButton;

	private bool isVisible;

	private bool isPinned;

	private float fadeSpeed = 4f;

	private List<TagIcon> tagDisplayPool = new List<TagIcon>();

    private Resource currentResource;

    private float disappearTimer;

	private float disappearTime = 4f;

	private float disappearTimeAfterUnpin = 0.5f;

	private void Awake()
	{
		isVisible = false;
		resourceTagPrefab.gameObject.SetActive(value: false);
		// The template is the first pool entry, so the first tag reuses it and clones are parented
		// beside it.
		tagDisplayPool.Add(resourceTagPrefab);
		canvasRenderer.alpha = 0f;
		// The pin toggle's callback drives isPinned through SetPinned.
		pinButton.AddOnClickCallback(SetPinned);
	}

	public void DisplayResource(Resource resource)
	{
		if (resource == null)
		{
			Debug.LogError("[" + this + "] Resource was null!");
		}
		else
		{
			isVisible = true;
			pinButton.gameObject.SetActive(isVisible);
			disappearTimer = 0f;
			// For the same resource only visibility and the timer reset; the tag icons stay as
			// built.
			if (!(currentResource == resource))
			{
				currentResource = resource;
				resourceIcon.sprite = resource.icon;
				resourceLabel.text = resource.ResourceName;
				HideAllTagDisplays();
				{
					foreach (Resource.ResourceTag tag in resource.tags)
					{
						if (!tag.hidden)
						{
							GetTagDisplayFromPool().SetTag(tag);
						}
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// The timer is left as is; the next DisplayResource resets it.
	/// </summary>
	public void Hide()
	{
		isVisible = false;
		pinButton.gameObject.SetActive(isVisible);
	}

	private void Update()
	{
		if (disappearTimer < disappearTime)
		{
			if (isPinned)
			{
				// While pinned, the timer is held at 3.5 s, so the tooltip disappears half a
				// second after unpinning.
				disappearTimer = disappearTime - disappearTimeAfterUnpin;
			}
			else
			{
				disappearTimer += Time.deltaTime;
			}
		}
		else
		{
			isVisible = false;
			pinButton.gameObject.SetActive(isVisible);
		}
		float alpha = canvasRenderer.alpha;
		if (isVisible && alpha < 1f)
		{
			// At fadeSpeed 4 a full fade takes about a quarter of a second.
			canvasRenderer.alpha += Time.deltaTime * fadeSpeed;
		}
		else if (!isVisible && alpha > 0f)
		{
			canvasRenderer.alpha -= Time.deltaTime * fadeSpeed;
		}
	}

	private TagIcon GetTagDisplayFromPool()
	{
		foreach (TagIcon item in tagDisplayPool)
		{
			if (!item.gameObject.activeSelf)
			{
				item.gameObject.SetActive(value: true);
				return item;
			}
		}
		TagIcon tagIcon = Object.Instantiate(resourceTagPrefab);
		tagIcon.transform.SetParent(resourceTagPrefab.transform.parent);
		tagIcon.gameObject.SetActive(value: true);
		tagIcon.name = "TagDisplay_" + tagDisplayPool.Count;
		tagDisplayPool.Add(tagIcon);
		return tagIcon;
	}

	private void HideAllTagDisplays()
	{
		foreach (TagIcon tagDisplay in tagDisplayPool)
		{
			tagDisplay.gameObject.SetActive(value: false);
		}
	}

	private void SetPinned(bool pinned)
	{
		isPinned = pinned;
	}
}
