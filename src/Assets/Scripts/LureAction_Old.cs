/*
 * Runs a fishing lure's motion in the water each frame through a state machine held in
 * mBassLureState. Public calls such as startLureAction, resetLureAction and fishingLureAction set
 * a state, and Update moves it on from setup and splash-down into paired input and retrieve
 * phases. The lure's target position is CastingInfo.lurePos, taken from PlayerManager. The phase
 * methods raise and lower it using per-lure-type columns of the speed, depth and rotation tables,
 * and they turn the transform's pitch, yaw and swing directly. Two counters, mLureCount and
 * mRotationAxisYZPower, climb while the retrieve moves and decay while it waits; they decide when
 * the nose tips and how hard the body swings. Update also switches between the surface and
 * underwater fight cameras by the lure's height.
 */
using UnityEngine;

public class LureAction_Old : MonoBehaviour
{
    /// <summary>
    /// Seconds since the last camera switch. Update only switches again once this reaches
    /// WaitCameraChangeTime, so a lure bobbing around CameraChangePos cannot flip cameras every
    /// frame.
    /// </summary>
    private float cameraChangeTimer = 0.0f;
    /// <summary>
    /// Boat-to-lure distance at or under which the retrieve-move methods leave the depth-keeping
    /// branch and take the near-boat branch, which levels the nose and may raise the lure.
    /// </summary>
    private const float LureUpDist = 8.0f;
    /// <summary>
    /// Remembers which fight camera this script last chose, so each switch call is made once per
    /// crossing of CameraChangePos rather than every frame.
    /// </summary>
    private bool mIsUnderWaterCamera = false;
    private float mActionTimer = 0.0f;
    /// <summary>
    /// Pencil-bait state: the first flag is true while the pad is held during a move, the second is
    /// set once the yaw reaches its ±30 degree limit so the body eases back, and the third is the
    /// sideways direction, flipped on each release.
    /// </summary>
    private bool mIsPencilBaitOperation = false;
    private bool mIsPencilBaitRotationEnd = false;
    private bool mIsPencilBaitMoveRight = true;

    //深度
    //speed
    public enum SpeedData
    {
        /// <summary>
        /// The int value of each name is the row index into mLureSpeedTbl, so row 0 is read as the
        /// rising speed and row 1 as the sinking speed; the order here must match the table.
        /// </summary>
        UpSpeed,
        DownSpeed
    }

    //角度
    public enum RotationSpeedX
    {
        /// <summary>
        /// Insidious selects row 0 of mRotationSpeedX, the nose-down pitch speed used while
        /// reeling. Return selects row 1, the nose-up speed used while paused.
        /// </summary>
        Insidious,
        Return,
    }

    //深さ
    public enum DepthData
    {
        /// <summary>
        /// Row indices into mLureDepthData. MaxDepth is the dive limit, RangeDepth the half-width
        /// of the band the pad may move the lure within, and RodDepth the pad-driven depth change
        /// per second.
        /// </summary>
        MaxDepth,
        RangeDepth,     //上下するレンジ
        AngleDepth,
        RodDepth,       //ロッド操作による深さ
    }

    /// <summary>
    /// Ten entries come before Num, matching the ten columns of each per-lure table in this class.
    /// </summary>
    public enum BassLureType
    {
        FloatingMinnow,     //フロイティングミノー
        ShallowCrank,       //シャロークランク
        SuspendMinnow,      //サスペンド
        SpinnerBait,        //スピナーベイト
        DeepCrank,          //ディープクランク
        RubberJig,          //ラパラ　ラバージグ
        StraightWorm,       //ストレートワーム
        ClawWorm,           //クローワーム
        PencilBait,         //ペンシルベイト
        DoublesAcmeShah,
        Num
    };

    /// <summary>
    /// The order here is relied on: Update allows camera switching when mBassLureState &gt;=
    /// InputButtonWait, so InputButtonWait and every state declared after it count as the lure
    /// being in the water.
    /// </summary>
    public enum BassLureState
    {
        Wait,
        Start,
        Init,
        SplashDown,
        InputButtonWait,     //入力待ち状態

        InputButtonMove,     //入力処理
        RitriaveWait,    //入力待機リトリーブ

        RitriaveMove,    //入力待ルアー移動
        Reset,       //リセット

        FishingInit,
        FishingUpdate,
    };
    
    public enum MotionFlag
    {
        twitch,

        Num,
    };
    
    struct GUIInfo
    {
        public string textMessage;
        public float value;

        public GUIInfo(string message, float val)
        {
            textMessage = message;
            value = val;
        }
    }
    /// <summary>
    /// World height of the lure that splits the two fight cameras. Below it the underwater camera
    /// is chosen, above it the surface camera returns.
    /// </summary>
    const float CameraChangePos = -0.32f;   //カメラ切替高さ

    public BassLureType mBassLureTypeTest = BassLureType.FloatingMinnow;
    /// <summary>
    /// The type that actually drives behaviour, loaded from the player's equipped lure in
    /// setupLureInfo. Its int value is used as the column index of every per-lure table, so it must
    /// stay below ten.
    /// </summary>
    private BassLure.LureType                  mBassLureType = BassLure.LureType.FloatingMinnow;
    public BassLureState                mBassLureState = BassLureState.Wait;
    [SerializeField] private GameObject m_AppealEffect;
    [SerializeField] private LayerMask mLayerMask;

    private CastingInfo mCastingInfo;
    private LineInfo     mLineInfo;

    private Player     mPlayer;

