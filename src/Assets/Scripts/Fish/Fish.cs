/*
 * Runs one fish from its school to the end of a fight. Other code sets FishStateType and
 * AppealPoint and calls setFishStateInit; Update then steps the phase. The fish swims to the lure,
 * bites when close while no other fight runs, dives for BiteDownTime, then fights among nine
 * target points in front of the underwater fight camera. Rod calls move it between points, and
 * jumps raise tension. The fight ends in landing, in hook-off with an optional resume, or in a
 * reset to Wait. FishManager's IsFighting, FightFish, IsJump, LargeJump and BiteDownWaitFlag are
 * written here.
 */
using UnityEngine;

/// <summary>
/// 魚 (ルアーへの接近、バイト、ファイト、フックオフ、ランディング)
/// </summary>
public class Fish : MonoBehaviour
{
	///////////////////////////////////////////////////////
	// Definition

	// 魚の状態 (FishManager がアピールポイントで切り替える)
	public enum FishState
	{
		Normal,				// 通常
		Noticed,			// 注目
		Interest,			// 関心
		LossInterest,		// 興味喪失
	}

	// 行動フェーズ
	public enum Phase
	{
		Wait,				// 群れで待機
		LureSearch,			// ルアーへ接近
		BiteDown,			// バイトダウン (食いついて潜る)
		Fight,				// ファイト
		HookOff,			// フックオフ
		Landing,			// ランディング
	}

	// ファイト中の状態 (RUN_AWAY 以降は決着後)
	public enum BattleStatus
	{
		NORMAL,				// 通常移動
		ATTRACTED,			// ロッドで引き寄せ中
		RAMPAGE,			// 暴れ
		JUMP,				// ジャンプ
		RUN_AWAY,			// 逃走
		LANDING,			// ランディング
	}

	// 視界のブロック (ポイント 0-2:左 3-5:中央 6-8:右、UnderwaterFightCamera の範囲)
	public enum BlockType
	{
		Left,
		Center,
		Right,
	}

	// ブロック内の層 (下から A, B, C)
	public enum Layer
	{
		LayerA,
		LayerB,
		LayerC,
	}

	// FishAnimController のモーション番号 (MotionName の並び)
	private enum Motion
	{
		Swim00,
		Swim02,
		Swim03,
		Abare00,
		Abare01,
		Abare02,
		Jump00,
		Jump01,
		Jump02,
		TurnLeft,
		TurnRight,
		Landing00,
	}

	/// <summary>
	/// Upper bound for mTensionGaugeValue; AddTensionGauge clamps to it.
	/// </summary>
	private const float			TensionGaugeMax = 1000f;			// テンション最大 (TensionGauge は値/1000で表示)
	private const int			BlockNum = 3;						// ブロック数
	private const int			LayerNum = 3;						// 層の数
	/// <summary>
	/// There are nine points, with index equal to block times 3 plus layer: 0-2 are block 0, 3-5
	/// block 1 and 6-8 block 2, and layer 0 is the lowest in each block.
	/// </summary>
	private const int			TargetPointNum = BlockNum * LayerNum;	// ターゲットポイント数 (UnderwaterFightCamera の 0-8)
	/// <summary>
	/// Point 4 is block 1, layer 1, whose offsets are both 0, so it sits at the grid's center.
	/// </summary>
	private const int			CenterPoint = 4;					// 中央ブロックの LayerB
	/// <summary>
	/// Indexed by block (point / 3); for example, point 7 is block 2 and gets an offset of +0.5 on
	/// local X.
	/// </summary>
	private readonly float[]	TargetPointPosX = { -0.5f, 0f, 0.5f };	// ブロックの横位置
	/// <summary>
	/// Indexed by layer (point % 3); layer 0 is the lowest at -0.3, and point 7 (layer 1) sits at
	/// 0.
	/// </summary>
	private readonly float[]	TargetPointPosY = { -0.3f, 0f, 0.3f };	// 層の高さ
	private const float			TargetPointDistance = 1.5f;			// カメラからの距離 (UnderwaterFightCamera の FightRange)
	private const float			NoticedDistance = 0.5f;				// 注目中に止まるルアーとの距離
	private const float			BiteDistance = 0.1f;				// 食いつく距離
	private const float			BiteDownTime = 1f;					// バイトダウン時間
	private const float			BiteDownSpeed = 0.3f;				// バイトダウンで潜る速さ
	private const float			TurnSpeed = 5f;						// 向きを変える速さ
	private const float			ActionIntervalMin = 2f;				// 次の行動までの時間
	private const float			ActionIntervalMax = 4f;
	private const float			RampageTime = 2f;					// 暴れ時間
	private const float			RampageSpeedRate = 1.5f;			// 暴れ中の速度倍率
	private const float			RampageProbability = 30f;			// 暴れる確率 (%)
	private const float			JumpProbability = 30f;				// ジャンプする確率 (%)
	private const float			JumpLifeRate = 0.5f;				// 体力がこの割合以下でジャンプする
	private const float			JumpTime = 2f;						// ジャンプ時間
	/// <summary>
	/// endJump adds this times the rod's JumpTapRate, so a rate of 1 adds 300 and a rate of 0 adds
	/// nothing.
	/// </summary>
	private const float			JumpHookGauge = 300f;				// ジャンプでロッドを下げなかった時のテンション (RodButtonGUI.JumpTapRate 倍)
	private const float			TiredSpeedRate = 0.2f;				// 体力切れの速度倍率
	private const float			RunAwayTime = 2f;					// 逃走時間
	private const float			RunAwaySpeedRate = 2f;				// 逃走の速度倍率

