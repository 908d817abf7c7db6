/*
 * A ScriptableObject asset of debug switches edited in the Inspector. It holds cheat flags,
 * display toggles, forced fish size and weather, ad-ID and server selection, per-store version
 * numbers and item-use flags, mostly exposed as read-only properties and a few as settable ones.
 * Most properties return their field unchanged, while FishEatFast also requires debug mode.
 * OnValidate, which the editor runs when values change, pushes the time scale into Time.timeScale
 * and mirrors the itemUse flags into ItemManager when that singleton is alive.
 */
using UnityEngine;

public class DebugParams : ScriptableObject
{
	/// <summary>
	/// Master debug switch; within this asset only FishEatFast consults it.
	/// </summary>
	[SerializeField] private bool isDebugMode;
	public bool IsDebugMode{ get{ return isDebugMode; } }

	[SerializeField] private bool isDebugFpsDisp;
	public bool IsDebugFpsDisp{ get{ return isDebugFpsDisp; } }
	//デバック時のデバックボタンの表示を切り替え
	public bool DebugGuiEnabled
	{
		get
		{
			return debugGuiEnabled;
		}
		// Settable at runtime, unlike most flags in this asset, so code can toggle the debug
		// buttons without editing the asset.
		set
		{
			debugGuiEnabled=value;
		}
	}
	//デバック時にゲーム開始アニメーションをスキップするか
	public bool SkipGameStartAnimations
	{
		get { return skipGameStartAnimations; }
	}

	public bool FishEatFast
	{
		// True only when both isDebugMode and fishEatFast are on, so ticking fishEatFast alone has
		// no effect outside debug mode.
		get { return isDebugMode && fishEatFast; }
	}

	public int TimeScale
	{
		get { return timeScale; }
	}


	/// <summary>
	/// OnValidate copies this into Time.timeScale; 1 is normal speed, 0 pauses and 2 doubles. Being
	/// an int, it allows only whole multiples.
	/// </summary>
	[SerializeField] private int timeScale = 1;

	[SerializeField] private bool isDebugLogMode;
	public bool IsDebugLogMode
	{
		get
		{
			return isDebugLogMode;
		}
	}

	public bool IsDebugPlayerLvMode { get { return isPlayerLvMode; } }
	public bool IsDebugLureLvMode { get { return isLureLvMode; } }

	[SerializeField] private bool debugGuiEnabled;
	[SerializeField] private bool skipGameStartAnimations;
	[SerializeField] private bool isPlayerLvMode;
	[SerializeField] private bool isLureLvMode;
	[SerializeField] private bool isAllMissionRelease;
	[SerializeField] private bool isAllAvatar;
	[SerializeField] private bool isAllItemFull;
	[SerializeField] private bool isAllLureFull;
	[SerializeField] private bool isMoner;

	[SerializeField] private bool isAdDisp;
	[SerializeField] private bool isBoatSpd;
	[SerializeField] private bool isMugenFish;
	[SerializeField] private bool isHookGaugeStop;
	[SerializeField] private bool isReelParfect;
	[SerializeField] private bool isFishSizeType;

	[SerializeField] private bool fishEatFast;
	[SerializeField] private bool lureColliderDisp;
	[SerializeField][Tooltip("魚のアピール値を頭の上に表示")] private bool lureFishPointrDisp;
	[SerializeField] private GameManager.DebugLanguageType debugLanguage;
	
	//*************************************************
	[SerializeField][Tooltip("チュートリアルの矢印位置設定用")]
	private bool tutorialArrowPositionSet;
	
	//*************************************************
	[SerializeField][Tooltip("トーナメントのダミーデータ送信ボタン表示フラグ")]
	private bool debugSendTournamentDummyData;
	[SerializeField][Tooltip("プロフィールのダミーデータ送信ボタン表示フラグ")]
	private bool debugSendProfileDummyData;
	
	//*************************************************
	[SerializeField][Tooltip("設定された層に魚を配置")]
	private SchoolController.PositionType debugPositionType;

	[SerializeField][Tooltip("フィッシングポイントをすべて表示するフラグ true 全表示")]
	private bool debugAllActiveFishPoint;

    [SerializeField][Tooltip("魚のアクティブ距離変更　50＋この値")]
    private float debugFishingPointActiveDistance;

