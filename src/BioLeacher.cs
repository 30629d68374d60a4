/*
 * Splits one incoming particle into a metal particle and a non-metal particle by checking each
 * resource for the metal tag. ReceiveParticle starts WorkRoutine, which waits on each resource and
 * charges energy equal to the total metal amount. It then destroys the input and hands each
 * non-empty result to its output once that output can take it. workRoutine doubles as the busy
 * flag read by IsAvailable, and ResetConveyor stops the routine and destroys the held particle.
 * OnWasBuilt has to run first so the outputs and input are wired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class BioLeacherBlueprint : SolutionItemBlueprint
{
    // No extra blueprint data right now
}

public class ProcessorBioLeacher : Processor<BioLeacherBlueprint>
{
    public ProcessorOutput outputMetal;
    public ProcessorOutput outputNonMetal;

    private int energyUsed = 0;

    private Coroutine workRoutine;
    private ParticleVisualizer cargo;

    private string[] relevantTags = new string[1] { ResourceTagUtility.Metal };

    public override void OnWasBuilt()
    {
        // outputMetal is added before outputNonMetal, so next holds them in that order when
        // LinkNextConveyors hands it out.
        next.Add(outputMetal);
        next.Add(outputNonMetal);
        ProcessorInput input = base.gameObject.GetComponentInChildren<ProcessorInput>();
        inputs = new IConveyor[] { input };
        SetEffectsRunning(false);
    }

    protected override void OnGatherBlueprint()
    {
        base.OnGatherBlueprint();
    }

    protected override void OnRestoreFromBlueprint()
    {
        base.OnRestoreFromBlueprint();
    }

    public override string[] GetDescriptionTextVariables()
    {
        // The first variable is always "100". The second is the energy charged by the most recent
        // run, so it reads 0 before any particle has been processed.
        return new string[] { Mathf.FloorToInt(100f).ToString(), GetEnergyCost().ToString() };
    }
    
    public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
    {
        if (particleVisualizer == null)
        {
            Debug.Log("["+this+"] Particle was null!");
            return;
        }
        // A particle that arrives mid-run stops the current routine and starts over with the new
        // one.
        if (workRoutine != null)
        {
            StopCoroutine(workRoutine);
        }
        cargo = particleVisualizer;
        workRoutine = StartCoroutine(WorkRoutine(particleVisualizer));
    }

    private IEnumerator WorkRoutine(ParticleVisualizer conveyable)
    {
        SetEffectsRunning(true);

        float totalCount = 0;
        // Reset here so the cost counts only the particle now being processed.
        energyUsed = 0;

        // Use actual resource count instead of weights
        totalCount = conveyable.particleData.GetTotalResourceCount();
        Debug.Log("Total Material content : " + totalCount);

        if (totalCount <= 0)
        {
            Debug.LogError("["+this+"] Total material count should not be 0 or smaller!");
           workRoutine = null;
        }
        else
        {
            PlayOperatingSoundSingle();
            ParticleData metalParticleData = new ParticleData();
            ParticleData nonMetalParticleData = new ParticleData();

            // Metal content waits one second per unit and non-metal content waits two seconds
            // whatever its amount. Example: 3 metal units and 5 non-metal units take 3 s + 2 s = 5
            // s and cost 3 energy.
            foreach (MaterialContent content in conveyable.particleData.contents)
            {
                if (content.resource.HasTag(ResourceTagUtility.Metal))
                {
                    metalParticleData.AddResource(content.resource, content.amount);
                    // pulse metal = 1 energy per resource
                    energyUsed += content.amount;
                    yield return new WaitForSeconds(1f * content.amount);
                }
                else
                {
                    nonMetalParticleData.AddResource(content.resource, content.amount);
                    yield return new WaitForSeconds(2f);
                }
            }

            SetEffectsRunning(false);

            // Charges energyUsed, the sum of the metal amounts collected in the loop above.
            UseUpEnergy(GetEnergyCost());
            
            Destroy(conveyable.gameObject);
            if (metalParticleData.IsValid())
            {
                // Waits in place until downstream is free, so workRoutine stays set and
                // IsAvailable stays false meanwhile.
                while (outputMetal.IsAvailable == false)
                {
                    yield return null;
                }
                outputMetal.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(metalParticleData, true, true));
            }
            if (nonMetalParticleData.IsValid())
            {
                while (outputNonMetal.IsAvailable == false)
                {
                    yield return null;
                }
                outputNonMetal.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(nonMetalParticleData, true, true));
            }

            workRoutine = null;
        }
    }

    public override bool IsAvailable
    {
        // Busy while a run is in progress, or whenever either output cannot take a particle.
        get { return workRoutine == null && outputMetal.IsAvailable && outputNonMetal.IsAvailable; }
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
        SetEffectsRunning(false);
    }

    private void SetEffectsRunning(bool running)
    {
    }

    public int GetEnergyCost()
    {
        return energyUsed;
    }

    public override SidebarData GetSideBarData()
    {
        if (IsPartOfHint)
        {
            return new SidebarGenericData(LocalizationManager.GetTranslation("magnet_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
        }
        return new SidebarGenericData(LocalizationManager.GetTranslation("magnet_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
    }

    /// <summary>
    /// Returns the same shared array instance on every call.
    /// </summary>
    public override string[] GetRelevantTags()
    {
        return relevantTags;
    }
}
