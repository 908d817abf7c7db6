// Stand-in for Unity's PlayerPrefs: values in memory, written to a file under Application.persistentDataPath on Save().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// Each line: type letter, tab, base64 key, tab, value (base64 for strings).
		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return s_Values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
					if (parts[0] == "i") s_Values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					else if (parts[0] == "f") s_Values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					else s_Values[key] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[2]));
				}
				return s_Values;
			}
		}

		// Forgets what is in memory; the next read comes from the file.
		internal static void Reload() { s_Values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Values set after the last call here are lost when the process ends. Unity also writes
		/// its preferences to disk when the application quits.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string key = Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Key));
				if (pair.Value is int) sb.Append("i\t").Append(key).Append('\t').Append(((int)pair.Value).ToString(CultureInfo.InvariantCulture));
				else if (pair.Value is float) sb.Append("f\t").Append(key).Append('\t').Append(((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
				else sb.Append("s\t").Append(key).Append('\t').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)pair.Value)));
				sb.Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
	}
}
