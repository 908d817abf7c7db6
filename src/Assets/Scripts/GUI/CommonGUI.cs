/*
 * Drives the in-stage HUD: the on-screen button set, the fishing-line length readout, the framed
 * or full-screen cast-camera view and the target-item icon and button. Update runs the frame check
 * and the line readout; LateUpdate then moves the camera mask onto the frame sprite and sets the
 * target button. State is shared mostly through Singleton managers: the cast-point camera's
 * FishFlag and FishArrayIndex, StageCameraManager.IsFullScreen, and the player's TargetFishIndex
 * and Target3D. Start must run before ChangeCastCamera, because it captures the windowed mask
 * rectangle that ChangeCastCamera restores.
 */
using UnityEngine;

public class CommonGUI : MonoBehaviour
{
	// ライン長（表示単位）
	float mDistance;
    /// <summary>
    /// mDistance is the line length in display units (feet when CheckLanguage() is true, meters
    /// otherwise); mDistanceMeter holds the same length in meters. Both are reloaded from the
    /// boat-to-lure distance outside a fight and only decrease during one.
    /// </summary>
    float mDistanceMeter;

    /// <summary>
    /// Indexed by ButtonType; only indices 0 and 1 are read, so the array needs at least two
    /// entries, and null entries are skipped.
    /// </summary>
    [SerializeField]
    GameObject[] m_Button = null;               // 各ボタン

    /// <summary>
    /// If any of these objects is active, the camera frame and its controls are shown by
    /// checkActiveCameraFrame.
    /// </summary>
    [SerializeField]
    GameObject[] m_AnotherWindowCamera = null;  // 補助窓でのカメラ表示
    [SerializeField]
    GameObject m_CameraFrame = null;            // カメラ枠
    [SerializeField]
    GameObject m_LineLengthGUI = null;          // ライン長GUI
    [SerializeField]
    NumberCounter m_LineLengthMeter = null;
    [SerializeField]
    NumberCounter m_LineLengthCentimeter = null;
    [SerializeField]
    tk2dSprite m_Unit = null;

    [SerializeField]
    GameObject m_BoatMoveGUI = null;

    [SerializeField]
    GameObject m_CastingGUI = null;

    [SerializeField]
    GameObject m_LureEquip = null;               // ルアー装備画面
    [SerializeField]
    GameObject m_ItemEquip = null;               // アイテム装備画面

    [SerializeField]
    tk2dSprite m_EquipType = null;               // ルアー or アイテム

    [SerializeField]
    GameObject m_PauseButton = null;             // ポーズボタン
    [SerializeField]
    GameObject m_TimeParent = null;              // 時刻表示親ブロック
    [SerializeField]
    FishLogGUI m_FishiLogGUI = null;             // 魚図鑑
    [SerializeField]
    BattleMissionLogGUI m_BattleMissionLogGUI;

    /// <summary>
    /// Only stored and returned through IsLureEquipGUI.
    /// </summary>
    bool mIsLureGUI;

    // ｍ→フィート変換レート
    const float Ft = 3.28084f;

	/// <summary>
	/// Num is the count of real button types and the loop bound in changeButton and hideButton.
	/// </summary>
	public enum ButtonType
	{
		VirtualPad = 0,
		CameraController = 1,
		Num = 2,
	}
    
    /// <summary>
    /// Shows the virtual pad first, hides the clock for missions that start at 0:00, and records
    /// mask rectangles for ChangeCastCamera.
    /// </summary>
    void Start()
	{
		changeButton( ButtonType.VirtualPad );

        // The timer is turned off and the time block hidden only when the mission start hour and
        // minute are both zero.
        if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
        {
            if( Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour == 0 )
            {
                if( Singleton<GameManager>.Instance.GetMissionInformation.startTimeMinute == 0 )
                {
                    Singleton<StageFlow>.Instance.IsTimeTimer = false;
                    m_TimeParent.SetActive( false );
                }
            }            
        }

        // カメラマスク初期化
        if (mCameraMask != null)
        {
            // Saved windowed mask size, restored when the cast camera leaves full screen.
            mSaveMaskRect = mCameraMask.rect;
        }
        // The full-screen mask is 1.2 times the screen on each axis, e.g. 1920x1080 gives
        // 2304x1296, replacing the 960x540 field default.
        mMaskFullScreenRect.height = Screen.height * 1.2f;
        mMaskFullScreenRect.width = Screen.width * 1.2f;


    }