    /// <summary>
    /// Rows follow DepthData and columns follow the lure type's int value. MaxDepth values are
    /// world y offsets, where negative is under the surface, so a column holding -2.0 dives deeper
    /// than one holding -1.0. Every RangeDepth entry is 0, so the pad band in ritriaveMoveTest
    /// collapses onto the max depth itself.
    /// </summary>
    private float[,]   mLureDepthData = 
    {
        { -1.0f ,  -1.0f, -1.0f,-1.0f,-2.0f,-0.5f,  0,0,-0.1f,-0.1f},
        {  0.0f ,   0.0f,  0.0f, 0.0f, 0.0f, 0.0f,  0,0,0,0},
        { 70.0f ,  70.0f, 70.0f,70.0f,74.0f,-5.0f,  0,0,0,0},
        {  1.2f ,   1.2f,  1.2f, 1.2f, 1.2f, 0.0f,  0,0,0,0},
    };

    /// <summary>
    /// Vertical speeds in units per second, one row per SpeedData. Every DownSpeed entry is 0.2, so
    /// wherever sinking is applied a lure falls 0.2 per second. For example, going from 0 to -1.0
    /// takes 5 seconds.
    /// </summary>
    private float[,]   mLureSpeedTbl = 
    {
        { 0.1f ,  0.2f,  0.2f,  0.2f,  0.2f,  0.2f, 0.2f, 0.2f, 0.2f, 0.2f},
        { 0.2f ,  0.2f,  0.2f,  0.2f,  0.2f,  0.2f, 0.2f, 0.2f, 0.2f, 0.2f},
    };

    /// <summary>
    /// Radians per second added to mLureRotationTimer, which feeds Mathf.Sin in Update. At 10, one
    /// full side-to-side swing takes 2π/10, about 0.63 seconds.
    /// </summary>
    public float[]     mLureAngleSpeed = 
    { 
        10.0f, 10.0f, 10.0f, 10.0f, 10.0f,  10.0f, 10.0f, 10.0f, 10.0f, 10.0f
    };

    //The depth of lure
    private float                mMaxDepth          = 0;        //Limits the diving of a lure.
    /// <summary>
    /// Bob amplitude factor for lureActTopWater. It ramps from 0 to 1 while the lure sits near the
    /// surface.
    /// </summary>
    private float                mLureActWaveVal    = 0;
    /// <summary>
    /// Phase of the surface bob. It grows by WaveSpeed per second and wraps every 50.
    /// </summary>
    private float                mWaveTimer         = 0;
    private float                mLureRotationTimer = 0;

    /// <summary>
    /// Retrieve momentum kept between 0 and 100: it gains 150 per second while moving and loses 60
    /// per second while waiting. The nose tips down at 30 or above and climbs back at 30 or below.
    /// From rest, 0.2 seconds of reeling reaches 30; from 100, about 1.17 seconds of pause falls
    /// back to 30.
    /// </summary>
    private float                mLureCount = 0;     //巻き状態の判定
    /// <summary>
    /// Swing strength kept between 0 and 1, multiplied into mSwingWidth by Update. It gains 0.4 per
    /// second while moving, reaching full after 2.5 seconds, and loses 0.6 per second while
    /// waiting, stopping after about 1.7 seconds.
    /// </summary>
    private float                mRotationAxisYZPower = 0;
    private float                mLureDownSpeed; //ルアーが下がるスピード
    private float                mLureUpSpeed;   //ルアーが上がるスピード
    /// <summary>
    /// Rising speed near the boat, computed once per retrieve as half the lure's current depth,
    /// capped at 0.8. A depth of -1.0 gives 0.5, and a depth of -3.0 gives 1.5, capped to 0.8.
    /// </summary>
    private float                mLureNearDistanceSpeed; //近距離時のルアーのスピード

    /// <summary>
    /// Peak swing in degrees per axis for each lure column. Update applies only the y and z parts,
    /// leaving x to the pitch code; a column of (0,0,30) rolls the lure up to ±30 degrees.
    /// </summary>
    public Vector3[]             mSwingWidth =          //振る幅
    {
        new Vector3(0,0,30),
        new Vector3(0,30,0),
        new Vector3(0,0,30),
        new Vector3(0,0,0),
        new Vector3(0,30,0),
        new Vector3(0,0,0),
        new Vector3(0,0,0),
        new Vector3(0,0,0),
        new Vector3(0,0,0),
        new Vector3(0,0,0),
    };

    /// <summary>
    /// Pitch in degrees at which the nose-down tilt stops and the swing is switched on. Every entry
    /// is -30.
    /// </summary>
    private float[]              mLimitRotationAxisX = 
    {
        -30,  // FloatingMinnow
        -30,  // ShallowCrank
        -30,  // SuspendMinnow
        -30,  // SpinnerBait
        -30,  // DeepCrank
        -30,  // RubberJig
        -30,  // StraightWorm
        -30,  // ClawWorm
        -30,  // PencilBait
        -30,  // DoublesAcmeShah
    };

    /// <summary>
    /// Pitch speeds in degrees per second, one row per RotationSpeedX. Column 0 noses down at 80
    /// per second, reaching -30 from level in about 0.38 seconds. Every return entry is 10, so
    /// climbing back from -30 takes 3 seconds.
    /// </summary>
    private float[,]             mRotationSpeedX =     
    {
        //  drag
        { 80,               80,               10,               60, 10,10,10,10,10,10},
        //  return
        { 10,               10,               10,               10, 10,10,10,10,10,10},
    };

    /// <summary>
    /// Set when the nose-down tilt reaches its limit and cleared once the pitch climbs back above
    /// zero. While it is true, Update applies the sine swing.
    /// </summary>
    public  bool                 mIsRotateAxisXFinish = false;
    /// <summary>
    /// Rest angles that the swing oscillates around.
    /// </summary>
    private Vector3              LureDefaultLocalAngles = new Vector3(0,0,0);

    /// <summary>
    /// With the phase wrapping at 50, one bob cycle lasts 50/30, about 1.67 seconds.
    /// </summary>
    private float WaveSpeed            = 30.0f;

