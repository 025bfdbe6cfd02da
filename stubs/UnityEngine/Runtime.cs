// Stand-in for Unity's Input, Time, Application, Screen, PlayerPrefs and Debug, as far as the
// scripts use them. Input is set by the example and the tests, not read from a device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joystickNames = new string[0];

		public static Vector3 mousePosition { get; set; }

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			axes.Clear();
			joystickNames = new string[0];
			mousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		// Down is true for the frame after the press, and up for the frame after the release.
		public static void PressKey(KeyCode key)
		{
			if (held.Add(key))
				down.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			if (held.Remove(key))
				up.Add(key);
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetJoystickNames(params string[] names) { joystickNames = names; }

		// Unity's key names: "1" for Alpha1, "space" for Space.
		static KeyCode Parse(string name)
		{
			if (name.Length == 1 && char.IsDigit(name[0]))
				return KeyCode.Alpha0 + (name[0] - '0');
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static string[] GetJoystickNames() { return joystickNames; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		// Frames and fixed steps take the same time, so FixedUpdate and Update see the same step.
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static void Quit() { Engine.Quit(); }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
		public static int refreshRate = 60;

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			refreshRate = preferredRefreshRate;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}

namespace UnityScript.Lang
{
	// Stand-in for UnityScript's array helpers, used by scripts converted from UnityScript.
	public static class Extensions
	{
		public static int get_length(this System.Array array) { return array.Length; }
	}
}
