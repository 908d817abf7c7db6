/*
 * Moves an NPC's lure through casting and retrieve phases: Update runs the handler for the current
 * mPhase, and the public Start* methods switch phases. FixedUpdate keeps the lure at the position
 * stored in the shared NPCInformation casting data, except during a fish fight outside the title
 * menu. During retrieve, an active fight parents the lure to the fighting fish's head in a fixed
 * local pose. Reset returns the shared line state to Wait and resets the water movement.
 * RaycastWater looks straight down for water on the WaterMove layer.
 */
using UnityEngine;

public class NPCBassLure : MonoBehaviour
{
    public enum LureType
    {
        PencilBait = 0,    //ペンシルベイト
        DoublesAcmeShah,
        FloatingMinnow,
        ShallowCrank,
        SuspendMinnow,     //サスペンドミノー
        SpinnerBait,       //スピナーベイト
        DeepCrank,
        JiggingSpoon,      //ジギングスプーン
        RubberJig,         //ラバージグ
        CurlyTail,         //カーリーテール
    }
    public enum ActionType
    {
        None = 0,
        LeeRingAndPause,
        StopAndGo,        //ストップ＆ゴー
        Slow,			  //スロー
        Fast,			  //ファスト
        DogWalk,		  //ドッグウォーク
        Skating,		  //スケーティング
        Twitch,			  //トゥイッチ
        Jerk,			  //ジャーク
        LiftAndFall,	  //リフト＆フォール
        BottomBumping,	  //ボトムバウンシング
        Dancing,		  //ダンシング
        Diving,			  //ダイビング
        Hopping,
        Num,
    }

    public enum Phase
    {
        Init = 0,
        Wait,
        Cast,
        CastLoop,
        CastHold,
        CastThrow,
        Ritriave,
    }

    [SerializeField]
    private ComputerModel _PlayerModel;
    [SerializeField]
    private GameObject _LureModel;

    [SerializeField]
    private NPCLine _Line;

    [SerializeField]
    private float _RaycastOffsetHeight = 1.0f;

    [SerializeField]
    private LureWaterMove _WaterMove;

    [SerializeField]
    private SimpleEventData _EventRetrieveCancel;

    [SerializeField]
    private NPCInformation _NPCInformation;

    [SerializeField]
    private GameObject mLure;

    private Phase mPhase;

    /// <summary>
    /// Mask built in Start that limits RaycastWater to the WaterMove layer.
    /// </summary>
    private GameObject                 mWaterCollision;
    private int                        mLayerMask;
    /// <summary>
    /// Slot count of the speed table that AveSpeedClear zeroes.
    /// </summary>
    private const         int                LureSpeedAveMax = 5;
    private       float[]              mLureSpeedAveTbl = new float[LureSpeedAveMax];
    private       float                mLureSpeed;
	private bool         mMenuNpc;

    /// <summary>
    /// Pose relative to the fish's head bone while fighting; the 180-degree yaw turns the lure
    /// around in that bone's frame.
    /// </summary>
    Vector3 FightLocalAngles = new Vector3(0, 180, 0);
    Vector3 FightLocalPosition = new Vector3(0, -0.012f, 0.06f);

    void Awake()
    {
    }

    void Start()
    {
        if (_PlayerModel == null)
        {
            Debug.LogError(gameObject.name + ": _PlayerModel is not found");
        }

        if (_WaterMove == null)
        {
            Debug.LogError(gameObject.name + ": _WaterMove is not found");
        }
        if (_Line == null)
        {
            Debug.LogError(gameObject.name + ": _Line is not found");
        }
        // A single bit for the WaterMove layer, so raycasts ignore every other layer.
        mLayerMask = (1 << LayerMask.NameToLayer("WaterMove"));
        // The checks above only log and do not return, so Reset runs even when a reference is
        // missing.
        Reset();

        // In the title menu scene, FixedUpdate follows the casting position without asking
        // FishManager about fights.
        if (Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene())
        {
            mMenuNpc = true;
        }
    }

