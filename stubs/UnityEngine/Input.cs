// Plain stand-in for Unity's Input, written for this project (not Unity's code).
// The start or a test sets the state (SetKey, SetButton, SetAxis, SetMouse...); the loop applies changes at the start of the
// next frame, so GetKeyDown / GetKeyUp / GetButtonDown / GetMouseButtonDown are true in that frame only.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
		AltGr = 313, Help = 315, Print, SysReq, Break, Menu,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
		JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
		JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<KeyValuePair<string, bool>> queued = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<KeyCode, string> keyNames = new Dictionary<KeyCode, string>();
		// Unity's default Input Manager buttons, by the keys they follow.
		static readonly Dictionary<string, string[]> buttonKeys = new Dictionary<string, string[]> {
			{ "Fire1", new[] { "left ctrl", "mouse 0" } }, { "Fire2", new[] { "left alt", "mouse 1" } }, { "Fire3", new[] { "left shift", "mouse 2" } },
			{ "Jump", new[] { "space" } }, { "Submit", new[] { "return", "enter", "joystick button 0" } }, { "Cancel", new[] { "escape", "joystick button 1" } }
		};
		static string queuedString;

		// Stand-in only: touches a test sets, and the names of the controllers it connects.
		public static readonly List<Touch> Touches = new List<Touch>();
		public static readonly List<string> Joysticks = new List<string>();

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get; private set; } = "";
		public static int touchCount { get { return Touches.Count; } }
		public static Touch GetTouch (int index) { return Touches[index]; }
		public static string[] GetJoystickNames () { return Joysticks.ToArray(); }

		static Input ()
		{
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
				if (!keyNames.ContainsKey(k))
					keyNames[k] = NameOf(k);
		}

		static string NameOf (KeyCode k)
		{
			int v = (int)k;
			if (k >= KeyCode.A && k <= KeyCode.Z || k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9)
				return ((char)v).ToString();
			if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9)
				return "[" + (v - 256) + "]";
			if (k >= KeyCode.F1 && k <= KeyCode.F15)
				return "f" + (v - 281);
			if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6)
				return "mouse " + (v - 323);
			if (k >= KeyCode.JoystickButton0)
				return "joystick button " + (v - 330);
			switch (k) {
			case KeyCode.UpArrow: return "up";
			case KeyCode.DownArrow: return "down";
			case KeyCode.LeftArrow: return "left";
			case KeyCode.RightArrow: return "right";
			case KeyCode.KeypadEnter: return "enter";
			case KeyCode.LeftControl: return "left ctrl";
			case KeyCode.RightControl: return "right ctrl";
			case KeyCode.LeftCommand: return "left cmd";
			case KeyCode.RightCommand: return "right cmd";
			case KeyCode.None: return "none";
			}
			if (v > 32 && v < 127)
				return ((char)v).ToString();
			StringBuilder b = new StringBuilder();
			foreach (char ch in k.ToString()) {
				if (char.IsUpper(ch) && b.Length > 0)
					b.Append(' ');
				b.Append(char.ToLowerInvariant(ch));
			}
			return b.ToString();
		}

		static string Norm (string name) { return name == null ? "" : name.Trim().ToLowerInvariant(); }
		static string Norm (KeyCode k) { return keyNames[k]; }

		// Stand-in only: the state setters.
		public static void SetKey (KeyCode key, bool pressed) { queued.Add(new KeyValuePair<string, bool>(Norm(key), pressed)); }
		public static void SetKey (string name, bool pressed) { queued.Add(new KeyValuePair<string, bool>(Norm(name), pressed)); }
		public static void SetButton (string name, bool pressed) { SetKey(name, pressed); }
		public static void SetMouseButton (int button, bool pressed) { SetKey("mouse " + button, pressed); }
		public static void SetAxis (string name, float value) { axes[name] = value; }
		public static void SetMouse (Vector3 pos) { mousePosition = pos; }
		public static void SetInputString (string s) { queuedString = s; }
		public static void ClearAll ()
		{
			held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear(); Touches.Clear(); Joysticks.Clear();
			mousePosition = Vector3.zero;
			inputString = "";
			queuedString = null;
		}

		// Called by the loop at the start of a frame.
		internal static void BeginFrame ()
		{
			down.Clear();
			up.Clear();
			foreach (KeyValuePair<string, bool> kv in queued) {
				if (kv.Value) {
					if (held.Add(kv.Key))
						down.Add(kv.Key);
				} else if (held.Remove(kv.Key))
					up.Add(kv.Key);
			}
			queued.Clear();
			inputString = queuedString ?? "";
			queuedString = null;
		}

		public static bool GetKey (KeyCode key) { return held.Contains(Norm(key)); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(Norm(key)); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(Norm(key)); }
		/// <summary>
		/// An unknown key name just gives false here, while Unity throws an ArgumentException for
		/// it.
		/// </summary>
		public static bool GetKey (string name) { return held.Contains(Norm(name)); }
		public static bool GetKeyDown (string name) { return down.Contains(Norm(name)); }
		public static bool GetKeyUp (string name) { return up.Contains(Norm(name)); }

		/// <summary>
		/// The name is first looked up as a key name, so a key name also works as a button here and
		/// any other unknown name gives false; Unity throws an ArgumentException for a button its
		/// Input Manager does not define.
		/// </summary>
		static bool Button (HashSet<string> set, string name)
		{
			if (set.Contains(Norm(name)))
				return true;
			string[] keys;
			if (name != null && buttonKeys.TryGetValue(name, out keys))
				foreach (string k in keys)
					if (set.Contains(k))
						return true;
			return false;
		}
		public static bool GetButton (string buttonName) { return Button(held, buttonName); }
		public static bool GetButtonDown (string buttonName) { return Button(down, buttonName); }
		public static bool GetButtonUp (string buttonName) { return Button(up, buttonName); }

		public static bool GetMouseButton (int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown (int button) { return down.Contains("mouse " + button); }
		public static bool GetMouseButtonUp (int button) { return up.Contains("mouse " + button); }

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		// A set axis value wins; Horizontal / Vertical otherwise follow the arrow keys.
		public static float GetAxis (string axisName)
		{
			float v;
			if (axes.TryGetValue(axisName, out v))
				return v;
			// Horizontal and Vertical follow only the arrow keys here and jump straight to -1, 0
			// or 1; Unity's default axes also follow a, d, w and s, and move GetAxis gradually.
			if (axisName == "Horizontal")
				return (held.Contains("right") ? 1f : 0f) - (held.Contains("left") ? 1f : 0f);
			if (axisName == "Vertical")
				return (held.Contains("up") ? 1f : 0f) - (held.Contains("down") ? 1f : 0f);
			// Any other unset axis gives 0 here, where Unity throws an ArgumentException for an
			// axis that is not set up.
			return 0f;
		}
		/// <summary>
		/// Same value as GetAxis here; in Unity only GetAxisRaw skips the smoothing of keyboard
		/// input.
		/// </summary>
		public static float GetAxisRaw (string axisName) { return GetAxis(axisName); }
		public static void ResetInputAxes () { axes.Clear(); held.Clear(); down.Clear(); up.Clear(); }
	}
}
