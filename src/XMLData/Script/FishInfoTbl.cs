using UnityEngine;

public class FishInfoTbl : MonoBehaviour {

	[System.Serializable]public struct FishInfo{		// 魚の構造体
				
		public FishManager.FishType	fishName;			// 魚の種類
		
		public float[] averageWeight;	// 平均重量		Fish1番
		public float[] weightRange;		// 重量幅				Fish1番
		public float[] averageSize;		// 平均サイズ		Fish1番
		public float[] sizeRange;			// サイズ幅				Fish1番

		public float[] referenceScale;	// 基準スケール		Fish1番
		public float[] scaleRange;		// スケール範囲		Fish1番
		public float[] coinNum;			// 初回獲得コイン	Fish1番
	    public int[] fishExp;			// 獲得経験値 		Fish1番
    }
	[SerializeField]
	private FishInfo[] m_FishInfo;
	
	// getter
	public FishInfo[] getFishInfo() {
		return m_FishInfo;
	}
	public FishInfo getFishInfo(int index) {
		return m_FishInfo[index];
	}
}
