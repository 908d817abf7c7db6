/*
 * Keeps the in-game clock for a stage. Start picks the starting hour and minute from GameManager's
 * mission, tournament or free-fishing settings, or uses 0:00 when no GameManager exists, and
 * Update turns real seconds into game minutes each frame. The hour is kept as an index into
 * Bass3Define.TimesOfDay rather than as the hour itself, and the minute rolls over at 60 into the
 * next entry. Other code reads the clock through the getters and can pause it with IsTimeTimer.
 */
using UnityEngine;

/// <summary>
/// ステージの時間の流れ
/// ゲーム内の時刻（Bass3Define.TimesOfDay の番号と分）と開始からの経過時間を進める
/// </summary>
public class StageFlow : Singleton<StageFlow>
{
	private const float MinuteMax = 60.0f;

	/// <summary>
	/// Real seconds per game minute. Update divides the frame time by it, so 0.5 runs the clock
	/// twice as fast as 1.0.
	/// </summary>
	[SerializeField]
	private float	m_MinuteTime = 1.0f;		// ゲーム内1分の実時間（秒）

	private bool	mIsTimeTimer;				// 時間を進めるか
	private int		mTimeIndex;					// 今の時（Bass3Define.TimesOfDay の番号）
	private float	mTimesCountTimer;			// 今の分
	private float	mGameTime;					// 開始からの経過時間（分）

	void Awake()
	{
		mIsTimeTimer = true;
	}

	void Start()
	{
		int startHour = 0;
		int startMinute = 0;
		if (Singleton<GameManager>.IsCreateAlive)
		{
			GameManager gameManager = Singleton<GameManager>.Instance;
			if (gameManager.GameStatus == GameManager.GameStatusNum.Mission)
			{
				startHour = gameManager.GetMissionInformation.startTimeHour;
				startMinute = gameManager.GetMissionInformation.startTimeMinute;
			}
			else if (gameManager.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				startHour = gameManager.GetTournamentConditionInformation.startTimeHour;
				startMinute = gameManager.GetTournamentConditionInformation.startTimeMinute;
			}
			else
			{
				startHour = gameManager.GetFreeFishingInfo().startTimeHour;
				startMinute = gameManager.GetFreeFishingInfo().startTimeMinute;
			}
		}

		// An hour that is not listed in TimesOfDay leaves the index at 0, the first listed hour.
		mTimeIndex = 0;
		for (int i = 0; i < Bass3Define.TimesOfDay.Length; i++)
		{
			if (Bass3Define.TimesOfDay[i] == startHour)
			{
				mTimeIndex = i;
				break;
			}
		}
		mTimesCountTimer = startMinute;
		mGameTime = 0.0f;
	}

	void Update()
	{
		// デバッグの TimeStop 中は止める
		if (!mIsTimeTimer || (Singleton<DebugManager>.IsCreateAlive && Singleton<DebugManager>.Instance.debugMugenTimer))
		{
			return;
		}

		// Example: with 1.0 s per minute and a 0.5 s frame, both counters grow by 0.5 game
		// minutes.
		float minute = Time.deltaTime / m_MinuteTime;
		mGameTime += minute;
		mTimesCountTimer += minute;
		// Only one hour is carried per frame, even when the frame covers more than 60 minutes.
		if (mTimesCountTimer >= MinuteMax)
		{
			if (mTimeIndex < Bass3Define.TimesOfDay.Length - 1)
			{
				mTimesCountTimer -= MinuteMax;
				mTimeIndex++;
			}
			else
			{
				// At the last listed hour the minute is held at 59, so the day clock stops there
				// while mGameTime keeps counting.
				mTimesCountTimer = MinuteMax - 1.0f;
			}
		}
	}

	public bool IsTimeTimer
	{
		get { return mIsTimeTimer; }
		set { mIsTimeTimer = value; }
	}

	public float getGameTime()
	{
		return mGameTime;
	}

	public int getTimeIndex()
	{
		return mTimeIndex;
	}

	public float getTimesCountTimer()
	{
		return mTimesCountTimer;
	}
}
