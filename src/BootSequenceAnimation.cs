/*
 * Plays a timed boot screen, then hands off to the setup flow. Start hides every text item and
 * launches AnimRoutine. AnimRoutine blinks the first two items, each with a startup sound, and
 * streams the boot text file line by line into the third item with a blip per line. It then shows
 * the fourth item, swaps the boot container for the setup container and calls BeginSetupSequence.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class BootSequenceAnimation : MonoBehaviour
{
	[SerializeField]
	private ScrollRect scrollRect = null;

	[SerializeField]
	private GameObject[] textItems = null;

	[SerializeField]
	private TextAsset bootText = null;

	[SerializeField]
	private RectTransform containerBoot = null;

	[SerializeField] 
	private RectTransform containerSetup = null;

	[SerializeField]
	private SetupSequence setupSequence = null;

	[SerializeField]
	private AudioClip startupSound = null;

	[SerializeField]
	private AudioClip textBlip = null;

	private void Start()
	{
		foreach (GameObject textItem in textItems)
		{
			textItem.SetActive(false);
		}

		StartCoroutine(AnimRoutine());
	}

	private IEnumerator AnimRoutine()
	{
		containerBoot.gameObject.SetActive(true);
		containerSetup.gameObject.SetActive(false);

		yield return new WaitForSeconds(2f);

		SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, startupSound);
		// Blinks 5 times at 0.5 s per on/off cycle, which takes 2.5 s, and leaves the item
		// visible; the second item blinks twice as fast and takes 1.25 s.
		yield return BlinkTextItem(0, 5, 0.5f, true);
		yield return new WaitForSeconds(1f);
		SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, startupSound);
		yield return BlinkTextItem(1, 5, 0.25f, true);
		yield return new WaitForSeconds(1f);

		SceneLoader.ClearCustomEnterLoadColor();

		SetTextItemActive(2);
		var textItem = GetTextItem(2).GetComponent<Text>();
		// Cleared because each boot line is appended with a leading newline, so the shown text
		// starts with one empty line.
		textItem.text = string.Empty;

		// Splits on both line endings, so a text file saved on any platform streams line by line.
		string[] bootTextLines = bootText.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);
		for (int i = 0; i < bootTextLines.Length; ++i)
		{
			textItem.text += System.Environment.NewLine + bootTextLines[i];
			scrollRect.verticalNormalizedPosition = 0f;
			// Each line waits a random 0.05 to 0.1 s, so a 40-line file streams in roughly 2 to 4
			// s.
			yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
			scrollRect.normalizedPosition = Vector2.zero;
			SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, textBlip);
		}
		yield return new WaitForSeconds(1.5f);

		SetTextItemActive(3);
		yield return new WaitForSeconds(2f);

		scrollRect.normalizedPosition = Vector2.zero;
		containerBoot.gameObject.SetActive(false);

		containerSetup.gameObject.SetActive(true);
		setupSequence.BeginSetupSequence();
	}

	private GameObject GetTextItem(int index)
	{
		if (index < 0 || index >= textItems.Length)
		{
			return null;
		}

		return textItems[index];
	}

	private void SetTextItemActive(int index)
	{
		if (index < 0 || index >= textItems.Length)
		{
			return;
		}

		textItems[index].SetActive(true);
	}

	private IEnumerator BlinkTextItem(int index, int blinkCount, float blinkDuration, bool finalActiveState)
	{
		if (index < 0 || index >= textItems.Length)
		{
			yield break;
		}

		var item = textItems[index];
		// One wait object serves both halves of every cycle, because blinkDuration is a full
		// on-plus-off period.
		var waitDuration = new WaitForSeconds(blinkDuration * 0.5f);

		for (int i = 0; i < blinkCount; ++i)
		{
			item.SetActive(true);
			yield return waitDuration;
			item.SetActive(false);
			yield return waitDuration;
		}

		item.gameObject.SetActive(finalActiveState);
	}


}
