/*
 * Acts as the entry belt of a processor, holding one particle at a time. It moves the particle
 * from child "Start" to "Finish" over conveyDuration seconds, then hands it to the parent
 * IConveyor once that reports available. IsAvailable needs both an empty belt and an available
 * parent, so upstream delivers only when the whole processor is free. Awake resolves references
 * once and makes the parent the only next conveyor.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProcessorInput : MonoBehaviour, IConveyor
{
	public float conveyDuration = 1f;

	private List<IConveyor> next = new List<IConveyor>(1);
	private IConveyor parentProcessor;
	private bool initialized;
	public ParticleVisualizer cargo;
	private float conveyProgress = 0f;

	private Transform start;
	private Transform finish;
	private IConveyor[] inputs;

	private ConveyorRollEffect rollEffect;

	private void Awake()
	{
		FindReferences();
		inputs = new IConveyor[] { this };

		next.Add(parentProcessor);
	}

	private void FindReferences()
	{
		if (initialized)
			return;

		// The search starts at the parent so that this component, itself an IConveyor, is not
		// found; the object must have a parent.
		parentProcessor = transform.parent.GetComponentInParent<IConveyor>();
		start = transform.FindChildWithNullCheck("Start");
		finish = transform.FindChildWithNullCheck("Finish");
		rollEffect = gameObject.FindComponentInChildren<ConveyorRollEffect>();
		initialized = true;
	}

	public void ReceiveParticle(ParticleVisualizer particleRenderer)
	{
		cargo = particleRenderer;
		conveyProgress = 0;
		rollEffect.SetRolling(true);
	}

	public void Update()
	{
		if (cargo == null)
			return;

		// With conveyDuration 1 the particle reaches Finish after 1 s of frames; with
		// conveyDuration 2 it is halfway there after 1 s.
		conveyProgress += (1f / conveyDuration) * Time.deltaTime;
		conveyProgress = Mathf.Clamp01(conveyProgress);

		cargo.transform.position = Vector3.Lerp(start.position, finish.position, conveyProgress);

		// The particle waits at Finish with rolling stopped until the parent reports available,
		// which is checked again every frame.
		if (conveyProgress >= 1)
		{
			rollEffect.SetRolling(false);
			if (next.Count > 0)
			{
				IConveyor nextConveyor = next[0];
				if (nextConveyor != null && nextConveyor.IsAvailable)
				{
					nextConveyor.ReceiveParticle(cargo);
					cargo = null;
				}
			}
		}
	}

	public GameTile GetTile()
	{
		return TileManager.use.GetTileForWorldPosition(transform.position);
	}

	public IConveyor[] GetInputConveyors()
	{
		return inputs;
	}

	public List<IConveyor> LinkNextConveyors()
	{
		return next;
	}

	public Transform GetTransform()
	{
		return transform;
	}

	public bool IsAvailable
	{
		get
		{
			return cargo == null && parentProcessor.IsAvailable;
		}
	}

	public void ResetConveyor()
	{
		if (cargo != null && cargo.gameObject != null)
			Destroy(cargo.gameObject);
		cargo = null;
		rollEffect.SetRolling(false);
	}

	public void OnSolutionRunStart()
	{
	}

	public string GetShortHandID()
	{
		return "";
	}

	public int GetOutputIndexForResource(Resource resource)
	{
		return 0;
	}
}
