// Stand-in for UnityEngine's IMGUI: GUI, GUILayout and GUILayoutOption (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	/// <summary>Immediate-mode GUI: nothing is drawn, the colour is kept.</summary>
	public class GUI
	{
		private static Color s_Color = Color.white;

		public static Color color
		{
			get { return s_Color; }
			set { s_Color = value; }
		}

		public static void Box(Rect position, string text)
		{
		}

		internal static void Reset()
		{
			s_Color = Color.white;
		}
	}

	/// <summary>Automatic-layout IMGUI: layout calls do nothing; Button returns true when the host pressed its label; Label is recorded for the host.</summary>
	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return UnityStandIn.HostInput.ConsumeGuiButton(text);
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			UnityStandIn.HostInput.RecordLabel(text);
		}

		public static void Space(float pixels)
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption(GUILayoutOption.Type.fixedWidth, width);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption(GUILayoutOption.Type.fixedHeight, height);
		}
	}

	/// <summary>A layout option (fixed width or height), kept but not applied.</summary>
	public sealed class GUILayoutOption
	{
		internal enum Type
		{
			fixedWidth,
			fixedHeight
		}

		internal readonly Type type;
		internal readonly float value;

		internal GUILayoutOption(Type type, float value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
