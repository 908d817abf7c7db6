/*
 * Implements an on-screen analog pad that turns and raises the fight cameras. A press on the pad
 * starts a coroutine that moves the key sprite to the tracked touch or mouse position every frame,
 * clamped to a circle. Update turns the key's offset into two axes of about -1 to 1.
 * CameraRotation steps the cameras once an axis passes 0.2 and aligns a camera model with the
 * active camera. EndTouch stops the coroutine, recentres the key, restores the collider and clears
 * the player's pad-control flag after a short delay.
 */
using UnityEngine;
using System.Collections;

public class CameraPad : MonoBehaviour
{
    [SerializeField] tk2dButton AnalogPad;
    [SerializeField] tk2dSprite AnalogKey;
    [SerializeField] UnderwaterFightCamera m_UnderFightCamera;		//水中でのカメラ
	[SerializeField] FightCamera m_FightCamera;						//水面でのカメラ
	[SerializeField] GameObject m_CameraModel;						//カメラのモデル

    bool mTouchFlg;                        //画面がタッチされているかどうか
    float axisX;                             //x位置
    float axisY;                             //y位置
    Vector2 mScreenSize;                           //画面サイズ
    Vector3 mStartPoint;                           //押された点
    /// <summary>
    /// Farthest the key may move from the centre: half the pad's diagonal minus half the key's
    /// diagonal, set in Awake.
    /// </summary>
    float mMoveRadius;                         //移動半径

    const float AnalogPadAxisXMin = 0.2f;       //カメラを左右にパンニングさせるための座標調整値
    const float AnalogPadAxisYMin = 0.2f;       //カメラを上下にパンニングさせるための座標調整値
    const float AddRotation = 45;               //カメラの回転量
    const float AddHeight = 0.2f;               //カメラの上下量

	BoxCollider mBoxCollider;					//当たり判定
	Vector3 mInitialColliderSize;				//当たり判定の大きさの初期情報
	Vector3 mInitialColliderCenter;				//当たり判定の中心位置の初期情報

	Quaternion m_WaterSurfaceCameraRotation,m_UnderWaterCameraRotation;
    const float BOX_COLLIDER_OFFSET_RATE = 3f;  //当たり判定を拡大する倍率

    /// <summary>
    /// Index and finger id of the touch being followed. A value of -1 means none has been taken
    /// yet.
    /// </summary>
    int touchIndex = -1;                       //タッチ番号
    int touchFingerId = -1;                    //タッチの指ID

	bool mIsWaterSurfaceCameraActive = true;		//まだ戦闘カメラがアクティブかどうか（チュートリアル用）

	void Awake()
    {
        AnalogPad.ButtonDownEvent += TouchAnalogKey;
        AnalogPad.ButtonUpEvent += TouchEndAnalogKey;
        // The key's starting position is the origin its offset is measured from, and half the
        // screen size converts touch positions to a centre-based origin.
        mStartPoint = AnalogKey.gameObject.transform.position;
        mScreenSize.x = Screen.width / 2;
        mScreenSize.y = Screen.height / 2;
        var sprite = gameObject.GetComponent<tk2dSprite>();
        mMoveRadius = sprite.GetBounds().size.magnitude / 2 - AnalogKey.GetBounds().size.magnitude / 2;

		// The collider's original size and centre are kept so EndTouch can undo the enlargement
		// made while dragging.
		mBoxCollider = GetComponent<BoxCollider>();
		mInitialColliderSize = mBoxCollider.size;
		mInitialColliderCenter = mBoxCollider.center;

		m_WaterSurfaceCameraRotation = m_CameraModel.transform.rotation;
		m_UnderWaterCameraRotation = m_CameraModel.transform.rotation;
	}

    void Start()
    {
    }

