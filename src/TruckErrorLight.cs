/*
 * Blinks an error light and display while blinking is on. In each interval the alarm sound
 * restarts, the light is on and the sprite fully opaque for the first half, and the light is off
 * with alpha 0.2 for the second half.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TruckErrorLight : MonoBehaviour
{
	[SerializeField]
	Light lightSource;

	[SerializeField]
	AudioSource audioSource;

	[SerializeField]
	SpriteRenderer errorDisplay;

	[SerializeField]
	Animator displayAnimator;

	public float interval = 1f;

	bool blinking;

	float fadeTimer;

	public DataRange lightIntensity = new DataRange(0f, 4f);

	private void Awake()
	{
		SetBlinking(false);
	}

	public void SetBlinking(bool blinkingOn)
	{
		blinking = blinkingOn;
		// Resetting fadeTimer makes the next Update start a fresh cycle, which begins with the
		// sound.
		fadeTimer = 0f;
		audioSource.Stop();

		lightSource.enabled = blinkingOn;
		audioSource.enabled = blinkingOn;
		errorDisplay.enabled = blinkingOn;
	}

	private void Update()
	{
		if (!blinking)
		{
			return;
		}

		if (fadeTimer <= 0)
		{
			audioSource.Play();
		}

		fadeTimer += Time.deltaTime;

		if (fadeTimer < interval * .5f)
		{
			lightSource.enabled = true;
			errorDisplay.color = errorDisplay.color.aSet(1f);
		}
		else
		{
			lightSource.enabled = false;
			errorDisplay.color = errorDisplay.color.aSet(0.2f);
		}

		// With interval 1, the light goes off once fadeTimer passes 0.5. At 1 the timer resets to
		// 0, so the next frame plays the sound again.
		if (fadeTimer >= interval)
		{
			fadeTimer = 0f;
		}
	}

	public void PlayDismissAnimation()
	{
		StartCoroutine(DismissRoutine());
	}

	IEnumerator DismissRoutine()
	{
		displayAnimator.SetBool("dismissed", true);

		yield break;
	}
}
