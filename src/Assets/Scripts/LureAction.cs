/*
 * Moves the equipped lure through the water after a cast, one step per frame, driven by a state
 * machine in Update. A cast goes from Start through Init and SplashDown into a loop of
 * InputButtonWait and InputButtonMove. In InputButtonWait, retrieveWait lets the lure bob, settle
 * or sink while paused. In InputButtonMove, retrieveMove and the action helpers make it dive, rise
 * or play a motion while reeled. Depth is tracked as mDepthRate, a ratio of the water depth that
 * groundCheck measures by raycasting down each frame, and the result is written into
 * CastingInfo.lurePos.y. Flags are exchanged with PlayerManager's lure state info and
 * Player.ReelIn, and the camera switches to an underwater view once the lure is deep enough.
 */
using UnityEngine;

public class LureAction : MonoBehaviour
{

    /// <summary>
    /// Update compares these values by order (&gt;= InputButtonWait, &gt;= InputButtonMove), so
    /// reordering them changes which states count as waiting or moving. RitriaveWait and
    /// RitriaveMove have no case in Update, so they fall to the default branch and do nothing.
    /// </summary>
    public enum BassLureState
    {
        Wait = 0,
        Start,
        Init,
        SplashDown,
        InputButtonWait,
        InputButtonMove,
        RitriaveWait,
        RitriaveMove,
        DepthDivingWait,
        Reset,
        FishingInit,
        FishingUpdate,
        FastRitriaveReset

    }

    /// <summary>
    /// Row names for mLureDepthData. Row 0 (MaxDepth) is read by setupLureInfo, and row 1
    /// (RangeDepth) is read by retrieveMove.
    /// </summary>
    public enum DepthData
    {
        MaxDepth = 0,
        RangeDepth,
        AngleDepth,
        RodDepth,
    }
    /// <summary>
    /// Row names for mLureSpeedTbl. setupLureInfo reads row 0 as the rise speed and row 1 as the
    /// sink speed.
    /// </summary>
    public enum SpeedData
    {
        UpSpeed = 0,
        DownSpeed,
    }
    private float mPreHeight;

    /// <summary>
    /// Set once the lure has been placed at its starting dive depth under the underwater camera.
    /// Start clears it, so each cast places the lure again.
    /// </summary>
    private bool mInitPositionY;

    /// <summary>
    /// Depth (world y, negative below the surface) that a diving lure must reach before its action
    /// plays. It is also the floor that the reeling code sinks the lure toward. It is filled from
    /// Bass3Define.MinActionDivingDepth and clamped using mRayDirection.
    /// </summary>
    private float m_ratePosY;

    private bool m_LureActFlag;

    /// <summary>
    /// Hysteresis flag for fallLureTargetMove. It is set when the lure comes within 0.05 of its
    /// target and cleared only once the lure is 0.5 away again.
    /// </summary>
    private bool mIsMoveComp;

    /// <summary>
    /// Update, retrieveMove, lureActTopWater and divingMarginCheck use literal values equal to
    /// these constants rather than the names.
    /// </summary>
    private const float LureUpDist = 8f;

    private const float WaveSpeed = 30f;

    private const float WaitCameraChangeTime = 0.5f;

    private const float CameraChangePos = -0.15f;

    private const float DivingMarginValue = -0.25f;

	/// <summary>
	/// Copied from the player's equipped lure in setupLureInfo. It indexes every per-lure table
	/// below, and each of those tables has ten entries, so its integer value must stay under ten.
	/// Until Init runs it is the enum's zero value.
	/// </summary>
	private BassLure.LureType mBassLureType;

	/// <summary>
	/// Update dispatches on this every frame. The public entry points (startLureAction,
	/// resetLureAction, fishingLureAction, setLureStateInputWait) only set it and let the next
	/// Update do the work.
	/// </summary>
	public LureAction.BassLureState mBassLureState;

	/// <summary>
	/// Indexed as [row, lure type]. Row 0 becomes mMaxDepth, so lure type 6 gets -3.5. Row 1 is
	/// added to and subtracted from mMaxDepth in retrieveMove.
	/// </summary>
	private float[,] mLureDepthData = new float[,]
	{
		{
			-1f,
			-1f,
			-1f,
			-1f,
			-2f,
			-0.5f,
			-3.5f,
			-3.5f,
			-0.1f,
			-0.1f
		},
		{
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f,
			0f
		},
		{
			70f,
			70f,
			70f,
			70f,
			74f,
			-5f,
			0f,
			0f,
			0f,
			0f
		},
		{
			1.2f,
			1.2f,
			1.2f,
			1.2f,
			1.2f,
			0f,
			0f,
			0f,
			0f,
			0f
		}
	};

	/// <summary>
	/// Speeds in world units per second, because every use multiplies them by Time.deltaTime. For
	/// lure type 0, the lure rises at 0.03 and sinks at 0.2, so sinking one unit takes 5 s.
	/// </summary>
	private float[,] mLureSpeedTbl = new float[,]
	{
		{
			0.03f,
			0.03f,
			0.2f,
			0.2f,
			0.2f,
			0.2f,
			0.2f,
			0.2f,
			0.2f,
			0.2f
		},
		{
			0.2f,
			0.2f,
			0.2f,
			0.2f,
			0.2f,
			0.5f,
			0.2f,
			0.4f,
			0.5f,
			0.3f
		}
	};

	/// <summary>
	/// Added to mLureRotationTimer in radians per second. With 10, the sine swing in Update repeats
	/// about every 0.63 s (2π / 10).
	/// </summary>
	private float[] mLureAngleSpeed = new float[]
	{
		10f,
		10f,
		10f,
		10f,
		10f,
		10f,
		10f,
		10f,
		10f,
		10f
	};

