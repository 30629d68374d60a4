// Stand-in for UnityEngine's RectTransform, the members the UI code adds to the core's part (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	public partial class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		/// <summary>anchoredPosition with the local z position as z.</summary>
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); }
			set
			{
				anchoredPosition = new Vector2(value.x, value.y);
				Vector3 local = localPosition;
				localPosition = new Vector3(local.x, local.y, value.z);
			}
		}

		/// <summary>Sets sizeDelta on the axis so the rect has that size, given the anchors' share of the parent's size.</summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			RectTransform parentRect = parent as RectTransform;
			float parentSize = 0f;
			if ((object)parentRect != null)
			{
				parentSize = i == 0 ? parentRect.rect.width : parentRect.rect.height;
			}
			Vector2 delta = sizeDelta;
			if (i == 0)
			{
				delta.x = size - parentSize * (anchorMax.x - anchorMin.x);
			}
			else
			{
				delta.y = size - parentSize * (anchorMax.y - anchorMin.y);
			}
			sizeDelta = delta;
		}
	}
}
