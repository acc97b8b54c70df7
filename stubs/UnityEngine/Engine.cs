// Stand-in for the Unity engine: time, screen, application, input, device and saved prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad;
		public static float timeScale = 1;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 and never updated, even when the orientation changes, whereas Unity
		/// reports the device's real resolution.
		/// </summary>
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout;
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { Android, WP8Player }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static string loadedLevelName;
		public static string productName, version;
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.Android;

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) { Player.levelToLoad = name; }
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		/// <summary>
		/// Only records the URL in Player.Events for the show command, whereas Unity opens it in
		/// the browser.
		/// </summary>
		public static void OpenURL(string url) { Player.Events.Add("opened " + url); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static List<KeyCode> keys = new List<KeyCode>();
		static List<Touch> touches = new List<Touch>();

		public static Vector3 acceleration;
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		// The host's side: input for the next frame only.
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void AddTouch(Touch touch) { touches.Add(touch); }

		internal static void EndFrame()
		{
			keys.Clear();
			touches.Clear();
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Player.Events.Add("vibrated"); }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error, whereas Unity sends it to the console and the player log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	// Kept in a text file, one "key<TAB>i|f<TAB>value" a line; PLAYERPREFS_FILE names it.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.productName ?? "Unity", "PlayerPrefs.txt");
			}
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[1] == "i") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "f") + "\t" + ((IFormattable)kv.Value).ToString(null, CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
