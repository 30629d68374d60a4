using System;
using System.Collections;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Blueprint for the <see cref="ProcessorSieve"/>solution item.
/// </summary>
public class SieveBlueprint : SolutionItemBlueprint
{
	/// <inheritdoc cref="ProcessorSieve.particleSizeCutoff"/>
	[Range(1, 64)]
	public int particleSizeCutoffData = 4;
}

/// <summary>
/// Sieve processor that separates bigger and smaller resources.
/// </summary>
public class ProcessorSieve : Processor<SieveBlueprint>
{
	/// <summary>
	/// Cutoff point for smaller and bigger resources.
	/// </summary>
	[Range(1, 64)]
	public int particleSizeCutoff = 4;

	/// <summary>
	/// Energy cost for running the sieve.
	/// </summary>
	public int energyCost = 4;

	/// <summary>
	/// Output for particles that are smaller than <see cref="particleSizeCutoff"/>.
	/// </summary>
	public ProcessorOutput outputSmall;
	/// <summary>
	/// Output for particles that are bigger than <see cref="particleSizeCutoff"/>.
	/// </summary>
	public ProcessorOutput outputLarge;
	/// <summary>
	/// Sieve elements that are rotating while this machine is working.
	/// </summary>
	[SerializeField] private RotateTransformEase[] rotatingSieves;
	/// <summary>
	/// Falling sand particles while working.
	/// </summary>
	[SerializeField] private ParticleSystem[] particles;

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
	/// The small output is added before the large one.
	/// </summary>
	public override void OnWasBuilt()
	{
		next.Add(outputSmall);
		next.Add(outputLarge);
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };
		SetEffectsRunningAll(false);
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.particleSizeCutoffData = particleSizeCutoff;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		particleSizeCutoff = blueprint.particleSizeCutoffData;
	}

	public override string[] GetDescriptionTextVariables()
	{
		return new string[] { particleSizeCutoff.ToString(), GetEnergyCost().ToString() };
	}

	public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		if (particleVisualizer == null)
		{
			Debug.Log($"[{this}] Particle was null!");
			return;
		}
		// Non-solid particles are rejected with an error and an effect. They are not destroyed and
		// any running work goes on.
		if(particleVisualizer.particleData.GetVisualState() != ResourcePhase.Solid)
		{
			SolutionRunner.ReportError("sieve_error_nonsolid", this);
			Effectory.use.SpawnEffect("ErrorEffect01", GetTransform().position + Vector3.up * 2);
			return;
		}
		if (workRoutine != null)
		{
			StopCoroutine(workRoutine);
		}
		cargo = particleVisualizer;
		workRoutine = StartCoroutine(WorkRoutine(particleVisualizer));
	}

	private IEnumerator WorkRoutine(ParticleVisualizer particleVisualizer)
	{
		PlayOperatingSoundSingle();
		// Each sieve runs in turn for one second, so the work takes one second per entry in
		// rotatingSieves.
		for (int i = 0; i < rotatingSieves.Length; i++)
		{
			SetEffectsRunningByIndex(i, true);
			yield return new WaitForSeconds(1);
			SetEffectsRunningByIndex(i, false);
		}
		UseUpEnergy(GetEnergyCost());
		SetEffectsRunningAll(false);
		// Total resource count is the size measure. A count equal to the cutoff goes to the small
		// output, so 4 at a cutoff of 4 is small.
		if(particleVisualizer.particleData.GetTotalResourceCount() <= particleSizeCutoff)
		{
			while(!outputSmall.IsAvailable)
			{
				yield return null;
			}
			outputSmall.ReceiveParticle(particleVisualizer);
			cargo = null;
			workRoutine = null;
			yield break;
		}
		while(!outputLarge.IsAvailable)
		{
			yield return null;
		}
		outputLarge.ReceiveParticle(particleVisualizer);
		cargo = null;
		workRoutine = null;
	}

    public override bool IsAvailable
    {
        get
        {
			return workRoutine == null && outputSmall.IsAvailable && outputLarge.IsAvailable;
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
		SetEffectsRunningAll(false);
    }

	/// <summary>
	/// Sets all the effects on this machine running depending on the given parameter.
	/// </summary>
	/// <param name="running">True to enable animations and effects, else false.</param>
	private void SetEffectsRunningAll(bool running)
	{
		// A null sieve array skips the particle systems as well.
		if(rotatingSieves == null)
		{
			return;
		}
		//Set rotation
		foreach (RotateTransformEase rotator in rotatingSieves)
		{
			rotator.SetRotating(running);
		}
		//Set particle effects
		foreach (ParticleSystem part in particles)
		{
			if (running)
			{
				part.Play();
			}
			else
			{
				part.Stop();
			}
		}
	}

	/// <summary>
	/// Sets all the effects on the sieve at the given index running depending on the given parameter.
	/// </summary>
	/// <param name="index">Index range [0, <see cref="rotatingSieves"/>.Length).</param>
	/// <param name="running">True to enable animations and effects, else false.</param>
	private void SetEffectsRunningByIndex(int index, bool running)
	{
		if (rotatingSieves == null)
		{
			return;
		}
		if(index >= 0 && index < rotatingSieves.Length)
		{
			rotatingSieves[index].SetRotating(running);
		}
		// Sieves and particle systems are matched by index; an index outside either array leaves
		// that part unchanged.
		if(index >= 0 && index < particles.Length)
		{
			if(running)
			{
				particles[index].Play();
				return;
			}
			particles[index].Stop();
		}
	}

	/// <summary>
	/// Returns the energy that need to be used up during processing.
	/// </summary>
	/// <returns>Energy that is used up.</returns>
	public int GetEnergyCost()
	{
		return energyCost;
	}

	public override string[] GetRelevantTags()
	{
		return relevantTags;
	}

    public override SidebarData GetSideBarData()
    {
		if(IsPartOfHint)
		{
			return new SidebarGenericData(
				LocalizationManager.GetTranslation("sieve_header"),
				LocalizationManager.GetTranslation("generic_fixeditem"));
		}
        return new SidebarSieveData(this, GetComponentInChildren<PlaceableObject>());
    }
}
