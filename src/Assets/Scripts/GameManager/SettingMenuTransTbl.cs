/*
 * Inspector-set array of setup-menu layouts: camera position and angle for normal, boat and face
 * views, boat and player local transforms, and an extra boat position. Accessors return the array
 * or a copy of one entry.
 */
using UnityEngine;

/// <summary>
/// セットアップメニュー配置情報テーブル
/// </summary>
public class SettingMenuTransTbl : MonoBehaviour
{

	[System.Serializable]
	public struct SettingMenuTrans
	{
		public Vector3	CameraNormalPos;
		public Vector3	CameraBoatPos;
		public Vector3	CameraFacePos;

		public Vector3	CameraNormalAngle;
		public Vector3	CameraBoatAngle;
		public Vector3	CameraFaceAngle;

		public Vector3	BoatPos;
		public Vector3	BoatAngle;

		public Vector3	PlayerLocalPos;
		public Vector3	PlayerLocalAngle;

		/// <summary>
		/// Nothing in this class chooses between this and BoatPos.
		/// </summary>
		public Vector3	BoatPos_iPad;
	};

	[SerializeField]
	private SettingMenuTrans[]	m_SettingMenuTransTbl;
	public SettingMenuTrans[] getSettingMenuTransTbl() {

		return m_SettingMenuTransTbl;
	}
	public SettingMenuTrans getSettingMenuTransTbl(int index) {

		return m_SettingMenuTransTbl[index];
	}
}
