/*
 * Spins a transform like RotateTransform but eases the speed up and down through easeCurve.
 * SetRotating starts an ease. Update scales each frame's rotation by the curve and moves to On or
 * Off when the ease ends.
 */
using UnityEngine;

public class RotateTransformEase : MonoBehaviour
{
    public Vector3 rotationPerSecond;
    public Space space = Space.World;
    public float easeDuration = 1.0f;
    public AnimationCurve easeCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    private float easeTimer;
    private ProcessorAnimStage stage;

    private void Update()
    {
        switch (stage)
        {
            case ProcessorAnimStage.On:
                transform.Rotate(rotationPerSecond * Time.deltaTime, space);
                break;

            case ProcessorAnimStage.EaseIn:
                easeTimer += Time.deltaTime;
                // The stage ends when normalized time reaches 1, not when the curve does, so any
                // curve finishes after easeDuration.
                float easeValue = Mathf.Clamp01(easeTimer / easeDuration);
                // Example: 0.5 s into a one-second ease the default curve gives 0.5, so rotation
                // runs at half of rotationPerSecond.
                transform.Rotate(rotationPerSecond * Time.deltaTime * easeCurve.Evaluate(easeValue), space);

                if (easeValue >= 1f)
                {
                    stage = ProcessorAnimStage.On;
                }
                break;

            case ProcessorAnimStage.EaseOut:
                easeTimer += Time.deltaTime;
                easeValue = 1f - Mathf.Clamp01(easeTimer / easeDuration);
                transform.Rotate(rotationPerSecond * Time.deltaTime * easeCurve.Evaluate(easeValue), space);

                if (easeValue <= 0f)
                {
                    stage = ProcessorAnimStage.Off;
                }
                break;
        }
    }

    public void SetRotating(bool isRotating)
    {
        if (isRotating)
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

        // Reversing in the middle of an ease restarts the timer from zero.
        easeTimer = 0f;
        stage = isRotating ? ProcessorAnimStage.EaseIn : ProcessorAnimStage.EaseOut;
    }
}
