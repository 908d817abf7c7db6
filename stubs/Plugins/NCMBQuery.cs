// Stand-in for the NCMB Unity SDK's NCMBQuery<T>: finds and counts objects in the stand-in's in-process datastore (no network).
using System;
using System.Collections.Generic;

namespace NCMB
{
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

	public delegate void NCMBCountCallback(int count, NCMBException error);

	public class NCMBQuery<T> where T : NCMBObject
	{
		// A key's operators ($ne, $gt, $gte, $lt, $lte); a key's plain value means "equal to".
		class Operators : Dictionary<string, object> { }

		readonly string m_ClassName;
		readonly Dictionary<string, object> m_Where = new Dictionary<string, object>();
		readonly List<string> m_Order = new List<string>();	// "key" ascending, "-key" descending
		int m_Limit = 100;
		int m_Skip;

		public NCMBQuery(string className)
		{
			m_ClassName = className;
		}

		public int Limit
		{
			get { return m_Limit; }
			set
			{
				if (value < 1 || value > 1000) throw new NCMBException(new ArgumentException("Limit must be between 1 and 1000."));
				m_Limit = value;
			}
		}

		public int Skip
		{
			get { return m_Skip; }
			set
			{
				if (value < 0) throw new NCMBException(new ArgumentException("Skip must not be negative."));
				m_Skip = value;
			}
		}

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			m_Where[key] = NCMBStore.Normalize(value);
			return this;
		}

		public NCMBQuery<T> WhereNotEqualTo(string key, object value) { return AddOperator(key, "$ne", value); }

		public NCMBQuery<T> WhereGreaterThan(string key, object value) { return AddOperator(key, "$gt", value); }

		public NCMBQuery<T> WhereGreaterThanOrEqualTo(string key, object value) { return AddOperator(key, "$gte", value); }

		public NCMBQuery<T> WhereLessThan(string key, object value) { return AddOperator(key, "$lt", value); }

		public NCMBQuery<T> OrderByAscending(string key)
		{
			m_Order.Clear();
			m_Order.Add(key);
			return this;
		}

		public NCMBQuery<T> OrderByDescending(string key)
		{
			m_Order.Clear();
			m_Order.Add("-" + key);
			return this;
		}

		// The matching objects, ordered, after Skip, at most Limit of them.
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			if (callback == null) throw new ArgumentException("It is necessary to always set a callback.");
			NCMBException error = null;
			List<T> found = new List<T>();
			// Unlike the SDK, which reports a network failure only after a request fails, this
			// stub makes the error from the NCMBStandIn.offline switch without any request.
			if (NCMBStandIn.offline) error = NCMBStore.NetworkError();
			else
			{
				List<NCMBRow> rows = Matching();
				for (int i = m_Skip; i < rows.Count && i < m_Skip + m_Limit; i++) found.Add((T)NCMBObject.FromRow(m_ClassName, rows[i]));
			}
			NCMBStore.Answer(() => callback(found, error));
		}

		// The number of matching objects (Limit and Skip do not apply).
		public void CountAsync(NCMBCountCallback callback)
		{
			if (callback == null) throw new ArgumentException("It is necessary to always set a callback.");
			NCMBException error = null;
			int count = 0;
			if (NCMBStandIn.offline) error = NCMBStore.NetworkError();
			else count = Matching().Count;
			NCMBStore.Answer(() => callback(count, error));
		}

		// As the SDK: a second operator of the same kind on a key replaces the first; an operator drops an "equal to".
		NCMBQuery<T> AddOperator(string key, string op, object value)
		{
			object existing;
			Operators ops = m_Where.TryGetValue(key, out existing) ? existing as Operators : null;
			if (ops == null)
			{
				ops = new Operators();
				m_Where[key] = ops;
			}
			ops[op] = NCMBStore.Normalize(value);
			return this;
		}

		List<NCMBRow> Matching()
		{
			List<NCMBRow> all = NCMBStore.Rows(m_ClassName);
			List<KeyValuePair<int, NCMBRow>> rows = new List<KeyValuePair<int, NCMBRow>>();
			for (int i = 0; i < all.Count; i++)
				if (Matches(all[i])) rows.Add(new KeyValuePair<int, NCMBRow>(i, all[i]));
			rows.Sort((a, b) =>
			{
				foreach (string order in m_Order)
				{
					bool descending = order.StartsWith("-");
					string key = descending ? order.Substring(1) : order;
					object va, vb;
					NCMBStore.TryGet(a.Value, key, out va);
					NCMBStore.TryGet(b.Value, key, out vb);
					int c = NCMBStore.SortCompare(va, vb);
					if (c != 0) return descending ? -c : c;
				}
				return a.Key.CompareTo(b.Key);
			});
			List<NCMBRow> result = new List<NCMBRow>();
			foreach (KeyValuePair<int, NCMBRow> kv in rows) result.Add(kv.Value);
			return result;
		}

		bool Matches(NCMBRow row)
		{
			foreach (KeyValuePair<string, object> where in m_Where)
			{
				object field;
				bool exists = NCMBStore.TryGet(row, where.Key, out field);
				Operators ops = where.Value as Operators;
				if (ops == null)
				{
					if (!IsEqual(exists, field, where.Value)) return false;
					continue;
				}
				foreach (KeyValuePair<string, object> op in ops)
				{
					if (op.Key == "$ne")
					{
						if (IsEqual(exists, field, op.Value)) return false;
						continue;
					}
					int c;
					if (!exists || !NCMBStore.TryCompare(field, op.Value, out c)) return false;
					if (op.Key == "$gt" && !(c > 0)) return false;
					if (op.Key == "$gte" && !(c >= 0)) return false;
					if (op.Key == "$lt" && !(c < 0)) return false;
				}
			}
			return true;
		}

		// A missing key equals null; an array field equals a single value it contains.
		static bool IsEqual(bool exists, object field, object value)
		{
			if (!exists) return value == null;
			if (field is System.Collections.ArrayList && !(value is System.Collections.ArrayList))
			{
				foreach (object item in (System.Collections.ArrayList)field)
					if (NCMBStore.ValuesEqual(item, value)) return true;
				return false;
			}
			return NCMBStore.ValuesEqual(field, value);
		}
	}
}
