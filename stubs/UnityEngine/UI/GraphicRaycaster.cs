// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity's API, plain .NET implementation).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Lets the pointer reach the UI under its canvas while enabled. Nothing is drawn, so there is no
	/// hit test by position: CanReach answers whether a pointer event can get to an object at all.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		/// <summary>
		/// False when the object is inactive, when a CanvasGroup above it (up to one ignoring its
		/// parents) does not block raycasts, or when the nearest object with a GraphicRaycaster has
		/// none enabled. Objects under no GraphicRaycaster at all are taken as reachable.
		/// </summary>
		internal static bool CanReach(GameObject target)
		{
			if (target == null || !target.activeInHierarchy)
			{
				return false;
			}
			bool groupsChecked = false;
			bool raycasterFound = false;
			for (Transform t = target.transform; (object)t != null && !(groupsChecked && raycasterFound); t = t.parent)
			{
				if (!groupsChecked)
				{
					foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
					{
						if (group.enabled && !group.blocksRaycasts)
						{
							return false;
						}
						if (group.ignoreParentGroups)
						{
							groupsChecked = true;
						}
					}
				}
				if (!raycasterFound)
				{
					GraphicRaycaster[] raycasters = t.GetComponents<GraphicRaycaster>();
					if (raycasters.Length > 0)
					{
						raycasterFound = true;
						bool anyEnabled = false;
						foreach (GraphicRaycaster raycaster in raycasters)
						{
							anyEnabled |= raycaster.enabled;
						}
						if (!anyEnabled)
						{
							return false;
						}
					}
				}
			}
			return true;
		}
	}
}