	void Update()
	{
		checkActiveCameraFrame();
        lineLengthDisplay();
        updateEquipWindow();
	}

    void updateEquipWindow()
    {
    }
	
	/// <summary>
	/// Activates exactly the button whose index equals buttonType and deactivates the other, e.g.
	/// CameraController (1) shows m_Button[1] and hides m_Button[0].
	/// </summary>
	public void changeButton( ButtonType buttonType )
	{
		for( int i = 0; i < (int)ButtonType.Num; ++i ) 
		{
            if (!m_Button[i])
				continue;

            // 指定されたボタンのみTrue
			{
				if( i == (int)buttonType )
				{
					m_Button[i].SetActive(true);
				}
				else
				{
					m_Button[i].SetActive(false);
				}
			}
		}
	}

    /// <summary>
    /// Same loop as changeButton but with no index kept active.
    /// </summary>
    public void hideButton()
    {
        // all invisible

        for (int i = 0; i < (int)ButtonType.Num; ++i)
        {
            if (!m_Button[i])
                continue;
            m_Button[i].SetActive(false);
        }
    }

	/// <summary>
	/// Picks which of the two frame objects, the two camera-change buttons, the target camera and
	/// the target icon are visible, from three inputs: whether any auxiliary camera is active,
	/// whether a fish is locked on, and whether the cast camera is full screen.
	/// </summary>
	void checkActiveCameraFrame()
	{
		bool flag = false;
		
		// flag is never reset inside the loop, so it ends true if any entry is active; with an
		// empty array m_CameraFrame is left unchanged.
		for( int i = 0; i < m_AnotherWindowCamera.Length; ++i )
		{
			if( m_AnotherWindowCamera[i].activeSelf )
			{
				flag = true;
			}

            // Set on every pass, so the last pass leaves the final value of flag.
            m_CameraFrame.SetActive( flag );
		}
		
		if( flag )
		{
            // Locked on: FishFlag is set and the player has a valid target index (not -1).
            if( Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag && Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1 )
			{
                m_CameraFrameObject.SetActive( false );

                // In windowed mode the cast-only frame and the normal change button show; in full
                // screen only the after-switch button shows.
                if (Singleton<StageCameraManager>.Instance.IsFullScreen == false)
                {
                    m_CameraChangeButton.SetActive(true);
                    m_CameraFrame2Object.SetActive(true);

                    m_CameraChangeButton_After.SetActive(false);
                }
                else
                {
                    m_CameraChangeButton_After.SetActive(true);

                    m_CameraFrame2Object.SetActive(false);
                    m_CameraChangeButton.SetActive(false);
                }

                mTargetCamera.SetActive(true);
                mTargetIcon.SetActive(true);
			}
            else
            {
                // Not locked on: the general frame replaces the cast-only frame in windowed mode.
                if (Singleton<StageCameraManager>.Instance.IsFullScreen == false)
                {
                    m_CameraChangeButton.SetActive(true);
                    m_CameraFrameObject.SetActive(true);
                    m_CameraChangeButton_After.SetActive(false);
                }
                else
                {
                    m_CameraChangeButton_After.SetActive(true);

                    m_CameraFrameObject.SetActive(false);
                    m_CameraChangeButton.SetActive(false);
                }

                // Clearing the lock also resets the icon tint that TargetItemButton sets to
                // yellow.
                m_CameraFrame2Object.SetActive(false);
                mTargetCamera.SetActive( false );
                mTargetIcon.SetActive( false );
                m_TargetIcon.color = Color.white;
			}
		}
		else
		{
            // No auxiliary camera active: every frame element and both change buttons are hidden.
            m_CameraFrameObject.SetActive(false);
		    m_CameraFrame2Object.SetActive( false );
			mTargetCamera.SetActive( false );
			mTargetIcon.SetActive( false );
            m_CameraChangeButton.SetActive(false);
            m_CameraChangeButton_After.SetActive(false);
		}
    }

