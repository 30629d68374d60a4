// Host-facing input surface of the engine stand-in (not Unity API): how host/ and tests feed Input, Screen and IMGUI buttons.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
	/// <summary>
	/// The host's keyboard, mouse, touch screen and window. Call the setters between frames: a press
	/// shows as down (and held) during the next frame, a release as up during the next frame, and
	/// EndFrame, which the player loop calls at the end of every frame, clears the per-frame flags.
	/// Axes keep the value set until the host sets another. Touches and pressed IMGUI labels last
	/// for one frame.
	/// </summary>
	public static class HostInput
	{
		private static readonly List<string> s_PressedLabels = new List<string>();
		private static readonly List<string> s_DrawnLabels = new List<string>();

		/// <summary>The IMGUI labels (GUILayout.Label) drawn during the last frame, in drawing order.</summary>
		public static IReadOnlyList<string> LabelsDrawn { get; private set; } = new string[0];

		public static void SetScreenSize(int width, int height)
		{
			Screen.SetSize(width, height);
		}

		public static void SetMousePosition(float x, float y)
		{
			Input.s_MousePosition = new Vector3(x, y, 0f);
		}

		public static void SetMousePosition(Vector2 position)
		{
			SetMousePosition(position.x, position.y);
		}

		public static void PressMouseButton(int button)
		{
			if (!Input.IsValidButton(button) || Input.s_MouseHeld[button])
			{
				return;
			}
			Input.s_MouseHeld[button] = true;
			Input.s_MouseDown[button] = true;
		}

		public static void ReleaseMouseButton(int button)
		{
			if (!Input.IsValidButton(button) || !Input.s_MouseHeld[button])
			{
				return;
			}
			Input.s_MouseHeld[button] = false;
			Input.s_MouseUp[button] = true;
		}

		public static void PressKey(KeyCode key)
		{
			if (Input.s_KeysHeld.Add(key))
			{
				Input.s_KeysDown.Add(key);
			}
		}

		public static void ReleaseKey(KeyCode key)
		{
			if (Input.s_KeysHeld.Remove(key))
			{
				Input.s_KeysUp.Add(key);
			}
		}

		/// <summary>Sets a named axis (e.g. "Mouse X", "Mouse ScrollWheel"); it keeps the value until set again.</summary>
		public static void SetAxis(string axisName, float value)
		{
			Input.s_Axes[axisName] = value;
		}

		/// <summary>Adds a touch for the next frame only; add it again for every frame the finger stays down.</summary>
		public static void AddTouch(Touch touch)
		{
			Input.s_Touches.Add(touch);
		}

		public static void AddTouch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			Touch touch = new Touch();
			touch.fingerId = fingerId;
			touch.position = position;
			touch.deltaPosition = deltaPosition;
			touch.phase = phase;
			touch.tapCount = 1;
			Input.s_Touches.Add(touch);
		}

		/// <summary>Presses the IMGUI button with this label: GUILayout.Button(label) returns true once in the next frame.</summary>
		public static void PressGuiButton(string label)
		{
			s_PressedLabels.Add(label);
		}

		/// <summary>Called by the player loop at the end of every frame.</summary>
		public static void EndFrame()
		{
			for (int i = 0; i < Input.MouseButtonCount; i++)
			{
				Input.s_MouseDown[i] = false;
				Input.s_MouseUp[i] = false;
			}
			Input.s_KeysDown.Clear();
			Input.s_KeysUp.Clear();
			Input.s_Touches.Clear();
			s_PressedLabels.Clear();
			LabelsDrawn = s_DrawnLabels.ToArray();
			s_DrawnLabels.Clear();
		}

		/// <summary>Back to no input, the default screen size and a visible cursor (for an engine reset between tests).</summary>
		public static void Reset()
		{
			EndFrame();
			for (int i = 0; i < Input.MouseButtonCount; i++)
			{
				Input.s_MouseHeld[i] = false;
			}
			Input.s_KeysHeld.Clear();
			Input.s_Axes.Clear();
			Input.s_MousePosition = Vector3.zero;
			Screen.SetSize(Screen.DefaultWidth, Screen.DefaultHeight);
			Cursor.Reset();
			GUI.Reset();
		}

		internal static void RecordLabel(string text)
		{
			s_DrawnLabels.Add(text);
		}

		/// <summary>Consumes one press of this label, if the host made one for this frame.</summary>
		internal static bool ConsumeGuiButton(string label)
		{
			return s_PressedLabels.Remove(label);
		}
	}
}
