/*
 * Runs the angler's side of fishing as a phase machine driven from Update: Wait keeps the lure
 * hanging under the rod tip, CastPoint lets the stick turn the player and move the target point on
 * the water, Cast flies the lure along an arc for one second, and splashdown hands over to
 * retrieving until the lure is back at the boat. State is shared through PlayerManager's
 * CastingInfo and LineInfo, which this class writes each frame and other components read. Outside
 * code moves the phases through StartCastPoint, CastPointSetUp, StartCastLoop,
 * ReceiveRetrieveCancel and CancelCast, and sets ReelIn. ItemManager coefficients scale cast
 * range, reel speed and rod power when that manager exists.
 */
using UnityEngine;

/// <summary>
/// プレイヤー（ボート上の釣り人）
/// 待機 → キャストポイント選択 → キャスト → 着水 → リトリーブ の流れを管理する
/// </summary>
public class Player : MonoBehaviour
{
	/// <summary>
	/// フェイズ
	/// </summary>
	public enum Phase
	{
		gamestart,		// フィールドの初期化待ち
		Wait,			// ボート上で待機（ボート移動）
		CastPoint,		// キャストポイント選択
		Cast,			// キャスト（ルアーが飛んでいる）
		WaitRitriave,	// 着水後のリトリーブ
		Ritriave,		// ファイト中のリトリーブ
	}

	/// <summary>
	/// リトリーブの方向（アナログキー）
	/// </summary>
	public enum Direction : int
	{
		/// <summary>
		/// Left and LeftUp pull the lure sideways to the left, Right and RightUp to the right, and
		/// the three Up values also lift a sunken lure while retrieving.
		/// </summary>
		Front,
		Left,
		Right,
		FrontUp,
		LeftUp,
		RightUp,
	}

	//==========================================================================
	//定数定義
	//==========================================================================
	// キャスト距離（NonPlayerCharacterのCastDistanceMax/CastDistanceMinと同じ）
	private const float CastDistanceMax = 25.0f;
	/// <summary>
	/// Lower clamp for the cast distance and the first distance tried when scanning for the shore.
	/// </summary>
	private const float CastDistanceMin = 5.0f;
	// キャストポイント選択開始時の距離（最小と最大の中間）
	private const float CastDefaultDistance = 15.0f;
	// 待機中に竿先から垂らすラインの長さ（NonPlayerCharacter.WaitLineLen）
	private const float WaitLineLen = 1.5f;
	// 着水時に足すラインの長さ（NonPlayerCharacter.AddLineLength）
	private const float AddLineLength = 10.0f;
	/// <summary>
	/// Floor for the line length while reeling, so it never reaches zero.
	/// </summary>
	private const float LineLengthMin = 1.0f;
	// ルアーが飛んでいる時間（NonPlayerCharacter.CastLineFrame 30フレーム）
	private const float CastFlyTime = 1.0f;
	// ルアーの飛ぶ高さ（キャスト距離に対する割合）
	private const float CastFlyHeightRate = 0.3f;
	// キャストポイントを探す時のレイの距離（NonPlayerCharacter.CastPointSetUpと同じ）
	private const float CastPointRayDist = 4.0f;
	// キャストポイント選択中の操作速度
	private const float CastPointMoveSpeed = 10.0f;
	/// <summary>
	/// Degrees per second of turn at full stick in updateCastPoint.
	/// </summary>
	private const float CastAngleSpeed = 60.0f;
	// 左右ボタン1回で向きを変える角度
	private const float CastMoveAngle = 5.0f;
	// 着水してからライン距離を表示するまでの時間
	private const float LineDistDrawDelayTime = 0.5f;
	// リトリーブで横に引く速さ（LureAction_Oldの2.5f）
	private const float RitriaveSideSpeed = 2.5f;
	// ロッドを立てた時にルアーが浮く速さ
	private const float RitriaveUpSpeed = 0.5f;
	// ボート際まで巻いたらリトリーブ終了
	private const float RitriaveEndLength = 2.0f;
	// ロッドオフセット1あたりの竿先の角度
	private const float RodOffsetAngle = 5.0f;

