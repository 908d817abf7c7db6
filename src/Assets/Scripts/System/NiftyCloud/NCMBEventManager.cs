/*
 * Keeps the cloud-data connection state as a singleton that persists across scenes. It counts
 * outstanding foreground and background requests and drives the connecting and loading sprite
 * animations and a 10-second timeout from those counts. It also records connection errors. It
 * reads the server time record to get the day count since the event start, the time left until the
 * next daily rollover and the version numbers. It also refreshes the profile's update time for the
 * daily bonus and sends the player's event ranking row, creating it on the first send and updating
 * it by cached objectId afterwards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NCMB;

public partial class NCMBEventManager : Singleton<NCMBEventManager>
{

  //=========================================================//
  /// <summary>
  /// 通信中表示UI
  /// </summary>
  [SerializeField]
  private GameObject connectingObj;             //通信中obj.
  /// <summary>
  /// Dialog whose visibility ErrorLogCheckActive reports.
  /// </summary>
  [SerializeField]
  private NetworkErrorDialog errorWindow;       //ネットワークエラー
  /// <summary>
  /// Loading sprite object, shown only while the connecting overlay is hidden.
  /// </summary>
  [SerializeField]
  private GameObject LoadObj;             //ロード中obj.
  /// <summary>
  /// Outstanding foreground requests; raised before each call and lowered in its callback, clamped
  /// at 0. It drives the overlay and the timeout in Update.
  /// </summary>
  private int syncConnectingCount;  //同期通信中.
  /// <summary>
  /// Outstanding background requests; no overlay is shown, and WaitErrorCheck looks at it.
  /// </summary>
  private int asyncConnectingCount; //非同期通信中.
  /// <summary>
  /// Set by most request callbacks; IsPreparedNetwork turns it into ConnectError.
  /// </summary>
  private bool isConnectError;      //通信エラー.

  //タイムマネージャークラス名.
  private readonly string TimeManager_ClassName_Google = "TimeManager_Google";
  /// <summary>
  /// Class-name constants; the shown queries choose between the Google and Amazon names.
  /// </summary>
  private readonly string TimeManager_ClassName_iOS = "TimeManager_iOS";
  private readonly string TimeManager_ClassName_Amazon = "TimeManager_Amazon";
  private readonly string TimeManager_ClassName_Unity = "TimeManager_Unity";

  /// <summary>
  /// Whole days computed by BonusPassTime; -1 until the first call.
  /// </summary>
  private int passTime = -1;
  /// <summary>
  /// Public counter, not read in the code shown here.
  /// </summary>
  public int registerLoopCount;    //アドレス登録ループ回数.

  //ランキングランク.
  private string[] RankingScoreSortName = new string[]{
              "BestScoreCourse0InSort",           //Course0IN ベストスコア
              "BestScoreCourse0OutSort",          //Course0OUT ベストスコア
              "BestScoreCourse1InSort",           //Course1IN ベストスコア
              "BestScoreCourse1OutSort",          //Course1OUT ベストスコア
              "TotalEagleSort",                   //トータル イーグル
              "TotalHoleInOneSort",               //トータル ホールインワン
              "LongDriveSort",                    //ロングドライブ
              "MatchPlayRankingSort",              //マッチ勝ち数
              "CarrierPoint",                      //キャリアポイント
  };

  private int[] BestScoreSortCorrectionValue = new int[]{10000000, 20000000, 30000000, 40000000, 50000000, 60000000, 70000000};

  private int[] BestScoreNum = new int[]{5, 6, 7, 8, 9, 10, 2, 2, 0};

  /*NIFTYCLOUD魚タイプ*/
  private string[] fishType =
  {
    "LargeMouthBass",
    "SmallMouthBass",
    "BlueGill",
    "Catfish",
    "Crappie",
    "StripedBass",
    "RainbowTrout",
    "Carp",
    "Pike",
    "Tilapia",
    "Walleye",
    "Snakehead",
  };

  //==========フラグ=========//
  public const int EVENT_KIND_NUM = 12;                 //イベント種類.
  /// <summary>
  /// Indexed by SEND_CHECK_NUM; Awake sets all four true and each send sets its entry by success or
  /// failure.
  /// </summary>
  private bool[] mSendCheckFlag = new bool[4];          //送信確認フラグ.
  /// <summary>
  /// One send guard per event kind, cleared by IsSendFlagInit.
  /// </summary>
  private bool[] mIsSendFishDataFlag = new bool[EVENT_KIND_NUM];    //送信フラグ.
  const long ROUNDOFFSET = 1000000000;                   //ランキングのソートに関わる四捨五入の単位
  const int LOCAL_APP_VERSION = 1;                      //ローカル保持用バージョン
  const int LOCAL_FORCED_APP_VERSION = 1;               //ローカル保持用強制アップデートバージョン

  //--------日付取得用---------//
  private string eventManagerId;    //イベントマネージャーのオブジェクトID.
  /// <summary>
  /// Set true on the first Update.
  /// </summary>
  private bool bFirstConnect;       //初回通信判定.
  /// <summary>
  /// Server version reduced to its last three digits.
  /// </summary>
  private int version;              //バージョン.
  /// <summary>
  /// Forced-update version, also reduced to its last three digits.
  /// </summary>
  private int forcedVersion;        //強制アップデートバージョン
  /// <summary>
  /// Full server version before the reduction, written into tournament rows as appVersion.
  /// </summary>
  private int saveVersion;          //保存用バージョン
  /// <summary>
  /// Event state number read from the server.
  /// </summary>
  private int state;                //状態.
  /// <summary>
  /// Must hold at least 16 characters, with fields at fixed positions, because GetNiftyTimeSub cuts
  /// it with Substring.
  /// </summary>
  private string startDayString;    //開始日付
  /// <summary>
  /// Parsed for year, month and day at fixed positions.
  /// </summary>
  private string lastDayString;     //終了お知らせ日付
  /// <summary>
  /// Whole days from event start to the last-day moment.
  /// </summary>
  private int eventLastDay;         //終了お知らせ時間.
  /// <summary>
  /// Parsed for year, month and day at fixed positions.
  /// </summary>
  private string releaseDayString;  //いつからいつまでかかわらず開放するか
  /// <summary>
  /// Whole days between server time and startDate, with fractions dropped.
  /// </summary>
  private int eventCourseDay;       //経過日数.
  /// <summary>
  /// Hours times 100 plus minutes; 1944 means 19 h 44 min.
  /// </summary>
  private int remainTime;           //残り時間. (初回データダウンロード)
  /// <summary>
  /// Server time minus the release date.
  /// </summary>
  private TimeSpan releaseTimeSpan;   //タイムスパン.
  /// <summary>
  /// Set once a time fetch has been fully parsed.
  /// </summary>
  private bool isGetTime;             //日時.
  /// <summary>
  /// Makes the next resume skip its refresh once.
  /// </summary>
  private bool invalidResumeFlag;      //レジューム状態.

  /// <summary>
  /// Ranking type currently in use.
  /// </summary>
  private RANKING_TYPE rankingType;    //ランキング種類.
  private const int BestRankingDigitCorrection = 1000;
  private const int MatchRankingDigitCorrection = 10000;
  private const long MatchRankingRoundOffset = 10000000;

  /// <summary>
  /// アニメーション用.
  /// </summary>
  private int mAnimeTextureIndex;       //インデックス.
  /// <summary>
  /// Grows by 30 per second of real time, so with mAnimeFrame at 3.0 the sprite frame changes every
  /// 0.1 s.
  /// </summary>
  private float mFrameTime;             //カウント時間.
  /// <summary>
  /// Same 30-per-second rate; 300 means 10 seconds.
  /// </summary>
  private float mErrorFrameTime;        //エラーカウント時間
  /// <summary>
  /// True while foreground requests are outstanding; it starts the timeout clock.
  /// </summary>
  private bool mErrorFreamCountStartFlag; //エラーフレームカウントフラグ
  /// <summary>
  /// Frames shown since the overlay appeared.
  /// </summary>
  private int mLoopNum;                 //ループ回数.
  /// <summary>
  /// Frames connecting_000 to connecting_003 are cycled.
  /// </summary>
  const int mMaxAnimeTextureIndex = 4;  //最大枚数.
  /// <summary>
  /// Clock units per frame change.
  /// </summary>
  const float mAnimeFrame = 3.0f;       //何フレーム毎に切り替わるか

  /// <summary>
  /// Loading sprite animation fields, driven the same way as the connecting ones.
  /// </summary>
  private int mAnimeTextureIndexLoad;       //インデックス.
  /// <summary>
  /// Same 30-per-second clock as mFrameTime.
  /// </summary>
  private float mFrameTimeLoad;             //カウント時間.
  /// <summary>
  /// Frames shown since the loading sprite appeared.
  /// </summary>
  private int mLoopNumLoad;                 //ループ回数.
  /// <summary>
  /// Frames loading_000 to loading_003 are cycled.
  /// </summary>
  const int mMaxAnimeTextureIndexLoad = 4;  //最大枚数.
  /// <summary>
  /// Clock units per loading frame change.
  /// </summary>
  const float mAnimeFrameLoad = 3.0f;       //何フレーム毎に切り替わるか

  /// <summary>
  /// Set by AddSyncConnectingCount_Load; Update uses it to show or hide the loading sprite.
  /// </summary>
  private bool mLoadDrawFlag;

  /// <summary>
  /// Progress of GetNiftyTime, readable through IsGetNiftyTimeState.
  /// </summary>
  public enum GET_NIFTY_STATE
  {
    /// <summary>
    /// Reset value at the start of each fetch.
    /// </summary>
    NON,
    /// <summary>
    /// Listed state for a fetch in progress.
    /// </summary>
    GET_NOW,    //時間取得中 (GameGUIManager のデバッグ表示)
    /// <summary>
    /// Set once the time record is read.
    /// </summary>
    SUCCESS_TIME,
    /// <summary>
    /// Set when a request fails or the network check fails.
    /// </summary>
    FAILURE_TIME,
    /// <summary>
    /// Set when reachability reports NotReachable.
    /// </summary>
    NOT_CONNECTED_NETWORK,
  };

  /// <summary>
  /// Result of IsPreparedNetwork, exposed as an int.
  /// </summary>
  public enum NetworkErrorNum
  {
    /// <summary>
    /// Network reachable and no connection error recorded.
    /// </summary>
    Success,
    /// <summary>
    /// No network reachable.
    /// </summary>
    ReachableNetwork,
    /// <summary>
    /// Network reachable but the last request failed.
    /// </summary>
    ConnectError
  };
  //別版の名前 (StartRestore: NCMBException=オフライン, OutOfService=メンテナンスのウィンドウ)
  public enum NetworkState { NCMBException = (int)NetworkErrorNum.ReachableNetwork, OutOfService = (int)NetworkErrorNum.ConnectError };
  //送信確認の種類 (mSendCheckFlag の添字, UpdateOneMoreSendCheck の順)
  public enum SEND_CHECK_NUM { PROFILE, EVENT, TOURNAMENT, FISH_DATA };
  /// <summary>
  /// Written by IsPreparedNetwork, read through IsNetworkErrorNum.
  /// </summary>
  NetworkErrorNum isNetworkErrorNum;

  /// <summary>
  /// Backing field for IsGetNiftyTimeState.
  /// </summary>
  private GET_NIFTY_STATE mIsGetNiftyTimeState;     //日時取得状態

  //=========================================================//
  // オンメモリ(セッションでのみ保持する情報)メンバ変数.
  //=========================================================//
  /// <summary>
  /// イベントデータ送信確認.
  /// </summary>
  private bool mIsSendEventDataFlag;
  /// <summary>
  /// True from the start of an event send until it succeeds.
  /// </summary>
  private bool mIsSendErrorEventDataFlag;

  private const int FISHDATASOAT = 10000000;

  /// <summary>
  /// Device text stored in tournament rows on Android.
  /// </summary>
  private const string ANDROID = "Android";
  /// <summary>
  /// Device text stored in tournament rows on iOS.
  /// </summary>
  private const string IPHONE = "iPhone";

  private const int STARNUMSORT = 1000;

  /// <summary>
  /// プロフィールデータ送信確認.
  /// </summary>
  private bool mIsSendProfileDataFlag;
  /// <summary>
  /// Constant kept with the profile send fields.
  /// </summary>
  private const int ClearStarMaxNum = 120360;

  /// <summary>
  /// Each elapsed week adds one WEEKLYSORT to a weekly key, and readers subtract it again.
  /// </summary>
  public const long WEEKLYSORT = 100000000000;
  /// <summary>
  /// Separates weight from length in packed keys (weight hundredths × 100000 + length hundredths),
  /// so length hundredths must stay below 100000.
  /// </summary>
  public const long WEEKLYWEIGHTSORT = 100000;
  /// <summary>
  /// トーナメントデータ送信確認.
  /// </summary>
  private bool mIsSendTournamentDataFlag;

  //=========================================================//
	// Nifty共有領域でのメンバ関数.
	//=========================================================//
