// Stand-in for the NCMB cloud datastore itself: an in-process store per class name, plus the host's (tests') hooks to it. Not part of the NCMB SDK.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NCMB
{
	/// <summary>Host-side hooks to the stand-in datastore (tests, the start program).</summary>
	public static class NCMBStandIn
	{
		/// <summary>While true every NCMB call answers with a network error (ErrorCode "E100001") and changes nothing.</summary>
		public static bool offline;

		/// <summary>Empties every class of the store.</summary>
		public static void Clear() { NCMBStore.s_Classes.Clear(); }

		/// <summary>The objects kept in a class, oldest first, as a find would return them.</summary>
		public static List<NCMBObject> All(string className)
		{
			List<NCMBObject> list = new List<NCMBObject>();
			foreach (NCMBRow row in NCMBStore.Rows(className)) list.Add(NCMBObject.FromRow(className, row));
			return list;
		}
	}

	internal class NCMBRow
	{
		public string objectId;
		public DateTime createDate;
		public DateTime updateDate;
		public Dictionary<string, object> data = new Dictionary<string, object>();
	}

	// The store keeps values the way the backend answers them: integral numbers as long, other numbers as double,
	// arrays and lists (multi-dimensional ones flattened) as ArrayList, dictionaries as Dictionary<string, object>,
	// DateTime to the millisecond, strings and bools as they are, enums and other values as their text.
	internal static class NCMBStore
	{
		internal static readonly Dictionary<string, List<NCMBRow>> s_Classes = new Dictionary<string, List<NCMBRow>>();
		static readonly System.Random s_Random = new System.Random();
		const string IdChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		internal static List<NCMBRow> Rows(string className)
		{
			List<NCMBRow> rows;
			if (!s_Classes.TryGetValue(className ?? string.Empty, out rows))
			{
				rows = new List<NCMBRow>();
				s_Classes[className ?? string.Empty] = rows;
			}
			return rows;
		}

		internal static NCMBRow Find(string className, string objectId)
		{
			if (string.IsNullOrEmpty(objectId)) return null;
			foreach (NCMBRow row in Rows(className))
				if (row.objectId == objectId) return row;
			return null;
		}

		internal static NCMBRow Insert(string className, Dictionary<string, object> values)
		{
			NCMBRow row = new NCMBRow();
			do
			{
				char[] id = new char[10];
				for (int i = 0; i < id.Length; i++) id[i] = IdChars[s_Random.Next(IdChars.Length)];
				row.objectId = new string(id);
			}
			while (Find(className, row.objectId) != null);
			row.createDate = row.updateDate = Now();
			foreach (KeyValuePair<string, object> kv in values) row.data[kv.Key] = Normalize(kv.Value);
			Rows(className).Add(row);
			return row;
		}

		internal static void Update(NCMBRow row, Dictionary<string, object> values)
		{
			foreach (KeyValuePair<string, object> kv in values) row.data[kv.Key] = Normalize(kv.Value);
			row.updateDate = Now();
		}

		internal static bool Delete(string className, string objectId)
		{
			NCMBRow row = Find(className, objectId);
			if (row == null) return false;
			Rows(className).Remove(row);
			return true;
		}

		// Server time, UTC, to the millisecond.
		internal static DateTime Now()
		{
			DateTime now = DateTime.UtcNow;
			return new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
		}

		internal static NCMBException NetworkError() { return new NCMBException("E100001", "Network error: the backend could not be reached."); }

		internal static NCMBException NotFound() { return new NCMBException("E404001", "No data available."); }

		// Answers on the next engine frame; an exception in the game's callback is logged, as Unity does.
		internal static void Answer(Action answer)
		{
			StandInEngine.Post(() =>
			{
				try { answer(); }
				catch (Exception e) { Debug.LogException(e); }
			});
		}

		internal static object Normalize(object value)
		{
			if (value == null || value is string || value is bool) return value;
			if (value is char) return value.ToString();
			if (value is Enum) return value.ToString();
			if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long) return Convert.ToInt64(value);
			if (value is ulong) return (ulong)value <= long.MaxValue ? (object)(long)(ulong)value : (double)(ulong)value;
			if (value is float) return Number(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
			if (value is double || value is decimal) return Number(Convert.ToDouble(value));
			if (value is DateTime)
			{
				DateTime d = (DateTime)value;
				return new DateTime(d.Ticks - d.Ticks % TimeSpan.TicksPerMillisecond, d.Kind);
			}
			if (value is IDictionary)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (DictionaryEntry e in (IDictionary)value) dict[e.Key.ToString()] = Normalize(e.Value);
				return dict;
			}
			if (value is IEnumerable)
			{
				ArrayList list = new ArrayList();
				foreach (object o in (IEnumerable)value) list.Add(Normalize(o));
				return list;
			}
			return value.ToString();
		}

		// A number read back from the backend's JSON: whole values come back as long, others as double.
		static object Number(double d)
		{
			if (!double.IsNaN(d) && !double.IsInfinity(d) && Math.Floor(d) == d && d >= -9.2e18 && d <= 9.2e18) return (long)d;
			return d;
		}

		internal static object Copy(object value)
		{
			if (value is ArrayList)
			{
				ArrayList list = new ArrayList();
				foreach (object o in (ArrayList)value) list.Add(Copy(o));
				return list;
			}
			if (value is Dictionary<string, object>)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)value) dict[kv.Key] = Copy(kv.Value);
				return dict;
			}
			return value;
		}

		// A field of a stored object; objectId, createDate and updateDate are fields too.
		internal static bool TryGet(NCMBRow row, string key, out object value)
		{
			switch (key)
			{
				case "objectId": value = row.objectId; return true;
				case "createDate": value = row.createDate; return true;
				case "updateDate": value = row.updateDate; return true;
			}
			return row.data.TryGetValue(key, out value);
		}

		// Sort order across types: missing/null, numbers, strings, dictionaries, arrays, bools, dates.
		static int Rank(object v)
		{
			if (v == null) return 0;
			if (v is long || v is double) return 1;
			if (v is string) return 2;
			if (v is Dictionary<string, object>) return 3;
			if (v is ArrayList) return 4;
			if (v is bool) return 5;
			if (v is DateTime) return 6;
			return 7;
		}

		static int CompareSame(object a, object b)
		{
			if (a is long && b is long) return ((long)a).CompareTo((long)b);
			if (Rank(a) == 1) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			if (a is string) return string.CompareOrdinal((string)a, (string)b);
			if (a is bool) return ((bool)a).CompareTo((bool)b);
			if (a is DateTime) return ((DateTime)a).CompareTo((DateTime)b);
			return 0;
		}

		// For OrderBy: every pair of values has an order.
		internal static int SortCompare(object a, object b)
		{
			int ra = Rank(a), rb = Rank(b);
			return ra != rb ? ra.CompareTo(rb) : CompareSame(a, b);
		}

		// For $gt/$gte/$lt/$lte: only numbers with numbers, strings with strings, dates with dates, bools with bools.
		internal static bool TryCompare(object a, object b, out int result)
		{
			result = 0;
			int r = Rank(a);
			if (r != Rank(b) || !(r == 1 || r == 2 || r == 5 || r == 6)) return false;
			result = CompareSame(a, b);
			return true;
		}

		internal static bool ValuesEqual(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			if (Rank(a) != Rank(b)) return false;
			if (a is ArrayList)
			{
				ArrayList x = (ArrayList)a, y = (ArrayList)b;
				if (x.Count != y.Count) return false;
				for (int i = 0; i < x.Count; i++)
					if (!ValuesEqual(x[i], y[i])) return false;
				return true;
			}
			if (a is Dictionary<string, object>)
			{
				Dictionary<string, object> x = (Dictionary<string, object>)a, y = (Dictionary<string, object>)b;
				if (x.Count != y.Count) return false;
				foreach (KeyValuePair<string, object> kv in x)
				{
					object other;
					if (!y.TryGetValue(kv.Key, out other) || !ValuesEqual(kv.Value, other)) return false;
				}
				return true;
			}
			return CompareSame(a, b) == 0 && (Rank(a) != 7 || a.Equals(b));
		}
	}
}
