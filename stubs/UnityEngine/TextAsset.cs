// Stand-in for UnityEngine's TextAsset (Unity's API, plain .NET implementation).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset()
			: this("")
		{
		}

		public TextAsset(string text)
		{
			content = text ?? "";
		}

		public string text
		{
			get { return content; }
		}

		/// <summary>The text as UTF-8 bytes.</summary>
		public byte[] bytes
		{
			get { return Encoding.UTF8.GetBytes(content); }
		}

		public override string ToString()
		{
			return content;
		}
	}
}
