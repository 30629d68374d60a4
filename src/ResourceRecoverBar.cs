/*
 * Animates a result bar comparing collected resources with a required minimum and a maximum.
 * SetData must run first: it stores the counts, turns collected and target into fractions of the
 * maximum, and places or hides the required marker. AnimateResult stops any running animation and
 * starts one of two routines. The normal routine blinks the marker, fills the bar with a running
 * count, pauses at the target, plays a success or fail sound and flashes the border. The extra
 * routine runs when both maximum and target are zero or below. IsAnimating reports whether a
 * routine is still running.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ResourceRecoverBar : MonoBehaviour
{
	public RectTransform normalGroup;

	public RectTransform extraGroup;

	public RectTransform requiredPoint;

	public Image scoreBar;

	public Image border;

	public float animTime = 1.5f;

	/// <summary>
	/// Set by SetData when the marker is hidden, so the normal routine skips its opening one-second
	/// blink.
	/// </summary>
	private bool skipRequirementAnim;

	private float collectTargetNormalized = 0.5f;

    [SerializeField]
	private AudioClip successSound;

	[SerializeField]
	private AudioClip failSound;

	[SerializeField]
	private Text scoreText;

	[SerializeField]
	private Image background;

	[SerializeField]
	private Text requiredResources;

	[SerializeField]
	private Text extraScoreText;

	private Vector3 originalScoreBarPosition;

	private Vector3 originalBackgroundPosition;

	private Vector3 originalRequiredPointPosition;

	private Coroutine animRoutine;

	private float collectedNormalized;

	private int collected;

	private int collectTarget;

	private int maxCollectable;

	public void SetData(int collected, int minTarget, int maxCollectable)
	{
		this.collected = collected;
		collectTarget = minTarget;
		this.maxCollectable = maxCollectable;
		border.gameObject.SetActive(value: false);
		// With no maximum the bar counts as full and the target as zero; otherwise both are
		// clamped ratios, e.g. 30 of 40 with target 20 gives 0.75 and 0.5.
		collectedNormalized = ((maxCollectable <= 0) ? 1f : Mathf.Clamp01((float)collected / (float)maxCollectable));
		collectTargetNormalized = ((maxCollectable <= 0) ? 0f : Mathf.Clamp01((float)minTarget / (float)maxCollectable));
		// A target fraction at either end, including the zero from a missing maximum, hides the
		// marker.
		if (collectTargetNormalized <= 0f || collectTargetNormalized >= 1f)
		{
			requiredPoint.gameObject.SetActive(value: false);
			skipRequirementAnim = true;
			return;
		}
		requiredPoint.gameObject.SetActive(value: true);
		SetTargetPoint(collectTargetNormalized);
		skipRequirementAnim = false;
	}

	private void SetTargetPoint(float normalizedPoint)
	{
		normalizedPoint = Mathf.Clamp01(normalizedPoint);
		requiredPoint.anchorMin = requiredPoint.anchorMin.xSet(normalizedPoint);
		requiredPoint.anchorMax = requiredPoint.anchorMax.xSet(normalizedPoint);
		requiredPoint.anchoredPosition = Vector2.zero;
	}

	private void StopAnimation()
	{
		if (animRoutine != null)
		{
			StopCoroutine(animRoutine);
			animRoutine = null;
		}
	}

	public void AnimateResult()
	{
		StopAnimation();
		// Only when both maximum and target are zero or below; a zero maximum with a positive
		// target still takes the normal routine.
		if (maxCollectable <= 0 && collectTarget <= 0)
		{
			animRoutine = StartCoroutine(AnimRoutineExtra());
		}
		else
		{
			animRoutine = StartCoroutine(AnimRoutineNormal());
		}
	}

	private IEnumerator AnimRoutineNormal()
	{
		// A negative animTime is replaced in the field itself, so later runs keep 0.1.
		if (animTime < 0f)
		{
			animTime = 0.1f;
		}
		normalGroup.gameObject.SetActive(value: true);
		extraGroup.gameObject.SetActive(value: false);
		border.gameObject.SetActive(value: false);
		scoreBar.fillAmount = 0f;
		float timer = 0f;
		// Fill time scales with the collected fraction, so the bar grows at the same rate whatever
		// the result: 0.75 of 1.5 s gives 1.125 s.
		float animTimeForScore = animTime * collectedNormalized;
		float targetTextPointx = 202f;
		// Positions are saved here and put back once the fill loop ends.
		originalScoreBarPosition = scoreBar.transform.position;
		originalBackgroundPosition = background.transform.position;
		originalRequiredPointPosition = requiredPoint.position;
		string translation = LocalizationManager.GetTranslation("solution_required") + ": ";
		requiredResources.text = translation + collectTarget;
		scoreText.color = scoreText.color.aSet(0f);
		Image requiredPointImage = requiredPoint.gameObject.GetComponent<Image>();
		if (!skipRequirementAnim)
		{
			while (timer < 1f)
			{
				// Sine of the timer remapped to 0..1 alpha flashes the label and marker for one
				// second.
				float num = Mathf.Sin(timer * 10f).Remap(-1f, 1f, 0f, 1f);
				requiredResources.color = requiredResources.color.aSet(num);
				requiredPointImage.color = requiredPointImage.color.aSet(num);
				timer += Time.deltaTime;
				yield return null;
			}
		}
		requiredResources.color = requiredResources.color.aSet(1f);
		requiredPointImage.color = requiredPointImage.color.aSet(0.5f);
		scoreText.color = scoreText.color.aSet(1f);
		timer = 0f;
		bool hasPaused = false;
		// A zero collected fraction skips the fill entirely; otherwise progress reaches 1 after
		// animTimeForScore and the fill then equals the fraction, ending the loop.
		while (scoreBar.fillAmount < collectedNormalized)
		{
			float num2 = Mathf.Clamp01(timer / animTimeForScore);
			timer += Time.deltaTime;
			scoreBar.fillAmount = collectedNormalized * num2;
			// Count grows with progress and is rounded up, e.g. progress 0.5 of 7 collected shows
			// 4 over the maximum.
			scoreText.text = Mathf.Ceil(num2 * (float)collected) + "/" + maxCollectable;
			// The text slides right by the cube of progress, up to 202 units, starting slowly and
			// accelerating.
			scoreText.rectTransform.anchoredPosition = Vector2.zero.xSet(targetTextPointx * Mathf.Pow(num2, 3f));
			// The first time the fill reaches the target, filling stops for half a second of
			// blinking; hasPaused keeps it to once.
			if (!hasPaused && scoreBar.fillAmount >= collectTargetNormalized)
			{
				float blinkTimer = 0f;
				float blinkDuration = 0.5f;
				while (blinkTimer < blinkDuration)
				{
					float num3 = Mathf.Sin(blinkTimer * 10f).Remap(-1f, 1f, 0.5f, 1f);
					requiredResources.color = requiredResources.color.aSet(num3);
					requiredPointImage.color = requiredPointImage.color.aSet(num3);
					blinkTimer += Time.deltaTime;
					yield return null;
				}
				requiredResources.color = requiredResources.color.aSet(1f);
				requiredPointImage.color = requiredPointImage.color.aSet(1f);
				hasPaused = true;
			}
			yield return null;
		}
		scoreBar.transform.position = originalScoreBarPosition;
		background.transform.position = originalBackgroundPosition;
		requiredPoint.position = originalRequiredPointPosition;
		// The sound, and below the border color, both come from comparing the collected fraction
		// with the target fraction.
		if (collectedNormalized >= collectTargetNormalized)
		{
			SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, successSound);
		}
		else
		{
			SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, failSound);
		}
		scoreBar.fillAmount = collectedNormalized;
		border.gameObject.SetActive(value: true);
		border.color = ((collectedNormalized >= collectTargetNormalized) ? Color.white : Color.red);
		timer = 0f;
		float borderBlinkDuration = 0.5f;
		while (timer < borderBlinkDuration)
		{
			// Uses Time.time rather than the loop timer, so the flash phase depends on absolute
			// time.
			float num4 = Mathf.Sin(Time.time * 20f).Remap(-1f, 1f, 0.5f, 1f);
			border.color = border.color.aSet(num4);
			scoreText.color = scoreText.color.aSet(num4);
			timer += Time.deltaTime;
			yield return null;
		}
		border.color = border.color.aSet(1f);
		scoreText.color = scoreText.color.aSet(1f);
		// Clearing the handle makes IsAnimating return false.
		animRoutine = null;
	}

	private IEnumerator AnimRoutineExtra()
	{
		if (animTime < 0f)
		{
			animTime = 0.1f;
		}
		normalGroup.gameObject.SetActive(value: false);
		extraGroup.gameObject.SetActive(value: true);
		border.gameObject.SetActive(value: false);
		// The bar and required label are switched off here.
		scoreBar.gameObject.SetActive(value: false);
		requiredResources.gameObject.SetActive(value: false);
		SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, successSound);
		extraScoreText.gameObject.SetActive(value: true);
		extraScoreText.text = collected.ToString();
		// The routine stays counted as animating for half a second after showing the total.
		yield return new WaitForSeconds(0.5f);
		animRoutine = null;
	}

	public bool IsAnimating()
	{
		return animRoutine != null;
	}
}
