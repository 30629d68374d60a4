/*
 * Receives particles at the end of a conveyor line and checks them against a chosen target
 * resource. ReceptorBlueprint saves the target's ID. ReceiveParticle starts TeleportRoutine, which
 * floats the particle to the spawn point and dissolves it. It then credits the particle as
 * recycled or reports it as wrong. A refuse collector accepts any particle and logs it as
 * unrecycled. The receptor also acts as a selectable conveyor end with no outputs, and it updates
 * its icon whenever the target or refuse mode changes.
 */
using UnityEngine;

using System.Collections;
using System.Text;
using System.Collections.Generic;

using I2.Loc;

public class ReceptorBlueprint : SolutionItemBlueprint
{
	/// <summary>
	/// An empty string means no target; restoring maps it to null.
	/// </summary>
	public string resourceID = string.Empty;
}

public class Receptor : SolutionItem<ReceptorBlueprint>, IConveyor, IUISelectable, ISelectable
{
	[SerializeField] private Resource targetResource;
	/// <summary>
	/// Setting the target, like setting isRefuseCollector, refreshes the icon.
	/// </summary>
	public Resource TargetResource
	{
		get
		{
			return targetResource;
		}
		set
		{
			targetResource = value;
			UpdateIcon();
		}
	}

	[SerializeField]
	private bool _isRefuseCollector = false;

	public bool isRefuseCollector
	{
		get { return _isRefuseCollector; }
		set
		{
			_isRefuseCollector = value;
			UpdateIcon();
		}
	}

	[SerializeField] private Sprite refuseIcon;

	public ResourceChangeEffect changeEffectPrefab;
	public ResourceWrongEffect wrongEffectPrefab;

	/// <summary>
	/// Set in OnWasBuilt to contain only this receptor.
	/// </summary>
	IConveyor[] inputs;
	/// <summary>
	/// Starts empty; no outputs are added here.
	/// </summary>
	List<IConveyor> next = new List<IConveyor>(0);

	private ParticleSystem teleportParticles;

	/// <summary>
	/// The running teleport job; ResetConveyor stops it and destroys cargo.
	/// </summary>
	private Coroutine teleportRoutine;

	private Transform spawnPoint;

	private ParticleVisualizer cargo;

	[SerializeField]
	private MeshRenderer meshRenderer = null;

	[SerializeField]
	private AudioClip teleportSound = null;
	
	/// <summary>
	/// HDR emission colours for the receptor mesh's glow.
	/// </summary>
	[ColorUsage(true, true)]
	public Color defaultGlowColor = Color.white;
	[ColorUsage(true, true)]
	public Color teleportGlowColor = Color.white;
	[ColorUsage(true, true)]
	public Color correctGlowColor = Color.white;
	[ColorUsage(true, true)]
	public Color incorrectGlowColor = Color.white;

	public bool forceUnselectable = false;

	public override void OnWasBuilt()
	{
		// Finds children by the names TeleportParticles and Spawn; TeleportRoutine needs both.
		teleportParticles = gameObject.FindComponentInChildren<ParticleSystem>(true, "TeleportParticles");
		inputs = new IConveyor[] {this};

		spawnPoint = transform.Find("Spawn");

		UpdateIcon();
	}

	private void UpdateIcon()
	{
		// Icon priority: the target's icon, then the refuse icon, then the item's default Icon.
		var iconRenderer = gameObject.FindComponentInChildren<SpriteRenderer>(true, "Icon");
		if (iconRenderer != null)
		{
			if (targetResource != null)
				iconRenderer.sprite = targetResource.icon;
			else
			{
				if (_isRefuseCollector) iconRenderer.sprite = refuseIcon;
				else iconRenderer.sprite = Icon;
			}
		}
	}

	protected override void OnGatherBlueprint()
	{
		base.OnGatherBlueprint();

		blueprint.resourceID = targetResource == null ? string.Empty : targetResource.resourceID;
	}

	protected override void OnRestoreFromBlueprint()
	{
		base.OnRestoreFromBlueprint();

		// An empty ID restores to no target.
		if (!string.IsNullOrEmpty(blueprint.resourceID))
		{
			TargetResource = ResourceInventory.GetResourceFromID(blueprint.resourceID);
		}
		else
		{
			TargetResource = null;
		}
	}

