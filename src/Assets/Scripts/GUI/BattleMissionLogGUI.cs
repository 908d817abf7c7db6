/*
 * Shows the ranking log of a VS mission, both when paused and when the session ends on landing.
 * OpenBattleMissionLog stores the mode and activates the object, so OnEnable builds the view.
 * OnEnable hides the gameplay GUI and its camera and fills one row for each NPC plus one for the
 * player, with name, avatar and the two stats that fit the mission's condition type; units are
 * converted when CheckLanguage is true. It also loads the mission description. Pause mode offers
 * back and quit buttons, while landing mode offers OK and, after a clear, share.
 * CloseBattleMissionLog restores the hidden GUI; LoadMainMenu and TouchShareButton return to the
 * title, through an interstitial ad when one is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleMissionLogGUI : MonoBehaviour {

    /// <summary>
    /// Values index m_HideGameObject; CloseBattleMissionLog uses CameraFrame and EquipWindow to
    /// keep those two hidden while the boat camera is active.
    /// </summary>
    public enum HideGUI : int {
        Button = 0,
        VirtualPad,
        EquipWindow,
        TimeParent,
        CameraFrame,
        MissionGUI,
        NpcGetFishIconGUI,
        Num
    };

    /// <summary>
    /// Read by OnEnable, so it must be set through OpenBattleMissionLog before the object is
    /// activated.
    /// </summary>
    public enum OpenType : int {
        PauseState,
        LandingState
    };

    /// <summary>
    /// Row count handled by setActiveIndexText; each per-row text array and m_Result must hold at
    /// least this many elements.
    /// </summary>
    private const int MaxCharaNum = 3;

    [SerializeField]
    private GameObject m_BoatMoveGUI;
    [SerializeField]
    private GameObject m_CastingGUI;
    [SerializeField]
    private GameObject m_AnotherWindowCamera;
    [SerializeField]
    private GameObject m_CastingCamera;
    [SerializeField]
    private GameObject m_OkButton;
    [SerializeField]
    private GameObject m_QuitButton;
    [SerializeField]
    private GameObject m_BackButton;
    /// <summary>
    /// Hidden when opened in pause mode and reactivated by CloseBattleMissionLog, indexed by
    /// HideGUI.
    /// </summary>
    [SerializeField]
    private GameObject[] m_HideGameObject;
    /// <summary>
    /// Hidden when opened in landing mode; null entries are skipped.
    /// </summary>
    [SerializeField]
    private GameObject[] m_HideResultGUI;
    [SerializeField]
    private GameObject[] m_RankFrame;
	[SerializeField]
	private AutoTextSetter m_DescriptionText;
	[SerializeField]
	private tk2dSprite[] m_RankingFrame;	// 背景
	[SerializeField]
    private UnityEngine.UI.Text[] m_NameText;
    [SerializeField]
    private UnityEngine.UI.Text[] m_Index0_TypeA;
    [SerializeField]
    private UnityEngine.UI.Text[] m_Index0_TypeB;
    [SerializeField]
    private UnityEngine.UI.Text[] m_Index0_TypeC;
    [SerializeField]
    private UnityEngine.UI.Text[] m_UnitIndex0_TypeA;
    [SerializeField]
    private UnityEngine.UI.Text[] m_UnitIndex0_TypeB;
    [SerializeField]
    private UnityEngine.UI.Text[] m_UnitIndex0_TypeC;
    [SerializeField]
    private UnityEngine.UI.Text[] m_Index1;
    [SerializeField]
    private UnityEngine.UI.Text[] m_UnitIndex1;
    /// <summary>
    /// Per-row marker, shown only on the player's row in landing mode.
    /// </summary>
    [SerializeField]
    private GameObject[] m_Result;
    [SerializeField]
    private AutoTextSetter m_CategoryText0;
    [SerializeField]
    private AutoTextSetter m_CategoryText1;
    [SerializeField]
    [Tooltip("顔アバター切り替え用")]
    private tk2dSprite[] m_FaceTexture;
    //  アバター情報用
    [SerializeField]
    [Tooltip("服アバター切り替え用")]
    private tk2dSprite[] m_ClothesTexture;
    //   ---  ここまで  ---
    [SerializeField]
    private GameObject mShareButton;
    [SerializeField]
    private GameObject mShareMissionClear;
    /// <summary>
    /// The first ClearStarNum stars get the "on" sprite in landing mode and are shown only while
    /// sharing.
    /// </summary>
    [SerializeField]
    private tk2dSprite[] mShareMissionClearStar;
    const string onStarFileName = "e_star_on";

    /// <summary>
    /// Records whether the boat-move GUI or the casting GUI was visible when the log opened, so
    /// closing restores the same GUI and camera pair.
    /// </summary>
    private bool mIsActiveBoatMoveGUI;
    private OpenType mOpenType;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Set by LoadMainMenu when an interstitial was shown; the title loads only after
        // GameManager reports the ad closed, and a new ad is requested first.
        if( mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial ) {
            mCloseInterstitialFlag = false;
            Singleton<GameManager>.Instance.RequestInterstitial();
            Singleton<GameManager>.Instance.LoadGameToTitle();
        }
	}

    //  @param  isActive    テキストを表示するかどうか
    private void setActiveIndexText( bool isActive ) {
        for( int i = 0; i < MaxCharaNum; ++i ) {
            m_Index0_TypeA[i].gameObject.SetActive( isActive );
            m_Index0_TypeB[i].gameObject.SetActive( isActive );
            m_Index0_TypeC[i].gameObject.SetActive( isActive );
            m_UnitIndex0_TypeA[i].gameObject.SetActive( isActive );
            m_UnitIndex0_TypeB[i].gameObject.SetActive( isActive );
            m_UnitIndex0_TypeC[i].gameObject.SetActive( isActive );
            m_Index1[i].gameObject.SetActive( isActive );
            m_UnitIndex1[i].gameObject.SetActive( isActive );
			m_Result[i].gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Divides by Bass3Define.OneLbs only when CheckLanguage is true, then formats with two
    /// decimals; for example 1234.5 with the check false gives "1234.50".
    /// </summary>
    private string UnitConvertGramToLbs( float gram ) {
        if( Singleton<GameManager>.Instance.CheckLanguage() ) {
            gram /= Bass3Define.OneLbs;
        }
        return gram.ToString("F2");
    }

    /// <summary>
    /// Same rule as the weight conversion, dividing by Bass3Define.OneInch when CheckLanguage is
    /// true and formatting with two decimals.
    /// </summary>
    private string UnitConvertCentimeterToInch( float centimeter ) {
        if( Singleton<GameManager>.Instance.CheckLanguage() ) {
            centimeter /= Bass3Define.OneInch;
        }
        return centimeter.ToString("F2");
    }

    /// <summary>
    /// Picks two columns per condition type. Weight types show total and max weight in TypeA,
    /// length types show length and weight in TypeB, and count types show fish count in TypeC,
    /// which has no unit, with max weight. Unit labels follow the same CheckLanguage test as the
    /// conversions, so number and unit always agree. Any other condition type leaves the row's
    /// values hidden and the category headings unchanged.
    /// </summary>
    private void setIndexParam( GameManager.VSMissionFishLogStatus status, int index ) {
        switch( Singleton<GameManager>.Instance.GetMissionInformation.conditionType ) {
            case GameManager.ConditionType.VS_MaxWeight:
            case GameManager.ConditionType.VS_SpeedFishingWeight:
                m_CategoryText0.setTextFileName("common/total_weight", 0);
                m_CategoryText1.setTextFileName("common/max_weight", 0);

                m_Index0_TypeA[index].text = UnitConvertGramToLbs(status.totalWeight);
                if (Singleton<GameManager>.Instance.CheckLanguage()) {
                    m_UnitIndex0_TypeA[index].text = Bass3Define.WeightUnit_en;
                } else {
                    m_UnitIndex0_TypeA[index].text = Bass3Define.WeightUnit_jp;
                }
                m_Index0_TypeA[index].gameObject.SetActive(true);
                m_UnitIndex0_TypeA[index].gameObject.SetActive(true);
                m_Index1[index].text = UnitConvertGramToLbs(status.maxWeight);
                if (Singleton<GameManager>.Instance.CheckLanguage()) {
                    m_UnitIndex1[index].text = Bass3Define.WeightUnit_en;
                } else {
                    m_UnitIndex1[index].text = Bass3Define.WeightUnit_jp;
                }
                m_Index1[index].gameObject.SetActive(true);
                m_UnitIndex1[index].gameObject.SetActive(true);
                break;
            case GameManager.ConditionType.VS_MaxLength:
            case GameManager.ConditionType.VS_SpeedFishingLength:
                m_CategoryText0.setTextFileName( "common/length", 0 );
                m_CategoryText1.setTextFileName( "common/weight", 0 );

                m_Index0_TypeB[index].text = UnitConvertCentimeterToInch( status.maxLength );
                if (Singleton<GameManager>.Instance.CheckLanguage()) {
                    m_UnitIndex0_TypeB[index].text = Bass3Define.LengthUnit_en;
                } else {
                    m_UnitIndex0_TypeB[index].text = Bass3Define.LengthUnit_jp;
                }
                m_Index0_TypeB[index].gameObject.SetActive( true );
                m_UnitIndex0_TypeB[index].gameObject.SetActive( true );
                m_Index1[index].text = UnitConvertGramToLbs( status.weight );
                if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
                    m_UnitIndex1[index].text = Bass3Define.WeightUnit_en;
                } else {
                    m_UnitIndex1[index].text = Bass3Define.WeightUnit_jp;
                }
                m_Index1[index].gameObject.SetActive( true );
                m_UnitIndex1[index].gameObject.SetActive( true );
                break;
            case GameManager.ConditionType.VS_FishNum:
            case GameManager.ConditionType.VS_SpeedFishingNum:
                m_CategoryText0.setTextFileName( "common/num", 0 );
                m_CategoryText1.setTextFileName( "common/max_weight", 0 );
                
                m_Index0_TypeC[index].text = status.fishNum.ToString();
                m_Index0_TypeC[index].gameObject.SetActive( true );
                m_Index1[index].text = UnitConvertGramToLbs( status.maxWeight );
                if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
                    m_UnitIndex1[index].text = Bass3Define.WeightUnit_en;
                } else {
                    m_UnitIndex1[index].text = Bass3Define.WeightUnit_jp;
                }
                m_Index1[index].gameObject.SetActive( true );
                m_UnitIndex1[index].gameObject.SetActive( true );
                break;
        }
    }

    /// <summary>
    /// Builds the whole view each time the object becomes active, using mOpenType set just before.
    /// </summary>
    void OnEnable() {
        // 数値のテキスト初期化
        setActiveIndexText( false );

        if( mOpenType == OpenType.PauseState ) {
            m_OkButton.SetActive( false );
            m_BackButton.SetActive( true );
            m_QuitButton.SetActive( true );
            mShareButton.SetActive( false );
            mShareMissionClear.SetActive( false );
            for( int i = 0; i < mShareMissionClearStar.Length; ++i ) {
                mShareMissionClearStar[i].gameObject.SetActive( false );
            }
        } else {
            m_OkButton.SetActive( true );
            m_BackButton.SetActive( false );
            m_QuitButton.SetActive( false );
            // The OK button's x position depends on whether any star was earned and is multiplied
            // by the horizontal resolution scale.
            float fScale = Singleton<AppInfo>.Instance.ResolutionScale.x;
            if( Singleton<GameManager>.Instance.ClearStarNum != 0 ) {
                mShareButton.SetActive( true );
                m_OkButton.transform.SetLocalPositionX( Bass3Define.MissionClearOkButtonPos * fScale );
            } else {
                mShareButton.SetActive( false );
                m_OkButton.transform.SetLocalPositionX( Bass3Define.MissionFailedOkButtonPos * fScale );
            }

            // Star i is lit for i from 0 to ClearStarNum minus 1, so ClearStarNum must not exceed
            // the star array length.
            for( int i = 0; i < Singleton<GameManager>.Instance.ClearStarNum; ++i ) {
                mShareMissionClearStar[i].SetSprite( onStarFileName );
            }
        }

        // Whichever of the boat-move GUI or the casting GUI is visible gets hidden with its
        // camera; mIsActiveBoatMoveGUI lets CloseBattleMissionLog undo exactly that.
        if( m_BoatMoveGUI.activeSelf ) {
            mIsActiveBoatMoveGUI = true;
            m_BoatMoveGUI.SetActive( false );
            m_AnotherWindowCamera.SetActive( false );
        } else {
            mIsActiveBoatMoveGUI = false;
            m_CastingGUI.SetActive( false );
            m_CastingCamera.SetActive( false );
        }

        if( mOpenType == OpenType.PauseState ) {
            for( int i = 0;i < m_HideGameObject.Length;i++ ) {
                m_HideGameObject[i].SetActive( false );
            }
        } else {
            for( int i = 0; i < m_HideResultGUI.Length; ++i ) {
                if ( m_HideResultGUI[i] ) {
                    m_HideResultGUI[i].SetActive( false );
                }
            }

            // Landing mode also stops the player's reel-in.
            Singleton<PlayerManager>.Instance.Player.ReelIn = false;
        }

        MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
        // 表示しているランク数
        for( int i = 0; i < m_RankFrame.Length; ++i ) {
            m_RankFrame[i].SetActive( false );
        }
        // 参加人数分のランク枠を表示
        for( int i = 0; i < info.npcDataNum.Length + 1; ++i ) {
            m_RankFrame[i].SetActive( true );
        }

        GameManager.VSMissionFishLogStatus fishLogResult;
        int resultIndex = 0;
        // ミッションの種類別にテキストを作成
        for ( int i = 0; i < info.npcDataNum.Length + 1 ; ++i ) {
            fishLogResult = Singleton<GameManager>.Instance.getFishLogStatus( i );

            if ( fishLogResult.playerFlag ) {
                if ( mOpenType == OpenType.LandingState ) {
                    m_Result[i].SetActive( true );
                    resultIndex = i;
                }
				m_RankingFrame[ i ].SetSprite( "list_line_pl" );
                m_NameText[i].text = fishLogResult.name;
                m_FaceTexture[ i ].SetSprite( fishLogResult.faceIconPass );
                m_ClothesTexture[ i ].SetSprite( fishLogResult.clothesIconPass );
            } else {
				m_RankingFrame[ i ].SetSprite( "list_line" );
                m_NameText[i].text = AutoTextSetter.GetLocalizationText( fishLogResult.name );
                m_FaceTexture[ i ].SetSprite( fishLogResult.faceIconPass );
                m_ClothesTexture[ i ].SetSprite( fishLogResult.clothesIconPass );
            }

            setIndexParam( fishLogResult, i );
        }

        // 勝敗を表示
        if( mOpenType == OpenType.LandingState && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && Singleton<GameManager>.Instance.IsTimeUpFlag ) {
            switch( Singleton<GameManager>.Instance.GetMissionInformation.conditionType ) {
                case GameManager.ConditionType.VS_SpeedFishingNum:
                case GameManager.ConditionType.VS_SpeedFishingWeight:
                case GameManager.ConditionType.VS_SpeedFishingLength:
                    m_Result[resultIndex].SetActive( false );
                    break;
                default:
                    break;
            }
        }

        // The description key joins the stage name for the course type with the mission number
        // padded to two digits, so mission 7 gives "07". When CheckLanguage is false and the
        // language is not Japanese, Bass3Define.ChangeText is appended.
        string stageFlieName = Bass3Define.StageNameTbl[ ( int )Singleton<GameManager>.Instance.getCourseType() ];
        string missionNumber = Singleton<GameManager>.Instance.MissionNum.ToString("D2");
        if ( !Singleton<GameManager>.Instance.CheckLanguage() ) {
            if ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ) {
                m_DescriptionText.setTextFileName( "mission/" + stageFlieName + "_mission_" + missionNumber, 0 );
            } else {
                m_DescriptionText.setTextFileName( "mission/" + stageFlieName + "_mission_" + missionNumber + Bass3Define.ChangeText, 0 );
            }
        } else {
            m_DescriptionText.setTextFileName( "mission/" + stageFlieName + "_mission_" + missionNumber, 0 );
        }
    }

    /// <summary>
    /// The type is stored before SetActive(true) because OnEnable runs during activation; if the
    /// object is already active, OnEnable does not run again and the view is not rebuilt.
    /// </summary>
    public void OpenBattleMissionLog( OpenType openType ) {
        mOpenType = openType;
        this.gameObject.SetActive( true );
    }

    //  戻るボタンを押したとき
    private void CloseBattleMissionLog() {
        Time.timeScale = 1;
        this.gameObject.SetActive( false );

        if( mIsActiveBoatMoveGUI ) {
            m_BoatMoveGUI.SetActive( true );
            m_AnotherWindowCamera.SetActive( true );
        } else {
            m_CastingGUI.SetActive( true );
            m_CastingCamera.SetActive( true );
        }

      
        for ( int i = 0; i < m_HideGameObject.Length; ++i ) {
            if ( Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera )) {
                if ( i == (int)HideGUI.CameraFrame || i == (int)HideGUI.EquipWindow ) {
                    m_HideGameObject[i].SetActive( false );
                } else {
                    m_HideGameObject[i].SetActive( true );
                }
            }else {
                m_HideGameObject[i].SetActive( true );
            }
        }

        Singleton<GameManager>.Instance.NpcPauseFlag = true;
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
    }

    //  メインメニューに戻る
    private void LoadMainMenu() {
        // インタースティシャル広告がロードされていたら
        if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded ) {
            // インタースティシャル広告が閉じたフラグをオンにする
            mCloseInterstitialFlag = true;
            // インタースティシャル広告を表示
            AdMobInterstitialManager.Instance.show( false );
        } else {
            Singleton<GameManager>.Instance.LoadGameToTitle();
        }
    }

    //シェアボタンを押した時
    private IEnumerator TouchShareButton() {
        mShareMissionClear.SetActive( true );
        for( int i = 0; i < mShareMissionClearStar.Length; ++i ) {
            mShareMissionClearStar[i].gameObject.SetActive( true );
        }
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mShareButton.SetActive(false);
        m_OkButton.SetActive( false );
        // シェア文章を添えてイベント画像を送る
        Singleton<GameManager>.Instance.ShareAction();
        //シェアボタンを押した後に2秒待ってから処理する(ユーザーがシェアボタンを押した後にtwitterへの画面に反映するまでに時間がかかる為消さないで下さい)
        yield return new WaitForSeconds(2.0f);
        mShareButton.SetActive(false);
        m_OkButton.SetActive( false );
        mShareMissionClear.SetActive( false );
        for( int i = 0; i < mShareMissionClearStar.Length; ++i ) {
            mShareMissionClearStar[i].gameObject.SetActive( false );
        }
        Singleton<GameManager>.Instance.ClearStarNum = 0;

        LoadMainMenu();
    }

    bool mCloseInterstitialFlag;		//インタースティシャル広告が消えたフラグ
}
