/*
 * Makes the sibling CanvasGroup flicker: each frame its alpha moves a tenth of the way toward
 * target, and once more than interval seconds pass, a new target is drawn from alphaRange.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class CanvasGroupAlphaFlicker : MonoBehaviour
{
    public DataRange alphaRange = new DataRange(0.1f, 0.5f);

    public float target = 0.5f;

    public float interval = 0.1f;

    private CanvasGroup cg;

    private float timer;

    private void Start()
    {
        cg = base.GetComponent<CanvasGroup>();
    }

    private void Update()
    {
        // The step is per frame, not per second: alpha 0.1 heading for 0.5 becomes 0.14 after one
        // frame.
        cg.alpha = Mathf.Lerp(cg.alpha, target, 0.1f);
        timer += Time.deltaTime;
        if (timer > interval)
        {
            timer = 0f;
            target = alphaRange.Random();
        }
    }
}
