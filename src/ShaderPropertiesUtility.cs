/*
 * Caches shader property IDs and a few shaders in static read-only fields so callers can address
 * material properties by integer ID instead of by string. The static constructor fills every field
 * on first access; the -1 initializers run before its body and are overwritten there, so callers
 * never see them.
 */
using UnityEngine;

public static class ShaderPropertiesUtility {
    public static readonly int standardShaderEmissionColor = -1;
    public static readonly int standardShaderMainUVOffset = -1;
    public static readonly int hologramOverlayColor = -1;
    public static readonly int hologramColor = -1;
    public static readonly int URPMainUVOffset = -1;

    public static readonly int particleShaderIndex0 = -1;
    public static readonly int particleShaderIndex1 = -1;
    public static readonly int particleShaderIndex2 = -1;
    public static readonly int particleShaderIndex3 = -1;
    public static readonly int particleShaderIndex4 = -1;

    public static readonly int particleLiquidVertexOffsetScale = -1;

    public static readonly int particleTeleportProgress = -1;
    public static readonly Shader particleTeleportShader;

    public static readonly Shader particleLiquidNormalShader;
    public static readonly Shader particleLiquidSortedShader;

    static ShaderPropertiesUtility() {
        standardShaderEmissionColor = Shader.PropertyToID("_EmissionColor");
        // Uses the same property name as URPMainUVOffset below, so both fields hold the same ID.
        standardShaderMainUVOffset = Shader.PropertyToID("_BaseMap_ST");

        hologramColor = Shader.PropertyToID("_HologramColor");
        hologramOverlayColor = Shader.PropertyToID("_HologramOverlayColor");

        // Five consecutive texture slots whose field suffixes match the numbered shader
        // properties.
        particleShaderIndex0 = Shader.PropertyToID("_TextureIndex0");
        particleShaderIndex1 = Shader.PropertyToID("_TextureIndex1");
        particleShaderIndex2 = Shader.PropertyToID("_TextureIndex2");
        particleShaderIndex3 = Shader.PropertyToID("_TextureIndex3");
        particleShaderIndex4 = Shader.PropertyToID("_TextureIndex4");

        particleLiquidVertexOffsetScale = Shader.PropertyToID("_VertexOffsetScale");

        // Unlike the others, this property name has no leading underscore; it has to match the
        // shader's property exactly as written.
        particleTeleportProgress = Shader.PropertyToID("DissolveProgress");
        particleTeleportShader = Shader.Find("Shader Graphs/ParticleMixFade");

        // Normal and sorted variants of the liquid particle shader, looked up separately by name.
        particleLiquidNormalShader = Shader.Find("Project/ParticleMixLiquid");
        particleLiquidSortedShader = Shader.Find("Project/ParticleMixLiquidSorted");

        URPMainUVOffset = Shader.PropertyToID("_BaseMap_ST");
    }
}
