/*
 * Moves one particle at a time from a Start child to a Finish child over conveyDuration seconds,
 * then passes it to the linked conveyor ahead. ReceiveParticle loads the cargo and resets
 * progress, and Update advances and places it each frame. LinkNextConveyors finds the downstream
 * input on the tile one step forward. A belt holding cargo reports itself unavailable, so a belt
 * feeding it holds its own cargo until the hand-off. The belt is its own only input and also
 * handles selection and hover highlighting.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class ConveyorBeltBlueprint : SolutionItemBlueprint
{
}

public class ConveyorBelt : SolutionItem<ConveyorBeltBlueprint>, IConveyor, IUISelectable, ISelectable
{
    public float conveyDuration = 1f;
    public ParticleVisualizer cargo;

    private List<IConveyor> next = new List<IConveyor>(1);
    private float conveyProgress;
    private Transform start;
    private Transform finish;

    private IConveyor[] inputs;
    private ConveyorRollEffect rollEffect;
    private SelectHighlighter highlighter;
    [SerializeField]
    private bool initializeSelf = false;
    public bool forceUnselectable = false;

    void Awake()
    {
        highlighter = GetComponent<SelectHighlighter>();
        // Lets a belt placed directly in a scene wire itself up without going through the build
        // step.
        if (initializeSelf)
        {
            OnWasBuilt();
        }
    }

    public override void OnWasBuilt()
    {
        rollEffect = gameObject.FindComponentInChildren<ConveyorRollEffect>(false, "");
        // Child transforms named "Start" and "Finish" mark the path that Update interpolates
        // along.
        start = transform.FindChildWithNullCheck("Start");
        finish = transform.FindChildWithNullCheck("Finish");
        inputs = new IConveyor[] { this };
    }

    protected override void OnGatherBlueprint()
    {
        base.OnGatherBlueprint();
    }

    protected override void OnRestoreFromBlueprint()
    {
        base.OnRestoreFromBlueprint();
    }

    // Update is called once per frame
    void Update()
    {
        if (cargo == null || cargo.gameObject == null)
        {
            return;
        }

        // Progress grows by deltaTime / conveyDuration. With conveyDuration 2 and 0.5 s elapsed it
        // reaches 0.25, and clamping stops it at 1 so the cargo rests at Finish.
        conveyProgress += 1f / conveyDuration * Time.deltaTime;
        conveyProgress = Mathf.Clamp01(conveyProgress);
        cargo.transform.position = Vector3.Lerp(start.position, finish.position, conveyProgress);
        if (conveyProgress >= 1)
        {
            // We've reached the other end
            rollEffect.SetRolling(false);
            // The hand-off is retried every frame while the next conveyor is busy. Meanwhile the
            // cargo stays parked at Finish and this belt stays unavailable.
            if (next.Count > 0)
            {
                IConveyor nextNode = next[0];
                if (nextNode != null && nextNode.IsAvailable)
                {
                    nextNode.ReceiveParticle(cargo);
                    // Clearing cargo makes IsAvailable true and stops Update from moving the
                    // particle any further.
                    cargo = null;
                }
            }
        }
    }

    public void ReceiveParticle(ParticleVisualizer particleRenderer)
    {
        // Replaces any current cargo and restarts progress from Start.
        cargo = particleRenderer;
        conveyProgress = 0f;
        rollEffect.SetRolling(true);
    }

    public GameTile GetTile()
    {
        return SyrotiaSingletonExisting<TileManager>.use.GetTileForWorldPosition(transform.position);
    }

    public List<IConveyor> LinkNextConveyors()
    {
        GameTile currentTile = GetTile();
        // The tile at offset (0, 1) from this belt's tile is treated as the downstream tile.
        GameTile nextTile = SyrotiaSingletonExisting<TileManager>.use.GetTileFromOffset(currentTile, 0, 1);

        next.Clear();

        if (nextTile != null && nextTile.occupyingObject != null)
        {
            IConveyor otherConveyor = nextTile.occupyingObject.GetComponent<IConveyor>();
            if (otherConveyor != null)
            {
                // Only the neighbour's first input that sits on that tile is linked. next stays
                // empty when there is no match, and the cargo then waits at Finish.
                foreach (IConveyor input in otherConveyor.GetInputConveyors())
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

    public IConveyor[] GetInputConveyors()
    {
        return inputs;
    }

    public Transform GetTransform()
    {
        return transform;
    }

    public bool IsAvailable
    {
        get
        {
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

    public SidebarData GetSideBarData()
    {
        if (IsPartOfHint)
        {
            return new SidebarGenericData(LocalizationManager.GetTranslation("conveyor_header"), LocalizationManager.GetTranslation("generic_fixeditem"));
        }
        return new SidebarProcesssorGenericData(this, GetComponentInChildren<PlaceableObject>(), LocalizationManager.GetTranslation("conveyor_header"));
    }

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        // Selectable only in default selection mode, and only until ForceUnselectable has been
        // called.
        return forceUnselectable == false && mode.HasFlag(SelectionModeFlags.Default);
    }

    public void ForceUnselectable()
    {
        forceUnselectable = true;
    }

    public GameObject AttachedGameObject
    {
        get { return gameObject; }
    }

    public void OnSelect()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Normal);
        }
    }

    public void OnUnselect()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }

    public void OnHoverEnter()
    {
        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Hover);
        }
    }

    public void OnHoverLeave()
    {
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
        return null;
    }

    public int GetOutputIndexForResource(Resource resource)
    {
        // Every resource maps to the single output index 0.
        return 0;
    }
}
