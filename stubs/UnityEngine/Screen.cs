// Stand-in for UnityEngine's Screen (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	/// <summary>The size of the player's window in pixels; the host sets it through UnityStandIn.HostInput.SetScreenSize.</summary>
	public sealed class Screen
	{
		internal const int DefaultWidth = 1920;
		internal const int DefaultHeight = 1080;

		private static int s_Width = DefaultWidth;
		private static int s_Height = DefaultHeight;

		public static int width
		{
			get { return s_Width; }
		}

		public static int height
		{
			get { return s_Height; }
		}

		internal static void SetSize(int newWidth, int newHeight)
		{
			s_Width = newWidth > 0 ? newWidth : 1;
			s_Height = newHeight > 0 ? newHeight : 1;
		}
	}
}
