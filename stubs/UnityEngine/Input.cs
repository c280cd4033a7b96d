// Plain stand-in for Unity's input, application and saved prefs: state that the host's part sets,
// prefs kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Space, Escape, Home, Menu }

	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public class HideInInspector : Attribute { }

	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool mouseButtonDown, mouseButtonUp;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// The button number is ignored here, so every button reads the one flag; Unity tracks each
		/// button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseButtonDown;
		public static bool GetMouseButtonUp(int button) => mouseButtonUp;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out var value) ? (int)value : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var value) ? (float)value : 0;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}
}
