using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 釣りポイントの魚サイズ確率データ (Resources/Data/InitFishPointFishSize)
/// </summary>
public class InitFishingPointFishSizeExcelData : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public float[]	mSpotFishSizeProbabilityShallow;	// そのスポットで出現する魚のサイズ確率 浅場 (48)
		public float[]	mSpotFishSizeProbabilityDeep;		// そのスポットで出現する魚のサイズ確率 深場 (48)
		public float[]	mSpotFishSizeProbabilityOther;		// そのスポットで出現する魚のサイズ確率 その他 (48)
	}
}
