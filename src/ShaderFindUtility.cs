/*
 * Looks up two shaders by name once, on first use of the class, and exposes them as read-only
 * fields.
 */
using UnityEngine;

public static class ShaderFindUtility {
    public static readonly Shader standard;
    public static readonly Shader hologramOverlay;

    static ShaderFindUtility() {
        standard = Shader.Find("Standard");
        hologramOverlay = Shader.Find("Shader Graphs/BuildHologram");
    }
}