	//=============================================================================================
	// Serialzie

	[SerializeField] private FishManager.FishType		m_FishType;							// 魚の種類
	[SerializeField] private SchoolChild.SizeType		m_SizeType = SchoolChild.SizeType.Small;	// サイズ
	[SerializeField] private FishInfoTbl				m_FishInfoTbl;						// 魚情報テーブル (重量・サイズ)
	[SerializeField] private float						m_NoticedValue = 10f;				// 注目するアピール値
	[SerializeField] private float						m_InterestDecisionValue = 30f;		// 関心を持つアピール値
	[SerializeField] private float						m_OverAppealValue = 100f;			// アピール過多 (興味喪失)
	[SerializeField] private float						m_SearchSpeed = 0.5f;				// ルアーへの接近速度
	[SerializeField] private float						m_FightSpeed = 0.5f;				// ファイト中の速度
	[SerializeField] private float						m_AttractedSpeed = 0.8f;			// 引き寄せ中の速度
	/// <summary>
	/// Indexed by the size's enum number through sizeIndex, which clamps to the last entry when
	/// that number is past the end of the array.
	/// </summary>
	[SerializeField] private float[]					m_MaxLife = { 300f, 200f, 120f, 60f, 400f };	// 体力 (SizeType 順)
	[SerializeField] private float[]					m_TensionRate = { 0.5f, 0.7f, 0.85f, 1f, 0.4f };	// テンション減少率 (SizeType 順)
	[SerializeField] private Material					m_AquaticMaterial;					// 水上用マテリアル
	[SerializeField] private Material					m_UnderWaterMaterial;				// 水中用マテリアル

	//=============================================================================================
	// non serialize

	private FishState			mFishState = FishState.Normal;
	private Phase				mFishPhase = Phase.Wait;
	private BattleStatus		mBattleStatus = BattleStatus.NORMAL;
	private float				mAppealPoint;
	private float				mLossTime;
	private float				mLossCountTimer;
	private float				mWeight;
	private float				mCentimeterSize;
	private float				mAverageWeight;
	private float				mWeightRange;
	private float				mFishMaxLife;
	private float				mFishCurrentLife;
	private float				mTensionGaugeValue;
	private float				mFishMoveSpeed;
	private bool				mIsBoxFish;				// FishRangeBox の中にいるか
	private bool				mIsFished;				// 釣られている (他の判定から外す)
	private bool				mIsFight;				// ファイト中 (バイトからランディング・逃走まで)
	private bool				mIsAttractedEnd;		// 左右の引き寄せ終了
	private bool				mIsRodUp;				// ロッドアップで引き寄せ中
	private bool				mHookOffFlag;
	private float				mHookOffLength;
	private bool				mTutorialForcedFishFlag;
	/// <summary>
	/// Index into mTargetPoint, from 0 to 8; it starts at the center point and is set at random
	/// when a fight starts.
	/// </summary>
	private int					mCurrentPoint = CenterPoint;
	private int					mAttractedMove;			// 最後の左右引き寄せ (-1 左 / 1 右)
	/// <summary>
	/// Null outside a fight; createTargetPoint fills it, and destroyTargetPoint destroys the
	/// objects and clears it. Code that indexes it checks for null first.
	/// </summary>
	private GameObject[]		mTargetPoint;			// ファイト中のターゲットポイント
	private float				mActionTimer;
	/// <summary>
	/// Shared timer for the current phase or battle state: bite-down, rampage, jump and run-away
	/// each reset it to 0 and add deltaTime.
	/// </summary>
	private float				mPhaseTimer;
	private Transform			mDefaultParent;
	/// <summary>
	/// Saved by hookOff, together with mHookOffPoint, so LookMovieInit can put the fish back where
	/// it broke off.
	/// </summary>
	private Vector3				mHookOffLocalPosition;
	private int					mHookOffPoint;
	private GameObject			mFishPointDebug;
	private FishAnimController	mAnimController;

	void Awake()
	{
		// Read once in Awake, so later changes to the GameManager flag are not seen by this fish.
		mTutorialForcedFishFlag = Singleton<GameManager>.Instance.TutorialForcedFishFlag;
		// Registers with FishManager as soon as the fish is created, before its Start runs.
		Singleton<FishManager>.Instance.addFishList( this );
	}

	void Start()
	{
		setupSize();

		// The size's enum number picks the life entry, clamped to the array's last index; current
		// life starts full.
		mFishMaxLife = m_MaxLife[ sizeIndex( m_MaxLife.Length ) ];
		mFishCurrentLife = mFishMaxLife;

		mAnimController = GetComponentInChildren<FishAnimController>();
		// A controller without an Animator is dropped, so changeMotion does nothing for this fish.
		if( mAnimController && !mAnimController.GetComponent<Animator>() )
		{
			mAnimController = null;
		}
	}

