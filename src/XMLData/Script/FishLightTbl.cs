/*
 * Holds inspector-set light colour arrays for the fish jump state and for the fight and cast-point
 * selection state, returned as one struct.
 */
using UnityEngine;

public class FishLightTbl : MonoBehaviour {

	[System.Serializable]public struct FishLightParam{		// パラメーターテーブル構造体
		[SerializeField,Tooltip("ジャンプ中のライトカラー")]public Color[] FishJumpLightColor;
		[SerializeField,Tooltip("ファイトとキャストポイント選択時のライトカラー")]public Color[] FishFightLightColor;
	}
	[SerializeField]
	private FishLightParam	 m_FishLightParam;
// --------------------------------------------------------------------
	//getter
	public FishLightParam getFishLightParam() {
		// The struct is copied, but both colour arrays are shared with the stored table.
		return m_FishLightParam;
	}
}
