/*
 * Holds per-lure-type tables of action distance ranges and appeal height ranges, set in the
 * inspector and fetched by lure type.
 */
using UnityEngine;

public class LureDistanceRangeTbl : MonoBehaviour {

// --------------------------------------------------------------------
// ルアー毎のアクション距離調整用テーブルです
// --------------------------------------------------------------------

	[System.Serializable]public struct LureDistanceRange{		// パラメーターテーブル構造体
		[SerializeField,Tooltip("ルアーアクションタイプ")]public BassLure.ActionType ActionType;
		[SerializeField,Tooltip("距離調整用テーブル 4つ")]public float[] DistanceRange;
		[SerializeField,Tooltip("アピール度高さ範囲 アクション数分")]public float AppealHeightRange;
	}
	[System.Serializable]public struct LureActionInitTbl{		// パラメーターテーブル構造体
		[SerializeField]public BassLure.LureType LureType;
		[SerializeField]public LureDistanceRange[] LureActionType;
	}

	[SerializeField]
	private LureActionInitTbl[]			 m_LureActionInitTbl;

	// getter
	public LureActionInitTbl getLureActionInitTbl( BassLure.LureType id ) {
		// Casts the lure type to int and uses it as the array index, so entries must be listed in
		// enum order; an enum value of 2 reads the third entry. The stored LureType field is not
		// checked.
		return m_LureActionInitTbl[(int)id];
	}
}