	[SerializeField]
	private PlayerModel		m_PlayerModel;				// モデル
	[SerializeField]
	private GameObject		m_FishingRod;				// 釣竿
	[SerializeField]
	private GameObject		m_RodBoneTop;				// 竿先（ファイト中にロッドオフセットで曲げる）
	[SerializeField]
	private GameObject		_CastPoint;					// キャストポイント
	[SerializeField]
	private GameObject		_BoatTop;					// ボートの先（ルアーとの距離の基準）
	[SerializeField]
	private GameObject		m_Target3D;					// ターゲット先の魚に向くカメラの付いた空オブジェクト
	[SerializeField]
	private Collider[]		m_FightButtonCollision;		// ファイトボタンの当たり判定
	[SerializeField]
	private GameObject		m_TimeUpScreen;				// キャスト回数を使い切った時のタイムアップ画面
	[SerializeField]
	private Vector3			m_WaitLocalPosition;		// 立っている時の位置（"Wait"）
	[SerializeField]
	private Vector3			m_SittingLocalPosition;		// 座っている時の位置（"boat_sitting"）
	/// <summary>
	/// Base value; getRodPower multiplies it by the professional rod coefficient.
	/// </summary>
	[SerializeField]
	private float			m_RodPower = 1.0f;			// ロッドの強さ
	/// <summary>
	/// Base speed; getReelSpeed multiplies it by the high power reel coefficient.
	/// </summary>
	[SerializeField]
	private float			m_ReelSpeed = 3.0f;			// リールを巻く速さ(m/秒)

	private Phase			mPhase = Phase.gamestart;
	/// <summary>
	/// Default when no lure restriction applies; Awake may replace it.
	/// </summary>
	private BassLure.LureType	mCurrentEquipBassLure = BassLure.LureType.FloatingMinnow;
	private Direction		mRitriaveDir = Direction.Front;

	/// <summary>
	/// Set from outside through ReelIn; updateRitriave reads it to decide whether to wind.
	/// </summary>
	private bool			mReelIn;
	/// <summary>
	/// Recomputed each fight frame, true only when not winding and the fish is pulling.
	/// </summary>
	private bool			mReelOut;
	private bool			mIsSplashdown;
	/// <summary>
	/// Armed with its timer in StartCastLoop, and cleared when the timer runs out after splashdown
	/// or by resetRitriave.
	/// </summary>
	private bool			mIsLineDistDrawDelay;
	private float			mLineDistDrawDelayTimer;

	/// <summary>
	/// Only grows, through AddCastingNum; CheckCastingNum compares it with the mission's limit.
	/// </summary>
	private int				mCastingNum;
	private float			mCastTimer;
	private Vector3			mCastStartPos;

	private float			mAppealPoint;
	/// <summary>
	/// RodOffset and RodOffsetY are set from outside and turned into rod tip angles in LateUpdate.
	/// </summary>
	private Vector3			mRodOffset;
	private Vector3			mRodOffsetY;
	private Vector3			mRodBoneInitAngles;

	/// <summary>
	/// -1 means no target fish; updateTarget fills it while a cast point is being chosen.
	/// </summary>
	private int				mTargetFishIndex = -1;
	/// <summary>
	/// Snapshot of the target index taken when the cast starts.
	/// </summary>
	private int				mTargetFishNum = -1;
	private GameObject		mTarget3D;
	private Vector3			mViewportPosition;

	void Awake()
	{
		// 最初のルアーはBassLureが読むモデル（"Lure/bass_lure02"、ルアー制限があれば制限の番号 * 2）と同じにする
		if( Singleton<GameManager>.IsCreateAlive )
		{
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission &&
			    Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL )
			{
				mCurrentEquipBassLure = (BassLure.LureType)( (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction * 2 );
			}
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
			    Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL )
			{
				mCurrentEquipBassLure = (BassLure.LureType)( (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition * 2 );
			}
		}

		if( m_RodBoneTop )
		{
			// Rest pose of the rod tip, so LateUpdate adds offsets to it instead of to the
			// previous frame's angles.
			mRodBoneInitAngles = m_RodBoneTop.transform.localEulerAngles;
		}
	}