	[SerializeField] private bool isGameSpeed;

	public bool isDebugForcedRetryHookOff { get { return isForcedRetryHookOff; } }
	[SerializeField] private bool isForcedRetryHookOff;

	//*************************************************
	[SerializeField] private bool isDebugReinglingArea;
	public bool IsDebugReinglingArea { get { return isDebugReinglingArea; } }

	[SerializeField][Tooltip("無限ボーナス")]
	private bool isDebugInfinityBonus;
	public bool IsDebugInfinityBonus { get { return isDebugInfinityBonus; } }

	[SerializeField][Tooltip("魚のサイズを強制変更")]
	private SchoolChild.SizeType isSizeChange;
	public SchoolChild.SizeType IsSizeChange { get { return isSizeChange; } }

	[SerializeField][Tooltip("天気を強制変更")]
	private GameManager.Weather isWeatherChange;
	public GameManager.Weather IsWeatherChange { get { return isWeatherChange; } }

	[SerializeField][Tooltip("モンスターサイズの大きさ分類を強制変更")]
	private SchoolChild.SizeType isMonsterSizeChange;
	public SchoolChild.SizeType IsMonsterSizeChange { get { return isMonsterSizeChange; } }

	//*************************************************

	[SerializeField][Tooltip("NPCのトーナメントデータ送信、更新フラグ true送信 false更新")]
	private bool isTournamentNPCRegister;
	public bool IsTournamentNPCRegister { get { return isTournamentNPCRegister; } }

	[SerializeField][Tooltip("Interstitial開始ボタン表示")]
	private bool isInterstitialStartButtonFlag;
	public bool IsInterstitialStartButtonFlag { get { return isInterstitialStartButtonFlag; } }
	[SerializeField][Tooltip("広告ID分岐trueテスト用false本番用")]
	private bool isAdMobIDFlag;
	/// <summary>
	/// Settable, so code can switch between the test and production ad IDs described in the tooltip
	/// at runtime.
	/// </summary>
	public bool IsAdMobIDFlag { get { return isAdMobIDFlag; } set { isAdMobIDFlag = value; } }

	[SerializeField][Tooltip("FPS表示フラグ")]
	private bool isDrawFPSFlag;
	public bool IsDrawFPSFlag { get { return isDrawFPSFlag; } }

	[SerializeField][Tooltip("リビジョン番号表示フラグ")]
	private bool isDrawRevisionFlag;
	public bool IsDrawRevisionFlag { get { return isDrawRevisionFlag; } }

	[SerializeField][Tooltip("ミッション,フリー全ロック非表示フラグ true全非表示")]
	private bool isNotDrawLockIconFlag;
	public bool IsNotDrawLockIconFlag { get { return isNotDrawLockIconFlag; } }

	[SerializeField][Tooltip("重さ長さの指定がある時指定された値±1した値に変える")]
	private bool isChangeBoundaryLine;
	/// <summary>
	/// Settable at runtime; when on, the tooltip's rule shifts a required weight or length by ±1.
	/// </summary>
	public bool IsChangeBoundaryLine { get { return isChangeBoundaryLine; } set { isChangeBoundaryLine = value; } }

	[SerializeField][Tooltip("ミッションクリアデバッグボタン表示非表示フラグ")]
	private bool isMissionClearButtonFlag;
	public bool IsMissionClearButtonFlag { get { return isMissionClearButtonFlag; } }

	[Header("バイブレーションを使わないフラグ")]
	[SerializeField][Tooltip("true:On false:Off")]
	private bool isNotVibration = false;
	public bool IsNotVibration { get { return isNotVibration; } }

	//---------------------------------------
	[Header("NCMBのサーバーのデバック判定用")]
	[SerializeField][Tooltip("デバックならTRUE")]
	private bool isDebugServerFlag; //サーバーデバック判定用
	public bool IsDebugServerFlag{ get{ return isDebugServerFlag; } }