    void Update()
    {
        switch (mPhase)
        {
            case Phase.Init: Init(); break;
            case Phase.Wait: Wait(); break;
            case Phase.Cast: Cast(); break;
            case Phase.CastLoop: CastLoop(); break;
            case Phase.CastHold: CastHold(); break;
            case Phase.CastThrow: Cast(); break;
            case Phase.Ritriave: Ritriave(); break;
        }
    }
    
    void FixedUpdate()
    {
        if (mMenuNpc == false)
        {
            // During a fight the position is left alone so that the parenting done in Ritriave can
            // carry the lure with the fish.
            if (Singleton<FishManager>.Instance.IsFighting == false)
            {
                transform.position = _NPCInformation.CastingInfo.lurePos;
            }
        }
        else
        {
            transform.position = _NPCInformation.CastingInfo.lurePos;

        }
    }
    
    void LateUpdate()
    {
    }

    void Init()
    {
        mPhase = Phase.Wait;
    }

    void Wait()
    {
    }

    // キャスト開始
    public void StartCast()
    {
        mPhase = Phase.Cast;
    }

    // キャスト
    void Cast()
    {
    }

    public void StartCastLoop()
    {
        mPhase = Phase.CastLoop;
    }

    void CastLoop()
    {
    }

    public void StartCastHold()
    {
        mPhase = Phase.CastHold;
    }

    void CastHold()
    {
    }

    public void StartCastThrow()
    {
        mPhase = Phase.CastThrow;
    }

    void CastThrow()
    {
    }

    // リトリーブ開始
    public void StartRitriave()
    {
        // The line mode is set first so NPCLine starts clamping the line sag to the retrieve range
        // on its next LateUpdate.
        _NPCInformation.LineInfo.mode = Line.Mode.Ritriave;
        mPhase = Phase.Ritriave;
    }

    // リトリーブ
    void Ritriave()
    {
         // Both the fight flag and a live fight fish are required before the fish hierarchy is
         // searched.
         if( Singleton<FishManager>.Instance.IsFighting && Singleton<FishManager>.Instance.FightFish )
        {
            var head = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root/head");
            if( head )
            {
                transform.parent = head;
            }
            else
            {
                // Second hierarchy path, for fish models whose head sits under the body bone.
                head = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root/body/head");
                if( head )
                {
                    transform.parent = head;

                }
            }
            // The local pose is applied even when neither head path is found, and is then relative
            // to whatever parent the lure already has; it is reapplied every frame so the lure
            // stays snapped to the head.
            transform.localEulerAngles = FightLocalAngles;
            transform.localPosition = FightLocalPosition;
        }
    }

    public void FirstAddFource()
    {
    }

    private void updateCastLure()
    {

    }

    public void updateWaterLure()
    {
    }

    public void ReelIn()
    {
    }

    public void ReelOut()
    {
    }

    /// <summary>
    /// Mode Wait makes NPCLine force a fixed 0.5 upward bow on the line.
    /// </summary>
    public void Reset()
    {
        _NPCInformation.LineInfo.mode = Line.Mode.Wait;
        _WaterMove.Reset();
    }

    /// <summary>
    /// The ray starts _RaycastOffsetHeight above the lure (for example, a lure at y 0.2 with the
    /// default offset starts at 1.2), so it still finds the water surface when the lure sits
    /// slightly below it; it travels without a distance limit.
    /// </summary>
    public bool RaycastWater( out RaycastHit hitInfo )
    {
        bool ret = false;

        Vector3 origin = transform.position;
        origin.y += _RaycastOffsetHeight;

        ret = Physics.Raycast( origin, -Vector3.up, out hitInfo, Mathf.Infinity, mLayerMask );

        return ret;
    }

    public void ReceiveLureWaterLanding()
    {
    }

    public bool IsWater
    {
        get
        {
            return _WaterMove.IsWater;
        }
    }


    /// <summary>
    /// Zeroes all five table slots and the current speed.
    /// </summary>
    public void AveSpeedClear()
    {
        for( int i = 0; i < LureSpeedAveMax; i++ )
        {
            mLureSpeedAveTbl[i] = 0;
        }
        mLureSpeed = 0;
    }
}
