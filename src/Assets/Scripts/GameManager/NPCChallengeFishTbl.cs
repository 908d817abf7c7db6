/*
 * Holds an inspector-filled array of per-fish NPC challenge entries and returns it whole or by
 * index; an out-of-range index throws.
 */
using UnityEngine;

public class NPCChallengeFishTbl : MonoBehaviour
{
	[System.Serializable]
	public struct NpcFishInfo
	{
		public FishManager.FishType		fishName;
		public int fishOnEstablishment;
		public int[] fishSizeEstablishment;
	};

	[SerializeField]
	private NpcFishInfo[] m_NpcFishInfo;

	public NpcFishInfo[] getFishInfo() {

		return m_NpcFishInfo;
	}
	public NpcFishInfo getFishInfo(int index) {

		return m_NpcFishInfo[index];
	}
}
