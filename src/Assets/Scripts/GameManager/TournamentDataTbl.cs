/*
 * Inspector-set array of tournament progress entries: course, condition type, target fish, lure
 * condition, and keeper sizes in centimetres and inches. Returned whole or as a copy of one entry
 * by index.
 */
using UnityEngine;

/// <summary>
/// トーナメント進行テーブル
/// </summary>
public class TournamentDataTbl : MonoBehaviour
{

	[System.Serializable]
	public struct TournamentData
	{
		public GameManager.CourseType			course;
		public GameManager.TournamentConditionType		condition;
		public FishManager.FishType		target;
		public GameManager.LureConditionType lureCondition;

		public float			KeeperSize_cm;
		public float			KeeperSize_in;

		/// <summary>
		/// Nothing here derives this from the other two sizes.
		/// </summary>
		public float			DrawKeeperSize_in;
	};

	[SerializeField]
	private TournamentData[]	m_TournamentData;

	public TournamentData[] getTournamentData() {

		return m_TournamentData;
	}
	public TournamentData getTournamentData(int index) {

		return m_TournamentData[index];
	}
}