    // 枠内カメラ
    #region カメラマスク処理
    [SerializeField]
    RectTransform parentRectTrans;
    /// <summary>
    /// Mask moved and resized over the cast-camera view; Start reads its rect, so it may be null
    /// only if ChangeCastCamera and LateUpdate never use it.
    /// </summary>
    [SerializeField]
    RectTransform mCameraMask;
    [SerializeField]
    tk2dSprite mCameraFrame;
    [SerializeField]
    GameObject mTargetCamera;

    /// <summary>
    /// Windowed size captured in Start.
    /// </summary>
    Rect mSaveMaskRect;
    /// <summary>
    /// Full-screen size, overwritten in Start from the screen size.
    /// </summary>
    Rect mMaskFullScreenRect = new Rect(0f, 0f, 960f, 540f);

    #endregion

    // ---カメラ枠--- //
    [SerializeField]
    GameObject mTargetIcon;

    // キャストカメラ以外が見えても平気なカメラ枠
    [SerializeField]
    GameObject m_CameraFrameObject = null;

    // キャストカメラのみのカメラ枠
    [SerializeField]
    GameObject m_CameraFrame2Object = null;

    /// <summary>
    /// Shown while windowed; m_CameraChangeButton_After is shown instead in full screen.
    /// </summary>
    [SerializeField]
    [Header("カメラチェンジボタン")]
    GameObject m_CameraChangeButton = null;
    [SerializeField]
    [Header("カメラチェンジボタン_フルスクリーン後")]
    GameObject m_CameraChangeButton_After = null;

    // ---------- //



    public void setActiveLineLengthGUI( bool isActive )
    {
        m_LineLengthGUI.SetActive( isActive );
    }

