/*
 * Serializes one NPCInfo per entry, set in the Inspector, and hands one back by index through
 * getFishInfo; each entry holds an NPC's looks, boat, reel speeds, catch and move chances, and
 * catchable fish.
 */
using UnityEngine;

/// <summary>
/// NPC情報テーブル（コース毎）
/// </summary>
public class NPCInfoTbl : MonoBehaviour
{

	[System.Serializable]
	public class NPCInfo
	{
		public string		NpcNamePass;				// 名前のテキストファイル
		public int			npcFaceNumber;				// 顔アイコン番号
		public int			npcClothesNumber;			// 服アイコン番号
		public int			npcBoatNumber;				// ボート番号（BoatManager.BoatType）
		public string		faceUseModel;				// 顔モデル
		public string		faceTexturePath;			// 顔テクスチャ
		public string		bodyTexturePath;			// 服テクスチャ
		public float		retrieveSpeed;				// リトリーブ速度
		public float		fightSpeed;					// ファイト中の巻き速度
		public int			fishCatchEstablishment;		// 魚が掛かる確率(%)
		public int			moveEstablishment;			// 移動する確率(%)
		public NPCChallengeFishTbl.NpcFishInfo[] fishInfo;	// 釣れる魚
	}

	[SerializeField]
	private NPCInfo[]	m_NPCInfo;

	public NPCInfo getFishInfo(int index) {

		return m_NPCInfo[index];
	}
}