	void Update()
	{
		// Box membership is refreshed every frame in every phase, before the phase logic runs.
		updateBoxFish();

		// Wait and Landing have no per-frame behaviour here.
		switch( mFishPhase )
		{
		case Phase.Wait:
			break;
		case Phase.LureSearch:
			lureSearch();
			break;
		case Phase.BiteDown:
			biteDown();
			break;
		case Phase.Fight:
			fight();
			break;
		case Phase.HookOff:
			runAway();
			break;
		case Phase.Landing:
			break;
		}
	}

	void OnDestroy()
	{
		destroyTargetPoint();
	}

	// 重量・サイズを魚情報テーブルから決める
	private void setupSize()
	{
		// Without a table, the fish keeps weight and size at 0 and keeps its prefab scale.
		if( m_FishInfoTbl == null )
		{
			return;
		}
		FishInfoTbl.FishInfo info = m_FishInfoTbl.getFishInfo( (int)m_FishType );
		int size = sizeIndex( info.averageWeight.Length );
		// One random rate from -1 to 1 drives weight, length and scale together. Example: average
		// weight 2.0, range 0.5 and rate 0.4 give a weight of 2.2.
		float rate = Random.Range( -1f, 1f );		// 平均からの幅

		mAverageWeight = info.averageWeight[size];
		mWeightRange = info.weightRange[size];
		mWeight = mAverageWeight + mWeightRange * rate;
		mCentimeterSize = info.averageSize[size] + info.sizeRange[size] * rate;

		float scale = info.referenceScale[size] + info.scaleRange[size] * rate;
		transform.localScale = new Vector3( scale, scale, scale );
	}

	private int sizeIndex( int length )
	{
		return Mathf.Clamp( (int)m_SizeType, 0, length - 1 );
	}

	// FishRangeBox (±1 のワイヤーフレーム) の中にいるか
	private void updateBoxFish()
	{
		FishRangeBox box = Singleton<FishManager>.Instance.fishRangeBox;
		// A fish already hooked (mIsFished) or an inactive box always counts as outside.
		if( box && box.gameObject.activeInHierarchy && !mIsFished )
		{
			// In the box's local space the box spans -1 to 1 on each axis, so the box's own
			// position, rotation and scale are taken into account.
			Vector3 local = box.transform.InverseTransformPoint( transform.position );
			mIsBoxFish = Mathf.Abs( local.x ) <= 1f && Mathf.Abs( local.y ) <= 1f && Mathf.Abs( local.z ) <= 1f;
		}
		else
		{
			mIsBoxFish = false;
		}
	}

	//=============================================================================================
	// ルアーへの接近

	private void lureSearch()
	{
		// Normal or LossInterest sends the fish back to Wait, where it stays until
		// setFishStateInit is called again.
		if( mFishState == FishState.Normal || mFishState == FishState.LossInterest )
		{
			mFishPhase = Phase.Wait;		// 興味がなくなったら群れに戻る
			return;
		}

		// Noticed becomes Interest once appeal reaches m_InterestDecisionValue; nothing here moves
		// Interest back down.
		if( mFishState == FishState.Noticed && mAppealPoint >= m_InterestDecisionValue )
		{
			mFishState = FishState.Interest;
		}

		// With no equipped lure root, the fish holds still but stays in LureSearch.
		GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
		if( lure == null )
		{
			return;
		}

		Vector3 lurePos = lure.transform.position;
		float distance = Vector3.Distance( transform.position, lurePos );
		if( mFishState == FishState.Interest )
		{
			// Interest doubles the approach speed and closes to BiteDistance; Noticed only
			// approaches to NoticedDistance and never bites.
			moveTo( lurePos, m_SearchSpeed * 2f, BiteDistance );
			// The IsFighting check lets only one fish bite at a time; another interested fish
			// keeps holding at the lure.
			if( distance <= BiteDistance && !Singleton<FishManager>.Instance.IsFighting )
			{
				bite();
			}
		}
		else
		{
			moveTo( lurePos, m_SearchSpeed, NoticedDistance );
		}
	}

	// 食いつく
	private void bite()
	{
		FishManager fishManager = Singleton<FishManager>.Instance;

		// mIsFished takes the fish out of the range-box checks; mIsFight stays true until landing
		// or fightEnd.
		mIsFight = true;
		mIsFished = true;
		mFishPhase = Phase.BiteDown;
		mPhaseTimer = 0f;
		// Saved so that fightEnd can put the fish back under its original parent.
		mDefaultParent = transform.parent;

		fishManager.IsFighting = true;
		fishManager.FightFish = gameObject;
		// BiteDownWaitFlag is cleared again by fightStart, hookOff or fightEnd.
		fishManager.BiteDownWaitFlag = true;

		LureAction lureAction = getLureAction();
		if( lureAction )
		{
			lureAction.fishingLureAction();		// ルアーを魚に付ける
		}
		changeMotion( Motion.Swim03 );
	}

