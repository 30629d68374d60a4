/*
 * Provides the shared base for machines on the conveyor grid. It implements the conveyor,
 * selection and highlight interfaces, while each subclass supplies particle handling,
 * availability, reset and sidebar data. Subclasses fill inputs and next when they are built, and
 * LinkNextConveyors returns next as it is, without searching neighbouring tiles as a belt does. It
 * also offers helpers that charge energy with a floating number and play one-shot or looping
 * operating sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Processor<T> : SolutionItem<T>, IConveyor, IUISelectable, ISelectable where T : SolutionItemBlueprint, new()
{
    [SerializeField]
    private EnergyUseEffect energyUseEffect;
    [SerializeField]
    private AudioClip operatingSound;

    protected IConveyor[] inputs;
    /// <summary>
    /// Subclasses add their outputs here in OnWasBuilt, and LinkNextConveyors hands this list out
    /// directly.
    /// </summary>
    protected List<IConveyor> next = new List<IConveyor>();

    private AudioSource loopAudioSource;
    public bool forceUnselectable = false;

    public abstract void ReceiveParticle(ParticleVisualizer particleVisualizer);

    public abstract void ResetConveyor();

    public abstract bool IsAvailable { get; }

    public abstract SidebarData GetSideBarData();

    public virtual GameTile GetTile()
    {
        return SyrotiaSingletonExisting<TileManager>.use.GetTileForWorldPosition(transform.position);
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

    public virtual void OnSolutionRunStart()
    {
    }

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        return forceUnselectable == false && mode.HasFlag(SelectionModeFlags.Default);
    }

    protected void UseUpEnergy(int amount)
    {
        SolutionRunner.UseUpEnergy(amount);
        // Spawns the number 2.5 units above the machine, so an amount of 10 shows "-10".
        EnergyUseEffect effect = Instantiate(energyUseEffect);
        effect.transform.position = transform.position + Vector3.up * 2.5f;
        effect.SetText((-amount).ToString());
    }

    protected void PlayOperatingSoundSingle()
    {
        if (operatingSound != null)
        {
            SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, operatingSound, transform.position);
        }
    }

    protected void SetOperatingSoundLoopPlaying(bool playing)
    {
        if (operatingSound == null)
        {
            return;
        }

        // The looping source is created on first use and reused afterwards. It is set fully 3D and
        // does not play on its own.
        if (loopAudioSource == null)
        {
            loopAudioSource = gameObject.AddComponent<AudioSource>();
            loopAudioSource.spatialBlend = 1f;
            loopAudioSource.loop = true;
            loopAudioSource.playOnAwake = false;
        }

        // Both sound helpers return without playing anything when no operating sound is assigned.
        loopAudioSource.clip = operatingSound;
        if (playing)
        {
            loopAudioSource.Play();
        }
        else
        {
            loopAudioSource.Stop();
        }
    }

    public virtual void ForceUnselectable()
    {
        forceUnselectable = true;
    }

    public GameObject AttachedGameObject
    {
        get { return gameObject; }
    }

    public void OnSelect()
    {
        // The highlighter is looked up on every call. Without one, selection changes have no
        // visual effect.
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
}
