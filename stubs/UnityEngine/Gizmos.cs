// Stand-in for UnityEngine's Gizmos (Unity's API, plain .NET implementation): nothing is drawn, the colour is kept.
namespace UnityEngine
{
	public sealed class Gizmos
	{
		private static Color s_Color = Color.white;

		public static Color color
		{
			get { return s_Color; }
			set { s_Color = value; }
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
