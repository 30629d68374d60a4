// Stand-in for UnityEngine's Canvas, CanvasGroup, CanvasRenderer and RenderMode (Unity's API, plain .NET implementation; values kept, never drawn).
namespace UnityEngine
{
	/// <summary>
	/// The stub's Canvas and CanvasGroup keep values but draw nothing.
	/// </summary>
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		[SerializeField] private RenderMode m_RenderMode;
		[SerializeField] private int m_SortingOrder;

		public RenderMode renderMode
		{
			get { return m_RenderMode; }
			set { m_RenderMode = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private bool m_BlocksRaycasts = true;
		[SerializeField] private bool m_IgnoreParentGroups;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}

		public bool ignoreParentGroups
		{
			get { return m_IgnoreParentGroups; }
			set { m_IgnoreParentGroups = value; }
		}
	}

	/// <summary>
	/// CanvasRenderer has no members in this stub, unlike Unity, whose CanvasRenderer has methods
	/// such as SetColor and SetAlpha.
	/// </summary>
	public sealed class CanvasRenderer : Component
	{
	}
}
