/*
 * Inspector-filled table of experience values, each wrapped in a struct; callers get the shared
 * array or a copy of one entry by index.
 */
using UnityEngine;

/// <summary>
/// プレイヤー経験値テーブルマネージャー
/// </summary>
public class PlayerExpTbl : MonoBehaviour
{

	[System.Serializable]
	public struct PlayerExp
	{
		public int	m_exp;
	};

	[SerializeField]
	private PlayerExp[]	m_PlayerExpInfo;

	public PlayerExp[] getPlayerExpInfo() {

		return m_PlayerExpInfo;
	}
	public PlayerExp getPlayerExpInfo(int index) {

		return m_PlayerExpInfo[index];
	}
}
