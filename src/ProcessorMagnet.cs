using System;
using System.Collections;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Blueprint for the <see cref="ProcessorMagnet"/>solution item.
/// </summary>
public class MagnetBlueprint : SolutionItemBlueprint
{
	/// <inheritdoc cref="ProcessorMagnet.metalThreshold"/>
	[Range(0, 1)]
	public float metalThresholdData = 0.5f;
}

/// <summary>
/// Magnet processor, that separates magnetic resources and non-magnetic resources.
/// </summary>
public class ProcessorMagnet : Processor<MagnetBlueprint>
{
	/// <summary>
	/// Magnetic resource content threshold as a percentage (0 -> no magnetic, 1 -> always magnetic).
	/// </summary>
	[Range(0, 1)]
	public float metalThreshold = 0.5f;

	/// <summary>
	/// Minimum energy cost of this magnet.
	/// </summary>
	public int minEnergy = 1;

	/// <summary>
	/// Maximum energy cost of this magnet.
	/// </summary>
	public int maxEnergy = 10;
	/// <summary>
	/// An output where magnetic resources will be sent to.
	/// </summary>
	public ProcessorOutput outputMetal;
	/// <summary>
	/// An output where non-magnetic resources will be sent to.
	/// </summary>
	public ProcessorOutput outputNonMetal;

	/// <summary>
	/// Animator for the coil ring.
	/// </summary>
	[SerializeField] private MagnetCoilAnimator coilUVPanner;
	/// <summary>
	/// Routine for the internal work stage.
	/// </summary>
	private Coroutine workRoutine;

	/// <summary>
	/// Relevant tags for this processor, used in preferences filtering.
	/// </summary>
	private string[] relevantTags = new string[]{"magnetic"};

	/// <summary>
	/// Current content container that's being worked with.
	/// </summary>
	private ParticleVisualizer cargo;

	/// <summary>
	/// The outputs are added in metal-then-non-metal order, and the only input is the child
	/// ProcessorInput.
	/// </summary>
	public override void OnWasBuilt()
	{
		next.Add(outputMetal);
		next.Add(outputNonMetal);
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };
		SetEffectsRunning(false);
	}
	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.metalThresholdData = metalThreshold;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		metalThreshold = blueprint.metalThresholdData;
	}

	public override string[] GetDescriptionTextVariables()
	{
		return new string[] { Mathf.FloorToInt(metalThreshold * 100).ToString(), GetEnergyCost().ToString() };
	}

	public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		if(particleVisualizer == null)
		{
			Debug.Log($"[{this}] Particle was null!");
			return;
		}
		// A new particle cancels any running work. The old cargo is dropped without being
		// destroyed or passed on.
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
		float metalMaterialContent = 0;
		foreach(MaterialContent content in conveyable.particleData.contents)
		{
			totalMaterialContent += content.amount;
			if(content.resource.HasTag("magnetic"))
			{
				metalMaterialContent += content.amount;
			}
		}
		// With no content the routine stops, leaving effects running and the particle on the
		// machine, and no energy is used.
		if (totalMaterialContent <= 0)
		{
			Debug.LogError($"[{this}] Total material count should not be 0 or smaller!");
			workRoutine = null;
			yield break;
		}
		PlayOperatingSoundSingle();
		yield return new WaitForSeconds(2);
		SetEffectsRunning(false);
		// Energy is charged after the two-second wait, before the output is chosen.
		UseUpEnergy(GetEnergyCost());
		// Both sides are floored to whole percent before comparing. 2 magnetic of 3 gives 66, a
		// threshold of 0.665 gives 66, so it goes to the metal output.
		float materialContentPercentage = Mathf.FloorToInt((metalMaterialContent / totalMaterialContent) * 100);
		float thresholdPercentage = Mathf.FloorToInt(metalThreshold * 100);
		if(materialContentPercentage >= thresholdPercentage)
		{
			// The routine waits one frame at a time for the output; it keeps workRoutine set, so
			// the machine stays unavailable.
			while(!outputMetal.IsAvailable)
			{
				yield return null;
			}
			outputMetal.ReceiveParticle(conveyable);
			cargo = null;
			workRoutine = null;
			yield break;
		}
		while(!outputNonMetal.IsAvailable)
		{
			yield return null;
		}
		outputNonMetal.ReceiveParticle(conveyable);
		cargo = null;
		workRoutine = null;
	}

    public override bool IsAvailable
    {
        get
        {
			// A new particle is accepted only when both outputs are free, as well as this machine.
			return workRoutine == null && outputMetal.IsAvailable && outputNonMetal.IsAvailable;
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
		coilUVPanner.SetAnimating(running);
	}

	/// <summary>
	/// Returns the energy that need to be used up during processing.
	/// </summary>
	/// <returns>Energy that is used up.</returns>
	public int GetEnergyCost()
	{
		// A lower threshold costs more. 0.5 with a range of 1 to 10 gives Lerp 5.5, floored to 5,
		// and 0 gives 10.
		return Mathf.FloorToInt(Mathf.Lerp(minEnergy, maxEnergy, 1f - metalThreshold));
	}

    public override SidebarData GetSideBarData()
    {
		if(IsPartOfHint)
		{
			return new SidebarGenericData(
				LocalizationManager.GetTranslation("magnet_header"),
				LocalizationManager.GetTranslation("generic_fixeditem"));
		}
        return new SidebarMagnetData(this, GetComponentInChildren<PlaceableObject>());
    }

	public override string[] GetRelevantTags()
	{
		return relevantTags;
	}
}
