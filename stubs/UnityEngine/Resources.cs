// Stand-in for Unity's Resources: objects a host registered under a path, then files under the
// game's Resources folder (copied beside the program), text as TextAsset; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_Text;
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = System.Text.Encoding.UTF8.GetBytes(m_Text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; m_Text = System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }

		public string text { get { return m_Text; } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return m_Text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

		/// <summary>Folder the files are read from: the game's Resources folder copied beside the program.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Host side: registers an object (a prefab GameObject becomes an asset) under a path.</summary>
		public static void Register(string path, Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) StandInEngine.MakeAsset(go);
			s_Registered[path] = obj;
		}

		internal static void Clear() { s_Registered.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found;
			if (s_Registered.TryGetValue(path, out found) && systemTypeInstance.IsInstanceOfType(found)) return found;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			Object blank = Placeholder(systemTypeInstance);
			if (blank != null) blank.name = Path.GetFileName(path);
			return blank;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, Object> pair in s_Registered)
				if (pair.Key.StartsWith(path) && pair.Value is T) found.Add((T)pair.Value);
			return found.ToArray();
		}

		public static void UnloadUnusedAssets() { }

		static string FindFile(string path)
		{
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
			return null;
		}

		// Art that is not here (textures, sprites, audio, materials): a blank placeholder of the asked type.
		static Object Placeholder(Type type)
		{
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1);
			if (type == typeof(Material)) return new Material(Shader.Find("Standard"));
			if (type == typeof(Sprite) || type == typeof(AudioClip)) return (Object)Activator.CreateInstance(type, true);
			return null;
		}
	}
}
