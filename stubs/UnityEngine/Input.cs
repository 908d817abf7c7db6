// Stand-in for Unity's Input: mouse, touches, keys and buttons that a host sets; Down/Up are computed per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	/// <summary>
	/// Only a few keys exist here; their numbers match Unity's KeyCode, which has many more.
	/// </summary>
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323, Mouse1 = 324 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<int> s_Mouse = new HashSet<int>(), s_MousePrev = new HashSet<int>(), s_MouseFrame = new HashSet<int>();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysPrev = new HashSet<KeyCode>(), s_KeysFrame = new HashSet<KeyCode>();
		static readonly HashSet<string> s_Buttons = new HashSet<string>(), s_ButtonsPrev = new HashSet<string>(), s_ButtonsFrame = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get; set; } = true;
		public static Vector3 acceleration { get; set; }

		// --- host side ---
		public static void SetMouseButton(int button, bool down) { if (down) s_Mouse.Add(button); else s_Mouse.Remove(button); }
		public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }
		public static void SetButton(string name, bool down) { if (down) s_Buttons.Add(name); else s_Buttons.Remove(name); }
		public static void SetAxis(string name, float value) { s_Axes[name] = value; }
		public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

		internal static void BeginFrame()
		{
			Shift(s_Mouse, s_MousePrev, s_MouseFrame);
			Shift(s_Keys, s_KeysPrev, s_KeysFrame);
			Shift(s_Buttons, s_ButtonsPrev, s_ButtonsFrame);
		}

		static void Shift<T>(HashSet<T> now, HashSet<T> prev, HashSet<T> frame)
		{
			prev.Clear();
			prev.UnionWith(frame);
			frame.Clear();
			frame.UnionWith(now);
		}

		internal static void ResetInput()
		{
			s_Mouse.Clear(); s_MousePrev.Clear(); s_MouseFrame.Clear();
			s_Keys.Clear(); s_KeysPrev.Clear(); s_KeysFrame.Clear();
			s_Buttons.Clear(); s_ButtonsPrev.Clear(); s_ButtonsFrame.Clear();
			s_Axes.Clear();
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		// --- game side ---
		public static bool GetMouseButton(int button) { return s_MouseFrame.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return s_MouseFrame.Contains(button) && !s_MousePrev.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return !s_MouseFrame.Contains(button) && s_MousePrev.Contains(button); }
		public static bool GetKey(KeyCode key) { return s_KeysFrame.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysFrame.Contains(key) && !s_KeysPrev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_KeysFrame.Contains(key) && s_KeysPrev.Contains(key); }
		public static bool GetButton(string name) { return s_ButtonsFrame.Contains(name); }
		public static bool GetButtonDown(string name) { return s_ButtonsFrame.Contains(name) && !s_ButtonsPrev.Contains(name); }
		public static bool GetButtonUp(string name) { return !s_ButtonsFrame.Contains(name) && s_ButtonsPrev.Contains(name); }

		/// <summary>
		/// An axis the host never set reads 0 and a set value comes back unsmoothed, unlike Unity,
		/// which throws for an axis missing from the Input Manager and smooths keyboard axes.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return s_Axes.TryGetValue(name, out v) ? v : 0f;
		}

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
	}
}