	//バージョン管理
	[Header("バージョン管理(GooglePlay)")]
	[SerializeField][Tooltip("バージョンを上げたら必ず上げる")]
	private int version_GooglePlay;//Android版
	/// <summary>
	/// Each store keeps its own version number, and all three are read only through these
	/// properties.
	/// </summary>
	public int Version_GooglePlay { get { return version_GooglePlay; } }
	[Header("バージョン管理(iOS)")]
	[SerializeField][Tooltip("バージョンを上げたら必ず上げる")]
	private int version_iOS;
	public int Version_iOS { get { return version_iOS; } }
	[Header("バージョン管理(Amazon)")]
	[SerializeField][Tooltip("バージョンを上げたら必ず上げる")]
	private int version_Amazon;//Android版
	public int Version_Amazon { get { return version_Amazon; } }

	/// <summary>
	/// Always returns the Google Play number, whatever the iOS and Amazon values are.
	/// </summary>
	public int GetVersion{ get{ return version_GooglePlay; } }

	public GameManager.DebugLanguageType DebugLanguage{ get { return debugLanguage; } }

	/// <summary>
	/// These getters return their fields unchanged, with no isDebugMode check, so each flag works
	/// on its own.
	/// </summary>
	public bool isDebugAllMissionRelease{ get{ return isAllMissionRelease; } }
	public bool isDebugAllAvatar{ get{ return isAllAvatar; } }
	public bool isDebugAllItemFull{ get{ return isAllItemFull; } }
	public bool isDebugAllLureFull{ get{ return isAllLureFull; } }
	public bool isDebugMoner{ get{ return isMoner; } }
	public bool isDebugAdDisp{ get{ return isAdDisp; } }
	public bool isDebugBoatSpd{ get{ return isBoatSpd; } }
	public bool isDebugMugenFish{ get{ return isMugenFish; } }
	public bool isDebugHookGaugeStop{ get{ return isHookGaugeStop; } }
	public bool isDebugReelParfect{ get{ return isReelParfect; } }
	public bool isDebugGameSpeed { get { return isGameSpeed; } }
	public bool isDebugFishSize { get { return isFishSizeType; } }
	public bool isDebuglureColliderDisp{ get{ return lureColliderDisp; } }
	public bool isDebuglureFishPointrDisp{ get{ return lureFishPointrDisp; } }

	//************************
	// tutoRialArrowPositionSet
	public bool isTutorialArrowPositionSet
	{
		get { return tutorialArrowPositionSet; }
	}

	// UI 表示非表示
	public bool isDebugSendTournamentDummyData
	{
		get { return debugSendTournamentDummyData; }
	}
	public bool isDebugSendProfileDummyData
	{
		get { return debugSendProfileDummyData; }
	}

	// FishPoint
	public SchoolController.PositionType isDebugPositionType
	{
		get { return debugPositionType; }
	}
	// FishPoint
	public bool isDebugAllActiveFishPoint
	{
		get { return debugAllActiveFishPoint; }
		// Settable, so code can force every fishing point visible without editing the asset.
		set { debugAllActiveFishPoint = value; }
	}
    // Fish アクティブ距離
    public float isDebugFishingPointActiveDistance
    {
        // Returns only the offset; under the tooltip's rule of 50 plus this value, 25 would give
        // an active distance of 75.
        get { return debugFishingPointActiveDistance; }
        set { debugFishingPointActiveDistance = value; }
    }

	/// <summary>
	/// Ten flags mapped one-to-one onto Bass3Define.ItemFlags by index in OnValidate.
	/// </summary>
	[SerializeField][Tooltip("アイテム使用フラグ")]
	bool[] itemUse = new bool[10];
	void OnValidate()
	{
		// Runs on each Inspector edit, so a new timeScale takes effect immediately.
		Time.timeScale = this.TimeScale;

		// Item flags are pushed only while the ItemManager singleton is alive; otherwise itemUse
		// edits are not applied.
		if (Singleton<ItemManager>.IsAlive) 
		{
			// The fixed bound of 10 requires itemUse and Bass3Define.ItemFlags to each hold at
			// least ten entries.
			for (int i = 0; i < 10; ++i) 
			{
				// Each flag is set or cleared explicitly, so unticking a box also clears that item
				// flag.
				if (itemUse [i])
					Singleton<ItemManager>.Instance.FlagOn (Bass3Define.ItemFlags [i]);
				else
					Singleton<ItemManager>.Instance.FlagOff (Bass3Define.ItemFlags [i]);
			}
		}
	}

	void Update()
	{
		
	}
}
