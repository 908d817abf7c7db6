/*
 * Runs the in-game HUD of a fishing stage as a singleton. Each ChangeXGUI method finds the panel
 * of one type in guiArray and opens it through CnageGUI, which first closes every panel. Start
 * runs the opening fade once; if fish placement is still loading, Update runs it instead. In
 * tutorial mode Update calls TutorialUpDate each frame, a two-level state machine that moves
 * forward when a step counter changes, raised either by taps or by flags other code sets through
 * the public properties. The remaining methods handle the hook-off and time-up reward ads, pausing
 * play, resuming the fight and restoring the HUD of the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using alrotec;
/// <summary>
/// ゲーム内GUIマネージャー
/// </summary>
public class InGameGUIManager : Singleton<InGameGUIManager>
{
    /// <summary>
    /// Values of the rod effect, stored as an int in mRodEffectFlag and read through
    /// GetRodEffectFlag: 0 is off, 1 is on and 2 is default. The tutorial sets On in the rod step,
    /// Off in the jump step and Default when free fishing starts.
    /// </summary>
    public enum RodEffectFlag
    {
        RodEffectOff,
        RodEffectOn,
        RodEffectDefault,
    }

    public enum LanguageType
    {
        Japanese,
        English,
    };

    public enum LimitLanguage
    {
        Japanese,
        English,
    };

    /// <summary>
    /// Tutorial steps in play order. TutorialUpDate moves to the next one with
    /// mTutorialMainState++, and Update compares the int value against TutorialSonarActive.
    /// Inserting or reordering members therefore changes both the sequence of steps and the frame
    /// from which sonar icons start to refresh.
    /// </summary>
    public enum TutorialMainState
    {
        TutorialStart,
        TutorialHandleActive,
        TutorialSonarActive,
        TutorialMoveStart,
        TutorialTouchFishing,
        TutorialUnderwaterCamera,
        TutorialLureSelect,
        TutorialCastingPointSelect,
        TutorialCastingPoint,
        TutorialCastingStandby,
        TutorialCastingEnd,
        TutorialLureActionStandby,
        TutorialLureActionStart,
        TutorialLureActionEnd,
        TutorialLureActioLevel,
        TutorialLureActionStandby2,
        TutorialLureActionStart2,
        TutorialFishOn,
        TutorialTouchReelStandby,
        TutorialTouchReel,
        TutorialTouchReelPerfect,
        TutorialHook,
        TutorialHook2,
        TutorialRod,
        TutorialJanp,
        TutorialJanpPause,
        TutorialFishingStandby,
        TutorialFishingFree,
        TutorialFishing,
        TutorialLanding,
        TutorialEnd,
    };

    /// <summary>
    /// Phase within one tutorial step. Init sets up the widgets once, Update checks the step's
    /// trigger each frame, and Next advances the main state and returns to Init, so every step
    /// lasts at least three frames.
    /// </summary>
    public enum TutorialSubState
    {
        TutorialSubInit,
        TutorialSubUpdate,
        TutorialSubNext,
    }

    /// <summary>
    /// Which ad reward is in play. DrawHookOffReward sets HookOff, and other code reads or writes
    /// it through SetGetRewardState; MovieCheck shares the value of HookOff, so either name tests
    /// the same state.
    /// </summary>
    public enum RewardState
    {
        HookOff,
        TimeUp,
        MovieCheck = HookOff,   // 別版の名前: フックオフ後のリワード動画 (GameManager.RewardSucces の "HookOffRetry")
    }


    [SerializeField]
    GUIBase[] guiArray;
    [SerializeField]
    GameObject[] LimitNum;
    [SerializeField]
    private GameObject m_ReelButtonEmissionIcon;
    [SerializeField]
    private GameObject m_ReelButtonEmission;
    /// <summary>
    /// Objects hidden together by hideRitriaveGameObject; every slot must be filled, because each
    /// is used without a null check.
    /// </summary>
    public GameObject[] m_HideRetriaveGUI;

    [SerializeField]
    GameObject m_BoatMoveGUI;
    [SerializeField]
    GameObject m_CastingGUI;
    [SerializeField]
    GameObject m_CastingPoint;

    public GameObject m_FightGUI;
    public GameObject m_Line;
    public GameObject m_TensionGauge;

    [SerializeField]
    public CommonGUI m_CommonGUI;
    [SerializeField]
    MessageGUI m_MessageGUI;

    [SerializeField]
    GameObject m_EquipWindow;
    [SerializeField]
    private EquipWindow m_LureEquipWindow;

    [SerializeField]
    GameObject m_RodEvaluation;

    [SerializeField]
    Transform m_NpcNameLabelCanvas;

    [SerializeField]
    private GameObject m_PauseButton;

    [SerializeField]
    private GameObject m_MissionStartGUI;
    [SerializeField]
    private GameObject m_MissionStartFilter;
    /// <summary>
    /// Set when Start runs before fish placement has finished. Update then polls
    /// LoadFishPlacementEnd each frame, runs the opening fade itself and clears this flag, so the
    /// deferred start happens only once.
    /// </summary>
    bool mNotEndLoading = false;

    /// <summary>
    /// Limits castingCoroutine to randomizing and animating the lure equip window on the first cast
    /// outside the tutorial. The tutorial's underwater camera step also sets it after starting the
    /// button animation.
    /// </summary>
    bool mIsOpenLureEquipWindow = false;

    //チュートリアル制御///////////
    [SerializeField]
    AutoTextSetter mTutorialUpText;
    [SerializeField]
    AutoTextSetter mTutorialUnderText;
    [SerializeField]
    GameObject mTextUpWindow;
    [SerializeField]
    GameObject mTextUnderWindow;

    [SerializeField]
    GameObject mTouchFilter;
    /// <summary>
    /// Whether a tap through TouchFilter advances the tutorial step counter. Steps that wait for a
    /// game action, such as driving, casting or reeling, clear it so stray taps cannot skip ahead.
    /// TouchNoButton also uses it to decide whether the filter reappears after the skip dialog
    /// closes.
    /// </summary>
    bool mTouchFilterFlag = true;

    [SerializeField]
    tk2dSprite mTitle;
    [SerializeField]
    tk2dSprite mTitleFream;
    [SerializeField]
    tk2dSprite mArrow0;
    [SerializeField]
    tk2dSprite mArrow1;
    [SerializeField]
    tk2dSprite mFingerIcon;
    [SerializeField]
    tk2dSprite mUpTextFishIcon;
    [SerializeField]
    tk2dSprite mUnderTextFishIcon;
    [SerializeField]
    tk2dSprite mSkipButton;
    /// <summary>
    /// Number of the tutorial text file. Window setup loads "tutorial/tutorial" plus this value in
    /// two digits, so 7 loads tutorial/tutorial07, and it rises by one whenever a step's trigger
    /// fires.
    /// </summary>
    [SerializeField]
    int mTouchTutorialTextNum;
    /// <summary>
    /// Step counter that moves the tutorial forward. TouchFilter or a step's own trigger raises it,
    /// and it also indexes Bass3Define.IsTutorialActiveWindow to choose the upper or the lower text
    /// window.
    /// </summary>
    [SerializeField]
    int mTutorialStateNum;
    /// <summary>
    /// Value of mTutorialStateNum when the current text window was set up. A difference between the
    /// two is the signal most SubUpdate branches wait for; the starting value -1 differs from every
    /// valid counter until the first setup.
    /// </summary>
    [SerializeField]
    int mTutorialStateNumOld = -1;
    [SerializeField]
    TutorialMainState mTutorialMainState;
    [SerializeField]
    TutorialSubState mTutorialSubState;

    //移動//
    [SerializeField]
    GameObject mVirtualPad;
    [SerializeField]
    tk2dSprite mPauseButton;
    [SerializeField]
    GameObject mItemEffectEnd;

    //釣り//
    [SerializeField]
    tk2dSprite mFishingButton;
    /// <summary>
    /// Used only by TutorialTouchFishing to hold back the fishing button until the boat has nearly
    /// stopped; see the timer in that step.
    /// </summary>
    bool mTutorialStopBoatFlag = false;
    float mTutorialStopBoatTime = 0.0f;
    bool mTutorialStopBoatEnd = false;

    //キャスティング//
    [SerializeField]
    tk2dSprite mCastingButton;
    [SerializeField]
    GameObject mMinMap;
    [SerializeField]
    GameObject mSonar;

    //アクション//
    [SerializeField]
    tk2dSprite mItemButton;
    [SerializeField]
    tk2dSprite mCastingItemButton;
    [SerializeField]
    tk2dSprite mBackBoatButton;
    [SerializeField]
    GameObject mTime;
    [SerializeField]
    tk2dSprite mBackCastingButton;
    [SerializeField]
    GameObject mActionButton;
    [SerializeField]
    GameObject mAppealFream;
    [SerializeField]
    GameObject mCameraController;
    [SerializeField]
    GameObject mLineLength;

    //タックル///////////
    [SerializeField]
    Boat mBoat;
    /// <summary>
    /// Heading bookkeeping for AutoMove. nextAngle is taken when a route point becomes the target,
    /// nowAngle is the current bearing to that point plus 180 degrees, and their difference picks
    /// the steering direction.
    /// </summary>
    float nextAngle;
    float nowAngle;

    [SerializeField]
    GameObject mAutoMoveTestCube;
    /// <summary>
    /// Debug-only markers, one per tutorial route point. Start creates them, TutorialUpDate moves
    /// them onto the route points each frame, and the end of the move step destroys them and sets
    /// the list to null.
    /// </summary>
    List<GameObject> mArrayAutoMoveTestCube = new List<GameObject>();

    /// <summary>
    /// Lure-cycling state for TutorialLureSelect: a float clock whose whole part modulo 5 picks the
    /// lure, and the index last applied, so the lure is swapped only when that whole part changes.
    /// </summary>
    float countChangeLureTime;
    int countChangeLureNum;

    [SerializeField]
    GameObject m_TutorialGUI;

    //リトリーブ//
    [SerializeField]
    tk2dSprite mReelButton;
    [SerializeField]
    tk2dSprite mReelButtonEmissionIcon;
    [SerializeField]
    tk2dSprite mReelButtonEmission;
    [SerializeField]
    tk2dSprite mFishLifeGaugeFrame;
    [SerializeField]
    tk2dSprite mFishLifeGauge;
    [SerializeField]
    tk2dSprite mFishLifeGaugeIcon;
    [SerializeField]
    tk2dSprite mTensionGaugeFream;
    [SerializeField]
    tk2dSprite mTensionGauge;
    [SerializeField]
    tk2dSprite mTensionGaugeHook;
    [SerializeField]
    tk2dSprite mTensionGaugeOverLay;

    [SerializeField]
    RodButtonGUI mRodButton;
    [SerializeField]
    tk2dSprite mEvaluation;

    /// <summary>
    /// The following flags end steps that wait for a game action instead of a tap. They are set
    /// mostly through the public properties near the end of the class and read by TutorialUpDate.
    /// </summary>
    bool mIsActionStart1;
    bool mIsTutorialFishing;

    bool mIsFishOnMessageEnd;
    bool mIsPerfect;
    bool mEndScaleAnimation;

    bool mIsReelIn;

    bool mTutorialJump;
    bool mTutorialJumpPause;
    bool mTutorialJumpEnd;

    bool mTutorialLanding;
    /// <summary>
    /// Holds a RodEffectFlag value as an int; its starting value 0 equals RodEffectOff.
    /// </summary>
    int mRodEffectFlag;

    bool mTutorialCastingFlag = false;
    /// <summary>
    /// Virtual stick values the tutorial feeds while it drives the boat or the casting point,
    /// exposed through TutorialAnalogKeyPositionX and Y. AutoMove and AutoMoveCastingPoint write
    /// them, and the end of each driving step resets both to 0.
    /// </summary>
    [SerializeField]
    float mTutorialAnalogKeyPositionX;
    [SerializeField]
    float mTutorialAnalogKeyPositionY;

    Vector3 mDebugMouseButtonDownPosition;

    [SerializeField]
    private UnityEngine.UI.Text mExpText;
    [SerializeField]
    private UnityEngine.UI.Text mExpNum;
    [SerializeField]
    private tk2dSprite mExpLine;
    [SerializeField]
    private tk2dSprite mCoinIcon;
    [SerializeField]
    private UnityEngine.UI.Text mCoinNum;
    [SerializeField]
    private tk2dSprite mCoinLine;
    [SerializeField]
    private tk2dSprite mNextButton;
    [SerializeField]
    private tk2dSprite mTwitchButton;

    [SerializeField]
    GameObject ArrowParent0;
    [SerializeField]
    GameObject ArrowParent1;
    [SerializeField]
    Animator mAnimatorArrowParent0;
    [SerializeField]
    Animator mAnimatorArrowParent1;
    /// <summary>
    /// Fishing button collider with its original size and center. TutorialTouchFishing saves them
    /// and enlarges the collider; castingCoroutine puts them back when the tutorial cast begins.
    /// </summary>
    BoxCollider mFishingButtonBoxCollider;
    Vector3 mFishingButtonInitialColliderSize = Vector3.zero;
    Vector3 mFishingButtonInitialColliderCenter = Vector3.zero;

    [SerializeField]
    tk2dSprite mInstructionFream;
    [SerializeField]
    AutoTextSetter mInstructionText;

    /// <summary>
    /// The same save-and-restore pairs for the twitch and reel buttons: each collider is enlarged
    /// while its tutorial step waits for a press and restored once the press has happened.
    /// </summary>
    BoxCollider mTwitchButtonBoxCollider;
    Vector3 mTwitchButtonInitialColliderSize = Vector3.zero;
    Vector3 mTwitchButtonInitialColliderCenter = Vector3.zero;
    BoxCollider mReelButtonBoxCollider;
    Vector3 mReelButtonInitialColliderSize = Vector3.zero;
    Vector3 mReelButtonInitialColliderCenter = Vector3.zero;

    //////////////////////

    //ゲーム制御/////////////////////
    [SerializeField]
    GameObject mExtendTimeConfirmationGUI;
    [SerializeField]
    GameObject mSkipConfirmationGUI;

    [SerializeField]
    ItemIconGUI mItemIconGUI;

    /// <summary>
    /// Index into the tutorial RoutePoint array of the point the boat is steering to.
    /// TutorialMoveStart raises it each time a point is reached and leaves the step when it reaches
    /// the array length.
    /// </summary>
    int mCountCheckPoint = 0;

    //////////////////////

    //ファイトシーン制御//
    [SerializeField]
    GameObject mFightGUI;
    [SerializeField]
    GameObject mHookOffReward;
    [SerializeField]
    AutoTextSetter mHookOffFishName;
    [SerializeField]
    UnityEngine.UI.Text mHookOffFishSize;
    [SerializeField]
    tk2dSprite mHookOffFishSizeImage;

    /// <summary>
    /// Written from outside through RewardIsReady. LookMovieReward does nothing while it is false,
    /// and DecideLookTimeUpMovie still resets its panels but shows no ad.
    /// </summary>
    [SerializeField]
    bool mRewardIsReadyFlag;
    /// <summary>
    /// Holds the RewardState set by DrawHookOffReward or through SetGetRewardState.
    /// </summary>
    RewardState mRewardState;

    [SerializeField]
    tk2dSprite mTimeUpLookButton;
    [SerializeField]
    tk2dSprite mNotTimeUpLookButton;
    /// <summary>
    /// Restart message objects shown by DrawReStartMessage, animated by ReStartAlphaBouncingStart
    /// and hidden again by ReStartAlphaBouncingEnd.
    /// </summary>
    [SerializeField]
    SpriteAlphaBouncingAnimation[] m_ReStartAlphaBouncing;
    [SerializeField]
    GameObject filter;
    [SerializeField]
    TimeUpAlphaAnime mTimeUpAlphaAnime;
    [SerializeField]
    FishingEndGUI mFishingEndGUI;
    [SerializeField]
    TimeManage mTimeManage;
    [SerializeField]
    GameObject m_LogGUI;
    [SerializeField]
    GameObject mComboUI;
    [SerializeField]
    GameObject mReelRotation;
    /// <summary>
    /// When set, ReStartAlphaBouncingEnd reopens the retrieve panel after a time extension and
    /// clears the flag. It is set through RetrieveGUIDrawFlag.
    /// </summary>
    bool mRetrieveGUIDrawFlag;

    /// <summary>
    /// Limit and count of fight restarts granted by the hook-off ad. LookEndMovie adds one per
    /// restart, and both values are exposed as properties.
    /// </summary>
    [SerializeField]
    int mReStartFightMaxNum;
    [SerializeField]
    BoxCollider mPouseButtonBoxCollider;
    int mReStartFightNum;

    bool mFightEndTouchFlag;
    [SerializeField, Header("レクタングルを閉じるボタン")]
    GameObject mBackRectangle;
    //////////////////////

    private void Awake()
    {
        // Awake runs before Start, so this opens the fight panel first and Start then switches the
        // open panel to the boat move one. Multi-touch is switched on here and again in Start; the
        // tutorial turns it off only during the fish-on step.
        Input.multiTouchEnabled = true;
        ChangeFightGUI();
        // Silences every sound effect before the stage begins.
        Singleton<SoundManager>.Instance.StopAllSE();
        Input.multiTouchEnabled = true;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        Input.multiTouchEnabled = true;
        // Opens the boat move panel and starts the fishing BGM on the primary channel with 0.1 as
        // the fade argument.
        ChangeBoatMoveGUI();

        Singleton<SoundManager>.Instance.PlayFadeBGM("bgmFishing", SoundManager.BGMType.Primary, 0.1f);

        // Fish placement is already done, so the opening fade runs now. In mission mode the
        // fade-in calls GameStartFadeInComp by name on this object, which shows the mission start
        // panel; the flag is then cleared so that the polling in Update does not repeat the start.
        if (Singleton<GameManager>.Instance.LoadFishPlacementEnd == true)
        {
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                m_MissionStartFilter.SetActive(true);
                Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "GameStartFadeInComp");
            }
            else
            {
                Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime);
            }
            guiArray[0].ChangeGUIMySelf();

            Singleton<GameManager>.Instance.LoadFishPlacementEnd = false;
        }
        else
        {
            // Placement is still loading: keep the mission filter up, set the fade with
            // InitFade(0.0f), and leave the rest of the start to Update once LoadFishPlacementEnd
            // turns true.
            m_MissionStartFilter.SetActive(true);
            mNotEndLoading = true;
            Singleton<Fade>.Instance.InitFade(0.0f);
        }

        //デバッグ学習用
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            // In debug mode during the tutorial, places one marker cube at each route point so the
            // auto-drive path is visible.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
            {
                for (int i = 0; i < Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length; ++i)
                {
                    GameObject obj = Instantiate(mAutoMoveTestCube, Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[i], transform.rotation) as GameObject;

                    mArrayAutoMoveTestCube.Add(obj);
                }
            }
        }

        // Clears the mouse position shown by the debug overlay.
        mDebugMouseButtonDownPosition = Vector3.zero;
    }

    private void OnGUI()
    {
        // Debug overlay. Positions are written for a 960×640 layout and scaled by w and h, so on a
        // 1920×1280 screen the label at y 200 is drawn 400 pixels down and 1000 pixels wide.
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            float w = (float)Screen.width / 960.0f;
            float h = (float)Screen.height / 640.0f;

            GUIStyleState style = new GUIStyleState();
            style.textColor = Color.cyan;

            GUIStyle guiStyle = new GUIStyle();
            guiStyle.normal = style;

            // Records the position only on the frame the left button goes down, so the labels show
            // the last click and not the moving cursor.
            if (Input.GetMouseButtonDown(0))
            {
                mDebugMouseButtonDownPosition = Input.mousePosition;
            }
            GUI.Label(new Rect(0 * w, 200 * h, 500 * w, 100 * h), "マウスX座標:" + mDebugMouseButtonDownPosition.x, guiStyle);
            GUI.Label(new Rect(0 * w, 220 * h, 500 * w, 100 * h), "マウスY座標:" + mDebugMouseButtonDownPosition.y, guiStyle);
            GUI.Label(new Rect(0 * w, 240 * h, 500 * w, 100 * h), "マウスZ座標:" + mDebugMouseButtonDownPosition.z, guiStyle);

            GUI.Label(new Rect(0 * w, 260 * h, 500 * w, 100 * h), "日付 : " + Singleton<NCMBEventManager>.Instance.EventCourseDay, guiStyle);

            int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;
            // Integer division gives the completed event cycles: with EventCourseDay 25 and
            // EventsMaxNumDays 10, num is 2.
            int num = day / Bass3Define.EventsMaxNumDays;
            GUI.Label(new Rect(0 * w, 280 * h, 500 * w, 200 * h), "イベント周回数 : " + num, guiStyle);
            GUI.Label(new Rect(0 * w, 300 * h, 500 * w, 200 * h), "イベント番号 : " + Singleton<GameManager>.Instance.CurrentEvent, guiStyle);
            GUI.Label(new Rect(0 * w, 320 * h, 500 * w, 200 * h), "釣果0 : " + Singleton<GameManager>.Instance.getEventData00(), guiStyle);
            GUI.Label(new Rect(0 * w, 340 * h, 500 * w, 200 * h), "釣果1 : " + Singleton<GameManager>.Instance.getEventData01(), guiStyle);
            GUI.Label(new Rect(0 * w, 360 * h, 500 * w, 200 * h), "通信フラグ : " + Singleton<NCMBEventManager>.Instance.IsPreparedNetwork(), guiStyle);
            GUI.Label(new Rect(0 * w, 380 * h, 500 * w, 200 * h), "フィッシングポイント総数 : " + Singleton<GameManager>.Instance.CountFishingPointNum, guiStyle);
            float activeDistance = Bass3Define.FishActiveDistance + Singleton<DebugManager>.Instance.DebugParams.isDebugFishingPointActiveDistance;
            GUI.Label(new Rect(0 * w, 400 * h, 500 * w, 200 * h), "フィッシングポイントRange : " + activeDistance, guiStyle);

            style.textColor = Color.red;
            guiStyle.normal = style;

            // One row for each SchoolChild.SizeType value 0 to 3, 20 layout units apart from y
            // 420, showing the count from GetFishSizeNum.
            for (int i = 0; i < 4; ++i)
            {
                SchoolChild.SizeType type = (SchoolChild.SizeType)i;
                int num2 = Singleton<GameManager>.Instance.GetFishSizeNum(i);
                GUI.Label(new Rect(0 * w, (420 + (i * 20)) * h, 500 * w, 200 * h), type.ToString() + " " + num2, guiStyle);
            }

            // The same layout for the four SchoolController.PositionType values, starting at y
            // 520.
            for (int i = 0; i < 4; ++i)
            {
                SchoolController.PositionType type = (SchoolController.PositionType)i;
                int num2 = Singleton<GameManager>.Instance.GetPositionType(i);
                GUI.Label(new Rect(0 * w, (520 + (i * 20)) * h, 500 * w, 200 * h), type.ToString() + " " + num2, guiStyle);
            }

            // Five fish slots for the current course. Each slot's fish type comes from
            // GetFishFlgData[course, slot] and is printed with the stage count, the count over
            // keeper size and the count over weight.
            for (int i = 0; i < 5; ++i)
            {
                FishManager.FishType type = (FishManager.FishType)Singleton<GameManager>.Instance.GetFishFlgData[(int)Singleton<GameManager>.Instance.getCourseType(), i];
                int num2 = Singleton<GameManager>.Instance.GetStageFishNum(i);
                int keeperSize = Singleton<GameManager>.Instance.GetOverKeeperSizeNum(i);
                int weight = Singleton<GameManager>.Instance.GetOverWeightNum(i);
                GUI.Label(new Rect(100 * w, (420 + (i * 20)) * h, 500 * w, 200 * h), type.ToString() + " " + num2 + " / k" + keeperSize + " / w" + weight, guiStyle);
            }

            GUI.Label(new Rect(100 * w, 520 * h, 500 * w, 200 * h), "DeepAddGroupMax " + Singleton<GameManager>.Instance.GetDeepFishGroupAddMax(), guiStyle);
            GUI.Label(new Rect(100 * w, 540 * h, 500 * w, 200 * h), "DeepAddGroup " + Singleton<GameManager>.Instance.GetDeepFishGroupAddNum(), guiStyle);
            GUI.Label(new Rect(100 * w, 560 * h, 500 * w, 200 * h), "DeepAddFish " + Singleton<GameManager>.Instance.GetDeepFishAddNum(), guiStyle);

            // Prints ComboNum minus one, so a ComboNum of 1 shows 0.
            int combo = Singleton<PlayerManager>.Instance.ComboNum - 1;
            GUI.Label(new Rect(100 * w, 580 * h, 500 * w, 200 * h), "Combo :" + combo, guiStyle);
            // Reads the pad's X only while the VirtualPad singleton exists, as reported by
            // IsAlive.
            if (Singleton<VirtualPad>.IsAlive)
            {
                float tmpFloat = Singleton<VirtualPad>.Instance.MoveAnalogKeyPositionX;
                GUI.Label(new Rect(100 * w, 600 * h, 500 * w, 300 * h), "X :" + tmpFloat, guiStyle);
            }


            string tmpString = Singleton<GameManager>.Instance.FightFishWeight.ToString();
            GUI.Label(new Rect(150 * w, 200 * h, 500 * w, 100 * h), "FishWeight  " + tmpString, guiStyle);
            string tmpString2 = Singleton<GameManager>.Instance.FightFishLength.ToString();
            GUI.Label(new Rect(150 * w, 220 * h, 500 * w, 100 * h), "FishLength  " + tmpString2, guiStyle);

            float tmpFloat2 = 0.0f;
            // In a mission the needed weight is necessaryFishWeight when CheckLanguage is false
            // and necessaryFishWeightLbs when it is true; other modes print 0.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
                if (!Singleton<GameManager>.Instance.CheckLanguage())
                {
                    tmpFloat2 = info.necessaryFishWeight;
                }
                else
                {
                    tmpFloat2 = info.necessaryFishWeightLbs;
                }
            }
            string tmpString3 = tmpFloat2.ToString();
            GUI.Label(new Rect(150 * w, 140 * h, 500 * w, 100 * h), "KeepWeight  " + tmpString3, guiStyle);
            string tmpString4 = Singleton<GameManager>.Instance.KeeperSize.ToString();
            GUI.Label(new Rect(150 * w, 160 * h, 500 * w, 100 * h), "KeepLength  " + tmpString4, guiStyle);

        }
    }

    private void Update()
    {
        // Finishes the start deferred by Start. Preview mode hides the mission filter and skips
        // the fade-in, and modes other than mission and preview fade in with no callback. Sonar
        // icons are refreshed here except in the tutorial, which refreshes them below once its
        // sonar step is reached.
        if (mNotEndLoading == true)
        {
            if (Singleton<GameManager>.Instance.LoadFishPlacementEnd == true)
            {
                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
                {
                    m_MissionStartFilter.SetActive(true);
                    Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "GameStartFadeInComp");
                }
                else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
                {
                    m_MissionStartFilter.SetActive(false);
                }
                else
                {
                    m_MissionStartFilter.SetActive(false);
                    Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime);
                }
                guiArray[0].ChangeGUIMySelf();
                if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial)
                {
					Singleton<FishManager>.Instance.SonarIconUpdate();
				}

                Singleton<GameManager>.Instance.LoadFishPlacementEnd = false;
                mNotEndLoading = false;
            }
        }

        // TutorialUpDate runs only while GameManager.IsTutorialStartFlag is true; the last
        // tutorial step clears it, which stops the state machine after the main menu load is
        // requested.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
			if(Singleton<GameManager>.Instance.IsTutorialStartFlag == true)
			{
				TutorialUpDate();
			}

			// Depends on enum order: every step declared from TutorialSonarActive on also
			// refreshes sonar icons each frame.
			if((int)mTutorialMainState >= (int)TutorialMainState.TutorialSonarActive)
			{
				Singleton<FishManager>.Instance.SonarIconUpdate();
			}
		}
    }

    /// <summary>
    /// Fade-in callback named in Start and Update; shows the mission start panel once the screen is
    /// visible.
    /// </summary>
    void GameStartFadeInComp()
    {
        m_MissionStartGUI.SetActive(true);

    }


    /// <summary>
    /// ボートの移動中GUIに切り替える
    /// </summary>
    public void ChangeBoatMoveGUI()
    {

        // Opens the first BoatMoveGUI in guiArray, then shows the virtual pad and pause button,
        // hides the lure equip window and moves the item icons to their boat position. If no entry
        // carries BoatMoveGUI, the open panel is left as it is, but the remaining steps still run.
        foreach (GUIBase gui in guiArray)
        {

            BoatMoveGUI boatMoveGUI = gui.gameObject.GetComponent<BoatMoveGUI>();
            if (boatMoveGUI != null)
            {
                CnageGUI(boatMoveGUI);
                break;
            }
        }
        Singleton<VirtualPad>.Instance.gameObject.SetActive(true);
        m_PauseButton.SetActive(true);

        // Tells CommonGUI the lure equip panel is not in use; ChangeCastingGUI sets it back to
        // true.
        m_CommonGUI.IsLureEquipGUI = false;



        m_EquipWindow.SetActive(false);

        mItemIconGUI.gameObject.SetActive(true);
        mItemIconGUI.SetPosBoatMove();
    }

    /// <summary>
    /// キャスティング画面に切り替える
    /// </summary>
    public void ChangeCastingGUI()
    {
        // Opens the casting panel, stops the animator of the equipped lure, resets the surface and
        // underwater cameras with -30 as the argument, and shows the lure equip window with the
        // item icons in their boat position.
        foreach (GUIBase gui in guiArray)
        {

            CastingGUI castingGUI = gui.gameObject.GetComponent<CastingGUI>();
            if (castingGUI != null)
            {
                CnageGUI(castingGUI);
                break;
            }
        }


        // The equipped lure and its LureAnimController are each checked before the animator is
        // turned off.
        if (Singleton<PlayerManager>.Instance.CurrentEquipLure && Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>())
        {
            Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>().AnimatorEnabled(false);
        }
        Singleton<StageCameraManager>.Instance.SurfaceAndUnderCameraRotationReset(-30.0f);
        m_CommonGUI.IsLureEquipGUI = true;
        m_EquipWindow.SetActive(true);

        mItemIconGUI.gameObject.SetActive(true);
        mItemIconGUI.SetPosBoatMove();
    }

    /// <summary>
    /// リトリーブ画面に切り替える
    /// </summary>
    public void ChangeRetrieveGUI()
    {
        // Opens the retrieve panel, hides both reel button emission objects and moves the item
        // icons to their fight position.
        foreach (GUIBase gui in guiArray)
        {

            RetrieveGUI castingGUI = gui.gameObject.GetComponent<RetrieveGUI>();
            if (castingGUI != null)
            {
                CnageGUI(castingGUI);
                break;
            }
        }

        m_ReelButtonEmissionIcon.SetActive(false);
        m_ReelButtonEmission.SetActive(false);

        mItemIconGUI.gameObject.SetActive(true);
        mItemIconGUI.SetPosFight();
    }

    /// <summary>
    /// ファイトシーン画面に切り替える
    /// </summary>
    public void ChangeFightGUI()
    {
        // Activates the fight GUI root if needed before opening the FightGUI panel, then hides the
        // rod evaluation when one is assigned and moves the item icons to the fight layout.
        if (!mFightGUI.activeSelf)
        {
            mFightGUI.SetActive(true);
        }

        foreach (GUIBase gui in guiArray)
        {

            FightGUI fightGUI = gui.gameObject.GetComponent<FightGUI>();
            if (fightGUI != null)
            {
                CnageGUI(fightGUI);
                break;
            }
        }

        if (m_RodEvaluation)
        {
            m_RodEvaluation.SetActive(false);
        }

        mItemIconGUI.gameObject.SetActive(true);
        mItemIconGUI.SetPosFight();
    }

    /// <summary>
    /// ゲーム中ポーズGUIに切り替える
    /// </summary>
    public void ChangeGameMenuGUI()
    {
        // Opens the pause menu panel only; the pad, item icons and other widgets keep their
        // current state.
        foreach (GUIBase gui in guiArray)
        {
            GameMenuGUI gameMenuGUI = gui.gameObject.GetComponent<GameMenuGUI>();
            if (gameMenuGUI != null)
            {
                CnageGUI(gameMenuGUI);
                break;
            }
        }

    }

    /// <summary>
    ///ランディング画面に切り替える
    /// </summary>
    public void ChangeLandingGUI()
    {
        // Opens the landing panel and hides the item icons, as ChangeResultGUI also does.
        foreach (GUIBase gui in guiArray)
        {

            LandingGUI castingGUI = gui.gameObject.GetComponent<LandingGUI>();
            if (castingGUI != null)
            {
                CnageGUI(castingGUI);
                break;
            }
        }

        mItemIconGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the first LandingGUI in guiArray without opening it, or null if no entry carries
    /// one.
    /// </summary>
    public LandingGUI GetLandingGUI()
    {
        foreach (GUIBase gui in guiArray)
        {

            LandingGUI castingGUI = gui.gameObject.GetComponent<LandingGUI>();
            if (castingGUI != null)
            {
                return castingGUI;
            }
        }
        return null;
    }

    /// <summary>
    ///リザルト画面に切り替える
    /// </summary>
    public void ChangeResultGUI()
    {
        // Opens the result panel and hides the item icons.
        foreach (GUIBase gui in guiArray)
        {

            ResultGUI castingGUI = gui.gameObject.GetComponent<ResultGUI>();
            if (castingGUI != null)
            {
                CnageGUI(castingGUI);
                break;
            }
        }

        mItemIconGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 指定したGUIに切り替える
    /// </summary>
    /// <param name="gui">指定GUI</param>
    public void CnageGUI(GUIBase gui)
    {
        // Calls Close on every non-null panel, the target included, before calling Open on the
        // target, so the target is always closed and reopened even if it was already showing.
        foreach (GUIBase deleteGUI in guiArray)
        {
            if (deleteGUI != null)
            {
                deleteGUI.Close();
            }
        }

        gui.Open();
    }

    /// <summary>
    /// 表示されている全てのGUIを閉じる
    /// </summary>
    public void CloseGUI()
    {
        // The same close loop as CnageGUI, with nothing opened afterwards.
        foreach (GUIBase deleteGUI in guiArray)
        {
            if (deleteGUI != null)
            {
                deleteGUI.Close();
            }
        }
    }

    public void hideRitriaveGameObject()
    {
        // Hides each object in m_HideRetriaveGUI and the item icons.
        for (int i = 0; i < m_HideRetriaveGUI.Length; ++i)
        {
            m_HideRetriaveGUI[i].SetActive(false);
        }

        mItemIconGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// キャスティングコルーチン
    /// </summary>
    public void castingCoroutine()
    {
        // Toggles casting: the same call starts aiming when the boat camera is active and cancels
        // back to the boat otherwise. It is a plain method; only changeCastingCamera runs as a
        // coroutine. The boat movement sound stops in both branches.
        Singleton<SoundManager>.Instance.StopSE("seBoatmove");
        Player player = Singleton<PlayerManager>.Instance.Player;
        //キャスティング開始
        if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera))
        {
            // No button sound is played in preview mode.
            if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Preview)
            {
                Singleton<SoundManager>.Instance.PlaySE("seButton");
            }
            // When a player exists, puts it in the waiting pose with the rod out, starts cast
            // aiming and sets the target fish index to -1.
            if (player)
            {
                player.startAnimation("Wait");
                player.setLocalPosition("Wait");
                player.setActiveFishingRod(true);
                player.StartCastPoint(true);
                player.TargetFishNum = -1;
            }

            // Camera, boat casting state and boat parameters change first, then the panel, then
            // the pad switches to the casting area sprite and the player's cast point is set up.
            Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastingCamera);
            Singleton<BoatManager>.Instance.setCasting(true);
            Singleton<BoatManager>.Instance.resetParam();

            ChangeCastingGUI();
            Singleton<VirtualPad>.Instance.setVirtualPadGUI("g_casting_area");
            Singleton<PlayerManager>.Instance.Player.CastPointSetUp();

            // Outside the tutorial the equip window is randomized and animated only on the first
            // cast (see mIsOpenLureEquipWindow). In the tutorial, the fishing button collider
            // enlarged by TutorialTouchFishing is restored and the step counter advances, which is
            // the trigger that ends that tutorial step.
            if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial)
            {
                if (!mIsOpenLureEquipWindow)
                {
                    m_LureEquipWindow.RandomSelectEquipWindow();
                    m_LureEquipWindow.startButtonAnimation();

                    mIsOpenLureEquipWindow = true;
                }
            }
            else
            {
                mFishingButtonBoxCollider.size = mFishingButtonInitialColliderSize;
                mFishingButtonBoxCollider.center = mFishingButtonInitialColliderCenter;
                mTutorialStateNum++;
            }


            // Started by name, so the string must match the IEnumerator's name; the casting point
            // appears 0.05 seconds later.
            StartCoroutine("changeCastingCamera");

            // Enters target mode and clears FishManager.NoticeProbabilityFlag.
            m_CommonGUI.startTargetMode();
            Singleton<FishManager>.Instance.NoticeProbabilityFlag = false;

        }
        else
        {
            //キャスティングキャンセル
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
            // Cancel path: the player sits, the rod is hidden, the cast is cancelled, target mode
            // ends and the target is cleared. Then the boat state, camera, panel and pad go back
            // to steering and the casting point is hidden at once.
            if (player)
            {
                player.startAnimation("boat_sitting");
                player.setLocalPosition("boat_sitting");
                player.setActiveFishingRod(false);
                player.CancelCast();
                m_CommonGUI.endTargetMode();
                player.TargetFishNum = -1;
            }

            Singleton<BoatManager>.Instance.setCasting(false);
            Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.BoatCamera);
            ChangeBoatMoveGUI();
            m_CastingPoint.SetActive(false);
            Singleton<VirtualPad>.Instance.setVirtualPadGUI("g_steering");

			// Refreshes sonar icons after returning to the boat and clears NoticeProbabilityFlag,
			// as the casting branch does.
			Singleton<FishManager>.Instance.SonarIconUpdate();
            Singleton<FishManager>.Instance.NoticeProbabilityFlag = false;
		}

    }

    /// <summary>
    /// キャスティングキャンセル
    /// </summary>
    public void closeCastingCancel()
    {
        // Forwards to castingCancel on the first RetrieveGUI found in guiArray and does nothing if
        // none is present. The hook-off resume paths below call it.
        foreach (GUIBase gui in guiArray)
        {
            RetrieveGUI call = gui.gameObject.GetComponent<RetrieveGUI>();
            if (call != null)
            {
                call.castingCancel();
                break;
            }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the casting point stays hidden while Time.timeScale is
    /// 0.
    /// </summary>
    IEnumerator changeCastingCamera()
    {
        yield return new WaitForSeconds(0.05f);
        m_CastingPoint.SetActive(true);
    }

    /// <summary>
    /// Hiding also resets the slider to 0, so the gauge starts empty when it is next shown.
    /// </summary>
    public void setVisibleTensionGauge(bool isVisible)
    {
        if (!isVisible)
        {
            m_TensionGauge.GetComponent<Slider>().value = 0.0f;
        }

        m_TensionGauge.SetActive(isVisible);
    }

    /// <summary>
    /// Looks up the Slider on every call; m_TensionGauge must carry one.
    /// </summary>
    public Slider getTensionGaugeSlider()
    {
        return m_TensionGauge.GetComponent<Slider>();
    }

    /// <summary>
    /// This and the following small methods up to TargetItemCancel forward straight to CommonGUI or
    /// MessageGUI without adding logic.
    /// </summary>
    public void changeButton(CommonGUI.ButtonType buttonType)
    {
        m_CommonGUI.changeButton(buttonType);
    }

    public void hideButton()
    {
        m_CommonGUI.hideButton();
    }

    public void setActiveLineLengthGUI(bool isActive)
    {
        m_CommonGUI.setActiveLineLengthGUI(isActive);
    }

    /// <summary>
    /// フィッシュオンメッセージ開始
    /// </summary>
    public void startFishOnMessage()
    {
        m_MessageGUI.startFishOnMessage();
    }

    /// <summary>
    ///フックオフメッセージ開始
    /// </summary>
    public void startHookOffMessage()
    {
        m_MessageGUI.startHookOffMessage();
    }

    public void setPauseButtonActive(bool isActive)
    {
        m_CommonGUI.setActivePauseButton(isActive);
    }

    /// <summary>
    /// Parent transform for NPC name labels, assigned in the inspector.
    /// </summary>
    public Transform NpcNameLabelCanvas
    {
        get { return m_NpcNameLabelCanvas; }
    }

    public void TargetItemCancel()
    {
        m_CommonGUI.TargetItemCancel();
    }


    /// <summary>
    /// Looks up CastingGUI on m_CastingGUI on every call, independently of guiArray.
    /// </summary>
    public CastingGUI CastGUI
    {
        get { return m_CastingGUI.GetComponent<CastingGUI>(); }
    }

    /////////////////////////////////////////////////////////////
    //チュートリアル用///////////////////////////////////////////
    void TouchFilter()
    {
        // Plays the button sound on every tap, even when mTouchFilterFlag blocks advancing.
        // Raising mTutorialStateNum is what the SubUpdate branches detect; the counter is capped
        // at the length of IsTutorialActiveWindow.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        if (mTouchFilterFlag == true)
        {
            mTutorialStateNum++;
        }

        if (mTutorialStateNum > Bass3Define.IsTutorialActiveWindow.Length)
        {
            mTutorialStateNum = Bass3Define.IsTutorialActiveWindow.Length;
        }
    }

    public void SetActiveTextUpWindow(bool flag)
    {
        mTextUpWindow.SetActive(flag);
    }

    public void SetActiveTextUnderWindow(bool flag)
    {
        mTextUnderWindow.SetActive(flag);
    }

    /// <summary>
    /// Sets up the upper text window for the current step. With flag false the window, text and
    /// filter are hidden, but the text name is still loaded, the step is recorded and the sub state
    /// still moves to Update; steps use this to close the window while the player must act.
    /// </summary>
    void SubInitializeUpWindow(bool flag)
    {
        SetActiveTextUpWindow(flag);

        // Loads text only for numbers from 0 through TutorialTextNumMax inclusive.
        if ((mTouchTutorialTextNum >= 0) && (mTouchTutorialTextNum <= Bass3Define.TutorialTextNumMax))
        {
            mTutorialUpText.setTextFileName("tutorial/tutorial" + mTouchTutorialTextNum.ToString("D2"), 5);
        }
        mTutorialUpText.gameObject.SetActive(flag);

        mTextUpWindow.SetActive(flag);
        // Records the baseline that the change check in SubUpdate compares against.
        mTutorialStateNumOld = mTutorialStateNum;
        mTouchFilter.SetActive(flag);
        mTutorialSubState = TutorialSubState.TutorialSubUpdate;
    }

    /// <summary>
    /// Lower window version of SubInitializeUpWindow; its range check stops below
    /// TutorialTextNumMax.
    /// </summary>
    void SubInitializeUnderWindow(bool flag)
    {
        SetActiveTextUnderWindow(flag);
        if ((mTouchTutorialTextNum >= 0) && (mTouchTutorialTextNum < Bass3Define.TutorialTextNumMax))
        {
            mTutorialUnderText.setTextFileName("tutorial/tutorial" + mTouchTutorialTextNum.ToString("D2"), 5);
        }
        mTutorialUnderText.gameObject.SetActive(flag);

        mTextUnderWindow.SetActive(flag);
        mTutorialStateNumOld = mTutorialStateNum;
        mTouchFilter.SetActive(flag);
        mTutorialSubState = TutorialSubState.TutorialSubUpdate;
    }


    /// <summary>
    /// Hides the pad, pause button, item effect, fishing and casting buttons, minimap, sonar, item
    /// button, time, back button and equip window, so the tutorial starts from a bare screen; later
    /// steps turn widgets back on one at a time.
    /// </summary>
    void InitializeFishWindow()
    {
        mVirtualPad.SetActive(false);
        mPauseButton.gameObject.SetActive(false);
        mItemEffectEnd.SetActive(false);
        mFishingButton.gameObject.SetActive(false);
        mCastingButton.gameObject.SetActive(false);
        mMinMap.SetActive(false);
        mSonar.SetActive(false);
        mItemButton.gameObject.SetActive(false);
        mTime.SetActive(false);
        mBackBoatButton.gameObject.SetActive(false);

        m_EquipWindow.SetActive(false);
    }

    /// <summary>
    /// Hides the retrieve-phase widgets; callers then turn the line length, and in one step the
    /// action button, back on.
    /// </summary>
    void InitializeRetrieveWindow()
    {
        mTime.SetActive(false);
        mBackCastingButton.gameObject.SetActive(false);
        mActionButton.SetActive(false);
        mAppealFream.SetActive(false);
        mCameraController.SetActive(false);
        mLineLength.SetActive(false);

    }

    /// <summary>
    /// Steers toward the next route point. Example: with nextAngle 200, a new bearing giving
    /// nowAngle 215 and a tutorial angle threshold of 10, the difference is 15, so X becomes 0.25;
    /// a difference of -15 gives -0.25, and any difference within ±10 gives 0. Returns true once
    /// the boat is closer than length to the point.
    /// </summary>
    bool AutoMove(Vector3 boatPos, Vector3 boatForward, Vector3 nextPos, float length)
    {
        Quaternion q = Quaternion.LookRotation(nextPos - boatPos);
        float angleY = q.eulerAngles.y + 180.0f;

        nowAngle = angleY;

        float difAngle = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().angle;
        if ((nowAngle - nextAngle) > difAngle)
        {
            mTutorialAnalogKeyPositionX = 0.25f;
        }
        else if ((nowAngle - nextAngle) < -difAngle)
        {
            mTutorialAnalogKeyPositionX = -0.25f;

        }
        else
        {
            mTutorialAnalogKeyPositionX = 0.0f;

        }

        // Forward stick input is fixed at 1.5 for the whole drive.
        mTutorialAnalogKeyPositionY = 1.5f;

        if (Vector3.Distance(nextPos, boatPos) < length)
        {
            return true;
        }

        return false;
    }

    void AutoMoveCastingPoint()
    {

        // Sets stick X to 0.35 scaled by the width factor, with the sign given by
        // VirtualPad.AutoMoveCastAngleFlag; with ResolutionScale.x 2 the value is 0.7 or -0.7.
        float w = Singleton<AppInfo>.Instance.ResolutionScale.x;
        float h = Singleton<AppInfo>.Instance.ResolutionScale.y;

        if (Singleton<VirtualPad>.Instance.AutoMoveCastAngleFlag == true)
        {
            mTutorialAnalogKeyPositionX = 0.35f * w;
        }
        else
        {
            mTutorialAnalogKeyPositionX = -0.35f * w;
        }
    }

    /// <summary>
    /// Places the arrow parents at layout positions scaled by ResolutionScale. For example, a left
    /// arrow at (100, -50) with scale (1.5, 1.5) lands at (150, -75).
    /// </summary>
    void ArrowPositionSet(Vector2 LeftArrow, Vector2 RightArrow)
    {
        float w = Singleton<AppInfo>.Instance.ResolutionScale.x;
        float h = Singleton<AppInfo>.Instance.ResolutionScale.y;

        ArrowParent0.transform.SetLocalPositionX(LeftArrow.x * w);
        ArrowParent0.transform.SetLocalPositionY(LeftArrow.y * h);

        // A zero right arrow vector means only one arrow is used, so mArrow1 is hidden instead of
        // being moved.
        if (RightArrow.magnitude != 0f)
        {
            ArrowParent1.transform.SetLocalPositionX(RightArrow.x * w);
            ArrowParent1.transform.SetLocalPositionY(RightArrow.y * h);
        }
        else
        {
            mArrow1.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs one frame of the tutorial; each case follows the Init, Update and Next pattern of
    /// TutorialSubState. The notes below cover what each step shows and what ends it.
    /// </summary>
    public void TutorialUpDate()
    {
        //---デバッグ学習用
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            // Keeps the debug markers on the route points each frame; once the move step has
            // destroyed them the list is null, and the check skips this.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
            {
                for (int i = 0; i < Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length; ++i)
                {
                    if (mArrayAutoMoveTestCube != null && mArrayAutoMoveTestCube[i] != null)
                    {
                        mArrayAutoMoveTestCube[i].transform.localPosition = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[i];
                    }
                }
            }
        }
        //-----------------
        switch (mTutorialMainState)
        {
            // First step: shows its text, strips the HUD with InitializeFishWindow, shows the skip
            // button and sets StartTutorialFlag. It ends on a tap.
            case TutorialMainState.TutorialStart:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        // A true entry in IsTutorialActiveWindow selects the upper window; the
                        // table is indexed by the step counter.
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        InitializeFishWindow();
                        mSkipButton.gameObject.SetActive(true);

                        Singleton<GameManager>.Instance.StartTutorialFlag = true;
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        // Hides the fishing button and sonar every frame while waiting, so they
                        // stay hidden whatever else turns them on.
                        mFishingButton.gameObject.SetActive(false);
                        mSonar.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // Shows the title frame, the virtual pad and an arrow at the handle position, with the
            // skip button moved; it ends on a tap.
            case TutorialMainState.TutorialHandleActive:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTitleFream.gameObject.SetActive(true);

                        //Skipボタンの位置を移動
                        Vector2 native = Singleton<AppInfo>.Instance.NativeResolution;
                        // The skip button Y is SkipButtonPosY[1] scaled by native height over
                        // OriginalHeight, so a native height twice OriginalHeight doubles the
                        // offset. Index 1 is used when no instruction frame is shown and index 2
                        // while one is.
                        float yRate = native.y / Bass3Define.OriginalHeight;
                        mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * yRate);

                        mVirtualPad.SetActive(true);
                        
                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Handle;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");
                        mTitle.gameObject.SetActive(true);

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        // The isTutorialArrowPositionSet debug option reapplies the arrow position
                        // every frame, so tuned values show at once.
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Handle;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        mSonar.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mArrow0.gameObject.SetActive(false);
                        break;
                }
                break;
            // Shows the sonar with an arrow pointing at it. From this step on, Update also
            // refreshes sonar icons each frame.
            case TutorialMainState.TutorialSonarActive:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mSonar.SetActive(true);
                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Sonar;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("sonar");
                        // Flips the arrow vertically by negating its Y scale; TutorialTouchFishing
                        // negates it again, which brings back the original orientation.
                        Vector3 tmpSc0 = mArrow0.scale;
                        mArrow0.scale = new Vector3(tmpSc0.x, tmpSc0.y * -1, tmpSc0.z);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Sonar;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mArrow0.gameObject.SetActive(false);
                        break;
                }
                break;
            // Auto-drive step: hides the fish icon in the text window, shows a finger icon over
            // the pad, turns off tap advance and takes the boat's current heading as the first
            // nextAngle.
            case TutorialMainState.TutorialMoveStart:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                            mUpTextFishIcon.gameObject.SetActive(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                            mUnderTextFishIcon.gameObject.SetActive(false);
                        }
                        mFingerIcon.gameObject.SetActive(true);
                        mTitle.gameObject.SetActive(true);

                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        Vector3 nextPos = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[mCountCheckPoint];
                        Quaternion q = Quaternion.LookRotation(nextPos - mBoat.transform.position);
                        float angleY = mBoat.transform.eulerAngles.y;

                        nextAngle = angleY;
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        // Each frame the pad is put into auto move, and the finger follows the
                        // pad's analog point plus resolution-scaled offsets. For example, a point
                        // x of 120 with FingerOffsetX 20 and a width scale of 1.5 puts the finger
                        // at x 150.
                        Singleton<VirtualPad>.Instance.AutoMoveStart();
                        Vector3 analogKeyPoint = Singleton<VirtualPad>.Instance.getAnalogKeyPoint();


                        //Offsetを計算する
                        float scalew = Singleton<AppInfo>.Instance.ResolutionScale.x;
                        float scaleh = Singleton<AppInfo>.Instance.ResolutionScale.y;
                        float addPoint = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetX * scalew;
                        float upDownPoint = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetY * scaleh;
                        float z = mFingerIcon.transform.position.z;
                        Vector3 newPos = new Vector3((analogKeyPoint.x + addPoint), (analogKeyPoint.y + upDownPoint), z);
                        mFingerIcon.transform.localPosition = newPos;

                        nextPos = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[mCountCheckPoint];
                        float nextStateLength = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().NextStateLength;
                        // When the boat is within NextStateLength of its target, the next route
                        // point becomes the target. After the last point the step ends: the fish
                        // icon reappears, the step counter and text number advance and the equip
                        // window is hidden.
                        if (AutoMove
                                (
                                    mBoat.transform.position,
                                    mBoat.transform.forward,
                                    nextPos,
                                    nextStateLength
                                )
                            )
                        {
                            mCountCheckPoint++;

                            if (mCountCheckPoint >= Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length)
                            {
                                mTutorialSubState = TutorialSubState.TutorialSubNext;

                                if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                                {
                                    mUpTextFishIcon.gameObject.SetActive(true);
                                }
                                else
                                {
                                    mUnderTextFishIcon.gameObject.SetActive(true);
                                }

                                mTutorialStateNum++;
                                mTouchTutorialTextNum++;

                                m_EquipWindow.SetActive(false);
                            }
                            else
                            {
                                // The new target's bearing plus 180 degrees becomes nextAngle,
                                // matching how AutoMove computes nowAngle.
                                nextPos = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[mCountCheckPoint];
                                q = Quaternion.LookRotation(nextPos - mBoat.transform.position);
                                angleY = q.eulerAngles.y + 180.0f;
                                nextAngle = angleY;
                            }
                        }

                        break;
                    case TutorialSubState.TutorialSubNext:
                        // Ends the auto-drive: hides the finger, restores tap advance, zeroes the
                        // stick values, stops the boat, ends the pad's auto move and removes the
                        // debug markers.
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mFingerIcon.gameObject.SetActive(false);
                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        mTutorialAnalogKeyPositionX = 0.0f;
                        mTutorialAnalogKeyPositionY = 0.0f;
                        mBoat.stop();
                        Singleton<VirtualPad>.Instance.EndAutoMove();

                        //デバッグ学習用
                        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
                        {
                            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
                            {
                                for (int i = 0; i < Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length; ++i)
                                {
                                    Destroy(mArrayAutoMoveTestCube[i]);


                                }
                                mArrayAutoMoveTestCube.Clear();
                                mArrayAutoMoveTestCube = null;
                            }
                        }
                        break;
                }
                break;
            // Shows the title in the player's language, then saves the fishing button collider and
            // enlarges it so that a touch anywhere on screen hits it.
            case TutorialMainState.TutorialTouchFishing:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTitle.gameObject.SetActive(true);
                        if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                        {
                            mTitle.SetSprite("tu_title_01_en");
                        }
                        else
                        {
                            mTitle.SetSprite("tu_title_01_jp");
                        }

                        mFishingButtonBoxCollider = mFishingButton.gameObject.GetComponent<BoxCollider>();
                        AutoScaleSpriteXY auto = mFishingButton.gameObject.GetComponent<AutoScaleSpriteXY>();
                        Vector2 scale = auto.Scale;
                        // The saved size is the collider size times AutoScaleSpriteXY.Scale, with
                        // depth 0.2; a 100×50 collider with scale (1.5, 1.5) saves 150×75.
                        // castingCoroutine puts this size back when the cast starts.
                        mFishingButtonInitialColliderSize = new Vector3(mFishingButtonBoxCollider.size.x * scale.x, mFishingButtonBoxCollider.size.y * scale.y, 0.2f);
                        mFishingButtonInitialColliderCenter = mFishingButtonBoxCollider.center;
                        mFishingButtonBoxCollider.size = mFishingButtonInitialColliderSize;
                        mFishingButtonBoxCollider.size = new Vector3(100000.0f, 1000000f, 0.2f);

                        Vector3 tmpSc = mArrow0.scale;
                        mArrow0.scale = new Vector3(tmpSc.x, tmpSc.y * -1, tmpSc.z);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_FishingButton;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);

                        m_EquipWindow.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        // Once the boat's speed drops below 0.5, the timer starts at 0 and grows
                        // by 30 per second, so 15 is reached after half a second. After it starts
                        // it keeps counting even if the boat speeds up again, and
                        // mTutorialStopBoatEnd makes the button and arrow appear only once.
                        if (mBoat.getSpeed < 0.5f && mTutorialStopBoatFlag == false)
                        {
                            mTutorialStopBoatFlag = true;
                            mTutorialStopBoatTime = 0.0f;
                        }
                        else
                        {
                            if (mTutorialStopBoatFlag == true)
                            {
                                mTutorialStopBoatTime += (30.0f * Time.deltaTime);
                            }
                        }

                        if (mTutorialStopBoatTime >= 15.0f && mTutorialStopBoatEnd == false)
                        {
                            mTutorialStopBoatEnd = true;
                            mFishingButton.gameObject.SetActive(true);
                            mArrow0.gameObject.SetActive(true);
                        }

                       

                        // The pause button and equip window are forced hidden every frame of this
                        // step.
                        mPauseButton.gameObject.SetActive(false);
                        m_EquipWindow.SetActive(false);
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_FishingButton;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        // Here the counter is raised by castingCoroutine when the fishing button
                        // starts a cast, not by a tap.
                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mFishingButton.gameObject.SetActive(false);
                        mArrow0.gameObject.SetActive(false);
                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        break;
                }
                break;

            // Shows text only, with the casting item button hidden. On leaving, it starts the
            // equip window's button animation and marks the window as opened, so castingCoroutine
            // will not randomize it.
            case TutorialMainState.TutorialUnderwaterCamera:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }
                        mCastingItemButton.gameObject.SetActive(false);

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        mPauseButton.gameObject.SetActive(false);

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;

                        m_LureEquipWindow.startButtonAnimation();
                        mIsOpenLureEquipWindow = true;

                        break;
                }
                break;
            // Shows the equip window, sets both the lure clock and the index to
            // StartLureIconPoint, equips the lure from TutorialLureChangeNum at that index and
            // refreshes fishRangeBox. StartLureIconPoint must be a valid index into that table.
            case TutorialMainState.TutorialLureSelect:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        m_EquipWindow.SetActive(true);
                        mCastingItemButton.gameObject.SetActive(false);
                        countChangeLureTime = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().StartLureIconPoint;
                        countChangeLureNum = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().StartLureIconPoint;

                        int LureChange = Bass3Define.TutorialLureChangeNum[countChangeLureNum];
                        Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)LureChange;
                        m_LureEquipWindow.tutorialChangeLureSerectCursor(LureChange);

                        //ファイト中に反映されている処理
                        Singleton<FishManager>.Instance.fishRangeBox.changeBox();
                        Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        mPauseButton.gameObject.SetActive(false);

                        float lureIconMoveTime = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().LureIconMoveTime;
                        // Example: with LureIconMoveTime 2 and a start of 0, the clock reads 3.2
                        // after 1.6 seconds, giving index 3; at 2.5 seconds it reads 5 and wraps
                        // to index 0.
                        countChangeLureTime += lureIconMoveTime * Time.deltaTime;
                        int nowLureChangeNum = (int)(countChangeLureTime % 5);
                        if (nowLureChangeNum != countChangeLureNum)
                        {
                            countChangeLureNum = nowLureChangeNum;

                            LureChange = Bass3Define.TutorialLureChangeNum[countChangeLureNum];
                            Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)LureChange;
                            m_LureEquipWindow.tutorialChangeLureSerectCursor(LureChange);
                            //ファイト中に反映されている処理
                            Singleton<FishManager>.Instance.fishRangeBox.changeBox();
                            Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;

                        // On leaving, the lure at table index 1 is equipped whatever the cycle
                        // showed, and the equip button's close animation starts.
                        LureChange = Bass3Define.TutorialLureChangeNum[1];
                        Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)LureChange;
                        m_LureEquipWindow.tutorialChangeLureSerectCursor(LureChange);
                        //ファイト中に反映されている処理
                        Singleton<FishManager>.Instance.fishRangeBox.changeBox();
                        Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();

                        m_LureEquipWindow.startLureEquipButtonCloseAnimation();

                        break;
                }
                break;
            // Shows the finger and an arrow at the analog key. Each frame the casting point is
            // auto-moved through the pad and AutoMoveCastingPoint, and the item, casting item,
            // back and pause buttons are hidden. It ends on a tap; leaving zeroes the stick and
            // ends the pad's auto move.
            case TutorialMainState.TutorialCastingPointSelect:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mFingerIcon.gameObject.SetActive(true);
                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_AnalogKey;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        Singleton<VirtualPad>.Instance.AutoMoveCastingPoint();
                        AutoMoveCastingPoint();

                        Vector3 analogKeyPoint = Singleton<VirtualPad>.Instance.getAnalogKeyPoint();

                        //Offsetを計算する
                        float scalew = Singleton<AppInfo>.Instance.ResolutionScale.x;
                        float scaleh = Singleton<AppInfo>.Instance.ResolutionScale.y;
                        float addPoint = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetX * scalew;
                        float upDownPoint = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetY * scaleh;

                        float z = mFingerIcon.transform.position.z;
                        Vector3 newPos = new Vector3((analogKeyPoint.x + addPoint), (analogKeyPoint.y + upDownPoint), z);
                        mFingerIcon.transform.localPosition = newPos;

                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {

                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_AnalogKey;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        mItemButton.gameObject.SetActive(false);
                        mCastingItemButton.gameObject.SetActive(false);
                        mBackBoatButton.gameObject.SetActive(false);

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        mPauseButton.gameObject.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTutorialAnalogKeyPositionX = 0.0f;
                        mTutorialAnalogKeyPositionY = 0.0f;
                        
                        Singleton<VirtualPad>.Instance.EndAutoMove();
                        mFingerIcon.gameObject.SetActive(false);
                        mArrow0.gameObject.SetActive(false);
                        break;
                }
                break;
            // Shows the casting button, title frame, an arrow at the casting button and hides
            // pause; it ends on a tap.
            case TutorialMainState.TutorialCastingPoint:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mCastingButton.gameObject.SetActive(true);
                        mTitleFream.gameObject.SetActive(true);
                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_CastingButton;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");
                        mPauseButton.gameObject.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_CastingButton;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mArrow0.gameObject.SetActive(false);
                        break;
                }
                break;

            // Text windows stay closed and tap advance is off. The casting instruction and its
            // frame are shown, the skip button moves to index 2, and mTutorialCastingFlag stays
            // true until the lure lands.
            case TutorialMainState.TutorialCastingStandby:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mCastingButton.gameObject.SetActive(true);
                        mTitleFream.gameObject.SetActive(true);
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        mArrow0.gameObject.SetActive(true);
                        mInstructionFream.gameObject.SetActive(true);
                        mInstructionText.gameObject.SetActive(true);
                        mInstructionText.setTextFileName(Bass3Define.InstructionTextPass + "casting", 2);

                        //Skipボタンの位置を移動
                        Vector2 native = Singleton<AppInfo>.Instance.NativeResolution;
                        float yRate = native.y / Bass3Define.OriginalHeight;
                        mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[2] * yRate);

                        mTutorialCastingFlag = true;
                        break;
                    case TutorialSubState.TutorialSubUpdate:

                        // Splashdown ends the step. The counter is advanced here because no tap is
                        // involved; the title changes to its second sprite, the instruction is
                        // hidden and the skip button goes back to index 1.
                        if (Singleton<PlayerManager>.Instance.Player.IsSplashdown == true)
                        {
                            mTutorialStateNum++;
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            m_TutorialGUI.SetActive(true);
                            mArrow0.gameObject.SetActive(false);
                            mArrow1.gameObject.SetActive(false);
                            if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                            {
                                mTitle.SetSprite("tu_title_02_en");
                            }
                            else
                            {
                                mTitle.SetSprite("tu_title_02_jp");
                            }

                            mInstructionFream.gameObject.SetActive(false);
                            mInstructionText.gameObject.SetActive(false);


                            //Skipボタンの位置を移動
                            native = Singleton<AppInfo>.Instance.NativeResolution;
                            yRate = native.y / Bass3Define.OriginalHeight;
                            mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * yRate);

                            mTutorialCastingFlag = false;
                        }
                        mPauseButton.gameObject.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mArrow0.gameObject.SetActive(false);
                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        mArrow1.gameObject.SetActive(false);
                        break;
                }
                break;
            case TutorialMainState.TutorialCastingEnd:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        // Shows the retrieve-phase layout with only the line length visible.
                        InitializeRetrieveWindow();
                        mLineLength.SetActive(true);
                        mArrow0.gameObject.SetActive(false);
                        mArrow1.gameObject.SetActive(false);
                        mCameraController.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubUpdate:

                        mCameraController.SetActive(false);
                        // Calls timeUpInit(false) every frame of this and the following
                        // fishing-phase steps.
                        Singleton<FishManager>.Instance.timeUpInit(false);

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            // Uses mTutorialStateNumOld because the counter has already moved, so
                            // the old value still points at the window that is open.
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // Shows the line length and action button, sets the CommonGUI button type to
            // CameraController, points an arrow at the action button, and saves then enlarges the
            // twitch collider. Tap advance is off.
            case TutorialMainState.TutorialLureActionStandby:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        InitializeRetrieveWindow();
                        mLineLength.SetActive(true);
                        mActionButton.gameObject.SetActive(true);

                        Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.CameraController);

                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ActionButton;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");

                        mTwitchButtonBoxCollider = mTwitchButton.gameObject.GetComponent<BoxCollider>();
                        AutoScaleSpriteXY auto = mTwitchButton.gameObject.GetComponent<AutoScaleSpriteXY>();
                        Vector2 scale = auto.Scale;
                        mTwitchButtonInitialColliderSize = new Vector3(mTwitchButtonBoxCollider.size.x * scale.x, mTwitchButtonBoxCollider.size.y * scale.y, 0.2f);
                        mTwitchButtonInitialColliderCenter = mTwitchButtonBoxCollider.center;
                        mTwitchButtonBoxCollider.size = mTwitchButtonInitialColliderSize;
                        mTwitchButtonBoxCollider.size = new Vector3(100000.0f, 1000000f, 0.2f);

                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        Singleton<FishManager>.Instance.timeUpInit(false);

						if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {

                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ActionButton;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        // The step ends when IsActionStart1 is set: the text window closes, the
                        // counter advances and the twitch collider gets its saved size and center
                        // back.
                        if (mIsActionStart1)
                        {
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialStateNum++;
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTwitchButtonBoxCollider.size = mTwitchButtonInitialColliderSize;
                            mTwitchButtonBoxCollider.center = mTwitchButtonInitialColliderCenter;

                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mArrow0.gameObject.SetActive(false);
                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        break;
                }
                break;
            // Text hidden and the appeal frame shown. The step ends once the summary lure's
            // current action is LeeRingAndPause; the player's ReelIn is then turned off.
            case TutorialMainState.TutorialLureActionStart:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mAppealFream.SetActive(true);
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        Singleton<FishManager>.Instance.timeUpInit(false);

                        LureAction lureAction = Singleton<PlayerManager>.Instance.SummaryLure.GetComponent<LureAction>();
                        if (lureAction && lureAction.getCurrentLureAction() == BassLure.ActionType.LeeRingAndPause)
                        {
                            mTutorialStateNum++;
                            Singleton<PlayerManager>.Instance.Player.ReelIn = false;
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // The following three steps are tap-through text steps, with the appeal frame shown in
            // the first two.
            case TutorialMainState.TutorialLureActionEnd:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mAppealFream.SetActive(true);

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        Singleton<FishManager>.Instance.timeUpInit(false);

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            case TutorialMainState.TutorialLureActioLevel:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mAppealFream.SetActive(true);

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        Singleton<FishManager>.Instance.timeUpInit(false);

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            case TutorialMainState.TutorialLureActionStandby2:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        Singleton<FishManager>.Instance.timeUpInit(false);

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // Shows the action instruction, moves the skip button to index 2, turns on the
            // player's ReelIn and makes sure multi-touch is on.
            case TutorialMainState.TutorialLureActionStart2:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mInstructionFream.gameObject.SetActive(true);
                        mInstructionText.gameObject.SetActive(true);
                        mInstructionText.setTextFileName(Bass3Define.InstructionTextPass + "action", 2);

                        //Skipボタンの位置を移動
                        Vector2 native = Singleton<AppInfo>.Instance.NativeResolution;
                        float yRate = native.y / Bass3Define.OriginalHeight;
                        mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[2] * yRate);

                        Singleton<PlayerManager>.Instance.Player.ReelIn = true;
						mTouchFilterFlag = false;
						Input.multiTouchEnabled = true;
						Singleton<FishManager>.Instance.timeUpInit(false);
						break;
                    case TutorialSubState.TutorialSubUpdate:
                        // Ends only once both IsFishOnMessageEnd and IsPerfect have been set
                        // through their properties.
                        if (mIsFishOnMessageEnd && mIsPerfect)
                        {
                            mTutorialStateNum++;
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = true;
                        break;
                }
                break;
            // Registers the fight fish, and the underwater fight camera when present (with
            // "FogOnCamera" passed to addNotObject), with PauseManager and then starts the pause.
            // Reel and rod buttons are hidden, the title changes to its third sprite and the rod
            // effect is set to 0, which equals RodEffectOff.
            case TutorialMainState.TutorialFishOn:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        Singleton<PauseManager>.Instance.addParentObject(Singleton<FishManager>.Instance.FightFish);
                        if(Singleton<StageCameraManager>.Instance.UnderwaterFightCamera != null)
						{
							Singleton<PauseManager>.Instance.addParentObject(Singleton<StageCameraManager>.Instance.UnderwaterFightCamera);
							Singleton<PauseManager>.Instance.addNotObject(Singleton<StageCameraManager>.Instance.UnderwaterFightCamera, "FogOnCamera");
						}

						Singleton<PauseManager>.Instance.startPause();


                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        DrawReelButton(false);
                        if (mRodButton != null)
                        {
                            if (mRodButton.gameObject.activeSelf)
                            {
                                mRodButton.gameObject.SetActive(false);
                            }
                        }
                        if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                        {
                            mTitle.SetSprite("tu_title_03_en");
                        }
                        else
                        {
                            mTitle.SetSprite("tu_title_03_jp");
                        }

                        mInstructionFream.gameObject.SetActive(false);
                        mInstructionText.gameObject.SetActive(false);

                        // Multi-touch stays off until TutorialFishingFree turns it back on.
                        Input.multiTouchEnabled = false;

                        //Skipボタンの位置を移動
                        Vector2 native = Singleton<AppInfo>.Instance.NativeResolution;
                        float yRate = native.y / Bass3Define.OriginalHeight;
                        mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * yRate);

                        mRodEffectFlag = 0;

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        // While waiting for the tap, the reel button, life gauge, tension gauge
                        // and rod button are kept hidden every frame.
                        DrawReelButton(false);
                        DrawFishLifeGauge(false);
                        DrawTensionGauge(false);
                        if (mRodButton != null)
                        {
                            if (mRodButton.gameObject.activeSelf)
                            {
                                mRodButton.gameObject.SetActive(false);
                            }
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        break;
                }
                break;
            // Shows the reel and rod buttons, saves then enlarges the reel collider and points an
            // arrow at it. Tap advance is off.
            case TutorialMainState.TutorialTouchReelStandby:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);

                        DrawReelButton(true);
                        mRodButton.gameObject.SetActive(true);

                        mReelButtonBoxCollider = mReelButton.gameObject.GetComponent<BoxCollider>();
                        AutoScaleSpriteXY auto = mReelButton.gameObject.GetComponent<AutoScaleSpriteXY>();
                        Vector2 scale = auto.Scale;
                        mReelButtonInitialColliderSize = new Vector3(mReelButtonBoxCollider.size.x, mReelButtonBoxCollider.size.y, 0.2f);
                        mReelButtonInitialColliderCenter = mReelButtonBoxCollider.center;
                        mReelButtonBoxCollider.size = mReelButtonInitialColliderSize;
                        mReelButtonBoxCollider.size = new Vector3(100000.0f, 1000000f, 0.2f);

                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ReelButton;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");


                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ReelButton;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }


                        // Ends once IsReelIn is set: the reel collider is restored and then
                        // disabled until TutorialFishingFree enables it again, and the counter
                        // advances with the filter shown.
                        if (mIsReelIn)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mReelButtonBoxCollider.size = mReelButtonInitialColliderSize;
                            mReelButtonBoxCollider.center = mReelButtonInitialColliderCenter;
                            mReelButtonBoxCollider.enabled = false;

                            mTouchTutorialTextNum++;

                            mArrow0.gameObject.SetActive(false);


                            mTutorialStateNum++;
                            mTouchFilter.SetActive(true);
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        break;
                }
                break;
            // Shows the life gauge with the rod button and waits for endScaleAnimation to set
            // mEndScaleAnimation.
            case TutorialMainState.TutorialTouchReel:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        mRodButton.gameObject.SetActive(true);

                        DrawFishLifeGauge(true);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (mEndScaleAnimation)
                        {
                            mTouchFilter.SetActive(true);

                            mTutorialStateNum++;
                            mTutorialSubState = TutorialSubState.TutorialSubNext;

                            // The pause is ended, each active evaluation, combo, reel rotation and
                            // common GUI object is registered with addParentObject, and only then
                            // is the pause started again.
                            Singleton<PauseManager>.Instance.endPause();
                            if (mEvaluation != null)
                            {
                                if (mEvaluation.gameObject.activeSelf)
                                {
                                    Singleton<PauseManager>.Instance.addParentObject(mEvaluation.gameObject);
                                }
                            }
                            if (mComboUI != null)
                            {
                                if (mComboUI.activeSelf)
                                {
                                    Singleton<PauseManager>.Instance.addParentObject(mComboUI);
                                }
                            }
                            if (mReelRotation != null)
                            {
                                if (mReelRotation.activeSelf)
                                {
                                    Singleton<PauseManager>.Instance.addParentObject(mReelRotation);
                                }
                            }
                            if (m_CommonGUI.gameObject != null)
                            {
                                if (m_CommonGUI.gameObject.activeSelf)
                                {
                                    Singleton<PauseManager>.Instance.addParentObject(m_CommonGUI.gameObject);
                                }
                            }
                            Singleton<PauseManager>.Instance.startPause();
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // Tap step with an arrow at the perfect position.
            case TutorialMainState.TutorialTouchReelPerfect:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Perfect;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Perfect;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        break;
                }
                break;
            // TutorialHook and TutorialHook2 have the same setup, with the tension gauge shown and
            // an arrow at the hook position; they are two tap steps in a row, each with its own
            // text.
            case TutorialMainState.TutorialHook:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");

                        DrawTensionGauge(true);

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        break;
                }
                break;
            case TutorialMainState.TutorialHook2:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        mArrow0.gameObject.SetActive(true);
                        Vector2 LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
                        Vector2 RightArrow = Vector2.zero;
                        ArrowPositionSet(LeftArrow, RightArrow);
                        mAnimatorArrowParent0.Play("default");

                        DrawTensionGauge(true);

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            LeftArrow = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
                            RightArrow = Vector2.zero;
                            ArrowPositionSet(LeftArrow, RightArrow);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        break;
                }
                break;
            // Shows both arrows at the rod positions and the rod button, and turns the rod effect
            // on. Leaving sets mTutorialJump, ends the pause and hides both arrows.
            case TutorialMainState.TutorialRod:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        mArrow0.gameObject.SetActive(true);
                        mArrow1.gameObject.SetActive(true);
                        Vector2 AnalogKeyPoint_Rod_Left = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Left;
                        Vector2 AnalogKeyPoint_Rod_Right = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Right;
                        ArrowPositionSet(AnalogKeyPoint_Rod_Left, AnalogKeyPoint_Rod_Right);
                        mAnimatorArrowParent0.Play("default");
                        mAnimatorArrowParent1.Play("default");


                        mRodButton.gameObject.SetActive(true);

                        mRodEffectFlag = (int)RodEffectFlag.RodEffectOn;
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            AnalogKeyPoint_Rod_Left = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Left;
                            AnalogKeyPoint_Rod_Right = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Right;
                            ArrowPositionSet(AnalogKeyPoint_Rod_Left, AnalogKeyPoint_Rod_Right);
                        }
                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;


                        mTutorialJump = true;

                        Singleton<PauseManager>.Instance.endPause();

                        mArrow0.gameObject.SetActive(false);
                        mArrow1.gameObject.SetActive(false);
                        break;
                }
                break;

            // Text hidden and rod effect off. The step ends when TutorialJumpPause is set through
            // its property; the pause then starts, the counter advances and mTutorialJump is
            // cleared.
            case TutorialMainState.TutorialJanp:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mTouchFilterFlag = false;
                        mRodEffectFlag = (int)RodEffectFlag.RodEffectOff;

                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (mTutorialJumpPause)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            Singleton<PauseManager>.Instance.startPause();
                            mTutorialStateNum++;

                            mTutorialJump = false;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        break;
                }
                break;
            // Shows both arrows at the jump rod positions; the tap that ends the step also ends
            // the pause and closes the window found through the old step value.
            case TutorialMainState.TutorialJanpPause:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        mArrow0.gameObject.SetActive(true);
                        mArrow1.gameObject.SetActive(true);
                        Vector2 AnalogKeyPoint_JumpRod_Left = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Left;
                        Vector2 AnalogKeyPoint_JumpRod_Right = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Right;
                        ArrowPositionSet(AnalogKeyPoint_JumpRod_Left, AnalogKeyPoint_JumpRod_Right);
                        mAnimatorArrowParent0.Play("default");
                        mAnimatorArrowParent1.Play("default");
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet)
                        {
                            AnalogKeyPoint_JumpRod_Left = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Left;
                            AnalogKeyPoint_JumpRod_Right = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Right;
                            ArrowPositionSet(AnalogKeyPoint_JumpRod_Left, AnalogKeyPoint_JumpRod_Right);
                        }

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            Singleton<PauseManager>.Instance.endPause();
                            mArrow0.gameObject.SetActive(false);
                            mArrow1.gameObject.SetActive(false);
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        break;
                }
                break;
            // Text hidden. When TutorialJumpEnd is set, the pause starts and the window for the
            // old step value reopens, and the step moves straight to Next without changing the
            // counter.
            case TutorialMainState.TutorialFishingStandby:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (mTutorialJumpEnd)
                        {
                            Singleton<PauseManager>.Instance.startPause();

                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true)
                            {
                                SubInitializeUpWindow(true);
                            }
                            else
                            {
                                SubInitializeUnderWindow(true);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        break;
                }
                break;
            case TutorialMainState.TutorialFishingFree:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:

                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        // Re-enables the reel collider disabled in TutorialTouchReelStandby and
                        // turns multi-touch back on.
                        mReelButtonBoxCollider.enabled = true;
                        Input.multiTouchEnabled = true;
                        break;
                    case TutorialSubState.TutorialSubUpdate:

                        // The tap that ends this step also ends the pause, sets the rod effect to
                        // default, marks tutorial fishing as started and forces IsActionStart1 to
                        // true.
                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            Singleton<PauseManager>.Instance.endPause();
                            if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                            {
                                SubInitializeUpWindow(false);
                            }
                            else
                            {
                                SubInitializeUnderWindow(false);
                            }

                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;

                            mRodEffectFlag = (int)RodEffectFlag.RodEffectDefault;
                            mIsTutorialFishing = true;
                            if(!Singleton<InGameGUIManager>.Instance.IsActionStart1)
							{
                                Singleton<InGameGUIManager>.Instance.IsActionStart1 = true;
                            }
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // Shows the fight instruction and moves the skip button to index 2. Each frame the
            // landing result's experience, coin and next widgets are hidden, and the step ends
            // when TutorialLanding is set.
            case TutorialMainState.TutorialFishing:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(false);
                        }
                        else
                        {
                            SubInitializeUnderWindow(false);
                        }

                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);

                        mInstructionFream.gameObject.SetActive(true);
                        mInstructionText.gameObject.SetActive(true);
                        mInstructionText.setTextFileName(Bass3Define.InstructionTextPass + "fight", 2);

                        //Skipボタンの位置を移動
                        Vector2 native = Singleton<AppInfo>.Instance.NativeResolution;
                        float yRate = native.y / Bass3Define.OriginalHeight;
                        mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[2] * yRate);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        DrawTutorialLanding();

                        if (TutorialLanding == true)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        break;
                }
                break;
            // Tap step that hides the instruction and moves the skip button back to index 1.
            case TutorialMainState.TutorialLanding:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }

                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);

                        mInstructionFream.gameObject.SetActive(false);
                        mInstructionText.gameObject.SetActive(false);

                        //Skipボタンの位置を移動
                        Vector2 native = Singleton<AppInfo>.Instance.NativeResolution;
                        float yRate = native.y / Bass3Define.OriginalHeight;
                        mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * yRate);
                        break;
                    case TutorialSubState.TutorialSubUpdate:
                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                            mTouchTutorialTextNum++;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        mTutorialMainState++;

                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);
                        break;
                }
                break;
            // Final tap step. Its Next case does not advance the main state; it completes the
            // tutorial instead.
            case TutorialMainState.TutorialEnd:
                switch (mTutorialSubState)
                {
                    case TutorialSubState.TutorialSubInit:
                        if (Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true)
                        {
                            SubInitializeUpWindow(true);
                        }
                        else
                        {
                            SubInitializeUnderWindow(true);
                        }


                        mTouchFilterFlag = true;
                        mTouchFilter.SetActive(true);
                        break;
                    case TutorialSubState.TutorialSubUpdate:

                        if (mTutorialStateNum != mTutorialStateNumOld)
                        {
                            mTutorialSubState = TutorialSubState.TutorialSubNext;
                        }
                        break;
                    case TutorialSubState.TutorialSubNext:
                        // The main state stays at TutorialEnd; clearing IsTutorialStartFlag below
                        // is what keeps Update from calling TutorialUpDate again.
                        mTutorialSubState = TutorialSubState.TutorialSubInit;
                        
                        mTouchFilterFlag = false;
                        mTouchFilter.SetActive(false);

                        // Logs completion and clears StartTutorialFlag only when
                        // StartPlaceTutorialFlag is set; FirstStart is saved in every case before
                        // the main menu load is requested.
                        if(Singleton<GameManager>.Instance.StartPlaceTutorialFlag == true)
						{
							Singleton<GameManager>.Instance.StartTutorialFlag = false;
							GoogleAnalyticsV3.instance.LogEvent("First", "TutorialComplete", "Label", 0);
						}
						Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
						Singleton<GameManager>.Instance.Save();
						Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
                        Singleton<GameManager>.Instance.IsTutorialStartFlag = false;

						break;
                }
                break;
        }
    }

    /// <summary>
    /// Hides the touch filter while the skip confirmation is open.
    /// </summary>
    void SkipTutorial()
    {
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mTouchFilter.SetActive(false);
        mSkipConfirmationGUI.SetActive(true);
    }

    /// <summary>
    /// Confirms the skip: saves FirstStart and requests the main menu load, then logs a cancel
    /// event when StartPlaceTutorialFlag is set.
    /// </summary>
    public void TouchYesButton()
    {
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
		Singleton<GameManager>.Instance.Save();
        //シーン読み込み
        Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
        if (Singleton<GameManager>.Instance.StartPlaceTutorialFlag == true)
        {
            Singleton<GameManager>.Instance.StartTutorialFlag = false;
            GoogleAnalyticsV3.instance.LogEvent("First", "TutorialCancel", "Label", 0);
        }
	}

    public void TouchNoButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        // The filter reappears only if the current step allows tap advance.
        mTouchFilter.SetActive(mTouchFilterFlag);
        mSkipConfirmationGUI.SetActive(false);
    }

    /// <summary>
    /// Sets the flag TutorialTouchReel waits on; nothing in this class clears it.
    /// </summary>
    void endScaleAnimation()
    {
        mEndScaleAnimation = true;
    }

    /// <summary>
    /// Shows or hides the reel button and both of its emission sprites together.
    /// </summary>
    void DrawReelButton(bool flag)
    {
        mReelButton.gameObject.SetActive(flag);
        mReelButtonEmissionIcon.gameObject.SetActive(flag);
        mReelButtonEmission.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Shows or hides the frame, bar and icon of the fish life gauge together.
    /// </summary>
    void DrawFishLifeGauge(bool flag)
    {
        mFishLifeGaugeFrame.gameObject.SetActive(flag);
        mFishLifeGauge.gameObject.SetActive(flag);
        mFishLifeGaugeIcon.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Shows or hides the four parts of the tension gauge together.
    /// </summary>
    void DrawTensionGauge(bool flag)
    {
        mTensionGaugeFream.gameObject.SetActive(flag);
        mTensionGauge.gameObject.SetActive(flag);
        mTensionGaugeHook.gameObject.SetActive(flag);
        mTensionGaugeOverLay.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Hides the experience, coin and next button widgets of the landing result.
    /// </summary>
    void DrawTutorialLanding()
    {
        mExpText.gameObject.SetActive(false);
        mExpNum.gameObject.SetActive(false);
        mExpLine.gameObject.SetActive(false);
        mCoinIcon.gameObject.SetActive(false);
        mCoinNum.gameObject.SetActive(false);
        mCoinLine.gameObject.SetActive(false);
        mNextButton.gameObject.SetActive(false);
    }

    public TutorialMainState getTutorialMainState
    {
        get { return mTutorialMainState; }
    }

    /// <summary>
    /// Current tutorial stick values, written by AutoMove and AutoMoveCastingPoint and reset to 0
    /// when the driving steps end.
    /// </summary>
    public float TutorialAnalogKeyPositionX
    {
        get { return mTutorialAnalogKeyPositionX; }
    }

    public float TutorialAnalogKeyPositionY
    {
        get { return mTutorialAnalogKeyPositionY; }
    }

    /// <summary>
    /// Setting this ends TutorialLureActionStandby; TutorialFishingFree also forces it to true.
    /// </summary>
    public bool IsActionStart1
    {
        get { return mIsActionStart1; }
        set { mIsActionStart1 = value; }
    }

    /// <summary>
    /// IsFishOnMessageEnd and IsPerfect must both be true to leave TutorialLureActionStart2.
    /// </summary>
    public bool IsFishOnMessageEnd
    {
        get { return mIsFishOnMessageEnd; }
        set { mIsFishOnMessageEnd = value; }
    }

    /// <summary>
    /// Set to true in TutorialFishingFree; nothing in this class reads it.
    /// </summary>
    public bool IsTutorialFishing
    {
        get { return mIsTutorialFishing; }
        set { mIsTutorialFishing = value; }
    }

    public bool IsPerfect
    {
        get { return mIsPerfect; }
        set { mIsPerfect = value; }
    }

    /// <summary>
    /// Setting this ends TutorialTouchReelStandby.
    /// </summary>
    public bool IsReelIn
    {
        get { return mIsReelIn; }
        set { mIsReelIn = value; }
    }

    /// <summary>
    /// Set to true when TutorialRod ends and cleared when TutorialJanp sees TutorialJumpPause.
    /// </summary>
    public bool TutorialJump
    {
        get { return mTutorialJump; }
        set { mTutorialJump = value; }
    }

    /// <summary>
    /// Setting this ends TutorialJanp.
    /// </summary>
    public bool TutorialJumpPause
    {
        get { return mTutorialJumpPause; }
        set { mTutorialJumpPause = value; }
    }

    /// <summary>
    /// Setting this ends TutorialFishingStandby.
    /// </summary>
    public bool TutorialJumpEnd
    {
        get { return mTutorialJumpEnd; }
        set { mTutorialJumpEnd = value; }
    }

    /// <summary>
    /// Setting this ends TutorialFishing.
    /// </summary>
    public bool TutorialLanding
    {
        get { return mTutorialLanding; }
        set { mTutorialLanding = value; }
    }

    /// <summary>
    /// Current RodEffectFlag value as an int.
    /// </summary>
    public int GetRodEffectFlag
    {
        get { return mRodEffectFlag; }
    }

    /// <summary>
    /// True only from the start of TutorialCastingStandby until the lure lands.
    /// </summary>
    public bool TutorialCastingFlag
    {
        get { return mTutorialCastingFlag; }
    }

    /// <summary>
    /// Shows or hides the fight GUI root and the line length together; the resume paths pass true.
    /// </summary>
    public void HookOffGUI(bool flag)
    {
        mFightGUI.SetActive(flag);
        mLineLength.SetActive(flag);
    }

    /// <summary>
    /// Fills the hook-off panel. The fish type's int in two digits picks the name file, so type 3
    /// loads "common/fish_name_03", and the hook-off length is divided by Bass3Define.OneInch when
    /// CheckLanguage is true.
    /// </summary>
    public void DrawHookOffReward()
    {
        mHookOffReward.SetActive(true);

		//魚の名前と獲得ポイント取得
		mHookOffFishName.setTextFileName("common/fish_name_" + ((int)Singleton<FishManager>.Instance.FightFishGameObject.getFishType()).ToString("D2"), 0);
		float length = Singleton<FishManager>.Instance.FightFishGameObject.HookOffLength;
        if (Singleton<GameManager>.Instance.CheckLanguage())
        {
            length /= Bass3Define.OneInch;
        }
        // Two decimals: a length of 35.456 shows as "35.46".
        mHookOffFishSize.text = length.ToString("f2");
        // The SizeType int indexes this array, so a value of 1 selects the sprite
        // "g_fishsize_big".
        string[] fishSizeImageString = { "monster", "big", "middle", "small" };
        mHookOffFishSizeImage.SetSprite("g_fishsize_" + fishSizeImageString[(int)Singleton<FishManager>.Instance.FightFishGameObject.SizeType]);

        mRewardState = RewardState.HookOff;
    }

    /// <summary>
    /// Hides the hook-off panel and shows the ad, only while RewardIsReady is true.
    /// </summary>
    public void LookMovieReward()
    {
        if (mRewardIsReadyFlag == true)
        {
            mHookOffReward.SetActive(false);
            AdmobRewardManager.Instance.Show();
        }
    }

    /// <summary>
    /// Restarts the fight after a watched ad: counts the restart, ends the pause, restarts the
    /// timer and camera movement, resets the reward camera, reopens the fight GUI, retrieve panel
    /// and line length, and lets the fish reset itself with LookMovieInit.
    /// </summary>
    public void LookEndMovie()
    {
        mReStartFightNum++;

        Singleton<PauseManager>.Instance.endPause();
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        mCameraController.SetActive(true);
        Singleton<StageCameraManager>.Instance.InitMoveTime();
        Singleton<StageCameraManager>.Instance.RewardsUnderwaterFightCamera.ResetRetryCamera();
        Singleton<StageCameraManager>.Instance.SetRewardsUnderwaterFightCameraMode(UnderwaterFightCamera.Phase.FightMove);   // 再開したファイトを映す (HookOffMove のままだと再びポーズする)

        mHookOffReward.SetActive(false);
        mFightGUI.SetActive(true);
        ChangeRetrieveGUI();
        mLineLength.SetActive(true);

        Singleton<FishManager>.Instance.FightFishGameObject.LookMovieInit();
    }

    /// <summary>
    /// Declines the hook-off ad. Unless ads are switched off, a rectangle ad opens, the timer stops
    /// and closeRectangle is registered as the callback that resumes play later, with the close
    /// button shown when the rectangle is not displayed. With ads off, play resumes at once through
    /// the same steps as closeRectangle, apart from the close button.
    /// </summary>
    public void NotLookMovieReward()
    {
        if (!Singleton<GameManager>.Instance.IsAdNoDisplay)
        {
            Singleton<GameManager>.Instance.OpenRectangle();
            if (!TormeToRectangle.Instance.IsDisplay)
            {
                mBackRectangle.gameObject.SetActive(true);
            }

            Singleton<StageFlow>.Instance.IsTimeTimer = false;

            // closeRectangle is named by string, so renaming it breaks this callback.
            TormeToRectangle.Instance.SetSendObject(this.gameObject, "closeRectangle");


        }
        else
        {
            Singleton<PauseManager>.Instance.endPause();
            Singleton<StageFlow>.Instance.IsTimeTimer = true;
            Singleton<StageCameraManager>.Instance.InitMoveTime();
            HookOffGUI(true);
            Singleton<FishManager>.Instance.FightFishGameObject.NotLookMovie();
            Singleton<InGameGUIManager>.Instance.closeCastingCancel();

            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
                {
                    Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
                    Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
                }
                else
                {
                    Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
                }
            }
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
            {

                Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
                Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);

            }
        }

        // The hook-off panel is hidden in both branches.
        mHookOffReward.SetActive(false);
    }

    /// <summary>
    /// Fades out and calls FadeOutFailureMovieReward by name when the fade ends.
    /// </summary>
    public void FailureMovieReward()
    {
        Singleton<Fade>.Instance.FadeOut(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "FadeOutFailureMovieReward");
    }

    public void FadeOutFailureMovieReward()
    {
        // Resumes through closeRectangle while the screen is dark, then fades back in.
        closeRectangle();
        Singleton<Fade>.Instance.FadeIn();
    }

    /// <summary>
    /// Resumes play after the hook-off choice: ends the pause, hides the close button, restarts the
    /// timer and camera movement, shows the fight GUI, tells the fish it was not watched and
    /// cancels casting through RetrieveGUI.
    /// </summary>
    public void closeRectangle()
    {
        Singleton<PauseManager>.Instance.endPause();
        mBackRectangle.SetActive(false);
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        Singleton<StageCameraManager>.Instance.InitMoveTime();
        HookOffGUI(true);
        Singleton<FishManager>.Instance.FightFishGameObject.NotLookMovie();
        Singleton<InGameGUIManager>.Instance.closeCastingCancel();

        // Restores the mode's HUD: VS missions and tournaments show MissionMoveGUI and the NPC
        // fish icons, and other missions show the solo mission UI. Other modes restore nothing
        // here.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
        {
            if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
            {
                Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
                Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
            }
            else
            {
                Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
            }
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {

            Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
            Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);

        }
    }

    /// <summary>
    /// Hides the mission move GUI, the boat move root and the common GUI.
    /// </summary>
    public void DeleteGUI()
    {
        Singleton<MissionMoveGUI>.Instance.RenderEnabled(false);
        m_BoatMoveGUI.SetActive(false);
        m_CommonGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// A shorter resume than closeRectangle: it neither restarts the timer nor restores the mode's
    /// HUD, and it hides the hook-off panel.
    /// </summary>
    public void NotCoveredFishType()
    {
        Singleton<PauseManager>.Instance.endPause();
        Singleton<StageCameraManager>.Instance.InitMoveTime();
        HookOffGUI(true);
        Singleton<FishManager>.Instance.FightFishGameObject.NotLookMovie();
        Singleton<InGameGUIManager>.Instance.closeCastingCancel();

        mHookOffReward.SetActive(false);
    }

    public bool RewardIsReady
    {
        get { return mRewardIsReadyFlag; }
        set { mRewardIsReadyFlag = value; }
    }

    /// <summary>
    /// Reads AdmobRewardManager.IsLode live on each access, unlike RewardIsReady, which is a stored
    /// flag.
    /// </summary>
    public bool GetRewardFlag
    {
        get { return AdmobRewardManager.Instance.IsLode; }
    }

    public RewardState SetGetRewardState
    {
        get { return mRewardState; }
        set { mRewardState = value; }
    }

	public GameObject LogGUI
	{
		get
		{
			return m_LogGUI;
		}
	}

	/// <summary>
    /// 画面暗転開始。
    /// </summary>
    public void FadeOut()
    {
        // iTween drives the filter alpha from 0 to FilterAlphaRate with a time of 0, so no fade is
        // visible. ignoretimescale keeps it running after DrawTimeUpMovieButton freezes time right
        // after this call; the callbacks are found by name on this object.
        Hashtable ht_fade = new Hashtable();

        ht_fade.Add("from", 0.0f);
        ht_fade.Add("to", Bass3Define.FilterAlphaRate);

        ht_fade.Add("time", 0f);
        ht_fade.Add("ignoretimescale", true);

        ht_fade.Add("oncompletetarget", gameObject);
        ht_fade.Add("onupdate", "UpdateFade");
        ht_fade.Add("oncomplete", "CompleteFadeOut");

        iTween.ValueTo(gameObject, ht_fade);
        filter.SetActive(true);
    }

    /// <summary>
    /// フェードスピード変更コールバック。
    /// </summary>
    private void UpdateFade(float alpha)
    {
        // Color is a struct, so the alpha is changed on a copy that is then written back;
        // Renderer.material gives this renderer its own material instance.
        Color color = filter.GetComponent<Renderer>().material.color;
        color.a = alpha;
        filter.GetComponent<Renderer>().material.color = color;
    }

    /// <summary>
    /// Darkens the screen and shows the time extension buttons. The button sprite is the extension
    /// time name plus a language suffix, so free fishing in Japanese uses ExtensionTime_60 +
    /// FileName_jp and other modes use ExtensionTime_30.
    /// </summary>
    public void DrawTimeUpMovieButton()
    {

        FadeOut();

        string extenTime = string.Empty;
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
        {
            extenTime = Bass3Define.ExtensionTime_60;
        }
        else
        {
            extenTime = Bass3Define.ExtensionTime_30;
        }

        if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
        {
            extenTime += Bass3Define.FileName_jp;
        }
        else
        {
            extenTime += Bass3Define.FileName_en;
        }

        mTimeUpLookButton.SetSprite(extenTime);

        mTimeUpLookButton.gameObject.SetActive(true);
        mNotTimeUpLookButton.gameObject.SetActive(true);

        // Stops reeling, then freezes scaled time; NotLookTimeUpMovie or DrawReStartMessage set
        // timeScale back to 1.
        Singleton<PlayerManager>.Instance.Player.ReelIn = false;

        Time.timeScale = 0f;

    }

    /// <summary>
    /// Opens the extension confirmation dialog only.
    /// </summary>
    public void LookTimeUpMovie()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mExtendTimeConfirmationGUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Declines the extension: restores time, hides the buttons and filter, resets the mode's end
    /// animation, calls timeUpInit(true) and restarts the timer.
    /// </summary>
    public void NotLookTimeUpMovie()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Time.timeScale = 1f;
        HideTimeUpMovieButton();
        EndAnimationInit();
        Singleton<FishManager>.Instance.timeUpInit(true);
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
    }

    /// <summary>
    /// Accepts the extension: hides the buttons and dialog and resets the end screen of the current
    /// mode, missions using TimeUpAlphaAnime and free fishing using FishingEndGUI. The pause button
    /// collider stays off until ReStartAlphaBouncingEnd.
    /// </summary>
    public void DecideLookTimeUpMovie()
    {
        HideTimeUpMovieButton();
        mExtendTimeConfirmationGUI.gameObject.SetActive(false);
        if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
        {
            mTimeUpAlphaAnime.ReStartInit();
            mTimeUpAlphaAnime.gameObject.SetActive(false);
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
        {
            mFishingEndGUI.ReStartInit();
            mFishingEndGUI.gameObject.SetActive(false);
        }
        mPouseButtonBoxCollider.enabled = false;

        if (mRewardIsReadyFlag == true)
        {
            AdmobRewardManager.Instance.Show();
			
		}
    }

    public void DecideNotLookTimeUpMovie()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        mExtendTimeConfirmationGUI.gameObject.SetActive(false);
    }

    public void HideTimeUpMovieButton()
    {
        mTimeUpLookButton.gameObject.SetActive(false);
        mNotTimeUpLookButton.gameObject.SetActive(false);
        filter.SetActive(false);
    }

    /// <summary>
    /// Restores normal time and shows every restart message object.
    /// </summary>
    public void DrawReStartMessage()
    {
        Time.timeScale = 1f;

        for (int i = 0; i < m_ReStartAlphaBouncing.Length; ++i)
        {
            m_ReStartAlphaBouncing[i].gameObject.SetActive(true);
        }
    }

    public void ReStartScaleBouncingStart()
    {
        // Calls ReStartAlphaBouncingStart by name after 2 seconds; Invoke counts scaled time.
        Invoke("ReStartAlphaBouncingStart", 2.0f);
    }

    public void ReStartAlphaBouncingStart()
    {
        for (int i = 0; i < m_ReStartAlphaBouncing.Length; ++i)
        {
            m_ReStartAlphaBouncing[i].StartAnimation();
        }
    }

    /// <summary>
    /// Finishes a time extension: re-enables the pause button, restarts the timer, sets item flag
    /// ItemFlags[9], then extends the time before ReStartInit. The retrieve panel reopens if
    /// requested, the restart objects are hidden and IsTimeUpFlag is cleared.
    /// </summary>
    public void ReStartAlphaBouncingEnd()
    {
        mPouseButtonBoxCollider.enabled = true;

        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        Singleton<ItemManager>.Instance.FlagOn(Bass3Define.ItemFlags[9]);
        mTimeManage.TimeExtension();

        mTimeManage.ReStartInit();

        if(mRetrieveGUIDrawFlag == true)
        {
            ChangeRetrieveGUI();
            mRetrieveGUIDrawFlag = false;
        }
        for (int i = 0; i < m_ReStartAlphaBouncing.Length; ++i)
        {
            m_ReStartAlphaBouncing[i].gameObject.SetActive(false);
        }

        Singleton<GameManager>.Instance.IsTimeUpFlag = false;
    }

    /// <summary>
    /// Resets the end animation of the current mode; modes other than mission and free fishing do
    /// nothing.
    /// </summary>
    public void EndAnimationInit()
    {
        if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
        {
            mTimeUpAlphaAnime.EndAnimationInit();
        }
        else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
        {
            mFishingEndGUI.EndAnimationInit();
        }
        
    }

    public bool RetrieveGUIDrawFlag
    {
        get { return mRetrieveGUIDrawFlag; }
        set { mRetrieveGUIDrawFlag = value; }
    }

    /// <summary>
    /// Restart limit set in the inspector.
    /// </summary>
    public int GetReStartFightMaxNum
    {
        get { return mReStartFightMaxNum; }
    }

    public int ReStartFightNum
    {
        get { return mReStartFightNum; }
        set { mReStartFightNum = value; }
    }

    /// <summary>
    /// Stored flag with no logic here; other code reads and writes it.
    /// </summary>
    public bool FightEndTouchFlag
	{
		get { return mFightEndTouchFlag; }
		set { mFightEndTouchFlag = value; }
    }

}
