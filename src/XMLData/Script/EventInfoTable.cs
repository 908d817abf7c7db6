/*
 * Stores inspector-set event entries, each holding reward and goal arrays plus display strings,
 * and returns them whole or one entry by index.
 */
using UnityEngine;

public class EventInfoTable : MonoBehaviour
{

	[System.Serializable]
	public struct EventInfo
	{ 		// イベント情報構造体
		public int[] rankReward; // 順位報酬

		public int[] personalGoalNum; // 個人目標数
		public int[] personalReward; // 個人目標報酬
		public string[] unitText; // 釣果単位用文字列
		public string goalMessageType; // 目標数値表示文字列
	}

	[SerializeField]
	private EventInfo[] m_EventInfo;

	// getter
	public EventInfo[] getEventInfo() {
		return m_EventInfo;
	}

	public EventInfo getEventInfo(int index) {
		// The entry comes back as a copy, but its arrays are shared with the stored table.
		return m_EventInfo[index];
	}
}
