/*
 * Pulses a renderer's emission colour between colorOff and colorOn through a
 * MaterialPropertyBlock, so the shared material itself is not changed.
 */
using UnityEngine;

public class SpaceConstructionSignBlinker : MonoBehaviour
{
    [Range(0f, 1f)]
    public float cycleOffset = 0f;
    public float cycleDuration = 2f;
    [ColorUsage(false, true)]
    public Color colorOff;
    [ColorUsage(false, true)]
    public Color colorOn;

    MaterialPropertyBlock propBlock;
    MeshRenderer meshRenderer;

    private void Start()
    {
        propBlock = new MaterialPropertyBlock();
        meshRenderer = gameObject.FindComponent<MeshRenderer>();

        // Without a renderer the component disables itself, so Update never runs.
        if (meshRenderer == null)
        {
            enabled = false;
            return;
        }
    }

    void Update()
    {
        // The sine repeats every 2 * cycleDuration seconds (4 with the default of 2). Color.Lerp
        // clamps its factor, so the negative half keeps the colour at colorOff, giving
        // cycleDuration seconds of glow and then cycleDuration seconds off. cycleOffset shifts the
        // phase in seconds.
        float cycleValue = Mathf.Sin(((Time.time + cycleOffset) * 1f / cycleDuration) * Mathf.PI);
        propBlock.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.Lerp(colorOff, colorOn, cycleValue));
        meshRenderer.SetPropertyBlock(propBlock);
    }
}
