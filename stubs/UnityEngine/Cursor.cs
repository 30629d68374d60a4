// Stand-in for UnityEngine's Cursor (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	/// <summary>The mouse cursor's visibility, kept but never drawn.</summary>
	public sealed class Cursor
	{
		private static bool s_Visible = true;

		public static bool visible
		{
			get { return s_Visible; }
			set { s_Visible = value; }
		}

		internal static void Reset()
		{
			s_Visible = true;
		}
	}
}