	/// <summary>
	/// ゲームが開始されアクティブになったときに呼ばれる
	/// </summary>
	void OnEnable()
	{
		// Clears any drag left over from before the object was disabled.
		EndTouch();
	}
	/// <summary>
	/// オブジェクトが非アクティブになったときの処理
	/// </summary>
	void OnDisable()
	{
	}
	/// <summary>
	/// カメラモデルの表示非表示の切り替え
	/// </summary>
	/// <param name="isVisible">表示非表示</param>
	public void setCameraModelVisible(bool isVisible)
	{
		//表示非表示が切り替わるタイミング調整
		CameraRotation();
		// CameraRotation runs first so the model already faces the right way when its renderer is
		// switched on.
		if (m_CameraModel && m_CameraModel.GetComponent<MeshRenderer>())
		{
			m_CameraModel.GetComponent<MeshRenderer>().enabled = isVisible;
		}
	}
	/// <summary>
	/// カメラパットの各情報の更新処理
	/// </summary>
	void Update()
	{
		// The key's offset divided by the radius gives the axis. For example, radius 50 and key X
		// 15 give 0.3, which is past the 0.2 threshold.
		axisX = AnalogKey.gameObject.transform.localPosition.x / mMoveRadius;
		axisY = AnalogKey.gameObject.transform.localPosition.y / mMoveRadius;

		// While a fish is being fought, the pad is released every frame and both axes are forced
		// to 0, so the cameras do not move.
		if (Singleton<FishManager>.Instance.IsFighting)
		{
			EndTouch();
			axisX = 0f;
			axisY = 0f;
		}
		CameraRotation();									//カメラ回転の更新処理
	}
	/// <summary>
	/// 釣り上げ中（水中）のカメラの回転処理
	/// </summary>
	void CameraRotation()
	{
		Vector3 cameraOldEuler = Vector3.zero;				//EuelerAngleを扱うために
		float camAngle = 0f;								//カメラの角度
		//先に水中か戦闘中のカメラのどちらがアクティブなのか判定する
		if(m_UnderFightCamera.gameObject.activeSelf)		//水中カメラ
		{
			//カメラを高さ方向に動かす処理
			cameraOldEuler = m_UnderFightCamera.transform.eulerAngles;
			// Vertical input only raises or lowers the underwater camera, by 0.2 per frame while
			// past the threshold.
			if (axisY >= AnalogPadAxisYMin)
			{
				m_UnderFightCamera.AddHeight(AddHeight);
			}
			else if (axisY <= -AnalogPadAxisYMin)
			{
				m_UnderFightCamera.AddHeight(-AddHeight);
			}
			camAngle = m_UnderFightCamera.GetRotation();
		}
		else if(m_FightCamera.gameObject.activeSelf)		//戦闘中カメラ
		{
			cameraOldEuler =  m_FightCamera.transform.eulerAngles;
			camAngle = m_FightCamera.GetRotation();
		}
		//カメラを左右方向に動かす処理
		if (axisX >= AnalogPadAxisXMin)
		{
			// Horizontal input goes to both cameras whichever is active. Pushing right gives -45
			// per frame and pushing left gives +45.
			m_UnderFightCamera.AddRotation(-AddRotation);
			m_FightCamera.AddRotation(-AddRotation);
		}
		else if (axisX <= -AnalogPadAxisXMin)
		{
			m_UnderFightCamera.AddRotation(AddRotation);
			m_FightCamera.AddRotation(AddRotation);
		}
		// The model keeps the camera's Z, takes its Y from GetRotation and mirrors its X tilt.
		// With neither camera active, all three values are 0.
		m_CameraModel.transform.eulerAngles = new Vector3(-cameraOldEuler.x, camAngle, cameraOldEuler.z);
	}

