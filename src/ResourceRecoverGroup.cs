/*
 * A per-resource result panel. TargetResource sets its icon, SetValid tints its background and
 * icon, and DoStoreAnimation plays a storage sequence. The sequence fades the storage area in,
 * counts up to the amount while a looping blip plays, fills and flashes a tick icon, then fades
 * out. A maxCollectable of zero or below switches to the extra label and counter. IsAnimating
 * reports whether a sequence is running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResourceRecoverGroup : MonoBehaviour
{
	public Color validColor;

	public Color invalidColor;

	public ResourceRecoverBar recoverBar;

	public Text amountText;

	public CanvasGroup canvasGroup;

	public Image background;

	public Image icon;

	public RectTransform dataArea;

	public CanvasGroup storageArea;

	public Text storageLabel;

	public Text storageCounter;

	public Text storageLabelExtra;

	public Text storageCounterExtra;

	public AudioClip counterBlip;

	public CanvasGroup backgroundCanRenderer;

	public Image tickIcon;

	private Coroutine animRoutine;

	private AudioSourceHandle blipAudioHandle;

    private Resource targetResource;

    public int recoverScore;

	public int targetScore;

	public int maxCollectable;

	public Resource TargetResource
	{
		get
		{
			return targetResource;
		}
		set
		{
			// Null is stored, but only a non-null value updates the icon, so a null leaves the
			// previous sprite showing.
			targetResource = value;
			if (targetResource != null)
			{
				UpdateData(targetResource);
			}
		}
	}

	private void UpdateData(Resource resource)
	{
		icon.sprite = resource.icon;
	}

	public void SetValid(bool valid)
	{
		// Alpha is carried over from the current colors, so fades applied elsewhere survive a tint
		// change.
		background.color = ((!valid) ? invalidColor.aSet(background.color.a) : Color.white.aSet(background.color.a));
		icon.color = ((!valid) ? invalidColor.aSet(icon.color.a) : validColor.aSet(icon.color.a));
	}

	public void DoStoreAnimation(int amount)
	{
		if (animRoutine != null)
		{
			StopCoroutine(animRoutine);
			// A count cut short gives its looping blip back, stopped, before the new one claims
			// another.
			if (blipAudioHandle != null)
			{
				blipAudioHandle.GetSource().Stop();
				blipAudioHandle.ReleaseIntoPool();
				blipAudioHandle = null;
			}
		}
		animRoutine = StartCoroutine(StoreAnimationRoutine(amount));
	}

	private IEnumerator StoreAnimationRoutine(int amount)
	{
		bool extraResource = false;
		if (maxCollectable <= 0)
		{
			extraResource = true;
		}
		storageLabelExtra.gameObject.SetActive(extraResource);
		storageCounterExtra.gameObject.SetActive(extraResource);
		storageLabel.gameObject.SetActive(!extraResource);
		storageCounter.gameObject.SetActive(!extraResource);
		dataArea.gameObject.SetActive(value: false);
		storageArea.gameObject.SetActive(value: true);
		storageArea.alpha = 0f;
		float timer = 0f;
		float duration = 0.25f;
		// Alpha is timer/duration over 0.25 s; the last frame stops short of 1, so it is set to
		// exactly 1 afterwards.
		while (timer < duration)
		{
			float t = timer / duration;
			storageArea.alpha = t;
			timer += Time.deltaTime;
			yield return null;
		}
		storageArea.alpha = 1f;
		// The looping blip source is claimed for the count and released back to the pool
		// afterwards; DoStoreAnimation releases it when a new call stops the count.
		blipAudioHandle = SyrotiaAudio.GetAudioSourceHandle(AudioMixerGroupType.Effects);
		blipAudioHandle.Claim();
		AudioSource blipAudioSource = blipAudioHandle.GetSource();
		blipAudioSource.clip = counterBlip;
		blipAudioSource.spatialBlend = 0f;
		blipAudioSource.loop = true;
		blipAudioSource.playOnAwake = false;
		blipAudioSource.Play();
		int currentCounterValue = 0;
		// Target and maximum are read once at the start, so the counter shows the values as they
		// were when counting began.
		int currentTargetValue = targetScore;
		int currentMaximum = maxCollectable;
		// One WaitForSeconds is reused for every step; each step waits at least 0.025 s, so
		// counting to 40 takes at least one second.
		WaitForSeconds stepDelay = new WaitForSeconds(0.025f);
		if (extraResource)
		{
			// An amount of zero or below skips counting; the blip then starts and stops at once.
			while (currentCounterValue < amount)
			{
				storageCounterExtra.text = (++currentCounterValue).ToString();
				yield return stepDelay;
			}
		}
		else
		{
			while (currentCounterValue < amount)
			{
				// Three lines: current count, target and maximum, e.g. "12\n20\n40".
				storageCounter.text = ++currentCounterValue + "\n" + currentTargetValue + "\n" + currentMaximum;
				yield return stepDelay;
			}
		}
		blipAudioSource.Stop();
		blipAudioHandle.ReleaseIntoPool();
		blipAudioHandle = null;
		timer = 0f;
		float tickShowDuration = 0.5f;
		// The tick fills over half a second while its alpha flickers.
		while (timer < tickShowDuration)
		{
			float num = timer / tickShowDuration;
			tickIcon.fillAmount = Mathf.Clamp01(num);
			if (timer < 0.75f)
			{
				tickIcon.color = tickIcon.color.aSet(Mathf.Sin(timer * 20f).Remap(-1f, 1f, 0.5f, 1f));
			}
			timer += Time.deltaTime;
			yield return null;
		}
		timer = 0f;
		// Fade-out reuses the 0.25 s duration of the fade-in.
		while (timer < duration)
		{
			float num2 = timer / duration;
			storageArea.alpha = 1f - num2;
			timer += Time.deltaTime;
			yield return null;
		}
		storageArea.alpha = 0f;
		// Clearing the handle makes IsAnimating return false.
		animRoutine = null;
	}

	public bool IsAnimating()
	{
		return animRoutine != null;
	}
}