#region Unity Function
  /// //////////////////////////////////////////////////////////
  /// <summary>
  /// This function is called when the script instance is being loaded.
  /// シーンをまたがってインスタンスを維持する場合はAwakeに書く
  /// </summary>
  /// //////////////////////////////////////////////////////////
  void Awake()
  {

    // Only the instance the Singleton resolves to persists across scenes; any other copy is
    // destroyed.
    if (Singleton<NCMBEventManager>.Instance == this)
    {
      // Keeps this object alive across scene loads.
      DontDestroyOnLoad(gameObject);
    }
    else
    {
      // Destroy takes effect at the end of the frame, so the rest of Awake still runs on a
      // duplicate.
      Destroy(gameObject);

    }

    // All send checks start confirmed, so the first tournament send takes a fresh score.
    for (int cnt = 0; cnt < 4; cnt++)
    {
      // Confirmed by default.
      mSendCheckFlag[cnt] = true;
    }

    // Debug builds record that this manager was created.
    if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
    {
      // Flag read by DebugManager.
      Singleton<DebugManager>.Instance.IsCreateNCMBEventManagerFlag = true;
    }
  }

  /// <summary>
  /// This function is called before the first frame update, if the MonoBehaviour is enabled.
  /// </summary>
  void Start()
  {
    // Connecting animation starts from its first frame.
    mAnimeTextureIndex = 0;
    // Animation clock starts at zero.
    mFrameTime = 0.0f;
    // Frame counter starts at zero.
    mLoopNum = 0;

    // Timeout clock starts stopped.
    mErrorFrameTime = 0.0f;
    // Timeout not running at start.
    mErrorFreamCountStartFlag = false;
  }

  /// //////////////////////////////////////////////////////////
  /// <summary>
  /// This function is called every frame, if the MonoBehaviour is enabled.
  /// </summary>
  /// //////////////////////////////////////////////////////////
  void Update()
  {
    /*初回ホーム開始*/
    if (!bFirstConnect)
    {
      // Set on the first frame.
      bFirstConnect = true;
    }

    /*通信中表示*/
    if (connectingObj != null)
    {
      // The animation advances only while the overlay is visible.
      if (connectingObj.activeSelf)
      {
        // Frame-rate independent: 30 units per second.
        mFrameTime += (60.0f / 2) * Time.deltaTime;
        // Switches frame once 3.0 units have built up, which is every 0.1 s.
        if (mFrameTime >= mAnimeFrame)
        {
          // Next frame index.
          mAnimeTextureIndex++;

          // Wraps from 4 back to 0.
          if (mAnimeTextureIndex == mMaxAnimeTextureIndex)
          {
            // Back to the first frame.
            mAnimeTextureIndex = 0;
          }

          // Clock restarts for the next frame.
          mFrameTime = 0.0f;

          // "D3" pads to three digits, so frames are named connecting_000 to connecting_003.
          connectingObj.GetComponent<tk2dSprite>().SetSprite("connecting_" + mAnimeTextureIndex.ToString("D" + 3));

          // Counts frames shown.
          mLoopNum++;
        }
      }

      // The overlay is shown while IsSyncConnecting reports true.
      if (IsSyncConnecting() && !connectingObj.activeSelf)
      {
        // Shows the overlay.
        connectingObj.SetActive(true);
      }
      else if (!IsSyncConnecting() && connectingObj.activeSelf)
      {
        // On hide, the animation is reset so the next show starts at the first frame.
        mAnimeTextureIndex = 0;
        // Clock reset with the animation.
        mFrameTime = 0.0f;
        // Frame count reset with the animation.
        mLoopNum = 0;

        // Hides the overlay.
        connectingObj.SetActive(false);
      }
    }

    /*ロード中表示*/
    if (LoadObj != null)
    {
      // The loading sprite appears only when the connecting overlay is hidden and mLoadDrawFlag is
      // set; otherwise it is reset and hidden every frame.
      if (!connectingObj.activeSelf && mLoadDrawFlag)
      {
        // Shows the loading sprite.
        LoadObj.SetActive(true);
				
        // Same 30-per-second clock as the connecting animation.
        mFrameTimeLoad += (60.0f / 2) * Time.deltaTime;
        // Switches frame every 3.0 units.
        if (mFrameTimeLoad >= mAnimeFrameLoad)
        {
          // Next loading frame.
          mAnimeTextureIndexLoad++;

          // Wraps from 4 back to 0.
          if (mAnimeTextureIndexLoad == mMaxAnimeTextureIndexLoad)
          {
            // Back to the first loading frame.
            mAnimeTextureIndexLoad = 0;
          }

          // Clock restarts for the next frame.
          mFrameTimeLoad = 0.0f;

          // Frames loading_000 to loading_003.
          LoadObj.GetComponent<tk2dSprite>().SetSprite("loading_" + mAnimeTextureIndexLoad.ToString("D" + 3));

          // Counts loading frames shown.
          mLoopNumLoad++;

        }
      }
      else
      {
        // Reset so the next show starts at the first frame.
        mAnimeTextureIndexLoad = 0;
        // Clock reset with the animation.
        mFrameTimeLoad = 0.0f;
        // Frame count reset with the animation.
        mLoopNumLoad = 0;

        // Hides the loading sprite.
        LoadObj.SetActive(false);
      }
    }

    //ロードデータ取得後シーン変更.
    if (Singleton<GameManager>.Instance.LoadNpcDataFadeOutFlag && syncConnectingCount == 0)
    {
      // Scene change waits until no foreground request is outstanding, so the loaded NPC data is
      // complete.
      Singleton<GameManager>.Instance.LoadTournamentScene();
    }

    //エラーフレーム時間カウント
    if (mErrorFreamCountStartFlag)
    {
      // Timeout clock at 30 per second.
      mErrorFrameTime += (60.0f / 2) * Time.deltaTime;

      // 300 units is 10 seconds.
      if (mErrorFrameTime > 300)   //10秒
      {
        // Clock stopped and cleared.
        mErrorFreamCountStartFlag = false;
        // Clock value reset.
        mErrorFrameTime = 0.0f;

        // Drops one outstanding request per timeout. With 3 outstanding, the count becomes 2, the
        // decrement restarts the clock, and another request is dropped 10 seconds later.
        AddSyncConnectingCount(-1);
        // The error flag is cleared along with the dropped request.
        isConnectError = false;
      }
    }
  }

  /// <summary>
  /// エラーウィンドウが表示中かどうか
  /// </summary>
  public bool ErrorLogCheckActive()
  {
    // True while the error dialog is active in the hierarchy.
    return errorWindow.gameObject.activeInHierarchy;
  }

  /// <summary>
  /// ネットワーク到達状態を取得する
  /// </summary>
  public bool IsReachableNetwork()
  {
    // Only NotReachable counts as offline; every other state, including unknown ones, is treated
    // as reachable.
    switch (Application.internetReachability)
    {
      // No network.
      case NetworkReachability.NotReachable: return false;
      // Local network counts as reachable.
      case NetworkReachability.ReachableViaLocalAreaNetwork: return true;
      // Carrier data counts as reachable.
      case NetworkReachability.ReachableViaCarrierDataNetwork: return true;
      // Unknown states count as reachable.
      default: return true;
    }
  }

  public int IsNetworkErrorNum
  {
    // Enum value exposed as an int.
    get { return (int) isNetworkErrorNum; }
  }

  //通信できるか状態判定
  public bool IsPreparedNetwork()
  {
    //通信状態を取得
    if (!IsReachableNetwork())
    {
      // Reachability is checked before the stored error flag, so no network wins over a connection
      // error.
      isNetworkErrorNum = NetworkErrorNum.ReachableNetwork;	//ネットワークなし
      // Not ready without a network.
      return false;
    }
    else
    {
      // Reachable, but the last request failed.
      if (isConnectError)
      {
        // Records ConnectError.
        isNetworkErrorNum = NetworkErrorNum.ConnectError;
        // Not ready after a failed request.
        return false;
      }
    }
    // Reached only when both checks pass.
    isNetworkErrorNum = NetworkErrorNum.Success;
    // Ready.
    return true;
  }

  /// <summary>
  /// Niftyと通信できるか確認する (終了は IsSyncConnecting、結果は IsPreparedNetwork / IsNetworkErrorNum で見る)
  /// </summary>
  public void CheckConnectNifty()
  {
    // Offline sets the error flag without a request.
    if (!IsReachableNetwork())
    {
      isConnectError = true;
      return;
    }

    //時間管理クラスに1件問い合わせる
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>((Application.platform == RuntimePlatform.Android) ? TimeManager_ClassName_Google : TimeManager_ClassName_Amazon);
    // A single row is enough to prove the server answers; Android uses the Google class and every
    // other platform the Amazon class.
    query.Limit = 1;

    //同期通信中カウントを増やす.
    AddSyncConnectingCount(1);

    // Any reply clears the error flag, and an exception sets it; the rows are ignored.
    query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
    {
      //サーバと通信できなかった時は通信エラー
      isConnectError = (e != null);

      //同期通信中カウントを減らす.
      AddSyncConnectingCount(-1);
    });
  }

  /// <summary>
  /// Only resume does work: it refreshes server time, makes sure a profile exists, checks profile
  /// recovery and queues an error check.
  /// </summary>
  void OnApplicationPause(bool pauseStatus)
  {
    // Nothing happens on pause.
    if (pauseStatus)
    {
    }
    else
    {
      //起動前にonpauseを呼ばない端末のため
      if (invalidResumeFlag)
      {
        // SetInvalidResume makes exactly one resume skip the refresh.
        invalidResumeFlag = false;
      }
      else
      {
        // Server time is fetched again on each resume.
        GetNiftyTime();

        //安全のため対応
        if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0 || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, string.Empty) == 0)
        {
          // A null, "0" or empty ProfileId counts as missing, so profile data is sent.
          SetProfileData(false);    //プロフィールデータ.
        }

        //アプリケーション一時停止状態から開始した際のプロフィールチェック
        GetProfileRecovery();

        // Active scene name decides whether the error check runs.
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        //メッセージボックスはゲーム画面で表示しない
        if (scene.name != "Game" && scene.name != "Demo" && !Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag)
        {
          // Outside Game and Demo, and without the pending upgrade flag, the error check runs via
          // coroutine.
          StartCoroutine("WaitErrorCheck");
        }
        else
        {
          // Otherwise the pending upgrade flag is consumed and saved instead.
          Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag = false;
          // Persists the cleared flag.
          Singleton<GameManager>.Instance.Save();
        }
      }
    }
  }

  /// <summary>
  /// Waits at most one frame for background requests, then runs ErrorCheck whether or not they
  /// finished.
  /// </summary>
  private IEnumerator WaitErrorCheck()
  {
    //非同期通信中なら1フレーム待つ
    if (IsAsyncConnecting())
    {
      // One-frame wait only; the condition is not checked again.
      yield return null;
    }

    //エラーチェックを開始
    ErrorCheck();
  }

  /// <summary>
  /// ロード中表示を切り替える
  /// </summary>
  /// <param name="add">1なら表示、それ以外なら非表示</param>
  public void AddSyncConnectingCount_Load(int add)
  {
    // Any value other than 1 hides the loading sprite.
    LoadObj.SetActive(add == 1);

    if (add == 1)
    {
      // Allows Update to show and animate the loading sprite.
      mLoadDrawFlag = true;

      // The ad rectangle is shown only when ads are allowed and the rectangle is ready.
      if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady()) {
        // Shows the ad rectangle.
        AdmobRectangleManager.Instance.show();
      }
    }
    else
    {
      // Update then keeps the loading sprite hidden.
      mLoadDrawFlag = false;

      // The ad rectangle is hidden on every hide call.
      AdmobRectangleManager.Instance.hide();
    }
  }
  /// <summary>
  /// Sets the count outright, clamped at 0; the timeout state is left untouched.
  /// </summary>
  public void AddSyncConnectingCount_public(int add)
  {
    // Absolute value, not an increment.
    syncConnectingCount = add;

    // Negative values are clamped to 0.
    if (syncConnectingCount < 0)
    {
      // Clamped to zero.
      syncConnectingCount = 0;
    }
  }

  /// <summary>
  /// Adds to the count, clamped at 0; unlike the private variant it doesn't start or stop the
  /// timeout.
  /// </summary>
  public void AddSyncConnectingCount_publicAdd(int add)
  {
    // Adds the value.
    syncConnectingCount += add;

    // Negative totals are clamped to 0.
    if (syncConnectingCount < 0)
    {
      // Clamped to zero.
      syncConnectingCount = 0;
    }
  }

  /// <summary>
  /// 同期通信中カウントを増やす
  /// </summary>
  /// <param name="add">加算値 (負の整数ならカウントを減らす)</param>
  private void AddSyncConnectingCount(int add = 1)
  {
    // Every foreground request raises this before its call and lowers it in its callback.
    syncConnectingCount += add;

    // Reaching zero or below stops and clears the timeout.
    if (syncConnectingCount <= 0)
    {
      // Clamped to zero.
      syncConnectingCount = 0;
      //通信カウントが0になったらエラーカウントもリセット
      mErrorFrameTime = 0.0f;
      // Timeout stopped.
      mErrorFreamCountStartFlag = false;
    }
    // 通信中ならエラーカウント開始
    else if (syncConnectingCount > 0)
    {
      // A positive count starts the timeout but doesn't reset its clock, so the 10 seconds run
      // from when requests first became outstanding.
      mErrorFreamCountStartFlag = true;
    }
  }

  /// <summary>
  /// 非同期通信中カウントを増やす.
  /// </summary>
  /// <param name="add">加算値 (負の整数ならカウントを減らす)</param>
  private void AddAsyncConnectingCount(int add)
  {
    // Background count, clamped at 0.
    asyncConnectingCount += add;

    // Negative totals are clamped to 0.
    if (asyncConnectingCount < 0)
    {
      // Clamped to zero.
      asyncConnectingCount = 0;
    }
  }

  public int GetSyncConnectingCount()
  {
    // Current foreground request count.
    return syncConnectingCount;
  }

  public void SetInvalidResume()
  {
    // Consumed by the next resume in OnApplicationPause.
    invalidResumeFlag = true;
  }

  public GET_NIFTY_STATE IsGetNiftyTimeState
  {
    // Read by other code to follow fetch progress.
    get
    {
      // Current fetch state.
      return mIsGetNiftyTimeState;
    }
    // Other code may also set the state.
    set
    {
      // Stores the given state.
      mIsGetNiftyTimeState = value;
    }
  }

  public void GetNiftyTime()
  {
    // Each fetch starts from NON and ends in SUCCESS_TIME, FAILURE_TIME or NOT_CONNECTED_NETWORK.
    mIsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;

    // Offline sets the error flag and a failure state before returning.
    if (!IsReachableNetwork())
    {
      // Connection error flag for the offline case.
      isConnectError = true;
      // Failure state first, refined below.
      mIsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME;

      // Reachability read again to refine the state.
      NetworkReachability netState = Application.internetReachability;
      // IsReachableNetwork fails only on NotReachable, so this branch normally ends as
      // NOT_CONNECTED_NETWORK.
      switch (netState)
      {
        // No network.
        case NetworkReachability.NotReachable:
          //ネットワーク無し
          mIsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK;
          // Keeps NOT_CONNECTED_NETWORK.
          break;
      }
      // No request is made offline.
      return;
    }

    // The first call looks up the time record's id; later calls reuse the cached eventManagerId.
    if (eventManagerId == null) {
      
      // Class chosen by platform below.
      string timeManagerClassName = null;

      // Android uses the Google class.
      if (Application.platform == RuntimePlatform.Android) {
        // Google class name.
        timeManagerClassName = TimeManager_ClassName_Google;
      }
      else {
        // Every other platform uses the Amazon class.
        timeManagerClassName = TimeManager_ClassName_Amazon;
      }

      // データストアの「時間管理クラス」クラスから、データを取得しようと思います
      NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(timeManagerClassName);
      // The first row is taken as the time record.
      query.Limit = 1;

      //非同期通信中カウントを増やす.
      AddAsyncConnectingCount(1);

      // On success the id is cached both here and in NiftyCloudData, then the details are fetched.
      query.FindAsync((List<NCMBObject> objList, NCMBException e) => {

        // Failure sets the error flag and FAILURE_TIME.
        if (e != null)
        {
          //サーバと通信できなかった時
          isConnectError = true;
          // Failed fetch.
          mIsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME;  //通信失敗
        }
        else
        {
          //サーバから取得できた時
          isConnectError = false;

          // At most one row because of the limit; zero rows leave the state at NON.
          foreach (NCMBObject obj in objList) {

            //検索結果の表示
            Debug.Log("EventManager発見.登録");                        //イベント情報のオブジェクトID取得

            // Cached so later calls skip this lookup.
            eventManagerId = obj.ObjectId;
            // Also copied into NiftyCloudData.
            Singleton<GameManager>.Instance.NiftyCloudData.EventManagerId = eventManagerId;

            // Fetches and parses the record.
            GetNiftyTimeSub();
          }
        }

        //非同期通信中カウントを減らす.
        AddAsyncConnectingCount(-1);
      });
    }
    else {
      // Id already known, so the details are fetched directly.
      GetNiftyTimeSub();
    }
  }

  /// <summary>
  /// Fetches the time record by its cached id, reads versions, dates and the coin gift, then saves
  /// the record and uses its server update time to compute the day count, remaining time and
  /// last-day index.
  /// </summary>
  private void GetNiftyTimeSub()
  {
    // Does nothing until GetNiftyTime has cached the id.
    if (eventManagerId != null)
    {
      // Class chosen by platform below.
      string timeManagerClassName = null;

      if (Application.platform == RuntimePlatform.Android)
      {
        // Same Google class as in GetNiftyTime.
        timeManagerClassName = "TimeManager_Google";
      }
      else
      {
        // Same Amazon class as in GetNiftyTime.
        timeManagerClassName = "TimeManager_Amazon";
      }

      // データストアの「時間管理クラス」クラスから、データを取得しようと思います
      NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(timeManagerClassName);

      //EventManagerIdの取得(objectId取得)
      query.WhereEqualTo("objectId", eventManagerId);

      //非同期通信中カウントを増やす.
      AddAsyncConnectingCount(1);

      // Each fetched record is parsed and then saved back.
      query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
      {
        // Gift amount read from the record.
        int coinPresent = 0;

        // Failure sets the error flag and FAILURE_TIME.
        if (e0 != null)
        {
          //サーバと通信できなかった時
          isConnectError = true;
          // Failed fetch.
          mIsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME;  //通信失敗
        }
        else
        {
          //サーバから取得できた時
          mIsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.SUCCESS_TIME;
          // SUCCESS_TIME is set before parsing; the date fields become valid only when isGetTime
          // turns true in the save callback.
          isConnectError = false;

          // At most one row, matched by objectId.
          foreach (NCMBObject obj in objList)
          {
            //検索結果の表示
            Debug.Log("EventManager発見.データ取得して日付更新する");

            // For example, 2015 keeps saveVersion 2015 and reduces version to 15.
            version = System.Convert.ToInt32(obj["version"]);                 //保存バージョン
            // Full value kept for tournament rows.
            saveVersion = version;
            // Only the last three digits are kept.
            version = version % 1000;
            Debug.Log("server version:" + version);

            //強制アップデート
            forcedVersion = System.Convert.ToInt32(obj["forcedVersion"]);     //強制アップデート
            // Same three-digit reduction for the forced version.
            forcedVersion = forcedVersion % 1000;

            // Event state read from the record.
            state = System.Convert.ToInt32(obj["eventState"]);
            // Start date text, parsed after the save.
            startDayString = System.Convert.ToString(obj["startDate"]);     //イベント開始時間文字列
            Debug.Log("server startDate:" + startDayString);

            // Last-date text, parsed after the save.
            lastDayString = System.Convert.ToString(obj["lastDate"]);       //ラストデイイベント終了時刻(何時以降にズームするか)

            // Release-date text, parsed after the save.
            releaseDayString = System.Convert.ToString(obj["releaseData"]);     //解放日時(いつからいつまでかかわらず表示するか)

            // Purchase-end flag copied into GameManager.
            Singleton<GameManager>.Instance.PurchaseEndFlag = System.Convert.ToBoolean(obj["purchaseEndFlag"]);

            //全員に配るコイン
            coinPresent = System.Convert.ToInt32(obj["coinPresent"]);
            // A nonzero gift that differs from the last recorded one raises the flag once, because
            // the new amount is remembered.
            if (coinPresent != 0 && coinPresent != Singleton<GameManager>.Instance.PlayerData.AllCoinPresent)
            {
              // Marks a pending gift.
              Singleton<GameManager>.Instance.AllCoinPresentFlag = true;
              // Remembered so the same gift doesn't trigger again.
              Singleton<GameManager>.Instance.PlayerData.AllCoinPresent = coinPresent;
            }

            // Writing a field and saving gives the record a fresh server UpdateDate, which is then
            // used as the current time.
            obj["checkName"] = "commonUpdate";
            //保存を実施
            //非同期通信中カウントを増やす.
            AddAsyncConnectingCount(1);
            // Dates are computed only when the save succeeds.
            obj.SaveAsync((NCMBException e1) =>
            {
              // A failed save leaves every date field unchanged.
              if (e1 != null)
              {
                //サーバと通信できなかった時
                isConnectError = true;
              }
              else
              {
                //サーバへの操作が成功した場合の処理を記述
                isConnectError = false;

                //タイムスタンプを取得(サーバの日時を取得できる項目)
                System.DateTime obj_date = System.DateTime.Now;
                // Device time is used when the store returns no UpdateDate.
                if (obj.UpdateDate != null)
                {
                  // Server update time used as now.
                  obj_date = (System.DateTime)obj.UpdateDate;
                }

                //時間加算.
                //初回データダウンロードと日時更新 (フォーマット変更)
                string startYear = startDayString.Substring(0, 4);
                // Fixed positions: year at 0–3, month at 5–6, day at 8–9, hour at 11–12 and minute
                // at 14–15, each with one separator in between. Shorter or non-numeric text makes
                // int.Parse or Substring throw.
                string startMonth = startDayString.Substring(5, 2);
                // Day field.
                string startDay = startDayString.Substring(8, 2);
                // Hour field.
                string startHour = startDayString.Substring(11, 2);
                // Minute field.
                string startMinute = startDayString.Substring(14, 2);

                //イベント開始日時.
                DateTime startDate = new DateTime(int.Parse(startYear), int.Parse(startMonth), int.Parse(startDay), int.Parse(startHour), int.Parse(startMinute), 0);

                //開放日時
                string releaseYear = releaseDayString.Substring(0, 4);
                // The release text uses the same year, month and day positions.
                string releaseMonth = releaseDayString.Substring(5, 2);
                // Day field.
                string releaseDay = releaseDayString.Substring(8, 2);

                // The release time is midnight of that date.
                DateTime releaseTime = new DateTime(int.Parse(releaseYear), int.Parse(releaseMonth), int.Parse(releaseDay), 0, 0, 0);

                // Stored before the 9-hour shift, so NowDayTime keeps the unshifted server time.
                Singleton<GameManager>.Instance.NowDayTime = obj_date;
                // Persists NowDayTime.
                Singleton<GameManager>.Instance.Save();

                //JSTで日付を表示.
                obj_date = obj_date.AddHours(9);

                // Shifted time, logged.
                Debug.Log("updatedAt:" + obj_date);
                // Start time, logged.
                Debug.Log("startedAt:" + startDate);
                // Shifted server time minus the start.
                TimeSpan passageTime = obj_date - startDate;	//経過時間取得.


                // Whole days, logged.
                Debug.Log("timespan day:" + passageTime.Days);
                // Total milliseconds, logged.
                Debug.Log("timespan milli:" + passageTime.TotalMilliseconds);


                // Milliseconds in one day.
                int oneDayMilliseconds = (1000 * 60 * 60 * 24);
                // Whole days with the fraction dropped; 2 days 23 hours gives 2.
                eventCourseDay = (int)(passageTime.TotalMilliseconds / oneDayMilliseconds);
                // Logged day count.
                Debug.Log("courseDay:" + eventCourseDay);

                // Minutes left to the start minute, minus one. With start 10:30 and now 14:45 this
                // gives 60−45+30−1 = 44.
                int plusMinuteTime = (60 - obj_date.Minute + startDate.Minute) - 1;
                // Hour carry from the minutes.
                int plusHourTime = 0;

                // Carries an hour when the minutes reach 60. With start minute 50 and now minute
                // 10, 99 becomes 39 plus one hour.
                if (plusMinuteTime >= 60)
                {
                  // One hour carried.
                  plusHourTime = 1;
                  // Minutes after the carry.
                  plusMinuteTime = plusMinuteTime - 60;
                }

                //さらに24時間後を超えないように调整.
                remainTime = (24 - obj_date.Hour + startDate.Hour + plusHourTime - 1) % 24;
                // Packed as 19×100+44 = 1944, which is 19 h 44 min until 10:30 the next day, one
                // minute short.
                remainTime = remainTime * 100 + plusMinuteTime;
                // Logged remaining time.
                Debug.Log("remainig:" + remainTime);

                // Time since the release date.
                releaseTimeSpan = obj_date - releaseTime;

                //最終日用
                string lastYear = lastDayString.Substring(0, 4);
                // The last-date text uses the same year, month and day positions.
                string lastMonth = lastDayString.Substring(5, 2);
                // Day field.
                string lastDay = lastDayString.Substring(8, 2);
                // Midnight of the last date.
                DateTime lastTime = new DateTime(int.Parse(lastYear), int.Parse(lastMonth), int.Parse(lastDay), 0, 0, 0);

                //最終日は4時間前倒しで計算.
                lastTime = lastTime.AddHours(-4);

                //ラストデイ
                TimeSpan lastTimeSpan = lastTime - startDate;//経過時間取得.
                //ラストデイ日付計算.
                eventLastDay = (int)(lastTimeSpan.TotalMilliseconds / oneDayMilliseconds);

                // Set only after every date field has been parsed.
                isGetTime = true;
              }

              //非同期通信中カウントを減らす.
              AddAsyncConnectingCount(-1);
            });
          }
        }

        //非同期通信中カウントを減らす.
        AddAsyncConnectingCount(-1);
      });
    }
  }
