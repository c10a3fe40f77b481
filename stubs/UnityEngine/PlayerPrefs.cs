// Stand-in for the Unity engine's PlayerPrefs: keys kept in a JSON file (named by the host), so saves survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string filePath;

		/// <summary>The file the keys are kept in; setting it loads that file. Null keeps them in memory only.</summary>
		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				store = filePath != null && File.Exists(filePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath)) : new Store();
			}
		}

		/// <summary>
		/// Each setter writes the file at once, while Unity keeps changes in memory until Save or a
		/// normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); store.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); store.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); store.Strings[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { return store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return store.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static bool HasKey(string key) { return store.Ints.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Strings.ContainsKey(key); }

		public static void Save()
		{
			if (filePath == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
			File.WriteAllText(filePath, JsonSerializer.Serialize(store));
		}

		static void Remove(string key)
		{
			store.Ints.Remove(key);
			store.Floats.Remove(key);
			store.Strings.Remove(key);
		}
	}
}
