/*
 * Applies a highlight state to a set of mesh renderers by adding a HighlightLayerSwitcher to each
 * renderer on first use. A locked highlight is reapplied in Update whenever another call has
 * changed the current state. This continues until ReleaseLockedHighlight switches to the given
 * state.
 */
using UnityEngine;

using System.Collections.Generic;

public class SelectHighlighter : MonoBehaviour
{
	[Header("MeshRenderers to be affected by select highlight.")]
	public MeshRenderer[] affectedRenderers;

	private List<IHighlightable> highlightables = new List<IHighlightable>();
	private bool initialized;

	private HighlightType currentHighlight;
	
	private HighlightType lockedHighlight;
	private bool highlightLocked;

	private void Initialize()
	{
		if (initialized) return;

		initialized = true;

		// With none assigned, falls back to every MeshRenderer in the children, inactive ones
		// included.
		if (affectedRenderers == null || affectedRenderers.Length == 0)
		{
			Debug.LogWarning("[" + this + "] " + "affectedRenderers=0 : Looking for MeshRenderers on current game object and in children instead. Results may vary.");
			affectedRenderers = gameObject.GetComponentsInChildren<MeshRenderer>(true);
		}

		foreach(MeshRenderer renderer in affectedRenderers)
		{
			var switcher = renderer.gameObject.AddComponent<HighlightLayerSwitcher>();
			highlightables.Add(switcher);
		}
	}

	public void SetHighlights(HighlightType highlightType)
	{
		// Setup is lazy, so switchers are added on the first highlight call.
		Initialize();

		foreach (IHighlightable highlightable in highlightables)
		{
			highlightable.SetHighlight(highlightType);
		}

		currentHighlight = highlightType;
	}
	
	public void SetLockedHighlight(HighlightType highlightType)
	{
		highlightLocked = true;
		lockedHighlight = highlightType;

		SetHighlights(highlightType);
	}

	public void ReleaseLockedHighlight(HighlightType typeToReturnTo)
	{
		highlightLocked = false;
		SetHighlights(typeToReturnTo);
	}

	private void Update()
	{
		// Locked to Normal, a hover leave sets Off, and the next Update restores Normal.
		if (highlightLocked && currentHighlight != lockedHighlight)
		{
			SetHighlights(lockedHighlight);
		}
	}
}
