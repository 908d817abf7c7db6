/*
 * Polls the first touch, or the left mouse button when there is no touch, once per frame. It turns
 * that input into a press flag, a start latch, the summed X drag, a keypad-style direction from
 * the start point and a flick flag that lasts one frame. IsTouchStart stays true until a caller
 * clears it, and EndTouch ignores the held press until the finger lifts.
 */
using UnityEngine;

/// <summary>
/// タッチ(マウス)入力の管理
/// 毎フレーム押下・タッチ開始・移動量・フリックを調べる
/// </summary>
public class TouchManager : Singleton<TouchManager>
{
	//==========================================================================
	//定数定義
	//==========================================================================
	private const float FlickTime = 0.3f;		// フリックと見なす押下時間(秒)
	/// <summary>
	/// Scaled by the screen width ratio from Utility.GetResolutionScale: if the original width is
	/// 960, a 1920-wide screen needs 100 pixels.
	/// </summary>
	private const float FlickDistance = 50f;	// フリックと見なす移動量(960x640基準のピクセル)

	// 方向(テンキー配置)
	private const int DirectionNone = 5;
	private const int DirectionDown = 2;
	private const int DirectionLeft = 4;
	private const int DirectionRight = 6;
	private const int DirectionUp = 8;

	private bool mIsPressed = false;
	private bool mIsTouchStart = false;
	private bool mIsMove = false;
	private bool mIsFlick = false;
	private bool mIsEndTouch = false;		// EndTouchで打ち切った(指を離すまで無視する)
	private int mDirection = DirectionNone;
	private float mCurrentDiffX = 0f;
	private float mPressedTime = 0f;
	private Vector2 mStartPos;
	private Vector2 mPrevPos;

	void Update()
	{
		// Cleared every frame, so a flick shows only in the frame of release.
		mIsFlick = false;

		// When GetTouch supplies no position, pos keeps the last one, so that frame adds no
		// movement.
		Vector2 pos = mPrevPos;
		bool touch = GetTouch( ref pos );
		if( touch ) {
			// mIsEndTouch blocks a new start while the finger that EndTouch cut off is still down.
			if( !mIsPressed && !mIsEndTouch ) {
				// タッチ開始
				mIsPressed = true;
				mIsTouchStart = true;
				mIsMove = false;
				mCurrentDiffX = 0f;
				mPressedTime = 0f;
				mDirection = DirectionNone;
				mStartPos = pos;
				mPrevPos = pos;
			}
			else if( mIsPressed ) {
				mPressedTime += Time.unscaledDeltaTime;
				// Sums per-frame X steps, so moves of +10 then -4 give 6.
				mCurrentDiffX += pos.x - mPrevPos.x;
				if( pos != mPrevPos ) {
					mIsMove = true;
				}
				mPrevPos = pos;
				// Measured from the start point, not from the last step.
				mDirection = GetDirection( pos - mStartPos );
			}
		}
		else {
			if( mIsPressed ) {
				// 離した
				mIsPressed = false;
				mCurrentDiffX += pos.x - mPrevPos.x;
				mPrevPos = pos;
				Vector2 diff = pos - mStartPos;
				mDirection = GetDirection( diff );
				// Held 0.2 s and moved 60 px at scale 1 is a flick; held 0.4 s is not, however far
				// it moved.
				if( mPressedTime <= FlickTime && diff.magnitude >= FlickDistance * Utility.GetResolutionScale().x ) {
					mIsFlick = true;
				}
			}
			// Any frame without contact lifts the EndTouch block.
			mIsEndTouch = false;
		}
	}

	//==========================================================================
	// 取得
	//==========================================================================
	// 押しているか
	public bool IsPressed()
	{
		return mIsPressed;
	}

	// 離した瞬間がフリックだったか
	public bool IsFlick()
	{
		return mIsFlick;
	}

	// タッチ開始位置からの方向(テンキー配置 4:左 6:右 8:上 2:下 5:なし)
	public int Direction()
	{
		return mDirection;
	}

	// タッチ開始(使った側で落とす)
	public bool IsTouchStart {
		get {
			return mIsTouchStart;
		}
		set {
			mIsTouchStart = value;
		}
	}

	// 移動中
	public bool IsMove {
		get {
			return mIsMove;
		}
		set {
			mIsMove = value;
		}
	}

	// タッチ開始からのX移動量(ピクセル 右が+)
	public float CurrentDiffX {
		get {
			return mCurrentDiffX;
		}
		set {
			mCurrentDiffX = value;
		}
	}

	// 今のタッチを終わらせる(指を離すまで押下とみなさない)
	public void EndTouch()
	{
		if( mIsPressed ) {
			mIsEndTouch = true;
		}
		// With mIsPressed false, Update skips the release branch, so this touch gets no flick and
		// no final direction.
		mIsPressed = false;
		mCurrentDiffX = 0f;
	}

	//==========================================================================
	// 内部処理
	//==========================================================================
	// タッチ(無ければマウス)を押しているか。位置が取れればposに入れる
	private bool GetTouch( ref Vector2 pos )
	{
		if( Input.touchCount > 0 ) {
			Touch touch = Input.GetTouch( 0 );
			pos = touch.position;
			// An Ended or Canceled touch is still counted in its last frame, so its position is
			// taken but it reads as released.
			return touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
		}
		// GetMouseButtonUp lets the release frame record the pointer position while still
		// returning false.
		if( Input.GetMouseButton( 0 ) || Input.GetMouseButtonUp( 0 ) ) {
			pos = Input.mousePosition;
		}
		return Input.GetMouseButton( 0 );
	}

	private int GetDirection( Vector2 diff )
	{
		if( diff == Vector2.zero ) {
			return DirectionNone;
		}
		// Ties go horizontal: (5, -5) gives right.
		if( Mathf.Abs( diff.x ) >= Mathf.Abs( diff.y ) ) {
			return ( diff.x > 0f ) ? DirectionRight : DirectionLeft;
		}
		return ( diff.y > 0f ) ? DirectionUp : DirectionDown;
	}
}
