/*
 * Shows each canvas group in turn, starting half a second apart, fades its alpha along fadeCurve
 * over three seconds, hides it, and finally loads nextSceneName.
 */
using System.Collections;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	[SerializeField]
	private CanvasGroup[] canvasGroups;
	[SerializeField]
	private AnimationCurve fadeCurve;

	public string nextSceneName = "Internal_Main";
	
	private void Start()
	{
		foreach (var canvasGroup in canvasGroups)
		{
			canvasGroup.gameObject.SetActive(false);
		}

		StartCoroutine(SplashCoroutine());
	}

	private IEnumerator SplashCoroutine()
	{
		foreach (var canvasGroup in canvasGroups)
		{
			yield return new WaitForSeconds(0.5f);

			canvasGroup.gameObject.SetActive(true);
			
			float timer = 0f;
			float duration = 3f;

			while (timer < duration)
			{
				// The curve is sampled at elapsed time over duration, so 1.5 s in reads fadeCurve
				// at 0.5. After the loop, alpha is forced to 0 whatever the curve ends at.
				canvasGroup.alpha = fadeCurve.Evaluate(Mathf.Clamp01(timer / duration));
				timer += Time.deltaTime;
				yield return null;
			}
			
			canvasGroup.alpha = 0f;
			
			canvasGroup.gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.2f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(nextSceneName);
	}
}
