/*
 * Plays the time-up fade and then routes to the session result. OnEnable configures and starts the
 * fade-in and, in tournaments, requests the server time. Update then waits for that request,
 * checks the tournament profile, and once no sync connections remain sends the tournament data and
 * raises the rank screen's flag. EndAnime runs in two passes: the first either offers the reward
 * movie button or starts the fade-out, and the second shows the mission result or the tournament
 * fish log and rank filter before hiding this object.
 */
using UnityEngine;

public class TimeUpAlphaAnime : MonoBehaviour {

    [SerializeField]
    private SpriteAlphaBouncingAnimation timeUpAnime;
    public enum TimeUpAnimeFlow
    {
        fadeIn = 0 ,
        fadeWait = 1,
        fadeOut = 2
    }

    private TimeUpAnimeFlow m_state;
    private bool m_EndAnimeFlag;

    [SerializeField]
    private GameObject mMissionFailed;
    [SerializeField]
    private GameObject mMissionClear;

    [SerializeField]
    private FishLogGUI m_FishLogGUI;

    [SerializeField]
    [Header("延長ボタン無しでのアニメーション時間（時間は×2を想定して）")]
    private float m_SecondTime;

    /// <summary>
    /// These two flags are the steps of the tournament data chain in Update: mIsGetTime waits for
    /// the server-time request, and mCheckTournamentProfileId waits for the profile check.
    /// </summary>
    private bool mIsGetTime;
    private bool mCheckTournamentProfileId;

	// Use this for initialization
	void Start () {

	
	}

    void OnEnable()
    {
        // Tournaments, and play where FlagCheckNum(9) is true, use the fixed m_SecondTime
        // duration. Otherwise the animation keeps its own timing.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            timeUpAnime.SetTime(m_SecondTime);
        }else if (Singleton<ItemManager>.Instance.FlagCheckNum(9))
        {
            timeUpAnime.SetTime(m_SecondTime);          // とりあえずゲーム終了のアニメーション時間を固定で引っ張ってくる
        }
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            mIsGetTime = true;
            Singleton<NCMBEventManager>.Instance.GetNiftyTime();
        }
        // Both branches start the animation from 0. When FlagCheckNum(9) is true the last alpha is
        // set to 1 here; otherwise it keeps whatever value was set before, such as 0 from
        // ReStartInit or EndAnimationInit.
        if (Singleton<ItemManager>.Instance.FlagCheckNum(9))
        {
            timeUpAnime.OnAnimationUpdate(0f);
            timeUpAnime.SetlastAlpha(1f);
            timeUpAnime.StartAnimation();
        }
        else
        {
            timeUpAnime.OnAnimationUpdate(0f);
            timeUpAnime.StartAnimation(); // タイムアップアニメーションスタート
        }

        Singleton<PlayerManager>.Instance.Player.FightButtonCollisionActive(false);

        m_EndAnimeFlag = false;
        m_state = TimeUpAnimeFlow.fadeIn;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // Each branch waits for the previous network step to finish before starting the next, so
	    // the profile check follows the time request and the data send follows the check.
	    if(mIsGetTime && !Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
        {
            mIsGetTime = false;
            mCheckTournamentProfileId = true;
            Singleton<NCMBEventManager>.Instance.CheckTournamentProfileIdSame();          // アクセス経過時間があるか確認する
        }
        else if (mCheckTournamentProfileId)
        {
            if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0) {
                mCheckTournamentProfileId = false;
                Singleton<NCMBEventManager>.Instance.setIsFishLogFlag(true);
                Singleton<NCMBEventManager>.Instance.SetTournamentData();
                // 今の順位取得フラグを建る
                Singleton<TournamentEndNowRankGUI>.Instance.SendTournamentDataFlag = true;
            }
        }
    }

    private void EndAnime()
    {
        // First pass. Outside tournaments, when FlagCheckNum(9) is false and a reward is ready,
        // only the movie button is drawn and the flag stays false, so the next call repeats this
        // pass. Otherwise fish are reset for time-up and the fade-out starts.
        if (!m_EndAnimeFlag) 
        {
            if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tournament)
            {
                if (!Singleton<ItemManager>.Instance.FlagCheckNum(9) && Singleton<InGameGUIManager>.Instance.RewardIsReady)
                {
                    Singleton<InGameGUIManager>.Instance.DrawTimeUpMovieButton();
                }
                else
                {
                    Singleton<FishManager>.Instance.timeUpInit(true);
                    EndAnimationInit();
                    m_EndAnimeFlag = true;
                }
            }
            else
            {
                Singleton<FishManager>.Instance.timeUpInit(true);
                EndAnimationInit();
                m_EndAnimeFlag = true;
            }
        }
        else
        {
            m_EndAnimeFlag = false;
            // Second pass. VS missions with a speed-fishing condition always fail, other VS
            // missions clear only if UpdateMissionRanking reports a ranking entry, and non-VS
            // missions always show the failed screen.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
                // 対決ルールだったなら
                if (
                    info.missionType == GameManager.MissionType.VS_Mission
                )
                {
                    if (
                        info.conditionType == GameManager.ConditionType.VS_SpeedFishingLength || 
                        info.conditionType == GameManager.ConditionType.VS_SpeedFishingNum || 
                        info.conditionType == GameManager.ConditionType.VS_SpeedFishingWeight
                    )
                    {
                        mMissionFailed.SetActive(true);
                    }
                    else
                    {
                        bool isRankingIn = Singleton<GameManager>.Instance.UpdateMissionRanking();
                        if (isRankingIn)
                        {
                            mMissionClear.SetActive(true);
                        }
                        else
                        {
                            mMissionFailed.SetActive ( true );
                        }
                    }
                }
                else
                {
                    //タイムアップアニメーション終了後
                    mMissionFailed.SetActive ( true );
                }
            }

            if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
            {
                // 釣果レコードを開く
                m_FishLogGUI.OpenFishLog(FishLogGUI.OpenType.LandingState);

                Singleton<TournamentEndNowRankGUI>.Instance.OpenFilter();

            }


            // Hiding this object ends the sequence; OnEnable restarts it from the fade-in the next
            // time the object is shown.
            this.gameObject.SetActive(false);
        }
    }

    public void EndAnimationInit()
    {
        // Marks the first pass as done, so the next EndAnime call takes the result branch. The
        // animation is then set to 1.0 with a last alpha of 0 before starting.
        m_EndAnimeFlag = true;
        timeUpAnime.OnAnimationUpdate(1.0f);
        timeUpAnime.SetlastAlpha(0.0f);
        timeUpAnime.StartAnimation(); // タイムアップアニメーションスタート
    }

    // リスタートで初期化
    public void ReStartInit()
    {
        // Sets the animation to 0 and its last alpha to 0 without starting it.
        timeUpAnime.OnAnimationUpdate(0f);
        timeUpAnime.SetlastAlpha(0.0f);
    }

    private bool checkMissionClear()
    {
        return false;
    }
}
