// Stand-in for Unity's Resources: objects a host registered under a path, then files under the
// game's Resources folder (copied beside the program): text as TextAsset, a ScriptableObject asset from
// its serialized fields written as JSON (<path>.json); missing art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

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
			if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract)
			{
				string file = FindFile(path);
				if (file == null) return null;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				{
					// Each call builds a new ScriptableObject from the file. Unity returns the
					// same loaded asset when it is asked for again.
					Object asset = (Object)FromJson(doc.RootElement, systemTypeInstance);
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			// Here a missing Texture, Texture2D, Material, Sprite or AudioClip gives a blank
			// object of that type, named after the path. Unity gives null for any missing asset.
			Object blank = Placeholder(systemTypeInstance);
			if (blank != null) blank.name = Path.GetFileName(path);
			return blank;
		}

		/// <summary>
		/// This stub matches only objects that a host has registered, by a plain string prefix on
		/// their paths, and reads no files. Unity loads the assets found in the folder at that
		/// path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, Object> pair in s_Registered)
				if (pair.Key.StartsWith(path) && pair.Value is T) found.Add((T)pair.Value);
			return found.ToArray();
		}

		/// <summary>
		/// This does nothing here, while Unity unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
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

		// Fills an object's serialized fields (public or [SerializeField]) by name, as Unity's serializer would.
		static object FromJson(JsonElement e, Type type)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(string)) return e.GetString();
			if (type == typeof(bool)) return e.GetBoolean();
			if (type.IsEnum) return Enum.ToObject(type, e.GetInt32());
			if (type.IsPrimitive) return Convert.ChangeType(e.GetDouble(), type);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
				foreach (JsonElement x in e.EnumerateArray()) list.Add(FromJson(x, item));
				if (!type.IsArray) return list;
				Array array = Array.CreateInstance(item, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			bool hasCtor = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			object obj = hasCtor ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					JsonElement v;
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && e.TryGetProperty(f.Name, out v))
						f.SetValue(obj, FromJson(v, f.FieldType));
				}
			return obj;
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
