/*
 * Splits a particle by boiling point at a set temperature. Resources whose "boilingpoint" is at or
 * below the temperature go to outputEvaporated, and all others go to outputNotEvaporated. Any
 * resource whose "damagetemperature" is at or below it aborts the run with an error. WorkRoutine
 * hides the input, plays timed boiler and pipe effects and charges energy. It then builds two new
 * particles, waits for each output in turn and destroys the original. The temperature is saved and
 * restored through the blueprint.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class EvaporatorBlueprint : SolutionItemBlueprint
{
	public int temperature = 100;
}

public class ProcessorEvaporator : Processor<EvaporatorBlueprint>
{
	public ProcessorOutput outputEvaporated;
	public ProcessorOutput outputNotEvaporated;
	
	public int temperature = 100;

	private float energyCostPerDegree = 0.1f;

	private string[] relevantTags = new string[] {"boilingpoint", "damagetemperature"};
	private Coroutine workRoutine;
	private ParticleVisualizer cargo;
	[SerializeField] private ParticleSystem boilerParticles;
	[SerializeField] private ParticleSystem pipeParticles;

	public override void OnWasBuilt()
	{
		// determine output
		next.Add(outputEvaporated);
		next.Add(outputNotEvaporated);

		// determine input
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.temperature = temperature;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		temperature = blueprint.temperature;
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

	public override void ResetConveyor()
	{
		if (cargo != null && cargo.gameObject != null)
			Destroy(cargo.gameObject);
		cargo = null;
		
		boilerParticles.Stop();
		pipeParticles.Stop();

		if (workRoutine != null)
		{
			StopCoroutine(workRoutine);
			workRoutine = null;
		}
	}

	public override SidebarData GetSideBarData()
	{
		if(IsPartOfHint)
			return new SidebarGenericData(LocalizationManager.GetTranslation("thermal_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
		return new SidebarEvaporatorData(this, GetComponent<PlaceableObject>());
	}

	public override bool IsAvailable
	{
		get
		{
			return workRoutine == null && outputEvaporated.IsAvailable && outputNotEvaporated.IsAvailable;
		}
	}


	IEnumerator WorkRoutine(ParticleVisualizer particleVisualizer)
	{
		// The input is hidden rather than destroyed, so its particleData can still be read after
		// the timed effects.
		particleVisualizer.gameObject.SetActive(false);

		PlayOperatingSoundSingle();

		boilerParticles.Play();
		// The effects overlap: the boiler runs alone for 1 s, both run for 1 s, then only the pipe
		// runs for 0.5 s, 2.5 s in all.
		yield return new WaitForSeconds(1f);
		pipeParticles.Play();
		yield return new WaitForSeconds(1f);
		boilerParticles.Stop();
		yield return new WaitForSeconds(0.5f);
		pipeParticles.Stop();

		// Energy is charged before the damage check, so a damaged run still costs energy.
		UseUpEnergy(GetEnergyCost());

		ParticleData evaporatedParticleData = new ParticleData();
		ParticleData notEvaporatedParticleData = new ParticleData();
		// check each resource
		foreach (MaterialContent materialContent in  particleVisualizer.particleData.contents)
		{
			//Check if damage temperature exceeds temperature, then error
			if (materialContent.resource.HasTag("damagetemperature") && materialContent.resource.GetTagValueAsInt("damagetemperature", int.MaxValue) <= temperature)
            {
				// Reached when a resource's damagetemperature is at or below the set temperature;
				// the routine stops at once, so resources already sorted are dropped and no output
				// particle is made.
				SolutionRunner.ReportError("evaporator_error_damagetemperature", this);
				Effectory.use.SpawnEffect("ErrorEffect01", GetTransform().position + Vector3.up * 1.5f);
				Debug.Log("damaged");
				workRoutine = null;
				yield break;
            }

			// if boiling point > according temp
			int boilingPoint = materialContent.resource.GetTagValueAsInt("boilingpoint", int.MaxValue);

			// Index 0 collects the resources that do not evaporate and index 1 the evaporated
			// ones.
			int outputIndex = GetOutputIndexForResource(materialContent.resource);
			
			if (outputIndex == 0)
				notEvaporatedParticleData.AddResource(materialContent.resource, materialContent.amount);
			else
				evaporatedParticleData.AddResource(materialContent.resource, materialContent.amount);
		}

		// wait for outputs to be available
		if (evaporatedParticleData.IsValid())
		{
			// The evaporated particle is sent first; the other one is not sent until that delivery
			// has happened.
			while (!outputEvaporated.IsAvailable)
				yield return null;

			outputEvaporated.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(evaporatedParticleData));
		}
		if (notEvaporatedParticleData.IsValid())
		{
			while (!outputNotEvaporated.IsAvailable)
				yield return null;

			outputNotEvaporated.ReceiveParticle(SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(notEvaporatedParticleData));

		}

		// destroy original particle
		Destroy(particleVisualizer.gameObject);

		workRoutine = null;
	}

	public int GetEnergyCost()
	{
		// Rounded up: 100 degrees costs Ceil(100 * 0.1) = 10, and 95 degrees costs Ceil(9.5) = 10.
		return Mathf.CeilToInt(temperature * energyCostPerDegree);
	}

	public override string[] GetDescriptionTextVariables()
	{
		return new string[] {temperature.ToString(), GetEnergyCost().ToString()};
	}

	public override string[] GetRelevantTags()
	{
		return this.relevantTags;
	}

	public int GetOutputIndexForResource(Resource resource)
	{
		// A resource without the tag gets int.MaxValue, so it stays on output 0 at any lower
		// temperature; the comparison is inclusive, so boilingpoint 100 at temperature 100 returns
		// 1.
		int boilingPoint = resource.GetTagValueAsInt("boilingpoint", int.MaxValue);
		
		// if it reaches boiling point, go right
		if (temperature >= boilingPoint)
			return 1;
		return 0;
	}
}
