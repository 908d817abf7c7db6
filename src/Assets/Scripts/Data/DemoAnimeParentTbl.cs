/*
 * Holds, for each course index, an array of parent positions and rotations set in the Inspector;
 * getDemoAnimeParentInfoTbl returns the entry for a course and throws if the index is outside the
 * array.
 */
using UnityEngine;

/// <summary>
/// デモアニメーション親位置テーブル
/// m_DemoAnimeParentInfo[コース].m_ParentData[NPC数]
/// </summary>
public class DemoAnimeParentTbl : MonoBehaviour
{

	[System.Serializable]
	public struct DemoAnimeParentData
	{
		public Vector3	ParentPosition;
		public Vector3	ParentRotation;
	};

	[System.Serializable]
	public struct DemoAnimeParentInfo
	{
		public DemoAnimeParentData[]	m_ParentData;
	};

	[SerializeField]
	private DemoAnimeParentInfo[]	m_DemoAnimeParentInfo;

	public DemoAnimeParentInfo getDemoAnimeParentInfoTbl(int index) {

		return m_DemoAnimeParentInfo[index];
	}
}
