/*
 * Sorts each incoming particle to one of two outputs by the share of its units tagged
 * "nonferrous", and reports an error when a material tagged "magnetic" but not "nonferrous" is
 * present. ReceiveParticle starts WorkRoutine, which plays the coil and particle effects, waits 2
 * s, charges energy and then waits for the chosen output to be free. While workRoutine is set the
 * processor reports itself busy. The threshold is copied to and from the blueprint, and the energy
 * cost rises as the threshold falls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class EddyCurrentBlueprint : SolutionItemBlueprint
{
	/// <summary>
	/// Stored copy of nonFerrousThreshold, written by OnGatherBlueprint and read back by
	/// OnRestoreFromBlueprint; it keeps the same 0 to 1 range.
	/// </summary>
	[Range(0, 1)]
	public float nonFerrousThresholdData = 0.5f;
}

public class ProcessorEddyCurrent : Processor<EddyCurrentBlueprint>
{
	public ProcessorOutput outputNonFerrous;
	public ProcessorOutput outputOther;
	public int minEnergy = 1;
	public int maxEnergy = 10;

	[Range(0, 1)]
	public float nonFerrousThreshold = 0.5f;
	
	[SerializeField] private MagnetCoilAnimator coilAnimator;
	[SerializeField] private ParticleSystem[] particles;

	private string[] relevantTags = new string[] {"nonferrous", "magnetic"};
	/// <summary>
	/// Non-null while a particle is being processed; IsAvailable treats that as busy, and every
	/// exit of WorkRoutine sets it back to null.
	/// </summary>
	private Coroutine workRoutine;
	private ParticleVisualizer cargo;

	public override void OnWasBuilt()
	{
		// determine output
		next.Add(outputNonFerrous);
		next.Add(outputOther);

		// determine input
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };

		// turn effects off
		SetEffectsRunning(false);
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.nonFerrousThresholdData = nonFerrousThreshold;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		nonFerrousThreshold = blueprint.nonFerrousThresholdData;
	}

	public override string[] GetDescriptionTextVariables()
	{
		return new string[] {Mathf.FloorToInt(nonFerrousThreshold * 100f).ToString(), GetEnergyCost().ToString()};
	}

	public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		if (particleVisualizer == null)
		{
			Debug.Log("[" + this + "] Particle was null!");
			return;
		}

		cargo = particleVisualizer;
		
		if (workRoutine != null)
			StopCoroutine(workRoutine);
		workRoutine = StartCoroutine(WorkRoutine(particleVisualizer));
	}

	IEnumerator WorkRoutine(ParticleVisualizer conveyable)
	{
		SetEffectsRunning(true);

		float totalMaterialContent = 0;
		float nonFerrousMaterialCount = 0;
		bool error = false;
		foreach (MaterialContent materialContent in conveyable.particleData.contents)
		{
			totalMaterialContent += materialContent.amount;
			// A resource tagged both nonferrous and magnetic counts as nonferrous; only magnetic
			// resources without the nonferrous tag mark the particle as an error.
			if(materialContent.resource.HasTag("nonferrous"))
				nonFerrousMaterialCount += materialContent.amount;
			else if(materialContent.resource.HasTag("magnetic"))
				error = true;
		}

		// Guards the division below; the particle is not forwarded in this case.
		if (totalMaterialContent <= 0)
		{
			Debug.LogError("[" + this + "] Total material count should not be 0 or smaller!");
			workRoutine = null;
			yield break;
		}

		PlayOperatingSoundSingle();

		// wait some time
		yield return new WaitForSeconds(2f);

		SetEffectsRunning(false);

		// Energy is charged before the ferrous check, so a failed run still costs energy.
		UseUpEnergy(GetEnergyCost());

		// error and destroy
		if (error)
		{
			SolutionRunner.ReportError("eddycurrent_error_ferrous", this);
			Effectory.use.SpawnEffect("ErrorEffect01", GetTransform().position + Vector3.up * 2f);
			workRoutine = null;
			yield break;
		}

		// Both values are floored to whole percents, so ties go to the nonferrous output: 3 of 4
		// units gives 75, a threshold of 0.75 also gives 75, and 75 >= 75 picks outputNonFerrous.
		int nonFerrousPercentage = Mathf.FloorToInt(nonFerrousMaterialCount / totalMaterialContent * 100f);
		int nonFerrousThresholdPercentage = Mathf.FloorToInt(nonFerrousThreshold * 100f);

		// send it off to outputs
		if (nonFerrousPercentage >= nonFerrousThresholdPercentage)
		{
			// Waits frame by frame until the chosen output is free, keeping workRoutine set so
			// that no new particle is accepted meanwhile.
			while (!outputNonFerrous.IsAvailable)
				yield return null;

			outputNonFerrous.ReceiveParticle(conveyable);
		}
		else
		{
			while (!outputOther.IsAvailable)
				yield return null;
			
			outputOther.ReceiveParticle(conveyable);
		}

		workRoutine = null;
	}

	public override bool IsAvailable
	{
		get
		{
			return workRoutine == null && outputNonFerrous.IsAvailable && outputOther.IsAvailable;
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
		coilAnimator.SetAnimating(running);
		if (running)
		{
			foreach (ParticleSystem particle in particles)
			{
				particle.Play();
			}
		}
		else
		{
			foreach (ParticleSystem particle in particles)
			{
				particle.Stop();
			}
		}
	}

	public int GetEnergyCost()
	{
		// Cost falls as the threshold rises: threshold 0.5 gives Lerp(1, 10, 0.5) = 5.5, floored
		// to 5, while threshold 0 gives 10 and threshold 1 gives 1 with the default bounds.
		return Mathf.FloorToInt(Mathf.Lerp(minEnergy, maxEnergy, 1- nonFerrousThreshold));
	}

	public override SidebarData GetSideBarData()
	{
		if (IsPartOfHint)
			return new SidebarGenericData(LocalizationManager.GetTranslation("eddycurrent_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
		return new SidebarEddyCurrentData(this, GetComponentInChildren<PlaceableObject>());
	}

	public override string[] GetRelevantTags()
	{
		return this.relevantTags;
	}
}
