using UnityEngine;

/// <summary>
/// Camera class extensions for shaking the camera.
/// </summary>
public static class SyrotiaCameraExtensions {
    public enum ShakeAmount {
        NONE,
        SMALL,
        MEDIUM,
        LARGE
    }

    /// <summary>
    /// Shakes the camera based on a enum value.
    /// </summary>
    public static void Shake(this Camera camera, ShakeAmount amount, float time = 0.3f) {
        // NONE keeps a zero vector. All presets leave Y at zero, so shakes move only along X and
        // Z.
        Vector3 amountV = Vector3.zero;
        if (amount == ShakeAmount.SMALL) {
            amountV = new Vector3(0.1f, 0f, 0.05f);
        } else if (amount == ShakeAmount.MEDIUM) {
            amountV = new Vector3(0.2f, 0f, 0.2f);
        } else if (amount == ShakeAmount.LARGE) {
            amountV = new Vector3(0.5f, 0f, 0.5f);
        }
        Shake(camera, amountV, time);
    }

    /// <summary>
    /// Shakes the camera based on a vector3 value.
    /// </summary>
    public static void Shake(this Camera camera, Vector3 displacement, float time = 0.3f) {
        // Moves the camera's parent rather than the camera, so the camera must have a parent. Its
        // own local position is not changed.
        iTween.ShakePosition(camera.transform.parent.gameObject, displacement, time);
    }
}
