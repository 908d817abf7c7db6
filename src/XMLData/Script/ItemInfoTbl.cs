/*
 * Defines serializable table types that store string keys with ItemInfo values through
 * Serialize.TableBase and KeyAndValue. A component holds one such table, reads entries by
 * position, and logs the contents on Awake.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * デバッグ
 * プロパティ一覧を出す
 */
[System.Serializable]
public class ItemTableBase : Serialize.TableBase<string ,ItemInfo,ItemTableClass>{
}

[System.Serializable]
public class ItemTableClass : Serialize.KeyAndValue<string,ItemInfo>{
public ItemTableClass( string key , ItemInfo value ) : base( key , value ){}
}


public class ItemInfoTbl : MonoBehaviour {

	public ItemTableBase m_ItemInfoExtend;

	public ItemInfo  getItemInfo( int index ){
		// Lookup is by integer position passed to GetValue, not by the string key.
		return m_ItemInfoExtend.GetValue( index );
	}

	/// <summary>
	/// Logs every key/value pair first, then each entry's time by position, using GetTable().Count
	/// as the loop bound.
	/// </summary>
	void Awake(){
		foreach( KeyValuePair<string,ItemInfo> pair in m_ItemInfoExtend.GetTable() )
		{
			DebugManager.Instance.DebugLog("Key : " + pair.Key + "  Value : " + pair.Value) ;
		}

		for( int i = 0 ; i < m_ItemInfoExtend.GetTable().Count ; i++ ){
			ItemInfo itemInfo =		m_ItemInfoExtend.GetValue( i );
			DebugManager.Instance.DebugLog("itemData" + itemInfo.time);
		}
	}
}
