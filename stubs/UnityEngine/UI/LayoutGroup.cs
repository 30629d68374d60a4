// Stand-in for UnityEngine.UI's layout components (LayoutGroup, HorizontalLayoutGroup, GridLayoutGroup, ContentSizeFitter), LayoutRebuilder and UnityEngine.TextAnchor (Unity's API, plain .NET implementation; settings kept; a rebuild lays out a horizontal group's
// children, nothing else is laid out).
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		public TextAnchor childAlignment
		{
			get { return m_ChildAlignment; }
			set { m_ChildAlignment = value; }
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained = 0,
			MinSize = 1,
			PreferredSize = 2
		}

		[SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
		[SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

	}

	/// <summary>
	/// A rebuild lays a horizontal group's active children side by side, each at its own width with
	/// the group's spacing, placed in the group's rect by its child alignment; nothing else is laid
	/// out, so other positions stay as they were set.
	/// </summary>
	public class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			HorizontalLayoutGroup group = layoutRoot.GetComponent<HorizontalLayoutGroup>();
			if (group == null)
				return;
			System.Collections.Generic.List<RectTransform> children = new System.Collections.Generic.List<RectTransform>();
			foreach (Transform child in layoutRoot)
			{
				if (child.gameObject.activeSelf && child is RectTransform)
					children.Add((RectTransform)child);
			}
			float width = -group.spacing;
			foreach (RectTransform child in children)
				width += child.rect.width + group.spacing;
			int column = (int)group.childAlignment % 3;
			Rect area = layoutRoot.rect;
			float x = column == 0 ? area.xMin : column == 1 ? area.center.x - width / 2f : area.xMax - width;
			foreach (RectTransform child in children)
			{
				child.localPosition = new Vector3(x + child.pivot.x * child.rect.width, child.localPosition.y, child.localPosition.z);
				x += child.rect.width + group.spacing;
			}
		}
	}
}