	void Update()
	{
		switch( mPhase )
		{
		case Phase.gamestart:
			// フィールドが起動したら待機へ
			mPhase = Phase.Wait;
			break;
		case Phase.Wait:
			// Runs every frame so the hanging lure follows the rod tip as the boat moves.
			castHold();
			break;
		case Phase.CastPoint:
			updateCastPoint();
			castHold();
			break;
		case Phase.Cast:
			updateCast();
			break;
		case Phase.WaitRitriave:
		case Phase.Ritriave:
			updateRitriave();
			break;
		}

		// Runs in every phase, so a target picked during CastPoint keeps being tracked through the
		// cast and retrieve.
		updateTarget();

		// The timer only counts down after splashdown, so with 0.5 s set at the cast the line
		// distance appears half a second after the lure lands.
		if( mIsLineDistDrawDelay && mIsSplashdown )
		{
			mLineDistDrawDelayTimer -= Time.deltaTime;
			if( mLineDistDrawDelayTimer <= 0.0f )
			{
				mIsLineDistDrawDelay = false;
			}
		}
	}

	void LateUpdate()
	{
		// ファイト中のロッドの曲がり
		if( m_RodBoneTop )
		{
			// Done in LateUpdate so it sits on top of the frame's animated pose; each offset unit
			// is 5 degrees, so RodOffset.x of 2 turns the tip 10 degrees about its local y.
			m_RodBoneTop.transform.localEulerAngles = mRodBoneInitAngles +
				new Vector3( mRodOffsetY.y, mRodOffset.x, mRodOffsetY.z ) * RodOffsetAngle;
		}
	}

	//==========================================================================
	// 待機・キャストポイント
	//==========================================================================
	// ルアーを竿先から垂らしておく
	private void castHold()
	{
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
		LineInfo lineInfo = Singleton<PlayerManager>.Instance.LineInfo;

		castingInfo.linePos[0] = lineInfo.line[0].pos;
		castingInfo.lurePos.x = castingInfo.linePos[0].x;
		// The lure hangs straight below the first line point; a tip at y 3 puts the lure at y 1.5.
		castingInfo.lurePos.y = castingInfo.linePos[0].y - WaitLineLen;
		castingInfo.lurePos.z = castingInfo.linePos[0].z;
		lineInfo.len = WaitLineLen;
	}

	/// <summary>
	/// キャストポイント選択を始める
	/// </summary>
	/// <param name="isInit">trueならキャスト距離を初期値に戻す</param>
	public void StartCastPoint( bool isInit )
	{
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;

		if( isInit )
		{
			// Without isInit the distance from the previous cast is kept.
			castingInfo.castPointDist = CastDefaultDistance;
		}
		mPhase = Phase.CastPoint;
		mIsSplashdown = false;
		mReelIn = false;
		mReelOut = false;
		Singleton<PlayerManager>.Instance.LineInfo.mode = Line.Mode.Wait;
	}

	/// <summary>
	/// キャストできる最大距離（岸に当たる手前まで）を求めてキャストポイントを置く
	/// </summary>
	public void CastPointSetUp()
	{
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;

		float distMax = CastDistanceMax;
		if( Singleton<ItemManager>.IsCreateAlive )
		{
			// スマートキャスティング
			distMax *= Singleton<ItemManager>.Instance.SmartCastingCoefficient;
		}

		castingInfo.castPointDistMax = distMax;
		if( _CastPoint && _CastPoint.GetComponent<RayCast>() )
		{
			// Steps outward a metre at a time and stops at the first distance whose forward ray
			// hits something, making it the new maximum; with distMax 30 and a hit at 18, the
			// range becomes 5 to 18. With no hit the maximum stays distMax.
			for( float dist = CastDistanceMin; dist <= distMax; dist += 1.0f )
			{
				_CastPoint.transform.position = getCastPoint( dist );
				if( _CastPoint.GetComponent<RayCast>().forwardRay( CastPointRayDist, false ) )
				{
					castingInfo.castPointDistMax = dist;
					break;
				}
			}
		}

		// Pulls the current distance into the new range; with the maximum found at 18, 22 becomes
		// 18.
		castingInfo.castPointDist = Mathf.Clamp( castingInfo.castPointDist, CastDistanceMin, castingInfo.castPointDistMax );
		setCastPoint();
	}

