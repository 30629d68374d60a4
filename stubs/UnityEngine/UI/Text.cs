// Stand-in for UnityEngine.UI.Text (Unity's API, plain .NET implementation; values kept, never drawn).
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = string.Empty;

		/// <summary>The string shown; null is kept as the empty string.</summary>
		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
