/*
 * Drives an underwater camera that orbits the lure during retrieval, swings to face it when a fish
 * takes it, follows the fight by sliding toward the player and turning after the fish, and frames
 * the fish during a hook-off before pausing the game. CameraUpdate runs a phase machine held in
 * mPhase. Init places the camera once, CastingMove follows the lure, CameraInitTranslate eases
 * toward the front angle, FightMove tracks the fight until FishManager reports it over, and
 * FightEnd returns to CastingMove. HookOffMove is entered only through SetHookOffCameraMode, and
 * ResetRetryCamera restores the angles it snapshots. Placement puts the camera on a circle of
 * radius m_Range around the lure, at the player's yaw plus m_Rotation, raised by m_CameraHeight.
 */
using UnityEngine;

/// <summary>
/// Overrides PhaseInit, UpdateImmediately and ResetRotation from CameraBase; UpdateImmediately does
/// nothing here.
/// </summary>
public class UnderwaterFightCamera : CameraBase
{
    private bool mIsFightStart; //ファイトスタートしたか
    /// <summary>
    /// Side of the view the fish is on, worked out each FightMove frame from Fish.CurrentPoint; its
    /// integer values 0, 1 and 2 are what fishDirArray stores.
    /// </summary>
    public enum MoveType
    {
           Left,
           Center,
           Right
    };

    private const float ChangeParentTime = 0.5f;            // 親を変更する時間
    private float mChageParentTimer = ChangeParentTime;     // 親を変更する時間のタイマー
    public float m_CameraHeight = 2.0f;
    /// <summary>
    /// Yaw offset in degrees added to the player's yaw when placing the camera around the lure;
    /// AddRotation and ResetRotation change it, and CameraInitTranslate eases it to -180.
    /// </summary>
    public float m_Rotation;
    public Vector3 m_Offset;
    /// <summary>
    /// Horizontal radius of the orbit around the lure; CastingMove sets it to CastingRange (0.4)
    /// and the fight phases set it to FightRange (1.5), so the inspector value matters only until a
    /// phase overwrites it.
    /// </summary>
    public float m_Range = 2.0f;
    [SerializeField]
    private GameObject m_Lure;
    [SerializeField]
    private Vector3 m_LureOffset;
    [SerializeField]
    private Vector3 m_CameraRotation = Vector3.zero;
    private float m_FightAdjustPos;                         //カメラのヨー調整

    [SerializeField]
    private FightCamera mFightCamera;

    [SerializeField]
    private float mMoveCameraSpeed;                         //移動速度
    /// <summary>
    /// Advances at 30 per second in HookOffMove, so it and mMaxMoveTime count in thirtieths of a
    /// second; only InitMoveTime resets it.
    /// </summary>
    private float mMoveTime;                                //移動時間
    [SerializeField]
    private float mMaxMoveTime;                             //最大移動時間
    /// <summary>
    /// mMoveType is the side computed this frame; mPreMoveType records the side of the last frame
    /// that turned the camera.
    /// </summary>
    private MoveType mMoveType;
    private MoveType mPreMoveType;
    private float mGroundHitTimer = 1.5f;                   //カメラの地形ヒットの時間
    /// <summary>
    /// Yaw speed last applied inside the width margin; outside the margin, or when centered, it is
    /// multiplied by DivAxisSpeed each frame so the turn coasts to a stop.
    /// </summary>
    private float mCameraRot;

    private float mDamping = 5.5f;                          //入力のダンピング
    /// <summary>
    /// Fight position the camera eases toward: captured from the camera on the first FightMove
    /// frame, then pushed toward the player by the retrieve speed each frame, with y pinned at -1.
    /// </summary>
    private Vector3 targetPos;                              //ターゲットの座標
    public float m_FightHeightMargin = 10.0f;               //ファイト時、高さに許容される幅
    public float m_FightCameraRotateSpeedAxisX = 10.0f;     //ファイト時の回転スピード
    private Vector3 mDefaultEulerAngles;                    //初期のオイラー角
    private Vector3 mRetryEulerAngles;                      //リトライ時のオイラー角
    private float mCameraDelay = 5.5f;                      //カメラのディレイ

    public float m_FightWidthMargin = 65.0f;                //ファイト時、幅に許容される幅
    public float SubMargin = 10.0f;                         // 余白の幅
    public float FightCameraRotateSpeedAxisY = 70.0f;       //ファイト時の回転スピード
    public float AttractedRotateSpeed = 60.0f;              // ルアーに引き寄せられるスピード
    public float AddAxisYSpeed = 70.0f;                     //ファイト時の回転スピードの増減量
    public float SubAxisYSpeed = 240.0f;                    //復元の時の回転スピードの増減量
    /// <summary>
    /// Signed yaw speed in degrees per second during the fight: positive turns right and negative
    /// turns left, bounded by plus or minus FightCameraRotateSpeedAxisY.
    /// </summary>
    private float m_FightCameraRotateSpeedAxisY;            // 上記の既知の変数
    /// <summary>
    /// Unwrapped yaw in degrees, accumulated alongside each yaw change, so the margin checks
    /// against mDefaultEulerAngles.y are not thrown off when eulerAngles wraps at 360.
    /// </summary>
    private float mCameraRotationY;                         // カメラのY回転
    private float mCameraRetryRortationY;                   // リトライ時のカメラのY回転

