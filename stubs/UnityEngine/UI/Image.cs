// Stand-in for UnityEngine.UI.Image (Unity's API, plain .NET implementation; values kept, never drawn).
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;
		[SerializeField] private bool m_FillClockwise = true;
		[SerializeField] private int m_FillOrigin;
		private Sprite m_OverrideSprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		/// <summary>The sprite shown instead of sprite while set; reads back sprite when none is set.</summary>
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
			set { m_OverrideSprite = value; }
		}

		/// <summary>Kept between 0 and 1.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public bool fillClockwise
		{
			get { return m_FillClockwise; }
			set { m_FillClockwise = value; }
		}

		public int fillOrigin
		{
			get { return m_FillOrigin; }
			set { m_FillOrigin = value; }
		}
	}
}