	// プレイヤーの前方、指定距離の水面の位置
	private Vector3 getCastPoint( float dist )
	{
		Vector3 forward = transform.forward;
		// Flattening keeps any pitch of the player from shortening the distance, and y 0 puts the
		// point on the water surface.
		forward.y = 0.0f;
		forward.Normalize();
		Vector3 point = transform.position + forward * dist;
		point.y = 0.0f;
		return point;
	}

	private void setCastPoint()
	{
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;

		castingInfo.castPoint = getCastPoint( castingInfo.castPointDist );
		if( _CastPoint )
		{
			_CastPoint.transform.position = castingInfo.castPoint;
			// Faces the marker horizontally away from the player.
			_CastPoint.transform.rotation = Quaternion.LookRotation( castingInfo.castPoint - new Vector3( transform.position.x, 0.0f, transform.position.z ) );
		}
	}

	// アナログキーで向きと距離を変える
	private void updateCastPoint()
	{
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;

		if( Singleton<VirtualPad>.IsCreateAlive )
		{
			float axisX = Singleton<VirtualPad>.Instance.getAxisX();
			float axisY = Singleton<VirtualPad>.Instance.getAxisY();

			// Turns about world up by axisX times 60 degrees per second.
			transform.Rotate( 0.0f, axisX * CastAngleSpeed * Time.deltaTime, 0.0f, Space.World );

			// Pushing the stick up moves the point outward at up to 10 m per second.
			castingInfo.castPointDist += axisY * CastPointMoveSpeed * Time.deltaTime;
		}
		// A maximum below the minimum, such as 0 before CastPointSetUp has run, is reset to 25 so
		// the clamp below has a valid range.
		if( castingInfo.castPointDistMax < CastDistanceMin )
		{
			castingInfo.castPointDistMax = CastDistanceMax;
		}
		castingInfo.castPointDist = Mathf.Clamp( castingInfo.castPointDist, CastDistanceMin, castingInfo.castPointDistMax );
		setCastPoint();
	}

	/// <summary>
	/// プレイヤーを左に移動させる（キャストの向きを左へ）
	/// </summary>
	public void LeftMove()
	{
		// Each press turns the player, and so the cast direction, 5 degrees about world up.
		transform.Rotate( 0.0f, -CastMoveAngle, 0.0f, Space.World );
		setCastPoint();
	}

	/// <summary>
	/// プレイヤーを右に移動させる（キャストの向きを右へ）
	/// </summary>
	public void RightMove()
	{
		transform.Rotate( 0.0f, CastMoveAngle, 0.0f, Space.World );
		setCastPoint();
	}

	/// <summary>
	/// キャストをやめてボートに座る
	/// </summary>
	public void CancelCast()
	{
		// Unlike ReceiveRetrieveCancel, this returns to Wait and also drops the target.
		mPhase = Phase.Wait;
		resetRitriave();
		EndTargetCamera();
		stateWait();
	}

	//==========================================================================
	// キャスト
	//==========================================================================
	/// <summary>
	/// キャスト開始（ルアーを投げる）
	/// </summary>
	public void StartCastLoop()
	{
		PlayerManager playerManager = Singleton<PlayerManager>.Instance;
		CastingInfo castingInfo = playerManager.CastingInfo;
		LineInfo lineInfo = playerManager.LineInfo;

		// 狙っていた魚を覚えておく
		mTargetFishNum = mTargetFishIndex;

		// Max keeps the upper bound at 5 or more, so a maximum below that still yields a distance
		// of 5.
		castingInfo.castPointDist = Mathf.Clamp( castingInfo.castPointDist, CastDistanceMin, Mathf.Max( castingInfo.castPointDistMax, CastDistanceMin ) );
		setCastPoint();

		castingInfo.linePos[0] = lineInfo.line[0].pos;
		// The flight starts from the hanging position castHold uses.
		mCastStartPos = new Vector3( castingInfo.linePos[0].x, castingInfo.linePos[0].y - WaitLineLen, castingInfo.linePos[0].z );
		castingInfo.lurePos = mCastStartPos;
		castingInfo.castDir = castingInfo.castPoint - new Vector3( transform.position.x, 0.0f, transform.position.z );
		castingInfo.castDir.Normalize();
		castingInfo.castCnt3 = 0.0f;
		castingInfo.retrieveSpeed = 0.0f;

		mCastTimer = 0.0f;
		mIsSplashdown = false;
		// Arms the half-second delay that runs down after splashdown.
		mIsLineDistDrawDelay = true;
		mLineDistDrawDelayTimer = LineDistDrawDelayTime;
		mRitriaveDir = Direction.Front;
		mPhase = Phase.Cast;

		lineInfo.mode = Line.Mode.Casting;

		if( m_PlayerModel )
		{
			m_PlayerModel.StateCastLoop();
			m_PlayerModel.StateCastThrow();
		}
		if( playerManager.SummaryLure && playerManager.SummaryLure.GetComponent<BassLure>() )
		{
			playerManager.SummaryLure.GetComponent<BassLure>().StartCastThrow();
		}
	}