    private Transform mDefaulttransform;                    // カメラのデフォルトの変形器
    private GameObject mFightFishRoot;                      // ファイトフィッシュのルート
    private float DivAxisSpeed = 0.8f;                      // 軸方向の倍率

    /// <summary>
    /// Five-frame history of fish speed and side. Each FightMove frame shifts entries down and
    /// writes the newest at index 4, while the turning logic reads index 0, the oldest, so the
    /// camera reacts to a side four frames late.
    /// </summary>
    private const int fishSpeedArrayNum = 5;                // 魚配列数
    private float[] fishSpeedArray = new float[fishSpeedArrayNum]; //魚の配列
    private int[] fishDirArray = new int[fishSpeedArrayNum]; //魚の配列

    /// <summary>
    /// When false, the next FightMove frame captures targetPos, the default angles and the fight
    /// fish root from the current state; Init and CameraInitTranslate clear it.
    /// </summary>
    private bool mIsInitTargetPos;
    private bool isDrawHookOffReward;                       //フックオフ報酬を描画したか

    private bool mIsCameraGroundNear = false;               //地面に近づいているか
    public enum Phase
    {
        Init,
        CastingMove,
        CameraInitTranslate,
        FightMove,
        FightEnd,
        HookOffMove,

    }
    /// <summary>
    /// Current phase; it starts at Init, the enum default, and is changed by CameraUpdate,
    /// PhaseInit and SetHookOffCameraMode.
    /// </summary>
    private Phase mPhase;

    private float mInitTransTimer = 0.0f;                   //カメラ遷移の為のタイマー
    /// <summary>
    /// Bounds and step for mCameraDelay, the lerp rate CastingMove uses; at 0.05 per frame, going
    /// from 5.5 to 2.0 takes 70 frames.
    /// </summary>
    private const float CameraDelayMax = 5.5f;
    private const float CameraDelayMin = 2.0f;
    private const float CameraDelayDiff = 0.05f;
    /// <summary>
    /// Clamp range that AddHeight applies to m_CameraHeight; the ground lift in CastingMove can
    /// raise the height to 0.5, above this range.
    /// </summary>
    private const float HeightMax = 0.15f;              //カメラの高さの最大値
    private const float HeightMin = -0.1f;              //カメラの高さの最小値
    private const float DefaultRotation = -135.0f;      //ルアーを中心にしたカメラの座標。
    private const float DefaultHeight = 0.1f;           //ルアーを中心にしたカメラの高さ
    private const float CameraAjustDamping = 8.0f;      // カメラの微調整時のダンピング
    private const float CameraTransAjustTime = 1.0f;    //カメラの移動の微調整
    private const float FrontAngle = 180.0f;            //カメラのデフォルト角度
    private const float WaitGroundHit = 1.5f;           //カメラの地面ヒット待機時間
    private const float CastingRange = 0.4f;
    private const float FightRange = 1.5f;
    private const float FightDamping = 2.0f;
    /// <summary>
    /// Inclusive Fish.CurrentPoint ranges for the Left and Center sides; any other value, including
    /// ones between ranges such as 2.5 or above 8, falls through to Right.
    /// </summary>
    private const float LeftPointMin = 0.0f;            //左ポイントの最小角度
    private const float LeftPointMax = 2.0f;            //左ポイントの最大角度
    private const float CenterPointMin = 3.0f;          //中央ポイントの最小角度
    private const float CenterPointMax = 5.0f;          //中央ポイントの最大角度
    private const float RightPointMin = 6.0f;           //右ポイントの最小角度
    private const float RightPointMax = 8.0f;           //右ポイントの最大角度

    // Use this for initialization
    void Start()
    {
        // Registers with the stage camera manager once, when the component first starts.
        Singleton<StageCameraManager>.Instance.RegisterUnderwaterFightCamera(this);
    }

