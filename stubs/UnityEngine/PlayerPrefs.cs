// Stand-in for Unity's PlayerPrefs: ints, floats and strings kept in prefs.json in the data folder,
// written on Save() and when the run quits.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store _store = new Store();

		private static string _path { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		internal static void _load()
		{
			_store = File.Exists(_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_path)) : new Store();
		}

		public static void Save()
		{
			File.WriteAllText(_path, JsonSerializer.Serialize(_store));
		}

		public static bool HasKey(string key)
		{
			return _store.ints.ContainsKey(key) || _store.floats.ContainsKey(key) || _store.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			_store.ints.Remove(key);
			_store.floats.Remove(key);
			_store.strings.Remove(key);
		}

		public static void DeleteAll()
		{
			_store = new Store();
		}

		public static int GetInt(string key, int default_value = 0)
		{
			return _store.ints.TryGetValue(key, out var v) ? v : default_value;
		}

		public static float GetFloat(string key, float default_value = 0f)
		{
			return _store.floats.TryGetValue(key, out var v) ? v : default_value;
		}

		public static string GetString(string key, string default_value = "")
		{
			return _store.strings.TryGetValue(key, out var v) ? v : default_value;
		}

		public static void SetInt(string key, int value)
		{
			DeleteKey(key);
			_store.ints[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			DeleteKey(key);
			_store.floats[key] = value;
		}

		public static void SetString(string key, string value)
		{
			DeleteKey(key);
			_store.strings[key] = value;
		}
	}
}
