/*
 * Consumes each incoming particle without forwarding it anywhere. WorkRoutine sums each material's
 * amount times its "combustionEnergy" tag value and subtracts that from zero. It passes the
 * rounded result to UseUpEnergy, plays the combustion particles and waits 2 s. Then it records the
 * particle data with SolutionRunner.AddUnrecycledParticle and destroys the particle. The processor
 * is busy only while workRoutine is set.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class EnergyConverterBlueprint : SolutionItemBlueprint
{
}

public class ProcessorEnergyConverter : Processor<EnergyConverterBlueprint>
{
	public int minEnergy = 1;
	public int maxEnergy = 10;

	[SerializeField] private MagnetCoilAnimator coilUVPanner;

	/// <summary>
	/// Result of the most recent run, reported as the second description variable; it is 0 before
	/// any run.
	/// </summary>
	private float energyGenerated = 0;
	private ParticleSystem combustionParticles;
	
	private string[] relevantTags = new string[] { };
	private Coroutine workRoutine;
	private ParticleVisualizer cargo;

	public override void OnWasBuilt()
	{
		combustionParticles = gameObject.FindComponentInChildren<ParticleSystem>(true, "CombustionParticles");
		combustionParticles.Stop(true);
		
		// determine input
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };

		// turn effects off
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
		return new string[] {Mathf.FloorToInt(100f).ToString(), energyGenerated.ToString()};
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
		cargo = particleVisualizer;
		workRoutine = StartCoroutine(WorkRoutine(particleVisualizer));
	}

	IEnumerator WorkRoutine(ParticleVisualizer conveyable)
	{
		SetEffectsRunning(true);

		energyGenerated = 0;

		// Empty particles end the run before any energy is charged.
		if (conveyable.particleData.GetTotalResourceCount() <= 0)
		{
			Debug.LogError("[" + this + "] Total material count should not be 0 or smaller!");
			workRoutine = null;
			yield break;
		}
		foreach (MaterialContent materialContent in conveyable.particleData.contents)
		{
			// Each unit subtracts its combustionEnergy tag value, or 0 when the tag is absent, so
			// two units of a resource tagged 3 leave energyGenerated at -6.
			energyGenerated = energyGenerated - (materialContent.amount * materialContent.resource.GetTagValueAsInt("combustionEnergy", 0));
		}

        PlayOperatingSoundSingle();

		//Effects Stop
		SetEffectsRunning(false);

		// GetEnergyCost only rounds, so the -6 from the example above reaches UseUpEnergy as -6.
		UseUpEnergy(GetEnergyCost(energyGenerated));

		//Flame Particle effect
		combustionParticles.Play();

		// wait some time
		yield return new WaitForSeconds(2f);

		// The particle data is handed to SolutionRunner before its visual object is destroyed.
		SolutionRunner.AddUnrecycledParticle(conveyable.particleData);

		//Delete Particle
		Destroy(conveyable.gameObject);

		workRoutine = null;
	}

	public override bool IsAvailable
	{
		get
		{
			// Only the work state matters here, because the converter has no downstream outputs to
			// wait on.
			return workRoutine == null;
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

	}

	public int GetEnergyCost(float energyGenerated)
	{
		return Mathf.RoundToInt(energyGenerated);
	}

	public override SidebarData GetSideBarData()
	{
		return new SidebarGenericData(LocalizationManager.GetTranslation("magnet_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
	}

	public override string[] GetRelevantTags()
	{
		return this.relevantTags;
	}
}