    /// <summary>
    /// カメラパットを押されたときの処理
    /// </summary>
    void TouchAnalogKey(tk2dButton source)
    {
        // A second press while already dragging is ignored.
        if (!mTouchFlg)
        {
            // With one touch, or with no touch tracked yet, the newest touch is tracked. With no
            // touches at all, as with a mouse, the index becomes -1 and the finger id is left
            // unchanged.
            if (Input.touchCount == 1 || touchIndex == -1)
            {
                touchIndex = Input.touchCount - 1;
                if (touchIndex >= 0)
                {
                    touchFingerId = Input.GetTouch(touchIndex).fingerId;
                }
            }
            mTouchFlg = true;
            // Started by name so that EndTouch can stop it by the same name.
            StartCoroutine("UpdateChaseTouchPoint");

			// The collider grows to the screen size while dragging, and EndTouch shrinks it back.
			mBoxCollider.size = new Vector3(Screen.width, Screen.height,0.2f);		//当たり判定を大きくする
			mBoxCollider.center = new Vector3(Screen.width/3f,Screen.height/3f,0);			//当たり判定の中心を少しずらす
        }
    }
    /// <summary>
    /// カメラパットのタッチが終了したときの処理
    /// </summary>
    void TouchEndAnalogKey(tk2dButton source)
    {
        if (mTouchFlg)
        {
            // Only clears the flag. On Android and iPhone the coroutine sees this on its next
            // frame and calls EndTouch; on other platforms, releasing Fire1 ends the drag.
            mTouchFlg = false;
        }
    }
    /// <summary>
    /// 押された点を丸ボタンの中に移動させる
    /// </summary>
    IEnumerator UpdateChaseTouchPoint()
    {
        while (true)
        {
            var touchPos = Vector3.zero;
            // A single touch is read at index 0. With several touches, the one with the matching
            // finger id is found; if none matches, the previous index is reused while it is still
            // in range. If neither works, the position stays zero.
            if (Input.touchCount == 1)
            {
                touchPos = Common.GetTouchPosition(0);
            }
            else if (Input.touchCount > 1)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).fingerId == touchFingerId)
                    {
                        touchIndex = i;
                        break;
                    }
                }
                if (touchIndex >= 0 && touchIndex < Input.touchCount)
                {
                    touchPos = Common.GetTouchPosition(touchIndex);
                }
            }
            // Set every frame while dragging. StopPadControll clears it 0.4 seconds after
            // EndTouch.
            Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll = true;

            AnalogKey.gameObject.transform.localPosition = touchPos - new Vector3(mScreenSize.x, mScreenSize.y) - mStartPoint;
            // Offsets beyond the radius are pulled back onto the circle. For example, with radius
            // 50 the offset (60, 80), of length 100, becomes (30, 40).
            if (AnalogKey.gameObject.transform.localPosition.sqrMagnitude > mMoveRadius * mMoveRadius)
            {
                AnalogKey.gameObject.transform.localPosition = AnalogKey.gameObject.transform.localPosition.normalized * mMoveRadius;
            }
            // Z is reset to the start point's Z, so only X and Y follow the touch.
            AnalogKey.gameObject.transform.localPosition = new Vector3(
                AnalogKey.gameObject.transform.localPosition.x,
                AnalogKey.gameObject.transform.localPosition.y,
                mStartPoint.z);
            //Androidの場合、画面をタッチしていない状態を取得できないため、上記の方法で代用
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    if (Input.touchCount == 0 || !mTouchFlg)
                    {
                        EndTouch();
                        yield break;
                    }
                    break;
                default:
                    if (!Input.GetButton("Fire1"))
                    {
                        EndTouch();
                        yield break;
                    }
                    break;
            }
            // Waits one frame before tracking again.
            yield return 0;
        }
    }
    /// <summary>
    /// カメラパットのタッチが終了したときの処理
    /// </summary>
    void EndTouch()
    {
        StopCoroutine("UpdateChaseTouchPoint");
        AnalogKey.gameObject.transform.localPosition = new Vector3(0, 0, -1);
        mTouchFlg = false;

        // The tracked index is cleared only once no touch remains, so the next press then takes a
        // fresh touch.
        if (Input.touchCount == 0)
        {
            touchIndex = -1;
        }

		mBoxCollider.size = mInitialColliderSize;
		mBoxCollider.center = mInitialColliderCenter;

        StartCoroutine("StopPadControll");
    }
    /// <summary>
    /// 少し待ってからパッド操作中の状態を解除する
    /// </summary>
    IEnumerator StopPadControll()
    {
        yield return new WaitForSeconds(0.4f);
        Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll = false;
    }

    /// <summary>
    /// カメラパットを動かし終わったときのアニメーション
    /// </summary>
    IEnumerator EndTouchAnimationWait()
    {
        yield return new WaitForSeconds(0.5f);
    }
    #region ステータス応答コード
    /// <summary>
    /// 操作x位置
    /// </summary>
    /// <returns></returns>
    public float getAxisX()
    {
        return axisX;
    }

    /// <summary>
    /// 操作y位置
    /// </summary>
    /// <returns></returns>
    public float getAxisY()
    {
        return axisY;
    }

    /// <summary>
    /// 画面タッチしているかどううか
    /// </summary>
    /// <returns></returns>
    public bool isTouch()
    {
        return mTouchFlg;
    }

    /// <summary>
    /// 操作中、KeyGUIを初期化する
    /// </summary>
    /// <returns></returns>
    public void setInitAnalogKeyPoint()
    {
        // Only recentres the key and clears the flag. The coroutine, the collider and
        // IsPadControll are left for EndTouch, which the running coroutine calls on its next frame
        // on Android and iPhone.
        AnalogKey.gameObject.transform.localPosition = new Vector3(0, 0, -1);
        mTouchFlg = false;
    }

    #endregion
}
