/*
 * Jumps the mesh's main UV offset to random positions at random intervals. Start caches the
 * renderer and writes an unshifted offset through a property block. Update counts currentTimeout
 * down and, when it runs out, calls RandomizeUV and draws the next wait. PlayActivityAnim forces
 * an immediate jump and, for half a second, switches to the shorter activityAnimInterval.
 */
using UnityEngine;

public class AICoreUVPanner : MonoBehaviour
{
    public DataRange randomInterval = new DataRange(0.25f, 0.5f);
    public DataRange activityAnimInterval = new DataRange(0.1f, 0.15f);

    private MeshRenderer meshRenderer;
    private MaterialPropertyBlock materialProperties;
    private float currentTimeout;

    /// <summary>
    /// Seconds left of the faster jump rhythm; while this is above zero, each new wait comes from
    /// activityAnimInterval.
    /// </summary>
    private float saveAnimTimeRemaining;
    
    private void Start()
    {
        meshRenderer = gameObject.FindComponent<MeshRenderer>();
        if (meshRenderer == null)
        {
            enabled = false;
            return;
        }

        materialProperties = new MaterialPropertyBlock();
        materialProperties.SetVector(ShaderPropertiesUtility.URPMainUVOffset, new Vector4(1f, 1f, 0f, 0f));
        meshRenderer.SetPropertyBlock(materialProperties);
    }

    private void Update()
    {
        if (currentTimeout > 0f)
        {
            currentTimeout -= Time.deltaTime;
        }
        if (currentTimeout <= 0f)
        {
            RandomizeUV();
            currentTimeout = saveAnimTimeRemaining > 0f ? activityAnimInterval.Random() : randomInterval.Random();
        }

        if(saveAnimTimeRemaining > 0f)
        {
            saveAnimTimeRemaining -= Time.deltaTime;
        }
    }

    private void RandomizeUV()
    {
        materialProperties.SetVector(ShaderPropertiesUtility.URPMainUVOffset, new Vector4(1f, 1f, Random.value, Random.value));
        meshRenderer.SetPropertyBlock(materialProperties);
    }

    public void PlayActivityAnim()
    {
        currentTimeout = 0f;
        saveAnimTimeRemaining = 0.5f;
    }
}