    void OnEnable() {
        // Resets height and lerp delay, then snaps the camera around the lure. During a fight this
        // happens once per fight, guarded by mIsFightStart, which FightMove clears at fight end;
        // otherwise, when a player exists, the normal orbit is used and the camera also faces the
        // lure.
        m_CameraHeight = DefaultHeight;
        mCameraDelay = CameraDelayMax;
        if(Singleton<FishManager>.Instance.IsFighting && mIsFightStart == false)
        {
            //日本語：ルアーからプレイヤーの方向に座標を取る。角度を補正する為にFrontAngleを引いている
            Player player = Singleton<PlayerManager>.Instance.Player;
            Vector3 pos;
            // The angle is player yaw minus 180: with yaw 0, sin(-180) is 0 and cos(-180) is -1,
            // so the camera sits m_Range along -z from the lure, m_CameraHeight above it. No
            // LookAt is done in this branch.
            pos.x = m_Lure.transform.position.x + Mathf.Sin((player.transform.eulerAngles.y - FrontAngle) * Mathf.Deg2Rad) * m_Range;
            pos.z = m_Lure.transform.position.z + Mathf.Cos((player.transform.eulerAngles.y - FrontAngle) * Mathf.Deg2Rad) * m_Range;

            pos.y = m_Lure.transform.position.y + m_CameraHeight;

            transform.position = pos;
            mIsFightStart = true;
        }
        else if(Singleton<PlayerManager>.Instance.Player && !Singleton<FishManager>.Instance.IsFighting)
        {
            Player player = Singleton<PlayerManager>.Instance.Player;
            Vector3 pos;
            // Orbit formula shared with Init and CastingMove: with player yaw 90 and m_Rotation
            // -135 the angle is -45, giving an x offset of -0.707 times m_Range and a z offset of
            // 0.707 times m_Range.
            pos.x = m_Lure.transform.position.x + Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
            pos.z = m_Lure.transform.position.z + Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;

            pos.y = m_Lure.transform.position.y + m_CameraHeight;

            transform.position = pos;
            transform.LookAt(m_Lure.transform.position + m_Offset);
        }
    }