	public void ReceiveParticle(ParticleVisualizer particleVisualizer)
	{
		// A refuse collector goes on with no target; a null particle is never taken, because
		// TeleportRoutine reads the particle's transform.
		if (particleVisualizer == null || targetResource == null)
		{
			if (!_isRefuseCollector || particleVisualizer == null) return;
		}

		// A new particle replaces any teleport in progress.
		if (teleportRoutine != null) StopCoroutine(teleportRoutine);

		cargo = particleVisualizer;
		teleportRoutine = StartCoroutine(TeleportRoutine(particleVisualizer));
	}

	private void SpawnResourceChangeEffect(Resource resource, int amount)
	{
		if (changeEffectPrefab == null) return;

		ResourceChangeEffect effect = (ResourceChangeEffect) Instantiate(changeEffectPrefab);
		// Effects spawn 1.5 units above the receptor.
		effect.transform.position = transform.position + (Vector3.up * 1.5f);

		effect.SetData(resource, amount);
	}

	private void SpawnResourceWrongEffect(ParticleData data, Resource correctResource)
	{
		if (wrongEffectPrefab == null) return;

		ResourceWrongEffect effect = (ResourceWrongEffect) Instantiate(wrongEffectPrefab);
		effect.transform.position = transform.position + (Vector3.up * 1.5f);

		effect.SetData(data, correctResource);
	}

	private IEnumerator TeleportRoutine(ParticleVisualizer particleVisualizer)
	{
		SetGlowColor(defaultGlowColor);

		float timer = 0;
		float floatDuration = .5f;

		Vector3 startPos = particleVisualizer.transform.position;
		Vector3 floatPos = spawnPoint.position;

		// Spins the particle 360 degrees per second around world Y while it floats and dissolves.
		RotateTransform rotater = particleVisualizer.gameObject.AddComponent<RotateTransform>();
		rotater.rotationPerSecond = new Vector3(0,360,0);
		rotater.space = Space.World;

		teleportParticles.Play();

		while (timer <= floatDuration)
		{
			// Moves the particle from its arrival point to the spawn point over half a second.
			particleVisualizer.transform.position = Vector3.Lerp(startPos, floatPos, Mathf.Clamp01(timer / floatDuration));
			timer += Time.deltaTime;

			yield return null;
		}

		SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, teleportSound, floatPos);

		// Reading material makes an instance for this particle only.
		Material particleMaterial = particleVisualizer.GetComponentInChildren<MeshRenderer>().material;
		
		particleMaterial.shader = ShaderPropertiesUtility.particleTeleportShader;

		float dissolveDuration = 3f;
		// timer carries over from the float phase, so the dissolve runs from about 0.5 s to 3 s
		// and starts near progress 0.17.
		while (timer <= dissolveDuration)
		{
			float dissolveProgress = Mathf.Clamp01(timer / dissolveDuration);
			particleMaterial.SetFloat(ShaderPropertiesUtility.particleTeleportProgress, dissolveProgress);

			SetGlowColor(Color.Lerp(defaultGlowColor, teleportGlowColor, dissolveProgress));

			timer += Time.deltaTime;

			yield return null;
		}

		// Ends at full progress even if the last frame stopped short of it.
		particleMaterial.SetFloat(ShaderPropertiesUtility.particleTeleportProgress, Mathf.Clamp01(1));

		bool shouldRecycle = true;
		// Correct means exactly one content, whose resource is the target; a refuse collector
		// recycles anything.
		if (particleVisualizer.particleData.contents.Count > 1 ||
			particleVisualizer.particleData.contents[0].resource == null ||
			particleVisualizer.particleData.contents[0].resource != targetResource)
		{
			if (!_isRefuseCollector)
				shouldRecycle = false;
		}

		// The object is destroyed now, but its particleData is still read below.
		Destroy(particleVisualizer.gameObject);

		timer = 0;

