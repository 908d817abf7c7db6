/*
 * Drives the in-game clock display and ends the session when the clock reaches the end time. Start
 * caches the base end time for the current game status. Each Update reads the current hour and
 * minute from the stage flow, recomputes the extended end time, pushes it to the end-time display
 * and shows the counters. When the clock equals that end time while the timer runs, Update shows
 * the result screen, flags the reward state, stops the timer and NPCs, and closes open windows;
 * ReStartInit undoes the timer, NPC and icon changes.
 */
using UnityEngine;

public class TimeManage : MonoBehaviour {

    [SerializeField]
    private NumberCounter m_HourCounter;
    [SerializeField]
    private NumberCounter m_MinuteCounter;
    [SerializeField]
    private GameObject m_TimeUpScreen;
    [SerializeField]
    private GameObject m_FishingEndGUI;
    [SerializeField]
    private TimeEndManager m_TimeEndManager;
    [SerializeField]
    private GameObject m_ItemIcon;
    [SerializeField]
    private PurchaseWindowGUI mPurchaseWindowGUI;       //!< 購入ウィンドウGUI
    [SerializeField]
    private GameObject mUseItemWindow;                  //!< アイテム選択ウィンドウ
    [SerializeField]
    private GameObject mCoinShortageWindow;             //!< コイン不足ウィンドウ
    [SerializeField]
    private GameObject mAppealBoosterWindow;            //!< アピールブースターウィンドウ

    /// <summary>
    /// Base end time set in Start. TimeExtension never changes it, so the extension is recomputed
    /// from it every frame rather than piling up.
    /// </summary>
    private int endTimeHour;
    private int endTimeMinutes;
    private int m_EndTimeExtensionHour;
    private int m_EndTimeExtensionMinute;

