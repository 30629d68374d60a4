/*
 * Each time the object is enabled, scales it from startScale to endScale over duration seconds
 * along animationCurve; a restart stops the previous run first.
 */
using System.Collections;
using UnityEngine;

public class ScaleOnAwake : MonoBehaviour
{
	public Vector3 startScale = Vector3.zero;

	public Vector3 endScale = Vector3.one;

	public float duration = 1f;

	public AnimationCurve animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

	private Coroutine currentRoutine;

	private void OnEnable()
	{
		StartScaleAnimation();
	}

	public void StartScaleAnimation()
	{
		if (currentRoutine != null)
		{
			StopCoroutine(currentRoutine);
		}
		currentRoutine = StartCoroutine(ScaleRoutine());
	}

	private IEnumerator ScaleRoutine()
	{
		base.transform.localScale = startScale;
		float timer = 0f;
		// With a duration of zero or below the loop is skipped and the scale jumps to endScale.
		while (timer < duration)
		{
			timer += Time.deltaTime;
			// The timer advances before evaluation, so the first frame already moves; clamping
			// keeps the curve input in 0..1, e.g. 0.25 s of 1 s evaluates at 0.25.
			float num = Mathf.Clamp01(timer / duration);
			base.transform.localScale = startScale + (endScale - startScale) * animationCurve.Evaluate(num);
			yield return null;
		}
		base.transform.localScale = endScale;
		currentRoutine = null;
	}
}
