using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 釣りポイントの魚配置データ (Resources/Data/InitFishingPointExcelData)
/// sheets[コース].list[季節]
/// </summary>
public class InitFishingPointExcelData : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param
	{
		public int[]	mSpotFishNumProbabilityShallow;				// そのスポットで出現する魚の数確率 浅場 (4)
		public int[]	mSpotFishNumProbabilityDeep;				// そのスポットで出現する魚の数確率 深場 (4)
		public int[]	mSpotFishNumProbabilityOther;				// そのスポットで出現する魚の数確率 その他 (4)
		public int		mSpotTargetFishKindNum;						// 対象魚数
		public int[]	mSpotFishKindNumProbability;				// 対象魚が二種類になる確率 (深さ別 3)
		public int[]	mSpotTargetFishKind;						// 対象魚種類番号
		public int[]	mSpotTargetProbability;						// 対象魚出現確率
		public int[]	mSpotNonTargetFishNumProbabilityShallow;	// 外道魚出現確率 浅場 (3)
		public int[]	mSpotNonTargetFishNumProbabilityDeep;		// 外道魚出現確率 深場 (3)
		public int[]	mSpotNonTargetFishNumProbabilityOther;		// 外道魚出現確率 その他 (3)
		public int[]	mSpotNonTargetFishNumProbability;			// ターゲットが1匹の時 (3)
		public int[]	mSpotNonTargetFishNumProbability2;			// ターゲットが2匹以上の時 (3)
		public int		mSpotNonTargetFishKindNum;					// 外道種類数
		public int[]	mSpotNonTargetFishKind;						// 外道種類番号
		public int[]	mSpotNonTargetProbability;					// 外道魚出現確率
	}
}
