/*
 * Drives the panel for a past event: when the object is enabled it reads the stored event score,
 * scales it, and fills in the personal goal text, the remaining count, the all-clear banner, the
 * event icon, the description text and the score label. If the stored reward flag allows it, it
 * works out the ranking and personal rewards and opens the reward window. It then records a shown
 * flag and saves. Update waits for event syncing to finish before it shows the old-event panel and
 * writes the rank label. The public open methods set the loading flag and re-route the back button
 * before activating the object, so OnEnable and Update run with that state in place.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OldEventGUI : MonoBehaviour
{
    /// <summary>
    /// Column indices into the two-column description tables: column 0 goes before the goal number
    /// and column 1 after it. TextTopIndex is also passed as the numeric argument of the score
    /// label's setTextFileName calls.
    /// </summary>
    private const int TextTopIndex = 0;
    private const int TextUnderIndex = 1;
    private const int OneDay = 24;

    [SerializeField]
    private EventInfoTable m_EventInfoTbl;
    [SerializeField]
    private EventRewardConfirmation m_EventRewardConfirmation;
    [SerializeField]
    private GameObject m_OldGUI;
    [SerializeField]
    private GameObject m_MainMenuGUI;
    [SerializeField]
    private Text m_PersonalGoalText;
    [SerializeField]
    private GameObject m_MessageType;
    [SerializeField]
    private GameObject m_BingoGUI;
    /// <summary>
    /// Child of m_MessageType picked in OnEnableGUI by goal message type and language. OnDisable
    /// hides it again, so OnEnableGUI must have run before the object is disabled.
    /// </summary>
    private GameObject m_TargetMessageGameObject;
    /// <summary>
    /// Set by the open methods; Update polls the sync count only while it is true and clears it
    /// once, so the panel and rank text are set up once per open.
    /// </summary>
    private bool mIsLoading;

    [SerializeField]
    private tk2dSprite mEventIcon;

    [SerializeField]
    private AutoTextSetter mDescription;

    [SerializeField]
    private AutoTextSetter mFishCount;
    [SerializeField]
    private Text mFishNum;
    [SerializeField]
    private Text mRankNum;

    [SerializeField]
    private EventRewardWindowGUI mEventRewardWindowGUI;

    [SerializeField]
    private GameObject m_NowEventGUI;

    [SerializeField]
    private EventInfoTable m_EventInfoTable;

    [SerializeField]
    private EventRankingGUI mEventRankingGUI;

    [SerializeField]
    private tk2dButton mBackButton;

    [SerializeField]
    private Text mAllClearText;

    [SerializeField]
    private tk2dSprite m_BingoButton;

    /// <summary>
    /// Rows are indexed by the current event type cast to int, and the goal number is inserted
    /// between the two columns. In row 14 the first column is empty, so the number leads the text.
    /// </summary>
    private readonly string[,] PersonalRewardDescriptionJapan = new string[,]{
        {"ミッションを","クリアしよう！"                      //  0
    }, {"VSポイントを","集めよう！"                            //  1
    }, {"評価ポイントを","集めよう！"                          //  2
    }, {"モンスターサイズの魚を","匹釣ろう！"                  //  3
    }, {"ビッグサイズ以上の魚を","匹釣ろう！"                  //  4
    }, {"魚を","匹釣ろう！"                                    //  5
    }, {"バスを","匹釣ろう！"},                                //  6
        {"ラージマウスバスを", "匹釣ろう！"                     //  7
    }, {"パイクを", "匹釣ろう！"                               //  8
    }, {"コインを", "集めよう！"                               //  9
    }, {"ブルーギルを", "匹釣ろう！"                           // 10
    }, {"クラッピーを", "匹釣ろう！"                           // 11
    }, {"ティラピアを", "匹釣ろう！"                           // 12
    }, {"小魚を", "匹釣ろう！"                                 // 13
    }, {"", "ビンゴを完成させよう！"                             // 14
    }, {"30cm以上の魚を", "匹釣ろう！"}
        , {"1000g以上の魚を", "匹釣ろう！"}
    };


    /// <summary>
    /// Indexed by event type like the table above; replaces the goal text once the last personal
    /// goal is reached, so it carries no number.
    /// </summary>
    private readonly string[] PersonalAllClearJapan = new string[]{
        "ミッションをクリアしよう！"                           //  0
    , "VSポイントを集めよう！"                                 //  1
    , "評価ポイントを集めよう！"                               //  2
    , "モンスターサイズの魚を釣ろう！"                         //  3
    , "ビッグサイズ以上の魚を釣ろう！"                         //  4
    , "魚を釣ろう！"                                           //  5
    , "バスを釣ろう！"                                         //  6
    , "ラージマウスバスを釣ろう！"                              //  7
    , "パイクを釣ろう！"                                       //  8
    , "コインを集めよう！"                                     //  9
    , "ブルーギルを釣ろう！"                                    // 10
    , "クラッピーを釣ろう！"                                    // 11
    , "ティラピアを釣ろう！"                                    // 12
    , "小魚を釣ろう！"                                         // 13
    , "ビンゴを完成させよう！"                                  // 14
    , "30cm以上の魚を釣ろう！"
    , "1000g以上の魚を釣ろう！"
    };

    /// <summary>
    /// Replace column 1 of the English table for BigFishContest and HeavyFishContest, but only in
    /// the branch where CheckLanguage is false and the language is not Japanese.
    /// </summary>
    private readonly string PersonalRewardDescriptionEnglish_6_0 = " fishes over 30 cm!";
    private readonly string PersonalRewardDescriptionEnglish_6_1 = " fishes over 1000 g!";
    private readonly string[,] PersonalRewardDescriptionEnglish = new string[,]{
        {"Clear the ",         " missions!"          //  0
    }, {"Collect ",            " VS Points!"         //  1
    }, {"Collect ",            " Value Point"        //  2
    }, {"Catch ",              " monster size fish"  //  3
    }, {"Catch ",              " big size fish!"     //  4
    }, {"Catch ",              " fish!"              //  5
    }, {"Catch ",              " Bass!"},            //  6
        {"Catch ",             " Large Mouth Bass!"  //  7
    }, {"Catch ",              " Pike"               //  8
    }, {"Collect ",            " coins!"             //  9
    }, {"Catch ",              " Bluegill!"          // 10
    }, {"Catch ",              " Crappie!"           // 11
    }, {"Catch ",              " Tilapia!"           // 12
    }, {"Catch ",              " small fish!"        // 13
    }, {"Complete the ",       "bingo!"              // 14
    }, {"Catch ", " fishes over 10 in!"
    }, {"Catch ", " fishes over 2 lbs.!"
    }
    };

    /// <summary>
    /// All-clear counterparts of the overrides above, applied under the same conditions.
    /// </summary>
    private readonly string PersonalAllClearEnglish_6_0 = "Catch the fish over 30 cm!";
    private readonly string PersonalAllClearEnglish_6_1 = "Catch the fish over 1000 g!";
    private readonly string[] PersonalAllClearEnglish = new string[]{
        "Clear the mission!"          //  0
    , "Collect the VS Points!"        //  1
    , "Collect the Value Point!"      //  2
    , "Catch the monster size fish!"  //  3
    , "Catch the big size fish!"      //  4
    , "Catch the fish!"               //  5
    , "Catch the Bass!"               //  6
    , "Catch the Large Mouth Bass!"   //  7
    , "Catch the Pike!"               //  8
    , "Collect the coin!"             //  9
    , "Catch the Bluegill!"           // 10
    , "Catch the Crappie!"            // 11
    , "Catch the Tilapia!"            // 12
    , "Catch the small fish!"         // 13
    , "Complete bingo!"               // 14
    , "Catch the fish over 10 in!"
    , "Catch the fish over 2lbs.!"
    };
     
    /// <summary>
    /// 開始通知
    /// </summary>
    void Start()
    {

    }

    void OnEnable()
    {
        OnEnableGUI();
    }
    void OnDisable()
    {
        m_TargetMessageGameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds every display element from GameManager state each time the object is enabled, so
    /// opening the panel for a different old event refreshes it fully.
    /// </summary>
    void OnEnableGUI()
    {
        int Type = (int)Singleton<GameManager>.Instance.CurrentEventOld;

        // Index into personalGoalNum of the goal to show next; it stays 0 when no bracket in the
        // loop below matches.
        int dispType = 0;   //評価方法表示用
        int standardNo = 0;
        int nextStandardNo = 1;
        int fishMaxNo = 0;
        int nextFishMaxNo = 0;

        // 現在のイベント数値取得
        double dataNumber = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld);

        // 1兆以下の数字を取得
        double fishNumber = dataNumber % 1000000000000;

        int achievementValue = 0;                                                        // 総評価種別の達成数値

        // 評価によって処理を変更
        switch (Singleton<GameManager>.Instance.CurrentEventOld)
        {
            // 1000万釣り上げた数
            case GameManager.EventType.MonsterFishParty:
            case GameManager.EventType.BigFishParty:
                // 1000万釣ったごとに1減らす
                achievementValue = (int)(fishNumber / 10000000);
                break;
            // 100万ポイント単位の達成型
            case GameManager.EventType.MissionClearChallenge:       // ミッションクリアチャレンジ
            case GameManager.EventType.VSMissionChallenge:          // VSミッションチャレンジ
            case GameManager.EventType.MissionEvaluationChallenge:  // ミッション評価チャレンジ
            case GameManager.EventType.CumulativeNumAnimals:        // 累積数のみ表示で総評価なし
            case GameManager.EventType.BassHunter:                  // バスハンター
            case GameManager.EventType.LargeMouthBassHunter:        // ラージマウスバスハンター
            case GameManager.EventType.PikeHunter:                  // パイクハンター
            case GameManager.EventType.AcquisitionCoinRace:         // 獲得コインレース
            case GameManager.EventType.BluegillHunter:              // ブルーギルハンター
            case GameManager.EventType.CrappieHunter:               // クラッピーハンター
            case GameManager.EventType.TilapiaHunter:               // ティラピアハンター
            case GameManager.EventType.HereticalDoctrineHunter:     // 異端ハンター
            case GameManager.EventType.BingoSheet:
            case GameManager.EventType.BigFishContest:
            case GameManager.EventType.HeavyFishContest:
                // 100万ポイントごとに達成
                achievementValue = (int)(fishNumber / 1000000);
                break;
        }

        int loopCnt = 0;
        // The bound is Length-1 so nextStandardNo never runs past the array. Example: goals
        // {0,10,30,50} and value 15. The first pass checks 0..10 and fails; the second checks
        // 10..30 and matches, so dispType is 2 and the goal shown is 30. Values of 50 or more find
        // no bracket and keep dispType 0, but the all-clear branch below then replaces the text.
        while (loopCnt < m_EventInfoTbl.getEventInfo(Type).personalGoalNum.Length - 1)
        {
            fishMaxNo = m_EventInfoTbl.getEventInfo(Type).personalGoalNum[standardNo];
            nextFishMaxNo = m_EventInfoTbl.getEventInfo(Type).personalGoalNum[nextStandardNo];
            if (fishMaxNo <= achievementValue && nextFishMaxNo > achievementValue)
            {
                dispType = loopCnt + 1;
                break;
            }

            standardNo++;
            nextStandardNo++;
            loopCnt++;


        }

        // Both CheckLanguage outcomes build the text from a top part, the goal number and a bottom
        // part. Only the Japanese branch and the contest overrides differ.
        if (!Singleton<GameManager>.Instance.CheckLanguage())
        {
            // 日本語環境
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                string tmp = PersonalRewardDescriptionJapan[Type, TextTopIndex];
                string goalNum = m_EventInfoTbl.getEventInfo(Type).personalGoalNum[dispType].ToString();
                string tmp2 = PersonalRewardDescriptionJapan[Type, TextUnderIndex];
                m_PersonalGoalText.text = (tmp + goalNum + tmp2);
            }
            // それ以外は英語扱い
            else
            {
                string tmp = PersonalRewardDescriptionEnglish[Type, TextTopIndex];
                string goalNum = m_EventInfoTbl.getEventInfo(Type).personalGoalNum[dispType].ToString();
                string tmp2 = PersonalRewardDescriptionEnglish[Type, TextUnderIndex];

                // 変更事項
                if (Type == (int)GameManager.EventType.BigFishContest)
                {
                    tmp2 = PersonalRewardDescriptionEnglish_6_0;
                }
                else if (Type == (int)GameManager.EventType.HeavyFishContest)
                {
                    tmp2 = PersonalRewardDescriptionEnglish_6_1;
                }

                m_PersonalGoalText.text = (tmp + goalNum + tmp2);
            }
        }
        else
        {
            // Same English concatenation, with no contest overrides; the int goal is converted to
            // text by string concatenation.
            string tmp = PersonalRewardDescriptionEnglish[Type, TextTopIndex];
            int goalNum = m_EventInfoTbl.getEventInfo(Type).personalGoalNum[dispType];
            string tmp2 = PersonalRewardDescriptionEnglish[Type, TextUnderIndex];
            m_PersonalGoalText.text = (tmp + goalNum + tmp2);
        }

        // 表示数算出
        int indNum = m_EventInfoTbl.getEventInfo(Type).personalGoalNum[dispType] - achievementValue;

        // 言語判定
        string language = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "JP" : "EN";

        // 判定したのを元にオブジェクト名作成して検索
        m_TargetMessageGameObject = m_MessageType.transform.Find("MessageType" + m_EventInfoTbl.getEventInfo(Type).goalMessageType + "_" + language).gameObject;
        Text valueText = m_TargetMessageGameObject.transform.Find("Num").GetComponent<Text>();
        // 残り目標値表示に表示を切り替える
        valueText.text = indNum.ToString();
        m_TargetMessageGameObject.SetActive(true);

        // 総合達成バッジを途中獲得ポイントに表示する
        int achievementObjectCount = (m_EventInfoTbl.getEventInfo(Type).personalGoalNum.Length - 1);
        // The last entry of personalGoalNum counts as the all-clear threshold. Reaching it shows
        // the banner, hides the remaining count and swaps in the all-clear text.
        if (achievementValue >= m_EventInfoTbl.getEventInfo(Type).personalGoalNum[achievementObjectCount])
        {
            mAllClearText.gameObject.SetActive(true);

            // 残り目標値表示をけす
            m_TargetMessageGameObject.SetActive(false);

            if (!Singleton<GameManager>.Instance.CheckLanguage())
            {
                // 日本語環境
                if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
                {
                    m_PersonalGoalText.text = PersonalAllClearJapan[Type];
                }
                // それ以外は英語扱い
                else
                {
                    string msg = PersonalAllClearEnglish[Type];

                    // 変更事項
                    if (Type == (int)GameManager.EventType.BigFishContest)
                    {
                        msg = PersonalAllClearEnglish_6_0;
                    }
                    else if (Type == (int)GameManager.EventType.HeavyFishContest)
                    {
                        msg = PersonalAllClearEnglish_6_1;
                    }

                    m_PersonalGoalText.text = msg;
                }
            }
            else
            {
                m_PersonalGoalText.text = PersonalAllClearEnglish[Type];
            }

        }
        else
        {
            mAllClearText.gameObject.SetActive(false);
        }
        // 日本語環境
        if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
        {
            // Type is zero-padded to two digits, so event type 5 loads "event_l_img05_jp".
            mEventIcon.SetSprite("event_l_img" + Type.ToString("D2") + "_jp");
        }
        // それ以外は英語扱い
        else
        {
            mEventIcon.SetSprite("event_l_img" + Type.ToString("D2") + "_en");
        }


        // ----------------------------
        // ----------------------------
        // 表示処理

        // 経過日数を取得
        int eventCourseDay = (int)Singleton<NCMBEventManager>.Instance.EventCourseDay;

        // 開催中フェーズの経過時間を算出
        if (eventCourseDay >= Bass3Define.EventHoldingPeriod)       // 160日に開催中フェーズの日数を引く
        {
            eventCourseDay -= Bass3Define.EventHoldingPeriod;       // 160日に開催中フェーズの日数を引く
        }

        if (eventCourseDay <= 0)
        {
            eventCourseDay = 0;
        }

        int dispDay = eventCourseDay / Bass3Define.EventsMaxNumDays;    // 1/3に開催中フェーズの日数を引く
        int eventCourseDayHost = eventCourseDay % Bass3Define.EventHoldingPeriod;

        // groupNum selects both the entry in the per-group count table and the group part of the
        // description file name. num wraps dispDay within that group's count.
        int eventGroup = eventCourseDay / Bass3Define.EventHoldingPeriod;     // 160で割ってグループ何番目か数値を取得
        int groupNum = eventGroup % Bass3Define.EventGroupMax;            // さらに4で割ってモジュロを取ることでグループ判定してほしい0でグループ1
        int num = dispDay % Bass3Define.EventGroupMaxNum[groupNum];   // 何番目か算出
        int temp3no = Bass3Define.EventGroupMaxTbl[groupNum];            // グループの最大値
        // 表示切替
        if (!Singleton<GameManager>.Instance.CheckLanguage())
        {
            // 日本語環境
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                // Example: groupNum 2 and num 1 load "event/event_description_02_01".
                mDescription.setTextFileName("event/event_description_" + groupNum.ToString("D2") + "_" + num.ToString("D2"), 4);
            }
            else
            {
                // 変更がある場合
                if (groupNum == 6)
                {
                    // Only group 6 in non-Japanese text gets the Bass3Define.ChangeText suffix
                    // appended to the file name.
                    mDescription.setTextFileName("event/event_description_" + groupNum.ToString("D2") + "_" + num.ToString("D2") + Bass3Define.ChangeText, 4);
                }
                else
                {
                    mDescription.setTextFileName("event/event_description_" + groupNum.ToString("D2") + "_" + num.ToString("D2"), 4);
                }
            }
        }
        else
        {
            mDescription.setTextFileName("event/event_description_" + groupNum.ToString("D2") + "_" + num.ToString("D2"), 4);
        }

        // Hidden first so that only BingoSheet, in the switch below, turns the bingo button back
        // on; other event types leave it off from a previous open.
        m_BingoButton.gameObject.SetActive(false);

        // 指標に応じて変更
        switch ((GameManager.EventType)Type)
        {
            case GameManager.EventType.MissionClearChallenge:
                mFishCount.setTextFileName("event/event_ranking_mission_clear", TextTopIndex);
                break;
            case GameManager.EventType.VSMissionChallenge:
                mFishCount.setTextFileName("event/event_ranking_vs_mission_clear", TextTopIndex);
                break;
            case GameManager.EventType.MissionEvaluationChallenge:
                mFishCount.setTextFileName("event/event_ranking_mission_value", TextTopIndex);
                break;
            case GameManager.EventType.AcquisitionCoinRace:
                mFishCount.setTextFileName("event/event_ranking_coin", TextTopIndex);
                break;
            case GameManager.EventType.BingoSheet:
                mFishCount.setTextFileName("event/event_ranking_bingo", TextTopIndex);
                m_BingoButton.gameObject.SetActive(true);
                break;
            default:
                mFishCount.setTextFileName("common/num", TextTopIndex);
                break;
        }



        // Shows the scaled achievement value, not the raw stored number.
        mFishNum.text = achievementValue.ToString();

        // Reward flag layout as used here: the ones digit holds the flag type, and the value
        // written back below puts dispDay in the higher digits.
        int rewardFlag = Singleton<GameManager>.Instance.getOldEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld);

        // ソロモード報酬があるか判定
        double dataNum = (Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld));

        // 前回のflag取得
        int eventFlag = rewardFlag % 10;
        // Reward evaluation runs only for the two Return flag types; any other ones digit skips
        // the reward window and leaves the flag unchanged.
        if (eventFlag == (int)GameManager.EventFlagType.ReturnAffirmation
            || eventFlag == (int)GameManager.EventFlagType.ReturnNoAffirmation)
        {
            // 総合ランキング報酬があるか判定
            // 総合ランキングの報酬チェック
            int rankingReward = 0;
            int rankChk = Singleton<GameManager>.Instance.EventMyOldRank;
            // Rank brackets map onto rankReward: rank 1 takes [0], 2–5 take [1], 6–20 take [2],
            // 21–100 take [3], and above 100 takes [4]. Zero or negative means no rank and no
            // reward.
            if (rankChk <= 0)
            {
                rankingReward = 0;
            }
            else if (rankChk == 1)
            {
                rankingReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[0];
            }
            else if (rankChk <= 5)
            {
                rankingReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[1];
            }
            else if (rankChk <= 20)
            {
                rankingReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[2];
            }
            else if (rankChk <= 100)
            {
                rankingReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[3];
            }
            else
            {
                rankingReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[4];
            }

            // 月の情報を破棄
            long fishNum = (long)(dataNum % 1000000000000);


            // Same scaling as achievementValue above, repeated on a long copy of the stored
            // number.
            int playerDispScore = 0;                                                        // 総評価種別の達成数値

            // 評価によって処理を変更
            switch (Singleton<GameManager>.Instance.CurrentEventOld)
            {
                // 1000万釣り上げた数
                case GameManager.EventType.MonsterFishParty:        // 怪物魚パーティ
                case GameManager.EventType.BigFishParty:            // ビッグフィッシュパーティ
                    // 1000万釣ったごとに1減らす
                    playerDispScore = (int)(fishNum / 10000000);
                    break;
                // 100万ポイント単位の達成型
                case GameManager.EventType.MissionClearChallenge:       // ミッションクリアチャレンジ
                case GameManager.EventType.VSMissionChallenge:          // VSミッションチャレンジ
                case GameManager.EventType.MissionEvaluationChallenge:  // ミッション評価チャレンジ
                case GameManager.EventType.CumulativeNumAnimals:        // 累積数のみ表示で総評価なし
                case GameManager.EventType.BassHunter:                  // バスハンター
                case GameManager.EventType.LargeMouthBassHunter:        // ラージマウスバスハンター
                case GameManager.EventType.PikeHunter:                  // パイクハンター
                case GameManager.EventType.AcquisitionCoinRace:         // 獲得コインレース
                case GameManager.EventType.BluegillHunter:              // ブルーギルハンター
                case GameManager.EventType.CrappieHunter:               // クラッピーハンター
                case GameManager.EventType.TilapiaHunter:               // ティラピアハンター
                case GameManager.EventType.HereticalDoctrineHunter:     // 異端ハンター
                case GameManager.EventType.BingoSheet:
                case GameManager.EventType.BigFishContest:
                case GameManager.EventType.HeavyFishContest:
                    // 100万ポイントごとに達成
                    playerDispScore = (int)(fishNum / 1000000);
                    break;
            }

            // ソロ評価参照用変数
            int soloReward = 0;
            int dispScorePhase = 0;
            // Walks the goals from index 1 upward and keeps the reward of the highest goal
            // reached; personalReward[phase-1] belongs to goal phase. Example: goals {0,10,30,50}
            // and score 35. Phases 1 and 2 pass, taking personalReward[1] with dispScorePhase 2,
            // and phase 3 fails and breaks.
            int phase = 1;
            // 評価を取得
            while (phase < m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).personalGoalNum.Length)
            {
                // 個人報酬取得
                if (playerDispScore >= m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).personalGoalNum[phase])
                {
                    soloReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).personalReward[phase - 1];
                    dispScorePhase = phase;
                }
                else
                {
                    break;
                }
                phase++;
            }

            // 報酬用の耐性画面を呼び出すかどうか判定
            if (rankingReward != 0 || soloReward != 0)
            {
                mEventRewardWindowGUI.openRewardWindow(Singleton<GameManager>.Instance.EventMyOldRank, playerDispScore
                    , (int)Singleton<GameManager>.Instance.CurrentEventOld, rankingReward, soloReward, dispScorePhase);

                // flagを表示済に設定
                int rewardAcqFlag = dispDay * 10 + 3;
                // save処理(送受信はなし)
                Singleton<GameManager>.Instance.setEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld, rewardAcqFlag);
                // Writes the flag locally; no network call is made here.
                Singleton<GameManager>.Instance.Save();
            }
        }
    }

    /// <summary>
    /// Waits until GetSyncConnectingCount reaches 0 before showing the panel, so the rank and score
    /// come from synced data. This path reads getEventIndexOldData, while OnEnableGUI reads
    /// getEventIndexData.
    /// </summary>
    void Update()
    {
        if (mIsLoading)
        {
            // 同期が足りているか調査
            if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
            {
                mIsLoading = false;

                m_OldGUI.SetActive(true);

                double total = Singleton<GameManager>.Instance.getEventIndexOldData((int)Singleton<GameManager>.Instance.CurrentEventOld);

                // 1兆以下の数字を取得
                long fishNumber = (long)(total % 1000000000000);

                // 評価によって処理を変更

                long achievementValue = 0;                                                        // 総評価種別の達成数値
                switch (Singleton<GameManager>.Instance.CurrentEventOld)
                {
                    // 1000万釣り上げた数
                    case GameManager.EventType.MonsterFishParty:
                    case GameManager.EventType.BigFishParty:
                        // 1000万釣ったごとに1減らす
                        achievementValue = (int)(fishNumber / 10000000);
                        break;
                    // 100万ポイント単位の達成型
                    case GameManager.EventType.MissionClearChallenge:       // ミッションクリアチャレンジ
                    case GameManager.EventType.VSMissionChallenge:          // VSミッションチャレンジ
                    case GameManager.EventType.MissionEvaluationChallenge:  // ミッション評価チャレンジ
                    case GameManager.EventType.CumulativeNumAnimals:        // 累積数のみ表示で総評価なし
                    case GameManager.EventType.BassHunter:                  // バスハンター
                    case GameManager.EventType.LargeMouthBassHunter:        // ラージマウスバスハンター
                    case GameManager.EventType.PikeHunter:                  // パイクハンター
                    case GameManager.EventType.AcquisitionCoinRace:         // 獲得コインレース
                    case GameManager.EventType.BluegillHunter:              // ブルーギルハンター
                    case GameManager.EventType.CrappieHunter:               // クラッピーハンター
                    case GameManager.EventType.TilapiaHunter:               // ティラピアハンター
                    case GameManager.EventType.HereticalDoctrineHunter:     // 異端ハンター
                    case GameManager.EventType.BingoSheet:
                    case GameManager.EventType.BigFishContest:
                    case GameManager.EventType.HeavyFishContest:
                        // 100万ポイントごとに達成
                        achievementValue = (int)(fishNumber / 1000000);
                        break;
                }


                // 日本語環境
                if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
                {
                    // ランキングデータが存在しない
                    if ( (Singleton<GameManager>.Instance.EventMyOldRank <= 0) || (achievementValue <= 0))
                    {
                        // A dash is shown when there is no score or no rank; a rank is shown with
                        // "位" only when it is positive.
                        if (fishNumber <= 0)
                        {
                            mRankNum.text = "  -  位";
                        }
                        else if (Singleton<GameManager>.Instance.EventMyOldRank <= 0)
                        {
                            mRankNum.text = "  -  位";
                        }
                        else
                        {
                            mRankNum.text = Singleton<GameManager>.Instance.EventMyOldRank.ToString() + "位";
                        }
                    }
                    else
                    {
                        mRankNum.text = Singleton<GameManager>.Instance.EventMyOldRank.ToString() + "位";
                    }
                }
                // それ以外は英語扱い
                else
                {
                    // ランキングデータが存在しない
                    if (((Singleton<GameManager>.Instance.EventMyOldRank <= 0) || (achievementValue <= 0)) && (fishNumber <= 0))
                    {
                        mRankNum.text = "  -  th";
                    }
                    else
                    {
                        switch (Singleton<GameManager>.Instance.EventMyOldRank)
                        {
                            case 1: mRankNum.text = Singleton<GameManager>.Instance.EventMyOldRank.ToString() + "st"; break;
                            case 2: mRankNum.text = Singleton<GameManager>.Instance.EventMyOldRank.ToString() + "nd"; break;
                            case 3: mRankNum.text = Singleton<GameManager>.Instance.EventMyOldRank.ToString() + "rd"; break;
                            default: mRankNum.text = Singleton<GameManager>.Instance.EventMyOldRank.ToString() + "th"; break;
                        }
                        // A non-positive rank that reached the switch, because the score is
                        // nonzero, is overwritten with the dash.
                        if (Singleton<GameManager>.Instance.EventMyOldRank <= 0)
                        {
                            mRankNum.text = "  -  th";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Target of the back button after openEventGUI. It hides this panel and returns to the
    /// current-event panel.
    /// </summary>
    public void closeOldEventGUI()
    {
        m_OldGUI.SetActive(false);
        // イベントOFF画面を表示
        m_NowEventGUI.SetActive(true);
        // メッセージウィンドウ終了
        gameObject.SetActive(false);
        // SE再生
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    //ランキング表示押下
    public void openRanking()
    {
        // Opens the old-event ranking first, then hides this panel; this object itself stays
        // active.
        mEventRankingGUI.OpenOldEventRanking();
        m_OldGUI.SetActive(false);

        // SE再生
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    /// <summary>
    /// Target of the back button after openEventRewardWindow. It returns to the main menu instead
    /// of the current-event panel.
    /// </summary>
    public void returnMainMenu()
    {
        // メインメニュー表示
        m_MainMenuGUI.SetActive(true);

        // 自分自身の非表示
        m_OldGUI.SetActive(false);
        // メッセージウィンドウ終了
        gameObject.SetActive(false);
    }

    public void openEventGUI()
    {
        // The flag is set before activation so that the first Update after OnEnable starts polling
        // the sync count.
        mIsLoading = true;

        mBackButton.targetObject = gameObject;
        // tk2dButton sends this message name to targetObject, so the back button calls
        // closeOldEventGUI on this object.
        mBackButton.messageName = "closeOldEventGUI";

        // Activating the object runs OnEnable, which rebuilds the display through OnEnableGUI.
        gameObject.SetActive(true);
    }

    public void openEventRewardWindow()
    {
        mIsLoading = true;

        mBackButton.targetObject = gameObject;
        // Same as openEventGUI, except that the back button is routed to returnMainMenu.
        mBackButton.messageName = "returnMainMenu";

        gameObject.SetActive(true);

    }

    void OpenEventRewardConfirmation()
    {
        // Passes the current old event type, as an int, to the confirmation dialog.
        m_EventRewardConfirmation.OpenEventRewardConfirmation((int)Singleton<GameManager>.Instance.CurrentEventOld);
        // SE再生
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
    void OpenBingoGUI()
    {
        // Only activates the bingo GUI; this panel stays as it is.
        m_BingoGUI.SetActive(true);
    }
}
