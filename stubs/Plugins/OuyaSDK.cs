// Stand-in for the OUYA controller SDK's input: no controller is attached, so every button is up
// and every axis at 0 unless a test sets them with the stand-in-only setters.
using System.Collections.Generic;

namespace OuyaSDK
{
	public static class OuyaController
	{
		public const int BUTTON_O = 96;
	}

	public static class OuyaInput
	{
		static readonly HashSet<int> down = new HashSet<int>(), up = new HashSet<int>();
		static readonly Dictionary<int, float> axes = new Dictionary<int, float>();
		public static bool GetButtonDown(int player, int button) { return down.Contains(button); }
		public static bool GetButtonUp(int player, int button) { return up.Contains(button); }
		public static float GetAxis(int player, int axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0f; }
		// Stand-in only.
		public static void SetButtonDown(int button, bool value) { if (value) down.Add(button); else down.Remove(button); }
		public static void SetButtonUp(int button, bool value) { if (value) up.Add(button); else up.Remove(button); }
		public static void SetAxis(int axis, float value) { axes[axis] = value; }
		public static void Reset() { down.Clear(); up.Clear(); axes.Clear(); }
	}
}
