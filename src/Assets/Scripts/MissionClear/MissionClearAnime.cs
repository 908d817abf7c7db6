/*
 * Plays the mission-clear result sequence and turns the result into saved progress and rewards.
 * Start hides the result UI and logs an analytics event. Update then runs a per-frame state
 * machine: a start delay, then Init, which scores 1–3 stars, saves them, pays points and unlocks
 * the next mission on a first clear. After that come a scale jingle, three star flips and a timed
 * wait, and finally the share/OK buttons appear. The ...Now and ...End states do nothing in
 * Update, so progress there depends on the named callback methods being invoked from elsewhere.
 * CloseMissionClearAnime pays first-clear coins and opens the log screen that matches the mission
 * type.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionClearAnime : MonoBehaviour {

	private const float Hour = 60f;
	private const int starNum3 = 3;
	private const int starNum2 = 2;
	private const int starNum1 = 1;
    private int fishNum;
    private float fishWeight;
    [SerializeField]
    private GameObject filter;//黒いフィルター
    /// <summary>
    /// Current step of the sequence; Update dispatches on it every frame.
    /// </summary>
    private StateType mState;
		
	[SerializeField]	//ミッション成功アイコン
	private tk2dSprite mMissionClear;

	[SerializeField]
	private GameObject[] mMissionStar; //星
	
	[SerializeField, Tooltip("フィッシュログへ移動するまでのウェイト時間(秒)")]
	public float  mWaitTime;
	
	[SerializeField, Tooltip("アニメーション開始ウェイト時間(秒)")]
	public float  mStartWaitTime;
	
	//進行状態
	public enum StateType
	{
		StartWait,	//アニメ開始待機
		Init,	//初期化
		StartScaleAnime,	//スケールアニメーションスタート
		ScaleAnimeNow,	//スケールアニメーション中
		ScaleAnimeEnd,	//スケールアニメーション終了
		StarRotation00, //星の回転アニメーション0
		StarRotationNow00,	//星の回転アニメーション0中
		StarRotationEnd00,	//星の回転アニメーション0終了
		StarRotation01, //星の回転アニメーション1
		StarRotationNow01,	//星の回転アニメーション1中
		StarRotationEnd01,	//星の回転アニメーション1終了
		StarRotation02, //星の回転アニメーション2
		StarRotationNow02,	//星の回転アニメーション2中
		StarRotationEnd02,	//星の回転アニメーション2終了
        Wait,//フィッシュログポジションまで到達待ち
		MoveFishingLog,	//フィッシュログへ移動
	};
	
    [SerializeField]
    private FishLogGUI m_FishLogGUI;
    //バトルミッションログGUI
    [SerializeField]
    private BattleMissionLogGUI m_BattleMissionLogGUI;

    [SerializeField]
    private GameObject m_LandingGUI;

	/// <summary>
	/// Elapsed-time accumulator shared by StartWait, Wait and the star steps; each step resets it
	/// before reuse.
	/// </summary>
	private float mTime; //時間
	/// <summary>
	/// Star count scored by Init; the star-flip steps count it down, so mSaveClearStarNum keeps the
	/// original value.
	/// </summary>
	private int mStarNum; //星の数

	void Start () 
	{
		// Hides the first-clear bonus until StarRotationEnd02 decides whether this clear earned
		// it.
		for(int i = 0; i < mFastClearBonus.Length; i++){
			mFastClearBonus[i].SetActive(false);
		}
		mState = StateType.StartWait;	//アニメ開始待機
		// Starts the clear icon enlarged and fully transparent, ready for the bounce animations
		// launched in StartScaleAnime.
		mMissionClear.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
		Color co = mMissionClear.color;
		mMissionClear.color = new Color(co.r, co.g, co.b, 0.0f);
		mShareButton.SetActive(false);
        mShareLogo.SetActive(false);
		mOkButton.SetActive(false);
		mShareMissionClear.SetActive(false);
		for(int i = 0; i < mShareMissionClearStar.Length; i++)
		{
			mShareMissionClearStar[i].gameObject.SetActive(false);
		}

		// Builds the analytics label from a course code and the 1-based mission number, e.g.
		// CircleLake with MissionNum 2 gives "CL Lv3"; a course outside the switch gives just "
		// Lv3".
		string trackStr = string.Empty;
		switch (Singleton<GameManager>.Instance.getCourseType())
		{
		case GameManager.CourseType.ThunderLake:
			trackStr += "TL";
			break;
		case GameManager.CourseType.CircleLake:
			trackStr += "CL";
			break;
		case GameManager.CourseType.NorthWetland:
			trackStr += "NW";
			break;
		case GameManager.CourseType.LakeAcer:
			trackStr += "LA";
			break;
		case GameManager.CourseType.SouthWetland:
			trackStr += "SW";
			break;
		case GameManager.CourseType.RedRiver:
			trackStr += "RR";
			break;
		}
		trackStr += " Lv";
		trackStr += (Singleton<GameManager>.Instance.MissionNum + 1).ToString() ;
					
		//Logging_8***********************************************************************
		GoogleAnalyticsV3.instance.LogEvent("MISSION clear", trackStr, "Label", 0);
	}
	
	void Update () 
	{
		// States with no call do no work here, so the sequence only moves past them when a method
		// that sets mState, such as ScaleAnimeEnd or StarRotationEnd00, is invoked from outside
		// Update.
		switch(mState)
		{
		case StateType.StartWait://アニメ開始待機
			StartWait();
			break;
		case StateType.Init:
			Init();
			break;
		case StateType.StartScaleAnime:	//スケールアニメーションスタート
			StartScaleAnime();
			break;
		case StateType.ScaleAnimeNow: 	//スケールアニメーション中
			break;
		case StateType.ScaleAnimeEnd: 	//スケールアニメーション終了
			break;
		case StateType.StarRotation00: //星の回転アニメーション0
			StarRotation00();
			break;
		case StateType.StarRotationNow00: //星の回転アニメーション0中
			break;
		case StateType.StarRotationEnd00: //星の回転アニメーション0終了
			break;
		case StateType.StarRotation01: //星の回転アニメーション1
			StarRotation01();
			break;
		case StateType.StarRotationNow01: //星の回転アニメーション1中
			break;
		case StateType.StarRotationEnd01: //星の回転アニメーション1終了
			break;
		case StateType.StarRotation02: //星の回転アニメーション2
			StarRotation02();
			break;
		case StateType.StarRotationNow02: //星の回転アニメーション2中
			break;
		case StateType.StarRotationEnd02: //星の回転アニメーション2終了
			break;
		case StateType.Wait:
			Wait();
			break;
		case StateType.MoveFishingLog: //フィッシュログへ移動
			MoveFishingLog();
			break;
		}
	}

	//アニメ開始待機
	void StartWait()
	{
		// Adds frame time until the configured start delay is exceeded, then moves to Init on the
		// next frame.
		mTime += Time.deltaTime;
		if (mTime > mStartWaitTime)
		{
			mTime = 0.0f;
			mState = StateType.Init;
		}
	}
    
	//初期化
	void Init()
	{
        if (Singleton<GameManager>.Instance.IsGetNiftyTimeFlag || Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
		{
			Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		}

		// ミッションクリア演出開始時に黒いフェードを挟む
		FadeOut();
		
		mTime = 0.0f;
		mStarNum = 0;
		// Supplies the mission's time window, star thresholds and condition type used for scoring
		// below.
		MissionInfoTbl.MissionInfo tmpMissionInfo = Singleton<GameManager>.Instance.GetMissionInformation;

		//スタート時間から終了時間までの時間を算出
		float playTime = Singleton<StageFlow>.Instance.getGameTime();
		//ミッションの終了時間
		int missionEndTimeHour = tmpMissionInfo.endTimeHour;
		int misionEndTimeMinute = tmpMissionInfo.endTimeMinute;

		//ミッションの開始時間
		int missionStartTimeHour = tmpMissionInfo.startTimeHour;
		int misionStartTimeMinute = tmpMissionInfo.startTimeMinute;
		//ミッションの総時間
		float missionTotalTime = ((missionEndTimeHour - missionStartTimeHour) * 60) + (float)(misionEndTimeMinute - misionStartTimeMinute);
		//ミッションの経過時間
		float missionProcessTime = missionTotalTime - playTime;

		// Plain missions are scored on time only; the other branch scores by condition type
		// against an NPC's result.
		if (tmpMissionInfo.missionType == GameManager.MissionType.Mission)
		{
			if (missionProcessTime >= tmpMissionInfo.checkStarTime0)
			{
				mStarNum = starNum3;
			}
			else if (missionProcessTime >= tmpMissionInfo.checkStarTime1)
			{
				mStarNum = starNum2;
			}
			else
			{
				mStarNum = starNum1;
			}
		}
		else
		{
			//チェック条件による評価
			if (tmpMissionInfo.conditionType == GameManager.ConditionType.VS_FishNum)
			{
				// getRanking(1) is used 1-based here (minus one gives the NPC index); when it
				// returns 0, no branch below assigns stars and mStarNum stays 0.
				if (Singleton<GameManager>.Instance.getRanking(1) != 0)
				{
					int pointDev = 0;
					if (tmpMissionInfo.targetFishName == FishManager.FishType.Any)
					{
						fishNum = Singleton<NPCManager>.Instance.getFishNum(Singleton<GameManager>.Instance.getRanking(1) - 1);
						// Difference in fish count between the player and that NPC; a tie passes a
						// threshold of 0 because the tests use >=.
						pointDev = Singleton<PlayerManager>.Instance.getFishNum() - this.fishNum;
					}
					else
					{
						fishNum = Singleton<NPCManager>.Instance.getFishNum(Singleton<GameManager>.Instance.getRanking(1) - 1, tmpMissionInfo.targetFishName);
						pointDev = Singleton<PlayerManager>.Instance.getFishNum(tmpMissionInfo.targetFishName) - this.fishNum;
					}
					
					if (pointDev >= tmpMissionInfo.checkStarTime0)
					{
						mStarNum = starNum3;
					}
					else if (pointDev >= tmpMissionInfo.checkStarTime1)
					{
						mStarNum = starNum2;
					}
					else
					{
						mStarNum = starNum1;
					}
				}
			}
			else if (tmpMissionInfo.conditionType == GameManager.ConditionType.VS_SpeedFishingWeight ||
			         tmpMissionInfo.conditionType == GameManager.ConditionType.VS_SpeedFishingNum ||
			         tmpMissionInfo.conditionType == GameManager.ConditionType.VS_SpeedFishingLength)
			{
				// Speed conditions reuse the time-based scoring of plain missions.
				if (missionProcessTime >= tmpMissionInfo.checkStarTime0)
				{
					mStarNum = starNum3;
				}
				else if (missionProcessTime >= tmpMissionInfo.checkStarTime1)
				{
					mStarNum = starNum2;
				}
				else
				{
					mStarNum = starNum1;
				}
			}
			else if (tmpMissionInfo.conditionType == GameManager.ConditionType.VS_MaxWeight)
			{
				if (Singleton<GameManager>.Instance.getRanking(1) != 0)
				{
					float pointDev = 0.0f;
					if (tmpMissionInfo.targetFishName == FishManager.FishType.Any)
					{
						this.fishWeight = Singleton<NPCManager>.Instance.getTotalWeight(Singleton<GameManager>.Instance.getRanking(1) - 1);
						pointDev = Singleton<PlayerManager>.Instance.getTotalWeight() - this.fishWeight;
					}
					else
					{
						this.fishWeight = Singleton<NPCManager>.Instance.getTotalWeight(Singleton<GameManager>.Instance.getRanking(1) - 1, tmpMissionInfo.targetFishName);
						pointDev = Singleton<PlayerManager>.Instance.getTotalWeight(tmpMissionInfo.targetFishName) - this.fishWeight;
					}
					
					// Weight and length differences use a strict >, so a difference exactly equal
					// to a threshold drops to the lower star count.
					if (pointDev > tmpMissionInfo.checkStarTime0)
					{
						mStarNum = starNum3;
					}
					else if (pointDev > tmpMissionInfo.checkStarTime1)
					{
						mStarNum = starNum2;
					}
					else
					{
						mStarNum = starNum1;
					}
				}
			}
			else if (tmpMissionInfo.conditionType == GameManager.ConditionType.VS_MaxLength)
			{
				if (Singleton<GameManager>.Instance.getRanking(1) != 0)
				{
					float pointDev = 0.0f;
					if (tmpMissionInfo.targetFishName == FishManager.FishType.Any)
					{
						// The NPC's maximum length is stored in fishWeight; that field is reused
						// for both weight and length.
						this.fishWeight = Singleton<NPCManager>.Instance.getMaxLength(Singleton<GameManager>.Instance.getRanking(1) - 1);
						pointDev = Singleton<PlayerManager>.Instance.getMaxLength() - this.fishWeight;
					}
					else
					{
						this.fishWeight = Singleton<NPCManager>.Instance.getMaxLength(Singleton<GameManager>.Instance.getRanking(1) - 1, tmpMissionInfo.targetFishName);
						pointDev = Singleton<PlayerManager>.Instance.getMaxLength(tmpMissionInfo.targetFishName) - this.fishWeight;
					}
					
					if (pointDev > tmpMissionInfo.checkStarTime0)
					{
						mStarNum = starNum3;
					}
					else if (pointDev > tmpMissionInfo.checkStarTime1)
					{
						mStarNum = starNum2;
					}
					else
					{
						mStarNum = starNum1;
					}
				}
			}
		}
		
		//保存経路にミッションクリア時のスター数を保存
		GameManager.CourseType courseType = Singleton<GameManager>.Instance.getCourseType();
		int missionNum = Singleton<GameManager>.Instance.MissionNum;
		// The previous star count is read before setStarNum overwrites it, so mBeforeStar == 0
		// means this is the first clear of this mission.
		mBeforeStar = Singleton<GameManager>.Instance.getStarNum(courseType , missionNum);
		Singleton<GameManager>.Instance.setStarNum( courseType, missionNum, mStarNum);
		
		//クリアしたスターの色切り替え
		for (int i = 0; i < mStarNum; i++)
		{
			// Marks the share-screen stars as earned; with 3 stars this indexes 0–2, so
			// mShareMissionClearStar needs at least that many entries.
			mShareMissionClearStar[i].SetSprite("e_star_on");
		}
		// Keeps the full star count, because mStarNum is counted down during the star flips.
		mSaveClearStarNum = mStarNum;

		// ミッションクリア報酬
		if (mStarNum != 0)
		{
			// Adds the base points for this star count plus half the mission number with integer
			// division, e.g. missionNum 5 adds 2; mStarNum 0 skips this because index -1 would be
			// out of range.
			int rewardPoint = Singleton<GameManager>.Instance.GetMissionTotalPoint() + (Bass3Define.MissionClearPointBase[mStarNum - 1] + (missionNum / 2));
			int rewardNum = Singleton<GameManager>.Instance.GetMissionTotalClear() + 1;
			Singleton<GameManager>.Instance.SetMissionTotalPoint(rewardPoint);
			Singleton<GameManager>.Instance.SetMissionTotalClear(rewardNum);
		}
		// Saves after the stars and rewards are written, before the scale animation starts.
		Singleton<GameManager>.Instance.Save();

		mState = StateType.StartScaleAnime;//スケールアニメーションスタート
		Singleton<StageFlow>.Instance.IsTimeTimer = false;
		Singleton<GameManager>.Instance.NpcPauseFlag = false;

		Singleton<NCMBEventManager>.Instance.SetProfileData(false);
		// Stays -1 unless a first clear unlocks a mission below.
		Singleton<GameManager>.Instance.ClearMissionNum = -1;
		if(0 == mBeforeStar){
			// On a first clear, unlocks the lowest mission index not yet released on this course
			// and stores it 1-based in ClearMissionNum; if every mission is already released,
			// nothing changes.
			for( int mission = 0; mission < Bass3Define.MissionMaxNum; mission ++ ){
				if(Singleton<GameManager>.Instance.isCourseRelease(Singleton<GameManager>.Instance.getCourseType(), mission)){
					continue;
				}
				Singleton<GameManager>.Instance.setCourseRelease(Singleton<GameManager>.Instance.getCourseType(), mission);
				Singleton<GameManager>.Instance.ClearMissionNum = mission + 1;
				break;
			}
		}
	}
	
	//スケールアニメーションスタート
	void StartScaleAnime()
	{		
		// Both bounce animations start on the same frame; the state then waits in ScaleAnimeNow
		// until ScaleAnimeEnd is invoked.
		mMissionClear.GetComponent<ScaleBouncingAnimation>().StartAnimation();
		mMissionClear.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
		mState = StateType.ScaleAnimeNow;		
		Singleton<SoundManager>.Instance.PlaySE("jingSucceed");
	}

	//スケールアニメーション終了
	void ScaleAnimeEnd()
	{
		//第一の星
		for (int i=0;i<starNum3;i++)
		{
			mMissionStar[i].SetActive(true);//星表示
		}
		mState = StateType.StarRotation00;
	}
	
	//回転開始
	void StarRotation00()
	{
		//回転開始
		mMissionStar[0].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow00;
		// Resets the timer at the first flip, so later elapsed-time checks count from here.
		mTime = 0.0f;
	}
	
	//回転0.5秒時
	void StarRotationChange00()
	{
		//星の色判定
		if (mStarNum > 0)
		{
			mMissionStar[0].GetComponent<tk2dSprite>().SetSprite("e_star_on");
			mStarNum --;
		}

		//回転方向変更
		mMissionStar[0].GetComponent<RotationBouncingAnimation>().RotationVector = new Vector3(0.0f,90.0f,0.0f);
		mMissionStar[0].GetComponent<RotationBouncingAnimation>().RotationTime = 0.05f;
		mMissionStar[0].GetComponent<RotationBouncingAnimation>().MethodName = "StarRotationEnd00";
		mMissionStar[0].GetComponent<RotationBouncingAnimation>().StartAnimation();
	
		mState = StateType.StarRotationNow00;

	}

	//回転終了
	void StarRotationEnd00()
	{
		// Hands off to the second star's flip on the next Update.
		mState = StateType.StarRotation01;
	}
	
	//回転開始
	void StarRotation01()
	{
		//回転アニメーション開始
		mMissionStar[1].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow01;
	}
	
	//回転0.5秒時
	void StarRotationChange01()
	{
		
		//星の色判定
		if (mStarNum > 0)
		{
			// Turns on only if at least two stars were earned, since star 0 has already taken one
			// from mStarNum.
			mMissionStar[1].GetComponent<tk2dSprite>().SetSprite("e_star_on");
			mStarNum --;
		}
		
		//回転方向変更
		mMissionStar[1].GetComponent<RotationBouncingAnimation>().RotationVector = new Vector3(0.0f,90.0f,0.0f);
		mMissionStar[1].GetComponent<RotationBouncingAnimation>().RotationTime = 0.05f;
		mMissionStar[1].GetComponent<RotationBouncingAnimation>().MethodName = "StarRotationEnd01";
		mMissionStar[1].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow01;
	}
	
	//回転終了
	void StarRotationEnd01()
	{
		// Hands off to the third star's flip on the next Update.
		mState = StateType.StarRotation02;
	}
	
	//回転開始
	void StarRotation02()
	{
		//回転アニメーション開始
		mMissionStar[2].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow02;
	}
	
	//回転0.5秒時
	void StarRotationChange02()
	{
		
		//星の色判定
		if (mStarNum > 0)
		{
			// Reached with mStarNum > 0 only for a 3-star result.
			mMissionStar[2].GetComponent<tk2dSprite>().SetSprite("e_star_on");
			mStarNum --;
		}
		
		//回転方向変更
		mMissionStar[2].GetComponent<RotationBouncingAnimation>().RotationVector = new Vector3(0.0f,90.0f,0.0f);
		mMissionStar[2].GetComponent<RotationBouncingAnimation>().RotationTime = 0.05f;
		mMissionStar[2].GetComponent<RotationBouncingAnimation>().MethodName = "StarRotationEnd02";
		mMissionStar[2].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow02;
	}
	
	//回転終了
	void StarRotationEnd02()
	{
		// Resets the timer so that Wait measures mWaitTime from the end of the last star flip.
		mTime = 0.0f;
		mState = StateType.Wait;

		// Event points apply only in Mission status; the evaluation event scales by
		// mSaveClearStarNum because mStarNum is 0 by now when 3 stars were earned.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			//イベント加算 加点種類カウント
			if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.Normal)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
			}
			//イベント加算 ミッションバトル
			if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.VSMissionChallenge)
			{
				if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
				{
					Singleton<GameManager>.Instance.AddEventData00(Singleton<GameManager>.Instance.GetMissionInformation.vsPoint);
				}
			}
			//イベント加算 ミッションアワード
			if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionEvaluationChallenge)
			{
				Singleton<GameManager>.Instance.AddEventData00(Singleton<GameManager>.Instance.GetMissionInformation.evaluationPoint * mSaveClearStarNum);
			}	
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
		}
		
		//MISSION、EVENTの処理
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.VSMissionChallenge)
			{
				if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
				{
					Singleton<NCMBEventManager>.Instance.SendEventData();
				}
			}
			if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionEvaluationChallenge)
			{
				Singleton<NCMBEventManager>.Instance.SendEventData();
			}
		}

		int missionNum = Singleton<GameManager>.Instance.MissionNum;
		// On a first clear, shows the coin bonus with its count; the coins themselves are added
		// later in CloseMissionClearAnime.
		if( mBeforeStar == 0 ){
			for( int i=0; i<mFastClearBonus.Length; ++i ){
				mFastClearBonus[i].SetActive(true);
			}
			int clearFishNum = Singleton<GameManager>.Instance.getMissionFastClearCoinNum(missionNum);
	    	mCoinNum.text = clearFishNum.ToString();
			Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;
			// Positions the coin text for the current resolution, e.g. scale.y 1.5 gives -114.
			mCoinNum.transform.SetLocalPositionY(-76.0f*scale.y);
			
			//EVENT
            if (Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.AcquisitionCoinRace)
            {
				Singleton<GameManager>.Instance.AddEventData00(clearFishNum);
			}
		}else{
			for( int i=0; i<mFastClearBonus.Length; ++i ){
				mFastClearBonus[i].SetActive(false);
			}
		}
	}
	
	//待機
	void Wait()
	{
		// Adds frame time until mWaitTime is exceeded, then shows the buttons on the next frame.
		mTime += Time.deltaTime;
		if (mTime > mWaitTime)
		{
			mTime = 0.0f;
			mState = StateType.MoveFishingLog;
		}
	}
	
	//フィッシュログへ移動
	void MoveFishingLog()
	{
		// mState is not changed here, so these buttons are re-activated and re-positioned every
		// frame until the screen is closed.
		Vector2 ratio = Singleton<AppInfo>.Instance.ResolutionScale;
		//ミッション失敗時にはOKボタンのみ移動、成功時はボタンを両方
		if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Mission)
		{
			mShareButton.SetActive(true);
			float posX = Bass3Define.MissionClearOkButtonPos * ratio.x;
			mOkButton.transform.SetPositionX(posX);
			mOkButton.SetActive(true);
		}
		else
		{
			// Non-plain missions publish the earned star count to GameManager and use the
			// single-button OK position.
			Singleton<GameManager>.Instance.ClearStarNum = mSaveClearStarNum;
			float posX = Bass3Define.MissionFailedOkButtonPos * ratio.x;
			mOkButton.transform.SetPositionX(posX);
			mOkButton.SetActive(true);
		}
	}


    private IEnumerator TouchShareButton()
	{
		// Swaps the normal result display for the share layout and hides the buttons, the timer
		// and the dark filter for the two seconds around ShareAction.
		mMissionClear.gameObject.SetActive(false);
		for(int i = 0; i < mMissionStar.Length; i++)
		{
			mMissionStar[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < mFastClearBonus.Length; i++){
			mFastClearBonus[i].SetActive(false);
		}

		mShareMissionClear.SetActive(true);
		for(int i = 0; i < mShareMissionClearStar.Length; i++)
		{
			mShareMissionClearStar[i].gameObject.SetActive(true);
		}
		
		//ボタン音
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mShareButton.SetActive(false);
        mShareLogo.SetActive(true);
		mOkButton.SetActive(false);
        mTimeParent.SetActive(false);
		filter.SetActive(false);
		
		Singleton<GameManager>.Instance.ShareAction();
        // After two seconds the share layout is hidden, the timer is restored and the screen
        // closes as if OK were pressed.
        yield return new WaitForSeconds(2.0f);
		mShareButton.SetActive(false);
        mShareLogo.SetActive(false);
		mOkButton.SetActive(false);
        mTimeParent.SetActive(true);
		
		mShareMissionClear.SetActive(false);
		for(int i = 0; i < mShareMissionClearStar.Length; i++)
		{
			mShareMissionClearStar[i].gameObject.SetActive(false);
		}
        CloseMissionClearAnime();
	}
	
	private void TouchOkButton()
	{
		//ボタン音
		Singleton<SoundManager>.Instance.PlaySE("seButton");
        CloseMissionClearAnime();
	}

    /// <summary>
    /// ミッションクリアアニメーションを閉じる
    /// </summary>
    public void CloseMissionClearAnime()
    {
		// Pays the same first-clear coin count that StarRotationEnd02 displayed, but only when the
		// screen closes.
		if(0 == mBeforeStar){
			int missionNum = Singleton<GameManager>.Instance.MissionNum;
			int clearFishNum = Singleton<GameManager>.Instance.getMissionFastClearCoinNum(missionNum);
			Singleton<GameManager>.Instance.AddPlayerMoney(clearFishNum);
		}

        // Plain missions and any type other than VS_Mission open the fish log; VS missions open
        // the battle log.
        if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Mission)
        {
            //ミッションセレクト画面に移動
            m_FishLogGUI.OpenFishLog(FishLogGUI.OpenType.LandingState);
        }
        else if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
        {
            m_BattleMissionLogGUI.OpenBattleMissionLog(BattleMissionLogGUI.OpenType.LandingState);
        }
        else
        {
            m_FishLogGUI.OpenFishLog(FishLogGUI.OpenType.LandingState);
        }

        // The fight fish is hidden only if FishManager currently holds one.
        if (Singleton<FishManager>.Instance.FightFish)
        {
            Singleton<FishManager>.Instance.FightFish.SetActive(false);
        }

        // Deactivating this object stops Update, so the state machine does not run again until the
        // object is re-enabled.
        m_LandingGUI.SetActive(false);
        gameObject.SetActive(false);
    }

    //フエードアウト
    public void FadeOut()
    {
		// A zero-length iTween value tween that drives UpdateFade from 0 to FilterAlphaRate,
		// ignoring the time scale.
		Hashtable hash = new Hashtable();
			
		hash.Add("from", 0.0f);
		hash.Add("to", Bass3Define.FilterAlphaRate);
		hash.Add("time", 0.0f);
    	hash.Add("ignoretimescale", true);
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("onupdate", "UpdateFade");
		hash.Add("oncomplete", "CompleteFadeOut");
		
		iTween.ValueTo(this.gameObject, hash);

        // The filter is activated right after the tween is started, so its alpha is set by
        // UpdateFade.
        filter.SetActive(true);
    }

    /// <summary>
    /// αブレンドを更新する
    /// </summary>
    /// <param name="alpha">アルファ</param>
    void UpdateFade(float alpha)
    {
        // Copies, changes and writes back the material colour, because only its alpha is meant to
        // change.
        Color co = filter.GetComponent<Renderer>().material.color;
        co.a = alpha;
        filter.GetComponent<Renderer>().material.color = co;
    }

    //魚追加ミッション用のデータを設定
    public void SetNpcData(int data)
    {
        // Stores an NPC fish count; Init overwrites fishNum when it scores a VS fish-count
        // mission.
        this.fishNum = data;
    }

    //魚追加ミッション用のデータを設定
    public void SetNpcData(float data)
    {
        // Stores an NPC value in fishWeight; Init overwrites it for VS weight and length missions.
        this.fishWeight = data;
    }
	
	//Share*****************************************
	private const int starNum = 3;
	private const string offStarFileName = "e_star_off";
	private const float startRotationVectorY = 450;
	private const float startRotationTime = 0.25f;	
	private const string onStarFileName = "e_star_on";
	private const float rotationVectorY = 90.0f;
	private const float rotationTime = 0.05f;
	
	//share用
	[SerializeField]
	private GameObject mShareButton, mOkButton, mShareLogo, mTimeParent;
	[SerializeField]
	private GameObject mShareMissionClear;
	[SerializeField]
	private tk2dSprite[] mShareMissionClearStar;
	/// <summary>
	/// Star count kept from Init for the event points and GameManager.ClearStarNum after mStarNum
	/// has been counted down.
	/// </summary>
	private int mSaveClearStarNum;
	[SerializeField]
	private GameObject[] mFastClearBonus;
	[SerializeField]
	private Text mCoinNum;//ミッションクリア報酬コイン枚数
	/// <summary>
	/// Star count stored for this mission before this clear; 0 turns on the first-clear unlock,
	/// bonus display and coin payout.
	/// </summary>
	private int mBeforeStar;
}
