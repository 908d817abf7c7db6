/*
 * Displays the end time of the current session on two number counters. Start reads the end hour
 * and minute from the game manager for free fishing, mission or tournament play, and falls back to
 * 0:00 for any other status. endTimeUpdate lets other code overwrite the display, as the time
 * manager does every frame with its extended end time.
 */
using UnityEngine;

public class TimeEndManager : MonoBehaviour {

    [SerializeField]
    private NumberCounter m_HourCounter;
    [SerializeField]
    private NumberCounter m_MinuteCounter;

	// Use this for initialization
	void Start ()
    {
        int hourCounter = 0;
        int minuteCounter = 0;
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
        {
            hourCounter = Singleton<GameManager>.Instance.GetFreeFishingInfo().endTimeHour;
            minuteCounter = Singleton<GameManager>.Instance.GetFreeFishingInfo().endTimeMinute;
        }
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
        {
            hourCounter = Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
            minuteCounter = Singleton<GameManager>.Instance.GetMissionInformation.endTimeMinute;
        }
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            hourCounter = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeHour;
            minuteCounter = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeMinute;
        }
        m_HourCounter.SetNum(hourCounter);
        m_MinuteCounter.SetNum(minuteCounter);
	}

    /// <summary>
    /// Shows the given values as they are; no carry of minutes into hours is done here.
    /// </summary>
    public void endTimeUpdate(int hour , int minutes)
    {
        m_HourCounter.SetNum(hour);
        m_MinuteCounter.SetNum(minutes);
    }

	// Update is called once per frame
	void Update () {
	}
}