#endregion
  //=========================================================//
  /// <summary>
  /// ランキング関連
  /// </summary>
  //=========================================================//
  /// <summary>
  /// ボーナス用時刻設定のペアレント
  /// </summary>
  public void GetNiftyBonusTime()
  {
    // Offline returns without a request.
    if (!IsReachableNetwork())
    {
      isConnectError = true;
      return;
    }

    // Continues only when BonusPassTime reports at least one whole day; that call also sets the
    // daily flags.
    if (BonusPassTime(Singleton<GameManager>.Instance.NowDayTime) <= 0)
    {
      return;
    }

    /* ProfileDataがあれば保存していたTimeUpdateを更新する */

    //ProfileIdが登録されてなかった場合
    if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null)
    {
      //クラスを作成(~~という入れ物を作った。みたいなイメージ)
      NCMBObject obj = new NCMBObject("ProfileData");    //保存時に指定したクラス名を指定(必ず英語で)

      //追加で情報を入れたいとき
      obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerData.Name;
      // A new ProfileData row gets the name and level; its id is cached and saved, then the update
      // runs.
      obj["Level"] = Singleton<GameManager>.Instance.PlayerData.LV;

      //保存を実施
      //objというレコードを作って、そのレコードにアクセスする。
      obj.SaveAsync((NCMBException e1) =>
      {
        // On a failed save, the update step doesn't run.
        if (e1 != null)
        {
          //サーバと通信できなかった時
          isConnectError = true;
        }
        else
        {
          //サーバへの操作が成功した場合
          isConnectError = false;

          //オブジェクトIDをセーブ
          Singleton<GameManager>.Instance.NiftyCloudData.ProfileId = obj.ObjectId;
          // Persists the new profile id.
          Singleton<GameManager>.Instance.SaveNifty();

          // The update step now has a ProfileId to look up.
          GetNiftyBonusTimeSub();
        }

        // Lowers the foreground count after the save.
        AddSyncConnectingCount(-1);
      });
    }
    else   //ProfileIdが登録されていた場合
    {
      // With an id already known, the update runs directly.
      GetNiftyBonusTimeSub();
    }
  }

  /// <summary>
  /// ボーナス用時刻設定のペアレント
  /// </summary>
  private void GetNiftyBonusTimeSub()
  {
    //ProfileIdが登録されている場合
    if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null)
    {
      // データストアの"ProfileData"クラスから、データを取得しようと思います
      var query = new NCMBQuery<NCMBObject>("ProfileData");

      // ProfileIdの検索
      //オブジェクトIDで検索する場合は以下のように指定する事もできます
      query.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);

      // Raised before the lookup and lowered in its callback.
      AddSyncConnectingCount(1);

      // Finds the player's profile row by objectId.
      query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
      {
        if (e0 != null)
        {
          //サーバと通信できなかった時
          isConnectError = true;
        }
        else
        {
          //サーバから取得できた時
          isConnectError = false;

          // At most one row matches the objectId.
          foreach (NCMBObject obj in objList)
          {
            //取得したオブジェクトのプロパティ(player)を変更
            obj["TimeUpdate"] = System.DateTimeOffset.Now.ToString();

            //保存を実施
            AddSyncConnectingCount(1);
            // Each save holds its own count.
            obj.SaveAsync((NCMBException e1) =>
            {
              // A failed save leaves NowDayTime unchanged.
              if (e1 != null)
              {
                //サーバと通信できなかった時
                isConnectError = true;
              }
              else
              {
                //サーバへの操作が成功した場合の処理を記述
                isConnectError = false;

                //時刻取得
                System.DateTime obj_date = System.DateTime.Now;
                // Device time is used when no UpdateDate comes back.
                if (obj.UpdateDate != null)
                {
                  // Server update time used as now.
                  obj_date = (System.DateTime)obj.UpdateDate;
                }

                // Server time kept for the next BonusPassTime check.
                Singleton<GameManager>.Instance.NowDayTime = obj_date;
                // Persists NowDayTime.
                Singleton<GameManager>.Instance.Save();
              }

              // Balances this save's increment.
              AddSyncConnectingCount(-1);
            });
          }
        }

        // Balances the lookup's increment.
        AddSyncConnectingCount(-1);
      });
    }
  }

  /// <summary>
  /// ボーナス時刻設定
  /// </summary>
  /// <param name="nowTime"></param>
  public int BonusPassTime(DateTime nowTime)
  {
    // Span from the last bonus time to nowTime.
    TimeSpan passageTime = nowTime - Singleton<GameManager>.Instance.BonusDayTime; //経過時間取得.

    // Days truncates toward zero, so 23 hours gives 0 and a time earlier than BonusDayTime gives a
    // negative value.
    passTime = passageTime.Days;

    //桁上げが有効で日付が変わっていた
    if (passTime != 0)
    {
      // Any nonzero result, negative included, sets the daily upgrade, tournament and event flags
      // and saves.
      Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
      // Daily tournament flag.
      Singleton<GameManager>.Instance.OpenTournamentOneDayFlag = true;
      // Daily event flag.
      Singleton<GameManager>.Instance.OpenEventOneDayFlag = true;
      // Persists the flags.
      Singleton<GameManager>.Instance.Save();
    }

    // Only a positive result lets GetNiftyBonusTime continue.
    return passTime;
  }

  /// <summary>
  /// 現在のイベント情報からProfileIdが一致するデータのIDを取得してローカルに保存する
  /// </summary>
  public void CheckEventProfileIdSame()
  {
    // Offline returns without a request.
    if (!IsReachableNetwork())
    {
      isConnectError = true;
      return;
    }

    // If an event was checked before and the current event differs from getEventType, the current
    // event is recorded and no lookup is made.
    if (Singleton<GameManager>.Instance.CheckEventNow != -1 && Singleton<GameManager>.Instance.CurrentEvent != (GameManager.EventType)Singleton<GameManager>.Instance.getEventType())
    {
      // Records the current event.
      Singleton<GameManager>.Instance.CheckEventNow = (int)Singleton<GameManager>.Instance.CurrentEvent;
      // No lookup on this path.
      return;
    }

    // Profile id used as the search key.
    string profileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

    //ゲーム情報クラスからのデータ取得
    var query = new NCMBQuery<NCMBObject>(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEvent]);

    // 検索条件の作成
    query.Limit = 1;
    // One row per profile in the current event's class.
    query.WhereEqualTo("ProfileId", profileId);

    // Raised before the lookup and lowered in its callback.
    AddSyncConnectingCount(1);

    //通信
    query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
    {
      // Failure is silent and leaves the cached id.
      if (e != null)
      {
        //サーバと通信できなかった時
      }
      else
      {
        //サーバから取得できた時
        foreach (NCMBObject obj in objList)
        {
          // Rows without ProfileId are ignored.
          if (obj.ContainsKey("ProfileId"))
          {
            // Cached per event type, so SendEventData updates this row.
            Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent] = obj.ObjectId;
            // Persists the cached id.
            Singleton<GameManager>.Instance.SaveNifty();
          }
        }
      }

      // Balances the lookup's increment.
      AddSyncConnectingCount(-1);
    });
  }

  public void IsSendFlagInit()
  {
    // Clears the session send guards; mSendCheckFlag is not changed.
    mIsSendEventDataFlag = false;
    mIsSendProfileDataFlag = false;

    // Clears every per-event-kind fish guard.
    for (int i = 0; i < mIsSendFishDataFlag.Length; i++)
    {
      mIsSendFishDataFlag[i] = false;
    }
    // Tournament guard cleared too.
    mIsSendTournamentDataFlag = false;
  }


  /// <summary>
  /// エラー時イベント送信フラグ
  /// </summary>
  public bool IsSendErrorEventDataFlag
  {
    // Error flag for event sends.
    get { return mIsSendErrorEventDataFlag; }
    // Other code may also set it.
    set { mIsSendErrorEventDataFlag = value; }
  }


  /// <summary>
  /// ゲームセッション中でのイベントデータ送信.
  /// </summary>
  public void SendEventData()
  {
    // Offline returns before the guard is set.
    if (!IsReachableNetwork())
    {
      isConnectError = true;
      return;
    }

    // Guard against overlapping event sends.
    if (!mIsSendEventDataFlag)
    {
      // Set until the send finishes or is abandoned.
      mIsSendEventDataFlag = true;
    }
    else
    {
      // A send is already running.
      return;
    }


    // Stays true until a send succeeds, so a send that is cut off counts as failed.
    mIsSendErrorEventDataFlag = true;

    // When the event has changed since the last check, both flags are cleared and the send is
    // dropped.
    if (Singleton<GameManager>.Instance.CheckEventNow != -1 && Singleton<GameManager>.Instance.CurrentEvent != (GameManager.EventType)Singleton<GameManager>.Instance.getEventType())
    {
      // Releases the guard.
      mIsSendEventDataFlag = false;
      // Clears the error flag on this path.
      mIsSendErrorEventDataFlag = false;
      // Records the current event.
      Singleton<GameManager>.Instance.CheckEventNow = (int)Singleton<GameManager>.Instance.CurrentEvent;
      // No send on this path.
      return;
    }

    // A null or empty cached id means a new row is created.
    if (Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent] == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent], string.Empty) == 0)
    {
      // Saves a new row.
      SendEventDataSub(true);
    }
    else
    {
      // データストアの "Event" クラスから、データを取得しようと思います
      NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEvent]);

      // 検索条件の作成
      query.Limit = 1;
      // Confirms the cached row still exists; these requests use the background counter, so no
      // overlay is shown.
      query.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent]);

      //非同期通信中カウントを増やす.
      AddAsyncConnectingCount(1);

      //通信
      query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
      {
        // On failure the guard is released, the error flag stays true and the event send check is
        // set false.
        if (e != null)
        {
          //サーバと通信できなかった時
          isConnectError = true;
          // Marks the event send as not confirmed.
          SetSendCheck(SEND_CHECK_NUM.EVENT, false);
          // Releases the guard.
          mIsSendEventDataFlag = false;
          // Keeps the error flag set.
          mIsSendErrorEventDataFlag = true;
        }
        else
        {
        //サーバから取得できた時
        if (objList.Count == 0)
          {
            // The cached row no longer exists, so a new row is created.
            SendEventDataSub(true);
          }
          else
          {
            // Overwrites the cached row.
            SendEventDataSub(false);
          }
        }

      //非同期通信中カウントを減らす.
      AddAsyncConnectingCount(-1);
      });
    }
  }

  /// <summary>
  /// Builds the event ranking row, saves it locally and sends it. On success the row id is cached
  /// for new rows and all flags are cleared.
  /// </summary>
  private void SendEventDataSub(bool isNew)
  {
    //クラスを作成(~~という入れ物を作った。みたいなイメージ)
    NCMBObject obj = new NCMBObject(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEvent]);    //保存時に指定したクラス名を指定(必ず英語で)
    // Without isNew, ObjectId is set so the save overwrites the cached row.
    if (!isNew)
    {
      // Cached row id.
      obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent];
    }

    // Event period index; each EventsMaxNumDays days start a new period.
    int periodNum = (EventCourseDay / Bass3Define.EventsMaxNumDays);

    // The period fills the digits from 10^12 upward, so rows from later periods rank above earlier
    // ones.
    double rankV = periodNum * 1000000000000L;

    // Main event value, scaled below by event type.
    double eventRankV = Singleton<GameManager>.Instance.getEventData00();
    // Secondary value, added unscaled.
    double NextV = Singleton<GameManager>.Instance.getEventData01();

    switch (Singleton<GameManager>.Instance.CurrentEvent)
    {
      case GameManager.EventType.MonsterFishParty:
      case GameManager.EventType.BigFishParty:
        {
          // Party events shift the main value by 10^7.
          eventRankV *= 10000000;
        }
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
        {
          
          // These events shift it by 10^6; event types not listed stay unscaled.
          eventRankV *= 1000000;
        }
        break;
    }
    // 追加で情報を入れたいとき
    //
    obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
    // For example, period 2, value 35 on a 10^6 type and NextV 1234 give
    // 2000000000000+35000000+1234 = 2000035001234. The casts drop any fractions, and the sum is a
    // double.
    obj["RankingData"] = rankV + (long)eventRankV + (long)NextV;

    // Face id sent with the row.
    obj["avatarFace"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
    // Body id sent with the row.
    obj["avatarBody"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
    // ProfileId lets CheckEventProfileIdSame find this row again.
    obj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
    //

    //値をローカルイベント情報クラスに保存
    Singleton<GameManager>.Instance.setEventIndexData((int)Singleton<GameManager>.Instance.CurrentEvent, rankV + (long)eventRankV + (long)NextV);

    //ビンゴシートのダンマリ(送信時に書き換えを行う)
    int Num = Singleton<GameManager>.Instance.getEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEvent);
    // A flag whose last digit is 0 becomes period×10+1; period 2 gives 21.
    if (Num % 10 == 0)
    {
      // Period in the tens, 1 in the ones.
      int flag = periodNum * 10 + 1;
      // Stores the new flag.
      Singleton<GameManager>.Instance.setEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEvent, flag);
    }
    //リワードビンゴのデータを上書きで更新する
    Singleton<GameManager>.Instance.setTempIsBingoHole();

    //保存を実施
    AddAsyncConnectingCount(1);
    // Uses the background counter, like the lookup.
    obj.SaveAsync((NCMBException e1) =>
    {
      // On failure the guard is released, the error flag stays true and the send check is set
      // false.
      if (e1 != null)
      {
        // Connection error flag.
        isConnectError = true;
        // Event send not confirmed.
        SetSendCheck(SEND_CHECK_NUM.EVENT, false);
        // Releases the guard.
        mIsSendEventDataFlag = false;
        // Keeps the error flag set.
        mIsSendErrorEventDataFlag = true;
      }
      else
      {
        //サーバへの操作が成功した場合の処理を記述
        isConnectError = false;
        // Marks the event send as confirmed and releases the guard.
        SetSendCheck(SEND_CHECK_NUM.EVENT, true);
        // Releases the guard.
        mIsSendEventDataFlag = false;

        // Only a new row's id is cached.
        if (isNew)
        {
          //オブジェクトIDをセーブ
          Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent] = obj.ObjectId;
          // The new row id is cached and persisted, so the next send updates this row.
          Singleton<GameManager>.Instance.SaveNifty();
        }

        // Error flag cleared only after full success.
        mIsSendErrorEventDataFlag = false;
      }

      // Balances the save's increment.
      AddAsyncConnectingCount(-1);
    });
  }
}
