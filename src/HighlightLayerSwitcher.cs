/*
 * Shows highlight states by moving this object onto one of four named layers, and restores the
 * layer it started on otherwise. The layer indices are looked up once and shared by all instances
 * through static fields. Each instance records its own starting layer the first time Initialize
 * runs.
 */
using UnityEngine;

public class HighlightLayerSwitcher : MonoBehaviour, IHighlightable
{
	private int originalLayer = -1;
	private bool initialized = false;
	private static bool layersFound = false;
	
	private static int highlightLayer;
	private static int highlightErrorLayer;
	private static int highlightHoverLayer;
	private static int highlightInteractTargetLayer;

	private static void FindLayers()
	{
		highlightLayer = LayerMask.NameToLayer("Highlight");
		highlightErrorLayer = LayerMask.NameToLayer("HighlightError");
		highlightHoverLayer = LayerMask.NameToLayer("HighlightHover");
		highlightInteractTargetLayer = LayerMask.NameToLayer("HighlightInteractTarget");
	}
	
	private void Start()
	{
		Initialize();
	}

	private void Initialize()
	{
		// The static flag is set before FindLayers, so the lookup runs at most once per run for
		// all instances together.
		if (!layersFound)
		{
			layersFound = true;
			FindLayers();
		}

		if (initialized)
		{
			return;
		}

		initialized = true;
		originalLayer = gameObject.layer;
	}

	public void SetHighlight(HighlightType highlight)
	{
		// Also called here, not only in Start, so a call that arrives before Start still records
		// the untouched layer rather than a highlight layer.
		Initialize();
		// A highlight value not matched by any case below keeps this default, which puts the
		// object back on the layer recorded in Initialize.
		int newLayer = originalLayer;

		switch (highlight)
		{
			case HighlightType.Normal:
			{
				newLayer = highlightLayer;
				break;
			}

			case HighlightType.Error:
			{
				newLayer = highlightErrorLayer;
				break;
			}

			case HighlightType.Hover:
			{
				newLayer = highlightHoverLayer;
				break;
			}

			case HighlightType.InteractTarget:
			{
				newLayer = highlightInteractTargetLayer;
				break;
			}

		}
		
		gameObject.layer = newLayer;
	}
}
