/*
 * Runs a virtual analog pad as a singleton. Pressing the tk2dButton starts a coroutine that turns
 * the touch point each frame into an offset from the pad center, clamps it to mMoveRadius and
 * moves the key sprite there; Update divides that offset by the radius into axis values read
 * through getAxisX and getAxisY. EndTouch stops the coroutine, recenters the key and restores the
 * collider that was enlarged while held. In the tutorial, AutoMoveStart and AutoMoveCastingPoint
 * move the key sprite from tutorial settings instead, and each call advances the motion one step.
 * While the player waits, the handle graphic tilts with the key's horizontal position.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// DPadの処理をするクラス.
/// </summary>
public class VirtualPad : Singleton<VirtualPad>
{
    /// <summary>
    /// Index of the touch that drives the pad when several fingers are down; -1 means none is
    /// chosen yet. It is reset in EndTouch only once no touches remain.
    /// </summary>
    private int touchIndex = -1;
    [SerializeField] private tk2dButton AnalogPad;											/// <summary>アナログパッドのtk2d</summary>
    [SerializeField] private tk2dSprite AnalogKey;											/// <summary>アナログキーのtk2d</summary>
    [SerializeField] private GameObject m_HandleGUI;                                        // クリックしたときの表示操作ハンドル
    private bool mTouchFlg;                                                                 /// <summary>アナログキーがタッチされているかどうか</summary>
    /// <summary>
    /// Half the native resolution, which is the screen center, e.g. 1280x720 gives (640, 360); it
    /// is subtracted from touch positions.
    /// </summary>
    private Vector2 mScreenSize;                                                                      /// <summary>画面サイズの中央値</summary>
    private Vector3 mStartPoint;															/// <summary>アナログキーの初期値</summary>
    private float mMoveRadius;																/// <summary>アナログキーが移動できる半径</summary>
    private float axisX;																    /// <summary>アナログキー(横)</summary>
    private float axisY;                                                                    /// <summary>アナログキー(縦)</summary>
    private BoxCollider mBoxCollider;                                                       //ボックスコライダー
    private Vector3 mInitialColliderSize;  										   //初期のボックスコライダーのサイズ
    private Vector3 mInitialColliderCenter;                                                 /// <summary>ボックスコライダーの初期位置</summary>
    private Vector3 mAnalogKeyPosition;                                                     /// <summary>主人公が移動するためのアナログキーの位置</summary>
    private Vector3 mMoveAnalogKeyPosition;                                                 /// <summary>移動後の位置</summary>
    private float mMoveTime;                                                                /// <summary>移動速度</summary>
    private float mAutoMoveCastPoint;                                                       /// <summary>アクティブ化してほしい魚影</summary>
    private bool mAutoMoveCastAngleFlag = true;                                             /// <summary>フラグ更新用</summary>
    private const float BOX_COLLIDER_OFFSET_RATE = 3.0f;                                    //センターを基準に中心も大きくするためのオフセット
    /// <summary>
    /// Maximum handle tilt in degrees at full deflection: the key at +mMoveRadius gives -40, at
    /// -mMoveRadius gives +40.
    /// </summary>
    private const float HandleRotationLimit = 40.0f;                                         // ハンドルの回転の制限反時計回りに

    /// <summary>
    /// メンバー変数の初期化.
    /// </summary>
    void Start()
    {
        AnalogPad.ButtonDownEvent += TouchAnalogKey;
        AnalogPad.ButtonUpEvent += TouchEndAnalogKey;
        mStartPoint = this.AnalogKey.gameObject.transform.position;
        mAnalogKeyPosition = new Vector3(0.0f, 0.0f, 0.0f);
        mScreenSize.x = Singleton<AppInfo>.Instance.NativeResolution.x / 2.0f;
        mScreenSize.y = Singleton<AppInfo>.Instance.NativeResolution.y / 2.0f;
        Vector2 mOriginalScreen = Singleton<AppInfo>.Instance.BaseResolution;
        tk2dSprite sprite = this.gameObject.GetComponent<tk2dSprite>();
        // Half the pad sprite's bounds diagonal minus half the key's, e.g. pad 200x200 (141.4) and
        // key 80x80 (56.6) give a radius of about 84.9.
        mMoveRadius = sprite.GetBounds().size.magnitude / 2.0f - this.AnalogKey.GetBounds().size.magnitude / 2.0f;
        mBoxCollider = this.GetComponent<BoxCollider>();
        AutoScaleSpriteXY mAutoScale = this.gameObject.GetComponent<AutoScaleSpriteXY>();
        Vector2 scale = mAutoScale.Scale;
        // Scales the collider by the AutoScaleSpriteXY scale so it matches the scaled sprite; the
        // result is kept so EndTouch can restore it after TouchAnalogKey enlarges the collider.
        mInitialColliderSize = new Vector3(mBoxCollider.size.x * scale.x, mBoxCollider.size.y * scale.y, 0.2f);
        mInitialColliderCenter = mBoxCollider.center;
        mBoxCollider.size = mInitialColliderSize;
        mMoveTime = 0;
    }

    /// <summary>
    /// 1フレーム毎にアナログキーの位置を取得する.
    /// </summary>
    void Update()
    {  
        // The coroutine clamps the offset to the radius, so while tracking each axis stays within
        // -1..1; e.g. offset (42.4, 0) with radius 84.9 gives axisX 0.5.
        axisX = mAnalogKeyPosition.x / mMoveRadius;
        axisY = mAnalogKeyPosition.y / mMoveRadius;
        HandleRotation();
    }

    // ハンドルの回転
    void HandleRotation()                                                                   // 一時制限
    {
        // The handle turns only in the Wait phase and otherwise keeps its last angle; it follows
        // the key sprite's localPosition, so tutorial auto-moves also turn it.
        if (Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.Wait)
        {
            Vector3 angle = m_HandleGUI.transform.localEulerAngles;
            // Example: the key at half the radius to the right gives a z angle of -20 degrees.
            m_HandleGUI.transform.localEulerAngles = new Vector3(angle.x, angle.y,(-1.0f) * (this.AnalogKey.gameObject.transform.localPosition.x / mMoveRadius) * HandleRotationLimit);
        }
    }
    /// <summary>
    /// アナログキーが押されたときの処理.
    /// </summary>
    /// <param name="source">イベントを受け取るオブジェクトが所持するスクリプト</param>
    void TouchAnalogKey(tk2dButton source) 
    {
        if (mTouchFlg == false)
        {
            // With exactly one touch, or none chosen yet, the last touch index is taken; with zero
            // touches this gives -1.
            if(Input.touchCount == 1 || touchIndex == -1)
            {
                touchIndex = Input.touchCount -1;
            }
            mTouchFlg = true;
            // The coroutine is started by name so EndTouch can stop it by the same name.
            StartCoroutine("UpdateChaseTouchPoint");
            // The collider covers the whole screen while the pad is held; EndTouch puts back the
            // saved size and center.
            mBoxCollider.size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0.2f);
        }
    }

    /// <summary>
    /// アナログキーが離されたときの処理.
    /// </summary>
    /// <param name="source">イベントを受け取るオブジェクトが所持するスクリプト</param>
    void TouchEndAnalogKey(tk2dButton source) 
    {
        // Only the flag is cleared here; on mobile the coroutine sees it and calls EndTouch, and
        // on other platforms the Fire1 check ends the touch.
        if (mTouchFlg == true)
        {
            mTouchFlg = false;
        }
    }

    /// <summary>
    /// タッチされた位置にアナログキーの表示を更新.
    /// </summary>
    /// <returns>フレームの間隔.</returns>
    IEnumerator UpdateChaseTouchPoint()
    {
        // In the tutorial the loop runs only once TutorialCastingFlag is set; otherwise the
        // coroutine ends at once and the touch stays flagged until something calls EndTouch.
        if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial || Singleton<InGameGUIManager>.Instance.TutorialCastingFlag == true)
        {
            while (true)
            {
                Vector3 _touchPos = Vector3.zero;
                //タッチ
                if (Input.touchCount == 1)
                {
                    _touchPos = Common.GetTouchPosition(0);
                }
                else if (Input.touchCount > 1)
                {
                    _touchPos = Common.GetTouchPosition(touchIndex);
                }
                // Example: touch (740, 360), center (640, 360) and mStartPoint (0, 0) give an
                // offset of (100, 0).
                mAnalogKeyPosition = _touchPos - new Vector3(mScreenSize.x, mScreenSize.y) - mStartPoint;
                /// タッチしていないけどパッドを表示するように.
                this.AnalogKey.gameObject.transform.localPosition = mAnalogKeyPosition;

                /// アナログキーが一定の範囲外ならパッドの範囲内にとどめる.
                if (AnalogKey.gameObject.transform.localPosition.sqrMagnitude > mMoveRadius * mMoveRadius)
                {
                    AnalogKey.gameObject.transform.localPosition = AnalogKey.gameObject.transform.localPosition.normalized * mMoveRadius;
                }
                // z is restored after clamping because normalizing a Vector3 rescales z as well.
                AnalogKey.gameObject.transform.localPosition = new Vector3(AnalogKey.gameObject.transform.localPosition.x, AnalogKey.gameObject.transform.localPosition.y, mStartPoint.z);

                /// 一定の範囲外かどうか.
                if (mAnalogKeyPosition.sqrMagnitude > mMoveRadius * mMoveRadius)
                {
                    mAnalogKeyPosition = mAnalogKeyPosition.normalized * mMoveRadius;
                }

                mAnalogKeyPosition = new Vector3(mAnalogKeyPosition.x, mAnalogKeyPosition.y, mStartPoint.z);

                /// 指定した範囲内で押されているかどうか.
                switch (Application.platform)
                {
                    // On mobile the drag ends when no touches remain or ButtonUp has cleared the
                    // flag; on other platforms it ends when Fire1 is released.
                    case RuntimePlatform.Android:
                    case RuntimePlatform.IPhonePlayer:
                        if (Input.touchCount == 0 || mTouchFlg == false)
                        {
                            EndTouch();
                            yield break;
                        }
                        break;

                    default:
                        if (Input.GetButton("Fire1") == false)
                        {
                            EndTouch();
                            yield break;
                        }
                        break;
                }

                // Resumes on the next frame.
                yield return 0;
            }
        }
    }

    // アクティブ化してほしい魚影の物まで自動操作
    public void AutoMoveStart()
    {
        // Tutorial only. Each call adds MoveTime * deltaTime to mMoveTime and slerps from the base
        // to the end touch position, both scaled by ResolutionScale; Vector3.Slerp clamps t to
        // 0..1, so once mMoveTime reaches 1 the key stays at the end point.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            mTouchFlg = true;
            mAnalogKeyPosition = new Vector3(0.0f, 0.0f, 0.0f) - new Vector3(mScreenSize.x, mScreenSize.y) - mStartPoint;
            mAnalogKeyPosition.x = 0.0f;
            float mReciprocalScaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;
            float mReciprocalScaleY = Singleton<AppInfo>.Instance.ResolutionScale.y;
            float mTouchPosX = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().TouchPosX;
            float mTouchPosY = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().TouchPosY;
            float mBaseTouchPosX = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().BaseTouchPosX;
            float mBaseTouchPosY = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().BaseTouchPosY;
            Vector3 mAnalogKeyBasePosition = new Vector3(mBaseTouchPosX * mReciprocalScaleX, mBaseTouchPosY * mReciprocalScaleY, -1.0f);
            Vector3 mAnalogKeyEndPosition = new Vector3(mTouchPosX * mReciprocalScaleX, mTouchPosY * mReciprocalScaleY, -1.0f);
            mMoveTime += Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().MoveTime * Time.deltaTime;             /// 動く速さ

            /// 指定した位置まで動かす.
            mMoveAnalogKeyPosition = Vector3.Slerp(mAnalogKeyBasePosition, mAnalogKeyEndPosition, mMoveTime);
            // The sprite is placed in the same center-relative coordinates that the touch path
            // uses.
            AnalogKey.gameObject.transform.localPosition = mMoveAnalogKeyPosition - new Vector3(mScreenSize.x, mScreenSize.y) - mStartPoint;;

            /// アナログキーが一定の範囲外ならパッドの範囲内にとどめる.
            if (AnalogKey.gameObject.transform.localPosition.sqrMagnitude > mMoveRadius * mMoveRadius)
            {
                AnalogKey.gameObject.transform.localPosition = AnalogKey.gameObject.transform.localPosition.normalized * mMoveRadius;
            }
            AnalogKey.gameObject.transform.localPosition = new Vector3(AnalogKey.gameObject.transform.localPosition.x, AnalogKey.gameObject.transform.localPosition.y, mStartPoint.z);

            /// 一定の範囲外かどうか.
            if (mAnalogKeyPosition.sqrMagnitude > mMoveRadius * mMoveRadius)
            {
                mAnalogKeyPosition = mAnalogKeyPosition.normalized * mMoveRadius;
            }

            mAnalogKeyPosition = new Vector3(mAnalogKeyPosition.x, mAnalogKeyPosition.y, mStartPoint.z);

            // The stored offset ends at (0, 0, -1), so Update reports zero axes during auto-move;
            // the motion shows only in the sprite and in MoveAnalogKeyPositionX.
            mAnalogKeyPosition = new Vector3(0.0f, 0.0f, -1.0f);                    // 初期化
        }
    }

    // 自動で回して、つりポイントを横切ったら戻って。
    public void AutoMoveCastingPoint()
    {
        // Tutorial only. mMoveTime is replaced, not accumulated, with AutoMoveCastPointTime *
        // deltaTime, and mAutoMoveCastPoint moves by AutoMoveCastPointSpeed * scale * mMoveTime
        // per call; e.g. speed 100, scale 1 and mMoveTime 0.016 give 1.6 per call.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            mTouchFlg = true;
            mAnalogKeyPosition = new Vector3(0.0f, 0.0f, 0.0f) - new Vector3(mScreenSize.x, mScreenSize.y) - mStartPoint;
            mAnalogKeyPosition.x = 0.0f;
            float mReciprocalScaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;
            float mReciprocalScaleY = Singleton<AppInfo>.Instance.ResolutionScale.y;
            mMoveTime = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().AutoMoveCastPointTime * Time.deltaTime;             /// 動く速さ
            float mBaseTouchPosX = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().BaseTouchPosX;
            float mBaseTouchPosY = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().BaseTouchPosY;
            Vector3 mAnalogKeyBasePosition = new Vector3(mBaseTouchPosX * mReciprocalScaleX, mBaseTouchPosY * mReciprocalScaleY, -1.0f);
            Vector3 mAnalogKeyPos = AnalogKey.gameObject.transform.localPosition;
            /// Y座標が範囲外の場合止めるんじゃなくて、戻るように帰宅.
            if (AnalogKey.gameObject.transform.localPosition.x > Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().HandleRestriction * mReciprocalScaleX)
            {
                mAnalogKeyPos = AnalogKey.gameObject.transform.localPosition;
                mAnalogKeyPos.x -= Singleton<GameManager>.Instance.TutorialAutoMoveCastingPointReturn * Singleton<AppInfo>.Instance.ResolutionScale.x + 10.0f;
                mAutoMoveCastAngleFlag = false;
            }
            else if (AnalogKey.gameObject.transform.localPosition.x < (-Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().HandleRestriction) * mReciprocalScaleX)
            {
                mAnalogKeyPos = AnalogKey.gameObject.transform.localPosition;
                mAnalogKeyPos.x += Singleton<GameManager>.Instance.TutorialAutoMoveCastingPointReturn * Singleton<AppInfo>.Instance.ResolutionScale.x + 10.0f;
                mAutoMoveCastAngleFlag = true;
            }
            this.AnalogKey.gameObject.transform.localPosition = mAnalogKeyPos;
             AnalogKey.gameObject.transform.localPosition = new Vector3(AnalogKey.gameObject.transform.localPosition.x, AnalogKey.gameObject.transform.localPosition.y, mStartPoint.z);
            if (mAutoMoveCastAngleFlag)
            {
                mAutoMoveCastPoint += Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().AutoMoveCastPointSpeed * mReciprocalScaleX * mMoveTime;                 /// アクティブ化してほしい魚影が現れるまで
            }
            else
            {
                mAutoMoveCastPoint -= Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().AutoMoveCastPointSpeed * mReciprocalScaleX * mMoveTime;                 /// アクティブ化してほしい魚影が現れるまで
            }
            // The accumulated offset shifts the base x, and the sprite is then placed at that
            // point relative to the screen center.
            mAnalogKeyBasePosition.x += mAutoMoveCastPoint;

            /// 現在位置を計算.
            mMoveAnalogKeyPosition = mAnalogKeyBasePosition;

            /// 指定した位置まで動かす.
            AnalogKey.gameObject.transform.localPosition = mMoveAnalogKeyPosition - new Vector3(mScreenSize.x, mScreenSize.y) - mStartPoint;;

            /// 一定の範囲外かどうか.
            if (mAnalogKeyPosition.sqrMagnitude > mMoveRadius * mMoveRadius)
            {
                mAnalogKeyPosition = mAnalogKeyPosition.normalized * mMoveRadius;
            }

            mAnalogKeyPosition = new Vector3(mAnalogKeyPosition.x, mAnalogKeyPosition.y, mStartPoint.z);

            // As in AutoMoveStart, the stored offset is left at (0, 0, -1), so the axes read zero.
            mAnalogKeyPosition = new Vector3(0.0f, 0.0f, -1.0f);                    // 初期化
        }
    }

    /// <summary>
    /// アナログキーの操作終了.
    /// </summary>
    void EndTouch()
    {
        // The coroutine is stopped by name, so EndTouch is also safe to call when it is not
        // running.
        StopCoroutine("UpdateChaseTouchPoint");
        // In the tutorial without TutorialCastingFlag, the stored offset and mMoveTime are kept,
        // so AutoMoveStart can continue from its progress.
        if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial || Singleton<InGameGUIManager>.Instance.TutorialCastingFlag == true)
        {
            mAnalogKeyPosition = new Vector3(0.0f, 0.0f, -1.0f);
            mMoveTime = 0.0f;                                                                   // 移動速度を0にして、引数が反映されないように
        }
            // The sprite is recentered in every case.
            AnalogKey.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

        mTouchFlg = false;

        // touchIndex is kept while other fingers remain down.
        if (Input.touchCount == 0)
        {
            touchIndex = -1;
        }
        //ボックスコライダーの登録
        mBoxCollider.size = mInitialColliderSize;
        mBoxCollider.center = mInitialColliderCenter;
    }

    // 自動操作終了
    public void EndAutoMove()
    {
        // Outside the tutorial EndAutoMove does nothing.
        if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            EndTouch();
        }
    }

    // 時間終了
    IEnumerator EndTouchAnimationWait()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
	/// アナログキーのスプライトの位置を更新.
	/// フリック操作をしたときにはアナログキーの位置を元の位置に戻したいため.   
	/// </summary>
    public void setInitAnalogKeyPoint()
    {
        // The axes are zeroed at once instead of waiting for the next Update.
        axisX = 0.0f;
        axisY = 0.0f;
        this.AnalogKey.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        mAnalogKeyPosition = new Vector3(0.0f,0.0f);
        mTouchFlg = false;
        EndTouch();
    }

    public float getAxisX()
    {
        return axisX;
    }

    public float getAxisY()
    {
        return axisY;
    }

    /// <summary>
    /// 自動操作の移動方向フラグの取得.
    /// </summary>
    /// <returns>移動方向フラグ</returns>
    public bool AutoMoveCastAngleFlag
    {
        get
        {
            // True while mAutoMoveCastPoint is increasing and false while it is decreasing.
            return mAutoMoveCastAngleFlag;
        }
    }

    public float MoveAnalogKeyPositionX									
    {
        get
        {
            // The x of the last auto-move target, in scaled tutorial coordinates before the center
            // offset is subtracted.
            return mMoveAnalogKeyPosition.x;
        }
    }

    /// <summary>
    /// アナログキーの現在位置の取得.
    /// </summary>
    /// <returns>アナログキーの現在位置</returns>
    public Vector3 getAnalogKeyPoint()
    {
        // World position, unlike the localPosition used everywhere else in this class.
        return this.AnalogKey.gameObject.transform.position;
    }

    /// <summary>
    /// アナログキーがタッチされているかどうかをスクリプトの外でも取得する.
    /// </summary>
    /// <returns>タッチした情報</returns>
    public bool isTouch()
    {
        return mTouchFlg;
    }

	public void setVirtualPadGUI(string spriteName)
	{
		tk2dSprite _HandleGUISprite = m_HandleGUI.GetComponent<tk2dSprite>();
		// The sprite is swapped only if the handle has a tk2dSprite, but its rotation is reset in
		// either case.
		if(_HandleGUISprite)
		{
			_HandleGUISprite.SetSprite(spriteName);
		}
        m_HandleGUI.transform.localEulerAngles = Vector3.zero;
	}
}
