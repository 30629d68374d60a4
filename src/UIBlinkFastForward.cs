/*
 * Pulses a CanvasGroup's alpha once BlinkAfterSeconds has waited out its delay. Enabling,
 * disabling or Reset stops the wait and restores full opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIBlinkFastForward : MonoBehaviour
{
	public float blinkingSpeed = 5.0f;

	CanvasGroup canvasRenderer = null;
	bool isBlinking = false;
	Coroutine blinkRoutine = null;

	private void Awake()
	{
		canvasRenderer = gameObject.GetComponent<CanvasGroup>();
	}

	private void OnEnable()
	{
		Reset();
	}

	private void OnDisable()
	{
		Reset();
	}

	public void BlinkAfterSeconds(float seconds)
	{
		// Stopping any pending wait means only the latest call decides when blinking begins.
		if (blinkRoutine != null)
			StopCoroutine(blinkRoutine);

		blinkRoutine = StartCoroutine(EnableBlinking(seconds));
	}

	IEnumerator EnableBlinking(float delay)
	{
		isBlinking = false;
		yield return new WaitForSeconds(delay);
		isBlinking = true;
		blinkRoutine = null;
	}

	public void Reset()
	{
		if (blinkRoutine != null)
			StopCoroutine(blinkRoutine);

		isBlinking = false;
		canvasRenderer.alpha = 1.0f;
	}

	private void Update()
	{
		if (isBlinking)
			canvasRenderer.alpha = Mathf.Sin(Time.time * blinkingSpeed).Remap(-1, 1, 0.2f, 1f);
	}
}