	// ルアーがキャストポイントへ放物線で飛ぶ
	private void updateCast()
	{
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
		LineInfo lineInfo = Singleton<PlayerManager>.Instance.LineInfo;

		mCastTimer += Time.deltaTime;
		// rate runs from 0 to 1 over CastFlyTime.
		float rate = Mathf.Clamp01( mCastTimer / CastFlyTime );

		Vector3 pos = Vector3.Lerp( mCastStartPos, castingInfo.castPoint, rate );
		// The arc peaks halfway; on a 15 m cast the lure rises 15 * 0.3 = 4.5 above the straight
		// path at rate 0.5.
		pos.y += Mathf.Sin( Mathf.PI * rate ) * castingInfo.castPointDist * CastFlyHeightRate;
		castingInfo.lurePos = pos;
		castingInfo.castAnimCount = rate;
		castingInfo.linePos[1] = pos;

		// Line length follows the straight distance from the first line point to the lure.
		lineInfo.len = Vector3.Distance( lineInfo.line[0].pos, pos );

		if( rate >= 1.0f )
		{
			// Runs once, because splashDown leaves the Cast phase.
			splashDown();
		}
	}

	// 着水
	private void splashDown()
	{
		PlayerManager playerManager = Singleton<PlayerManager>.Instance;
		CastingInfo castingInfo = playerManager.CastingInfo;

		// Snaps the lure onto the water at the cast point, whatever height the arc ended at.
		castingInfo.lurePos = new Vector3( castingInfo.castPoint.x, 0.0f, castingInfo.castPoint.z );
		castingInfo.castPointNew = castingInfo.lurePos;
		castingInfo.lureSplashDownHeight = 0.0f;
		playerManager.LureMoveAfterPosCalcFlag = true;		// 水面に置いたルアーの深さの割合を LureAction に計算し直させる
		// The line gets 10 m of slack past the cast distance; a 15 m cast gives 25 m.
		playerManager.LineInfo.len = castingInfo.castPointDist + AddLineLength;

		mIsSplashdown = true;
		mPhase = Phase.WaitRitriave;
		mRitriaveDir = Direction.Front;
		if( m_PlayerModel )
		{
			m_PlayerModel.StateWaitRitriave();
			m_PlayerModel.RitriaveDirection( mRitriaveDir );
		}

		// ルアーのアクション開始（着水処理はLureActionが行う）
		if( playerManager.SummaryLure && playerManager.SummaryLure.GetComponent<LureAction>() )
		{
			playerManager.SummaryLure.GetComponent<LureAction>().startLureAction();
		}

		if( Singleton<StageCameraManager>.IsCreateAlive )
		{
			Singleton<StageCameraManager>.Instance.ChangeCamera( StageCameraManager.CameraType.FightCamera );
		}
		if( Singleton<InGameGUIManager>.IsCreateAlive )
		{
			Singleton<InGameGUIManager>.Instance.ChangeRetrieveGUI();
			Singleton<InGameGUIManager>.Instance.setActiveLineLengthGUI( true );
		}
	}

