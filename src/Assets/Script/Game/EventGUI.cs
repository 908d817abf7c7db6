/*
 * Fills in and drives the current event screen: the score, the personal goal, the remaining time,
 * the description, the icon, the rank and the reward-coin state of the previous event.
 * openEventGUI sets a loading flag, starts the data and rank requests, and activates this object.
 * Activation runs OnEnable and OnEnableGUI, which read stored records from GameManager and the
 * event table and write every label. Update then re-positions the time labels each frame. Once
 * NCMBEventManager reports no pending syncs, Update reveals the event panel, hides the main menu
 * and writes the rank text. OnDisable hides the goal message object that OnEnableGUI picked, so
 * OnEnableGUI must have run before the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0108 // C#なのにnewの所有権が放棄されていません

public class EventGUI : MonoBehaviour {

    /// <summary>
    /// Column indexes into the two-column description tables. Column 0 is the text placed before
    /// the goal number and column 1 is the text placed after it.
    /// </summary>
    private const int TextTopIndex			= 0;
    private const int TextUnderIndex		= 1;
	private const int OneDay				= 24;
    
	//-外部参照-------------------------------------------------------------
    //イベント情報のテーブルデータ
    [SerializeField] private EventInfoTable m_EventInfoTbl;
    //イベント報酬の受け取りウィンドウ
    [SerializeField] private EventRewardConfirmation m_EventRewardConfirmation;
	// イベントGUI.
	[SerializeField] private GameObject m_EventGUI;
    //メインメニューGUI
    [SerializeField] private GameObject m_MainMenuGUI;
    //個人目標テキスト
    [SerializeField] private Text m_PersonalGoalText;

    //個人目標文字を格納する配列
    private readonly string[,] PersonalRewardDescriptionJapan = new string[,]
    {
		{"ミッションを","クリアしよう！" },
		{"VSポイントを","集めよう！" },
		{"評価ポイントを","集めよう！" },
		{"モンスターサイズの魚を","匹釣ろう！" },
		{"ビッグサイズ以上の魚を","匹釣ろう！" },
		{"魚を","匹釣ろう！" },
		{"バスを","匹釣ろう！" },
		{"ラージマウスバスを","匹釣ろう！" },
		{"パイクを","匹釣ろう！" },
		{"コインを","集めよう！" },
		{"ブルーギルを","匹釣ろう！" },
		{"クラッピーを","匹釣ろう！" },
		{"ティラピアを","匹釣ろう！" },
		{"小魚を","匹釣ろう！" },
		{string.Empty , "ビンゴを完成させよう！"},
		{"30cm以上の魚を","匹釣ろう！"},
		{"1000g以上の魚を","匹釣ろう！"},
    };

    //コンプしたら表示させる文字列
    private readonly string[] PersonalAllClearJapan = new string[]
    {
		"ミッションをクリアしよう！",
		"VSポイントを集めよう！",
		"評価ポイントを集めよう！",
		"モンスターサイズの魚を釣ろう！",
		"ビッグサイズ以上の魚を釣ろう！",
		"魚を釣ろう！",
		"バスを釣ろう！",
		"ラージマウスバスを釣ろう！",
		"パイクを釣ろう！",
		"コインを集めよう！",
		"ブルーギルを釣ろう！",
		"クラッピーを釣ろう！",
		"ティラピアを釣ろう！",
		"小魚を釣ろう！",
		"ビンゴを完成させよう！",
		"30cm以上の魚を釣ろう！",
		"1000g以上の魚を釣ろう！"
    };


    //英語表記の個人目標文字列
    readonly string PersonalRewardDescriptionEnglish_6_0 = " fishes over 30 cm!";
    /// <summary>
    /// English endings for event ids 15 and 16. OnEnableGUI uses them instead of the table row when
    /// CheckLanguage() is false and the language is not Japanese.
    /// </summary>
    readonly string PersonalRewardDescriptionEnglish_6_1 = " fishes over 1000 g!";
    /// <summary>
    /// Rows are indexed directly by the numeric value of CurrentEvent. The row order must match the
    /// order of the event enum values, and an id past the last row throws IndexOutOfRangeException.
    /// </summary>
    private readonly string[,] PersonalRewardDescriptionEnglish = new string[,] 
	{  
		{"Clear the " , " missions!"},
		{"Collect " , " VS Points!" },
		{"Collect " , " Value Point" },
		{"Catch " , " monster size fish" },
		{"Catch " , " big size fish!" },
		{"Catch " , " fish!" },
		{"Catch " , " Bass!" },
		{"Catch " , " Large Mouth Bass!" },
		{"Catch " , " Pike" },
		{"Collect " , " coins!" },
		{"Catch " , " Bluegill!" },
		{"Catch " , " Crappie!" },
		{"Catch " , " Tilapia!" },
		{"Catch " , " small fish!" },
		{"Complete " , "bingo!"},
		{"Catch " , " fishes over 10 in!"},
		{"Catch " , " fishes over 2 lbs.!"},
    };

    //英語表記のコンプしたら表示させる文字列
    readonly string PersonalAllClearEnglish_6_0 = "Catch the fish over 30 cm!";
    /// <summary>
    /// All-clear texts for ids 15 and 16, chosen under the same language conditions as the goal
    /// endings above.
    /// </summary>
    readonly string PersonalAllClearEnglish_6_1 = "Catch the fish over 1000 g!";
    private readonly string[] PersonalAllClearEnglish = new string[] 
    { 
		"Clear the mission!",
		"Collect the VS Points!",
		"Collect the Value Point!",
		"Catch the monster size fish!",
		"Catch the big size fish!",
		"Catch the fish!",
		"Catch the Bass!",
		"Catch the Large Mouth Bass!",
		"Catch the Pike!",
		"Collect the coin!",
		"Catch the Bluegill!",
		"Catch the Crappie!",
		"Catch the Tilapia!",
		"Catch the small fish!" ,
		"Complete the bingo!",
		"Catch the fish over 10 in!",
		"Catch the fish over 2lbs.!"
	};

	//メッセージタイプを格納
	[SerializeField] private GameObject m_MessageType;

    //ビンゴGUIへのコンポーネント
    [SerializeField] private GameObject m_BingoGUI;

	//読み込み中か
	private GameObject m_TargetMessageGameObject;
	/// <summary>
	/// Set by openEventGUI and cleared by Update once no sync is pending. While it is true, Update
	/// waits to reveal m_EventGUI.
	/// </summary>
	private bool mIsLoading = false;


	//残り時間表示オブジェクト
    [SerializeField] private GameObject mRemaining;

	//残り時間テキスト
	[SerializeField] private Text mRemainingTime;


	//イベントアイコン画像
	[SerializeField] private tk2dSprite mEventIcon;

	//説明テキスト
	[SerializeField] private AutoTextSetter mDescription;

	//魚の匹数説明テキスト
	[SerializeField] private AutoTextSetter mFishCount;

	//魚の匹数
	[SerializeField] private Text mFishNum;

	//自分のランキング
	[SerializeField] private Text mRankNum;

	//旧イベントGUIへのコンポーネント
	[SerializeField] private OldEventGUI m_OldEventGUI;
	[SerializeField] private GameObject m_OldGUI;
	//旧イベント報酬獲得時のエフェクト
	[SerializeField] private tk2dSprite mCoinIcon;
	//報酬テーブル
	[SerializeField] private EventInfoTable m_EventInfoTable;

	[SerializeField] private EventRankingGUI mEventRankingGUI;

	//コンプ時用テキスト
	[SerializeField] private Text mAllClearText;

	//ビンゴ用ボタン
	[SerializeField] private tk2dSprite m_BingoButton;

	//座標
	[SerializeField] private float[] mRemainingPos;
	/// <summary>
	/// Both position arrays need at least two entries. Index 0 is used for Japanese and index 1 for
	/// every other language, and Update scales them by the screen width.
	/// </summary>
	[SerializeField] private float[] mRemainingPosTime;

	//旧イベントボタン
	[SerializeField] private GameObject mOldEventButton;
    //---------------------------------------------------------------------
    void Start () {

    }

    /// <summary>
    /// Every activation rebuilds all labels, so reopening the screen picks up the latest stored
    /// record values.
    /// </summary>
    void OnEnable() {
    	OnEnableGUI();

    }
    /// <summary>
    /// Uses the message object that the last OnEnableGUI call found. If OnEnableGUI never assigned
    /// it, this line throws.
    /// </summary>
    void OnDisable() {
    	//メーター用メッセージを非表示
		m_TargetMessageGameObject.SetActive(false);
    }
    /// <summary>
    /// Computes the score and the next personal goal, then writes the goal, time, description,
    /// icon, count and old-reward-coin state. The statements run top to bottom, and the button and
    /// coin visibility at the end has the final say.
    /// </summary>
    void OnEnableGUI() {

		// The event id is used both as a row index into the text tables and as the key for the
		// event table and the sprite name.
		int id = (int)Singleton<GameManager>.Instance.CurrentEvent;
		int goal = 0;
		int num = 0;
		int num1 = 1;
		int num2 = 0;
		int num3 = 0;

		//記録されている数値を取得
		double record = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEvent);
		// The stored record keeps a week index above 10^12 and the score below it. For example,
		// 3000005000000 gives a remainder of 5000000.
		double score = record % 1000000000000;
		//スコア
		int nowValue = 0;
		if((Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MonsterFishParty) ||
			(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BigFishParty)){
			// The two party events scale their score by 10^7. Event types in neither list keep
			// nowValue at 0.
			nowValue = (int)(score/10000000);
		}else if((Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionClearChallenge) ||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.VSMissionChallenge) ||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionEvaluationChallenge) ||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.CumulativeNumAnimals)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BassHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.LargeMouthBassHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.PikeHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.AcquisitionCoinRace)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BluegillHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.CrappieHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.TilapiaHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.HereticalDoctrineHunter)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BingoSheet)||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BigFishContest) ||
		(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.HeavyFishContest)
		) 
		{
			// The listed event types scale their score by 10^6. For example, a score of 5000000
			// gives nowValue 5.
			nowValue = (int)(score/1000000);
		}

        // 現在対象となる個人目標取得
		for(int i=0;i<m_EventInfoTbl.getEventInfo(id).personalGoalNum.Length-1;i++){
			num3 = m_EventInfoTbl.getEventInfo(id).personalGoalNum[num];
			num2 = m_EventInfoTbl.getEventInfo(id).personalGoalNum[num1];
			if(( num3 <= nowValue) && (num2 > nowValue) ) {
				goal = i+1;
				break;
			}
				// num and num1 move in step with i, so they always point at goals[i] and
				// goals[i+1].
				num++;
				num1++;
		}

        // 現在対象になっている個人目標のテキスト表示
        if(!Singleton<GameManager>.Instance.CheckLanguage()){
	        if( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ){
	            m_PersonalGoalText.text = PersonalRewardDescriptionJapan[id,TextTopIndex]+m_EventInfoTbl.getEventInfo(id).personalGoalNum[goal]+PersonalRewardDescriptionJapan[id,TextUnderIndex];
	        }else{
	        	string TextTop = PersonalRewardDescriptionEnglish[id,TextTopIndex];
	        	string mEventData = m_EventInfoTbl.getEventInfo(id).personalGoalNum[goal].ToString();
				string TextUnder = PersonalRewardDescriptionEnglish[id,TextUnderIndex];   		
	            // Ids 15 and 16 swap the table ending for the metric wording, while the number
	            // still comes from personalGoalNum.
	            if( id == 15 ){
    	        	TextUnder = PersonalRewardDescriptionEnglish_6_0;
	            }else if( id == 16 ){
    	        	TextUnder = PersonalRewardDescriptionEnglish_6_1;
	            }
 	            m_PersonalGoalText.text = TextTop + mEventData + TextUnder;
   	        }
        }else{
            m_PersonalGoalText.text = PersonalRewardDescriptionEnglish[id,TextTopIndex]+m_EventInfoTbl.getEventInfo(id).personalGoalNum[goal]+PersonalRewardDescriptionEnglish[id,TextUnderIndex];
        }

		// The amount still needed for the current target. With the example above, 30 - 12 gives
		// 18, which is written into the message's Num label.
		int goalNum = m_EventInfoTbl.getEventInfo(id).personalGoalNum[goal] - nowValue;



		//使用言語(添字)
		string mLanguage = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "JP" : "EN" ;
		//メーター用メッセージを表示
		m_TargetMessageGameObject = m_MessageType.transform.Find("MessageType"+m_EventInfoTbl.getEventInfo(id).goalMessageType+"_"+mLanguage).gameObject;
		// The message object is found by name as "MessageType" + goalMessageType + "_JP" or "_EN".
		// Its child "Num" must exist, or the lookup fails with a null reference.
		UnityEngine.UI.Text mText = m_TargetMessageGameObject.transform.Find("Num").GetComponent<UnityEngine.UI.Text>();
		mText.text = goalNum.ToString();
		m_TargetMessageGameObject.SetActive(true);

		//個人目標が全部コンプした場合
		int len = m_EventInfoTbl.getEventInfo(id).personalGoalNum.Length - 1;
		// Reaching the last goal value switches to the all-clear text and hides the goal message
		// object.
		if(nowValue >= m_EventInfoTbl.getEventInfo(id).personalGoalNum[len]){
			mAllClearText.gameObject.SetActive(true);
			m_TargetMessageGameObject.SetActive(false);
	        if(!Singleton<GameManager>.Instance.CheckLanguage()){
		        if( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ){
		            m_PersonalGoalText.text = PersonalAllClearJapan[id];
		        }else{
		        	string mStrings = PersonalAllClearEnglish[id];
		            if( id == 15 ){
    	    	    	mStrings = PersonalAllClearEnglish_6_0;
	            	}else if( id == 16 ){
    		        	mStrings = PersonalAllClearEnglish_6_1;
	            	}
	            	m_PersonalGoalText.text = mStrings;
        	    }
            }else{
	            // The all-clear branch mirrors the goal-text branch: CheckLanguage() true always
	            // takes the English table entry.
	            m_PersonalGoalText.text = PersonalAllClearEnglish[id];
            }
		}else{
			mAllClearText.gameObject.SetActive(false);
		}


		//言語別でスプライト名の変更(一時対処)
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
			// 日本語表記のテクスチャ名を作成
			mEventIcon.SetSprite("event_l_img"+id.ToString("D2")+"_jp");
		}else{
			// 英語表記のテクスチャ名を作成
			mEventIcon.SetSprite("event_l_img"+id.ToString("D2")+"_en");
		}

		//現在のイベント週を取得
		int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;

		//開催予定イベント数計算
		int eventNum = courseDay/Bass3Define.EventsMaxNumDays;
		// The remainder is the day within the current holding period. It feeds the remaining-time
		// sum below.
		int eventNumCul = courseDay%Bass3Define.EventHoldingPeriod;

		//現在の説明文(添字)
		int mEventNumTurn = courseDay/Bass3Define.EventHoldingPeriod;
		// Picks the description group from how many holding periods have passed, wrapped by
		// EventGroupMax.
		int mEventNum = mEventNumTurn%Bass3Define.EventGroupMax;
		// Picks the text within that group, wrapped by the group's entry in EventGroupMaxNum.
		int mIncidentNum = eventNum%Bass3Define.EventGroupMaxNum[mEventNum];
		//開催予定イベントのインデックス取得
		int mEventIndex = Bass3Define.EventGroupMaxTbl[mEventNum];

		//開催予定イベント取得(日本語以外)
		if(Singleton<GameManager>.Instance.CheckLanguage() == false){
			//日本
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
				// The file name is built from two zero-padded numbers. For example, mEventNum 3
				// and mIncidentNum 1 give "event/event_description_03_01".
				mDescription.setTextFileName("event/event_description_"+mEventNum.ToString("D2")+"_"+mIncidentNum.ToString("D2"),4);
			}else{
				if(mEventNum == 6){
					// English text for group 6 appends Bass3Define.ChangeText to the file name.
					// Every other case uses the plain name.
					mDescription.setTextFileName("event/event_description_"+mEventNum.ToString("D2")+"_"+mIncidentNum.ToString("D2") + Bass3Define.ChangeText,4);
				}else{
					mDescription.setTextFileName("event/event_description_"+mEventNum.ToString("D2")+"_"+mIncidentNum.ToString("D2"),4);
				}
			}
		}else{
			mDescription.setTextFileName("event/event_description_"+mEventNum.ToString("D2")+"_"+mIncidentNum.ToString("D2"),4);
		}

		//現在時刻と現在日時の差を計算して、残り時間の計算を行う
		int date = Singleton<NCMBEventManager>.Instance.RemainTimeHour;
		int minute = Singleton<NCMBEventManager>.Instance.RemainTimeMinute;
		// Remaining hours are RemainTimeHour plus the whole days left in the period times
		// Bass3Define.OneDay. For example, RemainTimeHour 5 with two days left adds 2 * OneDay to
		// the 5.
		int eventHoldingPeriod = Bass3Define.EventHoldingPeriodCul;
		eventHoldingPeriod -= eventNumCul;
		eventHoldingPeriod *= Bass3Define.OneDay;
		date += eventHoldingPeriod;
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
			mRemainingTime.text = date.ToString() + "時間" + minute.ToString() + "分";
		}else{
			mRemainingTime.text = date.ToString() + "hr. " + minute.ToString() + "min.";
		}

		//ビンゴボタンの非表示(一旦非表示)
		m_BingoButton.gameObject.SetActive(false);

		//説明文を変更
		switch((int)Singleton<GameManager>.Instance.CurrentEvent){
			//ランキングは難易度同じ
			case (int)GameManager.EventType.MissionClearChallenge:
				// Ranking events show their own unit label instead of the generic count label used
				// in the default case.
				mFishCount.setTextFileName("event/event_ranking_mission_clear",0);
				break;
			//ランキングは難易度同じ
			case (int)GameManager.EventType.VSMissionChallenge:
				mFishCount.setTextFileName("event/event_ranking_vs_mission_clear",0);
				break;
			//ランキングは難易度同じ
			case (int)GameManager.EventType.MissionEvaluationChallenge:
				mFishCount.setTextFileName("event/event_ranking_mission_value",0);
				break;
			//ランキングは難易度同じ
			case (int)GameManager.EventType.AcquisitionCoinRace:
				mFishCount.setTextFileName("event/event_ranking_coin",0);
				break;
			// BingoSheet is the only case that turns the bingo button back on after it was hidden
			// above.
			case (int)GameManager.EventType.BingoSheet:
				mFishCount.setTextFileName("event/event_ranking_bingo",0);
				m_BingoButton.gameObject.SetActive(true);
				break;
			default:
				mFishCount.setTextFileName("common/num",0);
				break;
		}

		//魚の数を表示
		mFishNum.text = nowValue.ToString();


		//--------------旧イベント報酬獲得時の処理-------------
			//報酬獲得を受け取ってない場合は報酬エフェクトを表示する。
			//------------------旧イベント--------------
			int oldRewardFlag = Singleton<GameManager>.Instance.getOldEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld);
			//記録されている数値を取得
			double oldEventRecord = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld);
			// The old-event reward flag packs a state in its last digit and a week number in the
			// digits above. For example, 42 means state 2 in week 4.
			int	flag = oldRewardFlag%10;
			double oldEventScore = oldEventRecord%1000000000000;
			int courseDayChange=courseDay;
			// A single subtraction of EventGroupMax, then a division by EventsMaxNumDays, gives
			// the week that is compared with the week stored in the flag.
			if(courseDayChange >= Bass3Define.EventGroupMax){
				courseDayChange = courseDayChange - Bass3Define.EventGroupMax;
			}
			int courseDayChange2 = courseDayChange/Bass3Define.EventsMaxNumDays;
	
			int OldWeek = oldRewardFlag/10;
	        // State 1 with a non-zero old score, recorded for this same week, decides whether a
	        // reward is pending. States 0 and 3 hide the coin, state 2 shows it, and any other
	        // state leaves it unchanged.
	        if (flag == 1 && oldEventScore != 0 && OldWeek == courseDayChange2){
				int rank = 0;
				int Myrank = Singleton<GameManager>.Instance.EventMyOldRank;
				// Rank tiers: rank 1 uses rankReward[0], 2 to 5 uses [1], 6 to 20 uses [2], 21 to
				// 100 uses [3], any higher rank uses [4], and a rank of 0 or less gives no reward.
				if(Myrank <= 0)
					rank = 0;
				else if(Myrank == 1)
					rank = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[0];
				else if(Myrank <= 5)
					rank = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[1];
				else if(Myrank <= 20)
					rank = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[2];
				else if(Myrank <= 100)
					rank = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[3];
				else 
					rank = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[4];
				//コインエフェクトを非表示
				mCoinIcon.gameObject.SetActive(false);
				// A non-zero rank reward rewrites the flag to state 2 while keeping the week. For
				// example, flag 41 becomes 42.
				if(rank != 0){
					int week = oldRewardFlag/10;
					//報酬領域を書き換える
					Singleton<GameManager>.Instance.setEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld, week*10 + 2);
					//コインエフェクトを表示
					mCoinIcon.gameObject.SetActive(true);
				}
					// The old event's score uses the same per-type scaling as the current event's
					// score above.
					double oldNum = oldEventScore%1000000000000;
					//スコア
					int oldValue = 0;
					switch(Singleton<GameManager>.Instance.CurrentEventOld){
						case GameManager.EventType.MonsterFishParty:
						case GameManager.EventType.BigFishParty:
							oldValue = (int)(oldNum/10000000);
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
							oldValue = (int)(oldNum/1000000);
							break;
					}
					// Reaching the old event's second goal value also marks the reward state 2,
					// even when the rank gave nothing.
					if(oldValue >= m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).personalGoalNum[1]){
						int week = oldRewardFlag/10;
						//報酬領域を書き換える
						Singleton<GameManager>.Instance.setEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld, week*10 + 2);
						//コインエフェクトを表示
						mCoinIcon.gameObject.SetActive(true);
					}
			}else if(flag == 0 || flag == 3){
				//コインエフェクトを非表示
				mCoinIcon.gameObject.SetActive(false);
			}else if(flag == 2){//コインエフェクトを表示
				mCoinIcon.gameObject.SetActive(true);
			}

			//現在表示しているイベントのペースを計算する
			int albuseData = courseDay/Bass3Define.EventHoldingPeriod;
			// In the first holding period, the old-event button and the coin are hidden. Otherwise
			// both are shown, overriding whatever the flag checks above set for the coin.
			if(albuseData == 0){
				//一回目のイベントだったら非表示にする
				mOldEventButton.SetActive(false);
				//コインエフェクトを非表示
				mCoinIcon.gameObject.SetActive(false);
			}else{
				mOldEventButton.SetActive(true);
				//コインエフェクトを表示
				mCoinIcon.gameObject.SetActive(true);
			}
	}
    /// <summary>
    /// Runs every frame. It positions the time labels, finishes an open request once syncing is
    /// done, refreshes the coin from the old reward flag, and handles a pending re-receive request.
    /// </summary>
    void Update () {
		//解像度を取得
		Vector2 aSize = Singleton<AppInfo>.Instance.NativeResolution;
		// Positions are authored for Bass3Define.OriginalWidth and scaled by the ratio of the
		// actual native width to it.
		float aScale = aSize.x / Bass3Define.OriginalWidth;

		//言語別で座標を変更
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
			mRemaining.transform.SetLocalPositionX(mRemainingPos[0] * aScale);
			mRemainingTime.transform.SetLocalPositionX(mRemainingPosTime[0] * aScale);
		}else{
			mRemaining.transform.SetLocalPositionX(mRemainingPos[1] * aScale);
			mRemainingTime.transform.SetLocalPositionX(mRemainingPosTime[1] * aScale);
		}

		//データを受信完了したら画面を遷移する
		if(mIsLoading && 0 == Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount()){
			//読み込み中を解除
			mIsLoading = false;
			//イベントGUIを開く
			m_EventGUI.SetActive(true);

			//メニューGUIを非表示
			m_MainMenuGUI.SetActive(false);

			// Switches the game status to Event at the moment the panel becomes visible.
			Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Event;

			//現在記録されているの値を取得
			double record = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEvent);
			// The digits above 10^12 hold the week the record was written in.
			int nowIndex = (int)(record/1000000000000);
			int nowEventWeek = (int)(Singleton<NCMBEventManager>.Instance.EventCourseDay/Bass3Define.EventsMaxNumDays);
			double score = record%1000000000000;
			int nowScore = 0;
			switch(Singleton<GameManager>.Instance.CurrentEvent){
				case GameManager.EventType.MonsterFishParty:
				case GameManager.EventType.BigFishParty:
					nowScore = (int)(score/10000000);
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
					nowScore = (int)(score/1000000);
					break;
			}

			//週が変更されている場合は、合計値を0にする
			if(nowIndex != nowEventWeek){
				nowScore = 0;
			}


			//値が -1またはスコアが無い場合は「 - 位」を代入
			//言語別で順位の表示を変更
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
				// A dash is shown when there is no positive rank or no current-week score, and the
				// raw score is also 0. The next branch shows a dash for any rank of 0 or less.
				if( ((Singleton<GameManager>.Instance.EventMyRank <= 0) || nowScore <= 0) && score <= 0 ){
					mRankNum.text = "  -  " + "位";
				}else if( Singleton<GameManager>.Instance.EventMyRank <= 0 ){
					mRankNum.text = "  -  " + "位";
				}else{
					mRankNum.text = Singleton<GameManager>.Instance.EventMyRank.ToString() + "位";
				}
			}else{
				if( ((Singleton<GameManager>.Instance.EventMyRank <= 0) || nowScore <= 0) && score <= 0 ){
					mRankNum.text = "  -  " + "th";
				}else{
					// The suffix is picked by exact comparison with 1, 2 and 3, and any other rank
					// gets "th". For example, 4 becomes "4th".
					if(Singleton<GameManager>.Instance.EventMyRank == 1){
						mRankNum.text = Singleton<GameManager>.Instance.EventMyRank.ToString() + "st";
					}else if(Singleton<GameManager>.Instance.EventMyRank == 2){
						mRankNum.text = Singleton<GameManager>.Instance.EventMyRank.ToString() + "nd";
					}else if(Singleton<GameManager>.Instance.EventMyRank == 3){
						mRankNum.text = Singleton<GameManager>.Instance.EventMyRank.ToString() + "rd";
					}else{
						mRankNum.text = Singleton<GameManager>.Instance.EventMyRank.ToString() + "th";
					}

					// After the suffix is set, a rank of 0 or less is overwritten with a dash.
					if( Singleton<GameManager>.Instance.EventMyRank <= 0 ){
						mRankNum.text = "  -  " + "th";
					}
				}
			}

		}
		//旧イベント獲得報酬が見つかる
		int OLDrewardFlag = Singleton<GameManager>.Instance.getOldEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld);
		// Each frame only the state digit is read here. The week comes from the current course
		// day.
		int OLDflag = OLDrewardFlag%10;

		//現在のウィーク数を取得
		int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		// In week 0, state 2 does not show the coin, which matches the first-period hiding in
		// OnEnableGUI.
		int week = courseDay / Bass3Define.EventHoldingPeriod;

		//旧イベントフラグ参照
		if(OLDflag == 0 || OLDflag == 3){
			//非表示
			mCoinIcon.gameObject.SetActive(false);
		}else if(OLDflag == 2 && week != 0){
			//表示
			mCoinIcon.gameObject.SetActive(true);
		}


		//お知らせを受け取る新事に、画面遷移をさせる
		if( Singleton<GameManager>.Instance.IsReReceiveEventDataFlag == true && 0 == Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() ) {
			//更新が終わったら処理を行う
			Singleton<GameManager>.Instance.IsReReceiveEventDataFlag = false;

			//古いイベントギフト受け取り画面へ遷移する
			openOldEventGUI();
		}

    }

	//----------------------------------------------------------------------
    public void  openOldEventGUI() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        //順位が　-1の場合は受け取る事が出来ないエラーウィンドウを表示させる
        if(Singleton<GameManager>.Instance.EventMyOldRank == -1) {
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow(24, null);
        }else {
            //旧イベント報酬ウィンドウを開く
            m_EventGUI.SetActive(false);
            // Hides this panel first, then hands control to the old-event GUI.
            m_OldEventGUI.openEventGUI();
        }
    } 

	//ランキングを開く
	public void openRanking() {
        // Opens the ranking view and hides the event panel.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mEventRankingGUI.OpenEventRanking();
        m_EventGUI.SetActive(false);
	}

    // ------------------------------
    // 外部アクセス メソッド
    // ------------------------------
    public void openEventGUI() {
		//トランジション開始
		mIsLoading = true;

		//GoogleAnalytics送信
		string mEventNum = "Event ";
		// The analytics action is "Event " followed by the numeric event id. For example, id 5
		// gives "Event 5".
		mEventNum += ((int)Singleton<GameManager>.Instance.CurrentEvent).ToString();
		GoogleAnalyticsV3.instance.LogEvent("EVENT", mEventNum, "Label", 0L);

		//データ取得を最新に更新をする
		Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEvent);
		Singleton<GameManager>.Instance.getEventIndexOldData((int)Singleton<GameManager>.Instance.CurrentEventOld);
		//自分のランキングを取得する
		Singleton<NCMBEventManager>.Instance.RecieveMyEventRank();
		Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
		// Activating the object runs OnEnable, which fills the labels immediately. The event panel
		// itself appears only later, from Update.
		this.gameObject.SetActive(true);

    } 

    //------------------------------
    //GUIを非表示するだけの処理
    //------------------------------
    private void  closeEventGUI() {
        //メインメニューGUIを表示してEvent01GUIを非表示にします。
        m_MainMenuGUI.SetActive(true);

		// Reverses the screen swap: the main menu is shown and both the event panel and this
		// object are turned off.
		m_EventGUI.SetActive(false);

        this.gameObject.SetActive(false);

		//ボタン音
		Singleton<SoundManager>.Instance.PlaySE("seCancel");

        //DOKポップアップを表示
        if (Singleton<GameGUIManager>.Instance.InterstitialSkip == false) {

            // When ads are not disabled, a loaded interstitial is shown; otherwise
            // TormeToRectangle.Display runs. Both paths request the next ad and count one
            // interstitial.
            if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
            {
                //動画インタースティシャル
                AdMobInterstitialManager.Instance.SetNextRequest();
                AdMobInterstitialManager.Instance.show(false);
                Singleton<GameGUIManager>.Instance.InterstitialCounter++;
            }
            else if (!Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded)
            {
                //DOKポップアップ
                AdMobInterstitialManager.Instance.SetNextRequest();
                TormeToRectangle.Instance.Display();
                Singleton<GameGUIManager>.Instance.InterstitialCounter++;
            }
        }
    } 

    //------------------------------
    // 報酬受け取りGUI表示メソッド
    //------------------------------
    private void  OpenEventRewardConfirmation() {
		// Passes the current event id to the reward confirmation window and plays the button
		// sound.
		m_EventRewardConfirmation.OpenEventRewardConfirmation((int)Singleton<GameManager>.Instance.CurrentEvent);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    //ビンゴGUI表示メソッド
    private void OpenBingoGUI() {

        // Only shows the bingo object; nothing here sets up its contents.
        m_BingoGUI.SetActive(true);

    }
  
}

#pragma warning restore 0108 // C#なのにnewの所有権が放棄されていません
