// Stand-in for the engine's static services: Time, Input, PlayerPrefs, Application, Screen,
// the quality, render and audio settings, Cursor and Debug. Input state comes from stand-in-only
// setters (SetKey, SetButton, SetAxis, SetMouse, SetMouseButton, SetTouches, SetJoystickNames);
// PlayerPrefs live in memory. Leaves out: real devices, the registry or plist behind PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, Menu = 319, Joystick1Button6 = 356, Joystick1Button7 = 357, Joystick1Button8 = 358 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Returns deltaTime unsmoothed, while the engine's smoothDeltaTime averages recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; private set; }
		static float savedDelta;

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			// realtimeSinceStartup grows by the simulated step, not by wall-clock time as in the
			// engine.
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		// During FixedUpdate, deltaTime reads the fixed step, as in the engine.
		internal static void BeginFixed() { savedDelta = deltaTime; deltaTime = fixedDeltaTime; fixedTime += fixedDeltaTime; }
		internal static void EndFixed() { deltaTime = savedDelta; }
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), seen = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];
		static Touch[] touchList = new Touch[0];
		public static Vector3 mousePosition { get; private set; }
		public static bool multiTouchEnabled { get; set; }

		internal static void Reset()
		{
			held.Clear(); seen.Clear(); down.Clear(); up.Clear(); axes.Clear();
			joysticks = new string[0];
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
		}
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (string k in held) if (!seen.Contains(k)) down.Add(k);
			foreach (string k in seen) if (!held.Contains(k)) up.Add(k);
			seen.Clear();
			seen.UnionWith(held);
		}

		// Stand-in setters: the state takes effect with the next frame.
		public static void SetKey(string key, bool pressed) { Set("key:" + key.ToLowerInvariant(), pressed); }
		public static void SetKey(KeyCode key, bool pressed) { SetKey(Name(key), pressed); }
		public static void SetButton(string button, bool pressed) { Set("button:" + button, pressed); }
		public static void SetMouseButton(int button, bool pressed) { Set("mouse:" + button, pressed); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		public static void SetMouse(Vector3 position) { mousePosition = position; }
		public static void SetJoystickNames(params string[] names) { joysticks = names; }
		public static void SetTouches(params Touch[] touches) { touchList = touches; }
		static void Set(string id, bool pressed) { if (pressed) held.Add(id); else held.Remove(id); }

		static string Name(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.Return: return "return";
				case KeyCode.Escape: return "escape";
				case KeyCode.Space: return "space";
				case KeyCode.Menu: return "menu";
				default: return key.ToString().Replace("Joystick1Button", "joystick 1 button ");
			}
		}

		/// <summary>
		/// An axis that was never set reads 0, and values come back with no smoothing. The engine's
		/// GetAxis eases keyboard input and throws for an axis missing from the input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return seen.Contains("button:" + buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains("button:" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains("button:" + buttonName); }
		public static bool GetKey(KeyCode key) { return seen.Contains("key:" + Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains("key:" + name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + Name(key)); }
		public static bool GetKeyUp(string name) { return up.Contains("key:" + name.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains("key:" + Name(key)); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("mouse:" + button); }
		public static string[] GetJoystickNames() { return joysticks; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		// A missing key, or one stored as another type, reads as the default, as in the engine.
		public static int GetInt(string key) { object v; return store.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return store.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return store.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteAll() { store.Clear(); }
	}

	public static class Application
	{
		static string dataPath;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;
		public static bool isQuitting { get; private set; }

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Path.Combine(Path.GetTempPath(), "game-stand-in-" + Environment.ProcessId);
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
			// Stand-in only: a test may point it at its own folder.
			set { dataPath = value; Directory.CreateDirectory(value); }
		}

		/// Takes effect at the end of the frame; the last request of a frame wins.
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		/// <summary>
		/// Here Quit only raises isQuitting, whereas in a built player the engine closes the
		/// application.
		/// </summary>
		public static void Quit() { isQuitting = true; }
		internal static void Reset() { loadedLevelName = ""; loadedLevel = 0; isQuitting = false; targetFrameRate = -1; }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here, while the engine's Screen.width and height are read-only.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class QualitySettings
	{
		public static float shadowDistance { get; set; }
		// Stand-in only: the quality level the player chose.
		public static int level { get; set; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings { public static float fogEndDistance { get; set; } = 300f; }

	public static class Cursor { public static bool visible { get; set; } = true; }

	public static class Debug
	{
		/// <summary>
		/// Log adds the text to Host.Logs instead of writing to the console.
		/// </summary>
		public static void Log(object message) { Host.Logs.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.LogError(message == null ? "Null" : message.ToString()); }
	}
}
