// Stands in for UnityEngine.Resources and TextAsset: text assets read from the host's folder
// (Hosting.Engine.ResourcesPath, `<path>.txt`, `.bytes` or the bare name; bytes kept exact), and a blank
// placeholder for any other asset type asked for (missing art is a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public byte[] bytes { get { return m_Bytes; } }

		// UTF-8, byte for byte (line ends untouched); a leading byte-order mark is dropped.
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		internal static void Unload() { s_Loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			Object o;
			if (s_Loaded.TryGetValue(key, out o) && o) return o;
			o = LoadNew(path, systemTypeInstance);
			if (o != null) s_Loaded[key] = o;
			return o;
		}

		static Object LoadNew(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				foreach (string ext in new string[] { ".txt", ".bytes", "" })
				{
					string file = Path.Combine(Engine.ResourcesPath, path + ext);
					if (File.Exists(file))
					{
						TextAsset t = new TextAsset();
						t.m_Bytes = File.ReadAllBytes(file);
						t.name = name;
						return t;
					}
				}
				return null;
			}
			if (type == typeof(GameObject))
				return new GameObject(name, true);
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true);
				return go.AddComponent(type);
			}
			Object blank = (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_IsDone = true, m_Progress = 1f }; }
	}
}