    /// <summary>
    /// Runs each frame while the length GUI is active and the player's line-distance draw delay is
    /// off. Outside a fight it copies the live distance; during a fight it counts the stored value
    /// down instead of re-reading it.
    /// </summary>
    public void lineLengthDisplay()
    {
        if( m_LineLengthGUI.activeSelf && !Singleton<PlayerManager>.Instance.Player.IsLineDistDrawDelay )
        {
			// ---ファイト用変換・減算--- //
			if( !Singleton<FishManager>.Instance.IsFighting )
			{
				// Read twice so mDistance can be converted to feet while mDistanceMeter stays in
				// meters.
				mDistance = Singleton<PlayerManager>.Instance.Player.getBoatToLureDistance();
				mDistanceMeter = Singleton<PlayerManager>.Instance.Player.getBoatToLureDistance();

				if( Singleton<GameManager>.Instance.CheckLanguage() )
				{
					mDistance *= Ft;
				}
			}
			else
			{
                // When the fight fish is missing its hook-off flag is treated as false, so the
                // count-down continues.
                bool bHookOffFlag = false;

                if (Singleton<FishManager>.Instance.FightFishGameObject != null)
                {
                    bHookOffFlag = Singleton<FishManager>.Instance.FightFishGameObject.HookOffFlag;
                }

                // After a hook-off nothing is subtracted, so the readout freezes at its last
                // value.
                if (bHookOffFlag == false)
                {
                    if (Singleton<GameManager>.Instance.CheckLanguage())
                    {
                        // Above the fight-end distance, or while the player is reeling out, the
                        // line shrinks by retrieveSpeed per second; otherwise that rate is
                        // multiplied by Bass3Define.RetrieveSpeed. In feet mode only mDistance is
                        // also scaled by Ft, e.g. retrieveSpeed 2 at 60 fps removes about 0.109 ft
                        // and 0.033 m per frame.
                        if (mDistance > Bass3Define.FightEndDist_en)
                        {
                            mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Ft * Time.deltaTime;
                            mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime;
                        }
                        else if (Singleton<PlayerManager>.Instance.Player && Singleton<PlayerManager>.Instance.Player.ReelOut)
                        {
                            mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Ft * Time.deltaTime;
                            mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime;
                        }
                        else
                        {
                            mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Ft * Time.deltaTime * Bass3Define.RetrieveSpeed;
                            mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime * Bass3Define.RetrieveSpeed;
                        }
                    }
                    else if (mDistance > Bass3Define.FightEndDist_jp)
                    {
                        // Meter mode uses FightEndDist_jp and the same three rate cases without
                        // the Ft factor.
                        mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime;
                        mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime;
                        
                    }
                    else if (Singleton<PlayerManager>.Instance.Player && Singleton<PlayerManager>.Instance.Player.ReelOut)
                    {
                        mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime;
                        mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime;
                    }
                    else
                    {
                        mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime * Bass3Define.RetrieveSpeed;
                        mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime * Bass3Define.RetrieveSpeed;
                    }
                    // When the fish's life is exactly zero an extra AutoReelSpeedRate share is
                    // subtracted on top of the normal rate, in both unit modes.
                    if (Singleton<FishManager>.Instance.getFightFishCurrentLife() == 0f)
                    {
                        mDistance -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime * Bass3Define.AutoReelSpeedRate;
                        mDistanceMeter -= Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed * Time.deltaTime * Bass3Define.AutoReelSpeedRate;
                    }
                }
			}

		// The unit sprite follows the same CheckLanguage() test that chose feet or meters above.
		if( Singleton<GameManager>.Instance.CheckLanguage() )
        {
            m_Unit.SetSprite( "num_a_ft" );
        }
        else
        {
            m_Unit.SetSprite( "num_a_m" );
        }

        // 10進数、小数点第
        int lineLength = (int)(mDistance);
        // Two decimal digits from the fraction, e.g. 12.345 gives 12 and (int)1234.5 % 100 = 34;
        // for 10 m in feet, 32.8084 gives 32 and 80.
        int lineLength2 = (int)(mDistance * 100) % 100; 

            // 0以下にはならないように
            if( lineLength <= 0 )
            {
                lineLength = 0;
            }

            // Negative distances (possible after counting down past zero) are clamped so both
            // counters show 0.
            m_LineLengthMeter.SetLineNum( lineLength );

            // 0以下にはならないように
            if( lineLength2 <= 0 )
            {
                lineLength2 = 0;
            }
            m_LineLengthCentimeter.SetNum( lineLength2 );
        }
    }

    /// <summary>
    /// Runs after every Update, so the mask follows the frame sprite's final position and scale for
    /// this frame, but only while windowed.
    /// </summary>
    void LateUpdate()
	{

        // 枠内カメラ
        if (mCameraFrame.gameObject.activeSelf && Singleton<StageCameraManager>.Instance.IsFullScreen == false)
        {
            // Only x and y are copied; the mask keeps its own z.
            mCameraMask.transform.SetPositionX( mCameraFrame.transform.position.x );
            mCameraMask.transform.SetPositionY( mCameraFrame.transform.position.y );
            mCameraMask.transform.localScale = mCameraFrame.scale;
        }

            // The target button is visible only while the cast-point camera object is active and
            // the Target item flag is set.
            if ( Singleton<StageCameraManager>.Instance.getCastPointCamera().gameObject.activeSelf // キャストポイントカメラが使用中で...
            && Singleton<ItemManager>.Instance.FlagCheck( (int)ItemManager.ItemType.Target ) ) // ターゲットアイテムが有効
            {
                // ターゲット有りボタン
                m_TargetButton.gameObject.SetActive( true );
            }
            else
            {
                // ターゲット無いボタン
                m_TargetButton.gameObject.SetActive( false );
            }
    }

