/*
 * Keeps one inspector-set group of icon-switch timings and colour-animation settings for the fish
 * life gauge and returns it through a getter.
 */
using UnityEngine;


public class FishLifeGaugeTbl : MonoBehaviour {

	[System.Serializable]public struct FishLifeGaugeInitTbl{	// パラメーターテーブル構造体
		[SerializeField,Tooltip("アイコン切り替え時間")]public float IconChangeTime;
		[SerializeField,Tooltip("アイコン切り替え待ち時間")]public float IconChangeWaitTime;
		[SerializeField,Tooltip("カラーアニメーションするか true する false しない")]public bool IsColorAnimation;
		[SerializeField,Tooltip("カラーアニメーション時間")]public float ColorChangeSpeed;
	}
	[SerializeField]
	private FishLifeGaugeInitTbl	 m_FishLifeGaugeTbl;
	
	// getter
	public FishLifeGaugeInitTbl getFishLifeGaugeTbl() {
		// Every field is a float or bool, so callers get an independent copy and cannot alter the
		// stored settings through it.
		return m_FishLifeGaugeTbl;
	}

}
