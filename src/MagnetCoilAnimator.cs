/*
 * Pans a coil's UV offset and fades its emission in and out as the coil switches on and off.
 * SetAnimating moves a small state machine into EaseIn or EaseOut. Update advances the ease,
 * scales pan speed and glow by the curve, and settles in On or Off. All writes go through one
 * MaterialPropertyBlock.
 */
using UnityEngine;

public class MagnetCoilAnimator : MonoBehaviour
{
    public Vector2 panSpeedPerSecond = new Vector2(0.5f, 0.5f);
    public float easeDuration = 1.0f;
    public AnimationCurve easeCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    [ColorUsageAttribute(false,true)]
    public Color glowColor = Color.gray;

    private Material affectedMaterial;
    private ProcessorAnimStage stage;
    private float easeTimer;
    private Vector4 offsetVector = new Vector4(1f, 1f, 1f, 1f);
    private MeshRenderer meshRenderer;
    private MaterialPropertyBlock materialProperties;


    private void Start()
    {
        meshRenderer = gameObject.FindComponent<MeshRenderer>();

        // Only z and w carry the pan, so adding this vector leaves the first two components of the
        // UV vector at 1.
        offsetVector = new Vector4(0f, 0f, panSpeedPerSecond.x, panSpeedPerSecond.y);
        
        if (meshRenderer == null)
        {
            enabled = false;
            return;
        }

        materialProperties = new MaterialPropertyBlock();

        materialProperties.SetVector(ShaderPropertiesUtility.standardShaderMainUVOffset, new Vector4(1f, 1f, 0f, 0f));
        materialProperties.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.black);
        meshRenderer.SetPropertyBlock(materialProperties);
    }

    /// <summary>
    /// Accumulates: each call reads the current offset back from the block and adds this frame's
    /// step.
    /// </summary>
    private void UpdateMaterial(Vector4 offset, float lerp)
    {
        Vector4 uvOffset = materialProperties.GetVector(ShaderPropertiesUtility.standardShaderMainUVOffset);
        materialProperties.SetVector(ShaderPropertiesUtility.standardShaderMainUVOffset, uvOffset + offset);

        materialProperties.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.Lerp(Color.black, glowColor, lerp));

        meshRenderer.SetPropertyBlock(materialProperties);
    }

    private void Update()
    {
        switch (stage)
        {
            case ProcessorAnimStage.On:
                // Example: with panSpeedPerSecond at 0.5, the offset moves 0.5 per second on each
                // axis, about 0.0083 per frame at 60 fps.
                UpdateMaterial(offsetVector * Time.deltaTime, 1f);
                break;

            case ProcessorAnimStage.EaseIn:
                easeTimer += Time.deltaTime;
                float easeValue = 1f;
                easeValue = Mathf.Clamp01(easeTimer / easeDuration);
                // Halfway through the default one-second ease the curve gives 0.5, so the coil
                // pans at half speed and glows halfway from black to glowColor.
                easeValue = easeCurve.Evaluate(easeValue);
                UpdateMaterial(offsetVector * Time.deltaTime * easeValue, easeValue);
                // The stage switches on the curve's output, so On is reached only when the curve
                // returns 1.
                if(easeValue >= 1f)
                {
                    stage = ProcessorAnimStage.On;
                }
                break;

            case ProcessorAnimStage.EaseOut:
                easeTimer += Time.deltaTime;
                easeValue = 0f;
                easeValue = 1f - Mathf.Clamp01(easeTimer / easeDuration);
                easeValue = easeCurve.Evaluate(easeValue);
                UpdateMaterial(offsetVector * Time.deltaTime * easeValue, easeValue);
                if (easeValue <= 0f)
                {
                    stage = ProcessorAnimStage.Off;
                }
                break;
        }
    }

    public void SetAnimating(bool isAnimating)
    {
        if(isAnimating)
        {
            // Repeat calls in the same direction are ignored, so a running ease is not restarted.
            if (stage == ProcessorAnimStage.On || stage == ProcessorAnimStage.EaseIn)
            {
                return;
            }
        }
        else
        {
            if(stage == ProcessorAnimStage.Off || stage == ProcessorAnimStage.EaseOut)
            {
                return;
            }
        }

        // A reversal restarts the timer, so an ease-out begun in the middle of an ease-in starts
        // from the curve's full value.
        easeTimer = 0f;
        stage = isAnimating ? ProcessorAnimStage.EaseIn : ProcessorAnimStage.EaseOut;
    }
}