	//==========================================================================
	// リトリーブ
	//==========================================================================
	private void updateRitriave()
	{
		PlayerManager playerManager = Singleton<PlayerManager>.Instance;
		CastingInfo castingInfo = playerManager.CastingInfo;
		LineInfo lineInfo = playerManager.LineInfo;

		bool isFighting = Singleton<FishManager>.IsCreateAlive && Singleton<FishManager>.Instance.IsFighting;
		if( isFighting )
		{
			// The switch to Ritriave happens once, so the model's retrieve state is not restarted
			// every frame.
			if( mPhase != Phase.Ritriave )
			{
				mPhase = Phase.Ritriave;
				if( m_PlayerModel )
				{
					m_PlayerModel.StateRitriave();
				}
			}

			// 巻いていない時に魚が引けばラインが出る
			float reelOutSpeed = Singleton<FishManager>.Instance.ReelOutSpd;
			mReelOut = !mReelIn && reelOutSpeed > 0.0f;
			if( mReelIn )
			{
				castingInfo.retrieveSpeed = getReelSpeed();
			}
			else if( mReelOut )
			{
				// A negative speed makes the line length below grow; a fish pulling at 2 m/s for
				// 0.5 s adds 1 m.
				castingInfo.retrieveSpeed = -reelOutSpeed;
			}
			else
			{
				castingInfo.retrieveSpeed = 0.0f;
			}
			lineInfo.len = Mathf.Max( lineInfo.len - castingInfo.retrieveSpeed * Time.deltaTime, LineLengthMin );
			// During a fight the lure position is not moved here.
			return;
		}

		// ファイトが終わったら次のキャストまで待つ
		if( mPhase != Phase.WaitRitriave )
		{
			castingInfo.retrieveSpeed = 0.0f;
			return;
		}

		castingInfo.retrieveSpeed = mReelIn ? getReelSpeed() : 0.0f;

		if( mReelIn )
		{
			// ボートに向かって巻く
			Vector3 toBoat = GetBoatPos() - castingInfo.lurePos;
			toBoat.y = 0.0f;
			toBoat.Normalize();
			castingInfo.lurePos += toBoat * castingInfo.retrieveSpeed * Time.deltaTime;

			// アナログキーの向きに引く
			Vector3 right = transform.right;
			right.y = 0.0f;
			right.Normalize();
			if( mRitriaveDir == Direction.Left || mRitriaveDir == Direction.LeftUp )
			{
				castingInfo.lurePos -= right * RitriaveSideSpeed * Time.deltaTime;
			}
			else if( mRitriaveDir == Direction.Right || mRitriaveDir == Direction.RightUp )
			{
				castingInfo.lurePos += right * RitriaveSideSpeed * Time.deltaTime;
			}

			// ロッドを立てるとルアーが浮く
			if( ( mRitriaveDir == Direction.FrontUp || mRitriaveDir == Direction.LeftUp || mRitriaveDir == Direction.RightUp ) &&
			    castingInfo.lurePos.y < 0.0f )
			{
				// Raises the lure at 0.5 m per second but no higher than the surface, and flags
				// LureAction to recompute its depth.
				castingInfo.lurePos.y = Mathf.Min( castingInfo.lurePos.y + RitriaveUpSpeed * Time.deltaTime, 0.0f );
				playerManager.LureMoveAfterPosCalcFlag = true;
			}
		}

		lineInfo.len = Mathf.Max( lineInfo.len - castingInfo.retrieveSpeed * Time.deltaTime, LineLengthMin );

		// ボート際まで巻いたらリトリーブ終了
		if( getBoatToLureDistance() <= RitriaveEndLength )
		{
			mPhase = Phase.CastPoint;
			if( Singleton<InGameGUIManager>.IsCreateAlive )
			{
				Singleton<InGameGUIManager>.Instance.closeCastingCancel();
			}
			else
			{
				ReceiveRetrieveCancel();
			}
		}
	}

	private float getReelSpeed()
	{
		float speed = m_ReelSpeed;
		if( Singleton<ItemManager>.IsCreateAlive )
		{
			// ハイパワーリール
			speed *= Singleton<ItemManager>.Instance.HighPowerReelCoefficient;
		}
		return speed;
	}

