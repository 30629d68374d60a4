/*
 * Randomly varies a Light's intensity and range on two independent timers.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightFlicker : MonoBehaviour
{
    public DataRange intensityRange = new DataRange(0.8f, 1.1f);
    public DataRange intensityChangeIntervalRange = new DataRange(0.05f, 0.1f);
    public DataRange rangeRange = new DataRange(15f, 30f);
    public DataRange rangeChangeIntervalRange = new DataRange(0.5f, 2f);
    
    private Light attachedLight;

    /// <summary>
    /// Timers and waits start at zero, so both values are rolled on the first frame.
    /// </summary>
    private float intensityTimer;
    private float rangeTimer;
    private float intensityWait;
    private float rangeWait;

    void Start()
    {
        attachedLight = GetComponent<Light>();
        if(attachedLight == null)
        {
            // Without a Light, Update would fail, so the component turns itself off.
            Debug.LogError("[" + this + "] No Light attached. Disabling.");
            enabled = false;
        }
    }

    void Update()
    {
        intensityTimer += Time.deltaTime;
        rangeTimer += Time.deltaTime;

        // By default intensity changes every 0.05 to 0.1 s and range every 0.5 to 2 s, giving a
        // quick shimmer over a slow pulse.
        if(intensityTimer >= intensityWait)
        {
            attachedLight.intensity = intensityRange.Random();
            intensityTimer = 0f;
            intensityWait = intensityChangeIntervalRange.Random();
        }

        if (rangeTimer >= rangeWait)
        {
            attachedLight.range = rangeRange.Random();
            rangeTimer = 0f;
            rangeWait = rangeChangeIntervalRange.Random();
        }
    }
}