    /// <summary>
    /// One step of the phase machine, called from Update while fighting and from LateUpdate
    /// otherwise. Each case does its work and may set the next phase, which takes effect on the
    /// following call.
    /// </summary>
    private void CameraUpdate()
    {
        Player player = Singleton<PlayerManager>.Instance.Player;
        CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
        switch (mPhase)
        {
            case Phase.Init:
                {
                    // Snaps to the orbit position with no smoothing, faces the lure plus m_Offset,
                    // and clears the per-cast flags before moving on to CastingMove.
                    Vector3 pos;
                    pos.x = m_Lure.transform.position.x + Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                    pos.z = m_Lure.transform.position.z + Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;

                    pos.y = m_Lure.transform.position.y + m_CameraHeight;

                    transform.position = pos;

                    transform.LookAt(m_Lure.transform.position + m_Offset);
                    mIsInitTargetPos = false;
                    mIsCameraGroundNear = false;

                    mPhase = Phase.CastingMove;
                    break;
                }
            case Phase.CastingMove:
                {
                    //リールを巻いて角度をだす
                    GameObject lure = null;

                    //カメラでの距離用
                    if (Singleton<PlayerManager>.Instance.CurrentEquipLureCameraRoot)
                    {
                        lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
                    }
                    else if(Singleton<PlayerManager>.Instance.CurrentEquipLureRoot)
                    {
                        lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
                    }
                    // The orbit radius stays at CastingRange for the whole cast, whatever the
                    // inspector value.
                    m_Range = CastingRange;


                    // BiteDown keeps the casting camera even though the fish manager already
                    // reports a fight; any other fighting state hands over to CameraInitTranslate.
                    GameObject fish = Singleton<FishManager>.Instance.FightFish;
                    bool isBiteDown = false;
                    if (fish)
                    {
                        if (fish.GetComponent<Fish>().FishPhase == Fish.Phase.BiteDown)
                        {
                            isBiteDown = true;
                        }
                    }

                    if (Singleton<FishManager>.Instance.IsFighting == false || isBiteDown == true)
                    {
                        //カメラを、ルアーとプレイヤーの位置で時計回りの角度により座標調整。
                        Vector3 pos;
                        pos.x = lure.transform.position.x + Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                        pos.z = lure.transform.position.z + Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;

                        RaycastHit hit;
                        // Casts 10 units straight down from the camera's current position, not
                        // from the new target, to gauge how close the seabed is.
                        // mIsCameraGroundNear turns on below DefaultHeight (0.1) and off at or
                        // above it.
                        Physics.Raycast(transform.position, new Vector3(0.0f, -1.0f, 0.0f), out hit, 10.0f);
                        if (hit.distance < DefaultHeight && mIsCameraGroundNear == false)
                        {
                            mIsCameraGroundNear = true;
                        }
                        else if (hit.distance >= DefaultHeight && mIsCameraGroundNear == true)
                        {
                            mIsCameraGroundNear = false;
                        }
                        if (mIsCameraGroundNear == true)
                        {
                            // While near the ground, the height rises 0.25 per second up to 0.5,
                            // which takes 1.6 seconds from the default 0.1. Nothing in this phase
                            // lowers it again; OnEnable and CameraInitTranslate bring it back
                            // toward 0.1.
                            m_CameraHeight += 0.25f * Time.deltaTime;
                            if (m_CameraHeight >= 0.5f)
                            {
                                m_CameraHeight = 0.5f;
                            }
                        }


                        pos.y = lure.transform.position.y + m_CameraHeight;

                        //アクション中なら、カメラを動かすのをディレイさせる
                        if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction == true)
                        {
                            // During a lure action the lerp rate drops by 0.05 per frame to 2.0,
                            // so the camera lags behind; otherwise it climbs back to 5.5. At 60
                            // frames per second a rate of 5.5 closes about 9% of the gap each
                            // frame, and 2.0 closes about 3%.
                            if (mCameraDelay > CameraDelayMin)
                            {
                                mCameraDelay -= CameraDelayDiff;
                                if (mCameraDelay <= CameraDelayMin)
                                {
                                    mCameraDelay = CameraDelayMin;
                                }
                            }
                            transform.position = Vector3.Lerp(transform.position, pos, mCameraDelay * Time.deltaTime);
                        }
                        else
                        {
                            if (mCameraDelay < CameraDelayMax)
                            {
                                mCameraDelay += CameraDelayDiff;
                                if (mCameraDelay >= CameraDelayMax)
                                {
                                    mCameraDelay = CameraDelayMax;
                                }
                            }
                            transform.position = Vector3.Lerp(transform.position, pos, mCameraDelay * Time.deltaTime);
                        }


                        if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll == true || Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction == false || mIsCameraGroundNear == true)
                        {
                            // Facing is updated only with pad control, with no action, or near the
                            // ground; during a plain action the camera keeps its old facing. Pad
                            // control or ground proximity turns at rate 5.5, otherwise the rate is
                            // 2.0.
                            Quaternion ang = Quaternion.LookRotation(lure.transform.position - transform.position);

                            //アクション中ならすごくゆっくりディレイはずして調整
                            if ( Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll == true || mIsCameraGroundNear == true)
                            {
                                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, ang, CameraDelayMax * Time.deltaTime);
                            }
                            else
                            {
                                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, ang, 2.0f * Time.deltaTime);
                            }
                        }
                    }
                    else
                    {
                        //ファイト突入
                        mPhase = Phase.CameraInitTranslate;
                    }
                }
                break;
            case Phase.CameraInitTranslate:
                {
                    //デバッグコマンドでファイトを開始したときの初期化フラグ
                    mIsInitTargetPos = false;
                    // Sets the fight radius and ground-hit wait. Each frame it eases position,
                    // m_Rotation toward -180 and height toward DefaultHeight at rate 8, always
                    // facing the lure.
                    m_Range = FightRange;
                    //ファイト開始
                    //日本語：手前の座標に持っていく。
                    mGroundHitTimer = WaitGroundHit;
                    Vector3 pos;
                    pos.x = m_Lure.transform.position.x + Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                    pos.z = m_Lure.transform.position.z + Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;

                    pos.y = m_Lure.transform.position.y + m_CameraHeight;
                    m_Rotation = Mathf.Lerp(m_Rotation, -FrontAngle, CameraAjustDamping * Time.deltaTime);
                    m_CameraHeight = Mathf.Lerp(m_CameraHeight, DefaultHeight, CameraAjustDamping * Time.deltaTime);
                    transform.position = Vector3.Lerp(transform.position, pos, CameraAjustDamping * Time.deltaTime);
                    //ターゲット対象として、asset/プレイヤー/プレイヤー本体親　のオフセット
                    transform.LookAt(m_Lure.transform.position + m_Offset);

                    //180度付近になったら
                    if (mInitTransTimer >= 0.3f && Mathf.Abs(m_Rotation) <= FrontAngle + 1 && Mathf.Abs(m_Rotation) >= FrontAngle - 1)
                    {
                        //魚が存在していたら親子関係
                        if(Singleton<FishManager>.Instance.FightFish)
                        {
                            // Parenting the fish to the camera makes it follow every later move
                            // and turn the camera makes in FightMove.
                            Singleton<FishManager>.Instance.FightFish.transform.parent = this.transform;
                        }
                       //カメラのタイマー初期化
                       mInitTransTimer = 0.0f;
                       //ファイトモードへ突入
                       mPhase = Phase.FightMove;
                        // Zeroes the history; since 0 is MoveType.Left, the first four FightMove
                        // frames read Left until real samples reach index 0.
                        for (int i = 0; i < fishSpeedArrayNum; i++)
                        {
                            fishSpeedArray [i] = 0.0f;
                            fishDirArray[i] = 0;
                        }

                    }

                    // The timer only grows here and is reset on exit, so a later fight entry
                    // counts from zero.
                    mInitTransTimer += Time.deltaTime;
                    break;
                }
            case Phase.FightMove:
                {
                    //ネットを映すために止める
                    if(Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
                    {
                        // Skips the whole frame, including the fight-end check, while the event
                        // manager reports a sync connection.
                        return;
                    }

                    if (mIsInitTargetPos == false)
                    {
                        targetPos = transform.position;
                        mDefaultEulerAngles = transform.eulerAngles;
                        mCameraRotationY = transform.eulerAngles.y;
                        // Stores the camera's own Transform reference, not a copy of its values.
                        mDefaulttransform = transform;
                        if (Singleton<FishManager>.Instance.FightFish)
                        {
                            mFightFishRoot = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root").gameObject;
                        }
                        mIsInitTargetPos = true;
                    }
                    Vector3 vec = new Vector3(0, 0, 0);
                    float speed = 0;
                    // Below a GUI fish distance of 3, the speed gets an extra factor of
                    // Bass3Define.RetrieveSpeed / 2.
                    if (Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishDistance < 3.0f)
                    {
                        //ファイト中に距離が近くなったら強さを半分にします
                        speed = castingInfo.retrieveSpeed * castingInfo.retrieveSpeedMultiply * (Bass3Define.RetrieveSpeed / 2.0f);
                    }
                    else
                    {
                        speed = castingInfo.retrieveSpeed * castingInfo.retrieveSpeedMultiply;
                    }
                    // The direction is horizontal, from the casting info's lure position toward
                    // the player and normalized, so targetPos slides toward the player by speed
                    // units per second.
                    Vector3 v3 = player.transform.position - castingInfo.lurePos;
                    v3.y = 0;
                    v3 = Vector3.Normalize(v3);
                    vec = v3 * speed * Time.deltaTime;
                    targetPos = targetPos + vec;
                    targetPos.y = -1.0f;

                    // 魚のゲッツ
                    Fish getFightFish = null;
                    //カメラがプレイヤーから遠ざからないように調整
                    GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
                    Vector2 vLure = new Vector2(lure.transform.position.x, lure.transform.position.z);
                    Vector2 vBoat = new Vector2(Singleton<BoatManager>.Instance.getBoat().transform.position.x, Singleton<BoatManager>.Instance.getBoat().transform.position.z);
                    // Horizontal lure-to-boat distance. The camera eases to targetPos at rate 2
                    // while this exceeds 3 and the fish is not escaping, or whenever the fish is
                    // escaping; otherwise it holds its position.
                    float distance = Vector2.Distance(vLure, vBoat);

                    //ファイトしてなくてもカメラが魚見れるように
                    if (Singleton<FishManager>.Instance.FightFish)
                    {
                        getFightFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
                    }
                    if (distance > 3.0f && getFightFish && getFightFish.IsEscape() == false)
                    {
                        transform.position = Vector3.Lerp(transform.position, targetPos, FightDamping * Time.deltaTime);
                    }
                    else if (getFightFish && getFightFish.IsEscape() == true)
                    {
                        transform.position = Vector3.Lerp(transform.position, targetPos, FightDamping * Time.deltaTime);
                    }
                    
                    // Outside LayerB, m_FightAdjustPos moves 20 per second (down for LayerC, up
                    // otherwise) while it lies within plus or minus 20. The field of view
                    // therefore drifts from 60 toward 80 or 40 and can overshoot by one frame's
                    // step. In LayerB it returns to 0 at the same rate.
                    float checkLayer = 20.0f * Time.deltaTime;
                    float defCheckLayer = 20.0f;
                    if (getFightFish && getFightFish.CurrentLayer != Fish.Layer.LayerB)
                    {
                        if (m_FightAdjustPos >= - defCheckLayer && m_FightAdjustPos <= defCheckLayer )
                        {
                            //浅瀬へ。ゲーム的に逃げてほしいから設定。
                            if (getFightFish.CurrentLayer == Fish.Layer.LayerC)
                            {
                                checkLayer = -checkLayer;
                            }
                            m_FightAdjustPos += checkLayer;
                            //視野角の調整
                            transform.GetComponent<Camera>().fieldOfView = 60.0f + m_FightAdjustPos;
                        }
                    }
                    else if (getFightFish)
                    {
                        if (m_FightAdjustPos > 0.0f)
                        {
                            checkLayer = -checkLayer;
                            // The step is cut so it lands exactly on zero: at 60 fps the step is
                            // about 0.33, so a value of 0.2 is reduced by 0.2, not 0.33.
                            if (m_FightAdjustPos + checkLayer < 0.0f)
                            {
                                checkLayer = -m_FightAdjustPos;
                            }
                            m_FightAdjustPos += checkLayer;
                            transform.GetComponent<Camera>().fieldOfView = 60.0f + m_FightAdjustPos;
                        }
                        else if (m_FightAdjustPos < 0.0f)
                        {
                            if (m_FightAdjustPos + checkLayer > 0.0f)
                            {
                                checkLayer = -m_FightAdjustPos;
                            }
                            m_FightAdjustPos += checkLayer;
                            transform.GetComponent<Camera>().fieldOfView = 60.0f + m_FightAdjustPos;
                        }
                    }

                    if (Singleton<FishManager>.Instance.FightFish)
                    {

                        Fish pFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
                        //視界のルアーからの距離の角度によって修正する
                        if (pFish)
                        {
                            if (pFish.CurrentPoint >= LeftPointMin && pFish.CurrentPoint <= LeftPointMax)
                            {
                                mMoveType = MoveType.Left;
                            }
                            else if (pFish.CurrentPoint >= CenterPointMin && pFish.CurrentPoint <= CenterPointMax)
                            {
                                mMoveType = MoveType.Center;
                            }
                            else
                            {
                                mMoveType = MoveType.Right;
                            }

                            // A jumping fish always counts as Center, which stops the yaw from
                            // chasing it.
                            if (pFish.IsJumpPhase() == true)
                            {
                                mMoveType = MoveType.Center;
                            }

                            for (int i = 0; i < fishSpeedArrayNum - 1; i++)
                            {
                                fishSpeedArray[i] = fishSpeedArray[i + 1];
                                fishDirArray[i] = fishDirArray[i + 1];
                            }
                            fishSpeedArray[fishSpeedArrayNum - 1] = pFish.FishMoveSpeed;
                            fishDirArray[fishSpeedArrayNum - 1] = (int)mMoveType;
                        }

                        if (pFish && pFish.TargetPointGameObject)
                        {
                            Fish.BlockType curPoint = pFish.getBlockType(pFish.CurrentPoint);

                            // isMoveLeft gates only the leftward acceleration: the camera speeds
                            // up to the left only when the fish's current block is Left as well as
                            // the oldest side sample.
                            bool isMoveLeft = curPoint == Fish.BlockType.Left;
                            // A Right sample raises the yaw speed by 70 per second, up to +70,
                            // while the camera is more than 10 degrees inside the 65-degree
                            // margin, so full speed takes one second. Past that inner limit, only
                            // a leftover negative speed is zeroed. Left mirrors this toward -70.
                            if (fishDirArray[0] == (int)MoveType.Right)
                            {
                                if (mDefaultEulerAngles.y + (m_FightWidthMargin - SubMargin) > mCameraRotationY)
                                {
                                    m_FightCameraRotateSpeedAxisY += AddAxisYSpeed * Time.deltaTime;

                                    if (m_FightCameraRotateSpeedAxisY >= FightCameraRotateSpeedAxisY)
                                    {
                                        m_FightCameraRotateSpeedAxisY = FightCameraRotateSpeedAxisY;
                                    }
                                }
                                else if (m_FightCameraRotateSpeedAxisY < 0.0f)
                                {
                                    m_FightCameraRotateSpeedAxisY = 0.0f;
                                }
                            }
                            else if (fishDirArray[0] == (int)MoveType.Left)
                            {
                                //減算
                                if (mDefaultEulerAngles.y - (m_FightWidthMargin - SubMargin) < mCameraRotationY && isMoveLeft == true)
                                {
                                    m_FightCameraRotateSpeedAxisY -= AddAxisYSpeed * Time.deltaTime;
                                    if (m_FightCameraRotateSpeedAxisY <= -FightCameraRotateSpeedAxisY)
                                    {
                                        m_FightCameraRotateSpeedAxisY = -FightCameraRotateSpeedAxisY;
                                    }
                                }
                                else if (m_FightCameraRotateSpeedAxisY > 0.0f)
                                {
                                    m_FightCameraRotateSpeedAxisY = 0.0f;
                                }
                            }

                            //徐々に動かす
                            {
                                // Inside the full 65-degree margin, the current speed is applied
                                // and remembered in mCameraRot. Beyond it, or for Center, both
                                // speeds are multiplied by 0.8 every frame, so 70 becomes 56, then
                                // 44.8, coasting the yaw to a stop.
                                if (fishDirArray[0] == (int)MoveType.Right)
                                {
                                    mPreMoveType = (MoveType)fishDirArray[0];

                                    if ( mDefaultEulerAngles.y + (m_FightWidthMargin) > mCameraRotationY)
                                    {
                                        mCameraRot = m_FightCameraRotateSpeedAxisY;
                                        transform.eulerAngles = transform.eulerAngles + new Vector3(0.0f, m_FightCameraRotateSpeedAxisY * Time.deltaTime, 0.0f);
                                        mCameraRotationY += m_FightCameraRotateSpeedAxisY * Time.deltaTime;
                                    }
                                    else
                                    { 
                                        mCameraRot *= DivAxisSpeed;
                                        m_FightCameraRotateSpeedAxisY *= DivAxisSpeed;
                                        transform.eulerAngles = transform.eulerAngles + new Vector3(0.0f, mCameraRot * Time.deltaTime, 0.0f);
                                        mCameraRotationY += mCameraRot * Time.deltaTime;
                                    }
                                }
                                else if (fishDirArray[0] == (int)MoveType.Left)
                                {
                                    mPreMoveType = (MoveType)fishDirArray[0];

                                    if (mDefaultEulerAngles.y - (m_FightWidthMargin) < mCameraRotationY)
                                    {
                                        mCameraRot = m_FightCameraRotateSpeedAxisY;
                                        transform.eulerAngles = transform.eulerAngles + new Vector3(0.0f, m_FightCameraRotateSpeedAxisY * Time.deltaTime, 0.0f);
                                        mCameraRotationY += m_FightCameraRotateSpeedAxisY * Time.deltaTime;
                                    }
                                    else
                                    { 

                                        mCameraRot *= DivAxisSpeed;
                                        m_FightCameraRotateSpeedAxisY *= DivAxisSpeed;
                                        transform.eulerAngles = transform.eulerAngles + new Vector3(0.0f, mCameraRot * Time.deltaTime, 0.0f);
                                        mCameraRotationY += mCameraRot * Time.deltaTime;
                                    }
                                }
                                else
                                {
                                    mCameraRot *= DivAxisSpeed;
                                    m_FightCameraRotateSpeedAxisY *= DivAxisSpeed;
                                    transform.eulerAngles = transform.eulerAngles + new Vector3(0.0f, mCameraRot * Time.deltaTime, 0.0f);
                                    mCameraRotationY += mCameraRot * Time.deltaTime;
                                }
                            }
                        }


                        // 魚座標からビューポート座標へ
                        Vector3 viewPos = transform.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);
                        // Pitch is converted to a signed angle, so 350 becomes -10 and the limits
                        // compare around zero.
                        float x = transform.eulerAngles.x > FrontAngle ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
                        float dx = mDefaultEulerAngles.x > FrontAngle ? mDefaultEulerAngles.x - 360 : mDefaultEulerAngles.x;

                        // Pitch is held above -25 by snapping it to -24 whenever it reaches -25 or
                        // less.
                        if (x <= -25.0f)
                        {
                            transform.SetEulerAngleX(-24.00f);
                        }

                        // ルアーに向く
                        if (0.00 <= viewPos.y && viewPos.y <= 0.4f)
                        {
                            if (x < dx + m_FightHeightMargin)
                                transform.eulerAngles += new Vector3(m_FightCameraRotateSpeedAxisX * Time.deltaTime, 0.0f, 0.0f);
                        }
                        else if (viewPos.y >= 0.6f && viewPos.y <= 1.0f)
                        {
                            if (x > dx - m_FightHeightMargin)
                                transform.eulerAngles -= new Vector3(m_FightCameraRotateSpeedAxisX * Time.deltaTime, 0.0f, 0.0f);
                        }
                    }
                    // Passes m_Rotation to the separate FightCamera on every FightMove frame the
                    // sync check does not skip.
                    mFightCamera.SetRotation(m_Rotation);

                    //ファイト終了
                    if (Singleton<FishManager>.Instance.IsFighting == false)
                    {
                        // Clearing mIsFightStart lets the next OnEnable during a fight place the
                        // camera again.
                        mIsFightStart = false;
                        mChageParentTimer = ChangeParentTime;
                        mPhase = Phase.FightEnd;
                    } 
                    break;
                }
            case Phase.FightEnd:
                {
                    // Lasts one call and returns to CastingMove without going through Init, so the
                    // camera keeps its fight position and eases back toward the lure.
                    mPhase = Phase.CastingMove;
                    break;
                }

            // Keeps facing the fight fish while mMoveTime counts up at 30 per second; with
            // mMaxMoveTime at 60, the retry snapshot comes after one second and the pause after
            // two.
            case Phase.HookOffMove:
                {
                    {
                        //転移のカウント
                        mMoveTime += 30.0f * Time.deltaTime;
                        //魚を中心にして
                        transform.LookAt(Singleton<FishManager>.Instance.FightFishGameObject.transform.position);

                        //シーン転移前
                        if (mMoveTime > mMaxMoveTime / 2.0f)
                        {
                            //リトライのカメラの初期値。
                            if (isDrawHookOffReward == false)
                            {
                                // Snapshot for ResetRetryCamera, taken once per hook-off because
                                // of the isDrawHookOffReward latch; the reward is drawn only while
                                // retries remain.
                                mRetryEulerAngles = transform.eulerAngles;
                                mCameraRetryRortationY = mCameraRotationY;
                                //リトライのロジックを描画
                                if ( Singleton<InGameGUIManager>.Instance.ReStartFightNum < Singleton<InGameGUIManager>.Instance.GetReStartFightMaxNum)
                                {
                                    Singleton<InGameGUIManager>.Instance.DrawHookOffReward();
                                }
                                isDrawHookOffReward = true;
                            }
                        }
                        else
                        {
                            // Clearing the latch below halfway lets a later hook-off, after
                            // InitMoveTime, take a fresh snapshot.
                            isDrawHookOffReward = false;
                        }

                        // The IsPause check starts the pause only once, and the stage timer is
                        // switched off at the same moment.
                        if (mMoveTime > mMaxMoveTime && !Singleton<alrotec.PauseManager>.Instance.IsPause)
                        {
                            Singleton<alrotec.PauseManager>.Instance.startPause();
                            Singleton<StageFlow>.Instance.IsTimeTimer = false;
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Outside a fight the camera updates after every Update call of the frame, so it sees this
    /// frame's lure and player positions.
    /// </summary>
    void LateUpdate()
    {
        if (Singleton<FishManager>.Instance.IsFighting == false)
        {
            CameraUpdate();
        }
    }

    void Update()
    {
        // During a fight the camera updates in Update instead of LateUpdate.
        if (Singleton<FishManager>.Instance.IsFighting == true)
        {
            CameraUpdate();
        }
    }

    public override void PhaseInit()
    {
        // Restarts the phase machine only outside a fight, reattaching the camera under the stage
        // camera manager's transform; during a fight the call has no effect.
        if (Singleton<FishManager>.Instance.IsFighting == false)
        {
            transform.parent = Singleton<StageCameraManager>.Instance.getStageCameraManagerTransform();
            mPhase = Phase.Init;
        }
    }

    public override void UpdateImmediately()
    {
    }

    public void AddRotation(float addRotation)
    {
        // The argument is a rate in degrees per second, scaled by the frame time.
        m_Rotation += addRotation * Time.deltaTime;
    }

    public float GetRotation()
    {
        return m_Rotation;
    }

    public void AddHeight(float addHeight)
    {
        // Height changes only once mGroundHitTimer has reached WaitGroundHit and the lure reports
        // no camera lock. The result is clamped to -0.1 to 0.15, so 0.14 plus a 0.05 step gives
        // 0.15.
        if (mGroundHitTimer >= WaitGroundHit && !m_Lure.GetComponent<LureAction>().getIsUnderCameraLock())
        {
            m_CameraHeight += addHeight * Time.deltaTime;
            //カメラの高さを抑える処理を挟んでいる
            if (m_CameraHeight <= HeightMin)
            {
                m_CameraHeight = HeightMin;
            }
            if (m_CameraHeight >= HeightMax)
            {
                m_CameraHeight = HeightMax;
            }
        }
    }

    public Transform getDefaultTransform()
    {
        // Returns the Transform captured on the first FightMove frame; null before any fight has
        // been tracked.
        return mDefaulttransform;
    }

    public override void ResetRotation(float rotation)
    {
        // Overwrites the yaw offset directly, unlike AddRotation, which scales by frame time.
        m_Rotation = rotation;
    }
    /// <summary>
    /// フックオフした時カメラの状態を更新する
    /// </summary>
    /// <param name="value">Value.</param>
    public void SetHookOffCameraMode(Phase value)
    {
        // Any phase can be set; HookOffMove counts on from the current mMoveTime, so InitMoveTime
        // is needed for a hook-off to start from zero.
        mPhase = value;
    }
    /// <summary>
    /// カメラの状態を返す
    /// </summary>
    /// <returns>The phase.</returns>
    public Phase GetPhase()
    {
        return mPhase;
    }
    /// <summary>
    /// 移動までの時間を初期化
    /// </summary>
    public void InitMoveTime()
    {
        mMoveTime = 0;
    }
    /// <summary>
    /// カメラの位置をリトライ時の位置にする
    /// </summary>
    public void ResetRetryCamera()
    {
        // Restores the angles snapshotted halfway through HookOffMove and zeroes both yaw speeds
        // so no leftover turn continues.
        transform.eulerAngles = mRetryEulerAngles;
        mCameraRotationY = mCameraRetryRortationY;

        mCameraRot = 0.0f;
        m_FightCameraRotateSpeedAxisY = 0.0f;

        // After the restore, the camera is turned to face the lure plus m_Offset, at the fight
        // radius.
        transform.LookAt(m_Lure.transform.position + m_Offset);
        m_Range = FightRange;

        if (Singleton<FishManager>.Instance.FightFish)
        {
            // The fish is parented again, as in CameraInitTranslate, so it follows the camera.
            Singleton<FishManager>.Instance.FightFish.transform.parent = this.transform;
        }
        // Filling the history with Center means the first four FightMove frames after a retry
        // decay the yaw instead of turning it.
        for (int i = 0; i < fishSpeedArrayNum; i++)
        {
            fishDirArray[i] = (int)MoveType.Center;
        }

    }
}
