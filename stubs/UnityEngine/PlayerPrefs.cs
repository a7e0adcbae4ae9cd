// Stands in for UnityEngine.PlayerPrefs: int/float/string values kept in a JSON file whose path the
// host sets (Hosting.Engine.PrefsPath; null = memory only). Loaded on first use; written when a value
// changed, at the end of each frame, on Save(), on Application.Quit() and when the process exits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store;
		static bool s_Dirty;
		static readonly object s_Lock = new object();

		static PlayerPrefs()
		{
			AppDomain.CurrentDomain.ProcessExit += delegate { Flush(); };
		}

		static Store Data
		{
			get
			{
				if (s_Store == null)
				{
					string path = Engine.PrefsPath;
					s_Store = new Store();
					if (!string.IsNullOrEmpty(path) && File.Exists(path))
					{
						try { s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store(); }
						catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message); }
					}
				}
				return s_Store;
			}
		}

		internal static void Unload()
		{
			lock (s_Lock)
			{
				s_Store = null;
				s_Dirty = false;
			}
		}

		internal static void Flush()
		{
			lock (s_Lock)
			{
				if (!s_Dirty || s_Store == null) return;
				s_Dirty = false;
				string path = Engine.PrefsPath;
				if (string.IsNullOrEmpty(path)) return;
				try
				{
					string dir = Path.GetDirectoryName(Path.GetFullPath(path));
					if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
					File.WriteAllText(path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
				}
				catch (Exception e) { Debug.LogError("PlayerPrefs: cannot write " + path + ": " + e.Message); }
			}
		}

		// One value per key: setting a key drops its value of any other type.
		static void Drop(Store d, string key)
		{
			d.ints.Remove(key);
			d.floats.Remove(key);
			d.strings.Remove(key);
		}

		public static void SetInt(string key, int value) { Store d = Data; Drop(d, key); d.ints[key] = value; s_Dirty = true; }
		public static void SetFloat(string key, float value) { Store d = Data; Drop(d, key); d.floats[key] = value; s_Dirty = true; }
		public static void SetString(string key, string value) { Store d = Data; Drop(d, key); d.strings[key] = value ?? ""; s_Dirty = true; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

		public static bool HasKey(string key)
		{
			Store d = Data;
			return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key) { Drop(Data, key); s_Dirty = true; }

		public static void DeleteAll()
		{
			Store d = Data;
			d.ints.Clear();
			d.floats.Clear();
			d.strings.Clear();
			s_Dirty = true;
		}

		public static void Save() { Flush(); }
	}
}
