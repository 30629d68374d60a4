/*
 * Separates resources tagged "dissolvable", up to solventUnits in total, into a dissolved particle
 * that also carries solventUnits of solventResource. Everything else, including any dissolvable
 * excess, goes to the undissolved output. WorkRoutine plays the sound, triggers "run" on the
 * animator, starts the effects, hides the input and waits 3 s. It then charges the fixed cost,
 * splits the contents, destroys the input and serves the two outputs in order before stopping the
 * effects. solventUnits is saved and restored through the blueprint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

/// <summary>
/// This processor separates resources with the tag "dissolvable" from other resources.
/// </summary>
public class ProcessorDissolver : Processor<DissolverBlueprint>
{
	public ProcessorOutput outputDissolved;
	public ProcessorOutput outputUndissolved;

	/// <summary>
	/// Total units of dissolvable material one run can take, and also the amount of solventResource
	/// added to each dissolved particle.
	/// </summary>
	[Range(1, 64)]
	public int solventUnits = 2;

	public int energyCost = 2;

	[SerializeField] private Resource solventResource;
	[SerializeField] private Animator effectAnimator;
	[SerializeField] private ParticleSystem[] particleEffects;

	private string[] relevantTags = new string[]{"dissolvable"};
	private Coroutine workRoutine;
	private ParticleVisualizer cargo;

	public override void OnWasBuilt()
	{
		// determine output
		next.Add(outputDissolved);
		next.Add(outputUndissolved);

		// determine input
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };

		// set effects off
		SetEffectsRunning(false);
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.solventUnitsData = solventUnits;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		solventUnits = blueprint.solventUnitsData;
	}

	public override string[] GetDescriptionTextVariables()
	{
		return new string[] {Mathf.FloorToInt(solventUnits).ToString(), GetEnergyCost().ToString()};
	}

	public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		if (particleVisualizer == null)
		{
			Debug.Log("[" + this + "] Particle was null!");
			return;
		}

		if (workRoutine != null)
			StopCoroutine(workRoutine);
		// Cargo is recorded so that ResetConveyor can destroy the particle if the run is
		// interrupted.
		cargo = particleVisualizer;
		workRoutine = StartCoroutine(WorkRoutine(particleVisualizer));
	}

	IEnumerator WorkRoutine(ParticleVisualizer conveyable)
	{
		PlayOperatingSoundSingle();

		// start processing animation
		effectAnimator.SetTrigger("run");
        SetEffectsRunning(true);

		// destroy particle
		conveyable.gameObject.SetActive(false);

		// wait some time
		yield return new WaitForSeconds(3f);

		UseUpEnergy(GetEnergyCost());

		// get all indissolvable resources
		ParticleData dissolvedData = new ParticleData();
		ParticleData undissolvedData = new ParticleData();
		// Contents are visited in order, so earlier dissolvable materials use the solvent first.
		int remainingSolvent = solventUnits;

		foreach (MaterialContent materialContent in conveyable.particleData.contents)
		{
			if(materialContent.resource.HasTag("dissolvable") && remainingSolvent > 0)
			{
				// With solventUnits 2 and contents of 3 units of a dissolvable resource then 1
				// unit of another, 2 units go to dissolvedData, while the leftover 1 and the other
				// resource go to undissolvedData, and remainingSolvent drops to 0.
				if (materialContent.amount <= remainingSolvent)
				{
					dissolvedData.AddResource(materialContent.resource, materialContent.amount);
					remainingSolvent = remainingSolvent - materialContent.amount;
				}
				else
				{
					dissolvedData.AddResource(materialContent.resource, remainingSolvent);
					undissolvedData.AddResource(materialContent.resource, materialContent.amount - remainingSolvent);

					remainingSolvent = 0;
				}
			}
			else
			{
				undissolvedData.AddResource(materialContent.resource, materialContent.amount);
			}
		}

		// add resource solvent
		dissolvedData.AddResource(solventResource, solventUnits);

		// The hidden original is destroyed only after both new ParticleData objects are filled,
		// since the loop above reads its contents.
		Destroy(conveyable.gameObject);

		// send it off to outputs

		// dissolved resources particle
		if (dissolvedData.IsValid())
		{
			// The dissolved output is served first; effects stay on and workRoutine stays set
			// until both outputs have received their particles.
			while(!outputDissolved.IsAvailable)
				yield return null;
		
			outputDissolved.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(dissolvedData));
		}

		// undissolved resources particle
		if (undissolvedData.IsValid())
		{
			while(!outputUndissolved.IsAvailable)
				yield return null;
		
			outputUndissolved.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(undissolvedData));
		}

		SetEffectsRunning(false);
		
		workRoutine = null;
	}

	public override bool IsAvailable
	{
		get
		{
			return workRoutine == null && outputDissolved.IsAvailable && outputUndissolved.IsAvailable;
		}
	}

	public override void ResetConveyor()
	{
		if (cargo != null && cargo.gameObject != null)
			Destroy(cargo.gameObject);
		cargo = null;

		if (workRoutine != null)
		{
			StopCoroutine(workRoutine);
			workRoutine = null;
		}
		
		SetEffectsRunning(false);
	}

	void SetEffectsRunning(bool running)
	{
		foreach(ParticleSystem particleEffect in particleEffects)
		{
			if (running)
				particleEffect.Play();
			else
				particleEffect.Stop();
		}
	}

	public int GetEnergyCost()
	{
		// FloorToInt of an int returns it unchanged, so the cost is energyCost itself.
		return Mathf.FloorToInt(energyCost);
	}

	public override SidebarData GetSideBarData()
	{
		if (IsPartOfHint)
			return new SidebarGenericData(LocalizationManager.GetTranslation("dissolver_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
		return new SidebarDissolverData(this, GetComponentInChildren<PlaceableObject>());
	}

	public override string[] GetRelevantTags()
	{
		return this.relevantTags;
	}
}