	private void biteDown()
	{
		// Sinks straight down at BiteDownSpeed, so after BiteDownTime of 1 second the fish has
		// dropped 0.3 units.
		transform.position += Vector3.down * BiteDownSpeed * Time.deltaTime;
		mFishMoveSpeed = BiteDownSpeed;

		mPhaseTimer += Time.deltaTime;
		if( mPhaseTimer >= BiteDownTime )
		{
			fightStart();
		}
	}

	//=============================================================================================
	// ファイト

	private void fightStart()
	{
		Singleton<FishManager>.Instance.BiteDownWaitFlag = false;

		mFishPhase = Phase.Fight;
		mBattleStatus = BattleStatus.NORMAL;
		mTensionGaugeValue = 0f;
		mIsAttractedEnd = false;
		mIsRodUp = false;
		// The first action comes 2 to 4 seconds into the fight.
		mActionTimer = Random.Range( ActionIntervalMin, ActionIntervalMax );

		// The points are built before mCurrentPoint is chosen, so fight() can index them from the
		// next frame on.
		createTargetPoint();
		// Unity's integer Random.Range excludes its upper bound, giving 0 to 8.
		mCurrentPoint = Random.Range( 0, TargetPointNum );
		changeMotion( Motion.Swim00 );

		InGameGUIManager guiManager = Singleton<InGameGUIManager>.Instance;
		guiManager.ChangeFightGUI();
		guiManager.startFishOnMessage();
		guiManager.setVisibleTensionGauge( true );
	}

	/// <summary>
	/// Landing needs both no life left and the distance meter at or below
	/// Bass3Define.FightEndDist_jp. This is checked before the status switch, so it applies in
	/// every battle status.
	/// </summary>
	private void fight()
	{
		// 体力が尽きて寄せきったらランディング
		if( mFishCurrentLife <= 0f && Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishDistanceMeter <= Bass3Define.FightEndDist_jp )
		{
			landing();
			return;
		}

		// A max life of zero yields a rate of 0 instead of a division by zero.
		float lifeRate = ( mFishMaxLife > 0f ) ? mFishCurrentLife / mFishMaxLife : 0f;
		switch( mBattleStatus )
		{
		case BattleStatus.NORMAL:
			// A tired fish stops choosing actions and heads to the center point at a fifth of
			// m_FightSpeed.
			if( mFishCurrentLife <= 0f )
			{
				mCurrentPoint = CenterPoint;		// 体力切れは中央へ寄ってくる
				mFishMoveSpeed = m_FightSpeed * TiredSpeedRate;
				break;
			}
			// Speed falls with life: full life gives m_FightSpeed, and half life gives 0.75 times
			// that.
			mFishMoveSpeed = m_FightSpeed * ( 0.5f + 0.5f * lifeRate );
			mActionTimer -= Time.deltaTime;
			if( mActionTimer <= 0f )
			{
				selectAction( lifeRate );
			}
			break;
		case BattleStatus.ATTRACTED:
			mFishMoveSpeed = m_AttractedSpeed;
			// On arrival, a rod-up pull just ends the rod-up, while a side pull sets
			// mIsAttractedEnd.
			if( isArrivedPoint() )
			{
				if( mIsRodUp )
				{
					mIsRodUp = false;
				}
				else
				{
					mIsAttractedEnd = true;
				}
				mBattleStatus = BattleStatus.NORMAL;
			}
			break;
		case BattleStatus.RAMPAGE:
			mFishMoveSpeed = m_FightSpeed * RampageSpeedRate;
			mPhaseTimer += Time.deltaTime;
			if( mPhaseTimer >= RampageTime )
			{
				mBattleStatus = BattleStatus.NORMAL;
				changeMotion( Motion.Swim00 );
			}
			break;
		case BattleStatus.JUMP:
			mFishMoveSpeed = 0f;
			mPhaseTimer += Time.deltaTime;
			// The jump ends after JumpTime or once the animator reports the jump animation
			// finished, whichever comes first.
			if( mPhaseTimer >= JumpTime || ( mAnimController && mAnimController.isEndJumpAnimation() ) )
			{
				endJump();
			}
			break;
		}

		// The phase check stops movement if endJump's tension has triggered hookOff this frame; a
		// stop distance of 0 sends the fish right onto the point.
		if( mFishPhase == Phase.Fight && mTargetPoint != null )
		{
			moveTo( mTargetPoint[mCurrentPoint].transform.position, mFishMoveSpeed, 0f );
		}
	}

