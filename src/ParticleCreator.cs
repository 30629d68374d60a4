/*
 * Singleton that turns ParticleData into GameObjects. It uses either a custom prefab, which it
 * recolors, or a generic solid or liquid prefab. The generic prefab is scaled by the cube root of
 * the resource count and has shader layer slots set from the share of each content. CreateParticle
 * then adds a ParticleVisualizer, an optional random yaw and the selection components.
 * layersHashes is filled in InitializeSingleton, which Awake calls; the static
 * SetTextureIndicesOnMaterial needs it filled first.
 */
using UnityEngine;

public class ParticleCreator : SyrotiaSingletonExisting<ParticleCreator>
{
    #region Fields
    public GameObject baseParticleVisuals = null;
    public GameObject baseLiquidParticleVisuals = null;

    public const float baseParticleScale = 0.1f;
    /// <summary>
    /// With 64 resources the scale factor is 1, so the particle measures particleDimensions.
    /// </summary>
    public const float particleDimensions = 1f; // size in meters, used as a multiplier for scaling. 

    public const float maxResourceCount = 64f; // This will make smaller chunks smaller, because the size is relative to this value.
    public const int sizeStepCount = 2;

    /// <summary>
    /// Five shader property IDs for the layer slots 0 to 4, which SetTextureIndicesOnMaterial
    /// writes.
    /// </summary>
    static int[] layersHashes;


    /// <summary>
    /// Guards against running initialization twice when InitializeSingleton is also called from
    /// outside Awake.
    /// </summary>
    bool initialized = false;
    #endregion


    public override void InitializeSingleton()
    {
        if (initialized)
            return;

        initialized = true;

        base.InitializeSingleton();

        layersHashes = new int[] { ShaderPropertiesUtility.particleShaderIndex0, 
            ShaderPropertiesUtility.particleShaderIndex1, 
            ShaderPropertiesUtility.particleShaderIndex2, 
            ShaderPropertiesUtility.particleShaderIndex3, 
            ShaderPropertiesUtility.particleShaderIndex4 };
    }

    void Awake()
    {
        InitializeSingleton();
    }

    GameObject CreateGenericParticleGameObject(ParticleData particleData, float referenceSize)
    {
        if (particleData == null)
        {
            Debug.LogError("[" + this + "] Particle data was null!");
            return null;
        }

        ResourcePhase particlePhase = particleData.GetVisualState();

        GameObject baseParticle = null;
        // Any phase other than Liquid falls back to the solid prefab.
        switch (particlePhase)
        {
            case ResourcePhase.Solid:
                baseParticle = GameObject.Instantiate(baseParticleVisuals) as GameObject;
                break;
            case ResourcePhase.Liquid:
                baseParticle = GameObject.Instantiate(baseLiquidParticleVisuals) as GameObject;
                break;
            default:
                baseParticle = GameObject.Instantiate(baseParticleVisuals) as GameObject;
                break;
        }

        // Determine scale. Since we want a 1/amount scale, but the pixel data is cubed, we need to use cube root.
        float particleScale = (float)particleData.GetTotalResourceCount();
        particleScale = Mathf.Pow(particleScale, 1.0f / 3.0f);
        // Example: 8 resources give cbrt(8)/cbrt(64) = 2/4 = 0.5, and 27 give 3/4 = 0.75.
        particleScale = particleScale / Mathf.Pow(ParticleCreator.maxResourceCount, 1.0f / 3.0f);
        baseParticle.transform.localScale = Vector3.one * ParticleCreator.particleDimensions * particleScale;


        Material createdBlurMaterial = null;

        ParticleVisualizerMeshHelper meshHelper = baseParticle.GetComponent<ParticleVisualizerMeshHelper>();
        if(meshHelper != null)
        {
            // The helper can redirect to a child renderer; if it has none assigned it returns
            // null, and SetTextureIndicesOnMaterial then logs an error.
            createdBlurMaterial = meshHelper.GetTargetMaterialInstance();
        }
        else
        {
            // Renderer.material returns a per-object instance, so the layer values set below don't
            // affect other particles.
            createdBlurMaterial = baseParticle.GetComponent<MeshRenderer>().material;
        }

        SetTextureIndicesOnMaterial(createdBlurMaterial, particleData);

        return baseParticle;
    }

    public static void SetTextureIndicesOnMaterial(Material material, ParticleData particleData)
    {
        if(material == null)
        {
            Debug.LogError("[ParticleCreator] Material was null.");
            return;
        }
        if(particleData == null)
        {
            Debug.LogError("[ParticleCreator] ParticleData was null.");
            return;
        }

        // use correct size texture
        int currentIndex = 0;
        // Four steps cover the five slots 0 to 4, because each content writes one slot more than
        // it advances.
        int maxSteps = 4;
        
        // Determine relative size of each mat (from 0 to 1)
        float totalResourceCount = (float)particleData.GetTotalResourceCount();

        foreach (MaterialContent singleMaterialContent in particleData.contents)
        {
            // How many steps (layer)
            int stepsNeeded = Mathf.CeilToInt((float)singleMaterialContent.amount / totalResourceCount * (float)maxSteps);
            // Clamping to the slots left keeps the writes inside the five-slot array.
            stepsNeeded = Mathf.Clamp(stepsNeeded, 0, maxSteps - currentIndex);

            // Inclusive bound: the content's last slot is also the next content's first slot,
            // which the next content overwrites. Example: amounts 3 and 1 (total 4) give 3 steps
            // over slots 0..3, then 1 step over slots 3..4, so the slots read A,A,A,B,B.
            for (int index = 0; index <= stepsNeeded; index++)
            {
                material.SetFloat(layersHashes[currentIndex + index], (float)singleMaterialContent.resource.textureIndex);
            }

            currentIndex += stepsNeeded;
            // Once currentIndex reaches 4, later contents get 0 steps and each rewrites only slot
            // 4.
            currentIndex = Mathf.Clamp(currentIndex, 0, maxSteps);
        }
    }

    public ParticleVisualizer CreateParticle(ParticleData particleData, bool randomRotation = true, bool isSelectable = true, float referenceSize = 64)
    {
        GameObject result = null;
        
        if(particleData.customGraphicsPrefab != null)
        {
            result = GameObject.Instantiate(particleData.customGraphicsPrefab) as GameObject;

            if (result != null)
            {
                // colorize if needed
                ParticleRandomColorMultiply[] components = result.GetComponentsInChildren<ParticleRandomColorMultiply>(true);
                foreach (ParticleRandomColorMultiply singleComp in components)
                {
                    singleComp.PickColor(particleData);
                }
            }
        }
        else
        {
            result = CreateGenericParticleGameObject(particleData, referenceSize);
        }
        
        // ParticleVisualizer is added before ParticleSelectable, whose Awake looks it up.
        ParticleVisualizer particleVisualizer = result.AddComponent<ParticleVisualizer>();
        particleVisualizer.particleData = particleData;

        if (randomRotation)
            result.transform.Rotate(Vector3.up * Random.value * 360, Space.World);

        if (isSelectable)
        {
            // SelectHighlighter must exist before ParticleSelectable is added, because
            // ParticleSelectable caches it in Awake.
            result.AddComponent<BoxCollider>();
            result.AddComponent<SelectHighlighter>();
            result.AddComponent<ParticleSelectable>();
        }

        return particleVisualizer;
    }
}