	/// <summary>
	/// リトリーブの向きを変える
	/// </summary>
	public void SetRitriaveDirection( Direction direction )
	{
		if( mRitriaveDir == direction )
		{
			// Returning early keeps the model from restarting the same direction's motion.
			return;
		}
		mRitriaveDir = direction;
		// The direction is stored in any phase, but the model only changes while retrieving.
		if( m_PlayerModel && ( mPhase == Phase.WaitRitriave || mPhase == Phase.Ritriave ) )
		{
			m_PlayerModel.SetMotionSpeed( 1.0f );
			m_PlayerModel.RitriaveDirection( direction );
		}
	}

	/// <summary>
	/// リトリーブをやめてキャストポイント選択に戻る
	/// </summary>
	public void ReceiveRetrieveCancel()
	{
		mPhase = Phase.CastPoint;
		resetRitriave();
		stateWait();
	}

	private void resetRitriave()
	{
		PlayerManager playerManager = Singleton<PlayerManager>.Instance;

		mReelIn = false;
		mReelOut = false;
		mIsSplashdown = false;
		mIsLineDistDrawDelay = false;
		mRitriaveDir = Direction.Front;

		playerManager.CastingInfo.retrieveSpeed = 0.0f;
		playerManager.LineInfo.mode = Line.Mode.Wait;
		// Hangs the lure under the rod tip again now that the line is back in Wait mode.
		castHold();
	}

	private void stateWait()
	{
		if( m_PlayerModel )
		{
			m_PlayerModel.StateWait( false );
		}
	}

	//==========================================================================
	// キャスト回数
	//==========================================================================
	public void AddCastingNum()
	{
		mCastingNum++;
	}

	public int GetCastingNum()
	{
		return mCastingNum;
	}

	/// <summary>
	/// ミッションのキャスト回数制限を使い切ったらタイムアップにする
	/// </summary>
	public void CheckCastingNum()
	{
		if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Mission )
		{
			return;
		}
		int restriction = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction;
		// -1で無制限
		if( restriction <= 0 || mCastingNum < restriction )
		{
			return;
		}

