/*
 * Inspector-set array of tournament conditions: start and end times as separate hour and minute
 * ints, plus season, weather, time zone and water temperature enums. Both getFishInfo overloads
 * return these condition entries, whole or by index.
 */
using UnityEngine;

/// <summary>
/// トーナメント条件テーブル
/// </summary>
public class TournamentConditionInfoTbl : MonoBehaviour
{

	[System.Serializable]
	public struct TournamentConditionInfo
	{
		public int	startTimeHour;
		public int	startTimeMinute;
		public int	endTimeHour;
		public int	endTimeMinute;

		public GameManager.Season		season;
		public GameManager.Weather		weather;
		public GameManager.TimeZone		time;
		public GameManager.WaterTemperatureType		waterTemperature;
	};

	[SerializeField]
	private TournamentConditionInfo[]	m_TournamentConditionInfo;

	public TournamentConditionInfo[] getFishInfo() {

		return m_TournamentConditionInfo;
	}
	public TournamentConditionInfo getFishInfo(int index) {

		return m_TournamentConditionInfo[index];
	}
}