    // Use this for initialization
    void Start () {

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
        {
            endTimeHour = Singleton<GameManager>.Instance.GetFreeFishingInfo().endTimeHour;
            endTimeMinutes = Singleton<GameManager>.Instance.GetFreeFishingInfo().endTimeMinute;
        }
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
        {
            endTimeHour = Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
            endTimeMinutes = Singleton<GameManager>.Instance.GetMissionInformation.endTimeMinute;
        }
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            endTimeHour = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeHour;
            endTimeMinutes = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeMinute;
        }
    }

    /// <summary>
    /// Chooses the extended end time. If the ItemManager check for 512 fails, there is no
    /// extension. If it passes, a reward value whose lowest bit is 1 also gives no extension and is
    /// overwritten with 17. Otherwise free fishing adds one hour, and other modes add 30 minutes
    /// with carry: 14:10 becomes 14:40, and 14:45 becomes 15:15.
    /// </summary>
    public void TimeExtension()
    {
        if (Singleton<ItemManager>.Instance.FlagCheck(512)) {
            int isrw = (AdmobRewardManager.Instance.GetisReward() & 1);
            if (isrw == 1)
            {
                this.m_EndTimeExtensionHour = endTimeHour;
                this.m_EndTimeExtensionMinute = endTimeMinutes;

                AdmobRewardManager.Instance.SetisReward(17);
            }else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {
                this.m_EndTimeExtensionHour = endTimeHour + 1;
                this.m_EndTimeExtensionMinute = endTimeMinutes;
            }
            else if (endTimeMinutes < 30) {
                this.m_EndTimeExtensionHour = endTimeHour;
                this.m_EndTimeExtensionMinute = endTimeMinutes + 30;
            } else {
                this.m_EndTimeExtensionHour = endTimeHour + 1;
                this.m_EndTimeExtensionMinute = endTimeMinutes + 30 - 60 ;
            }
        }else
        {
            this.m_EndTimeExtensionHour = endTimeHour;
            this.m_EndTimeExtensionMinute = endTimeMinutes;
        }

        m_TimeEndManager.endTimeUpdate(m_EndTimeExtensionHour, m_EndTimeExtensionMinute);
    }

	// Update is called once per frame
	void Update () {
        // The hour comes from the TimesOfDay table at the stage flow's current index. The minute
        // is the stage timer truncated to an int, so 12.9 shows as 12.
        int hourCounter = Bass3Define.TimesOfDay[Singleton<StageFlow>.Instance.getTimeIndex()];
        int minuteCounter = (int)(Singleton<StageFlow>.Instance.getTimesCountTimer());

        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            // Debug time-up moves the base end time to the current clock, so without an extension
            // the check below matches in this same frame. The flag is lowered so this happens once
            // per request.
            if (Singleton<DebugManager>.Instance.debugTimeUp)
            {
                this.endTimeHour = hourCounter;
                this.endTimeMinutes = minuteCounter;

                // フラグを下げる
                Singleton<DebugManager>.Instance.debugTimeUp = false;
            }
        }

        // Runs every frame before the check, so the comparison uses an end time derived from the
        // current base time and item state.
        TimeExtension();

        // 数値表記部分
        m_HourCounter.SetNum(hourCounter);
        m_MinuteCounter.SetNum(minuteCounter);

        // Both hour and minute must match exactly, and tutorial play never times out. IsTimeTimer
        // is set to false inside this block, which keeps it from running again until ReStartInit
        // turns the timer back on.
        if (hourCounter == m_EndTimeExtensionHour && minuteCounter == m_EndTimeExtensionMinute &&
            !(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial) && 
            Singleton<StageFlow>.Instance.IsTimeTimer)
        {
            // Mission and tournament play show the time-up screen; free fishing and any other
            // status show the fishing end GUI.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                m_TimeUpScreen.SetActive(true);
            }
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
            {
                m_FishingEndGUI.SetActive(true);
            }
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
            {
                m_TimeUpScreen.SetActive(true);
            }
            else
            {
                m_FishingEndGUI.SetActive(true);
            }

            hourCounter = endTimeHour;
            minuteCounter = endTimeMinutes;
            // Marks the reward state as time-up and copies GetRewardFlag into RewardIsReady, which
            // the time-up animation reads to decide whether to offer its movie button.
            Singleton<InGameGUIManager>.Instance.SetGetRewardState = InGameGUIManager.RewardState.TimeUp;
            Singleton<InGameGUIManager>.Instance.RewardIsReady = Singleton<InGameGUIManager>.Instance.GetRewardFlag;

            Singleton<GameManager>.Instance.NpcPauseFlag = false;
            Singleton<StageFlow>.Instance.IsTimeTimer = false;
            Singleton<InGameGUIManager>.Instance.m_CommonGUI.endTargetTimeUp();

            m_ItemIcon.SetActive(false);
            // リールを巻いた状態にする
            Singleton<PlayerManager>.Instance.Player.ReelIn = false;
            // ショップが表示か
            if (mPurchaseWindowGUI.gameObject.activeSelf) {
                mPurchaseWindowGUI.ClosePurchaseWindow();
            }

            // アイテム選択ポップアップ
            if (mUseItemWindow.activeSelf) {
                mUseItemWindow.SetActive(false);
            }
            // コイン確認ウィンドウ
            if (mCoinShortageWindow.activeSelf) {
                mCoinShortageWindow.SetActive(false);
            }
            // アピブースター
            if (mAppealBoosterWindow.activeSelf) {
                mAppealBoosterWindow.SetActive(false);
            }

            Singleton<GameManager>.Instance.IsTimeUpFlag = true;
        }
    }

    // コンティニュー時に戻す処理
    public void ReStartInit()
    {
        // Reverses the time-up block's NPC, timer and item icon changes. With IsTimeTimer true
        // again, the time-up check can fire once more.
        Singleton<GameManager>.Instance.NpcPauseFlag = true;
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        m_ItemIcon.SetActive(true);
    }
}
