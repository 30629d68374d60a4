// Stand-in for TextMesh Pro's TMP_Text and TextMeshProUGUI (TMPro's API, plain .NET implementation; values kept, never drawn).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = string.Empty;

		/// <summary>The string shown; null is kept as the empty string.</summary>
		public virtual string text
		{
			get { return m_text; }
			set { m_text = value ?? string.Empty; }
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
