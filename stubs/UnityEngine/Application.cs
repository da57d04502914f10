// Stand-in for Unity's device side (Application, Screen, Time, QualitySettings, Resources, PlayerPrefs): device actions print a line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".roomcreator") : path;
			}
		}

		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
			PlayerLoop.levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			// Only prints, unlike Unity, which opens the address in the browser.
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			PlayerLoop.quit = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, unlike Unity, where the size is the device's.
		/// </summary>
		public const int width = 1280;
		public const int height = 720;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed, unlike Unity, where it is the measured time of the last frame.
		/// </summary>
		public const float deltaTime = 1f / 60;
	}

	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class Resources
	{
		// A blank asset named after the path; a loaded GameObject is a prefab, not in the scene.
		public static T Load<T>(string path) where T : Object
		{
			// Never null, unlike Unity, which gives null when nothing is at the path.
			return (T)Blank(typeof(T), path);
		}

		// A blank asset of the type of the file at Resources/path (.guiskin: GUISkin), else a blank prefab.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".guiskin");
			return Blank(File.Exists(file) ? typeof(GUISkin) : typeof(GameObject), path);
		}

		static Object Blank(Type type, string path)
		{
			string name = Path.GetFileName(path);
			Object asset = type == typeof(GameObject) ? new GameObject(name, null, false) : (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
	}

	// Typed values, saved to PlayerPrefs.json in persistentDataPath and read back at first use there.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static Store store;
		static string loadedFrom;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store prefs
		{
			get
			{
				if(loadedFrom != file){
					loadedFrom = file;
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), options) : new Store();
				}
				return store;
			}
		}

		static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
		{
			T value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(prefs.ints, key, defaultValue); }

		public static float GetFloat(string key, float defaultValue = 0) { return Get(prefs.floats, key, defaultValue); }

		public static string GetString(string key, string defaultValue = "") { return Get(prefs.strings, key, defaultValue); }

		public static void SetInt(string key, int value) { prefs.ints[key] = value; }

		public static void SetFloat(string key, float value) { prefs.floats[key] = value; }

		public static void SetString(string key, string value) { prefs.strings[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			// Unity also writes the values on quit; here only Save writes them.
			File.WriteAllText(file, JsonSerializer.Serialize(prefs, options));
		}
	}
}
