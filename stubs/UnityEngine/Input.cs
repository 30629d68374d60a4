// Stand-in for UnityEngine's Input, KeyCode, Touch and TouchPhase (Unity's API, plain .NET implementation).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Input as the host gives it through UnityStandIn.HostInput. A press or release the host makes
	/// between two frames shows as down/up during the next frame; UnityStandIn.HostInput.EndFrame
	/// clears those per-frame flags at the end of every frame.
	/// </summary>
	public sealed class Input
	{
		internal const int MouseButtonCount = 3;

		internal static Vector3 s_MousePosition = Vector3.zero;
		internal static readonly bool[] s_MouseHeld = new bool[MouseButtonCount];
		internal static readonly bool[] s_MouseDown = new bool[MouseButtonCount];
		internal static readonly bool[] s_MouseUp = new bool[MouseButtonCount];
		internal static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static readonly List<Touch> s_Touches = new List<Touch>();

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static int touchCount
		{
			get { return s_Touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Count)
			{
				throw new System.ArgumentException("Index out of bounds.");
			}
			return s_Touches[index];
		}

		public static bool GetMouseButton(int button)
		{
			return IsValidButton(button) && s_MouseHeld[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return IsValidButton(button) && s_MouseDown[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return IsValidButton(button) && s_MouseUp[button];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		/// <summary>The value the host last set for the axis; 0 for an axis it never set.</summary>
		public static float GetAxis(string axisName)
		{
			float value;
			if (axisName != null && s_Axes.TryGetValue(axisName, out value))
			{
				return value;
			}
			return 0f;
		}

		internal static bool IsValidButton(int button)
		{
			return button >= 0 && button < MouseButtonCount;
		}
	}

	/// <summary>Key codes with Unity's values (only the keys the game and host use).</summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// <summary>One finger on the screen, in pixels; the host adds touches for a frame.</summary>
	public struct Touch
	{
		public int fingerId { get; set; }

		public Vector2 position { get; set; }

		public Vector2 deltaPosition { get; set; }

		public TouchPhase phase { get; set; }

		public int tapCount { get; set; }
	}
}
