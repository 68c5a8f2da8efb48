// Stand-in for the Unity engine (UnityEngine): Input as the start sets it (axes, buttons, a key down for one frame, acceleration).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		static HashSet<KeyCode> pending = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static Vector3 accel;

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void SetButton(string buttonName, bool pressed) => buttons[buttonName] = pressed;
		// The key reads as down during the next frame only. KeyCode.Escape is the phone's back key.
		public static void PressKey(KeyCode key) => pending.Add(key);
		public static void SetAcceleration(Vector3 value) => accel = value;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetButton(string buttonName) => buttons.TryGetValue(buttonName, out bool b) && b;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static Vector3 acceleration => accel;

		internal static void BeginFrame() { keys = pending; pending = new HashSet<KeyCode>(); }
		internal static void Clear() { axes.Clear(); buttons.Clear(); pending.Clear(); keys.Clear(); accel = Vector3.zero; }
	}
}