    /// <summary>
    /// Minimum seconds between two camera switches.
    /// </summary>
    float WaitCameraChangeTime = 0.5f;

    /// <summary>
    /// Guards the one-time calculation of mLureNearDistanceSpeed within a retrieve. lureReset
    /// clears it so the next cast recalculates.
    /// </summary>
    private bool                 mIsDepthCalculation     = false;
    /// <summary>
    /// True when the pad's vertical axis is beyond the ±0.2 dead zone. It is sampled at the end of
    /// Update, so the phase methods always see the previous frame's value.
    /// </summary>
    private bool                 mIsVirtualPadInput      = false;
    /// <summary>
    /// Held reel-button state, set from outside through setIsReelInButton. In LeeRingAndPause it is
    /// copied into Player.ReelIn.
    /// </summary>
    private bool                 mIsReelInButton         = false;
    private bool                 mIsTimerAction          = false;
    /// <summary>
    /// Results of the two probes in groundCheck, refreshed every frame and exposed by the getters
    /// at the end of the class.
    /// </summary>
    private bool                 mIsUnderGround          = false;
    private bool                 mIsUnderWaterCameraLock = false;
    /// <summary>
    /// Action chosen from outside. The input methods read it and may reset it to None.
    /// </summary>
    private BassLure.ActionType  m_CurrentActionType = BassLure.ActionType.None;

    /// <summary>
    /// Takes effect on the next input-state frame, where inputButtonWait or inputButtonMove reads
    /// it.
    /// </summary>
    public void setLureActionType(BassLure.ActionType actionType)
    {
        m_CurrentActionType = actionType;
    }
    // Update is called once per frame
    void Update() 
    {
        // Until the manager and its player exist, nothing here runs, including the camera timer
        // and pad sampling.
        if (Singleton<PlayerManager>.Instance == null) return;

        if (Singleton<PlayerManager>.Instance.Player == null) return;

        // The shared info is read again every frame before any phase method uses it.
        mCastingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
        mLineInfo    = Singleton<PlayerManager>.Instance.LineInfo;
        mPlayer      = Singleton<PlayerManager>.Instance.Player;

        switch (mBassLureState)
        {
            case BassLureState.Wait:
                break;

            // Start only advances to Init, so setup happens one frame later.
            case BassLureState.Start:
                mBassLureState = BassLureState.Init;
                break;

            // Loads speeds and depth once per cast; sinking begins on the following frame.
            case BassLureState.Init:
                setupLureInfo();
                mBassLureState = BassLureState.SplashDown;
                break;

            // Stays here every frame until splashDown moves the state on.
            case BassLureState.SplashDown:
                splashDown();
                break;


            // Input runs first, so a state change it makes takes effect next frame, while
            // retrieveWait still moves the lure this frame.
            case BassLureState.InputButtonWait:
                inputButtonWait();
                retrieveWait();
                break;
                
            // inputButtonMove may send the state back to InputButtonWait; retrieveMove still runs
            // for this frame.
            case BassLureState.InputButtonMove:
                inputButtonMove();
                retrieveMove();
                break;

            // Reset lasts a single frame: the lure is cleared, then the machine idles in Wait.
            case BassLureState.Reset:
                lureReset();
                mBassLureState = BassLureState.Wait;
                break;

            // Clears the retrieve state before snapping the lure onto the hooked fish; after that
            // FishingUpdate leaves the position to other code.
            case BassLureState.FishingInit:
                lureReset();
                //Match the lure position to the fighting fish
                transform.position = Singleton<FishManager>.Instance.FightFish.transform.position;
                mBassLureState = BassLureState.FishingUpdate;
                break;

            case BassLureState.FishingUpdate:
                break;
        }

        // The lure type's int value selects the swing column, so it must be below the table's ten
        // entries.
        Vector3 angleSwingWidth = mSwingWidth[(int)mBassLureType];

        // Example: with width (0,0,30), power 1 and sin at 1, z becomes 30. With power 0.5 the
        // same point gives 15, so the swing fades as the power decays. The pitch (x) is kept from
        // the transform.
        if (mIsRotateAxisXFinish)
        {
            angleSwingWidth = LureDefaultLocalAngles + Mathf.Sin(mLureRotationTimer) * angleSwingWidth * mRotationAxisYZPower;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, angleSwingWidth.y, angleSwingWidth.z);
            mLureRotationTimer += mLureAngleSpeed[(int)mBassLureType] * Time.deltaTime;
        }

