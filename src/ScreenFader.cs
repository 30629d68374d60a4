/*
 * Fades the whole screen to and from a color using one lazily created overlay image. It runs at
 * most one fade at a time by stopping any fade still in progress before starting the next.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public static class ScreenFader
{
    public static float defaultFadeTime = 0.5f;
    private static Image fadeRenderer = null;

    private static ISyrotiaCoroutineHandle fadeRoutine = null;

    private static Color defaultFadeColor = Color.white;
    public static Color DefaultFadeColor { get { return defaultFadeColor; } }

    private static void CreateFader()
    {
        if (fadeRenderer != null)
            return;

        Canvas fadeGO = new GameObject("ScreenFader").AddComponent<Canvas>();
        fadeGO.renderMode = RenderMode.ScreenSpaceOverlay;
        // 32767 is the largest sorting order a canvas can hold, so the fade is drawn over canvases
        // with a lower order.
        fadeGO.sortingOrder = 32767;
        Image fadeImage = new GameObject("ScreenFaderImage").AddComponent<Image>();
        RectTransform rectTransform = fadeImage.GetComponent<RectTransform>();
        rectTransform.SetParent(fadeGO.transform, false);
        // Anchors spanning 0 to 1 with a zero size delta stretch the image over the whole canvas.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.sizeDelta = Vector2.zero;

        fadeRenderer = fadeImage;
    }

    public static void FadeOutCamera(float time, Color color)
    {
        Debug.Log("ScreenFader: Fading out.");
        CreateFader();
        // The alpha is reset before fading, so a fade that interrupts another jumps to its own
        // start value instead of continuing from the current one.
        fadeRenderer.color = color.aSet(0.0f);

        if (fadeRoutine != null && fadeRoutine.Running)
        {
            fadeRoutine.StopRoutine();
        }

        fadeRoutine = SyrotiaCoroutines.use.StartRoutine(FadeRoutine(1, time, color), fadeRenderer.gameObject);
    }

    public static void FadeInCamera(float time, Color color)
    {
        Debug.Log("ScreenFader: Fading in.");
        CreateFader();
        fadeRenderer.color = color.aSet(1.0f);

        if (fadeRoutine != null && fadeRoutine.Running)
        {
            fadeRoutine.StopRoutine();
        }

        fadeRoutine = SyrotiaCoroutines.use.StartRoutine(FadeRoutine(0, time, color), fadeRenderer.gameObject);
    }

    static IEnumerator FadeRoutine(float targetAlpha, float duration, Color color)
    {
        fadeRenderer.enabled = true;

        if (duration <= 0)
        {
            fadeRenderer.color = color.aSet(targetAlpha);
            yield break;
        }

        float startAlpha = fadeRenderer.color.a;
        float timerStart = Time.realtimeSinceStartup;

        // Real time is used, so fades still run when Time.timeScale is 0. For example, fading in
        // over 0.5 seconds gives an alpha of Lerp(1, 0, 0.5) = 0.5 at 0.25 seconds.
        while (Time.realtimeSinceStartup - timerStart <= duration)
        {
            fadeRenderer.color = color.aSet(Mathf.Lerp(startAlpha, targetAlpha, (Time.realtimeSinceStartup - timerStart) / duration));
            yield return null;
        }

        fadeRenderer.color = color.aSet(targetAlpha);

        // A fully transparent image is disabled, and each new fade re-enables it.
        if (fadeRenderer.color.a <= 0)
        {
            fadeRenderer.enabled = false;
        }
    }
}
