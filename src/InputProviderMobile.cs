/*
 * Derives analog values from touches: zoom from the change in distance between two fingers, camera
 * rotation from the change in their angle, and the debug toggle from a corner-tap sequence.
 * RemoveItem is bound but always reads 0. OnUpdate advances the corner sequence as a small state
 * machine, and the ToggleDebug lambda only reads the state it reaches.
 */
using UnityEngine;

/// <summary>
/// Input provider with custom gesture support.
/// </summary>
public class InputProviderMobile : InputProvider {
    /// <summary>
    /// Change in finger distance, in pixels, that maps to a zoom value of 1.
    /// </summary>
    private const float pinchRange = 300f;

    /// <summary>
    /// Unscaled time of the last sequence step; each next corner must be reached within
    /// debugSequenceTimeout seconds of it.
    /// </summary>
    private float debugSequenceLastStep;
    private int debugSequenceState = 0;
    private float debugSequenceTimeout = 1f;

    public InputProviderMobile() {
        InputCategory category;

        category = new InputCategory(InputCategoryID.Development);
        this.categories.Add(category);
        // Reads 1 only while the state is 4, which the next update resets to 0, so the toggle is a
        // one-update pulse.
        category.inputs.Add(new InputAction(InputActionID.ToggleDebug, () => { return (debugSequenceState >= 4) ? 1f : 0f; }));

        category = new InputCategory(InputCategoryID.CoreGameplay);
        this.categories.Add(category);
        category.inputs.Add(new InputAction(InputActionID.Zoom, () => GetPinchDelta()));
        category.inputs.Add(new InputAction(InputActionID.RemoveItem, () => 0f));
        category.inputs.Add(new InputAction(InputActionID.CameraRotate, () => GetTwoFingerRotateDelta()));

        Debug.Log("Initialized mobile input.");
    }

    /// <summary>
    /// Returns difference in two fingers' pinch distance.
    /// </summary>
    private static float GetPinchDelta() {
        if (Input.touchCount < 2) {
            return 0f;
        }

        Touch touch1 = Input.GetTouch(0);
        Touch touch2 = Input.GetTouch(1);

        // Find the position in the previous frame of each touch.
        Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;
        Vector2 touch2PrevPos = touch2.position - touch2.deltaPosition;

        // Find the magnitude of the vector (the distance) between the touches in each frame.
        float prevTouchDeltaMag = (touch1PrevPos - touch2PrevPos).magnitude;
        // Fingers moving apart give a negative result: a distance going from 200 to 260 pixels
        // returns (200 - 260) / 300 = -0.2.
        float touchDeltaMag = (touch1.position - touch2.position).magnitude;

        // Find the difference in the distances between each frame.
        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

        // Scale it by the pinch range.
        return deltaMagnitudeDiff / pinchRange;
    }

    /// <summary>
    /// Returns difference in two fingers' angle.
    /// </summary>
    private static float GetTwoFingerRotateDelta() {
        if (Input.touchCount < 2) {
            return 0f;
        }

        Touch touch1 = Input.GetTouch(0);
        Touch touch2 = Input.GetTouch(1);

        // Find the position in the previous frame of each touch.
        Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;
        Vector2 touch2PrevPos = touch2.position - touch2.deltaPosition;

        // Normalizing leaves only direction, so the finger spacing does not affect the angle.
        Vector2 prevDir = (touch2PrevPos - touch1PrevPos).normalized;
        Vector2 currentDir = (touch2.position - touch1.position).normalized;

        // Passing current then previous makes a clockwise twist positive. Five degrees maps to 1:
        // a 2.5 degree twist gives 0.5, and anything past 5 degrees saturates at plus or minus 1.
        float angle = GetSignedAngle(currentDir, prevDir);
        return Mathf.Clamp(angle / 5f, -1f, 1f);
    }

    /// <summary>
    /// Vector2.Angle is unsigned (0 to 180); the 2D cross product's sign tells whether v2 lies
    /// counterclockwise of v1.
    /// </summary>
    private static float GetSignedAngle(Vector2 v1, Vector2 v2) {
        float angle = Vector2.Angle(v1, v2);
        float sign = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);
        return angle * sign;
    }

    private void CheckDebugToggleSequence() {
        // More than a second without progress restarts the sequence, even partway through.
        if ((Time.unscaledTime - debugSequenceLastStep) > debugSequenceTimeout) {
            debugSequenceState = 0;
        }

        Vector2 inputPos;
        // With no touch the position is treated as screen centre, which matches no corner, so
        // lifting the finger between taps neither advances nor resets the sequence.
        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);
            // Normalized to 0..1 with Unity's bottom-left touch origin, so y above 0.9 is the top
            // edge.
            inputPos = new Vector2(touch.position.x / Screen.width, touch.position.y / Screen.height);
        } else {
            inputPos = Vector2.one * 0.5f;
        }

        // Corners must be hit in order: top-left, top-right, bottom-right, bottom-left, each
        // within 10% of both edges. On a 1000x2000 screen the first tap needs x < 100 and y >
        // 1800.
        switch (debugSequenceState) {
            case 0: //upperleft
                if (inputPos.x < 0.1f && inputPos.y > 0.9f) {
                    debugSequenceState++;
                    debugSequenceLastStep = Time.unscaledTime;
                }
                break;
            case 1: //upperright
                if (inputPos.x > 0.9f && inputPos.y > 0.9f) {
                    debugSequenceState++;
                    debugSequenceLastStep = Time.unscaledTime;
                }
                break;
            case 2: //lowerright
                if (inputPos.x > 0.9f && inputPos.y < 0.1f) {
                    debugSequenceState++;
                    debugSequenceLastStep = Time.unscaledTime;
                }
                break;
            case 3: //lowerleft
                if (inputPos.x < 0.1f && inputPos.y < 0.1f) {
                    debugSequenceState++;
                    debugSequenceLastStep = Time.unscaledTime;
                }
                break;
            case 4: //toggled
                debugSequenceState = 0;
                debugSequenceLastStep = Time.unscaledTime;
                break;
        }
    }

    public override void OnUpdate() {
        CheckDebugToggleSequence();
    }

    public override Vector3 GetMousePosition() {
        return Input.mousePosition;
    }

    public override bool GetMouseDown() {
        return Input.GetMouseButtonDown(0);
    }

    public override bool GetMouseUp() {
        return Input.GetMouseButtonUp(0);
    }

    public override bool GetMouseHold() {
        return Input.GetMouseButton(0);
    }
}