	// 次の行動 (ジャンプ・暴れ・移動先の変更)
	private void selectAction( float lifeRate )
	{
		mActionTimer = Random.Range( ActionIntervalMin, ActionIntervalMax );

		// rand runs from 0 to 100. Below 30 means a jump, but only when life is at most half;
		// otherwise below 60 means a rampage toward a new random point, and anything else just
		// picks a new point. Example: life 0.8 and rand 20 fail the jump test and give a rampage.
		float rand = Random.Range( 0f, 100f );
		if( lifeRate <= JumpLifeRate && rand < JumpProbability )
		{
			startJump();
		}
		else if( rand < JumpProbability + RampageProbability )
		{
			mBattleStatus = BattleStatus.RAMPAGE;
			mPhaseTimer = 0f;
			mCurrentPoint = Random.Range( 0, TargetPointNum );
			// The integer maximum is exclusive, so the +1 lets Abare02 be chosen.
			changeMotion( (Motion)Random.Range( (int)Motion.Abare00, (int)Motion.Abare02 + 1 ) );
		}
		else
		{
			mCurrentPoint = Random.Range( 0, TargetPointNum );
		}
	}

	private void startJump()
	{
		FishManager fishManager = Singleton<FishManager>.Instance;

		mBattleStatus = BattleStatus.JUMP;
		mPhaseTimer = 0f;
		fishManager.IsJump = true;
		// Monster, Big and GiantBig use the large jump motion; Middle uses Jump01, and every other
		// size uses Jump00.
		fishManager.LargeJump = ( m_SizeType == SchoolChild.SizeType.Monster || m_SizeType == SchoolChild.SizeType.Big || m_SizeType == SchoolChild.SizeType.GiantBig );

		// ジャンプ中のロッド入力を初期化
		RodButtonGUI rodButtonGUI = fishManager.getRodButtonGUI();
		// Clears the rod's jump input and sets JumpTapRate to 1, so a jump with no answer costs
		// the full JumpHookGauge.
		if( rodButtonGUI )
		{
			rodButtonGUI.IsJumpInput = false;
			rodButtonGUI.EmissionTimer = 0f;
			rodButtonGUI.JumpTapRate = 1f;
		}

		if( fishManager.LargeJump )
		{
			changeMotion( Motion.Jump02 );
		}
		else if( m_SizeType == SchoolChild.SizeType.Middle )
		{
			changeMotion( Motion.Jump01 );
		}
		else
		{
			changeMotion( Motion.Jump00 );
		}
	}

	private void endJump()
	{
		FishManager fishManager = Singleton<FishManager>.Instance;

		mBattleStatus = BattleStatus.NORMAL;
		fishManager.IsJump = false;
		fishManager.LargeJump = false;
		changeMotion( Motion.Swim00 );

		// ロッドを下げたタイミングでテンションが上がる (パーフェクトは 0)
		float tapRate = 1f;
		RodButtonGUI rodButtonGUI = fishManager.getRodButtonGUI();
		if( rodButtonGUI )
		{
			// Read, then reset to 1 for the next jump; without a rod GUI the full 300 is added.
			tapRate = rodButtonGUI.JumpTapRate;
			rodButtonGUI.IsJumpInput = false;
			rodButtonGUI.JumpTapRate = 1f;
		}
		AddTensionGauge( JumpHookGauge * tapRate );
	}

	// ロッドでの引き寄せ (ブロック・層の移動)
	private bool setAttractedPhase( int blockMove, int layerMove )
	{
		// Pulls are accepted only in the NORMAL fight status with life left, so a tired, jumping,
		// rampaging or already-pulled fish ignores them.
		if( mFishPhase != Phase.Fight || mBattleStatus != BattleStatus.NORMAL || mFishCurrentLife <= 0f )
		{
			return false;
		}

		// Example: point 5 is block 1, layer 2, and a left pull (-1, 0) gives block 0, layer 2,
		// which is point 2. A move past an edge block or the top layer returns false and changes
		// nothing.
		int block = mCurrentPoint / LayerNum + blockMove;
		int layer = mCurrentPoint % LayerNum + layerMove;
		if( block < 0 || block >= BlockNum || layer < 0 || layer >= LayerNum )
		{
			return false;
		}

		mCurrentPoint = block * LayerNum + layer;
		mBattleStatus = BattleStatus.ATTRACTED;
		mIsAttractedEnd = false;
		return true;
	}

	private void setSideAttractedPhase( int blockMove )
	{
		// Returns at once while a side pull is still travelling.
		if( mBattleStatus == BattleStatus.ATTRACTED && !mIsRodUp )
		{
			return;		// 引き寄せ中
		}
		if( setAttractedPhase( blockMove, 0 ) )
		{
			mAttractedMove = blockMove;
		}
		else if( mFishPhase == Phase.Fight && mBattleStatus == BattleStatus.NORMAL && getBlockType( mCurrentPoint ) == ( blockMove < 0 ? BlockType.Left : BlockType.Right ) )
		{
			// The pull failed because the fish is already in the edge block on that side, so
			// mIsAttractedEnd reports that it can go no further.
			mIsAttractedEnd = true;		// これ以上寄らない
		}
	}

	//=============================================================================================
	// フックオフ