    // 魚図鑑画面開く
    void OpenFishLog()
    {
        // ポーズ中も魚の挙動を処理する場合
        Singleton<GameManager>.Instance.NpcPauseFlag = false;
        // 図鑑開く場合は時間停止する
        Singleton<StageFlow>.Instance.IsTimeTimer = false;
        
        // Before opening, NPC pause is cleared and the stage timer stopped. Free fishing,
        // tournaments and Musik missions open the fish log; other missions open the battle mission
        // log; any other status opens nothing.
        Singleton<SoundManager>.Instance.PlaySE( "seButton" );

        if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing )
        {
            m_FishiLogGUI.OpenFishLog( FishLogGUI.OpenType.PauseState );
        }
        else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
        {
            if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Musik )
            {
                m_FishiLogGUI.OpenFishLog( FishLogGUI.OpenType.PauseState );
            }
            else
            {
                m_BattleMissionLogGUI.OpenBattleMissionLog( BattleMissionLogGUI.OpenType.PauseState );
            }
        }
        else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
        {
            m_FishiLogGUI.OpenFishLog( FishLogGUI.OpenType.PauseState );
        }
    }

    /// <summary>
    /// Shows or hides the pause button.
    /// </summary>
    public void setActivePauseButton( bool isActive )
    {
        m_PauseButton.SetActive( isActive );
    }

    #region プロパティ

    // フィッシングポイントカメラから見た魚の距離の取得・設定
    public float FishDistance
    {
        // The setter lets other code overwrite the display-unit value that the fight count-down
        // starts from.
        get { return mDistance; }
        set { mDistance = value; }
    }

    /// <summary>
    /// Read-only meter value, kept alongside the display value.
    /// </summary>
    public float FishDistanceMeter
    {
        get { return mDistanceMeter; }
    }

    public bool IsLureEquipGUI
    {
        get { return mIsLureGUI; }
        set { mIsLureGUI = value; }
    }
    #endregion

    #region ターゲットアイテム
    // ---------- //

	// 今はターゲットなのか
	bool mIsTargetItem;

	/// <summary>
	/// Set by startTargetMode and cleared by the three end methods.
	/// </summary>
	public bool IsTargetItem
	{
		get { return mIsTargetItem; }
	}

	// キャストカメラ＆ターゲットアイテム有効時の処理
	public void targetItemUpdate()
	{
		// ターゲットアイテムが有効なら　かつ　キャストカメラがONなら
		if( Singleton<ItemManager>.Instance.FlagCheck( (int)ItemManager.ItemType.Target )
           && Singleton<StageCameraManager>.Instance.getCastPointCamera().gameObject.activeSelf )
		{
            // ターゲットボタンを表示
            m_TargetButton.gameObject.SetActive( true );

			// ターゲットに3Dのルアーが入っているか
            if (Singleton<PlayerManager>.Instance.Player.Target3D != null && Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1)
            {
                // ターゲットアイコンZ位置だけ維持
                float z = m_TargetIcon.transform.position.z;

                // ターゲットアイコンの変換とZ位置修正
                m_TargetIcon.transform.position = Singleton<PlayerManager>.Instance.Player.ViewportPosition;
                // The viewport position replaces x and y, then the saved z is put back so the icon
                // stays on its original depth.
                m_TargetIcon.transform.SetPositionZ( z );

                // ターゲットアイコンを有効に
                m_TargetIcon.gameObject.SetActive( true );

                #region 追従するアイコン処理
                // ---追跡中の魚に対して、ターゲットアイコンを追跡させる--- //
                // カメラ枠のサイズ取得
                Vector3 icf_size = m_CameraFrameTex.CurrentSprite.GetUntrimmedBounds().size;
                // In windowed mode the icon position is scaled by the frame sprite's on-screen
                // size over the screen size, e.g. a 480-wide sprite at scale 1 on a 960 screen
                // gives 0.5. In full screen both rates are 1.
                Vector3 screen_size = new Vector3( Screen.width, Screen.height, 0 );
                // 画面比と、スプライトのサイズ比を掛け合わせる
                float WidthRate = Singleton<StageCameraManager>.Instance.IsFullScreen ? 1f : (icf_size.x * m_CameraFrameTex.scale.x / screen_size.x);
                // Same ratio as WidthRate, using the sprite height, y scale and screen height.
                float HeightRate = Singleton<StageCameraManager>.Instance.IsFullScreen ? 1f : (icf_size.y * m_CameraFrameTex.scale.y / screen_size.y);

                // Scaled on each axis, then offset by the frame object's position in windowed
                // mode; in full screen it is used unscaled and unoffset.
                Vector3 target3domp = Singleton<PlayerManager>.Instance.Player.ViewportPosition;

                target3domp.x = target3domp.x * WidthRate;
                target3domp.y = target3domp.y * HeightRate;

                // ここでカメラマスクの補正をいれます
                target3domp.x = Singleton<StageCameraManager>.Instance.IsFullScreen ? target3domp.x : target3domp.x + m_CameraFrameObject.transform.position.x;
                // Same offset as x, using the frame object's y position.
                target3domp.y = Singleton<StageCameraManager>.Instance.IsFullScreen ? target3domp.y : target3domp.y + m_CameraFrameObject.transform.position.y;

                // Only x and y are set, keeping the z fixed above.
                m_TargetIcon.transform.SetPositionX( target3domp.x );
                m_TargetIcon.transform.SetPositionY( target3domp.y );
                #endregion
                // The icon shrinks once the distance reaches the maximum, e.g. max 10 and distance
                // 20 give scale 0.5; below the maximum it stays at 1.
                if (m_TargetDistMax <= m_TargetDist ) {
                  // TargetDistMax over TargetDist; both values come in through their write-only
                  // setters.
                  float scale = m_TargetDistMax / m_TargetDist;
                  m_TargetIcon.gameObject.transform.SetLocalScaleX( scale );
                  m_TargetIcon.gameObject.transform.SetLocalScaleY( scale );
                }
                else {
                  m_TargetIcon.gameObject.transform.SetLocalScaleX( 1f );
                  m_TargetIcon.gameObject.transform.SetLocalScaleY( 1f );
                }

              }
            else
            {
                // ターゲットアイテム使用中だが指定魚に追従できていない状態

                m_TargetIcon.gameObject.SetActive( false );
                // No target to follow, so the icon, tutorial text and cast-only frame are hidden.
                m_TargetText.SetActive( false );
                m_CameraFrame2Object.SetActive( false );
            }

            // 表示・非表示
            if (Singleton<PlayerManager>.Instance.Player.Target3D != null
                && Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1
                && !Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag)
            {
                // Target available and not yet locked: the button can be pressed. With no target
                // it is greyed and its collider disabled; while locked the sprite is left as
                // TargetItemButton set it.
                m_TargetButton.SetSprite( "button_tc_target" );
                m_TargetButton.boxCollider.enabled = true;
            }
            else if (Singleton<PlayerManager>.Instance.Player.Target3D == null
                && Singleton<PlayerManager>.Instance.Player.TargetFishIndex == -1
                && !Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag)
            {
                // Greyed sprite plus disabled collider, so a press does nothing while no fish is
                // targetable.
                m_TargetButton.SetSprite( "button_tc_target_n" );
                m_TargetButton.boxCollider.enabled = false;
            }
        }
	}
	
	// ターゲット解除ボタンでの処理
	public void TargetItemButton()
	{
		// キャストポイントカメラがTargetモード状態なら
		if( Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag )
		{
            // ---指定解除--- //
            Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag = false;
            // Unlocks: clears the camera's index and lock, turns the button back to target, and
            // brings back the general frame only when windowed.
            Singleton<StageCameraManager>.Instance.getCastPointCamera().FishArrayIndex = -1;
			Singleton<StageCameraManager>.Instance.getCastPointCamera().endFishTarget();
			m_TargetButton.SetSprite( "button_tc_target" );
            if (Singleton<StageCameraManager>.Instance.IsFullScreen == false)
            {
                m_CameraFrameObject.SetActive( true );
            }
            m_CameraFrame2Object.SetActive( false );
			m_TargetText.SetActive( false );
			m_TargetIcon.color = Color.white;
		}
        else
        {
            // Locking needs a valid fish index; with -1 the press is ignored and nothing changes.
            if( Singleton<PlayerManager>.Instance.Player.TargetFishIndex == -1 )
            {
                // 指定できる魚がいない
                return;
            }
            // ---指定設定--- //
            m_TargetButton.SetSprite( "button_tc_cancel" );
            // Locks: swaps the button to cancel, shows the cast-only frame only when windowed,
            // passes the player's target index to the camera, starts tracking and tints the icon
            // yellow.
            m_CameraFrameObject.SetActive( false );
            if (Singleton<StageCameraManager>.Instance.IsFullScreen == false)
            {
                m_CameraFrame2Object.SetActive( true );
            }
            m_TargetText.SetActive( true );
            // FishFlag and FishArrayIndex are set before startFishTarget.
            Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag = true;
            Singleton<StageCameraManager>.Instance.getCastPointCamera().FishArrayIndex = Singleton<PlayerManager>.Instance.Player.TargetFishIndex;
            Singleton<StageCameraManager>.Instance.getCastPointCamera().startFishTarget();
            m_TargetIcon.color = Color.yellow;
        }
	}

    // ターゲット解除
	public void TargetItemCancel()
	{
		// Same reset as the unlock branch of TargetItemButton, but it runs whether or not a lock
		// is active.
		Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag = false;
        Singleton<StageCameraManager>.Instance.getCastPointCamera().FishArrayIndex = -1;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().endFishTarget();
		m_TargetIcon.color = Color.white;
		m_TargetButton.SetSprite( "button_tc_target" );
        if (Singleton<StageCameraManager>.Instance.IsFullScreen == false)
        {
            m_CameraFrameObject.SetActive( true );
        }
        m_CameraFrame2Object.SetActive( false ); 
		m_TargetText.SetActive( false );
	}

	// 指定アイコン表示処理開始
	public void startTargetMode()
	{
		// ターゲットアイテムを持っている　かつ　キャストカメラがONであれば
		if( Singleton<ItemManager>.Instance.FlagCheck( (int)ItemManager.ItemType.Target ) &&
			Singleton<StageCameraManager>.Instance.getCastPointCamera().gameObject.activeSelf )
		{
			// Only marks target mode and shows the button; the icon itself is placed later by
			// targetItemUpdate.
			mIsTargetItem = true;
			// ---- 指定解除ボタンON ---- //
			m_TargetButton.gameObject.SetActive( true );
		}
	}

	// 指定アイコン表示処理終了
	public void endTargetMode()
	{
		// Ends target mode, clears the lock and hides the icon. It then calls
		// FishManager.StartFightFlagDownHitBox, which neither endTargetTimeUp nor subendTargetMode
		// does.
		mIsTargetItem = false;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag = false;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().endFishTarget();
		m_TargetIcon.gameObject.SetActive( false );
		// 持ってなければターゲット解除ボタンを消す
		if( !Singleton<ItemManager>.Instance.FlagCheck( (int)ItemManager.ItemType.Target ) &&
			Singleton<StageCameraManager>.Instance.getCastPointCamera().gameObject.activeSelf )
		{
			// Hidden only when the Target item flag is off while the cast camera is still active;
			// otherwise the button stays as it was.
			m_TargetButton.gameObject.SetActive( false );
		}
		m_CameraFrame2Object.SetActive( false );
		m_TargetText.SetActive( false );
		// The last step, after all target visuals are cleared.
		Singleton<FishManager>.Instance.StartFightFlagDownHitBox();
	}

	// 指定アイコン表示処理終了
	public void endTargetTimeUp()
	{
		// Like endTargetMode but hides the icon and the button without any condition, and makes no
		// FishManager call.
		mIsTargetItem = false;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag = false;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().endFishTarget();
		
        m_TargetIcon.gameObject.SetActive( false );
		m_TargetButton.gameObject.SetActive( false );
		m_CameraFrame2Object.SetActive( false );
		m_TargetText.SetActive( false );
	}
	
	// 指定アイコン表示処理'改'終了
	public void subendTargetMode()
	{
		// Like endTargetTimeUp but leaves the icon's active state untouched.
		mIsTargetItem = false;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag = false;
		Singleton<StageCameraManager>.Instance.getCastPointCamera().endFishTarget();
		
        // The button is hidden without checking the item flag.
        m_TargetButton.gameObject.SetActive( false );
		m_CameraFrame2Object.SetActive( false );
		m_TargetText.SetActive( false );
	}

    // ---------- //
    #endregion

    // キャストカメラの全画面・枠内切り替え
    public void ChangeCastCamera()
    {
        // Flips the shared full-screen flag first, so the rest of the method and later frame
        // checks read the new value.
        Singleton<StageCameraManager>.Instance.IsFullScreen = !Singleton<StageCameraManager>.Instance.IsFullScreen;
        bool isFullScreen = Singleton<StageCameraManager>.Instance.IsFullScreen;

        // The cast camera switches its own view; this method then matches the mask to it.
        Singleton<StageCameraManager>.Instance.getCastPointCamera().ScreenSwitching( isFullScreen );

        // カメラマスクの位置とサイズを合わせる
        mCameraMask.transform.SetPositionX( isFullScreen ? 0f : mCameraFrame.transform.position.x );
        mCameraMask.transform.SetPositionY( isFullScreen ? 0f : mCameraFrame.transform.position.y );
        // Full screen moves the mask to the origin at the enlarged size; windowed puts it back on
        // the frame at the size saved in Start.
        mCameraMask.sizeDelta = isFullScreen ? mMaskFullScreenRect.size : mSaveMaskRect.size;
    }


    // ターゲットアイテムで使用する魚表示カメラ
	[SerializeField]
	GameObject m_Target3D = null;				// ターゲット先の魚に向くカメラの付いた空オブジェクト
	/// <summary>
	/// Write-only; stores the object but nothing here reads it.
	/// </summary>
	public GameObject setTarget3D
	{
		set { m_Target3D = value; }
	}
	
	/// <summary>
	/// Held but not read by any method here.
	/// </summary>
	[SerializeField]
	GameObject m_TargetObject = null;			// ターゲットの（on/off切替）するオブジェクト

	/// <summary>
	/// tk2d button whose sprite switches between target, cancel and greyed states, and whose box
	/// collider is turned off in the greyed state.
	/// </summary>
	[SerializeField]
	tk2dSprite m_TargetButton = null;			// 指定解除ボタン

    /// <summary>
    /// UI image tinted yellow while locked and white otherwise.
    /// </summary>
    [SerializeField]
    UnityEngine.UI.Image m_TargetIcon = null;			// 指定アイコン

	[SerializeField]
	GameObject m_TargetText = null;				// チュートリアル文言

	/// <summary>
	/// Its untrimmed sprite bounds and scale set the icon's windowed scaling in targetItemUpdate.
	/// </summary>
	[SerializeField]
	tk2dSprite m_CameraFrameTex = null;	// カメラ枠テクスチャ

    #region ターゲットの距離による拡大率の推移方

	float m_TargetDist;// 魚とターゲットの距離
	/// <summary>
	/// Write-only inputs to the icon scale ratio in targetItemUpdate.
	/// </summary>
	public float TargetDist
	{
		set { m_TargetDist = value; }
	}
	
	float m_TargetDistMax;	// 魚とターゲットのMAX距離
	/// <summary>
	/// The distance at or beyond which the icon starts to shrink.
	/// </summary>
	public float TargetDistMax
	{
		set { m_TargetDistMax = value; }
	}

    #endregion
}
