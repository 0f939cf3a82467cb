// Stand-in for the Unity engine's static services (not the real engine): Time, Input (fed by the runner), Screen,
// Random, Debug (console), Application (scenes, OpenURL), PlayerPrefs (a JSON file), Resources, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, realtimeD;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)timeD; } }
		public static float realtimeSinceStartup { get { return (float)realtimeD; } }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Host.FrameTime * timeScale;
			timeD += deltaTime;
			realtimeD += Host.FrameTime;
		}
		internal static void Reset()
		{
			timeD = realtimeD = 0; timeScale = 1f; deltaTime = 0; fixedDeltaTime = 0.02f; frameCount = 0;
		}
	}

	public static class Input
	{
		static Vector2 fedPosition;
		static bool fedHeld, fedDown, fedUp;
		static bool held, down, up;

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only the left button (0) is ever reported in this stub; buttons 1 and 2 always give
		/// false, whereas Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void Feed(Vector2 position, bool isHeld)
		{
			fedPosition = position;
			if (isHeld && !fedHeld) fedDown = true;
			if (!isHeld && fedHeld) fedUp = true;
			fedHeld = isHeld;
		}
		internal static void NextFrame()
		{
			mousePosition = fedPosition;
			down = fedDown; up = fedUp; held = fedHeld;
			fedDown = fedUp = false;
		}
		internal static void Reset()
		{
			fedPosition = Vector2.zero; fedHeld = fedDown = fedUp = held = down = up = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 640 by 960 in this stub, whereas Unity reports the real size of the
		/// screen or window.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		// float range includes max
		public static float Range(float min, float max) { return min + Unit() * (max - min); }
		static float Unit() { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>
		/// Always false in this stub, whereas Unity returns true while running inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return Host.SceneName; } }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoadAsync(name); }
		/// <summary>
		/// This stub prints the URL and adds it to the host's list without opening anything,
		/// whereas Unity hands the URL to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			Host.OpenedUrls.Add(url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				// As in the engine, storage that cannot be read (empty, cut short) starts an empty store.
				try { values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.PrefsPath)); }
				catch (Exception e) when (e is IOException || e is JsonException) { }
				return values ??= new Dictionary<string, string>();
			}
		}
		internal static void Unload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>
		/// Each set writes the whole store to the JSON file at once, whereas Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(Host.PrefsPath));
			Directory.CreateDirectory(dir);
			string tmp = Host.PrefsPath + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(Values));
			File.Move(tmp, Host.PrefsPath, true);
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.LoadResource(path); }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}
}