	public void hookOff()
	{
		// Ignored outside a fight, when the fish is already hooked off, or once landing has begun.
		if( !mIsFight || mHookOffFlag || mFishPhase == Phase.Landing )
		{
			return;
		}

		FishManager fishManager = Singleton<FishManager>.Instance;

		mHookOffFlag = true;
		// The fish's length at the moment of escape is kept for HookOffLength.
		mHookOffLength = mCentimeterSize;
		mHookOffLocalPosition = transform.localPosition;
		mHookOffPoint = mCurrentPoint;
		// mIsFight stays true, so timeUpHookOff or NotLookMovie can still end the fight and
		// LookMovieInit can resume it.
		mFishPhase = Phase.HookOff;
		mBattleStatus = BattleStatus.RUN_AWAY;
		mPhaseTimer = 0f;
		mIsRodUp = false;
		fishManager.IsJump = false;
		fishManager.LargeJump = false;
		fishManager.BiteDownWaitFlag = false;
		changeMotion( Motion.Swim03 );

		InGameGUIManager guiManager = Singleton<InGameGUIManager>.Instance;
		guiManager.setVisibleTensionGauge( false );
		guiManager.startHookOffMessage();
	}

	private void runAway()
	{
		mPhaseTimer += Time.deltaTime;
		// Swims straight ahead at twice m_FightSpeed for 2 seconds, then stops and stays in
		// HookOff.
		if( mPhaseTimer < RunAwayTime )
		{
			mFishMoveSpeed = m_FightSpeed * RunAwaySpeedRate;
			transform.position += transform.forward * mFishMoveSpeed * Time.deltaTime;
		}
		else
		{
			mFishMoveSpeed = 0f;
		}
	}

	// 時間切れで外れる
	public void timeUpHookOff()
	{
		// Acts only while the fight flag is set; fightEnd clears it, so a second call does
		// nothing.
		if( mIsFight )
		{
			fightEnd();
		}
	}

	// 動画を見てファイト再開
	public void LookMovieInit()
	{
		// Only a hooked-off fish can resume; its tension is zeroed and its life is kept as it was.
		if( mFishPhase != Phase.HookOff )
		{
			return;
		}

		mHookOffFlag = false;
		transform.localPosition = mHookOffLocalPosition;
		mCurrentPoint = mHookOffPoint;
		mTensionGaugeValue = 0f;
		mFishPhase = Phase.Fight;
		mBattleStatus = BattleStatus.NORMAL;
		mActionTimer = Random.Range( ActionIntervalMin, ActionIntervalMax );
		changeMotion( Motion.Swim00 );

		Singleton<InGameGUIManager>.Instance.setVisibleTensionGauge( true );
	}

	// 動画を見ないで逃がす
	public void NotLookMovie()
	{
		if( mIsFight )
		{
			fightEnd();
		}
	}

	// 釣れずにファイト終了、群れに戻る
	private void fightEnd()
	{
		FishManager fishManager = Singleton<FishManager>.Instance;

		fishManager.IsFighting = false;
		fishManager.IsJump = false;
		fishManager.LargeJump = false;
		fishManager.BiteDownWaitFlag = false;
		// FightFish is cleared only if it still points at this fish.
		if( fishManager.FightFish == gameObject )
		{
			fishManager.FightFish = null;
		}
		Singleton<InGameGUIManager>.Instance.setVisibleTensionGauge( false );

		destroyTargetPoint();
		// Reattaches the fish to the parent saved in bite.
		transform.parent = mDefaultParent;

		mIsFight = false;
		mIsFished = false;
		mHookOffFlag = false;
		mIsAttractedEnd = false;
		mIsRodUp = false;
		mFishPhase = Phase.Wait;
		mBattleStatus = BattleStatus.NORMAL;
		mFishState = FishState.Normal;
		mAppealPoint = 0f;
		mTensionGaugeValue = 0f;
		// Life, tension, appeal and state return to their start values, so the fish can be
		// targeted again like a new one.
		mFishCurrentLife = mFishMaxLife;
		changeMotion( Motion.Swim00 );
	}

	//=============================================================================================
	// ランディング

	private void landing()
	{
		FishManager fishManager = Singleton<FishManager>.Instance;

		// mIsFished stays true, so the landed fish stays out of the range-box checks; with
		// mIsFight false, hookOff and timeUpHookOff no longer act.
		mIsFight = false;
		mFishPhase = Phase.Landing;
		mBattleStatus = BattleStatus.LANDING;
		mFishMoveSpeed = 0f;
		fishManager.IsFighting = false;
		fishManager.IsJump = false;
		fishManager.LargeJump = false;
		destroyTargetPoint();
		changeMotion( Motion.Landing00 );

		InGameGUIManager guiManager = Singleton<InGameGUIManager>.Instance;
		guiManager.setVisibleTensionGauge( false );
		Singleton<StageCameraManager>.Instance.ChangeCamera( StageCameraManager.CameraType.LandingCamera );
		guiManager.ChangeLandingGUI();
		LandingGUI landingGUI = guiManager.GetLandingGUI();
		if( landingGUI )
		{
			// The landing GUI reads this fish to fill in its text.
			landingGUI.SettingText( this );
		}
	}

	//=============================================================================================
	// 移動

