/*
 * Acts as the single long-lived hub of the fishing game. It survives scene loads, owns the
 * SaveData object and exposes most of its fields and operations through thin wrappers. It also
 * keeps session state such as the chosen course, mission or tournament, event and ranking data.
 * Scene changes go from LoadNextScene through the fade-out callback CompleteFadeOut into the
 * LoadNextSceneName coroutine, and the Load*Scene helpers first reset per-play counters and mode
 * data. Mission and tournament setup copies table rows into fields that getSeason, getWeather and
 * getWaterTemperatureType later read, resolving Random entries once; at the end of a VS mission or
 * tournament, UpdateMissionRanking snapshots the previous order and rebuilds m_MissionRanking by
 * sorting player and NPC results, which the getRanking family and getFishLogStatus then read.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
	//==========================================================================
	//定数定義
	//==========================================================================
	private const int TournamentInfoNum = 29;
	/// <summary>
	/// Number of tournament data rows cycled by day in SetTournamentData; day divided by this value
	/// gives the week used to swap the two wetland courses.
	/// </summary>
	private const int TournamentMaxNum = 10;
	/// <summary>
	/// Width of each row of GetFishFlgData.
	/// </summary>
	public const int GetFishFlagNum = 5;
	/// <summary>
	/// Length of both ranking arrays: one player slot plus two NPC slots, matching the
	/// missionCharacterNum enum.
	/// </summary>
	public const int m_missionCharacterNum = 3;
	public const double AppVersion = 0d;
	/// <summary>
	/// Cap applied by AddPlayerMoney to both the balance and the lifetime coin count.
	/// </summary>
	public const int MaxMoney = 999999;
	/// <summary>
	/// Level at which AddPlayerExp stops raising LV.
	/// </summary>
	public const int MaxPlayerLV = 99;
	/// <summary>
	/// Base margin in pixels, scaled by screen height in getScrollViewPosMargin.
	/// </summary>
	private const float ScrollPosPosMargin = 15f;

	//世代交代の度に変更
	public readonly int[,] GetFishFlgData = new int[6,5]{{0,2,7,4,10},{1,2,6,8,10},
														{0,3,7,9,11},{0,2,4,5,9},
														{0,2,3,9,11},{1,6,4,8,10}};
	/// <summary>
	/// Current placing table: element i holds the character in place i, where 0 is the player and 1
	/// and 2 are the first and second NPC. -1 marks a slot not yet ranked, which the getRanking
	/// readers replace with i.
	/// </summary>
	[SerializeField]
	private int[] m_MissionRanking = new int[]{-1,-1,-1};
	/// <summary>
	/// Copy of m_MissionRanking taken by UpdateMissionRanking before each re-sort, so callers can
	/// compare the previous order with the new one.
	/// </summary>
	[SerializeField]
	private int[] m_MissionRankingOld = new int[]{-1,-1,-1};
	/// <summary>
	/// Set from outside through LoadFishPlacementEnd and stays false until fish placement is
	/// reported done.
	/// </summary>
	private bool mLoadFishPlacementEnd = false;
	[SerializeField]
	PlayerExpTbl m_PlayerExpInfoTbl;
	[SerializeField]
	private UnityEngine.Camera	m_GUICamera;
	public  bool isGameCloudInit;
	public bool isRestore;
	public bool isRestoreUpgrade;
	/// <summary>
	/// Per-mode result lists used by the checkClearFish methods. They are created in Start, filled
	/// once while empty and then refreshed in place on later checks. InitRankArray clears them so
	/// the next play builds entries for its own participant count.
	/// </summary>
	private List<GameManager.MissionFishNum> mMissionFishNum;
	private List<GameManager.MissionFishWeight> mMissionFishWeight;
	private List<GameManager.MissionFishLength> mMissionFishLength;
	[SerializeField]
	MissionInfoTbl[] m_MissionInfo;
	[SerializeField]
	private MissionInfoReleaseTbl[] m_MissionInfoRelease;
	[SerializeField]
	BoatInfoTbl		m_BoatInfoTbl;
	[SerializeField]
	TournamentConditionInfoTbl[] m_TournamentConditionInfo;
	[SerializeField]
	TournamentDataTbl[] m_TournamentDataTbl;
	[SerializeField]
	TournamentNpcDataTbl[] mTournamentNpcDataTbl;
	[SerializeField]
	private EventInfoTable  m_EventInfoTable;

	/// <summary>
	/// Row of the current course's mission table, copied in by SetmissionInfo. getSeason,
	/// getWeather and getWaterTemperatureType overwrite its Random values here with the values they
	/// draw.
	/// </summary>
	private MissionInfoTbl.MissionInfo 		m_MissionInformation;
	/// <summary>
	/// Condition row chosen by SetTournamentInfo; read for tournament season, weather and water
	/// temperature.
	/// </summary>
	private TournamentConditionInfoTbl.TournamentConditionInfo m_TournamentConditionInformation;
	/// <summary>
	/// Tournament row chosen by SetTournamentData, with its course possibly swapped between the two
	/// wetlands.
	/// </summary>
	private TournamentDataTbl.TournamentData m_TournamentData;
	private int	m_TournamentNum;
	private int m_StartTournamentDayNum;

	[SerializeField]
	private GameManager.GameStatusNum 		m_GameStatus;
	private GameObject						m_NpcPlaceTable;
	/// <summary>
	/// Conditions for free fishing, set through SetFreeFishingInfo; also the fallback source for
	/// modes other than mission and tournament.
	/// </summary>
	private FreeFishingInfo					m_FreeFishingInfo;

	[SerializeField]
	EventType mCurrentEvent;
	EventType mCurrentEventOld;
	bool mNpcPauseFlag = false;
	bool mIsEventDataUpdate = false;

	/// <summary>
	/// Backing field for IsPause; the property setter also drives Time.timeScale.
	/// </summary>
	bool						mIsPause;
	int							mRankingCount;
	int							mWeeklyRankingCount;
	int							mAllRankingCount;
	int							mWeeklyPlayerRank;//TOP100で表示順が変わるため使わない
	int							mAllPlayerRank;//TOP100で表示順が変わるため使わない
	int                         mFishNumber;
	int							mTournamentRank;
	int							mTournamentPlayerRank;//TOP100で表示順が変わるため使わない
	int							mPlayerRank;
	int                         m_MissionNum;
	float                       mHeightResolutionRate;
	float                       mWidthResolutionRate;
	
	string                      mNextSceneName;
	
	[SerializeField]
	RankingParams[]				mWeeklyRanking = new RankingParams[25];
	[SerializeField]
	RankingParams[]				mAllRanking = new RankingParams[25];
	[SerializeField]
	TournamentRankingData[]		mTournamentRanking = new TournamentRankingData[25];
	[SerializeField]
	EventRankingData[]			mEventRankingData = new EventRankingData[25];
	/// <summary>
	/// Holds all persistent data and is replaced only by DataTakeoverInitData. Most public
	/// accessors read or write through it without saving, so callers must call Save for changes to
	/// persist; AddPlayerMoney is the accessor that saves by itself.
	/// </summary>
	[SerializeField]
	private SaveData			 _SaveData = new SaveData();

	int                         mEventRank;
	int                         mTournamentIndex;
	/// <summary>
	/// Course used for mission lookups and NPC tables; SetTournamentData overwrites it with the
	/// tournament's course.
	/// </summary>
	CourseType					mCourseType = CourseType.CircleLake;
	CourseType					mPreCourseType = CourseType.None;
	int                         m_TournamentTopRankerDataNum;
	/// <summary>
	/// Arrays whose null entries are replaced with new objects by their property getters.
	/// </summary>
	TournamentTopRankerData[]	m_TournamentTopRankerData = new TournamentTopRankerData[Bass3Define.TopRankerDataNum];
	TournamentReplayData[]		m_TournamentReplayDataNpc = new TournamentReplayData[Bass3Define.SelectReplayData];
	TournamentReplayData		m_TournamentReplayDataPlayer = new TournamentReplayData();
	int							mTournamentReplayDataNumNpc = 0;
	cTournamentParams[]			selectProfile = new cTournamentParams[25];
	cTournamentParams[]			selectProfileWeekly = new cTournamentParams[25];
	cTournamentParams			weeklySelectProfile = new cTournamentParams();
	/// <summary>
	/// Set by the fade-out callback of LoadNextTournamentScene and cleared by LoadTournamentScene.
	/// </summary>
	bool						mLoadNpcDataFadeOutFlag = false;
	/// <summary>
	/// -1 means no NPC chosen; InitRanking resets both ids to -1.
	/// </summary>
	int							mNpcAId = -1;
	int							mNpcBId = -1;
	int							mLevelA = 0;
	int							mLevelB = 0;
	Vector3						mTournamentInitPos;
	Vector3						mTournamentInitRotation;
	int							mTournamentInformationDay; //チュートリアル中はDayが進まないのでGUIに表示するDayはこちらを使う
	int							mOldDay;
	public int mEventMyRank;
	public int mEventMyOldRank;
	/// <summary>
	/// -1 means unset; the first CurrentEvent read stores the event computed then, and later reads
	/// leave it alone.
	/// </summary>
	public int mCheckEventNow = -1;
	public bool mDrawEventRewardFlag = false;
	public bool mOpenTournamentRewardWindowFlag = false;
	public bool mOpenRectangleFlag = false;
	public bool mIsInGameFlag;
	public bool mPurchaseEndFlag = false;

	/// <summary>第一ボーナスフラグ</summary>
	[SerializeField]
	bool					allCoinPresentFlag = false;
	/// <summary>第二ボーナスフラグ</summary>
	[SerializeField]
	bool					personCoinPresentFlag = false;

	//魚TestTutorialに渡す
	bool					coinPresentFlag = false;
	public int receiveDataTakeoverSendState;
	public float levitationLength;		//水面感知距離
	[SerializeField]
	public float biteDownWaitMax;	//ショートバイト後のバイト時間最大値

	[SerializeField]
	public TutorialInitTbl mTutorialInitTbl;
	bool mStartTutorialFlag;
	bool mStartPlaceTutorialFlag;
	int mTutorialFishPointNum;
	
	[SerializeField]
	public LureDivingFlameTbl		m_LureDivingFlame;
	[SerializeField]
	FishLifeGaugeTbl				mFishLifeGaugeTbl;
	[SerializeField]
	private float					mUseItemIconAlphaAnimaTime;
	[SerializeField][Tooltip("0-1")]
	private float					mUseItemIconAlphaMin;
	[SerializeField][Tooltip("0-1")]
	private float					mUseItemIconAlphaMax;
	[SerializeField]
	CameraSettingParamTbl			mCameraSettingParamTbl;
	[SerializeField]
	FishLightTbl					mFishLightTbl;
	[SerializeField]
	LureDistanceRangeTbl			mLureDistanceRangeTbl;
	int								mCountFishingPointNum;
	[SerializeField] [Tooltip("全内蔵フォントを少し上にずらす用変数")]
	private float					debugStringPosY;
	int								mSettingViewNum;
	float[]							mShopScrollBarPosY = new float[(int)ShopNum.Num];
	float[]							mSettingViewScrollBarPosY = new float[(int)SettingView.Num];
	float[]							mTitleShopScrollBarPosY = new float[(int)TitleShopNum.Num];
	[SerializeField] [Tooltip("魚がワイヤーフレームに入っていないときのワイヤーフレームの色")]
	Color							mFishOutWireFrameColor = Color.white;
	[SerializeField] [Tooltip("魚がワイヤーフレームに入っているときのワイヤーフレームの色")]
	Color							mFishInWireFrameColor = Color.yellow;
	[SerializeField] [Tooltip("近づいてきたらお祈りに戻るまでの時間")]
	float							mTutorialAutoMoveCastingPointReturn;
	int								mClearStarNum = 0;// チュートリアル用

	int[] mFishSizeNum = new int[4];		// チュートリアル用
	int[] mStageFishNum = new int[5];		// チュートリアル用
	int mDeepFishGroupAddMax = 0;			// チュートリアル用
	int mDeepFishGroupAddNum = 0;			// チュートリアル用
	int mDeepFishAddNum = 0;				// チュートリアル用
	int[] mPositionType = new int[4];		// チュートリアル用

	public bool mIsTutorialStartFlag;		// チュートリアル用
	
	//NPC設定時間インデックス
	int[] mNpcFishingTimeIndex = new int[Bass3Define.NpcFishingTimeIndexMax];
	
	//リールボタンを押しているフラグ
	bool     mTouchingReelButtonFlag;
	/// <summary>
	/// Entry for fish-count comparisons: index is 0 for the player and 1 or 2 for NPCs, fishNum is
	/// the primary key and weight (the heaviest fish) breaks ties.
	/// </summary>
	[Serializable]
	public class MissionFishNum {
		public int		index;
		public int		fishNum;
		public float	weight;
	}// using:CheckClearFishNum
	/// <summary>
	/// Entry for weight comparisons: totalWeight is the primary key and maxWeight breaks ties.
	/// </summary>
	[Serializable]
	public class MissionFishWeight {
		public int		index;
		public float	totalWeight;
		public float	maxWeight;
	}// using:CheckClearFishWeight
	/// <summary>
	/// Entry for length comparisons: length is the longest fish and weight breaks ties.
	/// </summary>
	[Serializable]
	public class MissionFishLength {
		public int		index;
		public float	length;
		public float	weight;
	}// using:CheckClearFishLength

	bool					mFastLockMissionFlag = false;
	bool					mRotationGUIOpen = false;
	bool					mUnLockCheckFlag = false;
	[SerializeField]
	UnityAdsExample			mUnityAdsExample;

	public UnityAdsExample GetUnityAdsExample {
		get { return mUnityAdsExample; }
	}
	
	//追加 17/3/6 ゲーム中にホームボタン押したときにキーが一時期利かなくなるバグ対応
	bool					mIsOpenBackKeyWindowFlag = false;
	
	//追加 17/3/6　NPCたちチェック
	bool					mIsCheckNPCUpdataFlag = false;

	//追加　17/3/17 釣れたときサーバーに送る抜け魚対応
	bool					mIsFishingSendProfileData = false;

	//追加　17/3/17
	bool                         mCloseInterstitial = false;

	bool					mTutorialForcedFishFlag;
	bool					mDrawLogInBonusFlag;
	bool					mDrawReleaseMemorialFlag = false;
	float					mFightFishWeight = 0f;
	float					mFightFishLength = 0f;
	bool					mIsReReceiveFlag = false;	//ゲーム開始時　データが取れてたら帰る
	bool					mIsReReceiveEventDataFlag = false;	//イベントの受け取り　データが取れてたら帰る
	
	bool					mIsGetNiftyTimeFlag = false;//niftyのサーバーの時間完了してるか
	bool					mOpenMissionWindowFlag = false;

	//アップグレード案内ウィンドウ
	bool					mIsUpgradeWindowFlag = false;

	//追加　17/06/15制限時間切れによる強制リトライ戦からゲームを終えた場合
	bool					mIsTimeUpFlag = false;

	//追加 17/9/5 アドモバ矩形広告　アクティブかどうか
	bool					mIsAdmobRectangleActive = false;

	//17/9/7 追加 チュートリアル広告フラグ
	bool					mIsTutorialAd = false;
	
	//追加
	bool					isOnesUpgradeFlag = false;

	//20180724 追加　プレビュー画面
	private PreviewMenuManager.SelectModePreview mSelectModePreview = PreviewMenuManager.SelectModePreview.None;

	/// <summary>
	/// Keeps only the first instance: every later copy destroys itself and returns before loading
	/// anything, so the save data is loaded once per run. The surviving instance resets the time
	/// scale, clears the weekly send flags, loads local data, records the app version, pushes the
	/// data into the cloud object, applies the saved volumes and finds the GUI camera.
	/// </summary>
	void Awake()
	{
		if( this == Instance )
		{
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			return;//getComponentが走らないようにreturn
		}
		Time.timeScale = 1f;
		// 13 matches the length of mWeeklyFishDataUpdateFlag, whose field initializer has already
		// run by the time Awake is called.
		for( int i = 0; i < 13; ++ i ) {
			mWeeklyFishDataUpdateFlag[i] = false;
		}
		Load();
		// Runs after Load so the stored version is compared with the loaded value rather than with
		// defaults.
		NowVersionCheck();
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();		// セーブデータをクラウドにセットする
		_SaveData.CloudDataConnect();			// セーブデータをクラウドから取得しセットする


		// 各音量の数値を配置する
		SoundManager.Instance.BGMVolume = _SaveData.systemData.BGMVolume / 100.0f;
		// Volumes are stored as whole percentages, so a stored 80 becomes 0.8.
		SoundManager.Instance.SEVolume  = _SaveData.systemData.SEVolume  / 100.0f;
		// GameObject.Find returns null when no object has this name, and GetComponent would then
		// throw; the first scene must contain an object named GUICamera.
		m_GUICamera = GameObject.Find("GUICamera").GetComponent<UnityEngine.Camera>();
	}
	/// <summary>
	/// Looks the GUI camera up again after every scene load, since the objects of the previous
	/// scene are destroyed when a new scene loads.
	/// </summary>
	void OnLevelWasLoaded()
	{
		m_GUICamera = GameObject.Find("GUICamera").GetComponent<UnityEngine.Camera>();
	}
	/// <summary>
	/// Creates the result lists; checkClearFish and InitRankArray rely on them existing, so neither
	/// should run before Start.
	/// </summary>
	void Start()
	{
		IsPause = false;
		mMissionFishNum = new List<GameManager.MissionFishNum>();
		mMissionFishWeight = new List<GameManager.MissionFishWeight>();
		mMissionFishLength = new List<GameManager.MissionFishLength>();
	}
	/// <summary>
	/// Saves whenever the app is paused or resumed, regardless of pauseStatus.
	/// </summary>
	void OnApplicationPause( bool pauseStatus )
	{
		Save();	// セーブ
	}
	
	/// <summary>
	/// Editor-only hook: when inspector values change while not paused, makes sure time runs at
	/// normal speed.
	/// </summary>
	void OnValidate()
	{
		if( mIsPause == false )
			Time.timeScale = 1f;
	}

	/// <summary>
	/// Starts a scene change: stores the target name, fades out and names CompleteFadeOut as the
	/// method to call on this object when the fade ends. The sync counter is raised by one for the
	/// load.
	/// </summary>
	public void LoadNextScene(string sceneName)
	{
		Singleton<DebugManager>.Instance.DebugLog( "LoadNextScene " + sceneName );
		
		this.NextSceneName = sceneName;
		Singleton<Fade>.Instance.FadeOut( Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "CompleteFadeOut" );
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load( 1 );
	}
	/// <summary>
	/// Same as LoadNextScene except that the fade ends in CompleteLoadNpcDataFadeOut, which only
	/// raises a flag; the load itself waits for LoadTournamentScene.
	/// </summary>
	public void LoadNextTournamentScene(string sceneName)
	{
		Singleton<DebugManager>.Instance.DebugLog( "LoadNextScene " + sceneName );
		
		this.NextSceneName = sceneName;
		Singleton<Fade>.Instance.FadeOut( Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "CompleteLoadNpcDataFadeOut" );
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load( 1 );
	}
	
	public string getCurrentScene()
	{
		string currentScene = SceneManager.GetActiveScene().name;

		return currentScene;
	}
	/// <summary>
	/// True for the MainMenu, Shop and Title scenes.
	/// </summary>
	public bool getCurrentMenuScene()
	{
		bool menuScene = false;
		
		string currentScene = SceneManager.GetActiveScene().name;
		if( currentScene == "MainMenu" || currentScene == "Shop" || currentScene == "Title" ) {
			menuScene = true;	
		}
		
		return menuScene;
	}
	public bool getCurrentMenuShopScene()
	{
		bool menuScene = false;
		
		string currentScene = SceneManager.GetActiveScene().name;
		if( currentScene == "Shop" ) {
			menuScene = true;	
		}
		
		return menuScene;
	}
	/// <summary>
	/// True for MainMenu and Title, leaving Shop out.
	/// </summary>
	public bool getCurrentMenuMainTitleScene()
	{
		bool menuScene = false;
		
		string currentScene = SceneManager.GetActiveScene().name;
		if( currentScene == "MainMenu" || currentScene == "Title" ) {
			menuScene = true;	
		}
		
		return menuScene;
	}

	/// <summary>
	/// Fade-out callback: unpauses first so time scale is 1 and the coroutine's WaitForSeconds can
	/// elapse, stops iTween animations and starts the async load. IsInGameFlag is set here to the
	/// opposite of the value the coroutine gives it once the new scene activates.
	/// </summary>
	public void CompleteFadeOut()
	{	
		IsPause = false;
		iTween.Stop();
		// Started by name, so StopCoroutine with the same string can end it.
		StartCoroutine("LoadNextSceneName");

		//追加　17/3/17 ゲーム開始時アプリ強制終了対応
		if( NextSceneName == "MainMenu" || NextSceneName == "StageSelect" || NextSceneName == "Shop" )
		{
			IsInGameFlag = true;
		}
		else
		{
			IsInGameFlag = false;
		}
		Singleton<DebugManager>.Instance.DebugLog( "LoadNextScene:" + NextSceneName );
		
	}
	// シーンのロード
	IEnumerator LoadNextSceneName()
	{
		// With activation held back, Unity reports progress only up to 0.9 until
		// allowSceneActivation is set, so the loop waits for 0.9 rather than for isDone.
		AsyncOperation async = SceneManager.LoadSceneAsync(NextSceneName);
		async.allowSceneActivation = false;
		while( async.progress < 0.9f && !async.isDone ) {
			Singleton<DebugManager>.Instance.DebugLog(async.progress);
			yield return new WaitForEndOfFrame();
		}
		Singleton<DebugManager>.Instance.DebugLog("Scene Loaded");
		// ロード完了
		yield return new WaitForSeconds(1.0f);
		// The scene activates only after the extra one-second wait that follows loading.
		async.allowSceneActivation = true;	

		//追加　17/3/17 ゲーム開始時アプリ強制終了対応
		if( NextSceneName == "MainMenu" || NextSceneName == "StageSelect" || NextSceneName == "Shop" )
		{
			// Scenes on the menu side end with the flag false and all others with true.
			IsInGameFlag = false;
		}
		else
		{
			IsInGameFlag = true;
		}
	}
	/// <summary>
	/// Called when the fade started by LoadNextTournamentScene finishes; only records that the
	/// screen is dark.
	/// </summary>
	private void CompleteLoadNpcDataFadeOut()
	{
		mLoadNpcDataFadeOutFlag = true;
	}
	//2017/03/03　魚モデルと水中の草魚配置完了までイベントをストップさせる
	//======================================================================
	public bool LoadFishPlacementEnd
	{
		get
		{
			return mLoadFishPlacementEnd;
		}
		set
		{
			mLoadFishPlacementEnd = value;
		}
	}
	//======================================================================
	public void LoadTournamentScene()
	{
		// Clears the fade flag and unpauses before loading the scene named earlier by
		// LoadNextTournamentScene; unpausing also lets the coroutine's scaled-time wait run.
		mLoadNpcDataFadeOutFlag = false;
		IsPause = false;

		iTween.Stop();
		StartCoroutine("LoadNextSceneName");	
	}

	/// <summary>
	/// Shows the AdMob rectangle ad when ads are allowed and one is ready, darkening the screen and
	/// marking it active so CloseRectangle knows to undo it. When ads are allowed but none is
	/// ready, OnesCompanyRectangle is shown instead and nothing is marked active.
	/// </summary>
	public void OpenRectangle()
	{
		if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) 
		{
			Singleton<Fade>.Instance.FadeOut();
			AdmobRectangleManager.Instance.show();
			mIsAdmobRectangleActive = true;
		}
		else if( !Singleton<GameManager>.Instance.IsAdNoDisplay && !AdmobRectangleManager.Instance.IsRectangleReady()) 
		{
			OnesCompanyRectangle.Instance.Display();	
		}		
	}
	/// <summary>
	/// Undoes OpenRectangle only when an AdMob rectangle was marked active: fades back in, hides it
	/// and clears the mark.
	/// </summary>
	public void CloseRectangle()
	{
		if( !Singleton<GameManager>.Instance.IsAdNoDisplay && mIsAdmobRectangleActive )
		{
			Singleton<Fade>.Instance.FadeIn();
			AdmobRectangleManager.Instance.hide();
			mIsAdmobRectangleActive = false;
		}
	}

	
	/// <summary>
	/// Loads the mission row and clears the weekly send flags and error-message flag before going
	/// to the Demo scene. SetmissionInfo reads the current course and MissionNum, so both must be
	/// set first.
	/// </summary>
	public void LoadDemoScene()
	{
		SetmissionInfo();
		InitWeeklyFishDataUpdateFlag();
		mDrawErrorMessageFlag = false;
		Singleton<GameManager>.Instance.LoadNextScene( "Demo" );
	}
	
	/// <summary>
	/// Sets up per-mode data, zeros the per-play counters, resets the send flags, requests ads if
	/// needed and then loads the Game scene.
	/// </summary>
	public void LoadGameScene()
	{
		// Mission mode loads the mission row and its keeper size; tournament mode only pauses NPCs
		// because its keeper size comes from SetTournamentData.
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			SetmissionInfo();
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Tournament) {
			NpcPauseFlag = true;	// ミッションと同じくNPCを動かす (SetmissionInfo)
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.FreeFishing) {
			// Free fishing has no table row for keeper size; 0 replaces whatever the previous mode
			// left.
			mKeeperSize = 0;
		}
		// Per-play tallies are zeroed so counts from the previous play do not carry into this one.
		InitFishSizeNum();
		StageFishNum();
		PositionType();
		InitOverKeeperSizeNum();
		InitOverWeightNum();
		mClearStarNum = 0;
		mIsFishingSendProfileData = false;
		mIsTimeUpFlag= false;
		NCMBEventManager.Instance.IsSendFlagInit();
		//追加　17/3/17
		if( Singleton<GameManager>.Instance.CloseInterstitial ) {
			// A new interstitial is requested only after one was closed, and the flag is cleared
			// first.
			Singleton<GameManager>.Instance.CloseInterstitial = false;
			AdMobInterstitialManager.Instance.requestInterstitial();
		}
		// The reward ad is reloaded only when the reward manager reports one is needed.
		if(AdmobRewardManager.Instance.IsAdRequest){
			AdmobRewardManager.Instance.RequestAd();
		}
		Singleton<GameManager>.Instance.LoadNextScene( "Game" );
	}
	
	/// <summary>
	/// Leaves a game for the main menu: refreshes server time when flagged or in debug, hides the
	/// retrieve GUI, clears ranking state, sends weekly fish records, sends the profile if a catch
	/// asked for it, requests a reward ad and loads MainMenu.
	/// </summary>
	public void LoadGameToTitle()
	{
		if( Singleton<GameManager>.Instance.IsGetNiftyTimeFlag || Singleton<DebugManager>.Instance.DebugParams.IsDebugMode ) {
			NCMBEventManager.Instance.GetNiftyTime();
		}
		
		Singleton<InGameGUIManager>.Instance.RetrieveGUIDrawFlag = false;
		// Clearing the result lists here makes the next mission build new entries for its own NPC
		// count.
		InitRankArray();
		SendWeeklyFishData();
		// Cleared after sending so the profile goes out once per flagged play.
		if( mIsFishingSendProfileData ) {
			Singleton<NCMBEventManager>.Instance.SetProfileData( false );
			mIsFishingSendProfileData = false;
		}
		if(AdmobRewardManager.Instance.IsAdRequest) {
			AdmobRewardManager.Instance.RequestAd();
		}
		Singleton<GameManager>.Instance.LoadNextScene( "MainMenu" );
	}
	
	/// <summary>
	/// Tournament counterpart of LoadDemoScene: the mission row is not loaded and the Demo scene
	/// load waits for LoadTournamentScene.
	/// </summary>
	public void LoadGameTournamentScene()
	{
		InitWeeklyFishDataUpdateFlag();
		mDrawErrorMessageFlag = false;
		Singleton<GameManager>.Instance.LoadNextTournamentScene( "Demo" );
	}
	
	//=========================================================================
	//保存
	public void Save()
	{
		// Writes local data; called by AddPlayerMoney, NowVersionCheck and OnApplicationPause in
		// this class.
		_SaveData.Save();
	}
	public void Load()
	{
		_SaveData.Load();
	}
	public void SetCloudData() {
		_SaveData.SetCloudData();
	}
	public void CloudDataConnect() {
		_SaveData.CloudDataConnect();
	}
	/// <summary>
	/// Refreshes the cloud copy from local data and stages it for saving without sending.
	/// </summary>
	public void SetCloudData_SetNsData() {
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
	}
	/// <summary>
	/// Same steps as SetCloudData_SetNsData followed by sending the data to the cloud.
	/// </summary>
	public void SetCloudData_SaveConnect() {
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
		_SaveData.SendCloudData();
	}
	/// <summary>
	/// Cloud load callback: releases one sync count. On game start or restore, applies the loaded
	/// cloud data to local data; otherwise refreshes the cloud copy from local data. Both flags are
	/// then cleared so only one load is treated as a restore.
	/// </summary>
	public void CloudLodeSucces() {
		NCMBEventManager.Instance.AddSyncConnectingCount_publicAdd(-1);

		// ゲーム開始時の復帰処理
		if( isGameCloudInit || isRestore ) {
			_SaveData.CloudDataLode();
		}
		else {
			_SaveData.SetCloudData();
		}
		isGameCloudInit = false;
		isRestore = false;
	}
	/// <summary>
	/// Failure only releases the sync count; local data is left as it was.
	/// </summary>
	public void CloudLodeFailure() {
		NCMBEventManager.Instance.AddSyncConnectingCount_publicAdd(-1);
	}
	/// <summary>
	/// Builds and stages cloud data, then creates the cloud save from it.
	/// </summary>
	public void CreateCloudSave() {
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
		_SaveData.SaveCreate();
	}
	public void CloudSaveEnd() {
		NCMBEventManager.Instance.AddSyncConnectingCount_publicAdd(-1);
	}
	/// <summary>
	/// Packs Application.version into one int as major*100000 + minor*100 + patch; for example
	/// 1.2.3 gives 100000 + 200 + 3 = 100203. Saves only when the value differs from the stored
	/// one. The version string needs at least three numeric dot-separated parts, or the indexing or
	/// int.Parse throws.
	/// </summary>
	void NowVersionCheck() {
		string data =  Application.version;
		string[] split = data.Split('.');
		int dataInt = int.Parse(split[0]) * 100000;
		dataInt += int.Parse(split[1]) * 100;
		dataInt += int.Parse(split[2]);
		if( dataInt != _SaveData.commonSaveData.Version ) {
			_SaveData.commonSaveData.Version = dataInt;
			Save();
		}
		
		for( int i = 0; i < split.Length; ++ i ) {
			split[i] = null;
		}
		split = null;
		data = null;
	}
	/// <summary>
	/// Deletes the stored data, replaces the SaveData object with a new one and loads again, so
	/// every accessor afterwards reads the freshly loaded data.
	/// </summary>
	public void DataTakeoverInitData()
	{
		_SaveData.DeleteData();
		_SaveData = null;
		_SaveData = new SaveData();
		Load();
	}
	
	/// <summary>
	/// Ads are hidden if either upgrade flag is set; the non-short-circuit | evaluates both
	/// operands.
	/// </summary>
	public bool IsAdNoDisplay {
		get	{
			return ( _SaveData.systemData.IsUpgrade | _SaveData.playerData.BuyUpgrade );
		}
	}
	/// <summary>
	/// Reads and writes only the system upgrade flag, not the purchased-upgrade flag that
	/// IsAdNoDisplay also checks.
	/// </summary>
	public bool IsBuyCoin {
		get	{
			return ( _SaveData.systemData.IsUpgrade );
		}
		set	{
			_SaveData.systemData.IsUpgrade = value;
		}
	}
	
	/// <summary>
	/// Adds money and clamps the balance at MaxMoney; for example 999900 + 500 gives 999999. Only
	/// positive amounts count toward CoinGetCount, which is clamped the same way. Negative amounts
	/// are not clamped from below. Saves afterwards.
	/// </summary>
	public void AddPlayerMoney(int money)
	{
		_SaveData.playerData.Money += money;
		if( _SaveData.playerData.Money > MaxMoney ) {
			_SaveData.playerData.Money = MaxMoney;
		}
		if ( money > 0 ) {
			_SaveData.playerData.CoinGetCount += money;
			if( _SaveData.playerData.CoinGetCount > MaxMoney) {
				_SaveData.playerData.CoinGetCount = MaxMoney;
			}
		}
		Save();
	}
	
	/// <summary>
	/// Adds experience capped at ExpMax, then compares it with the total needed to leave the
	/// current level: the sum over i from 0 to LV-1 of (i+1)*BaseExpNum, that is
	/// BaseExpNum*LV*(LV+1)/2. At LV 3 that is 1+2+3 = 6 times BaseExpNum. At most one level is
	/// gained per call, and the rank is then reset from the new level. Returns true only on a
	/// level-up and does not save.
	/// </summary>
	public bool AddPlayerExp(int exp)
	{
		_SaveData.playerData.EXP += exp;
		if( _SaveData.playerData.EXP > Bass3Define.ExpMax ) {
			_SaveData.playerData.EXP = Bass3Define.ExpMax;
		}
		if( _SaveData.playerData.LV == MaxPlayerLV ) {
			_SaveData.playerData.LV = MaxPlayerLV;
		}
		
		bool flag = false;
		if( _SaveData.playerData.LV != MaxPlayerLV ) {
			int lvUpExpMax = 0;
			for (int i = 0; i < _SaveData.playerData.LV; i++) {
				lvUpExpMax += i * Bass3Define.BaseExpNum + Bass3Define.BaseExpNum;
			}
			
			if(_SaveData.playerData.EXP >= lvUpExpMax ) {
				_SaveData.playerData.LV++;
				
				// Picks the first rank whose level cap is at or above the new level, the same rule
				// as updateRank.
				for (int i = 0; i <(int)PlayerRankNum.num; i++)
				{
					if (_SaveData.playerData.LV <= Bass3Define.PlayerRankLV[i])
					{
						_SaveData.playerData.PlayerRank = (PlayerRankNum)i;
						break;
					}
				}
				flag = true;
			} else {
				return flag;
			}
		}
		return flag;
	}

	public int PlayerMoney {
		get {
			return _SaveData.playerData.Money;
		}
	}

	public int PlayerLV {
		get {
			return _SaveData.playerData.LV;
		}
		set {
			_SaveData.playerData.LV = value;
		}
	}
	public int PlayerEXP {
		get {
			return _SaveData.playerData.EXP;
		}
		set {
			_SaveData.playerData.EXP = value;
		}
	}
	public string PlayerName {
		get {
			return _SaveData.playerData.Name;
		}
		set {
			_SaveData.playerData.Name = value;
		}
	}
	public PlayerRankNum PlayerRank {
		get {
			return _SaveData.playerData.PlayerRank;
		}
	}

	/// <summary>
	/// Stored as an int percent; setting 0.755 stores 75 because the cast truncates.
	/// </summary>
	public float BGMVolume {
		get {
			return _SaveData.systemData.BGMVolume / 100.0f;
		}
		set {
			float save = 100f*value;
			_SaveData.systemData.BGMVolume = (int)(save);
		}
	}
	/// <summary>
	/// Same percent storage as BGMVolume.
	/// </summary>
	public float SEVolume {
		get {
			return _SaveData.systemData.SEVolume / 100.0f;
		}
		set {
			float save = 100f*value;
			_SaveData.systemData.SEVolume = (int)(save);
		}
	}
	public int EventNum {
		get {
			return _SaveData.systemData.EventNum;
		}
		set {
			_SaveData.systemData.EventNum = value;
		}
	}
	public int EventBonusNum {
		get {
			return _SaveData.systemData.EventBonusNum;
		}
		set {
			_SaveData.systemData.EventBonusNum = value;
		}
	}
	public DateTime NowDayTime {
		get {
			return _SaveData.systemData.NowDayTime;
		}
		set {
			_SaveData.systemData.NowDayTime = value;
		}
	}
	public DateTime BonusDayTime {
		get {
			return _SaveData.systemData.BonusDayTime;
		}
		set {
			_SaveData.systemData.BonusDayTime = value;
		}
	}

	public int NextDisplayOwnCompanyAdIndex {
		get {
			return _SaveData.systemData.NextDisplayOwnCompanyAdIndex;
		}
		set {
			_SaveData.systemData.NextDisplayOwnCompanyAdIndex = value;
		}
	}
	public bool OpenUpgradeOneDayFlag {
		get {
			return _SaveData.systemData.OpenUpgradeOneDayFlag;
		}
		set {
			_SaveData.systemData.OpenUpgradeOneDayFlag = value;
		}
	}
	public bool OpenTournamentOneDayFlag {
		get {
			return _SaveData.systemData.OpenTournamentOneDayFlag;
		}
		set {
			_SaveData.systemData.OpenTournamentOneDayFlag = value;
		}
	}
	public bool OpenEventOneDayFlag {
		get {
			return _SaveData.systemData.OpenEventOneDayFlag;
		}
		set {
			_SaveData.systemData.OpenEventOneDayFlag = value;
		}
	}

	public SaveData.PlayerData PlayerData {
		get {
			return _SaveData.playerData;
		}
	}

	/// <summary>
	/// Sets the rank to the first entry of PlayerRankLV whose cap is at or above the current level;
	/// if the level exceeds every cap, the rank is left unchanged.
	/// </summary>
	public void updateRank() {
		for (int i = 0; i < (int)PlayerRankNum.num; i++)
		{
			if (_SaveData.playerData.LV <= Bass3Define.PlayerRankLV[i])
			{
				_SaveData.playerData.PlayerRank = (PlayerRankNum)i;
				break;
			}
		}
	}

	// ====================================================================================================
	// ---------------------- 魚
	// ====================================================================================================
	// リアルだとどんな魚がとれてもレコードを更新
	public void setMaxWeight(int index, float size) {
		_SaveData.fishData.setMaxWeight(index, size);
	}
	// リアルだとどんな魚がとれてもレコードを更新
	public float getMaxWeight(int index) {
		return _SaveData.fishData.getMaxWeight(index);
	}
	// リアルだとどんな魚がとれてもレコードを更新
	public void setMaxLength(int index, float size) {
		_SaveData.fishData.setMaxLength(index, size);
	}
	// リアルだとどんな魚がとれてもレコードを更新
	public float getMaxLength(int index) {
		return _SaveData.fishData.getMaxLength(index);
	}
	// モンスターフィッシュを制覇した
	public void addMonsterSizeFishing(int index) {
		_SaveData.fishData.addMonsterSizeFishing(index);
	}
	// モンスターフィッシュを制覇したか？
	public int monsterSizeFishing(int index) {
		return _SaveData.fishData.getMonsterSizeFishing(index);
	}
	// モンスターフィッシュを制覇した数を直接指定して設定
	public void setMonsterSizeFishing(int index, int num) {
		_SaveData.fishData.setMonsterSizeFishing(index, num);
	}
	// 各コースの未発見の魚$を見つけた
	public void setFishFlag(int stageNum, int fishNum, bool flag) {
		_SaveData.fishData.setFishFlag(stageNum, fishNum, flag);
	}
	// 各コースの未発見の魚$を見つけたか？
	public bool getFishFlag(int stageNum, int fishNum) {
		return _SaveData.fishData.getFishFlag(stageNum, fishNum);
	}

	public bool setWeeklyFishData( int fishNum, float weight, float length )
	{
		return _SaveData.fishData.setWeeklyFishData( fishNum, weight, length );
	}

	public long getWeeklyFishData( int fishNum, int day )
	{
		return _SaveData.fishData.getWeeklyFishData( fishNum, day );
	}
	
	public void InitWeeklyFishData( int fishNum )
	{
		_SaveData.fishData.InitWeeklyFishData( fishNum );
	}
	
	public void setWeeklyFishDataIndex( int index, int fishNum, long data )
	{
		_SaveData.fishData.setWeeklyFishDataIndex( index, fishNum, data);
	}
	// ====================================================================================================
	// ---------------------- ミッション　スタンプ
	// ====================================================================================================
	public void setStarNum(GameManager.CourseType courseType, int missionIndex, int starNum){
		_SaveData.missionData.setStarNum(courseType, missionIndex, starNum);
	}

	public int getStarNum(GameManager.CourseType courseType, int missionIndex){
		return _SaveData.missionData.getStarNum(courseType, missionIndex);
	}
	public bool isCourseRelease(GameManager.CourseType courseType, int missionIndex){
		return _SaveData.missionData.getCourseRelease(courseType, missionIndex);
	}
	public void setCourseRelease(GameManager.CourseType courseType, int missionIndex) {
		_SaveData.missionData.setCourseRelease(courseType, missionIndex);
	}
	public int getCourseReleaseNum(GameManager.CourseType courseType) {
		return _SaveData.missionData.getCourseReleaseNum(courseType);
	}

	public void setOncePlay(GameManager.CourseType courseType, int missionIndex) {
		_SaveData.missionData.setOncePlay(courseType, missionIndex);
	}
	// MissionSelectGUI.csから呼ばれるため直接渡し
	public void checkReleaseCourse(){
		// Uses i both as the index into m_MissionInfoRelease and as the CourseType, so the
		// inspector array must be ordered by course value, and its length bounds the courses
		// checked.
		for(int count = m_MissionInfoRelease.Length, i = 0; i < count; i ++ ) {
			CourseType course = (CourseType)i;
			checkReleaseCourseCore(course);
		}
	}
	/// <summary>
	/// For each mission slot of one course, applies the release rule from the table and marks the
	/// slot released when it holds. Slots are checked in order, so a release made earlier in the
	/// same pass can satisfy a later MissionNumRelease or ReleaseNumRelease rule. Releases are only
	/// ever turned on here. A null table entry skips the course.
	/// </summary>
	void checkReleaseCourseCore(GameManager.CourseType courseType) {
		MissionInfoReleaseTbl tbl = m_MissionInfoRelease[(int)courseType];
		if ( tbl == null )return;
		for (int count = Bass3Define.MissionMaxNum, i = 0; i < count; i ++ ) {
			switch(tbl.getMissionInfoRelease(i).missionType) {
			// Released when the named mission has at least one star and the course has at least
			// CrearNum clears.
			case GameManager.MissionReleaseType.CrearNumRelease: {
				
				//クリア数 + スター獲得
				if(getStarNum(courseType, tbl.getMissionInfoRelease(i).MissionCrearNo) > 0 &&
				   getMissionClearNum(courseType) >= tbl.getMissionInfoRelease(i).CrearNum) {
					setCourseRelease(courseType, i);
				}
			}
				break;
			// Released when the named mission is already released and the course has at least
			// CrearNum clears.
			case GameManager.MissionReleaseType.ReleaseNumRelease: {
				
				//解放済み + クリア数
				if(isCourseRelease(courseType, tbl.getMissionInfoRelease(i).MissionCrearNo) 
				   && getMissionClearNum(courseType) >= tbl.getMissionInfoRelease(i).CrearNum) {
					setCourseRelease(courseType, i);
				}
			}
				break;
			// Released once the player level reaches playerLv.
			case GameManager.MissionReleaseType.LvRelease: {
				//Lv + 解禁
				if(PlayerLV >= tbl.getMissionInfoRelease(i).playerLv) {
					setCourseRelease(courseType, i);
				}
			}
				break;
			
			// Released when the course already has at least MissionReleaseNum released missions.
			case GameManager.MissionReleaseType.MissionNumRelease: {
				//解禁 + 通らなければならない場所の数
				if(getCourseReleaseNum(courseType) >= tbl.getMissionInfoRelease(i).MissionReleaseNum) {
					setCourseRelease(courseType, i);
				}
			}
				break;
			
			// Released when the named mission has at least StarNum stars.
			case GameManager.MissionReleaseType.StarRelease: {
				
				//解放+　通らなければならない場所(クリアチェック)
				if(getStarNum(courseType, tbl.getMissionInfoRelease(i).MissionStarNo) 
				   >= tbl.getMissionInfoRelease(i).StarNum) {
					setCourseRelease(courseType, i);
				}
			}
				break;
			
			
			case GameManager.MissionReleaseType.MissionCompoundingRelease: {
				
				checkReleaseMissionCompoundingReleaseCore(tbl, courseType, i);
				
			}
				break;
			
			//初期解禁	
			case GameManager.MissionReleaseType.NoneRelease: {
				// Released unconditionally, on every pass.
				setCourseRelease(courseType, i);
			}
				break;
			}
		}
	}
	/// <summary>
	/// Handles a release that depends on a list of missions in MissionData, where -1 marks unused
	/// entries. With isAndOr true (AND) it counts listed missions that have a star and releases
	/// only when that count equals getMissionDataNum(). With false (OR) the first listed mission
	/// with a star releases the slot and returns; for example OR over {4, 7, -1} releases as soon
	/// as mission 4 or 7 has a star.
	/// </summary>
	void checkReleaseMissionCompoundingReleaseCore(MissionInfoReleaseTbl releaseTbl,
	                                               GameManager.CourseType courseType, int iCnt) {

		int maxMissionNum = releaseTbl.getMissionInfoRelease(iCnt).MissionData.Length;//-1を含める値
		int targetMissionNum = releaseTbl.getMissionInfoRelease(iCnt).getMissionDataNum();//-1を含む
		int targetMissionClearNum = 0;
		for(int j = 0;j < maxMissionNum; j ++) {
			
			//-1は含まない検査
			if(releaseTbl.getMissionInfoRelease(iCnt).MissionData[j] != -1) {
				//↓　ANDの場合の処理
				if(releaseTbl.getMissionInfoRelease(iCnt).isAndOr) {
					if(getStarNum(courseType, releaseTbl.getMissionInfoRelease(iCnt).MissionData[j]) > 0) {
						targetMissionClearNum ++;
					}
				}

				//↓　ORの場合の処理
				else {
					//一つでもクリアしてたらいいので
					if(getStarNum(courseType, releaseTbl.getMissionInfoRelease(iCnt).MissionData[j]) > 0) {
						setCourseRelease(courseType, iCnt);
						return;//抜ける
					}
				}
			}
		}

		//ANDの場合残りの場所数(-1)を含めてないか調べる
		if(releaseTbl.getMissionInfoRelease(iCnt).isAndOr && targetMissionClearNum == targetMissionNum) {
			setCourseRelease(courseType, iCnt);
		}
	}
	/// <summary>
	/// 解放フラグを立てる
	/// </summary>
	public void AddCourseReleaseFlag(GameManager.CourseType type)
	{
		// Sets the course-level release flag, which is kept apart from the per-mission release
		// flags.
		_SaveData.courseRelease.AddCourseReleaseFlag(type);
	}
	/// <summary>解放用コースフラグ管理配列を返す</summary>
	/// <returns>The course release flag.</returns>
	public bool[] CourseReleaseFlag { get { return _SaveData.courseRelease.CourseReleaseFlag; }}

	//17/3/21　大会履歴
	public void setOncePlayFlag(GameManager.CourseType courseType, int missionIndex, bool flag){
		_SaveData.missionData.setOncePlayFlag(courseType, missionIndex, flag);
	}
	public bool getOncePlay(GameManager.CourseType courseType, int missionIndex) {
		return _SaveData.missionData.getOncePlay(courseType, missionIndex);
	}
	
	// 全コースミッションをクリアした数 ミッションで場所数+釣り堀5つ分 2016/12/22
	public int getMissionClearNum(){
		return _SaveData.missionData.getMissionClearNum();
	}
	
	// 各コースをクリアした数 ミッションで釣り堀1場所＋大会での同釣り堀5つ分 2016/12/22
	public int getMissionClearNum( GameManager.CourseType course ){
		return _SaveData.missionData.getMissionCourseClearNum( course );
	}
	// 	各コースクリア率から獲得したStarの数を返す　星数　×（コースクリア率/100.0）
	public int getStarCourseNum( GameManager.CourseType course ){
		return _SaveData.missionData.getStarCourseNum( course );
	}
	// 全コースでクリアした遊びかた星数
	public int getSumStarNum(){
		return _SaveData.missionData.getSumStarNum();
	}
	// エラーデータ回復用　ミッション用 2016/12/22
	public void checkErrorMissionData(){
		_SaveData.missionData.checkErrorMissionData();
	}

	public int getGoldTrophyNum(int tournamentIndex) {
		return _SaveData.tournamentData.getGoldTrophyNum(tournamentIndex);
	}
	public int getSilverTrophyNum(int tournamentIndex) {
		return _SaveData.tournamentData.getSilverTrophyNum(tournamentIndex);
	}
	public int getBronzeTrophyNum(int tournamentIndex) {
		return _SaveData.tournamentData.getBronzeTrophyNum(tournamentIndex);
	}
	public int getSumGoldTrophy() {
		return _SaveData.tournamentData.getSumGoldTrophy();
	}
	public int getSumSilverTrophy()	{
		return _SaveData.tournamentData.getSumSilverTrophy();
	}
	public int getSumBronzeTrophy()	{
		return _SaveData.tournamentData.getSumBronzeTrophy();
	}

	// 各トロフィーを獲得
	public void addTrophyNum(TrophyType trophyType, int tournamentIndex) {
		_SaveData.tournamentData.addTrophyNum(trophyType, tournamentIndex);
	}

	// 週ランキング：各ジャンルのスコアの格納
	public long getTournamentRankingScore(int day)
	{
		return _SaveData.tournamentData.getTournamentRankingScore(day);
	}
	public void setTournamentRankingScore(long score)
	{
		_SaveData.tournamentData.setTournamentRankingScore(score);
	}

	// 期限付ランキング：各ジャンルのスコアの格納
	public long getTournamentRankingScore2(int tournamentNum)
	{
		return _SaveData.tournamentData.getTournamentRankingScore2(tournamentNum);
	}
	public void setTournamentRankingScore2(int tournamentNum, long score)
	{
		_SaveData.tournamentData.setTournamentRankingScore2(tournamentNum, score);
	}

	/// <summary>
	/// 週間大会送信
	/// </summary>
	/// <returns>The tournament ranking score index.</returns>
	/// <param name="index">Index.</param>
	public long getTournamentRankingScoreIndex(int index)
	{
		return _SaveData.tournamentData.getTournamentRankingScoreIndex(index);
	}
	/// <summary>
	/// 週間大会送信
	/// </summary>
	/// <param name="index">Index.</param>
	public void setTournamentRankingScoreIndex(int index, long data)
	{
		_SaveData.tournamentData.setTournamentRanfkingScoreIndex( index, data );
	}

	public void SetPlayDataLvID(int index, int indexID) {
		_SaveData.tournamentData.SetPlayDataLvID( index, indexID );
	}
	public int GetPlayDataLvID(int index) {
		return _SaveData.tournamentData.GetPlayDataLvID(index);
	}
	
	// 以下はデバッグ用関数
	public void setGoldTrophyNum(int tournamentIndex, int num) {
		_SaveData.tournamentData.setGoldTrophyNum(tournamentIndex, num);
	}
	public void setSilverTrophyNum(int tournamentIndex, int num) {
		_SaveData.tournamentData.setSilverTrophyNum(tournamentIndex, num);
	}
	public void setBronzeTrophyNum(int tournamentIndex, int num) {
		_SaveData.tournamentData.setBronzeTrophyNum(tournamentIndex, num);
	}

	public void setTournamentJoinFlag(int tournamentNum, int flag) {
		_SaveData.tournamentData.setTournamentJoinFlag(tournamentNum, flag);
	}
	public int getTournamentJoinFlag(int tournamentNum) {
		return _SaveData.tournamentData.getTournamentJoinFlag(tournamentNum);		
	}

	// ====================================================================================================
	// ---------------------- イベント
	// ====================================================================================================
	public void AddEventData00(int add)
	{
		// Event progress is not counted while the tutorial is running; the same rule applies to
		// AddEventData01 and setHoleBingo.
		if( Singleton<GameManager>.Instance.GameStatus != GameStatusNum.Tutorial ) {
			_SaveData.eventData.AddEventData00( add );
		}
	}
	public void AddEventData01(int add)
	{
		if( Singleton<GameManager>.Instance.GameStatus != GameStatusNum.Tutorial ) {
			_SaveData.eventData.AddEventData01( add );
		}
	}
	public void setEventData00(int value)
	{
		_SaveData.eventData.setEventData00( value );
	}
	public void setEventData01(int value)
	{
		_SaveData.eventData.setEventData01( value );
	}

	public void EventDataReset() {
		_SaveData.eventData.EventDataReset();
	}

	public int getEventData00()
	{
		return _SaveData.eventData.getEventData00();
	}
	public int getEventData01() {
		return _SaveData.eventData.getEventData01();
	}
	public void setBingoType(int index, EventBingoCardGUI.BingoType bingoType) {
		_SaveData.eventData.setBingoType(index, bingoType);
	}
	public EventBingoCardGUI.BingoType getBingoType(int index) {
		return _SaveData.eventData.getBingoType( index );
	}

	public double getEventIndexData(int eventType) {
		
		return _SaveData.eventData.getEventIndexData( eventType );
	}
	public double getEventIndexOldData(int eventType) {
		return _SaveData.eventData.getEventIndexOldData(eventType);
	}
	public void setEventIndexData(int eventType, double data) {
		_SaveData.eventData.setEventIndexData( eventType, data );
	}
	
	public int getEventRewardFlag(int eventType) {
		return _SaveData.eventData.getEventRewardFlag(eventType);
	}
	public int getOldEventRewardFlag(int eventType) {
		return _SaveData.eventData.getOldEventRewardFlag(eventType);
	}

	/// <summary>
	/// イベントの報酬受け取りフラグの処理
	/// </summary>
	public void setEventRewardFlag(int eventType, int rewardFlag) {
		_SaveData.eventData.setEventRewardFlag( eventType, rewardFlag );
	}
	
	/// <returns>The event reward.</returns>
	/// <param name="eventType">Event type.</param>
	public int getEventReward(int eventType)
	{
		return _SaveData.eventData.getEventReward( eventType );
	}
	
	public double getEventIndexDataIndex(int index) {
		return _SaveData.eventData.getEventIndexDataIndex( index );
	}
	
	public int getEventRewardFlagIndex(int index) {
		return _SaveData.eventData.getEventRewardFlagIndex( index );
	}
	
	public void setHoleBingo(Fish fish)
	{
		if( Singleton<GameManager>.Instance.GameStatus != GameStatusNum.Tutorial ) {
			_SaveData.eventData.setHoleBingo( fish );
		}
	}
	
	public bool getHoleBingo(int index) {
		return _SaveData.eventData.getHoleBingo( index );
	}

	public bool getTempHoleBingo(int index) {
		return _SaveData.eventData.getTempIsBingoHole( index );
	}
	public void setTempIsBingoHole() {
		_SaveData.eventData.setTempIsBingoHole();
	}
	public void setHoleBingo(int index, bool flag) {
		_SaveData.eventData.setHoleBingo( index, flag );
	}

	public void setTempIsBingoHole(int index, bool flag) {
		_SaveData.eventData.setTempIsBingoHole( index, flag );
	}

	public int getStartEventDay() {
		return _SaveData.eventData.getStartEventDay();
	}
	public void setStartEventDay(int day) {
		_SaveData.eventData.setStartEventDay( day );

	}
	
	public int getPlayerExpInfoTbl(int lv)
	{	
		return m_PlayerExpInfoTbl.getPlayerExpInfo(lv).m_exp;
	}
	public int getEventType()
	{
		return _SaveData.eventData.getEventType();	
	}
	public void setEventType(int eventNum) {
		_SaveData.eventData.setEventType(eventNum);	
	}

	/// <summary>
	/// Returns the season for the current mode. In missions a Random entry is resolved once and
	/// written back into m_MissionInformation, so repeated calls give the same season. In
	/// tournaments, winter on either wetland becomes spring and spring or summer on RedRiver
	/// becomes autumn, also written back. Free fishing and any other mode read m_FreeFishingInfo.
	/// </summary>
	public Season getSeason(){
		if(m_GameStatus == GameStatusNum.FreeFishing){
			return m_FreeFishingInfo.season;
		}else if(m_GameStatus == GameStatusNum.Mission){
			if(m_MissionInformation.season == Season.Random) {
				if(Singleton<GameManager>.Instance.getCourseType() == CourseType.RedRiver ) {
					// Range(0,100) yields 0..99; below 50 gives autumn, otherwise winter.
					int rnd = UnityEngine.Random.Range(0,100);
					if( rnd < 50)	m_MissionInformation.season = Season.Autumn;
					else		 	m_MissionInformation.season = Season.Winter;
					return m_MissionInformation.season;
				}else if(Singleton<GameManager>.Instance.getCourseType() == CourseType.NorthWetland || Singleton<GameManager>.Instance.getCourseType() == CourseType.SouthWetland) {
					
					// Range(0,99) yields 0..98, so the loop stops by index 2: 0-33 spring, 34-66
					// summer, 67-98 autumn; winter never comes from this draw.
					int distance = UnityEngine.Random.Range(0, 99);
					for (int i = 0; i < 3 ; i++) {
						if( distance <= 33 * (i+1) ) {
							m_MissionInformation.season = (GameManager.Season)i;
							break;
						}
					}
				}
				else{
					// 0..99 is split into 0-25, 26-50, 51-75 and 76-99; for example 40 fails
					// 40<=25 and passes 40<=50, giving index 1, summer.
					int distance = UnityEngine.Random.Range(0, 100);
					for (int i = 0; i < 4 ; i++) {
						if( distance <= 25 * (i+1) ) {
							m_MissionInformation.season = (GameManager.Season)i;
							break;
						}
					}
				}
				return m_MissionInformation.season;
			}else{
				return m_MissionInformation.season;
			}
		}else if(m_GameStatus == GameStatusNum.Tournament){
			if(Singleton<GameManager>.Instance.getCourseType() == CourseType.NorthWetland && m_TournamentConditionInformation.season == Season.Winter){
				m_TournamentConditionInformation.season = Season.Spring;
				return m_TournamentConditionInformation.season;
			}else if(Singleton<GameManager>.Instance.getCourseType() == CourseType.SouthWetland && m_TournamentConditionInformation.season == Season.Winter){
				m_TournamentConditionInformation.season = Season.Spring;
				return m_TournamentConditionInformation.season;
			}
			else if(Singleton<GameManager>.Instance.getCourseType() == CourseType.RedRiver && (m_TournamentConditionInformation.season == Season.Spring || m_TournamentConditionInformation.season == Season.Summer)){
				m_TournamentConditionInformation.season = Season.Autumn;
				return m_TournamentConditionInformation.season;
		    }
			return m_TournamentConditionInformation.season;
		}else{
			return m_FreeFishingInfo.season;
		}
	}
	
	/// <summary>
	/// Same pattern as getSeason: tournaments read the condition row, free fishing and other modes
	/// read m_FreeFishingInfo, and missions resolve Random once into warm (0-33), common (34-66) or
	/// cold (67-98) from Range(0,99) and keep the result.
	/// </summary>
	public WaterTemperatureType getWaterTemperatureType(){
		if(m_GameStatus == GameStatusNum.FreeFishing){
			return m_FreeFishingInfo.waterTemperature;
		}else if(m_GameStatus == GameStatusNum.Mission){
			if(m_MissionInformation.waterTemperature == WaterTemperatureType.Random) {
				int rnd = UnityEngine.Random.Range(0, 99);
				for (int i = 0; i < 3 ; i++) {
					if( rnd <= 33 * (i+1) ) {
						m_MissionInformation.waterTemperature = (WaterTemperatureType)i;
						break;
					}
				}
			}
			return m_MissionInformation.waterTemperature;
		}else if(m_GameStatus == GameStatusNum.Tournament){
			return m_TournamentConditionInformation.waterTemperature;
		}else{
			return m_FreeFishingInfo.waterTemperature;
		}
	}
	
	/// <summary>
	/// In debug mode a Sunny, Cloudiness or Rainy override wins; any other override value falls
	/// through to the normal lookup. A Random mission weather becomes sunny or cloudy at 50/50 and
	/// is written back, so rain never comes from the random draw.
	/// </summary>
	public Weather getWeather(){
		if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode ) {
			switch( Singleton<DebugManager>.Instance.DebugParams.IsWeatherChange ) {
			case Weather.Sunny:
			case Weather.Cloudiness:
			case Weather.Rainy:
				return Singleton<DebugManager>.Instance.DebugParams.IsWeatherChange;
			default: break;
			}
		}
		
		if(m_GameStatus == GameStatusNum.FreeFishing){
			return m_FreeFishingInfo.weather;
		}else if(m_GameStatus == GameStatusNum.Mission){
			if(m_MissionInformation.weather == Weather.Random) {
				int rnd = UnityEngine.Random.Range(0,100);
				if( rnd < 50 ) {
					m_MissionInformation.weather = Weather.Sunny;
				}
				else {
					m_MissionInformation.weather = Weather.Cloudiness;
				}
				return m_MissionInformation.weather;
			}
			else {
				return m_MissionInformation.weather;
			}
		}else if(m_GameStatus == GameStatusNum.Tournament){
			return m_TournamentConditionInformation.weather;
		}else{
			return m_FreeFishingInfo.weather;
		}
	}
	
	//順位初期化
	public void InitRankArray()
	{
		// Resets both ranking arrays to unranked and empties the result lists so the
		// checkClearFish methods rebuild their entries on the next call.
		for (int i = 0; i < m_missionCharacterNum; i++) {
			m_MissionRanking[i] = -1;
			m_MissionRankingOld[i] = -1;
		}
		mMissionFishNum.Clear();
		mMissionFishWeight.Clear();
		mMissionFishLength.Clear();
	}
	//順位情報取得
	public int[] getRanking()
	{
		// Before returning, fills unranked slots with identity order (slot i holds character i)
		// for this play's participants: the mission's NPC count plus the player, or NpcMaxNum plus
		// one outside missions. Returns the field's own array, so callers see later updates.
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			for (int i = 0; i < missionInfo.npcDataNum.Length + 1; i++) {
				if (m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		} else {
			for (int i = 0; i < Bass3Define.NpcMaxNum + 1; i++) {
				if (m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		}
		return m_MissionRanking;
	}
	//順位情報取得
	public int getRanking(int index)
	{
		// Same fill as getRanking(); index is a place and the result is a character, 0 being the
		// player.
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			for (int i = 0; i < missionInfo.npcDataNum.Length + 1; i++) {
				if (m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		} else {
			for (int i = 0; i < Bass3Define.NpcMaxNum + 1; i++) {
				if (m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		}
		return m_MissionRanking[index];
	}
	//特殊　順位→キャラクターの対応表を作る
	public int getCharacterRanking(int index)
	{
		// Inverse lookup: given a character index, returns the place holding it, filling unranked
		// slots on the way. For example with ranking {2, 0, 1}, character 0 is in place 1. If no
		// slot holds it, logs and returns 0.
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			for (int i = 0; i < missionInfo.npcDataNum.Length + 1; i++) {
				if (m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
				if (m_MissionRanking[i] == index) {
					return i;
				}
			}
		} else {
			for (int i = 0; i < Bass3Define.NpcMaxNum + 1; i++) {
				if (m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
				if (m_MissionRanking[i] == index) {
					return i;
				}
			}
		}
		Singleton<DebugManager>.Instance.DebugLog("getCharacterRanking");
		return 0;
	}
	//古い順位情報取得
	public int[] getRankingOld()
	{
		// Same fill as getRanking(), applied to the previous order.
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			for (int i = 0; i < missionInfo.npcDataNum.Length + 1; i++) {
				if (m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		} else {
			for (int i = 0; i < Bass3Define.NpcMaxNum + 1; i++) {
				if (m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		}
		return m_MissionRankingOld;
	}
	//古い順位情報取得
	public int getRankingOld(int index)
	{
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			for (int i = 0; i < missionInfo.npcDataNum.Length + 1; i++) {
				if (m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		} else {
			for (int i = 0; i < Bass3Define.NpcMaxNum + 1; i++) {
				if (m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		}
		return m_MissionRankingOld[index];
	}
	//順位情報初期化
	public void InitRanking()
	{
		// Unlike InitRankArray, also clears the selected NPC ids and the replay count but leaves
		// the result lists untouched.
		for (int i = 0; i < m_missionCharacterNum; i++) {
			m_MissionRanking[i] = -1;
			m_MissionRankingOld[i] = -1;
		}
		Singleton<GameManager>.Instance.NpcAId = -1;
		Singleton<GameManager>.Instance.NpcBId = -1;
		TournamentReplayDataNumNpc = 0;
	}
	
	// MissionManager.csのExitプロセス内から呼ばれる
	//失敗でfalse 成功でtrue
	public bool UpdateMissionRanking() {
		// Only VS missions and tournaments are ranked; solo missions and other modes return false.
		// Before re-sorting, the current order is copied to the old array. The comparison by
		// count, weight or length comes from the mission or tournament condition. Returns true
		// when the player wins outright.
		if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Mission) {
			//ミッションの場合OK
			
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			//今のランキングを明示的に残す^^
			for (int i = 0; i < m_missionCharacterNum; ++ i) {
				m_MissionRankingOld[i] = m_MissionRanking[i];
			}
			if (missionInfo.missionType == MissionType.VS_Mission) {
				int npcNum = missionInfo.npcDataNum.Length;
				bool ret = false;
				
				// Any means every species counts; otherwise the overloads count only the target
				// species.
				if (missionInfo.targetFishName == FishManager.FishType.Any)
				{
					switch (missionInfo.conditionType) {
					case ConditionType.VS_FishNum:
					case ConditionType.VS_SpeedFishingNum:
						ret = checkClearFishNum(npcNum);
						break;
					case ConditionType.VS_MaxWeight:
					case ConditionType.VS_SpeedFishingWeight:
						ret = checkClearFishWeight(npcNum);
						break;
					case ConditionType.VS_MaxLength:
					case ConditionType.VS_SpeedFishingLength:
						ret = checkClearFishLength(npcNum);
						break;
					}
				}
				else
				{
					switch (missionInfo.conditionType) {
					case ConditionType.VS_FishNum:
					case ConditionType.VS_SpeedFishingNum:
						ret = checkClearFishNum(npcNum, missionInfo.targetFishName);
						break;
					case ConditionType.VS_MaxWeight:
					case ConditionType.VS_SpeedFishingWeight:
						ret = checkClearFishWeight(npcNum, missionInfo.targetFishName);
						break;
					case ConditionType.VS_MaxLength:
					case ConditionType.VS_SpeedFishingLength:
						ret = checkClearFishLength(npcNum, missionInfo.targetFishName);
						break;
					}
				}
				return ret;
			}
		} else if (Singleton<GameManager>.Instance.GameStatus == GameStatusNum.Tournament) {
			//表現方算出のための過去ランクランキング取得は残す
			for (int i = 0; i < m_missionCharacterNum; ++ i) {
				m_MissionRankingOld[i] = m_MissionRanking[i];
			}
			
			// Tournaments always pass NpcMaxNum, so the checkers take their three-entry branch
			// unless that constant is 1.
			int npcNum = Bass3Define.NpcMaxNum;
			//	大会の場合OK
			
			bool ret = false;
			// As for missions, a specific target fish switches to the species-filtered overloads.
			if (Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any) {
				switch (Singleton<GameManager>.Instance.GetTournamentData.condition) {
				case TournamentConditionType.FishNum:
					ret = checkClearFishNum(npcNum);
					break;
				case TournamentConditionType.TotalWeight:
					ret = checkClearFishWeight(npcNum);
					break;
				case TournamentConditionType.MaxLength:
					ret = checkClearFishLength(npcNum);
					break;
				}
			} else {
				switch (Singleton<GameManager>.Instance.GetTournamentData.condition) {
				case TournamentConditionType.FishNum:
					ret = checkClearFishNum(npcNum, Singleton<GameManager>.Instance.GetTournamentData.target);
					break;
				case TournamentConditionType.TotalWeight:
					ret = checkClearFishWeight(npcNum, Singleton<GameManager>.Instance.GetTournamentData.target);
					break;
				case TournamentConditionType.MaxLength:
					ret = checkClearFishLength(npcNum, Singleton<GameManager>.Instance.GetTournamentData.target);
					break;
				}
			}
			
			return ret;
		}
		return false;
	}
	// 関数ポインタで使用
	private static int SortFishNum(GameManager.MissionFishNum a, GameManager.MissionFishNum b) {
		// Ascending by fish count, then by weight; callers reverse the list afterwards to get
		// best-first order.
		if( a.fishNum > b.fishNum ) {
			return 1;
		}
		else if( a.fishNum < b.fishNum ) {
			return -1;
		}
		else if( a.fishNum == b.fishNum ) {
			if( a.weight > b.weight ) {
				return 1;
			}
			else if( a.weight < b.weight ) {
				return -1;
			}
			else {
				return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// 「大会：魚の捕獲数勝負」との比較　単純に釣った数が多い方を返すメソッド
	/// 同じ場合はより重量の重い方を上に持ってくる 2017/04/26検収済み
	/// </summary>
	/// <returns>クリアならtrue.　だめでfalse.</returns>
	/// <param name="npcNum">NPCの人数</param>
	bool checkClearFishNum(int npcNum) {
		// The list is built only on the first call after it was cleared: with npcNum 1 it holds
		// the player and NPC 0, otherwise the player and NPCs 0 and 1. Later calls refresh each
		// entry's values by its index and keep the same entries.
		if( mMissionFishNum != null && mMissionFishNum.Count == 0 ) {
			MissionFishNum playerObject = new MissionFishNum();
			MissionFishNum npcObject1 = new MissionFishNum();
			MissionFishNum npcObject2 = new MissionFishNum();
			
			// npcNum 1 gives two entries and any other value three; the tie check below reads
			// entries 0 and 1, so at least two always exist.
			if ( npcNum == 1 ) {
				playerObject.index = 0;
				playerObject.fishNum = Singleton<PlayerManager>.Instance.getFishNum();
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishNum.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.fishNum = Singleton<NPCManager>.Instance.getFishNum(0);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishNum.Add(npcObject1);
			}else {
				playerObject.index = 0;
				playerObject.fishNum = Singleton<PlayerManager>.Instance.getFishNum();
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishNum.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.fishNum = Singleton<NPCManager>.Instance.getFishNum(0);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishNum.Add(npcObject1);
				
				npcObject2.index = 2;
				npcObject2.fishNum = Singleton<NPCManager>.Instance.getFishNum(1);
				npcObject2.weight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				mMissionFishNum.Add(npcObject2);
			}
		}else{
			for (int i = 0; i < mMissionFishNum.Count; i ++ )	{
				if( mMissionFishNum[i].index == 0 ) {
					mMissionFishNum[i].fishNum = Singleton<PlayerManager>.Instance.getFishNum();
					mMissionFishNum[i].weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				}else if( mMissionFishNum[i].index == 1 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(0);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				}else if( mMissionFishNum[i].index == 2 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(1);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				}
			}
		}
		
		//ソート
		mMissionFishNum.Sort(SortFishNum);
		// Reverse turns the ascending sort into best-first order; List.Sort is not stable, so
		// fully equal entries may come out in either order.
		mMissionFishNum.Reverse();
		
		//順位を代入
		bool same = false;
		for (int i = 0; i < mMissionFishNum.Count; i++) {
			// Writes the character index for each place; with two entries only slots 0 and 1
			// change.
			m_MissionRanking[i] = mMissionFishNum[i].index;
		}
		
		//同釣り匹数　かつ　1Playerがトップなら
		//重さの処理はここでやらなくてOKソートで見れてるしセッテイングできてる！
		if( m_MissionRanking[0] == 0 && mMissionFishNum[0].fishNum == mMissionFishNum[1].fishNum ) {
			// A tie on count with second place blocks the clear even when the weight tiebreak put
			// the player first: player 5 fish at 2.0 and NPC 5 fish at 1.5 ranks the player first
			// but returns false.
			same = true;
		}
		
		//同釣り匹数がいなくて　かつ　1Playerがトップならクリア
		if( m_MissionRanking[0] == 0 && !same ) {
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Same as checkClearFishNum(int) but counts and weighs only fish of fishType.
	/// </summary>
	bool checkClearFishNum(int npcNum, FishManager.FishType fishType) {
		if ( mMissionFishNum != null && mMissionFishNum.Count == 0 ) {
			MissionFishNum playerObject = new MissionFishNum();
			MissionFishNum npcObject1 = new MissionFishNum();
			MissionFishNum npcObject2 = new MissionFishNum();
			if ( npcNum == 1 ) {
				playerObject.index = 0;
				playerObject.fishNum = Singleton<PlayerManager>.Instance.getFishNum(fishType);
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishNum.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.fishNum = Singleton<NPCManager>.Instance.getFishNum(0, fishType);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				mMissionFishNum.Add(npcObject1);
			}else {
				playerObject.index = 0;
				playerObject.fishNum = Singleton<PlayerManager>.Instance.getFishNum(fishType);
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishNum.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.fishNum = Singleton<NPCManager>.Instance.getFishNum(0, fishType);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				mMissionFishNum.Add(npcObject1);
				
				npcObject2.index = 2;
				npcObject2.fishNum = Singleton<NPCManager>.Instance.getFishNum(1, fishType);
				npcObject2.weight = Singleton<NPCManager>.Instance.getMaxWeight(1, fishType);
				mMissionFishNum.Add(npcObject2);
			}
		}else{
			for (int i = 0; i < mMissionFishNum.Count; i ++ )
			{
				if( mMissionFishNum[i].index == 0 ) {
					mMissionFishNum[i].fishNum = Singleton<PlayerManager>.Instance.getFishNum(fishType);
					mMissionFishNum[i].weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				}else if( mMissionFishNum[i].index == 1 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(0, fishType);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				}else if( mMissionFishNum[i].index == 2 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(1, fishType);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(1, fishType);
				}
			}
		}
		
		//ソート
		mMissionFishNum.Sort(SortFishNum);
		mMissionFishNum.Reverse();
		
		//順位を代入
		for (int i = 0; i < mMissionFishNum.Count; i++) {
			m_MissionRanking[i] = mMissionFishNum[i].index;
		}
		
		//同釣り匹数
		bool same = false;
		if( m_MissionRanking[0] == 0 && mMissionFishNum[0].fishNum == mMissionFishNum[1].fishNum ) {
			same = true;
		}
		
		//無かった場合
		if( m_MissionRanking[0] == 0 && !same ) {
			return true;
		}else{
			return false;
		}
	}
	// 関数ポインタで使用
	private static int SortFishWeight(GameManager.MissionFishWeight a, GameManager.MissionFishWeight b) {
		// Ascending by total weight, then by the heaviest single fish.
		if( a.totalWeight > b.totalWeight ) {
			return 1;
		}
		else if( a.totalWeight < b.totalWeight ) {
			return -1;
		}
		else if( a.totalWeight == b.totalWeight ) {
			if( a.maxWeight > b.maxWeight ) {
				return 1;
			}
			else if( a.maxWeight < b.maxWeight ) {
				return -1;
			}
			else {
				return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// 「重さで勝負」と「大会団体戦 重さ勝負」との比較メソッド
	/// totalweightが同じだった場合次に重い魚で比較する 2017/04/26検収済み
	/// </summary>
	/// <returns>クリアならtrue.　だめでfalse.</returns>
	/// <param name="npcNum">NPCの人数</param>
	bool checkClearFishWeight(int npcNum) {
		// Builds or refreshes entries as in checkClearFishNum, with the total weight as primary
		// key.
		if ( mMissionFishWeight != null && mMissionFishWeight.Count == 0 ) {
			MissionFishWeight playerObject = new MissionFishWeight();
			MissionFishWeight npcObject1 = new MissionFishWeight();
			MissionFishWeight npcObject2 = new MissionFishWeight();
			
			if ( npcNum == 1 ) {
				playerObject.index = 0;
				playerObject.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
				playerObject.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishWeight.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				npcObject1.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishWeight.Add(npcObject1);
			}else {
				playerObject.index = 0;
				playerObject.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
				playerObject.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishWeight.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				npcObject1.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishWeight.Add(npcObject1);
				
				npcObject2.index = 2;
				npcObject2.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1);
				npcObject2.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				mMissionFishWeight.Add(npcObject2);
			}
		}else{
			for (int i = 0; i < mMissionFishWeight.Count; i ++ )
			{
				if( mMissionFishWeight[i].index == 0 ) {
					mMissionFishWeight[i].totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
					mMissionFishWeight[i].maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight();
				}else if( mMissionFishWeight[i].index == 1 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				}else if( mMissionFishWeight[i].index == 2 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				}
			}
		}
		
		//ソート
		mMissionFishWeight.Sort(SortFishWeight);
		mMissionFishWeight.Reverse();
		
		//順位を代入
		for (int i = 0; i < mMissionFishWeight.Count; i++)
		{
			m_MissionRanking[i] = mMissionFishWeight[i].index;
		}
		
		//同釣り匹数
		bool same = false;
		if( m_MissionRanking[0] == 0 && mMissionFishWeight[0].totalWeight == mMissionFishWeight[1].totalWeight ) {
			// Equal total weight with second place blocks the clear, whatever the heaviest-fish
			// tiebreak decided.
			same = true;
		}
		//無かった場合
		if( m_MissionRanking[0] == 0 && !same ) {
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Species-filtered variant of checkClearFishWeight(int), with the same build, sort and tie
	/// rules.
	/// </summary>
	bool checkClearFishWeight(int npcNum, FishManager.FishType fishType) {
		if ( mMissionFishWeight != null && mMissionFishWeight.Count == 0 ) {
			MissionFishWeight playerObject = new MissionFishWeight();
			MissionFishWeight npcObject1 = new MissionFishWeight();
			MissionFishWeight npcObject2 = new MissionFishWeight();
			
			if (npcNum == 1) {
				playerObject.index = 0;
				playerObject.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				playerObject.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishWeight.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0, fishType);
				npcObject1.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				mMissionFishWeight.Add(npcObject1);
			}else {
				playerObject.index = 0;
				playerObject.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				playerObject.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishWeight.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0, fishType);
				npcObject1.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				mMissionFishWeight.Add(npcObject1);
				
				npcObject2.index = 2;
				npcObject2.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1, fishType);
				npcObject2.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1, fishType);
				mMissionFishWeight.Add(npcObject2);
			}
		}else{
			for (int i = 0; i < mMissionFishWeight.Count; i ++ )
			{
				if( mMissionFishWeight[i].index == 0 ) {
					mMissionFishWeight[i].totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
					mMissionFishWeight[i].maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				}else if( mMissionFishWeight[i].index == 1 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0, fishType);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				}else if( mMissionFishWeight[i].index == 2 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1, fishType);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1, fishType);
				}
			}
		}
		
		//ソート
		mMissionFishWeight.Sort(SortFishWeight);
		mMissionFishWeight.Reverse();
        
		//順位を代入
		for (int i = 0; i < mMissionFishWeight.Count; i++)
		{
			m_MissionRanking[i] = mMissionFishWeight[i].index;
		}
		
		//同釣り匹数
		bool same = false;
		if( m_MissionRanking[0] == 0 && mMissionFishWeight[0].totalWeight == mMissionFishWeight[1].totalWeight ) {
			same = true;
		}
		//無かった場合
		if( m_MissionRanking[0] == 0 && !same ) {
			return true;
		}else{
			return false;
		}
	}

	// 関数ポインタで使用
	private static int SortFishLength(GameManager.MissionFishLength a, GameManager.MissionFishLength b) {
		// Ascending by longest fish, then by weight.
		if( a.length > b.length ) {
			return 1;
		}
		else if( a.length < b.length ) {
			return -1;
		}
		else if( a.length == b.length ) {
			if( a.weight > b.weight ) {
				return 1;
			}
			else if( a.weight < b.weight ) {
				return -1;
			}
			else {
				return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// 大会　長さで勝負　比較 17/4/26　検収済み
	/// </summary>
	/// <returns>クリアならtrue.　だめでfalse.</returns>
	/// <param name="npcNum">NPCの人数</param>
	bool checkClearFishLength(int npcNum) {
		// Builds or refreshes entries with the player's and NPCs' longest fish and heaviest fish,
		// sorts best-first, and clears only when the player is first with a length strictly
		// greater than second place.
		if ( mMissionFishLength != null && mMissionFishLength.Count == 0 ) {
			MissionFishLength playerObject = new MissionFishLength();
			MissionFishLength npcObject1 = new MissionFishLength();
			MissionFishLength npcObject2 = new MissionFishLength();
			
			if ( npcNum == 1 ) {
				playerObject.index = 0;
				playerObject.length = Singleton<PlayerManager>.Instance.getMaxLength();
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishLength.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.length = Singleton<NPCManager>.Instance.getMaxLength(0);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishLength.Add(npcObject1);
			}else {
				playerObject.index = 0;
				playerObject.length = Singleton<PlayerManager>.Instance.getMaxLength();
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishLength.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.length = Singleton<NPCManager>.Instance.getMaxLength(0);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishLength.Add(npcObject1);
				
				npcObject2.index = 2;
				npcObject2.length = Singleton<NPCManager>.Instance.getMaxLength(1);
				npcObject2.weight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				mMissionFishLength.Add(npcObject2);
			}
		}else{
			for (int i = 0; i < mMissionFishLength.Count; i ++ )
			{
				if( mMissionFishLength[i].index == 0 ) {
					mMissionFishLength[i].length = Singleton<PlayerManager>.Instance.getMaxLength();
					mMissionFishLength[i].weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				}else if( mMissionFishLength[i].index == 1 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(0);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				}else if( mMissionFishLength[i].index == 2 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(1);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				}
			}
		}
		
		mMissionFishLength.Sort(SortFishLength);
		mMissionFishLength.Reverse();
		
		for (int i = 0; i < mMissionFishLength.Count; i++)
		{
			m_MissionRanking[i] = mMissionFishLength[i].index;
		}
		
		//同釣り匹数
		bool same = false;
		if( m_MissionRanking[0] == 0 && mMissionFishLength[0].length == mMissionFishLength[1].length ) {
			same = true;
		}
		//無かった場合
		if( m_MissionRanking[0] == 0 && !same ) {
			return true;
		}else{
			return false;
		}
		
	}
	
	/// <summary>
	/// Species-filtered variant of checkClearFishLength(int), with the same build, sort and tie
	/// rules.
	/// </summary>
	bool checkClearFishLength(int npcNum, FishManager.FishType fishType) {
		if ( mMissionFishLength != null && mMissionFishLength.Count == 0 ) {
			MissionFishLength playerObject = new MissionFishLength();
			MissionFishLength npcObject1 = new MissionFishLength();
			MissionFishLength npcObject2 = new MissionFishLength();
			
			if ( npcNum == 1 ) {
				playerObject.index = 0;
				playerObject.length = Singleton<PlayerManager>.Instance.getMaxLength(fishType);
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishLength.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.length = Singleton<NPCManager>.Instance.getMaxLength(0, fishType);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				mMissionFishLength.Add(npcObject1);
			}else {
				playerObject.index = 0;
				playerObject.length = Singleton<PlayerManager>.Instance.getMaxLength(fishType);
				playerObject.weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishLength.Add(playerObject);
				
				npcObject1.index = 1;
				npcObject1.length = Singleton<NPCManager>.Instance.getMaxLength(0, fishType);
				npcObject1.weight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				mMissionFishLength.Add(npcObject1);
				
				npcObject2.index = 2;
				npcObject2.length = Singleton<NPCManager>.Instance.getMaxLength(1, fishType);
				npcObject2.weight = Singleton<NPCManager>.Instance.getMaxWeight(1, fishType);
				mMissionFishLength.Add(npcObject2);
			}
		}else{
			for (int i = 0; i < mMissionFishLength.Count; i ++ )
			{
				if( mMissionFishLength[i].index == 0 ) {
					mMissionFishLength[i].length = Singleton<PlayerManager>.Instance.getMaxLength(fishType);
					mMissionFishLength[i].weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				}else if( mMissionFishLength[i].index == 1 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(0, fishType);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(0, fishType);
				}else if( mMissionFishLength[i].index == 2 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(1, fishType);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(1, fishType);
				}
			}
		}
		
		mMissionFishLength.Sort(SortFishLength);
		mMissionFishLength.Reverse();
		
		for (int i = 0; i < mMissionFishLength.Count; i++) {
			m_MissionRanking[i] = mMissionFishLength[i].index;
		}
		
		//同釣り匹数
		bool same = false;
		if( m_MissionRanking[0] == 0 && mMissionFishLength[0].length == mMissionFishLength[1].length ) {
			same = true;
		}
		//無かった場合
		if( m_MissionRanking[0] == 0 && !same ) {
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// On Android and iOS returns persistentDataPath with a trailing slash; on other platforms
	/// returns an empty string, so paths built from it get no directory prefix.
	/// </summary>
	public static string GetDocumentPath() {
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			return Application.persistentDataPath + "/";
		}
		else
		{
			return string.Empty;
		}
	}
	/// <summary>
	/// Display data for one place in the VS result log.
	/// </summary>
	public struct VSMissionFishLogStatus {
		public string	faceIconPass;
		public string	clothesIconPass;
		public string	name;
		public float	maxLength;
		public float	weight;
		public float	maxWeight;
		public float	totalWeight;
		public int		fishNum;
		public bool		playerFlag;
	}
	
	/// <summary>
	/// Builds display data for the character in place valRank. A ranking value of 0 uses the
	/// player's equipment, name and stats; a value n of 1 or 2 uses index n-1 both in the mission's
	/// npcDataNum and in NPCManager. Icon names append a three-digit number, so face 7 gives
	/// icon_character007. For missions that are not VS, an empty struct is returned.
	/// </summary>
	public VSMissionFishLogStatus getFishLogStatus(int valRank) {
		
		MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
		VSMissionFishLogStatus clearView;
		clearView = new VSMissionFishLogStatus();
		
		if (missionInfo.missionType == MissionType.VS_Mission) {
			NPCInfoTbl fishInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
			PlayerManager Player = Singleton<PlayerManager>.Instance;
			NPCManager npc = Singleton<NPCManager>.Instance;

			if (missionInfo.targetFishName == FishManager.FishType.Any)
			{
				
				// 0 in a ranking slot is the player.
				if (m_MissionRanking[valRank] == 0) {
					clearView.faceIconPass = "icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3");
					clearView.clothesIconPass = "icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3");
					clearView.name = Singleton<GameManager>.Instance.PlayerData.Name;
					clearView.maxLength = Player.getMaxLength();
					clearView.weight = Player.getMaxWeightOfLength();
					clearView.maxWeight = Player.getMaxWeight();
					clearView.totalWeight = Player.getTotalWeight();
					clearView.playerFlag = true;
					// When CheckLanguage is true, the fish count uses the lbs threshold; otherwise
					// it uses the other weight threshold.
					if( !Singleton<GameManager>.Instance.CheckLanguage() ) {
						clearView.fishNum = Player.getFishNum((float)missionInfo.necessaryFishWeight);
					}
					else {
						clearView.fishNum = Player.getFishNum(missionInfo.necessaryFishWeightLbs);
					}
				}
				else {
					// Ranking values 1 and 2 map to NPC slots 0 and 1.
					clearView.faceIconPass = "icon_character" + fishInfo.getFishInfo(missionInfo.npcDataNum[m_MissionRanking[valRank] - 1].npcActorNum).npcFaceNumber.ToString("D3");
					clearView.clothesIconPass    = "icon_character_body" + fishInfo.getFishInfo(missionInfo.npcDataNum[m_MissionRanking[valRank] - 1].npcActorNum).npcClothesNumber.ToString("D3");
					clearView.name = fishInfo.getFishInfo(missionInfo.npcDataNum[m_MissionRanking[valRank] - 1].npcActorNum).NpcNamePass;
					clearView.maxLength = npc.getMaxLength(m_MissionRanking[valRank] - 1);
					clearView.weight = npc.getMaxWeightOfLength(m_MissionRanking[valRank] - 1);
					clearView.maxWeight = npc.getMaxWeight(m_MissionRanking[valRank] - 1);
					clearView.totalWeight = npc.getTotalWeight(m_MissionRanking[valRank] - 1);
					clearView.playerFlag = false;
					if( !Singleton<GameManager>.Instance.CheckLanguage() ) {
						clearView.fishNum = npc.getFishNum(m_MissionRanking[valRank]-1, (float)missionInfo.necessaryFishWeight);
					}
					else {
						clearView.fishNum = npc.getFishNum(m_MissionRanking[valRank]-1, missionInfo.necessaryFishWeightLbs);
					}
				}
				
				return clearView;
			}
			
			// Target-species path: the same fields, filtered by targetFishName.
			if (m_MissionRanking[valRank] == 0) {
				clearView.faceIconPass = "icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3");
				clearView.clothesIconPass    = "icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3");
				clearView.name = Singleton<GameManager>.Instance.PlayerData.Name;
				clearView.maxLength = Player.getMaxLength(missionInfo.targetFishName);
				clearView.weight = Player.getMaxWeightOfLength(missionInfo.targetFishName);
				clearView.maxWeight = Player.getMaxWeight(missionInfo.targetFishName);
				clearView.totalWeight = Player.getTotalWeight(missionInfo.targetFishName);
				clearView.playerFlag = true;
				if( !Singleton<GameManager>.Instance.CheckLanguage() ) {
					clearView.fishNum = Player.getFishNum(missionInfo.targetFishName, (float)missionInfo.necessaryFishWeight);
				}
				else {
					clearView.fishNum = Player.getFishNum(missionInfo.targetFishName, missionInfo.necessaryFishWeightLbs);
				}
			}
			else {
				clearView.faceIconPass = "icon_character" + fishInfo.getFishInfo(missionInfo.npcDataNum[m_MissionRanking[valRank] - 1].npcActorNum).npcFaceNumber.ToString("D3");
				clearView.clothesIconPass    = "icon_character_body" + fishInfo.getFishInfo(missionInfo.npcDataNum[m_MissionRanking[valRank] - 1].npcActorNum).npcClothesNumber.ToString("D3");
				clearView.name = fishInfo.getFishInfo(missionInfo.npcDataNum[m_MissionRanking[valRank] - 1].npcActorNum).NpcNamePass;
				clearView.maxLength = npc.getMaxLength(m_MissionRanking[valRank] - 1,  missionInfo.targetFishName);
				clearView.weight = npc.getMaxWeightOfLength(m_MissionRanking[valRank] - 1, missionInfo.targetFishName);
				clearView.maxWeight = npc.getMaxWeight(m_MissionRanking[valRank] - 1, missionInfo.targetFishName);
				clearView.totalWeight = npc.getTotalWeight(m_MissionRanking[valRank] - 1, missionInfo.targetFishName);
				clearView.playerFlag = false;
				if( !Singleton<GameManager>.Instance.CheckLanguage() ) {
					clearView.fishNum = npc.getFishNum(m_MissionRanking[valRank]-1, missionInfo.targetFishName, (float)missionInfo.necessaryFishWeight);
				}
				else {
					clearView.fishNum = npc.getFishNum(m_MissionRanking[valRank]-1, missionInfo.targetFishName, missionInfo.necessaryFishWeightLbs);
				}
			}
			
			return clearView;
		}
		
		return clearView;
	}
	
	/// <summary>
	/// Decides whether the previous event has a reward to show. Returns false during the first
	/// holding period. The ones digit of the old reward flag then selects: 0 (not joined) and 3
	/// (already received) give false, 2 gives true, and 1 (joined) checks rank and personal goal;
	/// for example a flag of 21 has ones digit 1.
	/// </summary>
	public bool CheckEventReward()
	{
		int courseDay = NCMBEventManager.Instance.EventCourseDay;
		// Integer division, so days 0 to EventHoldingPeriod-1 give 0 and skip the check.
		int eventCourse = courseDay / Bass3Define.EventHoldingPeriod; //何週目か
		
		if (eventCourse == 0) {
			return false;//まだ開催１週目だったら無視
		}
		
		int EventRewardFlag = Singleton<GameManager>.Instance.getOldEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld);
		double IndexData    = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld);
		
		// The ones digit takes the values listed in EventRewardState.
		int flagState = EventRewardFlag % 10;
		
		bool isGetReward = false;
		
		if (flagState == 1) {
			// 参加中
			int rewardData = 0;
			// Rank tiers: 1 uses rankReward[0], 2-5 rankReward[1], 6-20 rankReward[2], 21-100
			// rankReward[3] and above 100 rankReward[4]; 0 or below means unranked and no rank
			// reward. A non-zero reward for the tier is enough to return true.
			int myOldRank = Singleton<GameManager>.Instance.EventMyOldRank;
			if (myOldRank <= 0) {
				rewardData = 0;
			}
			else if (myOldRank == 1) {
				rewardData = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[0];
			}
			else if (myOldRank <= 5) {
				rewardData = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[1];
			}
			else if (myOldRank <= 20) {
				rewardData = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[2];
			}
			else if (myOldRank <= 100) {
				rewardData = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[3];
			}
			else {
				rewardData = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).rankReward[4];
			}
			if (rewardData != 0) {
				isGetReward = true;
			}
			
			// The personal score is taken from the low 12 decimal digits of the index data and
			// then shifted: the two party events drop 7 digits, the others 6. For example
			// 123456789012345 keeps 456789012345, and dividing by 1000000 gives 456789. Reaching
			// personalGoalNum[1] also grants a reward.
			long PersonalGoalNumFlag = (long)(IndexData % 1000000000000);
			int PersonalGoalNum = 0;
			switch  (Singleton<GameManager>.Instance.CurrentEventOld) {
			case GameManager.EventType.MonsterFishParty :
			case GameManager.EventType.BigFishParty:
				PersonalGoalNum = (int)(PersonalGoalNumFlag / 10000000);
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
				PersonalGoalNum = (int)(PersonalGoalNumFlag / 1000000);
				break;
			}
			if (PersonalGoalNum >= m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEventOld).personalGoalNum[1]) {
				isGetReward = true;
			}
		}
		else if (flagState == 0 || flagState == 3) {
			isGetReward = false; //未参加、もしくはすでに取得済み
		}
		else if (flagState == 2) {
			isGetReward = true; //未取得
		}
		
		return isGetReward;
	}

	/// <summary>
	/// Writes the cloud-specific data through SaveData, logging start and end.
	/// </summary>
	public void SaveNifty() {
		Singleton<DebugManager>.Instance.DebugLog("SaveNifty開始");
		_SaveData.SaveNiftyCloudData();
		Singleton<DebugManager>.Instance.DebugLog("SaveNifty終了");
	}
	
	public bool NpcPauseFlag {
		get {
			return mNpcPauseFlag;
		} set {
			mNpcPauseFlag = value;
		}
	}
	
	public bool IsEventDataUpdate {
		get {
			return mIsEventDataUpdate;
		} set {
			mIsEventDataUpdate = value;
		}
	}
	

	public SaveData.NiftyCloudData NiftyCloudData {
		get {
			return _SaveData.m_NiftyCloud;
		}
	}

	public int VersionInfo {
		get {
			return _SaveData.commonSaveData.Version;
		}
	}

	//追加　17/2/16
	public bool IsVibration {
		get {
			return _SaveData.commonSaveData.IsVibration;
		}
		set {
			_SaveData.commonSaveData.IsVibration = value;
		}
	}
	
    /// <summary>
    /// Vibration runs only when the device supports it, the user setting is on and the debug switch
    /// does not disable it.
    /// </summary>
    public bool IsVibrationActive {
        get {
            return SystemInfo.supportsVibration && _SaveData.commonSaveData.IsVibration && !Singleton<DebugManager>.Instance.DebugParams.IsNotVibration;
        }
    }
    
    /// <summary>
    /// Logs an error and returns on devices without vibration; otherwise passes msec to
    /// HandheldUtil only while IsVibrationActive is true.
    /// </summary>
    public void VibrationActive(long msec)
    {
        if( !SystemInfo.supportsVibration ) {
            Debug.LogError("対象の機種は対応しておりません");
            return;
        }
        if( !IsVibrationActive ) {
            return;
        }
        HandheldUtil.Instance.Vibrate( msec );
    }

    // サーバー側から受け取るランキング情報配置用
    public RankingParams[] WeeklyRanking 
	{
		get {
			return mWeeklyRanking;
		}
		set {
			mWeeklyRanking = value;
		}
	}
	public RankingParams[] AllRanking 
	{
		get {
			return mAllRanking;
		}
		set {
			mAllRanking = value;
		}
	}
	public TournamentRankingData[] TournamentRanking 
	{
		get {
			return mTournamentRanking;
		}
		set {
			mTournamentRanking = value;
		}
	}

	public EventRankingData[] EventRanking 
	{
		get {
			return mEventRankingData;
		}
		set {
			mEventRankingData = value;
		}
	}

	/// <summary>
	/// The getter replaces null entries with new objects before returning, so readers never see
	/// null slots; the setter replaces the whole array with value.
	/// </summary>
	public TournamentTopRankerData[] setTournamentTopRankerData {
		get {
			for (int i = 0; i < Bass3Define.TopRankerDataNum; ++ i) {
				if (m_TournamentTopRankerData[i] == null) {
					m_TournamentTopRankerData[i] = new TournamentTopRankerData();
				}
			}
			return m_TournamentTopRankerData;
		}
		set {
			for (int i = 0; i < Bass3Define.TopRankerDataNum; ++ i) {
				if (m_TournamentTopRankerData[i] == null) {
					m_TournamentTopRankerData[i] = new TournamentTopRankerData();
				}
			}
			m_TournamentTopRankerData = value;
		}
	}
	
	public BoatInfoTbl.BoatInfo getBoatInfoTbl(int index)
	{	
		return m_BoatInfoTbl.getBoatInfoTbl(index);
	}
	
	public int RankingCount
	{
		get {
			return mRankingCount;
		}
		set {
			mRankingCount = value;
		}
	}
	
	public int WeeklyRankingCount
	{
		get {
			return mWeeklyRankingCount;
		}
		set {
			mWeeklyRankingCount = value;
		}
	}
	public int AllRankingCount
	{
		get {
			return mAllRankingCount;
		}
		set {
			mAllRankingCount = value;
		}
	}
	
	public int TournamentRank
	{
		get {
			return mTournamentRank;
		}
		set {
			mTournamentRank = value;
		}
	}
	public int EventRank
	{
		get {
			return mEventRank;
		}
		set {
			mEventRank = value;
		}
	}
	
	public int TournamentPlayerRank
	{
		get {
			return mTournamentPlayerRank;
		}
		set {
			mTournamentPlayerRank = value;
		}
	}

	public int WeeklyPlayerRank
	{
		get {
			return mWeeklyPlayerRank;
		}
		set {
			mWeeklyPlayerRank = value;
		}
	}
	public int AllPlayerRank
	{
		get {
			return mAllPlayerRank;
		}
		set {
			mAllPlayerRank = value;
		}
	}

	public int FishNumber
	{
		get {
			return mFishNumber;
		}
		set {
			mFishNumber = value;
		}
	}

	public int EventPlayerRank
	{
		get {
			return mPlayerRank;
		}
		set {
			mPlayerRank = value;
		}
	}

	public GameObject getNpcPlaceTable()
	{
		return m_NpcPlaceTable;
	}
	
	/// <summary>
	/// Recomputed from the current screen height on every read.
	/// </summary>
	public float HeightResolutionRate
	{
		get {
			mHeightResolutionRate = Screen.height / Bass3Define.OriginalHeight;
			return mHeightResolutionRate;
		}
	}
	public float WidthResolutionRate
	{
		get {
			mWidthResolutionRate = Screen.width / Bass3Define.OriginalWidth;
			return mWidthResolutionRate;
		}
	}
	
	public GameManager.GameStatusNum GameStatus
	{
		get {
			return m_GameStatus;
		}set{
			m_GameStatus = value;
		}
	}
	public UnityEngine.Camera GUICamera
	{
		get {
			return m_GUICamera;
		}
	}
	
	/// <summary>
	/// Derives the running event from the days since the event schedule began. courseDay /
	/// EventHoldingPeriod picks the week and modulo EventGroupMax picks its group; courseDay /
	/// EventsMaxNumDays modulo that group's size gives an offset, and the event is the group's
	/// start EventGroupMaxTbl[group] plus that offset. The first result is also stored in
	/// mCheckEventNow. Assigning only sets the cache, which the next read overwrites.
	/// </summary>
	public EventType CurrentEvent
	{
		get {
			int courseDay = NCMBEventManager.Instance.EventCourseDay;
			int currentEvent = courseDay / Bass3Define.EventsMaxNumDays; //現在のイベント期何日目か
			int thisWeekEvent = courseDay % Bass3Define.EventHoldingPeriod; //今週は何日目か
			int currentGroup = courseDay / Bass3Define.EventHoldingPeriod; //何週目のグルーピングか
			int thisGroup = currentGroup % Bass3Define.EventGroupMax; //何日目のグループの番号
			int groupMax = currentEvent % Bass3Define.EventGroupMaxNum[thisGroup]; //今回のイベント周に含まれるグループがいくつあるか
			int addEventNum = Bass3Define.EventGroupMaxTbl[thisGroup]; //見所グループのはじまりが何かしらの数字だけスライド
			
			mCurrentEvent = (EventType)addEventNum + groupMax;
			
			if (mCheckEventNow == -1) {
				mCheckEventNow = (int)mCurrentEvent;
			}
			
			return mCurrentEvent;
		} set {
			mCurrentEvent = value;
		}
	}
	
	/// <summary>
	/// Same derivation one holding period earlier: courseDay is reduced by EventHoldingPeriod when
	/// it is at least that large, so during the first period the old event equals the current one.
	/// </summary>
	public EventType CurrentEventOld
	{
		get {
			
			int courseDay = NCMBEventManager.Instance.EventCourseDay;
			if (courseDay >= Bass3Define.EventHoldingPeriod) {
				courseDay -= Bass3Define.EventHoldingPeriod;
			}
			int currentEvent = courseDay / Bass3Define.EventsMaxNumDays; //現在のイベント期何日目か
			int thisWeekEvent = courseDay % Bass3Define.EventHoldingPeriod; //今週は何日目か
			int currentGroup = courseDay / Bass3Define.EventHoldingPeriod; //何週目のグルーピングか
			int thisGroup = currentGroup % Bass3Define.EventGroupMax; //何日目のグループの番号
			int groupMax = currentEvent % Bass3Define.EventGroupMaxNum[thisGroup]; //今回のイベント周に含まれるグループがいくつあるか
			int addEventNum = Bass3Define.EventGroupMaxTbl[thisGroup]; //見所グループのはじまりが何かしらの数字だけスライド
			
			mCurrentEventOld = (EventType)addEventNum + groupMax;
			return mCurrentEventOld;
		} set {
			mCurrentEventOld = value;
		}
	}
	
	
	public string NextSceneName
	{
		get {
			return mNextSceneName;
		}
		set {
			mNextSceneName = value;
		}
	}

	/// <summary>
	/// Pausing sets Time.timeScale to 0, which also stops scaled-time waits such as WaitForSeconds;
	/// unpausing restores 1.
	/// </summary>
	public bool IsPause
	{
		get {
			return mIsPause;
		}
		set {
			mIsPause = value;
			Time.timeScale = value ? 0.0f : 1.0f;
		}
	}
	
	public CourseType getCourseType(){
		return mCourseType;
	}
	public void setCourseType(CourseType courseType){
		mCourseType = courseType;
	}
	public CourseType getPreCourseType(){
		return mPreCourseType;
	}
	public void setPreCourseType(CourseType courseType){
		mPreCourseType = courseType;
	}

	public int MissionNum
	{
		get {
			return m_MissionNum;
		}
		set {
			m_MissionNum = value;
		}
	}
	/// <summary>
	/// Copies the row for the current course and MissionNum into m_MissionInformation, so both must
	/// be set first, and takes the keeper size in inches when CheckLanguage is true and in
	/// centimetres otherwise.
	/// </summary>
	public void SetmissionInfo()
	{
		int course = (int)Singleton<GameManager>.Instance.getCourseType();
		int missionIndex = Singleton<GameManager>.Instance.MissionNum;
		m_MissionInformation = m_MissionInfo[course].getFishInfo(missionIndex);

		if( Singleton<GameManager>.Instance.CheckLanguage() ) {
			mKeeperSize = m_MissionInformation.KeeperSize_in;
		}
		else {
			mKeeperSize = m_MissionInformation.KeeperSize_cm;
		}
		
		//スタンプによるシーン移動でNPC行動が１秒早い動きになるため
		NpcPauseFlag = true;
	}
	
	/// <summary>
	/// Reads the coin amount for mission index on the current course, independent of MissionNum.
	/// </summary>
	public int getMissionFastClearCoinNum(int index)
	{
		int course = (int)Singleton<GameManager>.Instance.getCourseType();
		int coin = m_MissionInfo[course].getFishInfo(index).CoinNum;
		return coin;
	}
	
	public MissionInfoTbl.MissionInfo GetMissionInformation
	{
		get {
			return m_MissionInformation;
		}
	}
	//----------------------------------------------------------------------------
	public	void	SetTournamentInfo( int index, int day )
	{
		// Rotates through the condition rows by day plus offset; for example day 27 with index 5
		// gives 32 % 29 = 3. Only the first table, course 0, is read.
		int date = ( day + index ) % TournamentInfoNum;
		int course = 0;
		
		m_TournamentConditionInformation = m_TournamentConditionInfo[course].getFishInfo(date);
	}
	public TournamentConditionInfoTbl.TournamentConditionInfo	GetTournamentConditionInformation
	{
		get
		{
			return	m_TournamentConditionInformation;
		}
	}
	//----------------------------------------------------------------------------
	public FishManager.FishType GetTournamentTargetFishNum( int tournamentNum )
	{
		return m_TournamentDataTbl[0].getTournamentData(tournamentNum).target;
	}
	public TournamentConditionType GetTournamentCondition( int tournamentNum )
	{
		return m_TournamentDataTbl[0].getTournamentData(tournamentNum).condition;
	}
	public TournamentDataTbl.TournamentData GetTournamentDataTbl( int tournamentNum )
	{
		return m_TournamentDataTbl[0].getTournamentData(tournamentNum);
	}
	/// <summary>
	/// Picks the row for day % TournamentMaxNum, with day / TournamentMaxNum as the week. On odd
	/// weeks a wetland tournament moves to the other wetland: day 13 gives row 3 in week 1, so
	/// SouthWetland becomes NorthWetland. Also sets the keeper size by language and makes the
	/// tournament's course the current course.
	/// </summary>
	public void	SetTournamentData( int index, int day )
	{
		int dayTournament = day % TournamentMaxNum;
		int week = day / TournamentMaxNum;
		m_TournamentData = m_TournamentDataTbl[0].getTournamentData(dayTournament);

		if (m_TournamentData.course == CourseType.SouthWetland) {
			if (week % 2 == 0) {
				m_TournamentData.course = CourseType.SouthWetland;
			} else {
				m_TournamentData.course = CourseType.NorthWetland;
			}
		}

		else if (m_TournamentData.course == CourseType.NorthWetland) {
			if (week % 2 == 0) {
				m_TournamentData.course = CourseType.NorthWetland;
			} else {
				m_TournamentData.course = CourseType.SouthWetland;
			}
		}

		if( Singleton<GameManager>.Instance.CheckLanguage() ) {
			mKeeperSize = m_TournamentData.KeeperSize_in;
		}
		else {
			mKeeperSize = m_TournamentData.KeeperSize_cm;
		}
		
		setCourseType(m_TournamentData.course);
		
	}
	
	public TournamentDataTbl.TournamentData GetTournamentData {
		get
		{
			return	m_TournamentData;
		}
	}
	
	public int GetTournamentNum
	{
		get {
			return m_TournamentNum;
		}
		set {
			m_TournamentNum = value;
		}
	}
	public int GetStartTournamentDayNum
	{
		get {
			return m_StartTournamentDayNum;
		}
		set {
			m_StartTournamentDayNum = value;
		}
	}
	//大会は常に１０種類_で開催。
	public int TournamentIndex
	{
		get {
			return mTournamentIndex;
		}
		set {
			mTournamentIndex = value;
		}
	}
	
	/// <summary>
	/// Counts how many full rounds of TournamentNum the event day plus the selected index has
	/// passed.
	/// </summary>
	public int TournamentLoopIndex
	{
		get {
			return  ( NCMBEventManager.Instance.EventCourseDay + mTournamentIndex ) / Bass3Define.TournamentNum;
		}
	}

	public void SetFreeFishingInfo( GameManager.FreeFishingInfo info )
	{
		m_FreeFishingInfo = info;
	}
	public FreeFishingInfo GetFreeFishingInfo()
	{
		return m_FreeFishingInfo;
	}
	
	/// <summary>
	/// The getter fills null entries with new objects before returning; the setter replaces the
	/// whole array with value.
	/// </summary>
	public cTournamentParams[] SelectProfile
	{
		get {
			for (int i = 0; i < 25; ++ i) {
				if (selectProfile[i] == null) {
					selectProfile[i] = new cTournamentParams();
				}
			}
			return selectProfile;
		}
		set {
			for (int i = 0; i < 25; ++ i) {
				if (selectProfile[i] == null) {
					selectProfile[i] = new cTournamentParams();
				}
			}
			selectProfile = value;
		}
	}
	public cTournamentParams[] SelectProfileWeekly
	{
		get {
			for (int i = 0; i < 25; ++ i) {
				if (selectProfileWeekly[i] == null) {
					selectProfileWeekly[i] = new cTournamentParams();
				}
			}
			return selectProfileWeekly;
		}
		set {
			for (int i = 0; i < 25; ++ i) {
				if (selectProfileWeekly[i] == null) {
					selectProfileWeekly[i] = new cTournamentParams();
				}
			}
			selectProfileWeekly = value;
		}
	}
	
	public cTournamentParams WeeklySelectProfile {
		get {
			return weeklySelectProfile;
		}
		set {
			weeklySelectProfile = value;
		}
	}
	
	public int TournamentTopRankerDataNum
	{
		get {
			return m_TournamentTopRankerDataNum;
		}
		set {
			m_TournamentTopRankerDataNum = value;
		}
	}
	
	public TournamentReplayData[] TournamentReplayDataNpc
	{
		get {
			for (int i = 0; i < Bass3Define.SelectReplayData; ++ i) {
				if (m_TournamentReplayDataNpc[i] == null) {
					m_TournamentReplayDataNpc[i] = new TournamentReplayData();
				}
			}
			return m_TournamentReplayDataNpc;
		}
		set {
			for (int i = 0; i < Bass3Define.SelectReplayData; ++ i) {
				if (m_TournamentReplayDataNpc[i] == null) {
					m_TournamentReplayDataNpc[i] = new TournamentReplayData();
				}
			}
			m_TournamentReplayDataNpc = value;
		}
	}

	public TournamentReplayData TournamentReplayDataPlayer
	{
		get {
			return m_TournamentReplayDataPlayer;
		}
		set {
			m_TournamentReplayDataPlayer = value;
		}
	}
	public int TournamentReplayDataNumNpc
	{
		get {
			return mTournamentReplayDataNumNpc;
		}
		set {
			mTournamentReplayDataNumNpc = value;
		}
	}

	public int NpcAId
	{
		get {
			return mNpcAId;
		}
		set {
			mNpcAId = value;
		}
	}
	public int NpcBId
	{
		get {
			return mNpcBId;
		}
		set {
			mNpcBId = value;
		}
	}
	public int LevelA
	{
		get {
			return mLevelA;
		}
		set {
			mLevelA = value;
		}
	}
	public int LevelB
	{
		get {
			return mLevelB;
		}
		set {
			mLevelB = value;
		}
	}


	/// <summary>
	/// 15 pixels scaled by the ratio of screen height to the reference height.
	/// </summary>
	public float getScrollViewPosMargin() {
		return ScrollPosPosMargin * (Screen.height / Bass3Define.OriginalHeight);
	}
	//リワード成功処理
	public void RewardSucces() {
		//インゲーム
		if ( Singleton<InGameGUIManager>.IsAlive ) {
			// In the game scene the reward state decides the outcome. After a watched hook-off
			// retry movie the retry proceeds; on time-up, success is recorded as 0, the fight
			// button is re-enabled and the restart message is shown. Each outcome is logged to
			// analytics.
			if( Singleton<InGameGUIManager>.Instance.SetGetRewardState == InGameGUIManager.RewardState.MovieCheck ) {
				Singleton<InGameGUIManager>.Instance.LookEndMovie();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardSucces + "HookOffRetry", "Label", 0 );
				GoogleAnalyticsV3.instance.LogEvent( "HookOffRetryNum", Singleton<InGameGUIManager>.Instance.ReStartFightNum.ToString(), "Label", 0 );
			}
			else if ( Singleton<InGameGUIManager>.Instance.SetGetRewardState == InGameGUIManager.RewardState.TimeUp ) {
				AdmobRewardManager.Instance.SetisReward(0);//成功	
				Singleton<PlayerManager>.Instance.Player.FightButtonCollisionActive(true);
				Singleton<InGameGUIManager>.Instance.DrawReStartMessage();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardSucces + "TimeUpRetry", "Label", 0 );
			}
		}else if( Singleton<GameGUIManager>.IsCreateAlive ) {
			// In menus the checks run in order: an open rotation GUI unlocks a mission; otherwise
			// the coin bonus, which needs the settings GUI active too, is tested before the plain
			// settings case that grants an item.
			if ( mRotationGUIOpen ) {
				//報酬設定　ここまで
				Singleton<GameManager>.Instance.UnLockMission();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardSucces + "UnLockMission", "Label", 0 );
			}else if ( Singleton<GameGUIManager>.Instance.SettingGUI.activeInHierarchy && Singleton<GameGUIManager>.Instance.CoinBonusGUI.gameObject.activeInHierarchy ) { 
				Singleton<GameGUIManager>.Instance.CoinBonusGUI.StartShuffle();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardSucces + "RewardCoin", "Label", 0 );
			}else if ( Singleton<GameGUIManager>.Instance.SettingGUI.activeInHierarchy ) {
				Singleton<GameGUIManager>.Instance.RewardItemGUI.GetRewardItem();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardSucces + "RewardItem", "Label", 0 );
			}
			
		}
	}
	//リワード失敗処理
	public void RewardFailure() {
		// Mirrors RewardSucces: the time-up path records failure as 1 but still re-enables the
		// fight button and shows the restart message, while menu failures are only logged.
		if ( Singleton<InGameGUIManager>.IsAlive ) {
			if( Singleton<InGameGUIManager>.Instance.SetGetRewardState == InGameGUIManager.RewardState.MovieCheck ) {
				Singleton<InGameGUIManager>.Instance.FailureMovieReward();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardFailure + "HookOffRetry", "Label", 0 );
			}
			else if ( Singleton<InGameGUIManager>.Instance.SetGetRewardState == InGameGUIManager.RewardState.TimeUp ) {
				AdmobRewardManager.Instance.SetisReward(1);//失敗
				Singleton<PlayerManager>.Instance.Player.FightButtonCollisionActive(true);
				Singleton<InGameGUIManager>.Instance.DrawReStartMessage();
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardFailure + "TimeUpRetry", "Label", 0 );
			}
		}else if( Singleton<GameGUIManager>.IsCreateAlive ) {
			if ( mRotationGUIOpen ) {
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardFailure + "UnLockMission", "Label", 0 );
			}else if ( Singleton<GameGUIManager>.Instance.SettingGUI.activeInHierarchy && Singleton<GameGUIManager>.Instance.CoinBonusGUI.gameObject.activeInHierarchy ) { 
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardFailure + "RewardCoin", "Label", 0 );
			}else if ( Singleton<GameGUIManager>.Instance.SettingGUI.activeInHierarchy ) {
				GoogleAnalyticsV3.instance.LogEvent( "RewardAds", Bass3Define.Analytics_RewardFailure + "RewardItem", "Label", 0 );
			}
			
		}
	}

	/// <summary>
	/// index must be within the inspector array.
	/// </summary>
	public TournamentNpcDataTbl GetTournamentNpcDataTbl(int index)
	{
		return mTournamentNpcDataTbl[index];
	}

	public bool LoadNpcDataFadeOutFlag
	{
		get {
			return mLoadNpcDataFadeOutFlag;
		}
		set {
			mLoadNpcDataFadeOutFlag = value;
		}
	}

	public Vector3 TournamentInitPos
	{
		get {
			return mTournamentInitPos;
		}
		set {
			mTournamentInitPos = value;
		}
	}

	public Vector3 TournamentInitRotation
	{
		get {
			return mTournamentInitRotation;
		}
		set {
			mTournamentInitRotation = value;
		}
	}

	public int TournamentInformationDay {
		get {
			return mTournamentInformationDay;
		}
		set {
			mTournamentInformationDay = value;
		}
	}

	public int OldDay
	{
		get {
			return mOldDay;
		}
		set {
			mOldDay = value;
		}
	}

	public int EventMyRank {
		get{
			return mEventMyRank;
		} set {
			mEventMyRank = value;
		}
	}

	public int EventMyOldRank {
		get{
			return mEventMyOldRank;
		} set {
			mEventMyOldRank = value;
		}
	}

	public int CheckEventNow {
		get {
			return mCheckEventNow;
		} set {
			mCheckEventNow = value;
		}
	}

	public bool DrawEventRewardFlag {
		get{
			return mDrawEventRewardFlag;
		} set {
			mDrawEventRewardFlag = value;
		}
	}

	public bool OpenTournamentRewardWindowFlag {
		get{
			return mOpenTournamentRewardWindowFlag;
		} set {
			mOpenTournamentRewardWindowFlag = value;
		}
	}

	public bool OpenRectangleFlag {
		get{
			return mOpenRectangleFlag;
		} set {
			mOpenRectangleFlag = value;
		}
	}


	public bool IsInGameFlag {
		get {
			return mIsInGameFlag;
		} set {
			mIsInGameFlag = value;
		}
	}

	public bool PurchaseEndFlag {
		get {
			return mPurchaseEndFlag;
		} set {
			mPurchaseEndFlag = value;
		}
	}

	/// <summary>第一ボーナスフラグ取得・変更</summary>
	/// <value><c>true</c> if to acquire all coin present flag; otherwise, <c>false</c>.</value>
	public bool AllCoinPresentFlag
	{
		get {
			return	allCoinPresentFlag;
		}
		set {
			allCoinPresentFlag	= value;
		}
	}
	
	/// <summary>第２ボーナスフラグ取得・変更</summary>
	/// <value><c>true</c> if to acquire person coin present flag; otherwise, <c>false</c>.</value>
	public bool PersonCoinPresentFlag
	{
		get {
			return	personCoinPresentFlag;
		}
		set {
			personCoinPresentFlag	= value;
		}
	}
	
	//追加　魚TestTutorialに渡す
	public bool CoinPresentFlag
	{
		get{
			return coinPresentFlag;
		} set {
			coinPresentFlag = value;
		}
	}

	public int ReceiveDataTakeoverSendState{
		get{
			return receiveDataTakeoverSendState;
		}set{
			receiveDataTakeoverSendState = value;
		}
	}

	public float LevitationLength{
		get{
			return levitationLength;
		}
	}

	public float BiteDownWaitMax{
		get{
			return biteDownWaitMax;
		}
	}

	public TutorialInitTbl TutorialInit {
		get {
			return mTutorialInitTbl;
		}
	}

	public bool StartTutorialFlag {
		get {
			return mStartTutorialFlag;
		}
		set {
			mStartTutorialFlag = value;
		}
	}

	public bool StartPlaceTutorialFlag {
		get {
			return mStartPlaceTutorialFlag;
		}
		set {
			mStartPlaceTutorialFlag = value;
		}
	}

	public int TutorialFishPointNum {
		get {
			return mTutorialFishPointNum;
		}
		set {
			mTutorialFishPointNum = value;
		}
	}


	//週間の魚データを送信するか
	bool[] mWeeklyFishDataUpdateFlag = new bool[13];
	/// <summary>
	/// fishNum selects one of 13 flags; SendWeeklyFishData sends the ones that are set.
	/// </summary>
	public bool GetWeeklyFishDataUpdateFlag( int fishNum )
	{
		return mWeeklyFishDataUpdateFlag[ fishNum ];
	}
	public void SetWeeklyFishDataUpdateFlag( int fishNum, bool flag )
	{
		mWeeklyFishDataUpdateFlag[ fishNum ] = flag;
	}
	
	public void InitWeeklyFishDataUpdateFlag()
	{
		for( int i = 0; i < 13; ++ i ) {
			mWeeklyFishDataUpdateFlag[i] = false;
		}
	}
	
	/// <summary>
	/// Sends each flagged fish's weekly data when a profile id exists. If the profile id is null or
	/// empty, asks for the profile to be sent instead and stops at once, so no fish data goes out
	/// in that call.
	/// </summary>
	public void SendWeeklyFishData()
	{
		for( int i = 0; i < 13; ++ i ) {
			
			if( Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null && Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != string.Empty ) {
			
				if( mWeeklyFishDataUpdateFlag[i] ) {
					NCMBEventManager.Instance.SendFishData( i );
				}
			}
			else{
				NCMBEventManager.Instance.SetProfileData( false );
				break;//抜ける
			}
		}
	}
	
	/// <summary>
	/// Visibility flags for the three DirectionGUI types.
	/// </summary>
	bool[] mDirectionGUIDispFlag = new bool[3];
	public void setDirectionGUIDisp( DirectionGUI.DirectionType type, bool flag ) 
	{
		mDirectionGUIDispFlag[ (int)type ] = flag;
	}
	public void setAllDirectionGUIDisp( bool flag ) 
	{
		for( int i = 0; i < 3; ++ i ) {
			mDirectionGUIDispFlag[i] = flag;
		}
	}
	/// <summary>
	/// Types at index 3 or above return false rather than reading the array.
	/// </summary>
	public bool getAllDirectionGUIDisp( DirectionGUI.DirectionType type ) 
	{
		bool ret = false;
		if( (int)type >= 3 ) {
			return ret;
		}
		ret = mDirectionGUIDispFlag[( int )type ];

		return ret;
	}
	
	/// <summary>
	/// Starts true; LoadDemoScene and LoadGameTournamentScene clear it.
	/// </summary>
	bool mDrawErrorMessageFlag = true;
	public bool DrawErrorMessageFlag{
		get{
			return mDrawErrorMessageFlag;
		}
		set{
			mDrawErrorMessageFlag = value;
		}
	}
	
	public FishLifeGaugeTbl FishLifeGaugeTbl {
		get {
			return mFishLifeGaugeTbl;
		}
	}
	
	public float UseItemIconAlphaAnimaTime {
		get {
			return mUseItemIconAlphaAnimaTime;
		}
	}
	public float UseItemIconAlphaMin {
		get {
			return mUseItemIconAlphaMin;
		}
	}
	public float UseItemIconAlphaMax {
		get {
			return mUseItemIconAlphaMax;
		}
	}
	
	public CameraSettingParamTbl getCameraSettingParamTbl {
		get {
			return mCameraSettingParamTbl;
		}
	}
	
	public FishLightTbl getFishLightTbl {
		get {
			return mFishLightTbl;
		}
	}
	
	public LureDistanceRangeTbl.LureActionInitTbl getLureDistanceRangeTbl( BassLure.LureType id )
	{
		return mLureDistanceRangeTbl.getLureActionInitTbl(id);
	}
	
	public int CountFishingPointNum {
		get {
			return mCountFishingPointNum;
		}
		set {
			mCountFishingPointNum = value;
		}
	}

	/// <summary>
	/// True means English, which callers use to pick inch and lbs values over centimetre ones. In
	/// the editor it reads LanguageManager; on devices it asks a Java helper class through
	/// AndroidJavaObject and treats a result of 1 as English.
	/// </summary>
	public bool CheckLanguage() {
		bool flg = false;
		if (Application.isEditor) {
			if( LanguageManager.Instance.inLanguage == SystemLanguage.English ) {
				flg = true;
			} else {
				flg = false;
			}
		}
		else {

			AndroidJavaObject jo = null;
			jo = new AndroidJavaObject("jp.raldatia.language.CheckLanguage");
			if( jo != null ) {
				//1:英語 2:日本語
				int language = jo.Call<int>("GetLanguage");
				if (language == 1) {
					flg = true ;
				}else{
					flg = false;
				}
			}
			else {
				if( LanguageManager.Instance.inLanguage == SystemLanguage.English ) {
					flg = true;
				} else {
					flg = false;
				}
			}
		}

		return flg;
	}

	public float getDebugStringPosY {
		get {
			return debugStringPosY;
		}set {
			debugStringPosY = value;
		}
	}

	public Color FishOutWireFrameColor {
		get {
			return mFishOutWireFrameColor;
		}
	}

	public Color FishInWireFrameColor {
		get {
			return mFishInWireFrameColor;
		}
	}
	//ミッション ミッションポイント設定
	public void SetMissionTotalPoint(int totalPoint) {
		_SaveData.playerData.MissionTotalPoint = totalPoint;
	}
	public int GetMissionTotalPoint() {
		return _SaveData.playerData.MissionTotalPoint;
	}
	//ミッション クリア数設定
	public void SetMissionTotalClear(int clearNum) {
		_SaveData.playerData.MissionTotalClear = clearNum;
	}
	public int GetMissionTotalClear() {
		return _SaveData.playerData.MissionTotalClear;
	}
	//お店シーンで使用
	public void SetShopScrollBarPosY(int shopNum, float posY) {
		mShopScrollBarPosY[shopNum] = posY;
	}
	
	public float GetShopScrollBarPosY(int shopNum) {
		return mShopScrollBarPosY[shopNum];
	}
	
	//どちらのオプション設定画面か取得
	public int SettingViewNum
	{
		get {
			return mSettingViewNum;
		}
		set {
			mSettingViewNum = value;
		}
	}
	
	public void SetSettingScrollBarPosY(int settingNum, float posY) {
		mSettingViewScrollBarPosY[settingNum] = posY;
	}
	
	public float GetSettingScrollBarPosY(int settingNum) {
		return mSettingViewScrollBarPosY[settingNum];
	}
	
	//顔と服
	public void SetTitleShopScrollBarPosY(int shopNum, float posY) {
		mTitleShopScrollBarPosY[shopNum] = posY;
	}
	
	public float GetTitleShopScrollBarPosY(int shopNum) {
		return mTitleShopScrollBarPosY[shopNum];
	}
	
	/// <summary>
	/// -1 until a mode sets it; SetmissionInfo and SetTournamentData take it from their tables by
	/// language, and LoadGameScene sets 0 for free fishing.
	/// </summary>
	float mKeeperSize = -1f;	//誤送信防止対策でfloatとして扱う
	public float	KeeperSize {
		get {
			return mKeeperSize;
		}
	}
	
	public float				TutorialAutoMoveCastingPointReturn{
		get{ return mTutorialAutoMoveCastingPointReturn; }
	}
	
	//ゲーム中クリアご報告
	public int							ClearStarNum {
		get{
			return mClearStarNum;
		}set{
			mClearStarNum = value;
		}
	}
	//魚サイズ数
	public void FishSizeNum(int size) {
		// size must be 0..3; InitFishSizeNum resets all four counts.
		mFishSizeNum[size]++;
	}
	public int GetFishSizeNum(int size) {
		return mFishSizeNum[size];
	}
	public void InitFishSizeNum() {
		for (int i = 0; i < 4; ++ i) {
			mFishSizeNum[i] = 0;
		}
	}
	//場所制で配列作り
	public void StageFishNum(int kind) {
		// kind must be 0..4; the parameterless StageFishNum resets these counts and the three
		// deep-fish counters.
		mStageFishNum[kind]++;
	}
	public int GetStageFishNum(int kind) {
		return mStageFishNum[kind];
	}
	public void StageFishNum() {
		for (int i = 0; i < 5; ++ i) {
			mStageFishNum[i] = 0;
		}
		mDeepFishGroupAddMax = 0;
		mDeepFishGroupAddNum = 0;
		mDeepFishAddNum = 0;
	}
	//下魚種
	public void DeepFishGroupAddMax(int num) {
		mDeepFishGroupAddMax+=num;
	}
	public void DeepFishGroupAdd() {
		mDeepFishGroupAddNum++;
	}
	public void DeepFishAdd(int num) {
		mDeepFishAddNum+=num;
	}
	public int GetDeepFishGroupAddMax() {
		return mDeepFishGroupAddMax;
	}
	public int GetDeepFishGroupAddNum() {
		return mDeepFishGroupAddNum;
	}
	public int GetDeepFishAddNum() {
		return mDeepFishAddNum;
	}
	//釣った場所回数
	public void PositionType(int type) {
		// type must be 0..3; the parameterless overload resets all four.
		mPositionType[type]++;
	}
	public int GetPositionType(int type) {
		return mPositionType[type];
	}
	public void PositionType() {
		for (int i = 0; i < 4; ++ i) {
			mPositionType[i] = 0;
		}
	}

	//追加
	//スクショシェア
	private IEnumerator sendShareImage() {
		// Captures the screen, writes it as PNG under persistentDataPath and, outside the editor,
		// passes the file to SocialConnector.Share with fixed text.
		int width = Screen.width;
		int height = Screen.height;
		Texture2D texSS = new Texture2D(width, height, TextureFormat.RGB24, false);
		//レンダリングの終わった直後に保存すると内容が保存されないのでとりあえず待機
		yield return new WaitForEndOfFrame();
		// Reads the frame after rendering has finished, sized to the full screen.
		texSS.ReadPixels(new Rect(0,0,width,height), 0,0);
		texSS.Apply();
		
		{
			byte[] screenshot = texSS.EncodeToPNG();
			System.IO.File.WriteAllBytes( Application.persistentDataPath +"/shareimage.png" , screenshot);
			// Waits two seconds of scaled time before sharing, so the wait stalls while IsPause is
			// true.
			yield return new WaitForSeconds( 2f );
		}
		
		yield return new WaitForEndOfFrame();
		{
			string path = Application.persistentDataPath +"/shareimage.png";  
			if (!Application.isEditor)
			{
				if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
					SocialConnector.Share("Bass3DII \n","https://apps.example/details?id=bassfishing3DII \n", path); 
				}else{
					SocialConnector.Share("Bass3DII \n","https://apps.example/details?id=bassfishing3DII \n", path); 
				}
			}
		}
	}
	public void ShareAction() {
		StartCoroutine(sendShareImage());
	}

	//キンドル探知
	public bool KindleCheck() {
		// Reads Build.MANUFACTURER through AndroidJavaClass and compares it with one fixed
		// manufacturer name; this needs the Android runtime.
		string manufacturer = string.Empty;
		AndroidJavaClass c = new AndroidJavaClass("android.os.Build");
		manufacturer = c.GetStatic<string>("MANUFACTURER");
		if(manufacturer == "Amazon"){
			return true;
		}else{
			return false;
		}
	}

	public bool IsTutorialStartFlag {
		get {
			return mIsTutorialStartFlag;
		}set {
			mIsTutorialStartFlag = value;
		}
	}

	public bool TouchingReelButtonFlag {
		get {
			return mTouchingReelButtonFlag;
		}set {
			mTouchingReelButtonFlag = value;
		}
	}

	public bool FastLockMissionFlag {
		get {
			return mFastLockMissionFlag;
		}set {
			mFastLockMissionFlag = value;
		}
	}
	
	public bool RotationGUIOpen {
		get {
			return mRotationGUIOpen;
		}set {
			mRotationGUIOpen = value;
		}
	}
	public bool UnLockCheckFlag {
		get {
			return mUnLockCheckFlag;
		}set {
			mUnLockCheckFlag = value;
		}
	}
	/// <summary>
	/// Only sets the flag; RewardSucces calls this when the rotation GUI is open.
	/// </summary>
	public void UnLockMission() {
		mUnLockCheckFlag = true;
	}
	
	public bool IsOpenBackKeyWindowFlag {
		get {
			return mIsOpenBackKeyWindowFlag;
		}set {
			mIsOpenBackKeyWindowFlag = value;
		}
	}
	
	//NPCチェック用
	public bool IsCheckNPCUpdataFlag {
		get {
			return mIsCheckNPCUpdataFlag;
		}set {
			mIsCheckNPCUpdataFlag = value;
		}
	}

	//時間になったらサーバーに送信する抜けタグ
	public bool IsFishingSendProfileData {
		get {
			return mIsFishingSendProfileData;
		}set {
			mIsFishingSendProfileData = value;
		}
	}

	//放置プレイできない魚用NPC時間設定
	public int NpcFishingTimeIndex( int index )
	{
		// index must be below NpcFishingTimeIndexMax.
		return mNpcFishingTimeIndex[index];
	}
	/// <summary>
	/// Sets identity order 0..n-1; call this before shuffling, since the array starts all zero.
	/// </summary>
	public void InitNpcFishingTimeIndex() {
		for (int i = 0; i < Bass3Define.NpcFishingTimeIndexMax; ++ i) {
			mNpcFishingTimeIndex[i] = i;
		}
	}
	/// <summary>
	/// Swaps each position with a random position anywhere in the array, so the contents stay a
	/// permutation of what InitNpcFishingTimeIndex set.
	/// </summary>
	public void ShuffleNpcFishingTimeIndex() {
		for ( int i = 0; i < mNpcFishingTimeIndex.Length; i++ ) {	
			int tmp = mNpcFishingTimeIndex[i];	
			int rnd = UnityEngine.Random.Range( 0, mNpcFishingTimeIndex.Length );	
			mNpcFishingTimeIndex[i] = mNpcFishingTimeIndex[rnd];	
			mNpcFishingTimeIndex[rnd] = tmp;	
		}
	}


	public bool     CloseInterstitial {
		get{
			return mCloseInterstitial;
		}set{
			mCloseInterstitial = value;
		}
	}
	/// <summary>
	/// Clears the closed flag and requests a new interstitial at once.
	/// </summary>
	public void     RequestInterstitial() {
		//一旦falseにしとく
		Singleton<GameManager>.Instance.CloseInterstitial = false;
		AdMobInterstitialManager.Instance.requestInterstitial();
	}


	/// <summary>
	/// index must be 0..4; InitOverKeeperSizeNum zeros all five and is called from LoadGameScene.
	/// </summary>
	public void SetOverKeeperSizeNum(int index) {
		mOverKeeperSizeNum[index]++;
	}
	public int GetOverKeeperSizeNum(int index) {
		return mOverKeeperSizeNum[index];
	}
	int[] mOverKeeperSizeNum = new int[5];
	public void InitOverKeeperSizeNum() {
		for (int index = 0; index < 5; index++) {
			mOverKeeperSizeNum[index] = 0;
		}
	}
	/// <summary>
	/// index must be 0..4; reset in LoadGameScene by InitOverWeightNum.
	/// </summary>
	public void SetOverWeightNum(int index) {
		mOverWeightNum[index]++;
	}
	public int GetOverWeightNum(int index) {
		return mOverWeightNum[index];
	}
	int[] mOverWeightNum = new int[5];
	public void InitOverWeightNum() {
		for (int index = 0; index < 5; index++) {
			mOverWeightNum[index] = 0;
		}
	}


	public bool TutorialForcedFishFlag {
		get{
			return mTutorialForcedFishFlag;
		}set{
			mTutorialForcedFishFlag = value;
		}
	}
	
	public bool DrawLogInBonusFlag {
		get{
			return mDrawLogInBonusFlag;
		}set{
			mDrawLogInBonusFlag = value;
		}
	}
	
	public bool DrawReleaseMemorialFlag {
		get{
			return mDrawReleaseMemorialFlag;
		}set{
			mDrawReleaseMemorialFlag = value;
		}
	}


	public float FightFishWeight {
		get{
			return mFightFishWeight;
		}set{
			mFightFishWeight = value;
		}
	}
	
	public float FightFishLength {
		get{
			return mFightFishLength;
		}set{
			mFightFishLength = value;
		}
	}

	public bool IsReReceiveFlag {
		get{
			return mIsReReceiveFlag;
		}set{
			mIsReReceiveFlag = value;
		}
	}

	public bool IsReReceiveEventDataFlag {
		get{
			return mIsReReceiveEventDataFlag;
		}set{
			mIsReReceiveEventDataFlag = value;
		}
	}

	public bool IsGetNiftyTimeFlag {
		get{
			return mIsGetNiftyTimeFlag;
		}set{
			mIsGetNiftyTimeFlag = value;
		}
	}

	int mClearMissionNum = -1;
	public int ClearMissionNum {
		get{
			return mClearMissionNum;
		}set{
			mClearMissionNum = value;
		}
	}

	public bool OpenMissionWindowFlag {
		get{
			return mOpenMissionWindowFlag;
		}set{
			mOpenMissionWindowFlag = value;
		}
	}
	
	public bool IsUpgradeWindowFlag {
		get {
			return mIsUpgradeWindowFlag;
		} set {
			mIsUpgradeWindowFlag = value;
		}
	}
	
	public bool IsTimeUpFlag {
		get {
			return mIsTimeUpFlag;
		} set {
			mIsTimeUpFlag = value;
		}
	}


	public bool IsAdmobRectangleActive {
		get {
			return mIsAdmobRectangleActive;
		} set {
			mIsAdmobRectangleActive = value;
		}
	}

	//17/9/7 追加
	public bool IsTutorialAd {
		get{
			return mIsTutorialAd;
		}set{
			mIsTutorialAd = value;
		}
	}

	//追加
	public bool IsOnesUpgradeFlag {
		get{
			return isOnesUpgradeFlag;
		} set {
			isOnesUpgradeFlag = value;
		}
	}

	//20180724 追加　プレビュー画面
	public PreviewMenuManager.SelectModePreview PreviewIsSelectMode {
		get{
			return mSelectModePreview;
		} set {
			mSelectModePreview = value;
		}
	}

	/// <summary>
	/// Mission win conditions; the VS_ values are the ones UpdateMissionRanking maps to the count,
	/// weight and length checks.
	/// </summary>
	public enum ConditionType {
		Solo_FishNum = 0,
		Solo_FishNumKide = 1,
		Solo_FishTotalWeigtht = 2,
		Solo_FishWeigthtThatsAll = 3,
		VS_FishNum = 4,
		VS_MaxWeight = 5,
		VS_MaxLength = 6,
		VS_SpeedFishingNum = 7,
		VS_SpeedFishingWeight = 8,
		VS_SpeedFishingLength = 9,
	}
	/// <summary>
	/// Values 0..5 double as indexes into the per-course tables and the release table.
	/// </summary>
	public enum CourseType {
		None = -1,
		ThunderLake = 0,
		CircleLake = 1,
		NorthWetland = 2,
		LakeAcer = 3,
		SouthWetland = 4,
		RedRiver = 5,
		Num = 6,
		TinyLay = CircleLake, FattyLay = ThunderLake, NUM = Num,	// 別版の名前: ステージ選択の表示順0/1番目 (サークルが先: MissionStageSelectGUI, CourseReleaseGUI.Open), コース数
	}
	public enum DebugLanguageType {
		Japanese = 0,
		English = 1,
	}
	public enum EventFlagType { ReturnNoAffirmation = 1, ReturnAffirmation = 2, }	// 報酬フラグの1の位: 参加中/報酬受取待ち (OldEventGUI, EventRewardState と同じ値)
	/// <summary>
	/// Values of the ones digit of an event reward flag, as read in CheckEventReward.
	/// </summary>
	public enum EventRewardState {
		NoJoiningEvent = 0,
		JoiningEvent = 1,
		RewardReceive = 2,
		GetReward = 3,
	}
	/// <summary>
	/// CurrentEvent produces values of this enum by adding an offset to a group's starting value.
	/// </summary>
	public enum EventType {
		MissionClearChallenge = 0,
		VSMissionChallenge = 1,
		MissionEvaluationChallenge = 2,
		MonsterFishParty = 3,
		BigFishParty = 4,
		CumulativeNumAnimals = 5,
		BassHunter = 6,
		LargeMouthBassHunter = 7,
		PikeHunter = 8,
		AcquisitionCoinRace = 9,
		BluegillHunter = 10,
		CrappieHunter = 11,
		TilapiaHunter = 12,
		HereticalDoctrineHunter = 13,
		BingoSheet = 14,
		BigFishContest = 15,
		HeavyFishContest = 16,
		Normal = MissionClearChallenge, MeanRouletteChallenge = MissionClearChallenge,	// 別版の名前: ミッションクリア数のイベント (MissionClearAnime: 加点+1, LandingGUI)
	}
	[Serializable]
	public struct FreeFishingInfo {
		public int			startTimeHour;
		public int			startTimeMinute;
		public int			endTimeHour;
		public int			endTimeMinute;
		public Season		season;
		public Weather		weather;
		public WaterTemperatureType waterTemperature;
		public Vector3		initPosition;
		public Vector3		initRotation;
	}
	public enum GameMode { GameMode_fishing = 0, }	// LMBMonsterRankingGUI: monsterSizeFishing/getMaxWeight の引数 (0 = ラージマウスバス)
	/// <summary>
	/// Mode that the season, weather and ranking code branch on.
	/// </summary>
	public enum GameStatusNum {
		Title = 0,
		None = Title,	// 旧名: タイトルを出た状態 (GameGUIManager.Awake: None なら MainMenu にする)
		MainMenu = 1,
		FreeFishing = 2,
		Mission = 3,
		Event = 4,
		Tournament = 5,
		Ranking = 6,
		Shop = 7,
		Option = 8,
		Tutorial = 9,
		Preview = 10,
	}
	public enum LureConditionType {
		Top = 0,
		Shallow = 1,
		Middle = 2,
		Deep = 3,
		Bottom = 4,
		ALL = 5,
	}
	/// <summary>
	/// Rule kinds handled by checkReleaseCourseCore.
	/// </summary>
	public enum MissionReleaseType {
		NoneRelease = 0,
		LvRelease = 1,
		StarRelease = 2,
		CrearNumRelease = 3,
		ReleaseNumRelease = 4,
		MissionNumRelease = 5,
		MissionCompoundingRelease = 6,
		Num = 7,
	}
	public enum MissionType {
		Solo_Mission = 0,
		VS_Mission = 1,
		Mission = Solo_Mission, Musik = Solo_Mission,	// 別版の名前: ソロミッション (MissionClearAnime, MissionFailedGUIMove, CommonGUI で VS_Mission と対)
	}
	[Serializable]
	public struct NPCInformation {
		[SerializeField]
		public int		npcActorNum;
		[SerializeField]
		public float	postionNumX;
		[SerializeField]
		public float	postionNumZ;
		[SerializeField]
		public float	rotationY;
	}
	/// <summary>
	/// Index into Bass3Define.PlayerRankLV; num is the count of ranks.
	/// </summary>
	public enum PlayerRankNum {
		Beginner = 0,
		Amateur = 1,
		Veteran = 2,
		Expert = 3,
		Master = 4,
		Champio = 5,
		num = 6,
	}
	/// <summary>
	/// getSeason resolves Random for missions; the wetland draw can produce only the first three
	/// seasons.
	/// </summary>
	public enum Season {
		None = -1,
		Spring = 0,
		Summer = 1,
		Autumn = 2,
		Winter = 3,
		Random = 4,
		Num = 5,
	}
	public enum SettingView {
		Item = 0,
		Boat = 1,
		Lure = 2,
		Num = 3,
	}
	public enum ShopNum {
		Item = 0,
		Boat = 1,
		Lure = 2,
		Face = 3,
		Clothes = 4,
		Num = 5,
	}
	public enum TimeZone {
		None = -1,
		EarlyMorning = 0,
		Morning = 1,
		Noon = 2,
		Evening = 3,
		Random = 4,
	}
	public enum TitleShopNum {
		Face = 0,
		Clothes = 1,
		Num = 2,
	}
	public enum TournamentConditionType {
		FishNum = 0,
		TotalWeight = 1,
		MaxLength = 2,
	}
	public enum TrophyType {
		Gold = 0,
		Silver = 1,
		Boronze = 2,
		Num = 3,
	}
	public enum WaterTemperatureType {
		None = -1,
		Warm = 0,
		Common = 1,
		Cold = 2,
		Random = 3,
		Num = 4,
	}
	public enum Weather {
		None = -1,
		Sunny = 0,
		Cloudiness = 1,
		Rainy = 2,
		Random = 3,
		Num = 4,
	}
	/// <summary>
	/// Slots of the ranking arrays: 0 is the player, 1 and 2 the NPCs.
	/// </summary>
	public enum missionCharacterNum {
		plearRankNum = 0,
		npcRankNum1 = 1,
		npcRankNum2 = 2,
		num = 3,
	}

}
