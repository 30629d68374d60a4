using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Blueprint for the <see cref="ProcessorSpectrograph"/>solution item.
/// </summary>
public class SpectrographBlueprint : SolutionItemBlueprint
{
	/// <inheritdoc cref="ProcessorSpectrograph"/>
	public string resourceID = "resource_glass";
}

/// <summary>
/// Spectrograph processor that separates the selected resource from all other resources.
/// </summary>
public class ProcessorSpectrograph : Processor<SpectrographBlueprint>
{
	/// <summary>
	/// Energy cost per unit of the selected resource.
	/// </summary>
	public int energyCostPerResourceUnit = 20;

	/// <summary>
	/// Output for pure particle content.
	/// </summary>
	public ProcessorOutput outputPure;
	/// <summary>
	/// Output for impure particle content.
	/// </summary>
	public ProcessorOutput outputOther;
	/// <summary>
	/// Resource that this machine is set to purify.
	/// </summary>
	[SerializeField]
	private Resource resourceSelected;
	/// <summary>
	/// Animator for the coil rings.
	/// </summary>
	[SerializeField]
	private MagnetCoilAnimator coilUVPanner;

	/// <summary>
	/// Total amount of energy that is used up during this processing.
	/// </summary>
	private int energyUsed = 0;

	/// <summary>
	/// Routine on the work part of this machine.
	/// </summary>
	private Coroutine workRoutine;

	/// <summary>
	/// Relevant tags for this processor, used in preferences filtering.
	/// </summary>
	private string[] relevantTags = new string[] { };

	/// <summary>
	/// Current content container that's being worked with.
	/// </summary>
	private ParticleVisualizer cargo;

	/// <summary>
	/// Particles that are shown when a specter is ejected.
	/// </summary>
	private ParticleSystem specterParticles;

	public override void OnWasBuilt()
	{
		next.Add(outputPure);
		next.Add(outputOther);
		// The SpecterParticles child must exist, or Stop throws and the rest of the setup does not
		// run.
		specterParticles = gameObject.FindComponentInChildren<ParticleSystem>(true, "SpecterParticles");
		specterParticles.Stop();
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };
		SetEffectsRunning(false);
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.resourceID = resourceSelected != null ? resourceSelected.resourceID : string.Empty;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		resourceSelected = ResourceInventory.GetResourceFromID(blueprint.resourceID);
	}

	public override string[] GetDescriptionTextVariables()
	{
		// The first value is always 100. The second is the energy from the last run and is 0
		// before any run.
		return new string[] { Mathf.FloorToInt(100).ToString(), GetEnergyCost().ToString() };
	}

	public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		if (particleVisualizer == null)
		{
			Debug.Log($"[{this}] Particle was null!");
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
		SetEffectsRunning(true);
		float totalMaterialContent = 0;
		// The energy is worked out again for each particle, so GetEnergyCost gives the last run's
		// total.
		energyUsed = 0;
		totalMaterialContent = conveyable.particleData.GetTotalResourceCount();
		Debug.Log("Total Material content : " + totalMaterialContent);

		if (totalMaterialContent <= 0)
		{
			Debug.LogError($"[{this}] Total material count should not be 0 or smaller!");
			workRoutine = null;
			yield break;
		}
		PlayOperatingSoundSingle();
		specterParticles.Play();

		ParticleData pureParticleData = new ParticleData();
		ParticleData otherParticleData = new ParticleData();

		foreach (MaterialContent content in conveyable.particleData.contents)
		{
			// Resources are matched by reference, not by id. A selection of null matches nothing,
			// so all content goes to the other output.
			if(content.resource == resourceSelected)
			{
				pureParticleData.AddResource(content.resource, content.amount);
				// Three units of the selected resource at 20 each use 60 energy.
				energyUsed += content.amount * energyCostPerResourceUnit;//How many resources of our product type got into the particle we are now destroying
				//play effect for every unit of particle that's destroyed
				for(int i = 0; i < content.amount; i++)
				{
					specterParticles.Play();
					// Each selected unit takes 2 seconds and each other unit 0.5 seconds. 3
					// selected and 4 other units take 8 seconds.
					yield return new WaitForSeconds(2);
				}
				continue;
			}
			otherParticleData.AddResource(content.resource, content.amount);
			yield return new WaitForSeconds(0.5f * content.amount);
		}
		SetEffectsRunning(false);
		UseUpEnergy(GetEnergyCost());
		//Consume particle
		Destroy(conveyable.gameObject);
		//Send pure content
		if (pureParticleData.IsValid())
		{
			// The other output is not served until the pure particle has been handed over.
			while (!outputPure.IsAvailable)
			{
				yield return null;
			}
			outputPure.ReceiveParticle(ParticleCreator.use.CreateParticle(pureParticleData, true, true, 64f));
		}
		//Send other content
		if (otherParticleData.IsValid())
		{
			while (!outputOther.IsAvailable)
			{
				yield return null;
			}
			outputOther.ReceiveParticle(ParticleCreator.use.CreateParticle(otherParticleData, true, true, 64f));
		}
		//Done
		workRoutine = null;
	}

    public override bool IsAvailable
    {
        get
        {
			return workRoutine == null && outputPure.IsAvailable && outputOther.IsAvailable;
        }
    }

    public override void ResetConveyor()
    {
        if (cargo != null && cargo.gameObject != null)
		{
			Destroy(cargo.gameObject);
		}
		cargo = null;
		if(workRoutine != null)
		{
			StopCoroutine(workRoutine);
			workRoutine = null;
		}
		SetEffectsRunning(false);
    }

	/// <summary>
	/// Sets the effects on this machine running depending on the given parameter.
	/// </summary>
	/// <param name="running">True to enable animations and effects, else false.</param>
	private void SetEffectsRunning(bool running)
	{
	}

	/// <summary>
	/// Returns the energy that need to be used up during processing.
	/// </summary>
	/// <returns>Energy that is used up.</returns>
	public int GetEnergyCost()
	{
		return energyUsed;
	}

	public override string[] GetRelevantTags()
	{
		return relevantTags;
	}

	public override SidebarData GetSideBarData()
    {
		return new SidebarGenericData(
			LocalizationManager.GetTranslation("magnet_header"),
			LocalizationManager.GetTranslation("generic_fixeditem"));
    }
}