        //ルアーの高さでカメラ切替時の判定調整。したから水中カメラへ切替
        if (mBassLureState >= BassLureState.InputButtonWait)
        {
            // Switches to the underwater camera only after the delay has passed, the lure is below
            // the split height and the underwater camera is not already chosen.
            if (cameraChangeTimer >= WaitCameraChangeTime)
            {
                if (transform.position.y < LureAction_Old.CameraChangePos)
                {
                    if (mIsUnderWaterCamera == false)
                    {
                        // While BiteDownWaitFlag is set, the lure may sit below the line without
                        // the camera changing. The camera-control button is shown only outside a
                        // fight.
                        if (Singleton<FishManager>.Instance.BiteDownWaitFlag == false)
                        {
                            if (Singleton<FishManager>.Instance.IsFighting == false)
                            {
                                Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.CameraController);
                            }
                            Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);
                            cameraChangeTimer = 0.0f;
                            mIsUnderWaterCamera = true;
                        }
                    }
                }
            }

           // The return to the surface camera needs the same delay, which keeps the two switches
           // at least half a second apart.
           if (cameraChangeTimer >= WaitCameraChangeTime){
                if (transform.position.y > LureAction_Old.CameraChangePos)
                {
                    if (mIsUnderWaterCamera)
                    {
                        Singleton<InGameGUIManager>.Instance.hideButton();
                        Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.FightCamera);
                        cameraChangeTimer = 0.0f;
                        mIsUnderWaterCamera = false;
                    }
                }
            }
        }
        // Runs in every state, so the ground getters stay current even outside a retrieve.
        groundCheck();
        // The timer keeps growing in every state; lureReset zeroes it so a new cast waits before
        // its first switch.
        cameraChangeTimer += Time.deltaTime;

        // Values of 0.2 or less either way count as no input.
        if (Singleton<VirtualPad>.Instance.getAxisY() > 0.2f || Singleton<VirtualPad>.Instance.getAxisY() < -0.2f)
        {
            mIsVirtualPadInput = true;
        }
        else
        {
            mIsVirtualPadInput = false;
        }
    }

    /// <summary>
    /// Stores two upward probes of the RayCast component, with reach 0.1 and 0.5. The short one
    /// also gates sinking for bottom lures in retrieveWait.
    /// </summary>
    private void groundCheck()
    {
        mIsUnderGround = GetComponent<RayCast>().upRay(0.1f);
        mIsUnderWaterCameraLock = GetComponent<RayCast>().upRay(0.5f);
    }

    /// <summary>
    /// The equipped type's int value becomes the column for all three lookups; Init calls this once
    /// per cast.
    /// </summary>
    private void setupLureInfo()
    {
        mBassLureType = Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

        mLureDownSpeed = mLureSpeedTbl[(int)SpeedData.DownSpeed, (int)mBassLureType];
        mLureUpSpeed = mLureSpeedTbl[(int)SpeedData.UpSpeed, (int)mBassLureType];
        mMaxDepth      = mLureDepthData[(int)DepthData.MaxDepth, (int)mBassLureType];
    }

    private void splashDown()
    {
        // Called on every splash-down frame until the state changes, not just once.
        transform.GetComponent<BassLure>().StartRitriave();

        switch (mBassLureType)
        {
            case BassLure.LureType.FloatingMinnow:  //浮 (falling)
            case BassLure.LureType.ShallowCrank:    //クランク(falling)
            case BassLure.LureType.SuspendMinnow:   //浮 (falling)
            case BassLure.LureType.DeepCrank:       //クランク(falling)
            case BassLure.LureType.JiggingSpoon:    //ジギングスプーン(falling)
                // The threshold is checked before the drop, so the lure ends one step lower. At 60
                // fps each step is 0.025: starting from 0, y is -0.1 after four frames, and on the
                // fifth frame the state changes and y becomes -0.125.
                if (mCastingInfo.lurePos.y <= -0.1f)
                {
                    mBassLureState = BassLureState.InputButtonWait;
                }
                mCastingInfo.lurePos.y -= 1.5f * Time.deltaTime;
                break;

            case BassLure.LureType.SpinnerBait:     //スピナーベイト(falling)
            case BassLure.LureType.RubberJig:       //ラパラ　ラバージグ(falling)
            case BassLure.LureType.CurlyTail:       //CurlyTail(falling)
                if (mCastingInfo.lurePos.y <= -0.05f)
                {
                    mBassLureState = BassLureState.InputButtonWait;
                }
                mCastingInfo.lurePos.y -= 1.5f * Time.deltaTime;
                break;

            // Top-water types skip sinking and go straight to input.
            case BassLure.LureType.PencilBait:            //ペンシルベイト
            case BassLure.LureType.DoublesAcmeShah:
                mBassLureState = BassLureState.InputButtonWait;
                break;
        }
    }
    
    /// <summary>
    /// Chooses the move phase from m_CurrentActionType. Every action other than None sends the
    /// machine to InputButtonMove for the next frame.
    /// </summary>
    private void inputButtonWait()
    {
        switch (m_CurrentActionType)
        {
            // Nothing is pending, so the lure keeps waiting.
            case BassLure.ActionType.None:
                mIsTimerAction = false;
                break;

            // Copies a held reel button into the player's ReelIn, which retrieveMove reads to
            // decide whether the lure dives.
            case BassLure.ActionType.LeeRingAndPause:
                if (mIsReelInButton)
                {
                    Singleton<PlayerManager>.Instance.Player.ReelIn = true;
                }
                mBassLureState = BassLureState.InputButtonMove;
                break;

            case BassLure.ActionType.Twitch:
                mBassLureState = BassLureState.InputButtonMove;
                LureAnimController lureAnim = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
                break;

            default:
                mBassLureState = BassLureState.InputButtonMove;
                break;
        }
    }

    /// <summary>
    /// Ends the move phase: None returns to waiting at once, and LeeRingAndPause ends once the
    /// button is released.
    /// </summary>
    private void inputButtonMove()
    {
        switch (m_CurrentActionType)
        {
            case BassLure.ActionType.None:
                mBassLureState = BassLureState.InputButtonWait;
                break;

            // Reverting to None here means the next frame's None case sends the state back to
            // InputButtonWait.
            case BassLure.ActionType.LeeRingAndPause:
                if (mIsReelInButton == false)
                {
                    Singleton<PlayerManager>.Instance.Player.ReelIn = false;
                    m_CurrentActionType = BassLure.ActionType.None;    //revert by default
                }
                break;
        }

        // Any action other than LeeRingAndPause drops the button flag, so a held button lasts
        // across frames only in that action.
        if (m_CurrentActionType != BassLure.ActionType.LeeRingAndPause)
        {
            mIsReelInButton = false;
        }
    }

    /// <summary>
    /// Pause-phase motion per lure type, followed by decay of the momentum and swing counters
    /// shared with retrieveMove.
    /// </summary>
    private void retrieveWait()
    {
        switch (mBassLureType)
        {
            case BassLure.LureType.PencilBait:        //ペンシルベイト
            case BassLure.LureType.DoublesAcmeShah:
                lureActTopWater(0, 0.002f);
                break;

            case BassLure.LureType.FloatingMinnow:  //浮 
            case BassLure.LureType.ShallowCrank:    //クランク
                // With the surface camera active, the lure bobs. Otherwise only the floating
                // minnow floats up at its UpSpeed until it reaches 0.
                if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.FightCamera))
                {
                    lureActTopWater(0, 0.002f);
                }
                else
                    if(mBassLureType == BassLure.LureType.FloatingMinnow && mCastingInfo.lurePos.y <= 0.0f)
                    {
                        mCastingInfo.lurePos.y += mLureUpSpeed * Time.deltaTime;
                    }

                // Once momentum falls to 30 or below, the nose climbs at the Return speed until
                // level. Going above zero stops the swing in Update.
                if (mLureCount <= 30) 
                {
                    // eulerAngles.x runs from 0 to 360, so values above 180 are shifted to
                    // negatives; 350 becomes -10, meaning nose-down.
                    float angle = transform.eulerAngles.x > 180.0f ? transform.eulerAngles.x - 360.0f : transform.eulerAngles.x;

                    if (angle <= 0.0f)
                    {
                        transform.eulerAngles += new Vector3(mRotationSpeedX[(int)RotationSpeedX.Return, (int)mBassLureType] * Time.deltaTime, 0, 0);
                    }
                    else 
                    {
                        mIsRotateAxisXFinish = false;
                    }
                }
                break;

            case BassLure.LureType.SuspendMinnow:        //浮 
            case BassLure.LureType.SpinnerBait:          //スピナーベイト
                if(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.FightCamera))
                {
                    lureActTopWater(0, 0.002f);
                }
                break;

            case BassLure.LureType.DeepCrank:            //ディープクランク
            case BassLure.LureType.JiggingSpoon:         //ジギングスプーン
            
                break;

            // Bottom lures sink at DownSpeed until the short upward probe reports ground.
            case BassLure.LureType.RubberJig:            //RubberJig
            case BassLure.LureType.CurlyTail:            //CurlyTail
                if (mIsUnderGround == false)
                {
                    mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
                }
                break;
        }

        // Scaled by frame time, so the decay rate does not depend on frame rate.
        mLureCount -= 60 * Time.deltaTime;

        if (mLureCount < 0)
        {
            mLureCount = 0;
        }

        // Floored at 0 so the swing fades out rather than reversing.
        mRotationAxisYZPower -= 0.6f * Time.deltaTime;

        if(mRotationAxisYZPower <= 0)
        {
            mRotationAxisYZPower = 0;
        }
    }

    /// <summary>
    /// Reeling-phase motion per lure type, followed by growth of momentum and swing power. It pairs
    /// with retrieveWait through those counters.
    /// </summary>
    private void retrieveMove()
    {
        switch (mBassLureType)
        {
            case BassLure.LureType.PencilBait:        //ペンシルベイト
            case BassLure.LureType.DoublesAcmeShah:
                break;

            case BassLure.LureType.FloatingMinnow:  //フロイティングミノー
            case BassLure.LureType.ShallowCrank:    //シャロークランク
                // Within 8 units of the boat, the dive is abandoned and the nose is levelled.
                if (mPlayer.getBoatToLureDistance() <= LureUpDist)
                {
                    if (mIsDepthCalculation == false)
                    {
                        // Calculated once per retrieve from the depth at the moment the lure first
                        // comes near.
                        mLureNearDistanceSpeed = Mathf.Abs(mCastingInfo.lurePos.y / 2);
                        if(mLureNearDistanceSpeed >= 0.8f)
                        {
                            mLureNearDistanceSpeed = 0.8f;
                        }
                        mIsDepthCalculation = true;
                    }

                    // Lifts the nose at 20 degrees per second until it reaches level.
                    float angle = transform.eulerAngles.x > 180.0f ? transform.eulerAngles.x - 360.0f : transform.eulerAngles.x;
                    if (angle <= 0.0f)
                    {
                        transform.eulerAngles += new Vector3((20) * Time.deltaTime, 0, 0);
                    }
                }
                else
                {
                    float maxDepth = mMaxDepth + mLureDepthData[(int)DepthData.RangeDepth, (int)mBassLureType];
                    float minDepth = mMaxDepth - mLureDepthData[(int)DepthData.RangeDepth, (int)mBassLureType];

                    // Far from the boat, the lure sinks only while the reel is turning and stops
                    // once at or below mMaxDepth. With a max depth of -1.0 and a speed of 0.2, a
                    // lure at the surface needs 5 seconds of reeling.
                    if (Singleton<PlayerManager>.Instance.Player.ReelIn && mCastingInfo.lurePos.y >= mMaxDepth)
                    {
                        mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
                    }

                    // Once momentum reaches 30, the nose tips down at the Insidious speed to the
                    // -30 limit, which then switches on the swing.
                    if (mLureCount >= 30)
                    {
                        float angle = transform.eulerAngles.x > 180.0f ? transform.eulerAngles.x - 360.0f : transform.eulerAngles.x;
                        if (angle >= mLimitRotationAxisX[(int)mBassLureType])
                        {
                            transform.eulerAngles -= new Vector3(mRotationSpeedX[(int)RotationSpeedX.Insidious, (int)mBassLureType] * Time.deltaTime, 0, 0);
                        }
                        else
                        {
                            mIsRotateAxisXFinish = true;
                        }
                    }
                }

                break;

            case BassLure.LureType.SuspendMinnow:   //サスペンド
            case BassLure.LureType.SpinnerBait:     //スピナーベイト
                if (mPlayer.getBoatToLureDistance() <= LureUpDist)
                {
                    if (mIsDepthCalculation == false)
                    {
                        mLureNearDistanceSpeed = Mathf.Abs(mCastingInfo.lurePos.y / 2);
                        if (mLureNearDistanceSpeed >= 0.8f)
                        {
                            mLureNearDistanceSpeed = 0.8f;
                        }
                        mIsDepthCalculation = true;
                    }
                    if (mCastingInfo.lurePos.y <= 0.0f)
                    {
                        mCastingInfo.lurePos.y += mLureNearDistanceSpeed * Time.deltaTime;
                    }
                }
                else
                {
                    float maxDepth = mMaxDepth + mLureDepthData[(int)DepthData.RangeDepth, (int)mBassLureType];
                    float minDepth = mMaxDepth - mLureDepthData[(int)DepthData.RangeDepth, (int)mBassLureType];

                    if (Singleton<PlayerManager>.Instance.Player.ReelIn && mCastingInfo.lurePos.y >= mMaxDepth)
                    {
                        mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
                    }
                }
                break;

            case BassLure.LureType.DeepCrank:       //ディープクランク
            case BassLure.LureType.JiggingSpoon:    //ジギングスプーン

                break;

            // While anything on mLayerMask lies within 1.25 units behind the lure (along
            // -forward), it rises 0.3 units per second.
            case BassLure.LureType.RubberJig:        //RubberJig
                {
                    RaycastHit hit;
                    var ray = new Ray(transform.position, -transform.forward);

                    if (Physics.Raycast(ray, out hit, 1.25f, mLayerMask))
                    {
                        mCastingInfo.lurePos.y += 0.3f * Time.deltaTime;
                    }
                }
                break;
            case BassLure.LureType.CurlyTail:       //CurlyTail
                {
                    RaycastHit hit;
                    var ray = new Ray(transform.position, -transform.forward);

                    if (Physics.Raycast(ray, out hit, 1.25f, mLayerMask))
                    {
                        mCastingInfo.lurePos.y += 0.3f * Time.deltaTime;
                    }
                }
                break;
        }
 
        // Capped at 100, so a pause of at most about 1.17 seconds is needed before momentum is
        // back under 30.
        mLureCount += 150 * Time.deltaTime;

        if (mLureCount > 100)
        {
            mLureCount = 100;
        }

        //加速でアングルアップ
        mRotationAxisYZPower += 0.4f * Time.deltaTime;

        // Capped at 1, so the swing can never exceed the widths in mSwingWidth.
        if (mRotationAxisYZPower >= 1)
        {
            mRotationAxisYZPower = 1;
        }
    }

    
    /// <summary>
    /// Pause-phase variant with its own lure grouping. It also hands over to RitriaveMove as soon
    /// as the player reels, while ritriaveMoveTest hands back on release.
    /// </summary>
    private void ritriaveWaitTest()
    {
        switch (mBassLureType)
        {
            case BassLure.LureType.FloatingMinnow:   //浮 (top water, small amount of left and right)
            case BassLure.LureType.ShallowCrank:     //クランク (top water, small amount of left and right)
            case BassLure.LureType.SuspendMinnow:    //浮 (top water)
            case BassLure.LureType.DeepCrank:        //クランク
                if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.FightCamera))
                {
                    lureActTopWater(0, 0.002f);
                }
                else
                if (mCastingInfo.lurePos.y <= 0)
                {
                    mCastingInfo.lurePos.y += mLureUpSpeed * Time.deltaTime;
                }

                if (mLureCount <= 30)
                {
                    float angle = transform.eulerAngles.x > 180.0f ? transform.eulerAngles.x - 360.0f : transform.eulerAngles.x;
                    
                    if (angle <= 0.0f)
                    {
                        transform.eulerAngles += new Vector3(mRotationSpeedX[(int)RotationSpeedX.Return, (int)mBassLureType] * Time.deltaTime, 0, 0);
                    }
                    else
                    {
                        mIsRotateAxisXFinish = false;
                    }
                }
                break;

            case BassLure.LureType.SpinnerBait:      //スピナーベイト (bottom)
            case BassLure.LureType.RubberJig:        //ラパラ　ラバージグ (bottom)
                // Probes the ground afresh instead of using the value cached by groundCheck.
                bool isUnderGround = GetComponent<RayCast>().upRay(0.1f);

                if (isUnderGround == false)
                {
                    mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
                }
                break;

            case BassLure.LureType.PencilBait:       //ペンシルベイト
            case BassLure.LureType.DoublesAcmeShah:
                lureActTopWater(0, 0.00005f);
                break;
        }

        mLureCount -= 60 * Time.deltaTime;

        if (mLureCount < 0)
        {
            mLureCount = 0;
        }

        mRotationAxisYZPower -= 0.6f * Time.deltaTime;

        if (mRotationAxisYZPower <= 0)
        {
            mRotationAxisYZPower = 0;
        }

        // Moving is driven by Player.ReelIn, not by m_CurrentActionType.
        if (mPlayer.ReelIn)
        {
            mBassLureState = BassLureState.RitriaveMove;
        }
    }
    

    /// <summary>
    /// Reeling-phase variant that adds pad control of depth, pencil-bait side steps and a camera
    /// swing, then returns to RitriaveWait when the reel stops.
    /// </summary>
    private void ritriaveMoveTest()
    {
        switch (mBassLureType)
        {
            case BassLure.LureType.FloatingMinnow:  //浮
            case BassLure.LureType.ShallowCrank:    //クランク
            case BassLure.LureType.SuspendMinnow:            //浮
            case BassLure.LureType.DeepCrank:                //クランク
                if (mPlayer.getBoatToLureDistance() <= LureUpDist)
                {
                    if (mIsDepthCalculation == false)
                    {
                        mLureNearDistanceSpeed = Mathf.Abs(mCastingInfo.lurePos.y / 2);
                        if (mLureNearDistanceSpeed >= 0.8f)
                        {
                            mLureNearDistanceSpeed = 0.8f;
                        }
                        mIsDepthCalculation = true;
                    }

                    if (mCastingInfo.lurePos.y <= 0.0f)
                    {
                        mCastingInfo.lurePos.y += mLureNearDistanceSpeed * Time.deltaTime;
                    }

                    float angle = transform.eulerAngles.x > 180.0f ? transform.eulerAngles.x - 360.0f : transform.eulerAngles.x;
                    if (angle <= 0.0f)
                    {
                        transform.eulerAngles += new Vector3((20) * Time.deltaTime, 0, 0);
                    }
                }
                else
                {
                    float maxDepth = mMaxDepth + mLureDepthData[(int)DepthData.RangeDepth, (int)mBassLureType];
                    float minDepth = mMaxDepth - mLureDepthData[(int)DepthData.RangeDepth, (int)mBassLureType];

                    // With pad input, the lure is steered at the RodDepth rate within mMaxDepth ±
                    // RangeDepth; with none, it sinks toward mMaxDepth. Since every RangeDepth is
                    // 0, both bounds equal mMaxDepth: for -1.0, pushing up raises the lure only
                    // while it is below -1.0.
                    if (mIsVirtualPadInput)
                    {
                        // Uses the same 0.2 dead zone as Update's sampling.
                        if (Singleton<VirtualPad>.Instance.getAxisY() > 0.2f && mCastingInfo.lurePos.y < maxDepth)
                        {
                            mCastingInfo.lurePos.y += mLureDepthData[(int)DepthData.RodDepth, (int)mBassLureType] * Time.deltaTime;
                        }
                        else if (Singleton<VirtualPad>.Instance.getAxisY() < -0.2f && mCastingInfo.lurePos.y > minDepth)
                        {
                            mCastingInfo.lurePos.y -= mLureDepthData[(int)DepthData.RodDepth, (int)mBassLureType] * Time.deltaTime;
                        }
                    }
                    else if (mCastingInfo.lurePos.y >= mMaxDepth)
                    {
                        mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
                    }

                    if (mLureCount >= 30)
                    {
                        float angle = transform.eulerAngles.x > 180.0f ? transform.eulerAngles.x - 360.0f : transform.eulerAngles.x;
                        if (angle >= mLimitRotationAxisX[(int)mBassLureType])
                        {
                            transform.eulerAngles -= new Vector3(mRotationSpeedX[(int)RotationSpeedX.Insidious, (int)mBassLureType] * Time.deltaTime, 0, 0);
                        }
                        else
                        {
                            mIsRotateAxisXFinish = true;
                        }
                    }

                }

                break;

            case BassLure.LureType.SpinnerBait:  //スピナーベイト
            case BassLure.LureType.RubberJig:    //ラパラ　ラバージグ
                // Probes the ground afresh so it can stop downward movement at the bottom.
                bool isUnderGround = GetComponent<RayCast>().upRay(0.1f);
                
                if (mIsVirtualPadInput)
                {
                    if ((Singleton<VirtualPad>.Instance.getAxisY() > 0.2f) && mCastingInfo.lurePos.y < 0.0f && isUnderGround == false)
                    {
                        mCastingInfo.lurePos.y -= mLureUpSpeed * Time.deltaTime;
                    }
                    else if (Singleton<VirtualPad>.Instance.getAxisY() < -0.2f && mCastingInfo.lurePos.y < 0.0f)
                    {
                        mCastingInfo.lurePos.y += mLureUpSpeed * Time.deltaTime;
                    }
                }
                else if (transform.position.y <= 0.0f)
                {
                    mCastingInfo.lurePos.y += mLureUpSpeed * Time.deltaTime;
                }

                break;

            case BassLure.LureType.PencilBait:        //ペンシルベイト
            case BassLure.LureType.DoublesAcmeShah:
                // Only PencilBait steps side to side; DoublesAcmeShah reaches just the camera
                // swing below.
                if (mBassLureType == BassLure.LureType.PencilBait)
                {
                    // Holding the pad starts a step, and releasing it flips the direction and
                    // clears the rotation-end flag, so each press-and-release produces one step
                    // the other way.
                    if (mIsVirtualPadInput)
                    {
                        if (!mIsPencilBaitOperation)
                        {
                            mIsPencilBaitOperation = true;
                        }
                    }
                    else
                    {
                        if (mIsPencilBaitOperation)
                        {
                            mIsPencilBaitOperation = false;
                            mIsPencilBaitMoveRight = !mIsPencilBaitMoveRight;
                            mIsPencilBaitRotationEnd = false;
                        }
                    }

                    // Yaw is shifted into -180..180 the same way pitch is elsewhere, so 330 reads
                    // as -30.
                    float angle = transform.localEulerAngles.y > 180.0f ? transform.localEulerAngles.y - 360.0f : transform.localEulerAngles.y;
                    if (mIsPencilBaitOperation)
                    {
                        if (mIsPencilBaitMoveRight)
                        {
                            // Turns at 280 degrees per second, so reaching -30 from straight takes
                            // about 0.11 seconds before the body eases back.
                            if (angle >= -30 && !mIsPencilBaitRotationEnd)
                            {
                                transform.Rotate(0, -20 * 14 * Time.deltaTime, 0);
                            }
                            else
                            {
                                mIsPencilBaitRotationEnd = true;
                            }

                            // After the turn has ended, the yaw drifts back by a frame-time share
                            // of the remaining gap each frame.
                            if (mIsPencilBaitRotationEnd)
                            {
                                // The target is 360 rather than 0 because Vector3.Lerp
                                // interpolates the numbers directly: from about 330, heading to
                                // 360 is the short way back, whereas heading to 0 would sweep the
                                // lure through 180.
                                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 360, 0), 1 * Time.deltaTime);
                            }

                            // The sideways move along the player's right, at 2.5 units per second,
                            // stops once the local x passes 0.7, which keeps each step inside
                            // ±0.7.
                            if (transform.localPosition.x <= 0.7f)
                            {
                                mCastingInfo.lurePos += Singleton<PlayerManager>.Instance.Player.transform.right * 2.5f * Time.deltaTime;
                            }
                        }
                        else
                        {
                            if (angle <= 30 && !mIsPencilBaitRotationEnd)
                            {
                                transform.Rotate(0, 20 * 14 * Time.deltaTime, 0);
                            }
                            else
                            {
                                mIsPencilBaitRotationEnd = true;
                            }

                            if (mIsPencilBaitRotationEnd)
                            {
                                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 0, 0), 1 * Time.deltaTime);
                            }

                            if (transform.localPosition.x >= -0.7f)
                            {
                                mCastingInfo.lurePos += Singleton<PlayerManager>.Instance.Player.transform.right * -2.5f * Time.deltaTime;
                            }
                        }
                    }
                }
                // Runs on every frame of both top-water types, whether or not a step is in
                // progress.
                Singleton<StageCameraManager>.Instance.cameraSwing(StageCameraManager.CameraType.FightCamera);

                break;
        }

        mLureCount += 150 * Time.deltaTime;

        if (mLureCount > 100)
        {
            mLureCount = 100;
        }

        mRotationAxisYZPower += 0.4f * Time.deltaTime;

        if (mRotationAxisYZPower >= 1)
        {
            mRotationAxisYZPower = 1;
        }

        // Releasing the reel returns to the pause phase on the next frame.
        if (!mPlayer.ReelIn)
        {
            mBassLureState = BassLureState.RitriaveWait;
        }
    }

    //Lure場合は、すべて初期化
    void lureReset()
    {
        // Clears pitch, timers, one-time flags, the pending action and ReelIn. mLureCount and
        // mRotationAxisYZPower are left as they are.
        transform.localEulerAngles = new Vector3(0, 0, 0);
        cameraChangeTimer = 0.0f;
        mLureRotationTimer = 0;
        mActionTimer = 0;
        mIsRotateAxisXFinish = false;
        mIsDepthCalculation = false;
        mIsTimerAction = false;
        m_CurrentActionType = BassLure.ActionType.None;
        Singleton<PlayerManager>.Instance.Player.ReelIn = false;
    }

    /// <summary>
    /// Jumps straight to the input phase, skipping setup and splash-down.
    /// </summary>
    public void setLureStateInputWait()
    {
        mBassLureState = BassLureState.InputButtonWait;
    }

    /// <summary>
    /// Keeps a lure bobbing near the surface. posY is the reference height for ramping up the
    /// amplitude.
    /// </summary>
    private void lureActTopWater(float posY, float rate = 0.002f)
    {
        // The ramp adds 0.1 per call without frame-time scaling, so full amplitude arrives after
        // ten frames near the surface.
        if (mCastingInfo.lurePos.y < posY + 0.1f)
        {
            mLureActWaveVal += 0.1f;
            if (mLureActWaveVal > 1.0f)
            {
                mLureActWaveVal = 1.0f;
            }
        }

        // With phase rate 30 and a wrap of 50, the sine completes a cycle about every 1.67
        // seconds.
        mWaveTimer += WaveSpeed * Time.deltaTime;
        // Each frame nudges y by at most 0.002 at full amplitude, so the bob grows from many small
        // steps rather than being set to a fixed height.
        mCastingInfo.lurePos.y += Mathf.Sin(mWaveTimer % 50 * (2 * Mathf.PI) / 50) * 0.002f * mLureActWaveVal;

        // Below the surface, 1/16 of the depth is removed per call: -0.32 becomes -0.30, so the
        // lure is pulled back toward 0.
        if (mCastingInfo.lurePos.y < 0)
        {
            mCastingInfo.lurePos.y -= mCastingInfo.lurePos.y / 16;
        }
    }

    private void lureSpeedAveSet()
    {
    }

    private void lureSpeedAveSet2()
    {
    }

    /// <summary>
    /// Setup runs on the second Update after this call, since Start only advances to Init.
    /// </summary>
    public void startLureAction()
    {
        mBassLureState = BassLureState.Start;
    }

    /// <summary>
    /// Clears the action and button at once; lureReset itself runs on the next Update.
    /// </summary>
    public void resetLureAction()
    {
        Singleton<DebugManager>.Instance.DebugLog("ResetLureAction");
        
        // Cleared here as well as in lureReset, so inputs read before the next Update already see
        // None.
        m_CurrentActionType = BassLure.ActionType.None;

        mBassLureState = BassLureState.Reset;

        mIsReelInButton = false;
    }

    /// <summary>
    /// The lure is moved onto the fighting fish on the next Update.
    /// </summary>
    public void fishingLureAction()
    {
        Singleton<DebugManager>.Instance.DebugLog("ResetLureAction");
        mBassLureState = BassLureState.FishingInit;
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Read by the LeeRingAndPause handling to drive Player.ReelIn.
    /// </summary>
    public void setIsReelInButton(bool isReelIn)
    {
        mIsReelInButton = isReelIn;
    }

    /// <summary>
    /// Returns the flag as last set or cleared; inputButtonMove clears it for any action other than
    /// LeeRingAndPause.
    /// </summary>
    public bool getIsReelInButton()
    {
        return mIsReelInButton;
    }

    public BassLure.ActionType getCurrentLureAction()
    {
        return m_CurrentActionType;
    }

    public bool getIsTimerAction()
    {
        return mIsTimerAction;
    }

    /// <summary>
    /// Result of the 0.1-reach upward probe from the latest Update.
    /// </summary>
    public bool getIsUnderGroundHit()
    {
        return mIsUnderGround;
    }

    /// <summary>
    /// Result of the 0.5-reach upward probe from the latest Update.
    /// </summary>
    public bool getIsUnderCameraLock()
    {
        return mIsUnderWaterCameraLock;
    }

}