	private void moveTo( Vector3 target, float speed, float stopDistance )
	{
		Vector3 dir = target - transform.position;
		float distance = dir.magnitude;
		if( distance > 0.0001f )
		{
			// Turns toward the target by a fraction TurnSpeed times deltaTime of the remaining
			// angle; this is skipped when the fish is on the target, because LookRotation needs a
			// non-zero direction.
			transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.LookRotation( dir ), TurnSpeed * Time.deltaTime );
		}
		if( distance > stopDistance )
		{
			// The step is capped at distance minus stopDistance, so the fish halts right at the
			// stop distance. Example: 0.3 away with a stop of 0.1 and a step of 0.5 moves 0.2.
			transform.position = Vector3.MoveTowards( transform.position, target, Mathf.Min( speed * Time.deltaTime, distance - stopDistance ) );
		}
	}

	private bool isArrivedPoint()
	{
		// With no points the fish counts as arrived, which ends an ATTRACTED pull at once;
		// otherwise it must be within 0.01 units.
		return mTargetPoint == null || Vector3.Distance( transform.position, mTargetPoint[mCurrentPoint].transform.position ) <= 0.01f;
	}

	// ターゲットポイント (水中ファイトカメラの前に 3ブロック x 3層)
	private void createTargetPoint()
	{
		// Points from an earlier fight are destroyed first.
		destroyTargetPoint();

		Transform parent = null;
		Vector3 center = transform.position;
		GameObject fightCamera = Singleton<StageCameraManager>.Instance.UnderwaterFightCamera;
		if( fightCamera )
		{
			parent = fightCamera.transform;
			// Under the camera, the grid center is TargetPointDistance straight ahead in camera
			// space and the points move with the camera; without the camera, the grid is centred
			// on the fish in world space.
			center = new Vector3( 0f, 0f, TargetPointDistance );
		}

		mTargetPoint = new GameObject[TargetPointNum];
		for( int i = 0; i < TargetPointNum; i++ )
		{
			GameObject point = new GameObject( "FishTargetPoint" + i.ToString() );
			point.transform.parent = parent;
			// Example: i = 5 gives block 1 and layer 2, a local offset of (0, 0.3, 0).
			point.transform.localPosition = center + new Vector3( TargetPointPosX[i / LayerNum], TargetPointPosY[i % LayerNum], 0f );
			mTargetPoint[i] = point;
		}
	}

	private void destroyTargetPoint()
	{
		if( mTargetPoint == null )
		{
			return;
		}
		for( int i = 0; i < mTargetPoint.Length; i++ )
		{
			// Unity's bool test skips entries that were already destroyed elsewhere.
			if( mTargetPoint[i] )
			{
				Destroy( mTargetPoint[i] );
			}
		}
		mTargetPoint = null;
	}

	private void changeMotion( Motion motion )
	{
		if( mAnimController )
		{
			mAnimController.changeMotion( (int)motion );
		}
	}

	private LureAction getLureAction()
	{
		GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLure;
		// The LureAction may be on the lure itself or on any of its parents.
		return lure ? lure.GetComponentInParent<LureAction>() : null;
	}

	private void setMaterial( Material material )
	{
		if( material == null )
		{
			return;
		}
		// Every renderer under the fish, active or not, gets the given material.
		Renderer[] renderers = GetComponentsInChildren<Renderer>( true );
		for( int i = 0; i < renderers.Length; i++ )
		{
			renderers[i].material = material;
		}
	}

	//=============================================================================================
	// 外部から

	public FishManager.FishType getFishType()
	{
		return m_FishType;
	}

	// 魚情報初期化 (ターゲットに選ばれた)
	public void setFishStateInit()
	{
		// Starts the approach; FishStateType must already be Noticed or Interest, or lureSearch
		// sends the fish straight back to Wait.
		mFishPhase = Phase.LureSearch;
		mLossCountTimer = 0f;
		mIsAttractedEnd = false;
		changeMotion( Motion.Swim02 );
	}

	// ルアーへの接近を休止
	public void searchSuspended()
	{
		if( mFishPhase == Phase.LureSearch )
		{
			mFishPhase = Phase.Wait;
			changeMotion( Motion.Swim00 );
		}
	}

	public void AddTensionGauge( float value )
	{
		// No tension is added after a hook-off.
		if( mHookOffFlag )
		{
			return;
		}
		mTensionGaugeValue = Mathf.Min( mTensionGaugeValue + value, TensionGaugeMax );
		// Tension reaching 1000 hooks the fish off only while FishManager's IsDebugTensionGauge is
		// set; otherwise it stays clamped at the maximum.
		if( mTensionGaugeValue >= TensionGaugeMax && Singleton<FishManager>.Instance.IsDebugTensionGauge )
		{
			hookOff();		// テンションが振り切れたら外れる
		}
	}

	public void SubTensionGauge( float value )
	{
		mTensionGaugeValue = Mathf.Max( mTensionGaugeValue - value, 0f );
	}

	public float getTensionRate()
	{
		return m_TensionRate[ sizeIndex( m_TensionRate.Length ) ];
	}

	public BattleStatus NowFightStatus()
	{
		return mBattleStatus;
	}

	public bool IsJumpPhase()
	{
		return mBattleStatus == BattleStatus.JUMP;
	}

	public bool IsEscape()
	{
		return mBattleStatus == BattleStatus.RUN_AWAY;
	}

	public BlockType getBlockType( int point )
	{
		// Points 0-2 map to Left, 3-5 to Center and 6-8 to Right.
		return (BlockType)( point / LayerNum );
	}

	public void setLeftMoveSelectAttractedPhase()
	{
		setSideAttractedPhase( -1 );
	}

	public void setRightMoveSelectAttractedPhase()
	{
		setSideAttractedPhase( 1 );
	}

	// ロッドアップで一つ上の層へ
	public void setMoveSelectRodUpAttractedPhase()
	{
		// Only one rod-up pull runs at a time; it lifts the fish one layer and fails at the top
		// layer.
		if( mIsRodUp )
		{
			return;
		}
		if( setAttractedPhase( 0, 1 ) )
		{
			mIsRodUp = true;
		}
	}

	// ロッドアップを離した
	public void setEndRodUp()
	{
		// Releasing the rod cancels an unfinished rod-up pull; the fish keeps the new point index
		// and swims toward it in NORMAL status.
		if( mIsRodUp )
		{
			mIsRodUp = false;
			if( mBattleStatus == BattleStatus.ATTRACTED )
			{
				mBattleStatus = BattleStatus.NORMAL;
			}
		}
	}

	// ロッドを振り切った時の反応 (引かれた方へ反転)
	public void setRodReaction()
	{
		if( mFishPhase == Phase.Fight && mBattleStatus == BattleStatus.ATTRACTED )
		{
			changeMotion( mAttractedMove < 0 ? Motion.TurnLeft : Motion.TurnRight );
		}
	}

	public void ChangeAquaticMaterial()
	{
		setMaterial( m_AquaticMaterial );
	}

	public void ChangeUnderWaterMaterial()
	{
		setMaterial( m_UnderWaterMaterial );
	}

	//=============================================================================================
	// プロパティ

	public FishState FishStateType
	{
		set{ mFishState = value; }
		get{ return mFishState; }
	}

	public Phase FishPhase
	{
		get{ return mFishPhase; }
	}

	public float AppealPoint
	{
		set{ mAppealPoint = value; }
		get{ return mAppealPoint; }
	}

	public float NoticedValue
	{
		get{ return m_NoticedValue; }
	}

	public float InterestDecisionValue
	{
		get{ return m_InterestDecisionValue; }
	}

	public float OverAppealValue
	{
		get{ return m_OverAppealValue; }
	}

	public float LossTime
	{
		set{ mLossTime = value; }
		get{ return mLossTime; }
	}

	public float LossCountTimer
	{
		set{ mLossCountTimer = value; }
		get{ return mLossCountTimer; }
	}

	public SchoolChild.SizeType SizeType
	{
		get{ return m_SizeType; }
	}

	public float Weight
	{
		get{ return mWeight; }
	}

	public float AverageWeight
	{
		get{ return mAverageWeight; }
	}

	public float WeightRange
	{
		get{ return mWeightRange; }
	}

	public float CentimeterSize
	{
		get{ return mCentimeterSize; }
	}

	public float FishMaxtLife
	{
		get{ return mFishMaxLife; }
	}

	public float FishCurrentLife
	{
		// Clamped to the range 0 to max, so damage past zero leaves life at 0 and triggers the
		// tired behaviour in fight().
		set{ mFishCurrentLife = Mathf.Clamp( value, 0f, mFishMaxLife ); }
		get{ return mFishCurrentLife; }
	}

	public float TensionGaugeValue
	{
		set{ mTensionGaugeValue = value; }
		get{ return mTensionGaugeValue; }
	}

	public float FishMoveSpeed
	{
		get{ return mFishMoveSpeed; }
	}

	public int CurrentPoint
	{
		get{ return mCurrentPoint; }
	}

	public Layer CurrentLayer
	{
		// The layer is the remainder after dividing by 3; for example, point 7 is LayerB.
		get{ return (Layer)( mCurrentPoint % LayerNum ); }
	}

	public GameObject TargetPointGameObject
	{
		// Null outside a fight, because the points exist only from fightStart until the fight
		// ends.
		get{ return ( mTargetPoint != null ) ? mTargetPoint[mCurrentPoint] : null; }
	}

	public bool IsBoxFish
	{
		set{ mIsBoxFish = value; }
		get{ return mIsBoxFish; }
	}

	public bool IsFished
	{
		get{ return mIsFished; }
	}

	public bool IsFight
	{
		get{ return mIsFight; }
	}

	public bool IsAttractedEnd
	{
		set{ mIsAttractedEnd = value; }
		get{ return mIsAttractedEnd; }
	}

	public bool IsRampageFlag
	{
		get{ return mBattleStatus == BattleStatus.RAMPAGE; }
	}

	public bool HookOffFlag
	{
		get{ return mHookOffFlag; }
	}

	public float HookOffLength
	{
		get{ return mHookOffLength; }
	}

	public bool TutorialForcedFishFlag
	{
		get{ return mTutorialForcedFishFlag; }
	}

	public GameObject FishPointDebug
	{
		set{ mFishPointDebug = value; }
		get{ return mFishPointDebug; }
	}
}
