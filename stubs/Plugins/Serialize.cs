// Stand-in for the "serializable dictionary" snippet widely copied in Unity projects (namespace Serialize: TableBase, KeyAndValue), with the game's GetValue.
using System.Collections.Generic;
using UnityEngine;

namespace Serialize
{
	[System.Serializable]
	public class TableBase<TKey, TValue, TPair> where TPair : KeyAndValue<TKey, TValue>
	{
		[SerializeField]
		private List<TPair> list = new List<TPair>();
		private Dictionary<TKey, TValue> table;

		public Dictionary<TKey, TValue> GetTable()
		{
			if (table == null)
			{
				table = new Dictionary<TKey, TValue>();
				foreach (TPair pair in list) table.Add(pair.Key, pair.Value);
			}
			return table;
		}

		// index 番目の値 (ItemInfoTbl reads the rows by index)
		public TValue GetValue(int index) { return list[index].Value; }
	}

	[System.Serializable]
	public class KeyAndValue<TKey, TValue>
	{
		public TKey Key;
		public TValue Value;

		public KeyAndValue(TKey key, TValue value)
		{
			Key = key;
			Value = value;
		}
	}
}
