/*
 * Flashes a Light toward an error color whenever SolutionRunner reports an error. The handler is
 * subscribed only while the component is enabled. Each report restarts the flash routine, which
 * runs three 0.5 s pulses shaped by flashIntensityCurve.
 */
using System.Collections;
using UnityEngine;

public class LightAnimator : MonoBehaviour
{
    public AnimationCurve flashIntensityCurve;
    public Color baseColor = Color.white;
    public float baseIntensity = 0.5f;
    public Color errorColor = Color.red;
    public float errorIntensity = 0.75f;

    private Coroutine errorFlashRoutine;

    private Light targetLight;

    private void OnEnable()
    {
        targetLight = gameObject.GetComponent<Light>();

        SolutionRunner.onErrorReported += OnErrorDetected;
    }

    private void OnDisable()
    {
        SolutionRunner.onErrorReported -= OnErrorDetected;
    }

    /// <summary>
    /// The running flash is stopped first so two routines never write to the light at once.
    /// </summary>
    private void OnErrorDetected()
    {
        if (errorFlashRoutine != null)
        {
            StopCoroutine(errorFlashRoutine);
        }

        errorFlashRoutine = StartCoroutine(ErrorFlashRoutine());
    }

    private IEnumerator ErrorFlashRoutine()
    {
        float flashDuration = 0.5f;
        float flashTimer = 0.0f;
        int flashMaxCount = 3;
        for (int i = 0; i < flashMaxCount; i++)
        {
            flashTimer = 0.0f;
            while (flashTimer <= flashDuration)
            {
                flashTimer += Time.deltaTime;

                // The curve maps pulse progress to a blend: a value of 0.5 gives intensity 0.625,
                // halfway between the defaults 0.5 and 0.75.
                float lerp = flashIntensityCurve.Evaluate(flashTimer / flashDuration);
                targetLight.intensity = Mathf.Lerp(baseIntensity, errorIntensity, lerp);
                targetLight.color = Color.Lerp(baseColor, errorColor, lerp);

                yield return null;
            }
        }

        errorFlashRoutine = null;
    }
}
