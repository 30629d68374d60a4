/*
 * Fades a mesh's emission from black to glowColor and back as a device switches on and off.
 * SetAnimating starts an EaseIn or EaseOut stage. Update advances the stage, writes the blended
 * color through a MaterialPropertyBlock and settles in On or Off. In On and Off, Update writes
 * nothing, so the last color set stays.
 */
using UnityEngine;

public class ThermalAnimator : MonoBehaviour
{

    public float easeDuration = 1.0f;
    public AnimationCurve easeCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    [ColorUsageAttribute(false, true)]
    public Color glowColor = Color.gray;

    private Material affectedMaterial;
    private ProcessorAnimStage stage;
    private float easeTimer;
    private MaterialPropertyBlock materialProperties;
    private MeshRenderer meshRenderer;


    private void Awake()
    {
        meshRenderer = gameObject.FindComponent<MeshRenderer>();
        if(meshRenderer == null)
        {
            enabled = false;
            return;
        }

        // Starting from black emission makes the object look switched off until the first ease-in.
        materialProperties = new MaterialPropertyBlock();

        materialProperties.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.black);
        meshRenderer.SetPropertyBlock(materialProperties);
    }



    private void Update()
    {
        switch (stage)
        {
            case ProcessorAnimStage.EaseIn:
                easeTimer += Time.deltaTime;
                float easeValue = Mathf.Clamp01(easeTimer / easeDuration);
                // Example: halfway through the default one-second ease the curve gives 0.5, so the
                // color is halfway from black to glowColor.
                easeValue = easeCurve.Evaluate(easeValue);
                materialProperties.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.Lerp(Color.black, glowColor, easeValue));
                // The stage ends on the curve's output, so a curve that never reaches 1 keeps it
                // in EaseIn.
                if (easeValue >= 1f)
                {
                    stage = ProcessorAnimStage.On;
                }
                meshRenderer.SetPropertyBlock(materialProperties);
                break;

            case ProcessorAnimStage.EaseOut:
                easeTimer += Time.deltaTime;
                easeValue = 1f - Mathf.Clamp01(easeTimer / easeDuration);
                easeValue = easeCurve.Evaluate(easeValue);
                materialProperties.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.Lerp(Color.black, glowColor, easeValue));
                if (easeValue <= 0f)
                {
                    stage = ProcessorAnimStage.Off;
                }
                meshRenderer.SetPropertyBlock(materialProperties);
                break;
        }
    }

    public void SetAnimating(bool isAnimating)
    {
        if (isAnimating)
        {
            if (stage == ProcessorAnimStage.On || stage == ProcessorAnimStage.EaseIn)
            {
                return;
            }
        }
        else
        {
            if (stage == ProcessorAnimStage.Off || stage == ProcessorAnimStage.EaseOut)
            {
                return;
            }
        }

        // A reversal restarts the timer, so the new ease starts from its own beginning, not from
        // the current color.
        easeTimer = 0f;
        stage = isAnimating ? ProcessorAnimStage.EaseIn : ProcessorAnimStage.EaseOut;
    }
}