	/// <summary>
	/// Peak yaw (y) and roll (z), in degrees, for the swing in Update. These are scaled by
	/// Sin(mLureRotationTimer) and mRotationAxisYZPower, so type 2 at full power swings up to ±20°
	/// yaw and ±45° roll. All-zero rows make that lure type hold still.
	/// </summary>
	private Vector3[] mSwingWidth = new Vector3[]
	{
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, 20f, 45f),
		new Vector3(0f, 45f, 20f),
		new Vector3(0f, 20f, 45f),
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, 45f, 20f),
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, 0f, 0f)
	};

    /// <summary>
    /// Motion ids passed to LureAnimController.changeMotion. Num comes after the last motion, so
    /// its value equals the number of motions.
    /// </summary>
    public enum MotionFlag
    {
        wait = 0,
        twitch,
        jerking,
        dancing,
        dogwalk,
        hopping,
        posing,
        reeling,
        lift_fall,
        search,
        wave,
        bottom_bump,
        step,
        snake,
        slalom,
        flash,
        jigging,
        dive,
        tornado,

        Num,
    }

	/// <summary>
	/// Lowest signed pitch, in degrees, that retrieveMove tilts a reeled lure to. Tilting continues
	/// only while the pitch is still at or above this value, so it can pass the limit by one
	/// frame's step (for example, just below -35 for type 4).
	/// </summary>
	private float[] mLimitRotationAxisX = new float[]
	{
		-30f,
		-30f,
		-30f,
		-30f,
		-35f,
		-50f,
		-40f,
		-30f,
		-30f,
		-30f
	};

	/// <summary>
	/// Pitch speeds in degrees per second, with the row chosen by RotationSpeedX. Row 0 lowers the
	/// pitch toward mLimitRotationAxisX while reeling. Row 1 raises it back toward zero while
	/// paused and for the spinner bait.
	/// </summary>
	private float[,] mRotationSpeedX = new float[,]
	{
		{
			80f,
			80f,
			10f,
			60f,
			10f,
			80f,
			100f,
			10f,
			10f,
			10f
		},
		{
			10f,
			10f,
			10f,
			10f,
			60f,
			60f,
			10f,
			10f,
			10f,
			10f
		}
	};

	/// <summary>
	/// Points given once through FishManager.addAppealPoint, on the splashDown frame where the lure
	/// passes its entry depth.
	/// </summary>
	private float[] SplashDownAppealPoint = new float[]
	{
        10f,
        10f,
        15f,
        10f,
        10f,
        20f,
        10f,
        20f,
        20f,
        20f
    };

	/// <summary>
	/// Zero base angle that the sine swing in Update is added to.
	/// </summary>
	private readonly Vector3 LureDefaultLocalAngles = new Vector3(0f, 0f, 0f);

    public enum RotationSpeedX
    {
        Insidious = 0,
        Return = 1,
    }


	private bool mIsPencilBaitMoveRight = true;

	/// <summary>
	/// Change in propeller spin rate, in degrees per second per second. retrieveMove adds it and
	/// retrieveWait removes it. PropellerRotationSpeed caps the rate at 1440 deg/s, which is
	/// reached after 1.44 s of reeling from rest.
	/// </summary>
	private float PropellerAccel = 1000f;

	private float PropellerRotationSpeed = 1440f;

	/// <summary>
	/// Effect cooldowns in seconds. They start above their thresholds (0.5, 0.85, 1.25), so the
	/// first spray or ripple of the first cast appears at once. actionReset zeroes them, so effects
	/// after an action wait the full delay.
	/// </summary>
	private float mUndertowAppearTimer = 5f;

	private float mDoubleSwisherSplashTimer = 5f;

	private float mRippleTimer = 10f;

	private BassLure.ActionType m_CurrentActionType;

	/// <summary>
	/// Assigned from outside through DoubleSwisher0 and DoubleSwisher1. They are spun only when the
	/// lure type is DoublesAcmeShah, so both must be set before that lure is reeled or paused.
	/// </summary>
	private GameObject m_DoubleSwisherPropeller0;

	private GameObject m_DoubleSwisherPropeller1;

	private float mPropellerAccel;

	/// <summary>
	/// Seconds since the last camera switch. The non-diving branch of Update switches again only
	/// after 0.5 s, so a lure hovering near -0.15 does not flip the view every frame.
	/// </summary>
	private float cameraChangeTimer;

	/// <summary>
	/// Layers hit by every raycast in this class, including the bottom and depth probes.
	/// </summary>
	[SerializeField]
	private LayerMask mLayerMask;

	private LayerMask GroundMask = 256;

	/// <summary>
	/// Fetched from PlayerManager at the start of each Update. lurePos.y holds the depth that every
	/// movement method here reads and changes.
	/// </summary>
	private CastingInfo mCastingInfo;

	private LineInfo mLineInfo;

	/// <summary>
	/// Fetched once in Start. Several methods instead call getLureStateInfo() again when they need
	/// the same info.
	/// </summary>
	private PlayerManager.LureStateInfo mLureStateInfo;

	/// <summary>
	/// Number of frames a diving lure needs to sink to its action depth, computed in
	/// inputButtonWait as depth / (sink speed × deltaTime). For example, depth 1 with sink 0.2 at
	/// 60 fps gives 1 / (0.2 / 60) = 300. LureTargetcalc matches this value against the diving
	/// frame table.
	/// </summary>
	private float mLureMaxTimeDiving;

	/// <summary>
	/// Counts frames rather than seconds, because Update adds deltaTime × (1 / deltaTime), which is
	/// 1 each frame.
	/// </summary>
	private float mLureNowTimeDiving;

	private Player mPlayer;

	private float mLureDownSpeed;

	private float mLureUpSpeed;

	/// <summary>
	/// Half of the lure's depth when it first comes within 8 units of the boat, capped at 0.8. It
	/// is computed once per cast under the guard of mIsDepthCalculation.
	/// </summary>
	private float mLureNearDistanceSpeed;

	/// <summary>
	/// The lure type's maximum depth from mLureDepthData row 0. divingMarginCheck compares the
	/// lure's y against it.
	/// </summary>
	private float mMaxDepth;

	/// <summary>
	/// Amplitude multiplier for the surface bob in lureActTopWater, from 0 to 1. It grows by 0.1
	/// per frame while the lure is below the given height.
	/// </summary>
	private float mLureActWaveVal;

	private float mWaveTimer;

	/// <summary>
	/// Phase in radians for the side-to-side swing. It advances by mLureAngleSpeed per second and
	/// is zeroed by actionReset and lureReset.
	/// </summary>
	private float mLureRotationTimer;

	/// <summary>
	/// Counter held between 0 and 100. It rises at 150/s while reeling and falls at 60/s while
	/// paused. Reeling pitches the lure only once it reaches 30, and pausing levels it only at 30
	/// or below. From 0, reeling reaches 30 after 0.2 s; from 100, a pause drops it to 30 after
	/// about 1.17 s.
	/// </summary>
	private float mLureCount;

	/// <summary>
	/// Positive distance from the water surface (y = 0) down to the bottom, measured by
	/// groundCheck. For six lure types it is clamped to that lure's LureMaxDepth. When the probe
	/// misses, it keeps its previous value.
	/// </summary>
	private float mWaterSurfaceDepth;

	/// <summary>
	/// Swing strength between 0 and 1. It grows at 0.4/s while reeling (2.5 s to reach full),
	/// decays at 0.6/s while paused, and decays at 1.2/s while an action plays.
	/// </summary>
	private float mRotationAxisYZPower;

	/// <summary>
	/// How far the lure is toward its target depth. For fall lures, lurePos.y = -(mDepthRate ×
	/// depth rate × mWaterSurfaceDepth). Update, LateUpdate and faseRitriaveReset re-derive it from
	/// the current y so movement continues from where the lure is.
	/// </summary>
	private float mDepthRate;

	private bool mIsDepthCalculation;

	/// <summary>
	/// True while the virtual pad's Y axis is beyond ±0.2.
	/// </summary>
	private bool mIsVirtualPadInput;

	/// <summary>
	/// Written from outside through setIsReelInButton. While the action is LeeRingAndPause, true
	/// keeps the lure reeling and false ends the reel.
	/// </summary>
	private bool mIsReelInButton;

	/// <summary>
	/// Set when an action begins and cleared by lureReset. Other code reads and writes it through
	/// getIsActiongButtonLock and setIsActionButtonLock.
	/// </summary>
	private bool mIsActionLock;

	/// <summary>
	/// Result of groundCheck's first probe, which tests whether the bottom is within the hit
	/// distance below the lure.
	/// </summary>
	private bool mIsUnderGround;

	/// <summary>
	/// True when the bottom lies within 0.5 below the lure.
	/// </summary>
	private bool mIsUnderWaterCameraLock;

	/// <summary>
	/// Set when moveAction starts a motion. When that motion's animation ends, a true value sends
	/// the lure back to reeling through actionToRitrieve.
	/// </summary>
	private bool mIsInterruptAction;

	/// <summary>
	/// Tracks which camera Update last switched to, so the same switch is not repeated every frame.
	/// </summary>
	private bool mIsUnderWaterCamera;

	private bool mIsDivingActionWait;

	/// <summary>
	/// True after a paused frame and false after a reeling frame.
	/// </summary>
	private bool mIsFall;

	/// <summary>
	/// Deep crank bottom-knock state. The first flag turns on once the lure first gets within 0.1
	/// of the bottom. The second flag makes the lure rise until it is 0.2 clear of the bottom.
	/// </summary>
	private bool mIsDeepCrankKnockStart;

	private bool mIsDeepCrankKnockUp;

	private bool mIsPencilBaitOperation;

	private bool mIsPencilBaitRotationEnd;

	/// <summary>
	/// Raised when SplashDown begins and cleared on Reset. The diving-lure switch to the underwater
	/// camera in Update needs it, so the switch never happens before the lure lands.
	/// </summary>
	private bool mIsChangeCamera;

    private BassLure m_DebugBassLure;

    /// <summary>
    /// Length of the probe ray's direction. Unity keeps Ray directions normalized, so this is 1,
    /// and every clamp that uses it limits m_ratePosY to -0.95 when the depth is below -1.
    /// </summary>
    private float mRayDirection;


    private void Awake()
    {
        // Cached BassLure on this same object. Update reads appeal ranges from it when it is
        // present.
        this.m_DebugBassLure = GetComponent<BassLure>();
    }
    // Use this for initialization
    void Start() {
		this.mLureStateInfo = Singleton<PlayerManager>.Instance.getLureStateInfo();
    }

    /// <summary>
    /// The chosen action is picked up by inputButtonWait or inputButtonMove on the next frame.
    /// moveAction, inputButtonMove and lureReset overwrite it with None or LeeRingAndPause when an
    /// action finishes.
    /// </summary>
    public void setLureActionType(BassLure.ActionType actionType) {
        m_CurrentActionType = actionType;
    }

	// Update is called once per frame
	void Update () {
		
		// The whole frame is skipped until PlayerManager and its Player exist, because nearly
		// every step below reads them.
		if ( Singleton<PlayerManager>.Instance == null)
		{
			return;
		}

		if ( Singleton<PlayerManager>.Instance.Player == null)
		{
			return;
		}

        mCastingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
		mLineInfo = Singleton<PlayerManager>.Instance.LineInfo;

		this.mPlayer = Singleton<PlayerManager>.Instance.Player;

		// Each state does one step per frame. Start and Init each last exactly one frame, so
		// SplashDown begins on the third frame after startLureAction.
		switch (mBassLureState) {
		case BassLureState.Wait:
		default:
			//何もしない
			break;
		case BassLureState.Start:
			// Clears the per-cast depth, timer and camera flags before Init reads the equipped
			// lure.
			this.mBassLureState = BassLureState.Init;
			this.mInitPositionY = false;
			this.mIsUnderWaterCamera = false;
			this.m_ratePosY = 0f;
			this.mLureNowTimeDiving = 0f;
			this.mLureMaxTimeDiving = 0f;
			this.cameraChangeTimer = 0f;
			this.mIsChangeCamera = false;
			break;
		case BassLureState.Init:
			this.setupLureInfo();
			this.mBassLureState = BassLureState.SplashDown;
			break;
		case BassLureState.SplashDown:
			this.mIsChangeCamera = true;
			this.splashDown();
			break;
		case BassLureState.InputButtonWait:
			this.inputButtonWait();
			this.retrieveWait();
			break;
		case BassLureState.InputButtonMove:
			this.inputButtonMove();
			this.retrieveMove();
			break;
		case BassLureState.DepthDivingWait:
			this.depthDivingWait();
			break;
		case BassLureState.Reset:
			// Reset returns to Wait in the same frame, so the lure idles until startLureAction is
			// called again.
			this.lureReset();
			this.mBassLureState = BassLureState.Wait;
			this.mIsChangeCamera = false;
			break;
		case BassLureState.FishingInit:
			// Snaps the lure onto the fish being fought. FishingUpdate then leaves position to
			// other code and also stops the swing below.
			this.lureReset();
			base.transform.position = Singleton<FishManager>.Instance.FightFish.transform.position;
			this.mBassLureState = BassLureState.FishingUpdate;
			break;
		case BassLureState.FastRitriaveReset:
			this.faseRitriaveReset();
			break;
		case BassLureState.FishingUpdate:
			break;
		}
		if (this.mBassLureState != BassLureState.FishingUpdate)
		{
			// Sine swing on yaw and roll that keeps the current pitch, so pitch changes made by
			// the retrieve code are not overwritten. Type 2 at power 1 with timer π/2 gives yaw
			// 20° and roll 45°.
			Vector3 vector = this.mSwingWidth[(int)this.mBassLureType];
			vector = this.LureDefaultLocalAngles + Mathf.Sin(this.mLureRotationTimer) * vector * this.mRotationAxisYZPower;
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, vector.y, vector.z);
			this.mLureRotationTimer += this.mLureAngleSpeed[(int)this.mBassLureType] * Time.deltaTime;
		}

        //水中カメラ
		if (Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			// Diving lures switch to the underwater camera once LureTargetcalc finds that enough
			// frames have passed, but only after splashdown and not while a bite is being waited
			// on.
			if (this.LureTargetcalc() && !this.mIsUnderWaterCamera && !Singleton<FishManager>.Instance.BiteDownWaitFlag)
			{
				if (this.mIsChangeCamera)
				{
					Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);
					this.cameraChangeTimer = 0f;
					this.mIsUnderWaterCamera = true;
				}
			}
			// The frame counter advances in states at or after InputButtonMove. For the four fall
			// lures it also advances in every other state.
			if (this.mBassLureState >= BassLureState.InputButtonMove || this.mBassLureState == BassLureState.FishingUpdate)
			{
				float num = 1f / Time.deltaTime;
				this.mLureNowTimeDiving += Time.deltaTime * num;
			}
			else if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.SpinnerBait || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.RubberJig || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.CurlyTail || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.JiggingSpoon)
			{
				float num2 = 1f / Time.deltaTime;
				this.mLureNowTimeDiving += Time.deltaTime * num2;
			}
			UnderwaterFightCamera underwaterFightCamera = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
			// Runs on the first frame that the underwater camera is active. It places a diving
			// lure at its minimum action depth, no deeper than -1 from the mRayDirection clamp,
			// and derives mDepthRate from that depth. For example, y -1 with a fast-reeling rate
			// of 0.5 and water depth 4 gives 1 / 2 = 0.5.
			if ((underwaterFightCamera && underwaterFightCamera.gameObject.activeSelf && !this.mInitPositionY) && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
			{
				this.mCastingInfo.lurePos.y = Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure];

                if( mCastingInfo.lurePos.y < -this.mRayDirection) {
                    mCastingInfo.lurePos.y = -this.mRayDirection;
                }

				float num3 = Mathf.Abs(Bass3Define.FastReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth);
				this.mDepthRate = Mathf.Abs(this.mCastingInfo.lurePos.y / num3);
				this.mInitPositionY = true;
			}
		}
		else if (this.mBassLureState >= BassLureState.InputButtonWait)
		{
			if (this.cameraChangeTimer >= 0.5f)
			{
				if (base.transform.position.y < -0.15f && !this.mIsUnderWaterCamera && !Singleton<FishManager>.Instance.BiteDownWaitFlag)
				{
					Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);
					this.cameraChangeTimer = 0f;
					this.mIsUnderWaterCamera = true;
				}
			}
			if (this.cameraChangeTimer >= 0.5f)
			{
				if (base.transform.position.y > -0.15f && this.mIsUnderWaterCamera && !Singleton<FishManager>.Instance.IsFighting)
				{
					Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.FightCamera);
					this.cameraChangeTimer = 0f;
					this.mIsUnderWaterCamera = false;
				}
			}
		}

		groundCheck();

		this.cameraChangeTimer += Time.deltaTime;

		// The ±0.2 band is a dead zone, so small stick drift does not count as input.
		if (Singleton<VirtualPad>.Instance.getAxisY() > 0.2f || Singleton<VirtualPad>.Instance.getAxisY() < -0.2f)
		{
			this.mIsVirtualPadInput = true;
		}
		else
		{
			this.mIsVirtualPadInput = false;
		}


        if (m_DebugBassLure != null)
        {
            int bassLureType = (int)this.mBassLureType;
            int lv = Singleton<GameManager>.Instance.PlayerData.getLureLv(bassLureType);
            int actionType = (int)m_CurrentActionType;

            for(int i = 0; i < 3; i++) {
                float point = m_DebugBassLure.getAppealRange(lv, bassLureType, (BassLure.ActionType)m_CurrentActionType, i);
            }
        }


    }

	/// <summary>
	/// Casts three downward rays each frame. Ray one, from 0.05 above the lure, sets
	/// mIsUnderGround. Ray two, 0.5 long, sets mIsUnderWaterCameraLock. Ray three, from the surface
	/// at y = 0, measures mWaterSurfaceDepth. The method then publishes the lure's depth ratio as
	/// LureDivingRate.
	/// </summary>
	private void groundCheck()
	{
		Vector3 direction = new Vector3(0f, -1f, 0f);
		Vector3 origin = new Vector3(base.transform.position.x + 0.01f, base.transform.position.y + 0.05f, base.transform.position.z);
		Ray ray = new Ray(origin, direction);
        float hitDirection = Bass3Define.RayHitDirection;

        //アクション時かどうか
        if (!Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
        {
            hitDirection = Bass3Define.RayHitDirection;
        }
        else {
            hitDirection = Bass3Define.ActionRayHitDirection;
        }

        //潜行ルアーの最低ラインよりも、座標が深い場合は、それに合わせる
        if (hitDirection < Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
        {
            hitDirection = ray.direction.magnitude;
        }

        this.mIsUnderGround = Physics.Raycast(ray, out RaycastHit raycastHit, hitDirection, this.mLayerMask);
        this.mRayDirection = ray.direction.magnitude;

        if (this.mIsUnderGround)
		{
			Debug.DrawRay(ray.origin, ray.direction, Color.red);
		}
		else
		{
			Debug.DrawRay(ray.origin, ray.direction, Color.blue);
		}
		Vector3 direction2 = new Vector3(0f, -1f, 0f);
		Vector3 origin2 = new Vector3(base.transform.position.x, base.transform.position.y + 0.05f, base.transform.position.z);
		Ray ray2 = new Ray(origin2, direction2);
		this.mIsUnderWaterCameraLock = Physics.Raycast(ray2, out raycastHit, 0.5f, this.mLayerMask);
		if (this.mIsUnderWaterCameraLock)
		{
			Debug.DrawRay(ray2.origin, ray2.direction, Color.red);
		}
		else
		{
			Debug.DrawRay(ray2.origin, ray2.direction, Color.yellow);
		}
		Vector3 direction3 = new Vector3(0f, -1f, 0f);
		// Starts at the water surface (y = 0), so the hit distance equals the water depth under
		// the lure.
		Vector3 origin3 = new Vector3(base.transform.position.x + 0.01f, 0f, base.transform.position.z);
		Ray ray3 = new Ray(origin3, direction3);
		RaycastHit raycastHit2;
		if (Physics.Raycast(ray3, out raycastHit2, float.PositiveInfinity, this.mLayerMask))
		{
			this.mWaterSurfaceDepth = raycastHit2.distance;
			// For these six lures the measured depth is capped at the lure's LureMaxDepth. For
			// example, with LureMaxDepth -2 over water 5 deep, -5 < -2, so mWaterSurfaceDepth
			// becomes 2 and ratios are taken against 2.
			if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.SuspendMinnow || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.SpinnerBait || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.DeepCrank || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.RubberJig || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.CurlyTail || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.JiggingSpoon)
			{
				if (-this.mWaterSurfaceDepth < Bass3Define.LureMaxDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
				{
					this.mWaterSurfaceDepth = Bass3Define.LureMaxDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * -1f;
				}
			}
		}
		// Anything above -0.05 counts as the surface and reports 0. Otherwise the ratio is |y| /
		// depth, so y -1 over depth 4 reports 0.25.
		if (base.transform.position.y < -0.05f)
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().LureDivingRate = Mathf.Abs(base.transform.position.y / this.mWaterSurfaceDepth);
		}
		else
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().LureDivingRate = 0f;
		}
	}

	/// <summary>
	/// Reads the equipped lure once per cast. Its speeds and max depth stay fixed until the next
	/// Init, even if the equipment changes mid-cast.
	/// </summary>
	private void setupLureInfo()
	{
		this.mBassLureType = Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		this.mLureDownSpeed = this.mLureSpeedTbl[1, (int)this.mBassLureType];
		this.mLureUpSpeed = this.mLureSpeedTbl[0, (int)this.mBassLureType];
		this.mMaxDepth = this.mLureDepthData[0, (int)this.mBassLureType];
	}

	/// <summary>
	/// Sinks the lure each frame until it passes its group's entry depth. It then awards appeal,
	/// vibrates, and moves to InputButtonWait. At 1.5 units/s, reaching -0.1 from 0 takes about
	/// 0.07 s. The check runs before the subtraction, so the lure sinks one more step on the frame
	/// it switches.
	/// </summary>
	private void splashDown()
	{
		GameObject currentEquipLure = Singleton<PlayerManager>.Instance.CurrentEquipLure;
		// Re-centres the lure model's local offset on every SplashDown frame.
		currentEquipLure.transform.localPosition = new Vector3(0f, 0f, 0.03f);
		// Called on every SplashDown frame, not only once.
		base.transform.GetComponent<BassLure>().StartRitriave();
		switch (this.mBassLureType)
		{
		case BassLure.LureType.FloatingMinnow:
		case BassLure.LureType.ShallowCrank:
		case BassLure.LureType.SuspendMinnow:
		case BassLure.LureType.DeepCrank:
		case BassLure.LureType.JiggingSpoon:
			if (mCastingInfo.lurePos.y <= -0.1f)
			{
				Singleton<FishManager>.Instance.addAppealPoint(SplashDownAppealPoint[(int)this.mBassLureType]);
				if (this.mBassLureType == BassLure.LureType.JiggingSpoon)
				{
					Singleton<PlayerManager>.Instance.Player.ReelIn = true;
					LureAnimController component3 = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
					component3.changeMotion(LureAction.MotionFlag.reeling, null);
					component3.setMotionSpeed(0.5f);
				}
				Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_SplashDown);
				this.mBassLureState = BassLureState.InputButtonWait;
			}
			this.mCastingInfo.lurePos.y -= 1.5f * Time.deltaTime;
			break;
		// These three lures enter at -0.05, shallower than the -0.1 used by the group above, and
		// start reeling as soon as they land.
		case BassLure.LureType.SpinnerBait:
		case BassLure.LureType.RubberJig:
		case BassLure.LureType.CurlyTail:
			if (this.mCastingInfo.lurePos.y <= -0.05f)
			{
				Singleton<FishManager>.Instance.addAppealPoint(SplashDownAppealPoint[(int)this.mBassLureType]);
				if (this.mBassLureType == BassLure.LureType.SpinnerBait || this.mBassLureType == BassLure.LureType.RubberJig || this.mBassLureType == BassLure.LureType.CurlyTail)
				{
					LureAnimController component4 = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
					component4.changeMotion(LureAction.MotionFlag.posing, null);
				}
				Singleton<PlayerManager>.Instance.Player.ReelIn = true;
				// Lures flagged in AmountMovementReeling replace the posing motion just set with a
				// half-speed reeling motion.
				if (Bass3Define.AmountMovementReeling[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
				{
					LureAnimController component5 = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
					component5.changeMotion(LureAction.MotionFlag.reeling, null);
					component5.setMotionSpeed(0.5f);
				}
				Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_SplashDown);
				this.mBassLureState = BassLureState.InputButtonWait;
			}
			this.mCastingInfo.lurePos.y -= 1.5f * Time.deltaTime;
			break;
		// Top-water lures sink at only 0.5 units/s and enter at -0.01, so they settle just under
		// the surface.
		case BassLure.LureType.PencilBait:
		case BassLure.LureType.DoublesAcmeShah:
			if (this.mCastingInfo.lurePos.y <= -0.01f)
			{
				Singleton<FishManager>.Instance.addAppealPoint(SplashDownAppealPoint[(int)this.mBassLureType]);
				Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_SplashDown);
				this.mBassLureState = BassLureState.InputButtonWait;
			}
			this.mCastingInfo.lurePos.y -= 0.5f * Time.deltaTime;
			break;
		}
		// Runs again here so that the depth and diving rate reflect the position just moved this
		// frame.
		this.groundCheck();
	}

	/// <summary>
	/// Dispatches on the chosen action while the lure is paused. None only refreshes
	/// mLureMaxTimeDiving for diving lures. LeeRingAndPause starts reeling and moves to
	/// InputButtonMove. Each motion action goes through actionBeforeAngleAdjustment, which decides
	/// when the state changes.
	/// </summary>
	private void inputButtonWait()
	{
		LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		switch (m_CurrentActionType)
		{
		case BassLure.ActionType.None:
			if (Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
			{
				// Target depth as a positive distance, at least mRayDirection (1). For example, a
				// minimum depth of -0.5 gives 0.5, which is raised to 1. Dividing by the sink step
				// per frame turns it into a frame count.
				float num = -Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure];

                if (mRayDirection > num) {
                    num = mRayDirection;
                }

				this.mLureMaxTimeDiving = num / (this.mLureDownSpeed * Time.deltaTime);
				Singleton<DebugManager>.Instance.DebugLog("mLureMaxTimeDiving" + this.mLureMaxTimeDiving);
			}
			break;
		// The reel motion is started only if the reel button is already held. The state moves on
		// either way, and inputButtonMove ends the reel once the button is released.
		case BassLure.ActionType.LeeRingAndPause:
			if (this.mIsReelInButton)
			{
				Singleton<PlayerManager>.Instance.Player.ReelIn = true;
				if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.SpinnerBait || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.RubberJig || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.CurlyTail || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.JiggingSpoon)
				{
					component.changeMotion(LureAction.MotionFlag.reeling, null);
				}
				if (Bass3Define.AmountMovementReeling[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
				{
					component.setMotionSpeed(1f);
				}
			}
			this.mBassLureState = BassLureState.InputButtonMove;
			break;
		case BassLure.ActionType.Twitch:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.twitch);
			break;
		case BassLure.ActionType.Jerk:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.jerking);
			break;
		case BassLure.ActionType.Dancing:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.dancing);
			break;
		case BassLure.ActionType.DogWalk:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.dogwalk);
			break;
		case BassLure.ActionType.Hopping:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.hopping);
			break;
		case BassLure.ActionType.LiftAndFall:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.lift_fall);
			break;
		case BassLure.ActionType.Search:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.search);
			break;
		case BassLure.ActionType.Wave:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.wave);
			break;
		case BassLure.ActionType.BottomBumping:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.bottom_bump);
			break;
		case BassLure.ActionType.Step:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.step);
			break;
		case BassLure.ActionType.Snake:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.snake);
			break;
		case BassLure.ActionType.Slalom:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.slalom);
			break;
		case BassLure.ActionType.Flash:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.flash);
			break;
		case BassLure.ActionType.Dive:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.dive);
			break;
		case BassLure.ActionType.Jigging:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.jigging);
			break;
		case BassLure.ActionType.Tornado:
			this.actionBeforeAngleAdjustment(LureAction.MotionFlag.tornado);
			break;
		default:
			this.mBassLureState = BassLureState.InputButtonMove;
			break;
		}
	}

	/// <summary>
	/// Dispatches on the chosen action while the lure is moving. For None, non-fall lures stop
	/// reeling and return to waiting, while fall lures go through FastRitriaveReset to rescale
	/// their depth first. Each motion action is handed to moveAction.
	/// </summary>
	private void inputButtonMove()
	{
		switch (m_CurrentActionType)
		{
		case BassLure.ActionType.None:
			if (!Bass3Define.IsFallLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
			{
				Singleton<PlayerManager>.Instance.Player.ReelIn = false;
				this.mBassLureState = BassLureState.InputButtonWait;
			}
			else
			{
				this.mBassLureState = BassLureState.FastRitriaveReset;
			}
			break;
		case BassLure.ActionType.LeeRingAndPause:
			// On release of the reel button, the four bottom lures switch to reeling or posing,
			// and the action becomes None. The next frame's None branch then stops the reel and
			// returns to InputButtonWait.
			if (!this.mIsReelInButton)
			{
				if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.SpinnerBait || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.RubberJig || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.CurlyTail || Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.JiggingSpoon)
				{
					LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
					if (Bass3Define.AmountMovementReeling[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
					{
						component.changeMotion(LureAction.MotionFlag.reeling, null);
					}
					else
					{
						component.changeMotion(LureAction.MotionFlag.posing, null);
					}
				}
				m_CurrentActionType = BassLure.ActionType.None;
			}
			break;
		case BassLure.ActionType.Twitch:
			this.moveAction(LureAction.MotionFlag.twitch);
			break;
		case BassLure.ActionType.Jerk:
			this.moveAction(LureAction.MotionFlag.jerking);
			break;
		case BassLure.ActionType.Dancing:
			this.moveAction(LureAction.MotionFlag.dancing);
			break;
		case BassLure.ActionType.DogWalk:
			this.moveAction(LureAction.MotionFlag.dogwalk);
			break;
		case BassLure.ActionType.Hopping:
			this.moveAction(LureAction.MotionFlag.hopping);
			break;
		case BassLure.ActionType.LiftAndFall:
			this.moveAction(LureAction.MotionFlag.lift_fall);
			break;
		case BassLure.ActionType.Search:
			this.moveAction(LureAction.MotionFlag.search);
			break;
		case BassLure.ActionType.Wave:
			this.moveAction(LureAction.MotionFlag.wave);
			break;
		case BassLure.ActionType.BottomBumping:
			this.moveAction(LureAction.MotionFlag.bottom_bump);
			break;
		case BassLure.ActionType.Step:
			this.moveAction(LureAction.MotionFlag.step);
			break;
		case BassLure.ActionType.Snake:
			this.moveAction(LureAction.MotionFlag.snake);
			break;
		case BassLure.ActionType.Slalom:
			this.moveAction(LureAction.MotionFlag.slalom);
			break;
		case BassLure.ActionType.Flash:
			this.moveAction(LureAction.MotionFlag.flash);
			break;
		case BassLure.ActionType.Dive:
			this.moveAction(LureAction.MotionFlag.dive);
			break;
		case BassLure.ActionType.Jigging:
			this.moveAction(LureAction.MotionFlag.jigging);
			break;
		case BassLure.ActionType.Tornado:
			this.moveAction(LureAction.MotionFlag.tornado);
			break;
		}
		// The button flag is dropped unless the reel-and-pause action is still holding it.
		if (m_CurrentActionType != BassLure.ActionType.LeeRingAndPause)
		{
			this.mIsReelInButton = false;
		}
	}

	/// <summary>
	/// Per-frame drift while paused with no action playing. Top-water lures bob and ripple, minnows
	/// and cranks pitch back toward level, and fall lures sink toward their slow-reeling depth. The
	/// closing steps update the margin flag and the fall flags in every case.
	/// </summary>
	private void retrieveWait()
	{
		if (!Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
		{
			bool flag = false;
			switch (this.mBassLureType)
			{
			case BassLure.LureType.PencilBait:
			case BassLure.LureType.DoublesAcmeShah:
				// A ripple appears only when the lure is at or above -0.005, so a lure bobbing
				// just under the surface still makes ripples.
				this.RippleEffect(1.25f, -0.005f);
				this.lureActTopWater(0f, 0.002f);
				if (this.mBassLureType == BassLure.LureType.DoublesAcmeShah)
				{
					// The propellers spin down at PropellerAccel, reaching zero from 1440 deg/s in
					// 1.44 s.
					this.mPropellerAccel -= this.PropellerAccel * Time.deltaTime;
					if (this.mPropellerAccel <= 0f)
					{
						this.mPropellerAccel = 0f;
					}
					this.m_DoubleSwisherPropeller0.transform.localEulerAngles += new Vector3(0f, 0f, this.mPropellerAccel) * Time.deltaTime;
					this.m_DoubleSwisherPropeller1.transform.localEulerAngles += new Vector3(0f, 0f, this.mPropellerAccel) * Time.deltaTime;
				}
				break;
			case BassLure.LureType.FloatingMinnow:
			case BassLure.LureType.ShallowCrank:
				// Ripples and bobbing happen only while the surface camera is active, not the
				// underwater view.
				if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.FightCamera))
				{
					this.RippleEffect(1.25f, 0f);
					this.lureActTopWater(0f, 0.002f);
				}
				if (this.mLureCount <= 30f)
				{
					// Converts Unity's 0–360 angle to a signed one, so 350 becomes -10. The lure
					// pitches back only while this is at or below 0.
					float num = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
					if (num <= 0f)
					{
						base.transform.eulerAngles += new Vector3(this.mRotationSpeedX[1, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
					}
				}
				break;
			case BassLure.LureType.SuspendMinnow:
				if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.FightCamera))
				{
					this.RippleEffect(1.25f, 0f);
					this.lureActTopWater(0f, 0.002f);
				}
				if (this.mLureCount <= 30f)
				{
					float num2 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
					if (num2 <= 0f)
					{
						base.transform.eulerAngles += new Vector3(this.mRotationSpeedX[1, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
					}
				}
				break;
			case BassLure.LureType.SpinnerBait:
            {
				UnderwaterFightCamera underwaterFightCamera = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
				if (underwaterFightCamera.gameObject.activeSelf)
				{
					flag = false;
				}
				if ((underwaterFightCamera != null && underwaterFightCamera.gameObject.activeSelf && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]))
				{
					flag = true;
				}

                // The ratio grows by sink speed / water depth per second. Sink 0.5 over depth 5
                // adds 0.1/s, so the target is reached in about 10 s. The <= test allows one step
                // past 1.
                if(this.mDepthRate <= 1f) {
                    this.mDepthRate += this.mLureDownSpeed / this.mWaterSurfaceDepth * Time.deltaTime;
                }
                this.mCastingInfo.lurePos.y = -(this.mDepthRate * (Bass3Define.SlowReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth));


                float num3 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
				if (num3 <= 0f)
				{
					base.transform.eulerAngles += new Vector3(this.mRotationSpeedX[1, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
				}

            }
            break;
		case BassLure.LureType.DeepCrank:
			if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.FightCamera))
			{
				this.RippleEffect(1.25f, 0f);
				this.lureActTopWater(0f, 0.002f);
			}
			if (this.mLureCount <= 30f)
			{
				float num4 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
				if (num4 <= 0f)
				{
					base.transform.eulerAngles += new Vector3(this.mRotationSpeedX[1, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
				}
			}
			break;
		case BassLure.LureType.JiggingSpoon:
            // The spoon's ratio is held at exactly 1. Below 1 it sinks at the full rate; above 1
            // it comes back at a tenth of that rate.
            if(this.mDepthRate < 1f) {
                this.mDepthRate += this.mLureDownSpeed / this.mWaterSurfaceDepth * Time.deltaTime;
                if (this.mDepthRate > 1f)
                {
                    this.mDepthRate = 1f;
                }
            }
            else if (this.mDepthRate > 1f){
                this.mDepthRate -= 0.1f * (this.mLureDownSpeed / this.mWaterSurfaceDepth) * Time.deltaTime;
                if(this.mDepthRate < 1f) {
                    this.mDepthRate = 1f;
                }
            }

			this.mCastingInfo.lurePos.y = -(this.mDepthRate * (Bass3Define.SlowReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth));
			break;
		case BassLure.LureType.RubberJig:
		case BassLure.LureType.CurlyTail:
			if(this.mDepthRate <= 1f) {
                this.mDepthRate += this.mLureDownSpeed / this.mWaterSurfaceDepth * Time.deltaTime;
			}

            this.mCastingInfo.lurePos.y = -(this.mDepthRate * (Bass3Define.SlowReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth));
			break;
		}
		// The counter falls at 60/s and stops at 0. This sets how long a pause must last before
		// the reeling pitch logic re-arms.
		this.mLureCount -= 60f * Time.deltaTime;
		if (this.mLureCount < 0f)
		{
			this.mLureCount = 0f;
		}
		// The swing fades out over at most about 1.7 s of pausing.
		this.mRotationAxisYZPower -= 0.6f * Time.deltaTime;
		if (this.mRotationAxisYZPower <= 0f)
		{
			this.mRotationAxisYZPower = 0f;
		}
		}
		// The lure is marked as falling, and fall lures leave fast-retrieve mode while paused.
		this.divingMarginCheck();
		this.mIsFall = true;
		if (Bass3Define.IsFallLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().IsFastRitriave = false;
		}
	}

	/// <summary>
	/// Per-frame motion while reeling with no action playing. Top-water lures float up with spray,
	/// minnows and cranks dive and pitch down, the spinner bait avoids obstacles, and fall lures
	/// drift toward their fast-reeling depth. While an action plays, only the swing fades.
	/// </summary>
	private void retrieveMove()
	{
		if (!Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
		{
			float num = this.mMaxDepth + this.mLureDepthData[1, (int)this.mBassLureType];
			float num2 = this.mMaxDepth - this.mLureDepthData[1, (int)this.mBassLureType];
			bool flag = false;
			switch (this.mBassLureType)
			{
			case BassLure.LureType.PencilBait:
			case BassLure.LureType.DoublesAcmeShah:
				this.UndertowEffect();
				if (this.mBassLureType == BassLure.LureType.DoublesAcmeShah)
				{
					this.mPropellerAccel += this.PropellerAccel * Time.deltaTime;
					if (this.mPropellerAccel >= this.PropellerRotationSpeed)
					{
						this.mPropellerAccel = this.PropellerRotationSpeed;
					}
					this.m_DoubleSwisherPropeller0.transform.localEulerAngles += new Vector3(0f, 0f, this.mPropellerAccel) * Time.deltaTime;
					this.m_DoubleSwisherPropeller1.transform.localEulerAngles += new Vector3(0f, 0f, this.mPropellerAccel) * Time.deltaTime;
				}
				// Floats up at the rise speed while below 0, for example from -0.5 to the surface
				// in 2.5 s at 0.2. It can end one step above 0.
				if (this.mCastingInfo.lurePos.y <= 0f)
				{
					this.mCastingInfo.lurePos.y += this.mLureUpSpeed * Time.deltaTime;
				}
				break;
			case BassLure.LureType.FloatingMinnow:
			case BassLure.LureType.ShallowCrank:
				if (!Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
				{
					// Within 8 units of the boat the lure stops diving and pitches up at 20°/s.
					if (this.mPlayer.getBoatToLureDistance() <= 8f)
					{
						if (!this.mIsDepthCalculation)
						{
							// For example, y -1 gives 0.5, and y -2 gives 1, which is capped to
							// 0.8.
							this.mLureNearDistanceSpeed = Mathf.Abs(this.mCastingInfo.lurePos.y / 2f);
							if (this.mLureNearDistanceSpeed >= 0.8f)
							{
								this.mLureNearDistanceSpeed = 0.8f;
							}
							this.mIsDepthCalculation = true;
						}
						float num3 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
						if (num3 <= 0f)
						{
							base.transform.eulerAngles += new Vector3(20f * Time.deltaTime, 0f, 0f);
						}
					}
					else
					{
						// The lure sinks while reeled until it reaches m_ratePosY. Pitching down
						// starts only once mLureCount has built up to 30.
						if (Singleton<PlayerManager>.Instance.Player.ReelIn && !flag && this.mCastingInfo.lurePos.y >= this.m_ratePosY)
						{
							this.mCastingInfo.lurePos.y -= this.mLureDownSpeed * Time.deltaTime;
						}
						if (this.mLureCount >= 30f)
						{
							float num4 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
							if (num4 >= this.mLimitRotationAxisX[(int)this.mBassLureType])
							{
								base.transform.eulerAngles -= new Vector3(this.mRotationSpeedX[0, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
							}
						}
					}
					UnderwaterFightCamera underwaterFightCamera = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
					if ((underwaterFightCamera != null && underwaterFightCamera.gameObject.activeSelf && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]))
					{
						flag = true;
					}
				}
				// Once the underwater camera has taken over, y is eased 10% of the remaining gap
				// per frame toward -(ratio × rate × depth). From -1 toward a target of -2, that
				// moves it to -1.1.
				if (flag)
				{
					if (this.mDepthRate <= 1f)
					{
						this.mDepthRate += this.mLureDownSpeed / this.mWaterSurfaceDepth * Time.deltaTime;
					}
					float num5 = -(this.mDepthRate * Bass3Define.FastReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth);
					this.mCastingInfo.lurePos.y += (num5 - this.mCastingInfo.lurePos.y) * 0.1f;
				}
				break;
			case BassLure.LureType.SuspendMinnow:
				if (this.mPlayer.getBoatToLureDistance() <= 8f)
				{
					if (!this.mIsDepthCalculation)
					{
						this.mLureNearDistanceSpeed = Mathf.Abs(this.mCastingInfo.lurePos.y / 2f);
						if (this.mLureNearDistanceSpeed >= 0.8f)
						{
							this.mLureNearDistanceSpeed = 0.8f;
						}
						this.mIsDepthCalculation = true;
					}
				}
				else
				{
					// Unlike the cases above, the camera check runs before the sink step, so the
					// sink is skipped once the underwater camera is active, and the ratio below is
					// clamped to 1.
					UnderwaterFightCamera underwaterFightCamera2 = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
					if ((underwaterFightCamera2 != null && underwaterFightCamera2.gameObject.activeSelf && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]))
					{
						flag = true;
					}
					if (Singleton<PlayerManager>.Instance.Player.ReelIn && !flag && this.mCastingInfo.lurePos.y >= this.m_ratePosY)
					{
						this.mCastingInfo.lurePos.y -= this.mLureDownSpeed * Time.deltaTime;
					}
					if (this.mLureCount >= 30f)
					{
						float num6 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;

						if (num6 >= this.mLimitRotationAxisX[(int)this.mBassLureType]) {
                            base.transform.eulerAngles -= new Vector3(this.mRotationSpeedX[0, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
                        }
					}
				}
				if (flag)
				{
					if (this.mDepthRate <= 1f)
					{
						this.mDepthRate += this.mLureDownSpeed / this.mWaterSurfaceDepth * Time.deltaTime;
						if (this.mDepthRate > 1f)
						{
							this.mDepthRate = 1f;
						}
					}
					float num7 = -(this.mDepthRate * Bass3Define.FastReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth);
					this.mCastingInfo.lurePos.y += (num7 - this.mCastingInfo.lurePos.y) * 0.1f;
				}
				break;
			case BassLure.LureType.SpinnerBait:
			{
				
				// Casts a 1.25-long ray backward from the lure. When it hits, the lure rises at
				// 0.3/s.
				Ray ray2 = new Ray(base.transform.position, -base.transform.forward);
				if (Physics.Raycast(ray2, out RaycastHit raycastHit, 1.25f, this.mLayerMask))
				{
					this.mCastingInfo.lurePos.y += 0.3f * Time.deltaTime;
					Debug.DrawRay(ray2.origin, -base.transform.forward, Color.black);
				}
				UnderwaterFightCamera underwaterFightCamera3 = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
				if ((underwaterFightCamera3 != null && underwaterFightCamera3.gameObject.activeSelf && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]))
				{
					flag = true;
				}
				if (!flag && this.mCastingInfo.lurePos.y >= this.m_ratePosY)
				{
					this.mCastingInfo.lurePos.y -= this.mLureDownSpeed * Time.deltaTime;
				}
				float num8 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
				if (num8 <= 0f)
				{
					base.transform.eulerAngles += new Vector3(this.mRotationSpeedX[1, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
				}
				this.fallLureTargetMove();
				break;
			}
			case BassLure.LureType.DeepCrank:
				// The deep crank sinks until the bottom is within 0.1, then knocks along it.
				// Within 0.05 it rises at 0.2/s, and once 0.2 clear it sinks again. If the ray
				// misses, the hit stays at its default and reads a distance of 0, which counts as
				// touching bottom.
				if (Singleton<PlayerManager>.Instance.Player.ReelIn)
				{
					Ray ray3 = new Ray(base.transform.position, -base.transform.up);
					RaycastHit raycastHit2;
					Physics.Raycast(ray3, out raycastHit2, float.PositiveInfinity, this.mLayerMask);
					UnderwaterFightCamera underwaterFightCamera4 = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
					if ((underwaterFightCamera4 != null && underwaterFightCamera4.gameObject.activeSelf && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]))
					{
						flag = true;
					}
					if (!this.mIsDeepCrankKnockStart)
					{
						if (raycastHit2.distance <= 0.1f)
						{
							this.mIsDeepCrankKnockStart = true;
						}
						else if (this.mCastingInfo.lurePos.y >= this.m_ratePosY && !flag)
						{
							this.mCastingInfo.lurePos.y -= this.mLureDownSpeed * Time.deltaTime;
						}
					}
					else
					{
						if (raycastHit2.distance <= 0.05f && !this.mIsDeepCrankKnockUp)
						{
							this.mIsDeepCrankKnockUp = true;
						}
						else if (raycastHit2.distance >= 0.2f && this.mIsDeepCrankKnockUp)
						{
							this.mIsDeepCrankKnockUp = false;
						}
						if (this.mIsDeepCrankKnockUp)
						{
							this.mCastingInfo.lurePos.y += 0.2f * Time.deltaTime;
						}
						else
						{
							this.mCastingInfo.lurePos.y -= 0.2f * Time.deltaTime;
						}
					}
					if (this.mLureCount >= 30f)
					{
						float num9 = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
						if (num9 >= this.mLimitRotationAxisX[(int)this.mBassLureType])
						{
							base.transform.eulerAngles -= new Vector3(this.mRotationSpeedX[0, (int)this.mBassLureType] * Time.deltaTime, 0f, 0f);
						}
					}
				}
				if (flag)
				{
					if (this.mDepthRate <= 1f)
					{
						this.mDepthRate += this.mLureDownSpeed / this.mWaterSurfaceDepth * Time.deltaTime;
					}
					float num10 = -(this.mDepthRate * Bass3Define.FastReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth);
					this.mCastingInfo.lurePos.y += (num10 - this.mCastingInfo.lurePos.y) * 0.1f;
				}
				break;
			case BassLure.LureType.JiggingSpoon:
				{
				UnderwaterFightCamera underwaterFightCamera5 = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
				// The spoon is handed over only once it is at or below m_ratePosY, so it keeps
				// sinking directly until that depth.
				if ((underwaterFightCamera5 != null && underwaterFightCamera5.gameObject.activeSelf && 
                    Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] && 
                    this.mCastingInfo.lurePos.y <= this.m_ratePosY))
				{
					flag = true;
				}
				if (Singleton<PlayerManager>.Instance.Player.ReelIn && !flag && this.mCastingInfo.lurePos.y >= this.m_ratePosY)
				{
					this.mCastingInfo.lurePos.y -= this.mLureDownSpeed * Time.deltaTime;
				}
				this.fallLureTargetMove();
				break;
                }
			case BassLure.LureType.RubberJig:
			case BassLure.LureType.CurlyTail:
				{
				UnderwaterFightCamera underwaterFightCamera6 = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
				if ((underwaterFightCamera6 != null && underwaterFightCamera6.gameObject.activeSelf && Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]))
				{
					flag = true;
				}
					
				if (Singleton<PlayerManager>.Instance.Player.ReelIn && !flag && this.mCastingInfo.lurePos.y >= this.m_ratePosY)
				{
					this.mCastingInfo.lurePos.y -= this.mLureDownSpeed * Time.deltaTime;
				}
				this.fallLureTargetMove();
				break;
				}
			}
			// At 150/s the counter hits its cap of 100 after about 0.67 s of reeling.
			this.mLureCount += 150f * Time.deltaTime;
			if (this.mLureCount > 100f)
			{
				this.mLureCount = 100f;
			}
			// The swing builds up to full over 2.5 s of plain reeling.
			if (!Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
			{
				this.mRotationAxisYZPower += 0.4f * Time.deltaTime;
				if (this.mRotationAxisYZPower >= 1f)
				{
					this.mRotationAxisYZPower = 1f;
				}
			}
			else
			{
				this.mRotationAxisYZPower -= 1.2f * Time.deltaTime;
				if (this.mRotationAxisYZPower <= 0f)
				{
					this.mRotationAxisYZPower = 0f;
				}
			}
		}
		else
		{
			// While an action plays, the swing fades at 1.2/s, so a full swing is gone in under a
			// second.
			this.mRotationAxisYZPower -= 1.2f * Time.deltaTime;
			if (this.mRotationAxisYZPower <= 0f)
			{
				this.mRotationAxisYZPower = 0f;
			}
		}
		// The lure is marked as not falling, and fall lures enter fast-retrieve mode while reeled.
		this.divingMarginCheck();
		this.mIsFall = false;
		if (Bass3Define.IsFallLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().IsFastRitriave = true;
		}
	}

	/// <summary>
	/// Runs after every Update. When other code has moved the lure and raised
	/// LureMoveAfterPosCalcFlag, it re-derives mDepthRate from the new y so later retrieve steps
	/// continue from there. For example, y -1 with a rate of 0.5 and depth 4 gives 0.5. Clearing
	/// the flag makes this run once per request.
	/// </summary>
	private void LateUpdate()
	{
		if (Singleton<PlayerManager>.Instance.LureMoveAfterPosCalcFlag)
		{
			float num = Mathf.Abs(Bass3Define.FastReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth);
			this.mDepthRate = Mathf.Abs(this.mCastingInfo.lurePos.y / num);
			Singleton<PlayerManager>.Instance.LureMoveAfterPosCalcFlag = false;
		}
	}

	/// <summary>
	/// Returns true if any row of the diving frame table has both bounds set (neither is -1),
	/// satisfies min &lt; mLureMaxTimeDiving &lt;= max, and has had at least its Flame frames
	/// counted. For example, a row with min 200, max 400 and Flame 150, with a max time of 300,
	/// turns true after 150 frames. An empty table gives false.
	/// </summary>
	private bool LureTargetcalc()
	{
		bool result = false;
		int num = Singleton<GameManager>.Instance.m_LureDivingFlame.getLureFlameInfoTbl().Length;
		for (int i = 0; i < num; i++)
		{
			if (Singleton<GameManager>.Instance.m_LureDivingFlame.getLureFlameInfoTbl(i).FlameMaxParam != -1f && Singleton<GameManager>.Instance.m_LureDivingFlame.getLureFlameInfoTbl(i).FlameMinParam != -1f && Singleton<GameManager>.Instance.m_LureDivingFlame.getLureFlameInfoTbl(i).FlameMaxParam >= this.mLureMaxTimeDiving && Singleton<GameManager>.Instance.m_LureDivingFlame.getLureFlameInfoTbl(i).FlameMinParam < this.mLureMaxTimeDiving && this.mLureNowTimeDiving >= Singleton<GameManager>.Instance.m_LureDivingFlame.getLureFlameInfoTbl(i).Flame)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Moves the lure straight up or down toward y = -(fast-reeling rate × water depth) at 0.25
	/// units/s. Only y differs between the two points, so the normalized step is purely vertical.
	/// It stops within 0.05 and starts again only at 0.5 away: with a target of -2, it rests at
	/// -1.97 and resumes if the lure drifts to -1.5.
	/// </summary>
	private void fallLureTargetMove()
	{
		Vector3 vector = this.mCastingInfo.lurePos;
		vector.y = -Bass3Define.FastReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] * this.mWaterSurfaceDepth;
		Vector3 a = vector - this.mCastingInfo.lurePos;
		a.Normalize();
		if (Vector3.Distance(vector, this.mCastingInfo.lurePos) <= 0.05f && !this.mIsMoveComp)
		{
			this.mIsMoveComp = true;
		}
		else if (Vector3.Distance(vector, this.mCastingInfo.lurePos) >= 0.5f)
		{
			this.mIsMoveComp = false;
		}
		if (!this.mIsMoveComp)
		{
			this.mCastingInfo.lurePos += a * 0.25f * Time.deltaTime;
		}
	}

	/// <summary>
	/// Prepares an action before its motion plays. The spinner bait first pitches at 400°/s until
	/// its signed pitch reaches 0. Diving lures start at once if they are at or below m_ratePosY;
	/// otherwise they keep reeling in DepthDivingWait. Every other lure starts at once.
	/// </summary>
	private void actionBeforeAngleAdjustment(LureAction.MotionFlag motionFlag)
	{
		this.m_ratePosY = Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure];

		this.mIsActionLock = true;
		// Non-diving lures are marked as acting immediately. Diving lures are marked only when
		// their motion actually starts below.
		if (!Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			this.mLureStateInfo.IsAction = true;
		}
		LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		if (Bass3Define.AmountMovementReeling[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			component.setMotionSpeed(1f);
		}
		if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.SpinnerBait)
		{
			base.transform.eulerAngles += new Vector3(400f, 0f, 0f) * Time.deltaTime;
			float num = (base.transform.eulerAngles.x > 180f) ? (base.transform.eulerAngles.x - 360f) : base.transform.eulerAngles.x;
			if (num >= 0f)
			{
				component.changeMotion(motionFlag, base.transform);
				this.mBassLureState = BassLureState.InputButtonMove;
			}
		}
		else if (Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			bool flag = false;
			if (Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y <= this.m_ratePosY)
			{
				flag = true;
			}
			if (flag)
			{
				Singleton<PlayerManager>.Instance.Player.ReelIn = false;

				component.changeMotion(motionFlag, base.transform);

                this.mIsDivingActionWait = false;
				this.mLureStateInfo.IsAction = true;
				this.mBassLureState = BassLureState.InputButtonMove;
			}
			else
			{
				this.m_ratePosY = Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure];
				this.mIsDivingActionWait = true;
				Singleton<PlayerManager>.Instance.Player.ReelIn = true;
				this.mBassLureState = BassLureState.DepthDivingWait;
			}
		}
		else
		{
			component.changeMotion(motionFlag, base.transform);
			
			this.mBassLureState = BassLureState.InputButtonMove;
		}

        // Keeps the action depth no deeper than -0.95. For example, a minimum depth of -1.5
        // becomes -(1 - 0.05).
        if (-this.mRayDirection > this.m_ratePosY) {
            m_ratePosY = -(this.mRayDirection - 0.05f);
        }
	}

	/// <summary>
	/// Plays an action each frame. The first call on a lure not yet acting starts the motion. Once
	/// the animation ends, the lure returns to the wait motion, resets its swing, and either
	/// resumes reeling or clears the action. Diving lures that are not yet deep enough skip all of
	/// this.
	/// </summary>
	private void moveAction(LureAction.MotionFlag motionFlag)
	{
		LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		this.mIsActionLock = true;
		if (Bass3Define.IsActionDivingLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			bool flag = false;
			if (Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y <= this.m_ratePosY)
			{
				flag = true;
			}
			if (flag)
			{
				this.mIsDivingActionWait = false;
			}
			else
			{
				this.m_ratePosY = Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure];
				if (!this.mIsActionLock)
				{
					this.mIsDivingActionWait = true;
					this.mBassLureState = BassLureState.DepthDivingWait;
				}
			}
		}
		if (!this.mIsDivingActionWait)
		{
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;
			if (this.mLureStateInfo.IsAction)
			{
				// The end check runs only on frames after the motion was started, because IsAction
				// is set on the same frame as changeMotion.
				if (component.isEndAnimation())
				{
					component.changeMotion(LureAction.MotionFlag.wait, null);
					if (this.mIsInterruptAction)
					{
						this.actionReset();
						this.actionToRitrieve();
					}
					else
					{
						this.actionReset();
						m_CurrentActionType = BassLure.ActionType.None;
					}
					// Zeroing mLureCount makes the next reel wait 0.2 s before pitching down
					// again.
					this.mLureCount = 0f;
					if (Bass3Define.IsFallLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
					{
						// Invoke calls FallActionAfter by name, so renaming that method breaks
						// this delayed call.
						base.Invoke("FallActionAfter", 0.1f);
					}
				}
			}
			else
			{
				this.mLureStateInfo.IsAction = true;
				this.mIsInterruptAction = true;
				component.changeMotion(motionFlag, base.transform);
			}
		}

        if (-this.mRayDirection > this.m_ratePosY)
        {
            m_ratePosY = -(this.mRayDirection - 0.05f);
        }
	}

	/// <summary>
	/// Keeps reeling through retrieveMove until the lure reaches m_ratePosY. It then returns to
	/// InputButtonMove with mIsDivingActionWait set, so moveAction checks the depth once more
	/// before starting the motion.
	/// </summary>
	private void depthDivingWait()
	{
		this.retrieveMove();
		this.mIsActionLock = true;
		if (Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y <= this.m_ratePosY)
		{
			this.m_ratePosY = Bass3Define.MinActionDivingDepth[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure];
            mIsDivingActionWait = true;
            this.mBassLureState = BassLureState.InputButtonMove;

            if (-this.mRayDirection > this.m_ratePosY)
            {
                m_ratePosY = -(this.mRayDirection - 0.05f);
            }
        }
	}

	/// <summary>
	/// Called 0.1 s after a fall lure finishes an action. It restores the reeling motion and clears
	/// IsAction, so retrieveWait and retrieveMove resume their normal movement.
	/// </summary>
	private void FallActionAfter()
	{
		LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		component.changeMotion(LureAction.MotionFlag.reeling, null);
		Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction = false;
	}

	/// <summary>
	/// Zeroes the swing and the effect timers, so effects after an action wait their full delay.
	/// </summary>
	private void actionReset()
	{
		this.mLureRotationTimer = 0f;
		this.mRotationAxisYZPower = 0f;
		this.mUndertowAppearTimer = 0f;
		this.mDoubleSwisherSplashTimer = 0f;
		this.mRippleTimer = 0f;
	}

	/// <summary>
	/// Resumes reeling after an interrupted action by faking a held reel button under
	/// LeeRingAndPause, which inputButtonMove then ends when the button is really released.
	/// </summary>
	private void actionToRitrieve()
	{
		this.mIsInterruptAction = false;
		this.mIsReelInButton = true;
		Singleton<PlayerManager>.Instance.Player.ReelIn = true;
		m_CurrentActionType = BassLure.ActionType.LeeRingAndPause;
		this.mBassLureState = BassLureState.InputButtonMove;
	}

	/// <summary>
	/// Spawns a spray on the lure every 0.5 s while it is reeled. DoublesAcmeShah also gets a
	/// second, rear-facing spray every 0.85 s.
	/// </summary>
	private void UndertowEffect()
	{
		if (this.mUndertowAppearTimer >= 0.5f)
		{
			GameObject gameObject = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray00, base.gameObject);
			gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			gameObject.transform.localPosition += new Vector3(0f, 0.01f, 0.02f);
			this.mUndertowAppearTimer = 0f;
		}
		this.mUndertowAppearTimer += Time.deltaTime;
		if (this.mBassLureType == BassLure.LureType.DoublesAcmeShah && this.mDoubleSwisherSplashTimer >= 0.85f)
		{
			GameObject gameObject2 = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray01, base.gameObject);
			gameObject2.transform.localPosition += new Vector3(0f, -0.02f, 0.05f);
			gameObject2.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			this.mDoubleSwisherSplashTimer = 0f;
		}
		this.mDoubleSwisherSplashTimer += Time.deltaTime;
	}

	/// <summary>
	/// Spawns a ripple every delayTime seconds while the lure is at or above apperHeight, then
	/// unparents it so it stays where it formed. The timer keeps running while the lure is too
	/// deep, so a ripple appears as soon as the lure resurfaces.
	/// </summary>
	private void RippleEffect(float delayTime, float apperHeight = 0f)
	{
		if (this.mRippleTimer >= delayTime)
		{
			if (base.transform.position.y >= apperHeight)
			{
				GameObject currentEquipLure = Singleton<PlayerManager>.Instance.CurrentEquipLure;
				Vector3 vector = new Vector3(currentEquipLure.transform.localPosition.x, currentEquipLure.transform.localPosition.y + 0.0065f, currentEquipLure.transform.localPosition.z + 0.025f);
				GameObject gameObject = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Ripple, currentEquipLure);
				gameObject.transform.localPosition = vector;
				gameObject.transform.parent = null;
				this.mRippleTimer = 0f;
			}
		}
		this.mRippleTimer += Time.deltaTime;
	}

	/// <summary>
	/// Clears the per-cast movement state. mRippleTimer is set to 2, above the 1.25 s delay, so the
	/// first ripple of the next cast appears at once.
	/// </summary>
	private void lureReset()
	{
		base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		this.cameraChangeTimer = 0f;
		this.mLureRotationTimer = 0f;
		this.mRippleTimer = 2f;
		this.mDepthRate = 0f;
		this.mPreHeight = 0f;
		this.mIsDepthCalculation = false;
		this.mIsActionLock = false;
		this.mIsDeepCrankKnockStart = false;
		this.mIsDeepCrankKnockUp = false;
		this.mIsDivingActionWait = false;
		this.mIsMoveComp = false;
        this.m_CurrentActionType = BassLure.ActionType.None;
		Singleton<PlayerManager>.Instance.Player.ReelIn = false;
		if (Bass3Define.IsFallLure[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().IsFastRitriave = false;
		}
		LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		component.setMotionSpeed(1f);
	}

	/// <summary>
	/// Rescales mDepthRate against the slow-reeling rate so that retrieveWait continues from the
	/// current depth. For example, y -1 over depth 4 with a rate of 0.5 gives 1 / 2 = 0.5.
	/// </summary>
	private void faseRitriaveReset()
	{
		Singleton<PlayerManager>.Instance.Player.ReelIn = true;
		LureAnimController component = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		if (Bass3Define.AmountMovementReeling[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
		{
			component.setMotionSpeed(0.5f);
		}
		this.mDepthRate = Mathf.Abs(this.mCastingInfo.lurePos.y / (this.mWaterSurfaceDepth * Bass3Define.SlowReelingFallLureDepthRate[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure]));
		this.mIsMoveComp = false;
		this.mBassLureState = BassLureState.InputButtonWait;
	}

	public void setLureStateInputWait()
	{
		this.mBassLureState = BassLureState.InputButtonWait;
	}

	/// <summary>
	/// Bobs the lure around the surface. The sine phase advances 30 per second over a period of 50,
	/// so one bob takes about 1.67 s, with a step of up to 0.00075 × mLureActWaveVal per frame.
	/// While below 0, y is pulled up by 1/16 of its depth each frame, so -0.16 becomes -0.15. The
	/// pull is skipped when the fought fish has come off.
	/// </summary>
	private void lureActTopWater(float posY, float rate = 0.002f)
	{
		if (this.mCastingInfo.lurePos.y < posY)
		{
			this.mLureActWaveVal += 0.1f;
			if (this.mLureActWaveVal > 1f)
			{
				this.mLureActWaveVal = 1f;
			}
		}
		this.mWaveTimer += 30f * Time.deltaTime;
		this.mCastingInfo.lurePos.y += Mathf.Sin(this.mWaveTimer % 50f * 2f * 3.14159274f / 50f) * 0.00075f * this.mLureActWaveVal;
		if (Singleton<FishManager>.Instance.FightFishGameObject != null)
		{
			if (!Singleton<FishManager>.Instance.FightFishGameObject.HookOffFlag && this.mCastingInfo.lurePos.y < 0f)
			{
				this.mCastingInfo.lurePos.y -= this.mCastingInfo.lurePos.y / 16f;
			}
		}
		else if (this.mCastingInfo.lurePos.y < 0f)
		{
			this.mCastingInfo.lurePos.y -= this.mCastingInfo.lurePos.y / 16f;
		}
	}

	private void lureSpeedAveSet()
	{
	}

	private void lureSpeedAveSet2()
	{
	}

	public void startLureAction()
	{
		this.mBassLureState = BassLureState.Start;
	}

    /// <summary>
    /// Only requests the reset. The next Update runs lureReset and returns to Wait.
    /// </summary>
    public void resetLureAction()
    {
        Singleton<DebugManager>.Instance.DebugLog("ResetLureAction");
        m_CurrentActionType = BassLure.ActionType.None;
        this.mBassLureState = BassLureState.Reset;
        this.mIsReelInButton = false;
    }

	public void fishingLureAction()
	{
		this.mBassLureState = BassLureState.FishingInit;
	}

	/// <summary>
	/// Raises IsDivingMargin when the lure is more than 0.25 above its maximum depth. With
	/// mMaxDepth -1, y -0.5 gives -0.5 &lt; -0.25, so the flag is true; y -0.8 gives -0.2, so it is
	/// false.
	/// </summary>
	private void divingMarginCheck()
	{
		if (this.mMaxDepth - this.mCastingInfo.lurePos.y < -0.25f)
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().IsDivingMargin = true;
		}
		else
		{
			Singleton<PlayerManager>.Instance.getLureStateInfo().IsDivingMargin = false;
		}
	}

	private void OnGUI()
	{
	}

	public void setIsReelInButton(bool isReelIn)
	{
		this.mIsReelInButton = isReelIn;
	}

	public bool getIsReelInButton()
	{
		return this.mIsReelInButton;
	}

	public BassLure.ActionType getCurrentLureAction()
	{
		return this.m_CurrentActionType;
	}

	public bool getIsActiongButtonLock()
	{
		return this.mIsActionLock;
	}

	public void setIsActionButtonLock(bool isLock)
	{
		this.mIsActionLock = isLock;
	}

	public bool getIsUnderGroundHit()
	{
		return this.mIsUnderGround;
	}

	public bool getIsUnderCameraLock()
	{
		return this.mIsUnderWaterCameraLock;
	}

	public LureAction.BassLureState getBassLureState()
	{
		return this.mBassLureState;
	}

	
	/// <summary>
	/// Propeller objects that retrieveWait and retrieveMove spin around their local z axis for
	/// DoublesAcmeShah.
	/// </summary>
	public GameObject DoubleSwisher0
	{
		get
		{
			return this.m_DoubleSwisherPropeller0;
		}
		set
		{
			this.m_DoubleSwisherPropeller0 = value;
		}
	}

	public GameObject DoubleSwisher1
	{
		get
		{
			return this.m_DoubleSwisherPropeller1;
		}
		set
		{
			this.m_DoubleSwisherPropeller1 = value;
		}
	}

	public BassLure.LureType BassLureType
	{
		get
		{
			return this.mBassLureType;
		}
	}

	private struct GUIInfo
	{
		public string textMessage;
		public float value;
		public GUIInfo(string message, float val)
		{
			this.textMessage = message;
			this.value = val;
		}
	}
}
