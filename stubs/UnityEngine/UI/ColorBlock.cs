// Stand-in for UnityEngine.UI.ColorBlock (Unity's API, plain .NET implementation).
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock : IEquatable<ColorBlock>
	{
		[SerializeField] private Color m_NormalColor;
		[SerializeField] private Color m_HighlightedColor;
		[SerializeField] private Color m_PressedColor;
		[SerializeField] private Color m_SelectedColor;
		[SerializeField] private Color m_DisabledColor;
		[SerializeField] private float m_ColorMultiplier;
		[SerializeField] private float m_FadeDuration;

		public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }
		public Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }
		public Color pressedColor { get { return m_PressedColor; } set { m_PressedColor = value; } }
		public Color selectedColor { get { return m_SelectedColor; } set { m_SelectedColor = value; } }
		public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }
		public float colorMultiplier { get { return m_ColorMultiplier; } set { m_ColorMultiplier = value; } }
		public float fadeDuration { get { return m_FadeDuration; } set { m_FadeDuration = value; } }

		/// <summary>Unity's documented defaults: white normal, light grey highlight and selection, grey pressed, half-transparent grey disabled.</summary>
		public static ColorBlock defaultColorBlock
		{
			get
			{
				ColorBlock block = new ColorBlock();
				block.m_NormalColor = new Color(1f, 1f, 1f, 1f);
				block.m_HighlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
				block.m_PressedColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 1f);
				block.m_SelectedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
				block.m_DisabledColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 0.5019608f);
				block.m_ColorMultiplier = 1f;
				block.m_FadeDuration = 0.1f;
				return block;
			}
		}

		public bool Equals(ColorBlock other)
		{
			return normalColor == other.normalColor && highlightedColor == other.highlightedColor && pressedColor == other.pressedColor
				&& selectedColor == other.selectedColor && disabledColor == other.disabledColor
				&& colorMultiplier == other.colorMultiplier && fadeDuration == other.fadeDuration;
		}

		public override bool Equals(object obj)
		{
			return obj is ColorBlock && Equals((ColorBlock)obj);
		}

		public override int GetHashCode()
		{
			return normalColor.GetHashCode() ^ pressedColor.GetHashCode() ^ colorMultiplier.GetHashCode();
		}

		public static bool operator ==(ColorBlock a, ColorBlock b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(ColorBlock a, ColorBlock b)
		{
			return !a.Equals(b);
		}
	}
}
