/*
 * Holds inspector-set placement entries, each with a camera pose, a title boat pose and a nested
 * array of NPC boat poses. The NPC accessors index the outer array by stage first, then that
 * stage's NpcData.
 */
using UnityEngine;

/// <summary>
/// ボートパラメータ配置情報テーブル
/// </summary>
public class SettingBoatParamPositionTbl : MonoBehaviour
{

	[System.Serializable]
	public struct SettingNpcBoatParamPosition
	{
		public Vector3	BoatPos;
		public Vector3	BoatAngle;
	};

	[System.Serializable]
	public struct SettingBoatParamPosition
	{
		public Vector3	CameraPos;
		public Vector3	CameraAngle;
		public Vector3	TitleBoatPos;
		public Vector3	TitleBoatAngle;

		public SettingNpcBoatParamPosition[]	NpcData;
	};

	[SerializeField]
	private SettingBoatParamPosition[]	m_SettingBoatParamPosition;
	public SettingBoatParamPosition[] getSettingBoatParamPositionTbl() {

		return m_SettingBoatParamPosition;
	}
	/// <summary>
	/// The returned struct is a copy, but its NpcData array is still the stored one.
	/// </summary>
	public SettingBoatParamPosition getSettingBoatParamPositionTbl(int index) {

		return m_SettingBoatParamPosition[index];
	}

	public SettingNpcBoatParamPosition[] getSettingNpcBoatParamPositioTbl(int stage) {

		return m_SettingBoatParamPosition[stage].NpcData;
	}
	/// <summary>
	/// Both indices must be in range: stage for the outer table, index within that stage's NpcData.
	/// </summary>
	public SettingNpcBoatParamPosition getSettingNpcBoatParamPositioTbl(int stage,int index) {

		return m_SettingBoatParamPosition[stage].NpcData[index];
	}

}
