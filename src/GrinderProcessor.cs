/*
 * Breaks a solid particle into smaller particles of at most maxParticleSize resource units each.
 * ReceiveParticle rejects non-solid input with an error. It lays the units out in a mixed order,
 * chunks them into the outbox and destroys the input at once. Update then drains the outbox one
 * particle per frame whenever the output is free, and stops the effects when the outbox is empty.
 * maxParticleSize is saved and restored through the blueprint.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class GrinderBlueprint : SolutionItemBlueprint
{
	public int particleSize = 4;
}

public class ProcessorGrinder : Processor<GrinderBlueprint>
{
	[SerializeField] private RotateTransformEase[] rollers;
	[SerializeField] private ParticleSystem[] particles;
	
	public int maxParticleSize = 4;
	public int energyPerStep = 1;

	private string[] relevantTags = new string[] {};
	private ProcessorOutput output;
	/// <summary>
	/// Queue of particle contents waiting to be emitted; IsAvailable stays false until it is empty.
	/// </summary>
	private List<ParticleData> outbox = new List<ParticleData>();

	public override void OnWasBuilt()
	{
		// determine output
		output = gameObject.GetComponentInChildren<ProcessorOutput>();
		next.Add(output);

		// determine input
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };
	}

	void Update()
	{
		// Emits at most one queued particle per frame, and only when the output can take it;
		// energyPerStep is charged for each emitted particle, not for each input.
		if (outbox != null && outbox.Count > 0 && output.IsAvailable)
		{
			ParticleVisualizer newParticle = SyrotiaSingletonExisting<ParticleCreator>.use.CreateParticle(outbox[0]);
			outbox.RemoveAt(0);
			UseUpEnergy(energyPerStep);
			output.ReceiveParticle(newParticle);

			if (outbox.Count <= 0)
			{
				SetEffectsRunning(false);
			}
		}
	}
	
	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();
		blueprint.particleSize = maxParticleSize;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();
		maxParticleSize = blueprint.particleSize;
	}

	public override string[] GetDescriptionTextVariables()
	{
		return new string[] {maxParticleSize.ToString(), energyPerStep.ToString()};
	}
	
	public override void ReceiveParticle(ParticleVisualizer conveyable)
	{
		if (conveyable == null)
		{
			Debug.LogError("[" + this + "] ParticleVisualizer was null!");
			return;
		}

		// Non-solid input is destroyed with an error and produces no output.
		if (conveyable.particleData.GetVisualState() != ResourcePhase.Solid)
		{
			SolutionRunner.ReportError("grinder_error_nonsolid", this);
			Effectory.use.SpawnEffect("ErrorEffect01", GetTransform().position + Vector3.up * 2f);
			Destroy(conveyable.gameObject);
			return;
		}

		// start animation
		SetEffectsRunning(true);
		
		//Arrange resource for resources in particle data
		List<Resource> particleResources = new List<Resource>();
		ParticleData cargo = conveyable.particleData;
		foreach (MaterialContent materialContent in cargo.contents)
        {
			// Each unit i of a material is inserted at Floor(i / amount * count), clamped to the
			// current list range, which mixes materials: A amount 2 gives [A, A], then B's unit 0
			// goes to index 0 and unit 1 to Floor(0.5 * 3) = 1, giving [B, B, A, A].
			float jump = 1.0f / materialContent.amount;
			for (int i = 0; i < materialContent.amount; i++)
            {
					particleResources.Insert(UnityEngine.Mathf.Clamp(UnityEngine.Mathf.FloorToInt(jump * i * particleResources.Count), 0, UnityEngine.Mathf.Max(particleResources.Count - 1, 0)), materialContent.resource);
			}


        }
		

		//Generating Output resources
		int contentTotal = cargo.GetTotalResourceCount();
		// Ceiling division: 10 units with maxParticleSize 4 give 3 steps holding 4, 4 and 2 units.
		int steps = UnityEngine.Mathf.CeilToInt(((float)cargo.GetTotalResourceCount()) / maxParticleSize);
		int particleResourcesPointer = 0;
		for (int step = 0; step < steps; step++)
		{
			ParticleData particleData = new ParticleData();
			for(int particle = 0; particle < maxParticleSize; particle++)
            {
				if (particleResourcesPointer < contentTotal)
				{
					particleData.AddResource(particleResources[particleResourcesPointer], 1);
					particleResourcesPointer++;
				}
				else
				{
					break;
				}
			}
			outbox.Add(particleData);
        }
		
		// destroy particle
		Destroy(conveyable.gameObject);
	}
	
	public override bool IsAvailable
	{
		get
		{
			return output.IsAvailable && outbox.Count == 0;
		}
	}

	public override void ResetConveyor()
	{
		SetEffectsRunning(false);
		// Queued items are only data, so clearing the list is enough and there are no objects to
		// destroy.
		outbox.Clear();
	}
	
	void SetEffectsRunning(bool running)
	{
		if (particles != null)
		{
			foreach (ParticleSystem p in particles)
			{
				if (running)
					p.Play();
				else
					p.Stop();
			}
		}

		if (rollers != null)
		{
			foreach (RotateTransformEase roller in rollers)
			{
				roller.SetRotating(running);
			}
		}

		SetOperatingSoundLoopPlaying(running);
	}

	public override SidebarData GetSideBarData()
	{
		if (IsPartOfHint)
			return new SidebarGenericData(LocalizationManager.GetTranslation("grinder_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
		return new SidebarGrinderData(this, GetComponentInChildren<PlaceableObject>());
	}

	public override string[] GetRelevantTags()
	{
		return this.relevantTags;
	}
}
