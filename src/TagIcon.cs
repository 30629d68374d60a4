/*
 * Shows a resource tag's icon, with its styled value text only when the tag has a value; SetCustom
 * sets a sprite and text directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagIcon : MonoBehaviour
{
	[SerializeField]
	private Image icon;

	[SerializeField]
	private Text text;

	public void SetTag(Resource.ResourceTag tag)
	{
		icon.sprite = tag.tagIcon;
		if (tag.HasValue())
		{
			text.gameObject.SetActive(value: true);
			text.text = ResourceTagUtility.GetStyledTagValueString(tag);
		}
		else
		{
			text.gameObject.SetActive(value: false);
		}
	}

	public void SetCustom(Sprite sprite, string txt = "")
	{
		icon.sprite = sprite;
		// The text object's active state is left alone, so text hidden by an earlier SetTag stays
		// hidden.
		text.text = txt;
	}
}
