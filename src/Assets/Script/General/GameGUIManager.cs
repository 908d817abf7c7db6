/*
 * Runs the main menu scene. Start reads GameManager's status to pick the panel, the music and any
 * upgrade or ad prompt, then restores the stage, the fish icons and the tournament icons. Update
 * watches NCMBEventManager's server-time state: it sends saved event data after a success and
 * retries after a failure. On the main menu, Update also opens one-shot windows: release memorial,
 * tournament and event rewards, coin present and the tutorial. Button handlers swap panels by
 * toggling GameObjects, require network readiness before leaving the menu, and share one counter
 * that makes interstitial ads appear on alternate returns.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Reached as Singleton&lt;GameGUIManager&gt;.Instance, including from inside this class. The
/// serialized fields hold scene panels, sprites and GUI components that the methods switch on and
/// off directly, so every one used by a path must be wired in the scene.
/// </summary>
public class GameGUIManager : Singleton<GameGUIManager>
{
    /// <summary>
    /// Set to true each time this class calls SendEventData.
    /// </summary>
    private bool mSendEventFlag;
    /// <summary>
    /// True while the fish-kind list was opened from the free fishing condition screen, so
    /// CloseSelectFishKindGUI returns there instead of to the leaderboard index.
    /// </summary>
    private bool mFreeFhisingToSelectFishRanking;
    /// <summary>
    /// Set when the mission ranking is opened from mission select, and exposed through
    /// MissionToSelectMissionRanking for whatever closes the ranking.
    /// </summary>
    private bool mMissionToSelectMissionRanking;

    [SerializeField]
    private GameObject mMainMenuGUI;
    [SerializeField]
    private GameObject mStageSelectGUI;
    [SerializeField]
    private GameObject m_MissionStageSelectGUI;
    [SerializeField]
    private MissionGUI m_MissionGUI;
    [SerializeField]
    private GameObject m_ConditionSelectGUI;
    [SerializeField]
    private FishIcon[] mFishIcon;
    [SerializeField]
    private GameObject[] m_RotationGUI;
    [SerializeField]
    private MissionRankingGUI m_MissionRankingGUI;
    [SerializeField]
    private GameObject m_LeaderBoardIndexGUI;
    [SerializeField]
    private GameObject m_LeaderBoardBackRectangle;
    [SerializeField]
    private LMBMonsterRankingGUI m_LMBMonsterRankingGUI;
    [SerializeField]
    private SMBMonsterRankingGUI m_SMBMonsterRankingGUI;
    [SerializeField]
    private ExpRankingGUI m_ExpRankingGUI;
    [SerializeField]
    private TrophyRankingGUI m_TrophyRankingGUI;
    [SerializeField]
    private GameObject m_SelectFishKindGUI;
    [SerializeField]
    private TournamentGUI m_TournamentGUI;
    [SerializeField]
    private TournamentPastIndexGUI mTournamentPastIndexGUI;
    [SerializeField]
    private tk2dSprite mMenuTournamentIconA;
    [SerializeField]
    private tk2dSprite mMenuTournamentIconB;
    [SerializeField]
    private GameObject m_PurchaseWarningGUI;
    [SerializeField]
    private GameObject m_CoinShortageGUI;
    [SerializeField]
    private TournamentInformationWindowGUI mTournamentInformationWindowGUI;
    [SerializeField]
    private tk2dSprite mCoinIcon;
    [SerializeField]
    private EventBingoCardGUI m_EventBingoCardGUI;
    /// <summary>
    /// Set in Start right before AddSyncConnectingCount_Load(0).
    /// </summary>
    private bool mIsLoadEventCourseDayFlag;
    [SerializeField]
    private tk2dSprite mEventIcon;
    [SerializeField]
    private EventInformationGUI m_EventInformationGUI;
    [SerializeField]
    private GameObject mCoinPresentGUI;
    [SerializeField]
    private GameObject mDataTakeoverBase;
    [SerializeField]
    private GameObject mDataTakeoverSaveEnd;
    [SerializeField]
    private GameObject mBoatObject;
    [SerializeField]
    private DirectionGUI mDirectionGUI;
    [SerializeField]
    private GameObject mOptionGUI;
    [SerializeField]
    private GameObject mMissionGUI;
    [SerializeField]
    private GameObject m3DRotationGUI;
    [SerializeField]
    private GameObject[] m_DescriptionInObject;
    [SerializeField]
    private ReleaseMemorialGUI mReleaseMemorialGUI;
    [SerializeField]
    private GameObject m_SettingGUI;
    [SerializeField]
    private RewardItemGUI m_RewardItemGUI;
    /// <summary>
    /// True while a retry of GetNiftyTime is pending after a failed server-time fetch. While it is
    /// set, Update adds frame time into mGetNiftyTimeWaitTime until mMaxGetNiftyTimeWaitTime is
    /// reached.
    /// </summary>
    private bool mGetNiftyTimeWaitTimeFlag;
    private float mGetNiftyTimeWaitTime;
    [SerializeField]
    private float mMaxGetNiftyTimeWaitTime;
    [SerializeField]
    private CoinBonusGUI m_CoinBonusGUI;
    [SerializeField]
    [Header("ステージ解放GUI_ミッション")]
    private GameObject m_Mission_PointReleaseGUI;
    [SerializeField]
    [Header("ステージ解放GUI_フリーフィッシィング")]
    private GameObject m_Freefishing_PointReleaseGUI;

    //インタースティシャル広告カウンター
    private int mInterstitialCounter;

    /// <summary>
    /// Debug overlay, drawn only when DebugParams.IsDebugMode is on. It shows the event rotation,
    /// the decoded stored event results, network and server-time states, and memory figures.
    /// Positions are authored for a 960x640 screen and scaled per axis. For example, on 1920x1280
    /// both scales are 2, so the label authored at y 160 is drawn at y 320.
    /// </summary>
    private void OnGUI()
    {
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            float scaleW = Screen.width / 960f;
            float scaleH = Screen.height / 640f;

            GUIStyleState style = new GUIStyleState();
            style.textColor = Color.green;
            GUIStyle btStyle = new GUIStyle();
            btStyle.normal = style;

            GUI.Label(new Rect(0 * scaleW, 160 * scaleH, 500 * scaleW, 100 * scaleH), "日付 : " + Singleton<NCMBEventManager>.Instance.EventCourseDay, btStyle);

            // Derives the current event index from the event day. dayCount = day /
            // EventsMaxNumDays counts rotations. rID = (day / EventHoldingPeriod) % EventGroupMax
            // picks a group. index = EventGroupMaxTbl[rID] + dayCount % EventGroupMaxNum[rID]
            // picks an event within that group's slice. The index is then used both as an
            // EventType and as the key for GameManager's event data and reward flag.
            int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;

            int dayCount = day / Bass3Define.EventsMaxNumDays;
            int rTime = day % Bass3Define.EventHoldingPeriod;
            int groupID = day / Bass3Define.EventHoldingPeriod;
            int rID = (groupID %= Bass3Define.EventGroupMax);

            int eventsMaxNum = Bass3Define.EventGroupMaxNum[rID];

            int offset = Bass3Define.EventGroupMaxTbl[rID];
            int index = offset + (dayCount % eventsMaxNum);
            int result0 = 0;
            int result1 = 0;
            double getEventIndexData = Singleton<GameManager>.Instance.getEventIndexData(index);
            // The stored double packs fields by decimal position. The quotient by 10^12 is shown
            // as SaveDataIndex, and the remainder is split below. For example, 3000012345678 gives
            // SaveDataIndex 3 and a remainder of 12345678.
            int saveDataIndex = (int)(Singleton<GameManager>.Instance.getEventIndexData(index) / 1000000000000);
            int num0 = day / Bass3Define.EventsMaxNumDays;

            double wDataTmp = getEventIndexData % 1000000000000;
            // The split point of the remainder depends on the event type. The two party types
            // split at 10^7, and the other listed types split at 10^6. Any unlisted type leaves
            // both results at 0. With a remainder of 12345678, MonsterFishParty shows 1 and
            // 2345678, while BassHunter shows 12 and 345678.
            switch ((GameManager.EventType)index)
            {
                case GameManager.EventType.MonsterFishParty:
                case GameManager.EventType.BigFishParty:
                    result0 = (int)(wDataTmp / 10000000);
                    result1 = (int)(wDataTmp % 10000000);
                    break;
                case GameManager.EventType.MissionClearChallenge:
                case GameManager.EventType.VSMissionChallenge:
                case GameManager.EventType.MissionEvaluationChallenge:
                case GameManager.EventType.CumulativeNumAnimals:
                case GameManager.EventType.BassHunter:
                case GameManager.EventType.LargeMouthBassHunter:
                case GameManager.EventType.PikeHunter:
                case GameManager.EventType.AcquisitionCoinRace:
                case GameManager.EventType.BluegillHunter:
                case GameManager.EventType.CrappieHunter:
                case GameManager.EventType.TilapiaHunter:
                case GameManager.EventType.HereticalDoctrineHunter:
                case GameManager.EventType.BingoSheet:
                case GameManager.EventType.BigFishContest:
                case GameManager.EventType.HeavyFishContest:
                    result0 = (int)(wDataTmp / 1000000);
                    result1 = (int)(wDataTmp % 1000000);
                    break;
            }

            // Moves this column of labels up by 100 authored pixels, so the row authored at 280
            // draws at 180 before scaling.
            float posZ = 100.0f;
            GUI.Label(new Rect(0 * scaleW, (280 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "イベント周回数 : " + dayCount, btStyle);
            GUI.Label(new Rect(0 * scaleW, (300 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "イベント番号 : " + (GameManager.EventType)index, btStyle);
            GUI.Label(new Rect(0 * scaleW, (320 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "釣果0 : " + result0, btStyle);
            GUI.Label(new Rect(0 * scaleW, (340 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "釣果1 : " + result1, btStyle);
            GUI.Label(new Rect(0 * scaleW, (360 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "通信フラグ : " + Singleton<NCMBEventManager>.Instance.IsPreparedNetwork(), btStyle);
            GUI.Label(new Rect(0 * scaleW, (380 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "イベント報酬受け取りフラグ : " + Singleton<GameManager>.Instance.getEventReward(index), btStyle);
            GUI.Label(new Rect(0 * scaleW, (400 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "SaveDataIndex : " + saveDataIndex, btStyle);

            // Repeats the same decoding for one EventHoldingPeriod earlier. The day is clamped at
            // 0 so early days never produce a negative day or group index.
            num0 = Singleton<NCMBEventManager>.Instance.EventCourseDay - Bass3Define.EventHoldingPeriod;
            if (num0 < 0)
            {
                num0 = 0;
            }
            int dayCount_old = num0 / Bass3Define.EventsMaxNumDays;
            int rTime_old = num0 % Bass3Define.EventHoldingPeriod;
            int groupID_old = num0 / Bass3Define.EventHoldingPeriod;
            int rID_old = (groupID_old %= Bass3Define.EventGroupMax);

            int eventsMaxNum_old = Bass3Define.EventGroupMaxNum[rID_old];

            int offset_old = Bass3Define.EventGroupMaxTbl[rID_old];
            int index_old = offset_old + (dayCount_old % eventsMaxNum_old);
            int result0_old = 0;
            int result1_old = 0;
            double getEventIndexData_old = Singleton<GameManager>.Instance.getEventIndexData(index_old);
            int saveDataIndex_old = (int)(Singleton<GameManager>.Instance.getEventIndexData(index_old) / 1000000000000);
            int num0_old = num0 / Bass3Define.EventsMaxNumDays;
            double wDataTmp_old = getEventIndexData_old % 1000000000000;
            switch ((GameManager.EventType)index_old)
            {
                case GameManager.EventType.MonsterFishParty:
                case GameManager.EventType.BigFishParty:
                    result0_old = (int)(wDataTmp_old / 10000000);
                    result1_old = (int)(wDataTmp_old % 10000000);
                    break;
                case GameManager.EventType.MissionClearChallenge:
                case GameManager.EventType.VSMissionChallenge:
                case GameManager.EventType.MissionEvaluationChallenge:
                case GameManager.EventType.CumulativeNumAnimals:
                case GameManager.EventType.BassHunter:
                case GameManager.EventType.LargeMouthBassHunter:
                case GameManager.EventType.PikeHunter:
                case GameManager.EventType.AcquisitionCoinRace:
                case GameManager.EventType.BluegillHunter:
                case GameManager.EventType.CrappieHunter:
                case GameManager.EventType.TilapiaHunter:
                case GameManager.EventType.HereticalDoctrineHunter:
                case GameManager.EventType.BingoSheet:
                case GameManager.EventType.BigFishContest:
                case GameManager.EventType.HeavyFishContest:
                    result0_old = (int)(wDataTmp_old / 1000000);
                    result1_old = (int)(wDataTmp_old % 1000000);
                    break;
            }
            GUI.Label(new Rect(0 * scaleW, (420 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去イベント番号 : " + (GameManager.EventType)index_old, btStyle);
            GUI.Label(new Rect(0 * scaleW, (440 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去釣果0 : " + result0_old, btStyle);
            GUI.Label(new Rect(0 * scaleW, (460 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去釣果1 : " + result1_old, btStyle);
            GUI.Label(new Rect(0 * scaleW, (480 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去通信フラグ : " + Singleton<NCMBEventManager>.Instance.IsPreparedNetwork(), btStyle);
            GUI.Label(new Rect(0 * scaleW, (520 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "SaveDataIndex : " + saveDataIndex_old, btStyle);
            GUI.Label(new Rect(0 * scaleW, (540 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去イベント周回数 : " + num0_old, btStyle);

            // Indexes EventDataId by the current event's enum value.
            GUI.Label(new Rect(0 * scaleW, (560 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "EventObjectID : " + Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent], btStyle);

            GUI.Label(new Rect(0 * scaleW, (580 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "PlayerName : " + Singleton<GameManager>.Instance.PlayerName, btStyle);

            GUI.Label(new Rect(0 * scaleW, (600 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "ProfileID : " + Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, btStyle);

            GUI.Label(new Rect(0 * scaleW, (620 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "イベント順位 : " + Singleton<GameManager>.Instance.EventMyRank, btStyle);

            GUI.Label(new Rect(0 * scaleW, (640 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去イベント順位 : " + Singleton<GameManager>.Instance.EventMyOldRank, btStyle);

            GUI.Label(new Rect(0 * scaleW, (660 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "過去イベント報酬受け取りフラグ : " + Singleton<GameManager>.Instance.getEventReward(index_old), btStyle);

            // Right-hand column: system language, result of the last event data send, server-time
            // state and memory figures.
            string test = Application.systemLanguage.ToString();
            GUI.Label(new Rect(200 * scaleW, (280 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), "言語 : " + test, btStyle);

            bool errorCheck = Singleton<NCMBEventManager>.Instance.IsSendErrorEventDataFlag;
            string strTmp = string.Empty;
            if (errorCheck)
            {
                strTmp = "イベントデータ送信失敗";
            }
            else
            {
                strTmp = "イベントデータ送信成功";
            }
            GUI.Label(new Rect(200 * scaleW, (300 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), strTmp, btStyle);

            // Replaces the send-result text with a label for the server-time state; a state not
            // matched here leaves the send-result text in strTmp, so it would be drawn twice.
            switch (Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState)
            {
                case NCMBEventManager.GET_NIFTY_STATE.NON:
                    strTmp = "時間取得終了";
                    break;
                case NCMBEventManager.GET_NIFTY_STATE.GET_NOW:
                    strTmp = "時間取得中";
                    break;
                case NCMBEventManager.GET_NIFTY_STATE.SUCCESS_TIME:
                    strTmp = "時間取得成功";
                    break;
                case NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME:
                    strTmp = "時間取得失敗";
                    break;
                case NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK:
                    strTmp = "ネットにつながっていない";
                    break;
            }
            GUI.Label(new Rect(200 * scaleW, (320 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), strTmp, btStyle);

            //GC
            int cgCount = System.GC.CollectionCount(0);
            // GC.GetTotalMemory and Profiler.usedHeapSize report bytes, and two divisions by 1024
            // turn each into whole megabytes. SystemInfo.systemMemorySize is already given in
            // megabytes.
            int totalMemory = (int)System.GC.GetTotalMemory(false) / 1024 / 1024;
            int systemMemorySize = SystemInfo.systemMemorySize;
            uint use = UnityEngine.Profiling.Profiler.usedHeapSize / 1024 / 1024;

            GUI.Label(new Rect(200 * scaleW, (340 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), totalMemory.ToString(), btStyle);

            GUI.Label(new Rect(200 * scaleW, (360 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), systemMemorySize.ToString(), btStyle);

            GUI.Label(new Rect(200 * scaleW, (380 - posZ) * scaleH, 500 * scaleW, 100 * scaleH), use.ToString(), btStyle);
        }
    }

    /// <summary>
    /// Runs before Start. A status of None or Shop is treated as arriving at the main menu, so
    /// Start's branches see MainMenu. When there is no connection error and the player data marks a
    /// pending profile update, the profile is sent now with SetProfileData(false).
    /// </summary>
    private void Awake()
    {
        // マルチタッチを不許可に設定
        Input.multiTouchEnabled = false;

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.None ||
            (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop))
        {
            Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
        }

        if (!Singleton<NCMBEventManager>.Instance.IsConnectError() &&
            Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect)
        {
            Singleton<NCMBEventManager>.Instance.SetProfileData(false);
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Chooses music by status. The tutorial starts menu music directly. Every other status
        // first stops the boat, reel and all remaining sound effects, then fades menu music in
        // over 0.1 seconds. If PlayFadeBGM reports failure, the current BGM is deleted and the
        // fade is tried once more. The Preview and default branches do the same thing.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            Singleton<SoundManager>.Instance.PlayBGM("bgmMenu", SoundManager.BGMType.Primary);
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
        {
            Singleton<SoundManager>.Instance.StopSE("seBoatstart");
            Singleton<SoundManager>.Instance.StopSE("seBoatmove");
            Singleton<SoundManager>.Instance.StopSE("seReel");
            Singleton<SoundManager>.Instance.StopAllSE();
            if (!Singleton<SoundManager>.Instance.PlayFadeBGM("bgmMenu", SoundManager.BGMType.Primary, 0.1f))
            {
                Singleton<SoundManager>.Instance.BGMDelete();
                Singleton<SoundManager>.Instance.PlayFadeBGM("bgmMenu", SoundManager.BGMType.Primary, 0.1f);
            }
        }
        else
        {
            Singleton<SoundManager>.Instance.StopSE("seBoatstart");
            Singleton<SoundManager>.Instance.StopSE("seBoatmove");
            Singleton<SoundManager>.Instance.StopSE("seReel");
            Singleton<SoundManager>.Instance.StopAllSE();
            if (!Singleton<SoundManager>.Instance.PlayFadeBGM("bgmMenu", SoundManager.BGMType.Primary, 0.1f))
            {
                Singleton<SoundManager>.Instance.BGMDelete();
                Singleton<SoundManager>.Instance.PlayFadeBGM("bgmMenu", SoundManager.BGMType.Primary, 0.1f);
            }
        }

        // フェードインを開始
        Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "FadeOutCallback");

        // Picks the panel to show. Mission and FreeFishing return straight to their selection
        // screens. Tournament reopens the tournament screen. Preview opens the stage select for
        // the mode chosen in preview. A pending data takeover shows its completion screen under
        // Option status. Otherwise the main menu and NPCs are shown, with an ad first when the
        // tutorial ad is still pending.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
        {
            mMainMenuGUI.SetActive(false);
            m_MissionGUI.gameObject.SetActive(true);

            m_MissionGUI.CurrentRotationGUI = m_RotationGUI[(int)Singleton<GameManager>.Instance.getCourseType()];
            m_RotationGUI[(int)Singleton<GameManager>.Instance.getCourseType()].SetActive(true);

            // IsOnesUpgradeFlag makes the upgrade prompt alternate for players without the
            // upgrade. When the flag is true, the window opens and the flag clears; otherwise the
            // flag is set. So successive returns go prompt, no prompt, prompt. Players who bought
            // the upgrade only ever have the flag set to true.
            if (!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && Singleton<GameManager>.Instance.IsOnesUpgradeFlag)
            {
                Singleton<GameManager>.Instance.IsOnesUpgradeFlag = false;
                Singleton<UpgradeGUI>.Instance.OpenUpgradeWindow();
            }
            else
            {
                Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
            }
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
        {
            mMainMenuGUI.SetActive(false);
            m_ConditionSelectGUI.SetActive(true);

            if (!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && Singleton<GameManager>.Instance.IsOnesUpgradeFlag)
            {
                Singleton<GameManager>.Instance.IsOnesUpgradeFlag = false;
                Singleton<UpgradeGUI>.Instance.OpenUpgradeWindow();
            }
            else
            {
                Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
            }
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            // TournamentIndex 0 reopens the top tournament screen. Any other index reopens the
            // lower-level screen. Both calls pass false.
            if (Singleton<GameManager>.Instance.TournamentIndex == 0)
            {
                m_TournamentGUI.openTournamentGUI(false);
            }
            else
            {
                m_TournamentGUI.openTournamentUnderGUI(false);
            }
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
            {
                // Preview rewrites the status to the mode it previewed, so later code treats this
                // as a normal Mission or FreeFishing return. If neither mode matches, no panel
                // opens and the status stays Preview.
                if(Singleton<GameManager>.Instance.PreviewIsSelectMode == PreviewMenuManager.SelectModePreview.Mission)
                {
                    m_MissionStageSelectGUI.SetActive(true);
                    Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Mission;
                }
                else if (Singleton<GameManager>.Instance.PreviewIsSelectMode == PreviewMenuManager.SelectModePreview.Freefishing)
                {
                    mStageSelectGUI.SetActive(true);
                    Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.FreeFishing;
                }
                
                // Preview prompts for the upgrade on every return without the upgrade, and leaves
                // IsOnesUpgradeFlag untouched.
                if (!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
                {
                    Singleton<UpgradeGUI>.Instance.OpenUpgradeWindow_NoFlag();
                }
            }
            else if (Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag)
            {
                mMainMenuGUI.SetActive(false);
                mDataTakeoverBase.SetActive(true);
                mDataTakeoverSaveEnd.SetActive(true);
                Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Option;
            }
            else if (Singleton<GameManager>.Instance.IsTutorialAd && !Singleton<GameManager>.Instance.IsAdNoDisplay)
            {
                mMainMenuGUI.SetActive(true);
                Singleton<NPCManager>.Instance.setNpcVisibleObject(true);

                // Shows the loaded interstitial, or displays the rectangle ad when none is loaded.
                // Either way the next interstitial is requested. IsTutorialAd is then cleared, so
                // this ad appears only on the first menu visit after it was set.
                if (AdMobInterstitialManager.Instance.IsLoaded)
                {
                    AdMobInterstitialManager.Instance.SetNextRequest();
                    AdMobInterstitialManager.Instance.show(false);
                }
                else if (!AdMobInterstitialManager.Instance.IsLoaded)
                {
                    AdMobInterstitialManager.Instance.SetNextRequest();
                    TormeToRectangle.Instance.Display();
                }
                Singleton<GameManager>.Instance.IsTutorialAd = false;
            }
            else
            {
                mMainMenuGUI.SetActive(true);
                Singleton<NPCManager>.Instance.setNpcVisibleObject(true);
            }

            // The steps from here run for every status. The boat is hidden, error messages are
            // enabled, the stage switches to the saved course, fish and tournament icons are
            // refreshed, and the fishing point count is reset.
            mBoatObject.SetActive(false);

            Singleton<GameManager>.Instance.DrawErrorMessageFlag = true;

            Singleton<StageParent>.Instance.StageChange(Singleton<GameManager>.Instance.PlayerData.CourseType);
            CheckFishingFishFlag();

            mIsLoadEventCourseDayFlag = true;
            Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load(0);

            ChangeTournamentIcon();

            Singleton<GameManager>.Instance.CountFishingPointNum = 0;

            // マルチタッチを不許可に設定
            Input.multiTouchEnabled = false;

            Singleton<NCMBEventManager>.Instance.OneMoreSendCheck();

            // When no server-time fetch is expected, pending event data is sent at once and the
            // state is reset to NON. Otherwise Update sends it after the fetch reports
            // SUCCESS_TIME.
            if (!Singleton<GameManager>.Instance.IsGetNiftyTimeFlag)
            {
                ReturnMainMenuSendEventData();
                Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
            }
            // Starts with no retry pending, so only a new failure seen in Update arms the retry
            // timer.
            mGetNiftyTimeWaitTime = 0.0f;
            mGetNiftyTimeWaitTimeFlag = false;
    }

    private void FadeOutCallback()
    {
        // Its name is passed with this GameObject to FadeIn in Start, and it runs
        // NCMBEventManager's error check.
        Singleton<NCMBEventManager>.Instance.ErrorCheck();
    }

    public void ReturnMainMenuSendEventData()
    {
        // Works only when GameManager marks event data as updated. The listed event types call
        // SendEventData. Data is saved and the update flag cleared for every type, including types
        // such as MissionClearChallenge that are not sent here. A second call then does nothing
        // until the flag is set again.
        if (Singleton<GameManager>.Instance.IsEventDataUpdate)
            {
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MonsterFishParty)
            {
                mSendEventFlag = true;
                Singleton<NCMBEventManager>.Instance.SendEventData();
            }
            switch (Singleton<GameManager>.Instance.CurrentEvent)
            {
                case GameManager.EventType.MonsterFishParty:
                case GameManager.EventType.BigFishParty:
                case GameManager.EventType.CumulativeNumAnimals:
                case GameManager.EventType.BassHunter:
                case GameManager.EventType.LargeMouthBassHunter:
                case GameManager.EventType.PikeHunter:
                case GameManager.EventType.AcquisitionCoinRace:
                case GameManager.EventType.BluegillHunter:
                case GameManager.EventType.CrappieHunter:
                case GameManager.EventType.TilapiaHunter:
                case GameManager.EventType.HereticalDoctrineHunter:
                case GameManager.EventType.BingoSheet:
                case GameManager.EventType.BigFishContest:
                case GameManager.EventType.HeavyFishContest:
                    {
                        mSendEventFlag = true;
                        Singleton<NCMBEventManager>.Instance.SendEventData();
                    }
                    break;
            }
            Singleton<GameManager>.Instance.Save();
            Singleton<GameManager>.Instance.IsEventDataUpdate = false;
        }
    }

    private void Update()
    {
        // Server-time results are handled only while no asynchronous request is running.
        // SUCCESS_TIME resets the state to NON before sending event data, so each success sends
        // once. FAILURE_TIME resets to NON and arms the retry timer. NOT_CONNECTED_NETWORK is left
        // in place with no retry.
        if (!Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
        {
            if (Singleton<GameManager>.Instance.IsGetNiftyTimeFlag)
            {
                if (Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.SUCCESS_TIME)
                {
                    //1度のみ呼び出し
                    mGetNiftyTimeWaitTimeFlag = false;
                    Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
                    ReturnMainMenuSendEventData();
                    mGetNiftyTimeWaitTime = 0.0f;
                }
                else if (Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME)
                {
                    mGetNiftyTimeWaitTimeFlag = true;
                    Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
                }
                else if (Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK)
                {
                    //ネットワークに繋がっていないので時間の取得はしない
                }
            }
        }

        // GetNiftyTime失敗のため、もう一度countTimeを呼び出す
        if (mGetNiftyTimeWaitTimeFlag)
        {
            // Example: with mMaxGetNiftyTimeWaitTime at 2 and 60 frames per second, about 120
            // frames pass before GetNiftyTime is called again. The state is set to NON first, so
            // the next result is read fresh by the block above.
            mGetNiftyTimeWaitTime += Time.deltaTime;
            if (mGetNiftyTimeWaitTime >= mMaxGetNiftyTimeWaitTime)
            {
                mGetNiftyTimeWaitTimeFlag = false;
                mGetNiftyTimeWaitTime = 0.0f;
                Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
                Singleton<NCMBEventManager>.Instance.GetNiftyTime();
            }
        }

        // Main-menu popups run only on the main menu, with no data takeover pending and a
        // synchronous connection count of 0.
        if (!Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag &&
            (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.MainMenu) &&
            (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0))//同期通信中は抽選しない
        {
            int i_ReleaseTime = Singleton<NCMBEventManager>.Instance.RemainReleaseTime;
            // The memorial window opens when RemainReleaseTime drops below the GUI's ReceiptPeriod
            // and the memorial is neither claimed nor already drawn, and no login bonus is
            // showing. Setting DrawReleaseMemorialFlag first stops it from reopening on later
            // frames and blocks the notices below on the same frame.
            if (i_ReleaseTime < mReleaseMemorialGUI.ReceiptPeriod &&
                !Singleton<GameManager>.Instance.PlayerData.ReleaseMemorialFlag &&
                !Singleton<GameManager>.Instance.DrawReleaseMemorialFlag &&
                !Singleton<GameManager>.Instance.DrawLogInBonusFlag)
            {
                //8/11既存キャラクター(5)キャラクター解放記念
                Singleton<GameManager>.Instance.DrawReleaseMemorialFlag = true;
                mReleaseMemorialGUI.openReleaseMemorialGUI();
            }
            // Tournament and event notices run only with no coin present pending and no login
            // bonus or memorial window showing. This runs every frame, but
            // DrawTournamentInformation does its daily work only once per day. If a coin present
            // is pending instead, its text opens once, guarded by CoinPresentFlag.
            if (!Singleton<GameManager>.Instance.AllCoinPresentFlag &&
                !Singleton<GameManager>.Instance.PersonCoinPresentFlag &&
                !Singleton<GameManager>.Instance.DrawLogInBonusFlag &&
                !Singleton<GameManager>.Instance.DrawReleaseMemorialFlag)
            {
                //イベント用
                DrawTournamentInformation();
            }
            else if (
                !Singleton<GameManager>.Instance.CoinPresentFlag &&
                !Singleton<GameManager>.Instance.DrawLogInBonusFlag &&
                !Singleton<GameManager>.Instance.DrawReleaseMemorialFlag
                )
            {
                //報酬表示テキスト
                mCoinPresentGUI.SetActive(true);
                Singleton<GameManager>.Instance.CoinPresentFlag = true;
            }
        }
        // チュートリアルテキストの描画
        if (Singleton<GameManager>.Instance.StartTutorialFlag)
        {
            // A tutorial request is handled once, because StartTutorialFlag is cleared in both
            // branches. Without StartPlaceTutorialFlag, the main menu is swapped for the option
            // screen under Option status. With it, only a cancel event is logged to analytics.
            if (!Singleton<GameManager>.Instance.StartPlaceTutorialFlag)
            {
                mMainMenuGUI.SetActive(false);
                mOptionGUI.gameObject.SetActive(true);
                Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Option;
                Singleton<GameManager>.Instance.StartTutorialFlag = false;
            }
            else
            {
                Singleton<GameManager>.Instance.StartTutorialFlag = false;
                GoogleAnalyticsV3.instance.LogEvent("First", "TutorialCancel", "Label", 0);
            }
        }
    }

    #region トーナメント関連


    public void ChangeTournamentIcon()
    {
        // Picks tournament sprites from the event day. The slot is day % TournamentNum, reset to 0
        // for a negative day (where C# % would give a negative slot) or for a slot of 10 or more.
        // Names are "tournaments_main_img" plus the two-digit slot, then "_jp" for Japanese and
        // "_en" for any other language. For example, day 23 with TournamentNum 7 gives slot 2 and
        // "tournaments_main_img02_jp".
        int wDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
        int wNum = wDay % Bass3Define.TournamentNum;

        if (wDay < 0 || wNum >= 10)
        {
            wNum = 0;
        }

        // 今日の日付のトーナメントスプライトを設定
        if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
        {
            mMenuTournamentIconA.SetSprite("tournaments_main_img" + wNum.ToString("D2") + "_en");
        }
        else
        {
            mMenuTournamentIconA.SetSprite("tournaments_main_img" + wNum.ToString("D2") + "_jp");
        }

        //半透明の左右表示をセット
        wNum++;
        if (wNum >= Bass3Define.TournamentNum)
        {
            wNum = 0;
        }

        if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
        {
            mMenuTournamentIconB.SetSprite("tournaments_main_img" + wNum.ToString("D2") + "_en");
        }
        else
        {
            mMenuTournamentIconB.SetSprite("tournaments_main_img" + wNum.ToString("D2") + "_jp");
        }

        // The event icon uses the current event's enum value with the same two-digit and
        // language-suffix pattern, for example "event_img05_en".
        int currentEventDay = (int)Singleton<GameManager>.Instance.CurrentEvent;

        if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
        {
            mEventIcon.SetSprite("event_img" + currentEventDay.ToString("D2") + "_en");
        }
        else
        {
            mEventIcon.SetSprite("event_img" + currentEventDay.ToString("D2") + "_jp");
        }
    }

    //NiftyTimeで設定したイベントで新たにビンゴカードを作りなおす
    public void CreateRandomBingoCard()
    {
        // Passes straight through to the bingo card GUI. DrawTournamentInformation calls the same
        // GUI directly when a bingo event starts.
        m_EventBingoCardGUI.CreateRandomBingoCard();
    }

    //イベント用のお知らせの描画
    private void DrawTournamentInformation()
    {
        // First records which event is running. When connected and GameManager's stored event type
        // differs from the current event, the type and start day are stored, event data is reset,
        // a fresh bingo card is drawn for BingoSheet, and the result is saved. If the type already
        // matches but the stored start day is 0 while the event day is not, only the start day,
        // the reset and the bingo card are redone.
        int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;

        //最初に起動した時の為に毎日行う
        if (!Singleton<NCMBEventManager>.Instance.IsConnectError() && (int)Singleton<GameManager>.Instance.CurrentEvent != Singleton<GameManager>.Instance.getEventType())
        {
            Singleton<GameManager>.Instance.setEventType((int)Singleton<GameManager>.Instance.CurrentEvent);
            Singleton<GameManager>.Instance.setStartEventDay(day);
            Singleton<GameManager>.Instance.EventDataReset();
            if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BingoSheet)
            {
                m_EventBingoCardGUI.CreateRandomBingoCard();
            }
            Singleton<GameManager>.Instance.Save();
        }
        //通常はここから
        else if (Singleton<GameManager>.Instance.getStartEventDay() == 0 && day != 0)
        {
            Singleton<GameManager>.Instance.setStartEventDay(day);
            Singleton<GameManager>.Instance.EventDataReset();
            if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BingoSheet)
            {
                m_EventBingoCardGUI.CreateRandomBingoCard();
            }
            Singleton<GameManager>.Instance.Save();
        }

        //トーナメント日付
        if (Singleton<GameManager>.Instance.TournamentInformationDay == day)
        {

            bool wflag = false;
            //メダルアイコンの描画、報酬ウィンドウの表示
            for (int i = 0; i < Bass3Define.PastTournamentNum; i++)
            {
                // Looks back PastTournamentNum days, each clamped at day 0. A day maps to a slot
                // (day % TournamentNum) and a cycle (day / TournamentNum). A day matches when the
                // participation index stored for that slot equals the cycle and the slot's
                // participation flag is set. For example, with TournamentNum 7, day 15 first
                // checks day 14: slot 0, cycle 2. The icon is hidden at each step and the loop
                // stops at the first match, so it stays visible only if some day matched.
                int wday = day - (i + 1);
                if (wday < 0)
                {
                    wday = 0;
                }


                int wNum = wday % Bass3Define.TournamentNum;
                int wDay = wday / Bass3Define.TournamentNum;
                int indecNum = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(wNum);
                wflag = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag(wNum);

                mCoinIcon.gameObject.SetActive(false);

                if (wDay == indecNum && wflag)
                {
                    mCoinIcon.gameObject.SetActive(true);
                    break;
                }
            }

            //結果表示ウィンドウを開く
            if (!Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag && Singleton<GameManager>.Instance.DrawEventRewardFlag)
            {
                if (Singleton<GameManager>.Instance.OpenEventOneDayFlag)
                {
                    Singleton<GameManager>.Instance.OpenEventOneDayFlag = false;
                    Singleton<GameManager>.Instance.Save();
                    Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
                    m_EventInformationGUI.OpenWindow();
                }
            }
            return;
        }

        //以下は１日１回の処理
        Singleton<GameManager>.Instance.TournamentInformationDay = day;
        bool flag = false;
        for (int i = 0; i < Bass3Define.PastTournamentNum; i++)
        {
            int wday = day - (i + 1);
            if (wday < 0)
            {
                wday = 0;
            }


            int wNum = wday % Bass3Define.TournamentNum;
            int wDay = wday / Bass3Define.TournamentNum;
            int indecNum = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(wNum);
            flag = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag(wNum);
            mCoinIcon.gameObject.SetActive(false);


            //ウィンドウを表示
            if (wDay == indecNum && flag && Singleton<GameManager>.Instance.OpenTournamentOneDayFlag)
            {
                Singleton<GameManager>.Instance.OpenTournamentOneDayFlag = false;
                Singleton<GameManager>.Instance.Save();
                Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag = true;
                mTournamentInformationWindowGUI.OpenWindow();
                mCoinIcon.gameObject.SetActive(true);
                break;
            }
        }

        //イベント報酬チェック
        if (Singleton<GameManager>.Instance.CheckEventReward())
        {
            if (!Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag && Singleton<GameManager>.Instance.OpenEventOneDayFlag)
            {
                Singleton<GameManager>.Instance.OpenEventOneDayFlag = false;
                Singleton<GameManager>.Instance.Save();
                Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
                m_EventInformationGUI.OpenWindow();
            }
            else
            {
                Singleton<GameManager>.Instance.DrawEventRewardFlag = true;
            }
        }
    }

    #endregion

    #region フリーフィッシング

    /// <summary>
    /// フリーフィッシング
    /// </summary>
    private void TouchFreeFishing()
    {
        // Button filter blocks the menu while CheckConnectNifty runs; the coroutine below waits
        // for it and removes the filter.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
        mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive(true);
        StartCoroutine("CheckConnectNifty_Free");
    }

    private IEnumerator CheckConnectNifty_Free()
    {
        // Waits one frame at a time for the synchronous check to end. Players without the upgrade
        // need a prepared network: IsNetworkErrorNum 2 opens error window 16, 1 opens window 17,
        // and any other value opens nothing, leaving the player on the menu. Players with the
        // upgrade continue regardless.
        while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
        {
            yield return null;
        }
        mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive(false);
        if (!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
        {
            if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(16, null);
            }
            else if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(17, null);
            }
            yield break;
        }
        // Enters free fishing: the menu is hidden, the free fishing direction plays if it has not
        // been shown before, the status changes, and the fish icons are refreshed.
        mMainMenuGUI.SetActive(false);
        Singleton<GameGUIManager>.Instance.startDirection(DirectionGUI.DirectionType.FreeFish);
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.FreeFishing;

        // 釣った魚種フラグの状態によって、魚アイコンをセットする
        CheckFishingFishFlag();
    }

    /// <summary>
    /// フリーフィッシングの戻る処理
    /// </summary>
    private void TouchFreeFishingReturn()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        mMainMenuGUI.SetActive(true);
        mStageSelectGUI.SetActive(false);
        // Reading InterstitialSkip resets the counter when it is 1 or more, so ads alternate. The
        // first return shows an ad and counts 1. The next return reads 1, resets it to 0 and
        // skips. The third return shows an ad again. When no interstitial is loaded, the rectangle
        // ad is displayed instead, and both paths request the next interstitial.
        if (!InterstitialSkip)
        {
            //リワード広告未対応仕様に変更
            if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
            {
                AdMobInterstitialManager.Instance.SetNextRequest();
                AdMobInterstitialManager.Instance.show(false);
                mInterstitialCounter++;
            }
            else if (!Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded)
            {
                AdMobInterstitialManager.Instance.SetNextRequest();
                TormeToRectangle.Instance.Display();
                mInterstitialCounter++;
            }
        }
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
    }

    /// <summary>
    /// 釣った魚種フラグの状態によって、魚アイコンをセットする処理
    /// </summary>
    private void CheckFishingFishFlag()
    {
        // Only set flags update an icon; unset flags leave that icon as it is. Each fish has five
        // flags, j from 0 to 4, and each set flag passes its position and GetFishFlgData entry to
        // the icon.
        for (int i = 0; i < mFishIcon.Length; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (Singleton<GameManager>.Instance.getFishFlag((int)i, j))
                {
                    mFishIcon[i].ChangeFishIcon(j, Singleton<GameManager>.Instance.GetFishFlgData[i, j]);
                }
            }
        }
    }

    #endregion フリーフィッシング

    #region ミッション

    /// <summary>
    /// ミッション生成
    /// </summary>
    private void TouchMission()
    {
        // Same connection check and button filter as free fishing, followed by the mission
        // coroutine.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
        mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive(true);
        StartCoroutine("CheckConnectNifty_Mission");
    }

    private IEnumerator CheckConnectNifty_Mission()
    {
        // Same network rule and error windows as CheckConnectNifty_Free.
        while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
        {
            yield return null;
        }
        mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive(false);
        if (!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
        {
            if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(16, null);
            }
            else if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(17, null);
            }
            yield break;
        }
        // checkReleaseCourse runs before the mission direction plays and the status becomes
        // Mission.
        mMainMenuGUI.SetActive(false);
        Singleton<GameManager>.Instance.checkReleaseCourse();
        Singleton<GameGUIManager>.Instance.startDirection(DirectionGUI.DirectionType.Mission);
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Mission;
    }

    /// <summary>
    /// ミッションの戻る処理
    /// </summary>
    private void TouchMissionReturn()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        mMainMenuGUI.SetActive(true);
        m_MissionStageSelectGUI.SetActive(false);
        // Same alternating interstitial logic as TouchFreeFishingReturn, sharing the same counter.
        if (!InterstitialSkip)
        {
            //リワード広告未対応仕様に変更
            if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
            {
                AdMobInterstitialManager.Instance.SetNextRequest();
                AdMobInterstitialManager.Instance.show(false);
                mInterstitialCounter++;
            }
            else if (!Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded)
            {
                AdMobInterstitialManager.Instance.SetNextRequest();
                TormeToRectangle.Instance.Display();
                mInterstitialCounter++;
            }
        }
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
    }

    #endregion ミッション

    #region ハイスコア

    /// <summary>
    /// ミッションハイスコア
    /// </summary>
    public void OpenMissionRanking()
    {
        // Each ranking opener plays the button sound and clears OpenRectangleFlag before opening
        // its ranking.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;
        m_MissionRankingGUI.OpenMissionRanking(MissionRankingGUI.OpenType.PauseState);
    }

    /// <summary>
    /// ミッションハイスコア
    /// </summary>
    public void OpenMissionRankingToMissionSelect()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Records that the ranking came from mission select and hides the mission GUI and 3D
        // rotation view, which the closer must restore.
        mMissionToSelectMissionRanking = true;
        mMissionGUI.gameObject.SetActive(false);
        m3DRotationGUI.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;
        m_MissionRankingGUI.OpenMissionRanking(MissionRankingGUI.OpenType.PauseState);
    }

    /// <summary>
    /// LMBモンスターハイスコアRanking
    /// </summary>
    public void OpenLMBMonsterRanking()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;
        m_LMBMonsterRankingGUI.OpenLMBMonsterRanking(LMBMonsterRankingGUI.OpenType.PauseState);
    }

    /// <summary>
    /// SMBモンスターハイスコアRanking
    /// </summary>
    public void OpenSMBMonsterRanking()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;
        m_SMBMonsterRankingGUI.OpenSMBMonsterRanking(SMBMonsterRankingGUI.OpenType.PauseState);
    }

    public void OpenTrophyRanking()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;
        m_TrophyRankingGUI.OpenTrophyRanking(TrophyRankingGUI.OpenType.PauseState);
    }

    public void OpenExpRanking()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;
        m_ExpRankingGUI.OpenExpRanking();
    }

    public void OpenSelectFishKindGUI()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Opened from the leaderboard index. mFreeFhisingToSelectFishRanking stays false, so
        // closing returns to the index.
        m_LeaderBoardIndexGUI.SetActive(false);
        m_SelectFishKindGUI.SetActive(true);
    }

    public void CloseSelectFishKindGUI()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        // The return target depends on how the fish-kind list was opened. The flag is cleared in
        // both cases, so the next open starts from the leaderboard path unless it is set again.
        if (mFreeFhisingToSelectFishRanking)
        {
            m_ConditionSelectGUI.SetActive(true);
        }
        else
        {
            m_LeaderBoardIndexGUI.SetActive(true);
            m_LeaderBoardBackRectangle.SetActive(false);
        }
        m_SelectFishKindGUI.SetActive(false);
        mFreeFhisingToSelectFishRanking = false;
    }

    #region リーダーボード

    private void TouchLeaderBoardIcon()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        // Without a prepared network, only ErrorCheck runs and the menu stays. Otherwise the
        // ranking index opens, server time is fetched, and SetProfileData(false) is called when
        // ProfileId is still null.
        if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
        {
            Singleton<NCMBEventManager>.Instance.ErrorCheck();
            return;
        }

        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Ranking;

        mMainMenuGUI.SetActive(false);
        m_LeaderBoardIndexGUI.SetActive(true);
        m_LeaderBoardBackRectangle.SetActive(false);
        Singleton<NCMBEventManager>.Instance.GetNiftyTime();

        if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null)
        {
            Singleton<NCMBEventManager>.Instance.SetProfileData(false);
        }
    }

    private void TouchLeaderBoardIndexReturn()
    {
        // インタースティシャル広告
        if (!Singleton<GameManager>.Instance.IsAdNoDisplay && !InterstitialSkip)
        {
            Singleton<GameManager>.Instance.OpenRectangle();
            if (!TormeToRectangle.Instance.IsDisplay)
            {
                m_LeaderBoardBackRectangle.gameObject.SetActive(true);
            }

            Singleton<SoundManager>.Instance.PlaySE("seCancel");
            TormeToRectangle.Instance.SetSendObject(this.gameObject, "closeLeaderBoardRectangle");
            Singleton<GameGUIManager>.Instance.InterstitialCounter++;
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
            Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
            mMainMenuGUI.SetActive(true);
            m_LeaderBoardIndexGUI.SetActive(false);
        }
    }

    private void closeLeaderBoardRectangle()
    {
        // Restores the main menu the same way as the no-ad branch of TouchLeaderBoardIndexReturn,
        // then closes the rectangle.
        m_LeaderBoardBackRectangle.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
        mMainMenuGUI.SetActive(true);
        m_LeaderBoardIndexGUI.SetActive(false);
        Singleton<GameManager>.Instance.CloseRectangle();
    }

    #endregion リーダーボード

    #endregion

    #region トーナメント

    /// <summary>
    /// 過去のトーナメント一覧を開く
    /// </summary>
    private void TouchPastTournament()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        // Same network rule as the leaderboard: without it, only ErrorCheck runs.
        if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
        {
            Singleton<NCMBEventManager>.Instance.ErrorCheck();
            return;
        }

        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tournament;
        mMainMenuGUI.SetActive(false);
        mTournamentPastIndexGUI.OpenTournamentPastIndex();
    }

    /// <summary>
    /// 過去のトーナメント一覧を閉じる
    /// </summary>
    private void TouchPastTournamentReturn()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
        mMainMenuGUI.SetActive(true);
        mTournamentPastIndexGUI.CloseTournamentPastIndex();

        // Same alternating interstitial logic, run after the menu is already restored.
        if (!InterstitialSkip)
        {
            //リワード広告未対応仕様に変更
            if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
            {
                AdMobInterstitialManager.Instance.SetNextRequest();
                AdMobInterstitialManager.Instance.show(false);
                mInterstitialCounter++;
            }
            else if (!Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded)
            {
                AdMobInterstitialManager.Instance.SetNextRequest();
                TormeToRectangle.Instance.Display();
                mInterstitialCounter++;
            }
        }
    }

    #endregion トーナメント

    #region 遊び方

    /// <summary>
    /// フリーフィッシングから魚種選択画面へ移動します
    /// </summary>
    public void OpenSelectFishKindGUIToFreeFhising()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Routes CloseSelectFishKindGUI back to the condition select screen.
        mFreeFhisingToSelectFishRanking = true;
        m_ConditionSelectGUI.SetActive(false);
        m_SelectFishKindGUI.SetActive(true);
    }

    #endregion 遊び方

    #region DirectionGUI関連

    /// <summary>
    /// ポップアップ起動
    /// </summary>
    public void startDirection(DirectionGUI.DirectionType type)
    {
        // A direction type plays only if GameManager has not recorded it as shown, and it is
        // recorded at once, so repeated calls with that type do nothing. None never plays.
        if (!Singleton<GameManager>.Instance.getAllDirectionGUIDisp(type) && type != DirectionGUI.DirectionType.None)
        {
            mDirectionGUI.startDirection(type);
            Singleton<GameManager>.Instance.setDirectionGUIDisp(type, true);
        }
    }

    /// <summary>
    /// テキストの表示終了をさせます
    /// </summary>
    private void endDirection()
    {
        mDirectionGUI.endDirection();
    }

    /// <summary>
    /// テキストが動いているかどうかをチェックします、ステージ遷移の場合下記関数を使用してください
    /// </summary>
    public bool isDirectionAnime()
    {
        return mDirectionGUI.isDirectionAnime();
    }

    #endregion DirectionGUI関連

    /// <summary>
    /// 不足ポップアップの処理
    /// </summary>
    private void CloseCoinShortageGUI()
    {
        // Reopens the point release panel for whichever stage select is active, checking free
        // fishing first. If neither is active, only the shortage popup closes.
        if (mStageSelectGUI.activeInHierarchy)
        {
            m_Freefishing_PointReleaseGUI.SetActive(true);
        }
        else if (m_MissionStageSelectGUI.activeInHierarchy)
        {
            m_Mission_PointReleaseGUI.SetActive(true);
        }

        m_CoinShortageGUI.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    /// <summary>
    /// 購入前警告の処理
    /// </summary>
    private void ClosePurchaseWarningGUI()
    {
        m_PurchaseWarningGUI.SetActive(false);
    }

    public GameObject getBoatObject()
    {
        return mBoatObject;
    }

    public bool GetDirectionActive()
    {
        // True only when the direction GUI and all of its parents are active.
        return mDirectionGUI.gameObject.activeInHierarchy;
    }

    #region プロパティ

    /// <summary>
    /// Gets or sets a value indicating whether [mission to select mission ranking].
    /// </summary>
    /// <value><c>true</c> if [mission to select mission ranking]; otherwise, <c>false</c>.</value>
    public bool MissionToSelectMissionRanking
    {
        get
        {
            return mMissionToSelectMissionRanking;
        }
        set
        {
            mMissionToSelectMissionRanking = value;
        }
    }

    /// <summary>
    /// Gets the description in object.
    /// </summary>
    /// <value>The description in object.</value>
    public GameObject[] DescriptionInObject
    {
        get
        {
            return m_DescriptionInObject;
        }
    }

    /// <summary>
    /// Gets the Setting GUI.
    /// </summary>
    /// <value>The Setting GUI.</value>
    public GameObject SettingGUI
    {
        get
        {
            return m_SettingGUI;
        }
    }

    /// <summary>
    /// Gets the reward item GUI.
    /// </summary>
    /// <value>The reward item GUI.</value>
    public RewardItemGUI RewardItemGUI
    {
        get
        {
            return m_RewardItemGUI;
        }
    }

    // インタースティシャルカウンターアクセス用
    public int InterstitialCounter
    {
        // Also incremented from outside through this setter, as TouchLeaderBoardIndexReturn does
        // via the singleton.
        get
        {
            return mInterstitialCounter;
        }
        set
        {
            mInterstitialCounter = value;
        }
    }

    // インタースティシャルカウンターが一定値を超えていたらtrueを返す
    public bool InterstitialSkip
    {
        get
        {
            // Reading this is not side-effect free: at 1 or more it resets the counter to 0 and
            // returns true. Each read therefore consumes one skip, and only one skip follows each
            // shown ad.
            if (mInterstitialCounter >= 1)
            {
                mInterstitialCounter = 0;
                return true;
            }
            return false;
        }
    }


    #endregion プロパティ

    public GameObject MissionStageSelectGUI {
        get { return m_MissionStageSelectGUI; }
    }

    public CoinBonusGUI CoinBonusGUI {
        get { return m_CoinBonusGUI; }
    }
}
