// Stand-in for the Unity engine: Input answering what the host fed, Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_now = new HashSet<KeyCode>(), s_before = new HashSet<KeyCode>();
		internal static bool s_mouseHeld;
		static bool s_mouseNow, s_mouseBefore;
		internal static Vector3 s_mouse;
		internal static Touch[] s_nextTouches = new Touch[0];
		static Touch[] s_touches = new Touch[0];
		internal static Dictionary<string, float> s_axes = new Dictionary<string, float>();

		internal static void BeginFrame()
		{
			s_before = s_now;
			s_now = new HashSet<KeyCode>(s_held);
			s_mouseBefore = s_mouseNow;
			s_mouseNow = s_mouseHeld;
			s_touches = s_nextTouches;
			s_nextTouches = new Touch[0];
		}

		internal static void EndFrame() { s_touches = new Touch[0]; }

		internal static void Reset()
		{
			s_held.Clear(); s_now.Clear(); s_before.Clear(); s_axes.Clear();
			s_mouseHeld = s_mouseNow = s_mouseBefore = false;
			s_mouse = Vector3.zero;
			s_nextTouches = s_touches = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return s_now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_now.Contains(key) && !s_before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_now.Contains(key) && s_before.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked in this stub, so any other button always reads as not held,
		/// while Unity reports the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_mouseNow; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouseNow && !s_mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_mouseNow && s_mouseBefore; }
		public static Vector3 mousePosition { get { return s_mouse; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		/// <summary>
		/// An axis the host never set reads 0 in this stub, whereas Unity raises an error for an
		/// axis name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return s_axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}
}
