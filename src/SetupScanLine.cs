/*
 * Sweeps a RectTransform back and forth across its parent by moving both horizontal anchors
 * together between 0 and 1, mirroring it at each end. A scan sound plays every pingSoundInterval
 * seconds.
 */
using UnityEngine;

public class SetupScanLine : MonoBehaviour
{
    [SerializeField]
    private AudioClip scanSound;

    public float speed = 0.5f;
    public float pingSoundInterval = 1f;

    private RectTransform rectTransform;

    private float horizontal;
    private bool right = true;
    private float pingSoundTimer;

    private void Start()
    {
        // With no RectTransform found, the script disables itself, so Update never runs.
        rectTransform = gameObject.FindComponent<RectTransform>();
        if (rectTransform == null)
        {
            enabled = false;
        }
    }

    private void Update()
    {
        pingSoundTimer += Time.deltaTime;
        if (pingSoundTimer > pingSoundInterval)
        {
            // Subtracting keeps the overshoot, so pings keep a steady period whatever the frame
            // lengths.
            pingSoundTimer -= pingSoundInterval;
            SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, scanSound);
        }
        if (right)
        {
            // At speed 0.5 one sweep takes 2 s. Overshoot past 1 or below 0 is clamped after the
            // reversal.
            horizontal += Time.deltaTime * speed;
            if (horizontal > 1f)
            {
                ReverseScanLine();
            }
        }
        else
        {
            horizontal -= Time.deltaTime * speed;
            if (horizontal < 0f)
            {
                ReverseScanLine();
            }
        }
        horizontal = Mathf.Clamp01(horizontal);
        rectTransform.anchorMin = rectTransform.anchorMin.xSet(horizontal);
        rectTransform.anchorMax = rectTransform.anchorMax.xSet(horizontal);
    }

    private void ReverseScanLine()
    {
        // Negating the whole scale mirrors the line on every axis at each turn.
        rectTransform.localScale *= -1f;
        right = !right;
    }
}