		if (shouldRecycle)
		{
			MaterialContent firstContent = particleVisualizer.particleData.contents[0];

			if (!_isRefuseCollector)
			{
				// A correct delivery credits the first content's amount. A refuse collector logs
				// the particle as unrecycled but still shows the change effect.
				SolutionRunner.AddRecycledResource(firstContent.resource, firstContent.amount);
			}
			else
			{
				SolutionRunner.AddUnrecycledParticle(particleVisualizer.particleData);
			}

			SpawnResourceChangeEffect(firstContent.resource, firstContent.amount);
		}
		else
		{
			SolutionRunner.AddUnrecycledParticle(particleVisualizer.particleData);

			// Builds the error detail: a leading blank line, then one line per content with its
			// amount and name, such as "2 X" then "3 Y".
			StringBuilder builder = new StringBuilder();
			builder.AppendLine();
			foreach(var content in particleVisualizer.particleData.contents)
			{
				builder.AppendLine();
				builder.Append(content.amount);
				builder.Append(" ");
				if (content.resource != null) builder.Append(content.resource.ResourceName);
			}

			SolutionRunner.ReportError("receptor_error_wrong", new [] {builder.ToString()}, this);
			SpawnResourceWrongEffect(particleVisualizer.particleData, targetResource);

			// After a wrong delivery the glow stays at the teleport colour; only a success returns
			// it to default.
			teleportRoutine = null;
			yield break;
		}
		
		SetGlowColor(defaultGlowColor);

		teleportRoutine = null;
	}

	private void SetGlowColor(Color color)
	{
		// Reading material gives this receptor's mesh its own instance, so other receptors' glow
		// is untouched.
		meshRenderer.material.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, color);
	}

	#region IConveyor
	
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
		// Accepts only with a target or in refuse mode, and only when no teleport is running.
		get { return (TargetResource != null || _isRefuseCollector) && teleportRoutine == null; }
	}
	
	public void ResetConveyor()
	{
		if (cargo != null && cargo.gameObject != null) Destroy(cargo.gameObject);

		cargo = null;

		if (teleportRoutine != null)
		{
			StopCoroutine(teleportRoutine);
			teleportRoutine = null;
		}

		// Resets the glow that a stopped teleport may have left changed.
		SetGlowColor(defaultGlowColor);
	}

	#endregion

	#region IUISelectable

	public SidebarData GetSideBarData()
	{
        if (IsPartOfHint)
			return new SidebarGenericData(LocalizationManager.GetTranslation("receptor_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
		
		return new SidebarReceptorData(this, GetComponentInChildren<PlaceableObject>());
	}

	public bool CanBeSelected(SelectionModeFlags mode)
	{
		// Selectable only in Default mode and when not forced off.
		return !forceUnselectable && mode.HasFlag(SelectionModeFlags.Default);
	}

	public void OnSolutionRunStart()
	{
		// A receptor with no target outside refuse mode is reported when a run starts.
		if (TargetResource == null && !_isRefuseCollector) SolutionRunner.ReportError("receptor_error_unselected", this);
	}

	public override string[] GetDescriptionTextVariables()
	{
		// Single placeholder value: the target's name or the localized "none" text.
		if (targetResource == null) return new string[1] {LocalizationManager.GetTranslation("receptor_resource_none")};

		return new string[1] { targetResource.ResourceName };
	}

	public void ForceUnselectable()
	{
		forceUnselectable = true;
	}

	#endregion

	#region ISelectable

	public GameObject AttachedGameObject
	{
		get { return gameObject; }
	}

	public void OnSelect()
	{
		SelectHighlighter highlighter = GetComponent<SelectHighlighter>();
		if (highlighter != null)
		{
			highlighter.SetHighlights(HighlightType.Normal);
		}
	}

	public void OnUnselect()
	{
		SelectHighlighter highlighter = GetComponent<SelectHighlighter>();
		if (highlighter != null)
		{
			highlighter.SetHighlights(HighlightType.Off);
		}
	}

	public void OnHoverEnter()
	{
		SelectHighlighter highlighter = GetComponent<SelectHighlighter>();
		if (highlighter != null)
		{
			highlighter.SetHighlights(HighlightType.Hover);
		}
	}

	public void OnHoverLeave()
	{
		SelectHighlighter highlighter = GetComponent<SelectHighlighter>();
		if (highlighter != null)
		{
			highlighter.SetHighlights(HighlightType.Off);
		}
	}

	public string GetShortHandID()
	{
		return info.shorthandIDChar.ToString();
	}

	public override string[] GetRelevantTags()
	{
		// No tags are relevant to a receptor.
		return null;
	}
	
	public int GetOutputIndexForResource(Resource resource)
	{
		// Every resource maps to index 0.
		return 0;
	}
	
	#endregion
}
