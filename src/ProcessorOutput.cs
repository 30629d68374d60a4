using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Output component for solution items. Outputs item from processors and sends it to the next conveyor.
/// </summary>
public class ProcessorOutput : MonoBehaviour, IConveyor
{
	/// <summary>
	/// Time it takes (in seconds) for an item to be conveyed from the processor onto the next conveyor.
	/// </summary>
	public float conveyDuration = 1;
	/// <summary>
	/// The cargo that's currently conveyed.
	/// </summary>
	public ParticleVisualizer cargo;

	/// <summary>
	/// Progress of the current <see cref="cargo"/> being conveyed in range [0, 1].
	/// 0 = just entered, 1 = fully conveyed.
	/// </summary>
	private float conveyProgress = 0;

	/// <summary>
	/// Caching list for the next or connected conveyors.
	/// <para>Used to avoid garbage collection and to reduce performance overhead when linking in <see cref="LinkNextConveyors"/>.</para>
	/// </summary>
	private List<IConveyor> next = new List<IConveyor>(1);

	/// <summary>
	/// Roll effect that should always match this conveyors <see cref="cargo"/> velocity.
	/// </summary>
	private ConveyorRollEffect rollEffect;

	/// <summary>
	/// Transform indicating the start of the conveyed item (undelayed).
	/// </summary>
	private Transform start;

	/// <summary>
	/// Transform indicating the finish of the conveyed item (delayed).
	/// </summary>
	private Transform finish;

	/// <summary>
	/// Flag that indicates if this conveyor has already been initialised.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// Input conveyor itself as an array for use in <see cref="GetInputConveyors"/>".
	/// </summary>
	private IConveyor[] inputs;

	private void Awake()
	{
		FindReferences();
		// The input is this object itself, so the upstream processor passes items straight to it.
		inputs = new IConveyor[] { this };
	}

	/// <summary>
	/// Assigns all the references needed by this machine if they aren't already manually assigned.
	/// </summary>
	private void FindReferences()
	{
		if(initialized)
		{
			return;
		}

		rollEffect = gameObject.FindComponentInChildren<ConveyorRollEffect>(false, "");
		start = transform.FindChildWithNullCheck("Start");
		finish = transform.FindChildWithNullCheck("Finish");

		initialized = true;
	}

	/// <summary>
	/// Lets the given conveyor particle renderer enter this conveyor.
	/// </summary>
	/// <param name="particleRenderer">Must be already instantiated and must never be null.</param>
	public void ReceiveParticle(ParticleVisualizer particleRenderer)
	{
		cargo = particleRenderer;
		conveyProgress = 0;
		// The caller must already have checked IsAvailable. Any cargo still here is overwritten
		// without being destroyed.
		rollEffect.SetRolling(true);
	}

	/// <summary>
	/// Moves the <see cref="cargo"/> over time. This will also send the cargo to the next conveyor once it's free.
	/// </summary>
	public void Update()
	{
		if(cargo == null)
		{
			return;
		}
		// Progress grows at 1 / conveyDuration per second. With a duration of 1 at 60 fps that is
		// about 0.0167 a frame. A duration of 0 gives infinity, which the clamp turns into 1.
		conveyProgress += 1 / conveyDuration * Time.deltaTime;
		conveyProgress = Mathf.Clamp01(conveyProgress);
		//Conveying on to the next conveyor below
		cargo.transform.position = Vector3.Lerp(start.position, finish.position, conveyProgress);
		//Check if this item ready to move on
		if(conveyProgress >= 1)
		{
			// Once the item reaches the finish it stays there, and is checked again each frame
			// until the next conveyor is free.
			rollEffect.SetRolling(false);
			if(next.Count > 0)
			{
				IConveyor nextConveyor = next[0];
				//Check if next block is available
				if(nextConveyor != null && nextConveyor.IsAvailable)
				{
					//Moves on
					nextConveyor.ReceiveParticle(cargo);
					cargo = null;
				}
			}
		}
	}

    public GameTile GetTile()
    {
        return TileManager.use.GetTileForWorldPosition(transform.position, false);
    }

    public IConveyor[] GetInputConveyors()
    {
        return inputs;
    }

    public List<IConveyor> LinkNextConveyors()
    {
        GameTile thisTile = GetTile();
		// The next conveyor is looked for only on the tile one step along the positive second axis
		// from this tile.
		GameTile nextTile = TileManager.use.GetTileFromOffset(thisTile, 0, 1, false);
		next.Clear();
		if (nextTile != null && nextTile.occupyingObject != null)
		{
			IConveyor nextConveyor = nextTile.occupyingObject.GetComponent<IConveyor>();
			if (nextConveyor != null)
			{
				// Only the input of the next object that lies on that tile is linked, so an object
				// spread over several tiles takes items only through the input on that tile.
				foreach (IConveyor input in nextConveyor.GetInputConveyors())
				{
					if (input.GetTile() == nextTile)
					{
						next.Add(input);
						break;
					}
				}
			}
		}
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
			// The output is free only when it holds no cargo, even while the cargo is still
			// moving.
			return cargo == null;
		}
	}

    public void ResetConveyor()
    {
        if (cargo != null && cargo.gameObject != null)
		{
			Destroy(cargo.gameObject);
		}
		cargo = null;
		rollEffect.SetRolling(false);
    }

    public void OnSolutionRunStart()
    {
        
    }

    public string GetShortHandID()
    {
        return string.Empty;
    }

	public int GetOutputIndexForResource(Resource resource)
	{
		return 0;
	}
}
