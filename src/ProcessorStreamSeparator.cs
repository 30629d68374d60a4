using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blueprint for the <see cref="ProcessorStreamSeparator"/>solution item.
/// </summary>
public class StreamSeparatorBlueprint : SolutionItemBlueprint
{
	//There is no data to save for the "stream separator" at the moment
}

/// <summary>
/// Stream separator processor that separates solid and liquid resources.
/// </summary>
public class ProcessorStreamSeparator : Processor<StreamSeparatorBlueprint>
{
	/// <summary>
	/// Energy cost for running the stream separator.
	/// </summary>
	private int energyCost = 10;

	/// <summary>
	/// Output for solids.
	/// </summary>
	[SerializeField]
	private ProcessorOutput outputSolid;
	/// <summary>
	/// Output for liquids.
	/// </summary>
	[SerializeField]
	private ProcessorOutput outputLiquid;
	/// <summary>
	/// Center point where the particle will be placed during the process.
	/// </summary>
	[SerializeField]
	private Transform centerPoint;
	/// <summary>
	/// Animator for the fluid separation.
	/// </summary>
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private Image iconSolid;
	[SerializeField]
	private Image iconLiquid;

	/// <summary>
	/// Routine on the work part of this machine.
	/// </summary>
	private Coroutine workRoutine;

	/// <summary>
	/// Relevant tags for this processor, used in preferences filtering.
	/// Is empty for this processor because all types of incompatible resources can be handled by this processor.
	/// </summary>
	private string[] relevantTags = new string[] { };

	/// <summary>
	/// Current content container that's being worked with.
	/// </summary>
	private ParticleVisualizer cargo;

	public override void OnWasBuilt()
	{
		next.Add(outputSolid);
		next.Add(outputLiquid);
		ProcessorInput input = gameObject.GetComponentInChildren<ProcessorInput>();
		inputs = new IConveyor[] { input };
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

	private IEnumerator WorkRoutine(ParticleVisualizer particleVisualizer)
	{
		//Prepare
		animator.enabled = true;
		// The particle is centered with its y rotation set to 0 and shrunk to at most 0.75 while
		// it is worked on. The original x scale is kept so it can be restored on output.
		particleVisualizer.transform.position = centerPoint.transform.position;
		particleVisualizer.transform.eulerAngles = particleVisualizer.transform.eulerAngles.ySet(0);
		// Only the x scale is saved and restored, so non-uniform scales become uniform.
		float savedScale = cargo.transform.localScale.x;
		particleVisualizer.transform.localScale = Vector3.one * Mathf.Min(savedScale, 0.75f);
		yield return new WaitForSeconds(0.25f);
		//Compute stuff
		PlayOperatingSoundSingle();
		ResourcePhase contentState = particleVisualizer.particleData.GetVisualState();
		// Icons show only for liquid or solid. Any other phase shows neither and goes to the solid
		// output.
		iconLiquid.gameObject.SetActive(contentState == ResourcePhase.Liquid);
		iconSolid.gameObject.SetActive(contentState == ResourcePhase.Solid);
		//Play animation
		animator.SetTrigger("function");
		yield return new WaitForSeconds(5);
		// A fixed cost is charged after the 5-second animation, whatever the content is.
		UseUpEnergy(energyCost);
		//Move the thing
		if(contentState == ResourcePhase.Liquid)
		{
			while (!outputLiquid.IsAvailable)
			{
				yield return null;
			}
			particleVisualizer.transform.localScale = Vector3.one * savedScale;
			outputLiquid.ReceiveParticle(particleVisualizer);
		}
		else
		{
			while (!outputSolid.IsAvailable)
			{
				yield return null;
			}
			particleVisualizer.transform.localScale = Vector3.one * savedScale;
			outputSolid.ReceiveParticle(particleVisualizer);
		}
		//Done, reset the animator
		cargo = null;
		// workRoutine is cleared before the last second, so a new particle can stop this routine,
		// and then the animator is never disabled.
		workRoutine = null;
		yield return new WaitForSeconds(1);
		animator.enabled = false;
	}

	/// <summary>
	/// The animator and icons are left in the state they were in.
	/// </summary>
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
    }

    public override SidebarData GetSideBarData()
    {
		if(IsPartOfHint)
		{
			return new SidebarGenericData(
				LocalizationManager.GetTranslation("streamseparator_header"),
				LocalizationManager.GetTranslation("generic_fixeditem"));
		}
        return new SidebarProcesssorGenericData(this, GetComponentInChildren<PlaceableObject>(),
			LocalizationManager.GetTranslation("streamseparator_header"));
    }

    public override bool IsAvailable
	{
		get
		{
			return workRoutine == null && outputSolid.IsAvailable && outputLiquid.IsAvailable;
		}
	}

    public override string[] GetDescriptionTextVariables()
	{
		return new string[] { energyCost.ToString() };
	}

	public override string[] GetRelevantTags()
	{
		return relevantTags;
	}
}
