/*
 * Lets a particle be selected and hovered: selecting opens ParticleWidget for its visualizer, and
 * the highlighter's state follows selection and hover.
 */
using UnityEngine;

public class ParticleSelectable : MonoBehaviour, ICustomSelectable, ISelectable
{
    #region Fields
    SelectHighlighter highlighter = null;
	ParticleVisualizer visualizer = null;
    
	bool selectable = true;
	#endregion
  
	#region Unity
	void Awake()
	{
		// Both lookups run once in Awake, so the components have to be present before this one is
		// added.
		highlighter = GetComponentInParent<SelectHighlighter>();
		visualizer = GetComponent<ParticleVisualizer>();
	}
	#endregion

	#region ICustomSelectable
	public bool CanBeSelected(SelectionModeFlags mode)
	{
		// Requires that ForceUnselectable wasn't called, that a visualizer exists, and that the
		// mode has the Default or SolutionRun flag.
		return selectable && visualizer != null && (mode.HasFlag(SelectionModeFlags.Default) || mode.HasFlag(SelectionModeFlags.SolutionRun));
	}
	
	public void ForceUnselectable()
	{
		// One-way switch; nothing in this class turns selection back on.
		selectable = false;
	}

	public void OnSelect()
	{
		ParticleWidget.use.Open(visualizer);

		if(highlighter != null)
		{
			highlighter.SetHighlights(HighlightType.Normal);
		}
	}

	public void OnUnselect()
	{
		ParticleWidget.use.Close();

		if(highlighter != null)
		{
			highlighter.SetHighlights(HighlightType.Off);
		}
	}

    public GameObject AttachedGameObject => gameObject;

    public void OnHoverEnter()
    {
	    if(highlighter != null)
	    {
		    highlighter.SetHighlights(HighlightType.Hover);
	    }
    }

    public void OnHoverLeave()
    {
	    if(highlighter != null)
	    {
		    highlighter.SetHighlights(HighlightType.Off);
	    }
    }

    #endregion
}
