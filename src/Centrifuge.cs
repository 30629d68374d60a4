/*
 * Separates a liquid particle into a low-density and a high-density particle by comparing each
 * resource's density tag against an adjustable threshold. ReceiveParticle starts WorkRoutine,
 * which rejects non-liquid input with an error and sorts the contents with
 * GetOutputIndexForResource. It then destroys the input, plays the spin animation and tube shader
 * change over about 4.8 seconds, and charges a fixed energy cost. Each non-empty half is delivered
 * once its output is available. The threshold is copied into and out of the blueprint, and
 * workRoutine serves as the busy flag.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System.Collections.Generic;

public class CentrifugeBlueprint : SolutionItemBlueprint
{
    [Range(0.001f, 20000f)]
    public float densityThresholdData = 1000f;
}

public class ProcessorCentrifuge : Processor<CentrifugeBlueprint>
{
    public ProcessorOutput outputHighDensity;
    public ProcessorOutput outputLowDensity;

    /// <summary>
    /// Resources whose density equals or exceeds this value go to the high-density output.
    /// </summary>
    [Range(0.001f, 20000f)]
    public float densityThreshold = 1000f;
    
    private Coroutine workRoutine;
    private ParticleVisualizer cargo;

    [SerializeField]
    private Material defaultTubeMaterial;
    [SerializeField]
    private Animator[] animators;
    [SerializeField]
    private MeshRenderer[] tubeContents;

    private Material particleMaterial;

    private int minEnergy = 10;

    private string[] relevantTags = new string[1] { "density" };

    public override void OnWasBuilt()
    {
        base.next.Add(outputHighDensity);
        base.next.Add(outputLowDensity);
        ProcessorInput input = base.gameObject.GetComponentInChildren<ProcessorInput>();
        base.inputs = new IConveyor[] { input };

        // Uses a per-instance copy so that shader and texture index changes affect only this
        // centrifuge's tubes and not the shared asset.
        particleMaterial = Instantiate(defaultTubeMaterial);
        foreach (MeshRenderer tube in tubeContents)
        {
            tube.material = particleMaterial;
            tube.enabled = false;
        }
    }

    protected override void OnGatherBlueprint()
    {
        base.OnGatherBlueprint();
        // Persists the threshold so a restored solution sorts with the same value.
        blueprint.densityThresholdData = densityThreshold;
    }

    protected override void OnRestoreFromBlueprint()
    {
        base.OnRestoreFromBlueprint();
        densityThreshold = blueprint.densityThresholdData;
    }

    public override string[] GetDescriptionTextVariables()
    {
        return new string[] { Mathf.FloorToInt(densityThreshold).ToString(), GetEnergyCost().ToString() };
    }
    
    public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
    {
        if (particleVisualizer == null)
        {
            Debug.Log("["+this+"] Particle was null!");
            return;
        }
        if (workRoutine != null)
        {
            StopCoroutine(workRoutine);
        }
        cargo = particleVisualizer;
        workRoutine = StartCoroutine(WorkRoutine(particleVisualizer));
    }

    private IEnumerator WorkRoutine(ParticleVisualizer conveyable)
    {
        foreach (MeshRenderer tube in tubeContents)
        {
            tube.enabled = true;
        }

        // Only liquid input is accepted. Other phases report a localized error key, spawn an error
        // effect and end the routine before any energy is charged.
        if (conveyable.particleData.GetVisualState() != ResourcePhase.Liquid)
        {
            SolutionRunner.ReportError("centrifuge_error_nonliquid", this);
            SyrotiaSingletonRuntime<Effectory>.use.SpawnEffect("ErrorEffect01", GetTransform().position + Vector3.up * 2f);
            workRoutine = null;
            yield break;
        }

        ParticleData currentParticleData = conveyable.particleData;

        // Sets up the tube material from the particle's contents before the particle is destroyed
        // below.
        ParticleCreator.SetTextureIndicesOnMaterial(particleMaterial,
            currentParticleData);

        particleMaterial.shader = ShaderPropertiesUtility.particleLiquidNormalShader;

        ParticleData lowDensityContents = new ParticleData();
        ParticleData highDensityContents = new ParticleData();

        // A resource with no density tag counts as low density.
        foreach (MaterialContent content in conveyable.particleData.contents)
        {
            if (GetOutputIndexForResource(content.resource) == 0)
            {
                lowDensityContents.AddResource(content.resource, content.amount);
            }
            else
            {
                highDensityContents.AddResource(content.resource, content.amount);
            }
        }

        Destroy(conveyable.gameObject);
        foreach (Animator animator in animators)
        {
            if (animator != null)
            {
                animator.SetTrigger("spin");
            }
        }

        PlayOperatingSoundSingle();
        // Timeline: 2 s in the unsorted shader, a switch to the sorted shader, the energy charge,
        // then 2.8 s more. Delivery therefore starts 4.8 s after a liquid arrives.
        yield return new WaitForSeconds(2f);
        particleMaterial.shader = ShaderPropertiesUtility.particleLiquidSortedShader;

        UseUpEnergy(GetEnergyCost());

        yield return new WaitForSeconds(2.8f);

        if (highDensityContents.IsValid())
        {
            // Waiting here keeps workRoutine set, so the machine reports itself busy until both
            // halves have been handed off.
            while (outputHighDensity.IsAvailable == false)
            {
                yield return null;
            }
            outputHighDensity.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(highDensityContents, true, true));
        }
        if (lowDensityContents.IsValid())
        {
            while (outputLowDensity.IsAvailable == false)
            {
                yield return null;
            }
            outputLowDensity.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(lowDensityContents, true, true));
        }

        foreach (MeshRenderer tube in tubeContents)
        {
            tube.enabled = false;
        }

        workRoutine = null;
    }

    public override bool IsAvailable
    {
        get { return workRoutine == null && outputHighDensity.IsAvailable && outputLowDensity.IsAvailable; }
    }

    public override void ResetConveyor()
    {
        if (cargo != null && cargo.gameObject != null)
        {
            Destroy(cargo.gameObject);
        }
        cargo = null;

        if (workRoutine != null)
        {
            StopCoroutine(workRoutine);
            workRoutine = null;
        }
    }

    public int GetEnergyCost()
    {
        // minEnergy is an int fixed at 10, so this returns 10 on every call.
        return Mathf.RoundToInt(minEnergy);
    }

    public override SidebarData GetSideBarData()
    {
        if (IsPartOfHint)
        {
            return new SidebarGenericData(LocalizationManager.GetTranslation("centrifuge_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
        }
        return new SidebarCentrifugeData(this, GetComponentInChildren<PlaceableObject>());
    }

    public override string[] GetRelevantTags()
    {
        return relevantTags;
    }

    /// <summary>
    /// Returns 0 for low and 1 for high. With a threshold of 1000, a density of 997 gives 0,
    /// exactly 1000 gives 1, and a resource with no density tag gives 0.
    /// </summary>
    public int GetOutputIndexForResource(Resource resource)
    {
        if (resource.HasTag(ResourceTagUtility.Density) == false)
        {
            return 0;
        }

        if (resource.GetTagValueAsFloat(ResourceTagUtility.Density, 1000) < densityThreshold)
        {
            return 0;
        }
        return 1;
    }
}