		if( m_TimeUpScreen )
		{
			m_TimeUpScreen.SetActive( true );
		}
		Singleton<GameManager>.Instance.NpcPauseFlag = false;
		Singleton<StageFlow>.Instance.IsTimeTimer = false;
		Singleton<GameManager>.Instance.IsTimeUpFlag = true;
	}

	//==========================================================================
	// ターゲット
	//==========================================================================
	// キャストポイントの範囲の魚をターゲットにする
	private void updateTarget()
	{
		if( !Singleton<FishManager>.IsCreateAlive )
		{
			return;
		}

		// A new target is only looked for while a cast point is being chosen and none is held.
		if( mTargetFishIndex == -1 && mPhase == Phase.CastPoint )
		{
			mTargetFishIndex = Singleton<FishManager>.Instance.checkFishBoxRange();
		}

		GameObject fish = Singleton<FishManager>.Instance.getFishGameObject( mTargetFishIndex );
		if( fish == null )
		{
			// Losing the fish clears the target in any phase.
			mTargetFishIndex = -1;
			mTarget3D = null;
			return;
		}

		mTarget3D = m_Target3D;
		if( m_Target3D )
		{
			m_Target3D.transform.LookAt( fish.transform.position );
		}

		// キャストポイントカメラに映る魚の位置をGUIカメラの座標にする
		if( Singleton<StageCameraManager>.IsCreateAlive && Singleton<StageCameraManager>.Instance.getCastPointCamera() )
		{
			Camera castPointCamera = Singleton<StageCameraManager>.Instance.getCastPointCamera().GetComponent<Camera>();
			Camera guiCamera = Singleton<StageCameraManager>.Instance.getGUICamera();
			if( castPointCamera && guiCamera )
			{
				Vector3 viewport = castPointCamera.WorldToViewportPoint( fish.transform.position );
				// Turns the fish's point in the cast point camera's view into GUI camera world
				// space, exposed through ViewportPosition.
				mViewportPosition = guiCamera.ViewportToWorldPoint( viewport );
			}
		}
	}

	/// <summary>
	/// ターゲットを外す
	/// </summary>
	public void EndTargetCamera()
	{
		mTargetFishIndex = -1;
		mTarget3D = null;
	}

	//==========================================================================
	// モーション・表示
	//==========================================================================
	public void startAnimation( string animation )
	{
		if( m_PlayerModel )
		{
			m_PlayerModel.startAnimation( animation );
		}
	}

	public void SetMotionSpeed( float speed )
	{
		if( m_PlayerModel )
		{
			m_PlayerModel.SetMotionSpeed( speed );
		}
	}

	/// <summary>
	/// モーションに合わせた立ち位置にする
	/// </summary>
	public void setLocalPosition( string animation )
	{
		// Other animation names leave the position unchanged.
		if( animation == "Wait" )
		{
			transform.localPosition = m_WaitLocalPosition;
		}
		else if( animation == "boat_sitting" )
		{
			transform.localPosition = m_SittingLocalPosition;
		}
	}

	public void setActiveFishingRod( bool isActive )
	{
		if( m_FishingRod )
		{
			m_FishingRod.SetActive( isActive );
		}
	}

	public void FightButtonCollisionActive( bool isActive )
	{
		if( m_FightButtonCollision == null )
		{
			return;
		}
		for( int i = 0; i < m_FightButtonCollision.Length; i++ )
		{
			if( m_FightButtonCollision[i] )
			{
				m_FightButtonCollision[i].enabled = isActive;
			}
		}
	}

	//==========================================================================
	// 距離
	//==========================================================================
	public Vector3 GetBoatPos()
	{
		if( _BoatTop )
		{
			return _BoatTop.transform.position;
		}
		// Without a boat front point, the player's own position is used.
		return transform.position;
	}

	/// <summary>
	/// ボートからルアーまでの水平距離
	/// </summary>
	public float getBoatToLureDistance()
	{
		Vector3 lurePos = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
		GameObject lureRoot = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
		if( lureRoot )
		{
			// The live lure root position, when there is one, takes the place of the cast data.
			lurePos = lureRoot.transform.position;
		}
		Vector3 boatPos = GetBoatPos();
		// Only x and z count; a lure 3 m across and 4 m ahead is 5 m away whatever its depth.
		return Vector2.Distance( new Vector2( lurePos.x, lurePos.z ), new Vector2( boatPos.x, boatPos.z ) );
	}

	/// <summary>
	/// ロッドの強さ（プロフェッショナルロッドで上がる）
	/// </summary>
	public float getRodPower()
	{
		float power = m_RodPower;
		if( Singleton<ItemManager>.IsCreateAlive )
		{
			power *= Singleton<ItemManager>.Instance.ProfessionalRodCoefficient;
		}
		return power;
	}

	//==========================================================================
	// プロパティ
	//==========================================================================
	public Phase CurrentPhase
	{
		get { return mPhase; }
	}

	public BassLure.LureType CurrentEquipBassLure
	{
		get { return mCurrentEquipBassLure; }
		set { mCurrentEquipBassLure = value; }
	}

	public bool ReelIn
	{
		get { return mReelIn; }
		set { mReelIn = value; }
	}

	public bool ReelOut
	{
		get { return mReelOut; }
		set { mReelOut = value; }
	}

	public bool IsSplashdown
	{
		get { return mIsSplashdown; }
	}

	public bool IsLineDistDrawDelay
	{
		get { return mIsLineDistDrawDelay; }
	}

	public float AppealPoint
	{
		get { return mAppealPoint; }
		set { mAppealPoint = value; }
	}

	public Vector3 RodOffset
	{
		get { return mRodOffset; }
		set { mRodOffset = value; }
	}

	public Vector3 RodOffsetY
	{
		get { return mRodOffsetY; }
		set { mRodOffsetY = value; }
	}

	public int TargetFishIndex
	{
		get { return mTargetFishIndex; }
		set { mTargetFishIndex = value; }
	}

	public int TargetFishNum
	{
		get { return mTargetFishNum; }
		set { mTargetFishNum = value; }
	}

	/// <summary>
	/// Equals m_Target3D while a target fish exists, and null otherwise.
	/// </summary>
	public GameObject Target3D
	{
		get { return mTarget3D; }
	}

	/// <summary>
	/// Last computed value; it is not updated once the target is lost.
	/// </summary>
	public Vector3 ViewportPosition
	{
		get { return mViewportPosition; }
	}
}
