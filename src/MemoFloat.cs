/*
 * Drives the hover of a Memo's float root each frame. The local position is a base height plus an
 * extra height plus a sine bob, all scaled by a strength value that also sets the hover sound
 * volume. Assigning Strength or ExtraHeight jumps at once. FadeStrength and FadeExtraHeight set a
 * target that Update eases toward.
 */
using UnityEngine;

public class MemoFloat : MemoComponent
{
    [SerializeField]
    private AudioSource hoverSoundSource;

    float strengthCurrent = 1.0f;
    public float Strength
    {
        get
        {
            return strengthCurrent;
        }
        set
        {
            strengthCurrent = value;
            targetStrength = value;
        }
    }
    private float extraHeightCurrent = 0.0f;
    public float ExtraHeight
    {
        get
        {
            return extraHeightCurrent;
        }
        set
        {
            extraHeightCurrent = value;
            targetExtraHeight = value;
        }
    }

    public float floatRange = 0.1f;
    public DataRange hoverVolumeRangge = new DataRange(0.0f, 0.5f);
    private float targetStrength = 1.0f;
    private float strengthLerpSpeed = 1.0f;
    private float targetExtraHeight = 0.0f;
    private float extraHeighthLerpSpeed = 1.0f;
    private Vector3 baseFloatPosition = new Vector3(0, 1.2f, 0);

    Transform target;

    /// <summary>
    /// Copies the current strength into the target, which cancels any fade target set before Start.
    /// </summary>
    void Start()
    {
        target = transform;
        targetStrength = Strength;
    }

    void Update()
    {
        // Lerp with t equal to deltaTime divided by the duration closes a share of the remaining
        // gap each frame, so the value approaches the target gradually rather than arriving
        // exactly at the duration. A duration of 0 makes t infinite, which Lerp clamps to 1, so
        // the value snaps.
        strengthCurrent = Mathf.Lerp(Strength, targetStrength, Time.deltaTime * strengthLerpSpeed);
        extraHeightCurrent = Mathf.Lerp(ExtraHeight, targetExtraHeight, Time.deltaTime * extraHeighthLerpSpeed);
        hoverSoundSource.volume = hoverVolumeRangge.ValueFromPercentage(strengthCurrent);
        Vector3 pos = baseFloatPosition;
        pos += Vector3.up * extraHeightCurrent;
        pos += Vector3.up * floatRange * Mathf.Sin(Time.time);
        // Strength scales the whole offset, so a strength of 0 puts the float root at its parent's
        // origin.
        pos *= Strength;
        target.localPosition = pos;
    }

    public void FadeStrength(float strength, float duration)
    {
        targetStrength = strength;
        strengthLerpSpeed = 1.0f / duration;
    }

    public void FadeExtraHeight(float extraHeight, float duration)
    {
        targetExtraHeight = extraHeight;
        extraHeighthLerpSpeed = 1.0f / duration;
    }
}
