// Stand-in for the NCMB Unity SDK's NCMBObject: saves, fetches and deletes over the stand-in's in-process datastore (no network).
using System;
using System.Collections.Generic;

namespace NCMB
{
	public delegate void NCMBCallback(NCMBException error);

	public class NCMBObject
	{
		readonly string m_ClassName;
		readonly Dictionary<string, object> m_Data = new Dictionary<string, object>();
		readonly HashSet<string> m_Dirty = new HashSet<string>();	// keys set since the last save or fetch

		public NCMBObject(string className)
		{
			m_ClassName = className;
		}

		public string ObjectId { get; set; }

		public DateTime? CreateDate { get; internal set; }

		public DateTime? UpdateDate { get; internal set; }

		// Values read back as they were set; after a fetch or a find, as the store keeps them (see NCMBStore).
		public virtual object this[string key]
		{
			get
			{
				object value;
				if (!m_Data.TryGetValue(key, out value)) throw new NCMBException(new ArgumentException("The given key was not present in the dictionary."));
				return value;
			}
			set
			{
				m_Data[key] = value;
				m_Dirty.Add(key);
			}
		}

		public bool ContainsKey(string key)
		{
			return m_Data.ContainsKey(key);
		}

		public void SaveAsync()
		{
			SaveAsync(null);
		}

		// Without ObjectId: a new object (new id, create and update dates). With it: the keys set since the last save
		// or fetch are written over the stored object, which must exist (E404001 otherwise).
		public void SaveAsync(NCMBCallback callback)
		{
			List<string> sent = new List<string>(m_Dirty);
			m_Dirty.Clear();
			NCMBException error = null;
			NCMBRow row = null;
			bool isNew = ObjectId == null;
			if (NCMBStandIn.offline) error = NCMBStore.NetworkError();
			else if (isNew) row = NCMBStore.Insert(m_ClassName, m_Data);
			else if ((row = NCMBStore.Find(m_ClassName, ObjectId)) == null) error = NCMBStore.NotFound();
			else NCMBStore.Update(row, Values(sent));
			string id = row != null ? row.objectId : null;
			DateTime created = row != null ? row.createDate : default(DateTime);
			DateTime updated = row != null ? row.updateDate : default(DateTime);
			NCMBStore.Answer(() =>
			{
				if (error != null)
				{
					foreach (string key in sent) m_Dirty.Add(key);
				}
				else
				{
					ObjectId = id;
					if (isNew) CreateDate = created;
					UpdateDate = updated;
				}
				if (callback != null) callback(error);
			});
		}

		// Reads the stored object with this ObjectId (E404001 when there is none).
		public void FetchAsync(NCMBCallback callback)
		{
			NCMBException error = null;
			NCMBObject stored = null;
			NCMBRow row = NCMBStandIn.offline ? null : NCMBStore.Find(m_ClassName, ObjectId);
			if (NCMBStandIn.offline) error = NCMBStore.NetworkError();
			else if (row == null) error = NCMBStore.NotFound();
			else stored = FromRow(m_ClassName, row);
			NCMBStore.Answer(() =>
			{
				if (error == null)
				{
					m_Data.Clear();
					foreach (KeyValuePair<string, object> kv in stored.m_Data) m_Data[kv.Key] = kv.Value;
					m_Dirty.Clear();
					CreateDate = stored.CreateDate;
					UpdateDate = stored.UpdateDate;
				}
				if (callback != null) callback(error);
			});
		}

		// Removes the stored object with this ObjectId (E404001 when there is none).
		public void DeleteAsync(NCMBCallback callback)
		{
			NCMBException error = null;
			if (NCMBStandIn.offline) error = NCMBStore.NetworkError();
			else if (!NCMBStore.Delete(m_ClassName, ObjectId)) error = NCMBStore.NotFound();
			NCMBStore.Answer(() =>
			{
				if (callback != null) callback(error);
			});
		}

		Dictionary<string, object> Values(List<string> keys)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (string key in keys)
				if (m_Data.ContainsKey(key)) values[key] = m_Data[key];
			return values;
		}

		// An object as the backend answers it: a copy of the stored values, nothing pending.
		internal static NCMBObject FromRow(string className, NCMBRow row)
		{
			NCMBObject obj = new NCMBObject(className);
			obj.ObjectId = row.objectId;
			obj.CreateDate = row.createDate;
			obj.UpdateDate = row.updateDate;
			foreach (KeyValuePair<string, object> kv in row.data) obj.m_Data[kv.Key] = NCMBStore.Copy(kv.Value);
			return obj;
		}
	}
}
