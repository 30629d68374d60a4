// Stand-in for UnityEngine.UI.ScrollRect (Unity's API, plain .NET implementation; positions kept, never drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Keeps the normalised scroll position (0 is the left and the bottom, 1 the right and the top).</summary>
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] private RectTransform m_Content;
		[SerializeField] private float m_HorizontalNormalizedPosition;
		[SerializeField] private float m_VerticalNormalizedPosition = 1f;

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set { m_HorizontalNormalizedPosition = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set { m_VerticalNormalizedPosition = value; }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				horizontalNormalizedPosition = value.x;
				verticalNormalizedPosition = value.y;
			}
		}
	}
}
