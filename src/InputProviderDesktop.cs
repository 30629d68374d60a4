/*
 * Maps each action ID to a lambda reading Unity's legacy Input: Tab for debug, the scroll wheel
 * for zoom, a right-button release for removal and horizontal mouse motion with the right button
 * held for camera rotation. OnUpdate accumulates how far the left and right buttons travel while
 * held, so RemoveItem fires only for a click that barely moved.
 */
using UnityEngine;

public class InputProviderDesktop : InputProvider {
    /// <summary>
    /// Accumulated pointer travel in pixels at or below which a release still counts as a click.
    /// </summary>
    private float noMoveDragDistanceThreshold = 10f;
    private float[] dragDistance = new float[2];
    private Vector2[] previousMousePosition = new Vector2[2] { Vector2.zero, Vector2.zero };

    public InputProviderDesktop() {
        InputCategory category;

        category = new InputCategory(InputCategoryID.Development);
        this.categories.Add(category);
        category.inputs.Add(new InputAction(InputActionID.ToggleDebug, () => GetUnityKey(KeyCode.Tab)));

        category = new InputCategory(InputCategoryID.CoreGameplay);
        this.categories.Add(category);
        category.inputs.Add(new InputAction(InputActionID.Zoom, () => GetUnityAxis("Mouse ScrollWheel")));
        category.inputs.Add(new InputAction(InputActionID.RemoveItem, () => GetMouseButtonUpAnalogNoMove(1)));
        category.inputs.Add(new InputAction(InputActionID.CameraRotate, () => GetRightClickDrag()));

        Debug.Log("Initialized desktop input.");
    }

    private float GetUnityAxis(string axisName) {
        return Input.GetAxis(axisName);
    }

    private float GetUnityKey(KeyCode key) {
        return (Input.GetKeyDown(key)) ? 1f : 0f;
    }

    private float GetMouseButtonDownAnalog(int mouseButton) {
        return (Input.GetMouseButtonDown(mouseButton)) ? 1f : 0f;
    }

    /// <summary>
    /// Example: a right click released after 6 pixels of travel returns 1; one dragged 40 pixels
    /// returns 0. The index must be 0 or 1, the only slots in dragDistance.
    /// </summary>
    private float GetMouseButtonUpAnalogNoMove(int mouseButton) {
        return ((dragDistance[mouseButton] <= noMoveDragDistanceThreshold) && Input.GetMouseButtonUp(mouseButton)) ? 1f : 0f;
    }

    /// <summary>
    /// Horizontal mouse delta only while the right button is held, otherwise 0, so moving the mouse
    /// alone never rotates the camera.
    /// </summary>
    private float GetRightClickDrag() {
        return (Input.GetMouseButton(1)) ? GetUnityAxis("Mouse X") : 0f;
    }

    public override void OnUpdate() {
        UpdateDragDistance(0);
        UpdateDragDistance(1);
    }

    /// <summary>
    /// On the press frame the start position is recorded; on held and release frames the step since
    /// the last position is added; on any other frame the total resets. Because the release frame
    /// adds instead of resetting, the total is still readable when the release is checked.
    /// </summary>
    private void UpdateDragDistance(int mouseButton) {
        Vector2 mousePos = GetMousePosition();

        // Only two slots exist in the arrays, so other button indices are ignored rather than
        // indexing out of range.
        if (mouseButton is not 0 and not 1) {
            return;
        }

        if (Input.GetMouseButtonDown(mouseButton)) {
            previousMousePosition[mouseButton] = mousePos;
        } else if (Input.GetMouseButtonUp(mouseButton) || Input.GetMouseButton(mouseButton)) {
            dragDistance[mouseButton] += Vector2.Distance(previousMousePosition[mouseButton], mousePos);
        } else {
            dragDistance[mouseButton] = 0f;
        }

        previousMousePosition[mouseButton] = mousePos;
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
