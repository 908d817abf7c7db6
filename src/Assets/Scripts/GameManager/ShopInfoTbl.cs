/*
 * Keeps one inspector-set ShopInfo made of price and scale arrays. getShopInfo returns a copy of
 * the struct whose arrays are still shared, so element edits reach the stored table.
 */
using UnityEngine;

/// <summary>
/// ボート価格テーブル
/// </summary>
public class ShopInfoTbl : MonoBehaviour
{
	[System.Serializable]
	public struct LureStrengtheningInfo
	{
		public int[]	appealPower;
		public int[]	appealRange;
	}

	[System.Serializable]
	public struct ShopInfo
	{
		public int[]	boatPrice;

		public float[]		speedParamScale;	
		public float[]		accelParamScale;	
		public float[]		steeringParamScale;	
		public int[]		strengtheningLureCoin;
		public LureStrengtheningInfo[]	strengtheningInfo;

		public int[]	facePrice;
		public int[]	clothesPrice;

	};

	[SerializeField]
	private ShopInfo m_ShopInfo;

	public ShopInfo getShopInfo(){
		return m_ShopInfo;
	}
}
