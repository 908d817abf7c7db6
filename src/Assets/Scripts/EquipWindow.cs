/*
 * Runs the lure-equip popup: it shows which lure slots can be chosen, opens and closes the panel,
 * and swaps the 3D lure model when the equipped lure changes. EquipWindowSetUp and
 * RandomSelectEquipWindow redraw the icons from each lure's level in PlayerData and from any
 * mission or tournament lure condition. startButtonAnimation drives a small state machine: it
 * moves to Animation and ignores presses until OnEndShowAnimation sets Open or OnEndHideAnimation
 * sets Close. mEquipOpenLureIndex holds the lure equipped when the panel opened. On close,
 * startLureEquipButtonCloseAnimation compares it with the current lure and, if they differ,
 * destroys the old clone under m_LureModel and loads the new one from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装備ウィンドウ
/// </summary>
public class EquipWindow : MonoBehaviour
{
    //----------------------------------------------------------------------------
    // Define

    // 状態
    public enum State
    {
        Open                    , // 開いている
        Close                   , // 閉じている
        Animation               , // 開閉中
    }

    /// <summary>
    /// Lure type captured when the panel opens, or by RandomSelectEquipWindow. It is compared
    /// against the player's current lure to decide whether the model must be rebuilt.
    /// </summary>
    private int mEquipOpenLureIndex;
    /// <summary>
    /// Written only through the write-only ReleaseIndex property.
    /// CloseLureStrengtheningEndDialogGUI reads it to re-press that icon, so it must be set before
    /// that method runs.
    /// </summary>
    private int mReleaseIndex; // 解放したルアーのインデックス

    //----------------------------------------------------------------------------
    // SerializeField

    [SerializeField] private LureInfoTbl m_LureInfoTbl;
    [SerializeField] private LureDistanceRangeTbl m_LureDistanceRangeTbl;

    [SerializeField] private GameObject m_OpenButton;               // 開くボタン
    [SerializeField] private GameObject m_CloseButton;              // 閉じるボタン
    [SerializeField] private GameObject m_SelectCursor;              // カーソル
    [SerializeField] private GameObject m_LureEquip;                // ルアー装備
    [SerializeField] private tk2dSprite m_PushBackIcon;                // 戻るアイコン
    [SerializeField] private LureInfoTbl m_LureInfoTable;             // ルアー情報テーブル
    [SerializeField] private GameObject m_TouchCover;               // タッチを遮断する
    [SerializeField] private GameObject m_TouchBackButton;          // タッチ部分戻す
    [SerializeField] private GameObject[] m_HideEquipButtonPress;        // 押した時に消したいモノ

    [SerializeField] private GameObject m_LureModel;
    [SerializeField] private GameObject m_Line;
    [SerializeField] private LureAction m_LureAction;
    [SerializeField] private BassLure m_BassLure;
    [SerializeField] private CommonGUI mCommonGUI;

    [SerializeField] private GameObject m_BoatGUI;              // ボートGUI

    /// <summary>
    /// These arrays are indexed by the same lure index as getLureLv. The icon loops also index
    /// m_LureLockIcon with each m_LureIcon index, so it must be at least as long.
    /// </summary>
    [SerializeField] private tk2dSprite[]               m_LureIcon;
    [SerializeField] private GameObject[]               m_LureLockIcon;
    [SerializeField] private tk2dSprite[]               m_LureFrame;
    [SerializeField] private Text[]                     m_LureLvText;           // ルアーレベルテキスト

    [SerializeField] private GameObject m_BuyEndWindow;
    [SerializeField] private GameObject m_BuyActiveWindow;
    [SerializeField] private GameObject m_BuyCoinshortWindow;


    //----------------------------------------------------------------------------
    // Private

    private State mState = State.Close;             // 状態

    //============================================================================
    // Unity

    // Use this for initialization
    void Start () 
    {
        // 装備ウィンドウの初期設定
        EquipWindowSetUp();
    }
    
    // Update is called once per frame
    void Update ()
    {
	    
    }

    //============================================================================
    // Private

    /// <summary>
    /// 基本情報設定
    /// </summary>
    void EquipWindowSetUp()
    {
        // プレイヤーが持つ現在装備中のルアーに合わす
        int lureType = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
        // Child names are "Icon_" plus the lure type as a plain integer, e.g. type 3 gives
        // "Icon_3". recLure is used without a null check, so m_LureEquip needs such a child for
        // every lure type.
        string level = "Icon_" + lureType;
        Transform recLure = m_LureEquip.transform.Find(level);

        // Only x and y come from the icon; the cursor keeps its own z.
        m_SelectCursor.transform.localPosition = new Vector3(recLure.localPosition.x,
                    recLure.localPosition.y,
                    m_SelectCursor.transform.localPosition.z);

	    // Restricted mode applies only in a Mission or Tournament whose lure condition is not ALL.
	    // Free fishing and unrestricted events fall through to the level-only branch.
	    if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && 
             Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL) ||
             (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
             Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL))
        {
            int mission = 0;

            // The condition enum value is used directly as an index.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission) mission = (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) mission = (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition;

            for (int i = 0; i < m_LureIcon.Length; ++i)
            {
                // Each condition value covers two adjacent icon slots. For example, condition 2
                // allows icons 4 and 5; every other slot is forced locked.
                if(i == (2 * mission) || 
                   i == (2 * mission) + 1)
                {
                    //ルアーレベル確認
                    if(Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0)
                    {
                        // Sprite names use a two-digit index, e.g. slot 4 gives "lure_icon04".
                        m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2"));
                        m_LureIcon[i].boxCollider.enabled = true;

                        m_LureLockIcon[i].SetActive(false);
                    }
                    else
                    {
                        // A slot with level 0 gets the "_lock" sprite and loses its collider so it
                        // cannot be tapped. Its lock icon shows the buy sprite.
                        m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2") + "_lock" );
                        m_LureIcon[i].boxCollider.enabled = false;

                        m_LureLockIcon[i].SetActive(true);
                        m_LureLockIcon[i].GetComponent<tk2dSprite>().SetSprite("lure_equip_buy");
                    }
                }
                else
                {
                    // Slots outside the condition are flagged IsSpecificLook and never get the buy
                    // sprite, unlike slots that are merely unowned.
                    m_LureLockIcon[i].GetComponent<PushReleaseLure>().IsSpecificLook = true;
                    m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2") + "_lock");
                    m_LureIcon[i].boxCollider.enabled = false;

                    m_LureLockIcon[i].SetActive(true);
                }
            }

            // Frames are indexed by condition value, not icon slot. Frame i is unlocked only when
            // i equals the condition and getLureLv(i) is nonzero.
            for(int i = 0; i < m_LureFrame.Length; i++)
            {
                if (i == mission && Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0) m_LureFrame[i].SetSprite("lure_equip_" + (i).ToString("D2"));
                else m_LureFrame[i].SetSprite("lure_equip_" + (i).ToString("D2") + "_lock");
            }
        }
        else
        {
            //通常時
            for(int i = 0; i < m_LureIcon.Length; i++)
            {
                //ルアーレベル確認
                if(Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0)
                {
                    m_LureIcon[i].SetSprite("lure_icon"+(i).ToString("D2"));
                    m_LureLockIcon[i].SetActive(false);

                    m_LureIcon[i].boxCollider.enabled = true;
                }
                else
                {
                    m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2") + "_lock" );
                    m_LureLockIcon[i].SetActive(true);

                    m_LureIcon[i].boxCollider.enabled = false;
                    m_LureLockIcon[i].GetComponent<tk2dSprite>().SetSprite("lure_equip_buy");
                }
            }
        }
    }

    /// <summary>
    /// Moves the cursor exactly as EquipWindowSetUp does, but to a given slot. It changes neither
    /// mState nor the equipped lure.
    /// </summary>
    public void tutorialChangeLureSerectCursor(int lureNum)
    {
        string level = "Icon_" + lureNum.ToString();
        Transform recLure = m_LureEquip.transform.Find(level);

        m_SelectCursor.transform.localPosition = new Vector3(recLure.localPosition.x,
                    recLure.localPosition.y,
                    m_SelectCursor.transform.localPosition.z);
    }
                                   
    /// <summary>
    /// 装備ボタンアニメーション開始
    /// </summary>
    public void startButtonAnimation()
    {
        // Presses during an open or close animation are ignored, so the state can only leave
        // Animation through the end listeners.
        if ( mState == State.Animation ) {
            return;
        }
        
        if ( mState == State.Close ) {
            ///今のギアを入れておく
            mEquipOpenLureIndex = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
            startLureEquipButtonOpenAnimation( );
        } else if(mState == State.Open) {
            startLureEquipButtonCloseAnimation();
        }

        // Set after either animation starts; OnEndShowAnimation or OnEndHideAnimation later
        // replaces it with Open or Close.
        mState = State.Animation;
    }

    /// <summary>
    /// ルアーセットを変更したかの確認用
    /// </summary>
    public void startLureEquipButtonCloseAnimation( )
    {
        // Whatever the player has equipped at close time, set elsewhere while the panel is open.
        int newLureIndex = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

        // When the lure is unchanged the model is left alone and only the touch and close
        // animation steps run.
        if (mEquipOpenLureIndex != newLureIndex)
        {
            // The line is parked under SummaryLure while old clones are destroyed. It is
            // reattached only after the new clone is assigned to CurrentEquipLure.
            m_Line.transform.parent = Singleton<PlayerManager>.Instance.SummaryLure.transform;

            // Instantiated copies carry Unity's "(Clone)" suffix, so lure 3 is looked up as
            // "bass_lure03(Clone)".
            if( m_LureModel.transform.Find("bass_lure" + mEquipOpenLureIndex.ToString("D2") + "(Clone)") != null )
            {
                GameObject delGameObject;
                delGameObject = m_LureModel.transform.Find("bass_lure" + mEquipOpenLureIndex.ToString("D2") + "(Clone)").gameObject;
                Destroy( delGameObject );
            }
            else
            {
                // If the expected clone is missing, every "bass_lure00(Clone)" to
                // "bass_lure09(Clone)" under m_LureModel is destroyed instead.
                for( int i = 0; i < 10; ++i )
                {
                    if( m_LureModel.transform.Find("bass_lure" + i.ToString("D2") + "(Clone)") != null )
                    {
                        GameObject delGameObject;
                        delGameObject = m_LureModel.transform.Find("bass_lure" + i.ToString("D2") + "(Clone)").gameObject;
                        Destroy( delGameObject );
                    }    
                }
            }

            string path;
            // Prefabs are loaded from a Resources folder "Lure" with the same two-digit naming,
            // e.g. "Lure/bass_lure05".
            path = "Lure/bass_lure" + newLureIndex.ToString("D2");

            GameObject tempLure;

            // ゲームオブジェクトを生成
            tempLure = ( GameObject )Instantiate( ( GameObject )Resources.Load<GameObject>(path), Vector3.zero, Quaternion.Euler( 0, 0, 0 ) );
            // Reparenting and then zeroing local position and rotation puts the new model exactly
            // at m_LureModel's origin.
            tempLure.transform.parent = m_LureModel.transform;
            tempLure.transform.localPosition = Vector3.zero;
            tempLure.transform.localRotation = Quaternion.Euler( 0, 0, 0 );
            // Assigned before the line is reattached to CurrentEquipLureRoot on the next line.
            Singleton<PlayerManager>.Instance.CurrentEquipLure = tempLure;
            m_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;

            // Only this lure type has the two swisher parts wired into LureAction. For every other
            // type both references are cleared.
            if( Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.DoublesAcmeShah )
            {
                m_LureAction.DoubleSwisher0 = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.Find("body/swisher_0").gameObject;
                m_LureAction.DoubleSwisher1 = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.Find("body/swisher_1").gameObject;
            }
            else
            {
                m_LureAction.DoubleSwisher0 = null;
                m_LureAction.DoubleSwisher1 = null;
            }

			// The appeal-range collider is attached only when debug mode and the collider display
			// flag are both on.
			if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp) {
				m_BassLure.setAppealRangeCollider (tempLure);
			}
        }

        // The touch cover's button and the back-touch area are disabled as soon as closing starts.
        // OnEndShowAnimation is the only place shown that re-enables them.
        m_TouchCover.GetComponent<tk2dButton>().enabled = false;
        m_TouchBackButton.SetActive(false);

        FallBouncingAnimation bounce = m_CloseButton.GetComponent<FallBouncingAnimation>();
        AutoScalePosition autoScale = m_CloseButton.GetComponent<AutoScalePosition>();

        // The close bounce plays only when both components are present, scaled by
        // AutoScalePosition.Scale.
        if ( bounce && autoScale )
        {
            bounce.StartAnimation(autoScale.Scale);
        }
    }

	/// <summary>
	/// Randomizes the lure only in FreeFishing, or in a Mission or Tournament whose lure condition
	/// is ALL. The cursor and restricted icon refresh below run in every mode.
	/// </summary>
	public void RandomSelectEquipWindow(){
		//ミッションかトーナメント時はランダムを行わない
		if((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission &&
			Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL) ||
			(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
			 Singleton<GameManager>.Instance.GetTournamentData.lureCondition == GameManager.LureConditionType.ALL) ||
			Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{

			// Random.Range with int bounds excludes the maximum, so the result is 0 to
			// LureFastSelectRandomNum - 1.
			int randomLureType = UnityEngine.Random.Range(0,Bass3Define.LureFastSelectRandomNum);;

			mEquipOpenLureIndex = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

			// An unowned pick falls back to the previous index. For example, drawing 4 with level
			// 0 yields 3.
			randomLureType = (Singleton<GameManager>.Instance.PlayerData.getLureLv(randomLureType) == 0) ? randomLureType - 1 : randomLureType;

			// Same model swap as the close path. Here the new type is also written to the player,
			// because nothing else sets it.
			if (mEquipOpenLureIndex != randomLureType)
			{
				m_Line.transform.parent = Singleton<PlayerManager>.Instance.SummaryLure.transform;

				if( m_LureModel.transform.Find("bass_lure" + mEquipOpenLureIndex.ToString("D2") + "(Clone)") != null )
				{
					GameObject delGameObject;
					delGameObject = m_LureModel.transform.Find("bass_lure" + mEquipOpenLureIndex.ToString("D2") + "(Clone)").gameObject;
					Destroy( delGameObject );
				}
				else
				{
					for( int i = 0; i < 10; ++i )
					{
						if( m_LureModel.transform.Find("bass_lure" + i.ToString("D2") + "(Clone)") != null )
						{
							GameObject delGameObject;
							delGameObject = m_LureModel.transform.Find("bass_lure" + i.ToString("D2") + "(Clone)").gameObject;
							Destroy( delGameObject );
						}    
					}
				}

				Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)randomLureType;

				string path;
				path = "Lure/bass_lure" + randomLureType.ToString("D2");

				GameObject tempLure;

				// ゲームオブジェクトを生成
				tempLure = ( GameObject )Instantiate( ( GameObject )Resources.Load<GameObject>(path), Vector3.zero, Quaternion.Euler( 0, 0, 0 ) );
				tempLure.transform.parent = m_LureModel.transform;
				tempLure.transform.localPosition = Vector3.zero;
				tempLure.transform.localRotation = Quaternion.Euler( 0, 0, 0 );
				Singleton<PlayerManager>.Instance.CurrentEquipLure = tempLure;
				m_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;


				// Here the swisher wiring is keyed on index 1 rather than on the enum name.
				if(randomLureType == 1 )
				{
					m_LureAction.DoubleSwisher0 = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.Find("body/swisher_0").gameObject;
					m_LureAction.DoubleSwisher1 = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.Find("body/swisher_1").gameObject;
				}
				else
				{
					m_LureAction.DoubleSwisher0 = null;
					m_LureAction.DoubleSwisher1 = null;
				}

				if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp) {
					m_BassLure.setAppealRangeCollider (tempLure);
				}
			}
		}

		//プレイヤーが持つ現在装備中のルアーに合わす
		int lureType = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		// Runs whether or not a new lure was picked, so the cursor always follows the equipped
		// lure.
		string level = "Icon_" + lureType;
		Transform recLure = m_LureEquip.transform.Find(level);

		m_SelectCursor.transform.localPosition = new Vector3(recLure.localPosition.x,
															 recLure.localPosition.y,
															 m_SelectCursor.transform.localPosition.z);

		// Only the restricted layout is redrawn here; in unrestricted modes the icons keep their
		// previous sprites and colliders.
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission &&
			 Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL) ||
			(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
			 Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL))
		{
			int mission = 0;

			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission) mission = (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
			else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) mission = (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition;

			for (int i = 0; i < m_LureIcon.Length; ++i)
			{
				// Same two-slots-per-condition rule as EquipWindowSetUp, e.g. condition 1 allows
				// slots 2 and 3.
				if(i == (2 * mission) || 
				   i == (2 * mission) + 1)
				{
					//ルアーレベル確認
					if(Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0)
					{
						m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2"));
						m_LureLockIcon[i].SetActive(false);

						m_LureIcon[i].boxCollider.enabled = true;
					}
					else
					{
						m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2") + "_lock" );
						m_LureLockIcon[i].SetActive(true);

						m_LureLockIcon[i].GetComponent<tk2dSprite>().SetSprite("lure_equip_buy");
						m_LureIcon[i].boxCollider.enabled = false;
					}
				}
				else
				{
					m_LureIcon[i].SetSprite("lure_icon" + (i).ToString("D2") + "_lock");
					m_LureLockIcon[i].SetActive(true);

					m_LureLockIcon[i].GetComponent<PushReleaseLure>().IsSpecificLook = true;
					m_LureIcon[i].boxCollider.enabled = false;
				}
			}

			for(int i = 0; i < m_LureFrame.Length; i++)
			{
				if(i == mission && Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0) m_LureFrame[i].SetSprite("lure_equip_" + (i).ToString("D2"));
				else m_LureFrame[i].SetSprite("lure_equip_" + (i).ToString("D2") + "_lock");
			}
		}
	}

    /// <summary>
    /// Refreshes the panel after the purchase/upgrade end dialog. EquipWindowSetUp runs first so
    /// the newly leveled slot has its collider enabled before its icon is pressed.
    /// </summary>
    void CloseLureStrengtheningEndDialogGUI()
    {
        EquipWindowSetUp();

        // Level labels read "Lv" plus the level, e.g. "Lv2", and are hidden for level 0.
        for (int i = 0; i < m_LureLvText.Length; i++)
        {
            //数値の更新
            if (m_LureLvText[i]) m_LureLvText[i].text = "Lv" + Singleton<GameManager>.Instance.PlayerData.getLureLv(i);

            //レベルが一定以上あるならレベル表示を行う
            if (Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0) m_LureLvText[i].gameObject.SetActive(true);
            else m_LureLvText[i].gameObject.SetActive(false);
        }

        // Pressing the released slot's icon selects it through LureIconSelect, using the index
        // given via ReleaseIndex.
        m_LureIcon[mReleaseIndex].GetComponent<LureIconSelect>().pushLureIcon();

        //時間の増加が止まってたら元に戻す
        Singleton<StageFlow>.Instance.IsTimeTimer = true;

        m_BuyEndWindow.SetActive(false);
    }

    /// <summary>
    /// ボタン表示完了リスナー
    /// </summary>
    void OnEndShowAnimation()
    {
        // Completes opening: touch blocking becomes interactive, the back icon switches to its
        // "back" sprite, and presses are accepted again as Open.
        m_TouchCover.GetComponent<tk2dButton>().enabled = true;
        m_TouchBackButton.SetActive(true);
        m_PushBackIcon.SetSprite("frame_lure_equip_back");
        mState = State.Open;
    }

    /// <summary>
    /// ボタン表示開始
    /// </summary>
    void startLureEquipButtonOpenAnimation()
    {
        // Objects listed for hiding are deactivated while the panel is open; null entries are
        // skipped. OnEndHideAnimation reactivates the same list.
        for( int i = 0; i < m_HideEquipButtonPress.Length; ++i )
        {
            if( m_HideEquipButtonPress[i] )
            {
                m_HideEquipButtonPress[i].SetActive(false);
            }
        }

        // Level labels are refreshed on every open, because levels can change between openings.
        for (int i = 0; i < m_LureLvText.Length; i++)
        {
            //数値の更新
            if (m_LureLvText[i]) m_LureLvText[i].text = "Lv" + Singleton<GameManager>.Instance.PlayerData.getLureLv(i);

            //レベルが一定以上あるならレベル表示を行う
            if (Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0) m_LureLvText[i].gameObject.SetActive(true);
            else m_LureLvText[i].gameObject.SetActive(false);
        }

        //ボートGUIが見えているならルアー装備ボタンを押した時にバーチャルパッドを消す
        if(m_BoatGUI.activeSelf)Singleton<VirtualPad>.Instance.gameObject.SetActive(false);

        // タッチを遮断するカバーをOnに
        m_TouchCover.SetActive(true);

        // Same bounce as closing, but on the open button.
        FallBouncingAnimation bounce = m_OpenButton.GetComponent<FallBouncingAnimation>();
        AutoScalePosition autoScale = m_OpenButton.GetComponent<AutoScalePosition>();

        if ( bounce && autoScale )
        {
            bounce.StartAnimation(autoScale.Scale);
        }
    }

    /// <summary>
    /// ボタン閉じ完了リスナー
    /// </summary>
    void OnEndHideAnimation()
    {
        // Restores exactly the objects hidden in startLureEquipButtonOpenAnimation.
        for( int i = 0; i < m_HideEquipButtonPress.Length; ++i )
        {
            if( m_HideEquipButtonPress[i] )
            {
                m_HideEquipButtonPress[i].SetActive(true);
            }
        }

        //ボートGUIが見えているならバーチャルパッドを戻す
        if(m_BoatGUI.activeSelf)Singleton<VirtualPad>.Instance.gameObject.SetActive(true);

        // Reverts the back icon to its "push" sprite, undoing OnEndShowAnimation.
        m_PushBackIcon.SetSprite("frame_lure_equip_push");
        // タッチを遮断するカバーをOffに
        m_TouchCover.SetActive(false);
        // 状態を変更
        mState = State.Close;

        // 位置を初期化
        transform.AddLocalPositionX( m_CloseButton.transform.localPosition.x );
        m_CloseButton.transform.SetLocalPositionX( 0.0f );

        // チュートリアルだったら非表示にする
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial) {
            // In the tutorial the whole window is deactivated once closed.
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 装備押した時にGUI処理を行わない
    /// </summary>
    void PressedEquipButton()
    {
        // A plain toggle, so every press flips the flag; open and close presses must stay paired
        // to keep it in step with the panel.
        mCommonGUI.IsLureEquipGUI = !mCommonGUI.IsLureEquipGUI;
    }

    void closeCoinShortageWindow()
    {
        // Plays the button sound and returns from the coin-shortage window to the active buy
        // window.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_BuyActiveWindow.SetActive(true);
        m_BuyCoinshortWindow.SetActive(false);
    }

    /// <summary>
    /// Write-only; its value is read only via mReleaseIndex.
    /// </summary>
    public int ReleaseIndex
    {
        set{ mReleaseIndex = value;}
    }
}
