/*
 * Spawns the lure model and tracks the cast lure through a phase value that Update dispatches
 * every frame. Awake picks and instantiates a lure prefab, registers it with PlayerManager and
 * moves the line under the equipped lure root. Start builds the water raycast mask and resets the
 * line and water-move state. The public Start methods only switch mPhase; of the per-phase
 * handlers, only Init and Ritriave do any work. Outside a fight, LateUpdate copies the shared
 * CastingInfo.lurePos onto the transform; during a fight, Ritriave instead parents the lure to the
 * hooked fish's head bone.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// バスルアーコントローラ
/// </summary>
public class BassLure : MonoBehaviour
{
	/// <summary>
	/// ルアーアクション種類
	/// </summary>
	public enum ActionType : int 
	{
		None			= 0, // なし
		LeeRingAndPause	= 1, // リフト&フォール
		StopAndGo		= 2, // ストップ&ゴー
		Slow			= 3, // スロー
		Fast			= 4, // ファスト
		DogWalk			= 5, // ドッグウォーク
		Skating			= 6, // スケーティング
		Twitch			= 7, // トゥイッチ
		Jerk			= 8, // ジャーク
		LiftAndFall		= 9, // リフト&フォール
		BottomBumping	= 10,// ボトムバンギング
		Dancing			= 11,// ダンス
		Diving			= 12,// ダイビング
		Hopping			= 13,// ホッピング
		Search			= 14,// ねちっこく
		Wave			= 15,// ウェイブ
		Step			= 16,// ステップ
		Snake			= 17,// スネークウォーク
		Slalom			= 18,// スラローム
		Flash			= 19,// シルエットストーム
		Jigging			= 20,// ジギングアクション
		Dive			= 21,// ダイブ
		Tornado			= 22,// トルネード

		/// <summary>
		/// Num follows Tornado (22), so it equals 23, one past the last action value.
		/// </summary>
		Num,
	}
	/// <summary>
	/// ルアー種類
	/// </summary>
	public enum LureType : int
	{	
		PencilBait		= 0,	// ペンシルベイト
		DoublesAcmeShah	= 1,	// ダブルスエイジンシャッド
		FloatingMinnow	= 2,	// フローティングミノー
		ShallowCrank	= 3,	// シャロークランク
		SuspendMinnow	= 4,	// サスペンドミノー
		SpinnerBait		= 5,	// スピナーベイト
		DeepCrank		= 6,	// ディープクランク
		JiggingSpoon	= 7,	// ジギングスプーン
		RubberJig		= 8,	// ラバージグ
		CurlyTail		= 9,	// カーリーテイル
		
		/// <summary>
		/// Num equals 10, the count of lure types above it.
		/// </summary>
		Num,
	}
	/// <summary>
	/// フェイズ
	/// </summary>
	public enum Phase
	{
		/// <summary>
		/// Init moves to Wait on its first Update; every other phase is entered only through the
		/// public Start methods.
		/// </summary>
		Init,		// 初期化
		Wait,		// 待機
		Cast,		// キャスト
		CastLoop,	// キャストループ
		CastHold,	// キャストホールド
		CastThrow,	// キャストスロー
		Ritriave,	// リトリーブ
	}
	
	[SerializeField]
	private PlayerModel _PlayerModel;
	/// <summary>
	/// Height added above the lure before the downward water raycast in RaycastWater.
	/// </summary>
	[SerializeField]
	private float _RaycastOffsetHeight = 1f;
	[SerializeField]
	private GameObject _LureModel;
	[SerializeField]
	private Line _Line;
	[SerializeField]
	private LureWaterMove _WaterMove;
	[SerializeField]
	private SimpleEventData _EventRetrieveCancel;

	/// <summary>
	/// Both tables are read only by getAppealRange.
	/// </summary>
	[SerializeField] private 	LureInfoTbl 				m_LureInfoTbl;			// ルアー情報テーブル
	[SerializeField] private	LureDistanceRangeTbl		m_LureDistanceRangeTbl;	// ルアー距離テーブル

	private GameObject mLure;	// ルアー
	private GameObject mWaterCollision;


    //lureSpeedAveTblのサイズ
    private const int LureSpeedAveMax = 5;
	
	private Phase mPhase;

	/// <summary>
	/// Sized by LureSpeedAveMax (5); AveSpeedClear zeros every entry.
	/// </summary>
	private float[] mLureSpeedAveTbl = new float[LureSpeedAveMax];	// 速度方向ベクトル取得テーブル
	private int mLayerMask;

	private float mLureSpeed;		// ルアーの速度
	
	/// <summary>
	/// One sphere per appeal-range level; the entries are filled only when the debug collider
	/// display is on and stay null otherwise.
	/// </summary>
	private SphereCollider[] m_Collider = new SphereCollider[3];	// アピールレンジの当たり判定
	
    [SerializeField]
    private UnityEngine.UI.Text mDrawLureDepth;

    

	/// <summary>
	/// Applied as local rotation and position once Ritriave has parented the lure to a fish head
	/// bone; the 180 degree yaw turns the lure round relative to that bone.
	/// </summary>
	Vector3 FightLocalAngles = new Vector3(0.0f,180.0f,0.0f);
	Vector3 FightLocalPosition = new Vector3(0.0f, -0.012f, 0.06f);

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// ルアー生成
		if( mLure == null )
		{
			// Default prefab path, used unless a mission or tournament lure restriction overrides
			// it.
			string modelName = "Lure/bass_lure02";

			int backLureIndex = 0;
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			{
				if(Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL)
				{
					// The restriction value is doubled and zero-padded to two digits: a
					// restriction of 2 gives index 4 and loads Lure/bass_lure04.
					backLureIndex = (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction * 2;
					modelName = "Lure/bass_lure" + backLureIndex.ToString("D2");
				}
			}
			// GameStatus holds only one value, so at most one of the two overrides applies.
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				if(Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL)
				{
					backLureIndex = (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition * 2;
					modelName = "Lure/bass_lure" + backLureIndex.ToString("D2");;
				}
			}


			// Instantiated at the origin, then reparented; local position and rotation are zeroed
			// after parenting so the model sits exactly on _LureModel.
			GameObject lure = Instantiate( Resources.Load<GameObject>(modelName), Vector3.zero, Quaternion.Euler( 0.0f, 0.0f, 0.0f ) ) as GameObject;
			lure.transform.parent = _LureModel.transform;
			lure.transform.localPosition = Vector3.zero;
			lure.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			
            // Adds the debug appeal-range spheres to the new model, only in debug collider mode.
            setAppealRangeCollider(lure);

			// Other systems reach the spawned lure through PlayerManager.CurrentEquipLure.
			Singleton<PlayerManager>.Instance.CurrentEquipLure = lure;

			// The line is moved under the equipped lure root so it travels with the lure.
			_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;
		}
	}


	/// <summary>
	/// 起動処理
	/// </summary>
	void Start()
	{
		if( _PlayerModel == null )
		{
			Debug.LogError( gameObject.name + ": _PlayerModel is not found" );
		}
		if( _WaterMove == null )
		{
			Debug.LogError( gameObject.name + ": _WaterMove is not found" );
		}
		if( _Line == null )
		{
			Debug.LogError( gameObject.name + ": _Line is not found" );
		}

		// Mask with only the WaterMove layer bit set, so RaycastWater hits nothing else.
		mLayerMask = 1 << LayerMask.NameToLayer( "WaterMove" );

		// Puts the shared line mode back to Wait and resets water movement before the first Update
		// runs.
		Reset();
    }
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		// Runs every frame; Phase.CastThrow is routed to the Cast handler.
		switch( mPhase )
		{
		case Phase.Init:	Init();			break;
		case Phase.Wait:	Wait();			break;
		case Phase.Cast:	Cast();			break;
		case Phase.CastLoop:CastLoop();		break;
		case Phase.CastHold:CastHold();		break;
		case Phase.CastThrow:Cast();		break;
		case Phase.Ritriave:Ritriave();		break;
		}
	}
	
	/// <summary>
	/// 遅延更新処理
	/// </summary>
	void LateUpdate()
	{
		// During a fight, Ritriave has parented the lure to the fish bone, so the cast position
		// must not overwrite it.
		if( !Singleton<FishManager>.Instance.IsFighting )
		{
			transform.position = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
		}

		// The depth label shows the lure's world y only in debug mode and is hidden otherwise.
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode){
			mDrawLureDepth.gameObject.SetActive(true);
			mDrawLureDepth.text = "ルアー深度" + transform.position.y;
		}else{
			mDrawLureDepth.gameObject.SetActive(false);
		}
	}

	void OnGUI(){
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
		{
			// Layout is scaled from a 960x640 reference; on a 1920x1280 screen both ratios are 2,
			// so the label starts at y 1120.
			float ratioX = (float)Screen.width / 960.0f;
			float ratioY = (float)Screen.height / 640.0f;
			
			GUIStyleState guiStyleState = new GUIStyleState();
			guiStyleState.textColor = Color.cyan;
			GUIStyle guiStyle = new GUIStyle();
			guiStyle.normal 		= guiStyleState;
			GUI.Label(new Rect(0f * ratioX, 560f * ratioY, 500f * ratioX, 100f * ratioY), "深さ : " + transform.position.y, guiStyle);
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Init()
	{
		// Advances straight to Wait, so Init lasts exactly one frame.
		mPhase = Phase.Wait;
	}

	/// <summary>
	/// 待機処理
	/// </summary>
	private void Wait()
	{
	}

	/// <summary>
	/// キャスト開始
	/// </summary>
	public void StartCast()
	{
		mPhase = Phase.Cast;
	}
	
	/// <summary>
	/// キャスト処理
	/// </summary>
	private void Cast()
	{
	}

	/// <summary>
	/// キャストループ開始
	/// </summary>
	public void StartCastLoop()
	{
		mPhase = Phase.CastLoop;
	}
	
	/// <summary>
	/// キャストループ処理
	/// </summary>
	private void CastLoop()
	{
    }
    /// <summary>
    /// キャストホールド開始
    /// </summary>
    public void StartCastHold()
    {
        mPhase = Phase.CastHold;
    }
    /// <summary>
    /// キャストホールド処理
    /// </summary>
    private void CastHold()
    {
    }
    /// <summary>
    /// キャストスロー開始
    /// </summary>
    public void StartCastThrow()
    {
        mPhase = Phase.CastThrow;
    }
    /// <summary>
    /// キャストスロー処理
    /// </summary>
    private void CastThrow()
    {
    }
	/// <summary>
	/// リトリーブ開始
	/// </summary>
	public void StartRitriave()
	{
		// The shared line mode is switched along with the phase so the line also enters retrieve.
		Singleton<PlayerManager>.Instance.LineInfo.mode = Line.Mode.Ritriave;
		mPhase = Phase.Ritriave;
	}
	
	/// <summary>
	/// リトリーブ処理
	/// </summary>
	private void Ritriave()
	{
		// Nothing happens until a fight starts; from then on, the lure is re-attached every frame.
		if(Singleton<FishManager>.Instance.IsFighting)
		{
			if(Singleton<FishManager>.Instance.FightFish)
			{
				// Tries the head bone directly under Root first, then under Root/body.
				Transform bone = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root/head");
				if(bone)
				{
					transform.parent = bone;
				}
				else
				{
					bone = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root/body/head");
					if(bone)
					{
						transform.parent = bone;
					}
				}
				// Applied even when neither bone is found, in which case the offsets are relative
				// to the current parent.
				transform.localEulerAngles = FightLocalAngles;
				transform.localPosition = FightLocalPosition;
			}
		}
	}

	public void FirstAddFource()
	{
	}

	/// <summary>
	/// ルアー処理
	/// </summary>
	private void updateCastLure()
	{
    }
	/// <summary>
	/// 水中のルアーの状態を返す処理
	/// </summary>
	public void updateWaterLure()
	{
	}
	
	/// <summary>
	/// リールを巻く
	/// </summary>
	public void ReelIn()
	{	
	}
	
	/// <summary>
	/// リールを出す
	/// </summary>
	public void ReelOut()
	{		
	}


	/// <summary>
	/// リセット
	/// </summary>
	public void Reset()
	{
		// Also called from Start, so the shared line mode begins in Wait.
		Singleton<PlayerManager>.Instance.LineInfo.mode = Line.Mode.Wait;

		_WaterMove.Reset();
	}

	/// <summary>
	/// Raycast
	/// </summary>
	/// <param name="hitInfo">ヒット結果情報</param>
	/// <returns>true:成功, false:失敗</returns>
	public bool RaycastWater( out RaycastHit hitInfo )
	{
		bool ret = false;
		
		// The ray starts above the lure: a lure at y -0.5 with the default offset of 1 casts from
		// y 0.5, so a slightly sunk lure still finds the surface.
		Vector3 pos = transform.position;
		pos.y += _RaycastOffsetHeight;
		
		// 水面を探す
		ret = Physics.Raycast( pos, -Vector3.up,
		                       out hitInfo,
		                       float.PositiveInfinity,
		                       mLayerMask );
		
		// True only if a WaterMove-layer collider lies anywhere below the start point; the ray
		// distance is unlimited.
		return ret;
	}
	
	/// <summary>
	/// ルアーの着水処理
	/// </summary>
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
	/// 速度テーブル保存場所クリア
	/// </summary>
	public void AveSpeedClear()
	{
        // Zeros all LureSpeedAveMax samples and the current speed.
        for (int i = 0; i < LureSpeedAveMax; i++)
		{
			mLureSpeedAveTbl[i] = 0f;
		}
		mLureSpeed = 0f;
	}
	/// <summary>
	/// アピールレンジを設定
	/// </summary>
	public float getAppealRange(int lv,int luretype,ActionType actionIndex,int colliderindex)
	{
		//ルアータイプ、アクションタイプ、アピールレンジのレベルでルアーの大きさを変更する
		float ret = 0f;//当たり判定の最終値

        // Computes a value only in debug collider mode; otherwise, it returns 0 and no collider
        // changes.
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode &&
            Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp)
        {
            float rangeLv = m_LureInfoTbl.getLureRangeLv(luretype, lv);
            // DistanceRange is indexed one past colliderindex: colliderindex 0 reads
            // DistanceRange[1], and the radius then goes to m_Collider[0].
            colliderindex = colliderindex + 1;
            LureDistanceRangeTbl.LureActionInitTbl LureActionInitTbl = m_LureDistanceRangeTbl.getLureActionInitTbl((LureType)luretype);
            float dis = 0;
            // If several entries match actionIndex, the last match wins; if none match, dis stays
            // 0 and the range is 0.
            for (int i = 0; i < LureActionInitTbl.LureActionType.Length; i++)
            {
                if (actionIndex == LureActionInitTbl.LureActionType[i].ActionType)
                {
                    dis = m_LureDistanceRangeTbl.getLureActionInitTbl((LureType)luretype).LureActionType[i].DistanceRange[colliderindex];
                }
            }

            // Distance times the level multiplier: dis 2 with rangeLv 1.5 gives a radius of 3.
            ret = dis * rangeLv;
            // Writes the radius only for collider slots 0 to 2 that setAppealRangeCollider
            // actually created.
            if (m_Collider.Length > (colliderindex - 1) && (colliderindex - 1) >= 0 &&
                m_Collider[colliderindex - 1] != null)
            {
                m_Collider[colliderindex - 1].radius = ret;
            }
        }
        return ret;
	}
	/// <summary>
	/// アピールレンジの当たり判定設定
	/// </summary>
	public void setAppealRangeCollider(GameObject obj)
	{
        // Adds three zero-radius spheres to obj in debug collider mode; getAppealRange later sizes
        // them.
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode &&
            Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp)
        {
            m_Collider[0] = obj.AddComponent<SphereCollider>();
            m_Collider[0].radius = 0;
            m_Collider[1] = obj.AddComponent<SphereCollider>();
            m_Collider[1].radius = 0;
            m_Collider[2] = obj.AddComponent<SphereCollider>();
            m_Collider[2].radius = 0;
        }
	}
}
