/*
 * Heats one incoming particle at a set temperature and splits its contents between a molten output
 * and a not-molten output. ReceiveParticle starts WorkRoutine, which spends energy, waits two
 * seconds and sorts each resource by its melting point. It then destroys the incoming particle and
 * emits up to two new particles, each once its output is free. A resource whose damage temperature
 * is at or below the setting aborts the run with an error. workRoutine and cargo record the job in
 * progress, and IsAvailable and ResetConveyor read them.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using I2.Loc;

public class ProcessorThermal : Processor<ThermalBlueprint>
{
	/// <summary>
	/// Operating temperature, compared against each resource's tag values and saved in the
	/// blueprint.
	/// </summary>
	public int temperature = 1000;
	/// <summary>
	/// At the default 1000 degrees and 0.01 per degree, GetEnergyCost gives 10.
	/// </summary>
	public float energyCostPerDegree = 0.01f;

	public ProcessorOutput outputMolten;
	public ProcessorOutput outputNotMolten;

	[SerializeField] private ThermalAnimator thermalAnimator = null;
	[SerializeField] private ParticleSystem[] particles = new ParticleSystem[0];

	private Coroutine workRoutine;

	private ParticleVisualizer cargo;

	private string[] relevantTags = new string[] {"damagetemperature", "meltingpoint"};

	public override void OnWasBuilt()
	{
		next.Add(outputMolten);
		next.Add(outputNotMolten);

		// The only input is the ProcessorInput found among the children.
		this.inputs = new IConveyor[] {GetComponentInChildren<ProcessorInput>()};

		// Effects stay off until a particle arrives.
		SetEffectsRunning(false);
	}

	private void SetEffectsRunning(bool running)
	{
		thermalAnimator.SetAnimating(running);

		foreach (var particleSystem in particles)
		{
			if (running)
			{
				particleSystem.Play();
			}
			else
			{
				particleSystem.Stop();
			}
		}
	}

	public override string[] GetDescriptionTextVariables()
	{
		// Fills the text placeholders: the temperature in the selected unit with its symbol, then
		// the energy cost.
		return new string[] {(SelectedUnitConversion.GetTemperature(temperature) + " " + SelectedUnitConversion.GetTemperatureSymbol()), GetEnergyCost() + ""};
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint ();

		blueprint.temperatureData = temperature;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint ();

		temperature = blueprint.temperatureData;
	}

	public override void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		if (particleVisualizer == null)
		{
			Debug.Log("[" + this + "] Particle was null!");
			return;
		}

		// A new particle cancels any job that is still running.
		if (workRoutine != null) StopCoroutine(workRoutine);

		cargo = particleVisualizer;
		workRoutine =  StartCoroutine(WorkRoutine(particleVisualizer));
	}

	private IEnumerator WorkRoutine(ParticleVisualizer particleVisualizer)
	{
		PlayOperatingSoundSingle();
		
		SetEffectsRunning(true);
		UseUpEnergy(GetEnergyCost());

		// Processing takes two seconds before the contents are sorted.
		yield return new WaitForSeconds(2.0f);

		ParticleData moltenParticleData = new ParticleData();
		ParticleData notMoltenParticleData = new ParticleData();

		foreach(MaterialContent content in particleVisualizer.particleData.contents)
		{
			// A missing tag defaults to int.MaxValue, so untagged resources never trigger damage.
			int damageTemperature = content.resource.GetTagValueAsInt("damagetemperature", int.MaxValue);
			if (damageTemperature <= temperature)
			{
				// The run stops here, and cargo and the running effects stay until ResetConveyor
				// clears them.
				SolutionRunner.ReportError("thermal_error_damagetemperature", this);
				SyrotiaSingletonRuntime<Effectory>.use.SpawnEffect("ErrorEffect01", GetTransform().position + (Vector3.up * 1.5f));

				workRoutine = null;
				yield break;
			}

			// At 1000 degrees, a melting point of 900 goes to the molten side and an untagged
			// resource goes to the not-molten side.
			if (GetOutputIndexForResource(content.resource) == 0)
				notMoltenParticleData.AddResource(content.resource, content.amount);
			else
				moltenParticleData.AddResource(content.resource, content.amount);
		}


		// The incoming particle is destroyed once its contents are copied, so only new particles
		// leave.
		GameObject.Destroy(particleVisualizer.gameObject);

		// Each output is polled once per frame until free; a side with nothing sorted to it emits
		// nothing.
		if (moltenParticleData.IsValid())
		{
			while (!outputMolten.IsAvailable) yield return null;

			ParticleVisualizer particleMolten = ParticleCreator.use.CreateParticle(moltenParticleData, true, true);
			outputMolten.ReceiveParticle(particleMolten);
		}

		if (notMoltenParticleData.IsValid())
		{
			while (!outputNotMolten.IsAvailable) yield return null;

			ParticleVisualizer particleNotMolten = ParticleCreator.use.CreateParticle(notMoltenParticleData, true, true);
			outputNotMolten.ReceiveParticle(particleNotMolten);
		}

		SetEffectsRunning(false);

		workRoutine = null;
		cargo = null;
	}

	public override bool IsAvailable
	{
		// Free only when idle and when both outputs can take a particle.
		get { return workRoutine == null && outputMolten.IsAvailable && outputNotMolten.IsAvailable; }
	}

	public override void ResetConveyor()
	{
		// Destroys a particle still held by an unfinished job.
		if (cargo != null && cargo.gameObject != null) Destroy(cargo.gameObject);

		cargo = null;

		if (workRoutine != null)
		{
			StopCoroutine(workRoutine);
			workRoutine = null;
		}

		SetEffectsRunning(false);
	}

	public int GetEnergyCost()
	{
		// Rounds up: 150 degrees at 0.01 is 1.5, charged as 2.
		return Mathf.CeilToInt((float)temperature * energyCostPerDegree);
	}

	public override SidebarData GetSideBarData()
	{
		// Items placed as part of a hint show a generic fixed-item panel.
		if (IsPartOfHint)
			return new SidebarGenericData(LocalizationManager.GetTranslation("thermal_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
		
		return new SidebarThermalData(this, GetComponentInChildren<PlaceableObject>());
	}
	
	public override string[] GetRelevantTags()
	{
		return relevantTags;
	}

	public int GetOutputIndexForResource(Resource resource)
	{
		// Untagged resources default to int.MaxValue and so never melt.
		int meltingPoint = resource.GetTagValueAsInt("meltingpoint", int.MaxValue);

		if (meltingPoint <= temperature)
		{
			return 1; //molten
		}

		return 0; //not molten
	}
}
