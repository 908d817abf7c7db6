/*
 * Drives the lure's Animator by playing the state named after a LureAction.MotionFlag, and times
 * each motion so isEndAnimation can tell when one pass has finished. Update adds up the time since
 * the last changeMotion, Play or TimerReset. The static appeal table is indexed [lure type,
 * motion]; its sizes come from the two Num values, so its rows and columns must match them or it
 * won't compile.
 */
using UnityEngine;

/// <summary>
/// ルアーのアニメーション (LureAction.MotionFlag のモーション)
/// </summary>
public class LureAnimController : MonoBehaviour {

	// アニメーション中に加算するアピール値 [BassLure.LureType, LureAction.MotionFlag] (AnimationKeyFrameEffect のキーフレームで加算)
	// 値は src に無いので全ルアー共通: 待機・ポーズ 0、リーリング 1、アクション 5
	public static readonly float[,] LureActionAddAppealPoint = new float[(int)BassLure.LureType.Num, (int)LureAction.MotionFlag.Num]
	{
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// PencilBait
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// DoublesAcmeShah
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// FloatingMinnow
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// ShallowCrank
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// SuspendMinnow
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// SpinnerBait
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// DeepCrank
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// JiggingSpoon
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// RubberJig
		{ 0f, 5f, 5f, 5f, 5f, 5f, 0f, 1f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f },	// CurlyTail
	};

	private const float				EndCheckWaitTime = 0.1f;	// モーション変更直後は前のモーションの時間を見ない

	private Animator				m_Animator;
	private LureAction.MotionFlag	mCurrentMotion = LureAction.MotionFlag.wait;
	private float					mMotionTimer;				// 現在のモーションの経過時間

	void Awake ()
	{
		if( GetComponent<Animator>() )					m_Animator = GetComponent<Animator>();
	}

	void Update ()
	{
		mMotionTimer += Time.deltaTime;
	}

	//--- Functions ---
	// モーション変更 (アクションはルアーの向きを初期角度に戻してから)
	public void		changeMotion( LureAction.MotionFlag motion, Transform lure )
	{
		if( lure )
		{
			lure.localEulerAngles = Vector3.zero;
		}
		mCurrentMotion = motion;
		mMotionTimer = 0f;
		if( m_Animator )
		{
			// The Animator state must carry the enum's exact name; normalized time 0 restarts it
			// from the beginning even when it is already the current state.
			m_Animator.Play( motion.ToString(), 0, 0f );
		}
	}

	public void		Play( LureAction.MotionFlag motion )
	{
		mCurrentMotion = motion;
		mMotionTimer = 0f;
		if( m_Animator )
		{
			m_Animator.Play( motion.ToString() );
		}
	}

	// アクションのモーションが一回終わったか
	public bool		isEndAnimation()
	{
		if( m_Animator == null )
		{
			// Without an Animator the motion counts as finished at once, so a caller waiting on it
			// is not held.
			return true;
		}
		if( mMotionTimer <= EndCheckWaitTime )
		{
			return false;
		}
		// normalizedTime keeps growing across loops, so 1.0 or more means at least one full pass;
		// 0.9 is still playing, 1.3 is done.
		return 1.0f <= m_Animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime;
	}

	public void		setMotionSpeed( float speed )
	{
		if( m_Animator )
		{
			m_Animator.speed = speed;
		}
	}

	public void		AnimatorEnabled( bool isEnabled )
	{
		if( m_Animator )
		{
			m_Animator.enabled = isEnabled;
		}
	}

	public void		TimerReset()
	{
		mMotionTimer = 0f;
	}

	public LureAction.MotionFlag CurrnetMotionIndex
	{
		get{ return mCurrentMotion; }
	}
}
