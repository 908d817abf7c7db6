/*
 * Fills one profile panel with either the local player's data or a record picked from a ranking
 * list, then hides it again and hands control back to the screen that opened it. Each opener
 * activates the panel and writes name, rank, level, bass weights, mission counts, trophy counts
 * and icons into the serialized UI fields. It also records the caller in m_OpenFromAnywhere.
 * Closing starts in closeProfileGUI, which either opens a rectangle display and waits for
 * closeRectangle, or closes at once. Both paths end in CloseProfile, which reactivates the caller
 * and clears the GameManager profile buffers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileGUI : MonoBehaviour
{

    /// <summary>
    /// Ranking records pack each tournament's trophies into one int: gold counts in millions,
    /// silver in thousands, bronze in the last three digits. These divisors unpack them in the
    /// three ranking openers.
    /// </summary>
    private const int GOLDNUM = 1000000;
    private const int SILVERNUM = 1000;

    [SerializeField]
    private Text m_PlayerName;
    [SerializeField]
    private AutoTextSetter m_RankText;
    [SerializeField]
    private Text m_LargeBassMaxWeightText;
    [SerializeField]
    private Text m_LargeBassMonsterSizeNumText;
    [SerializeField]
    private Text m_SmallBassMaxWeightText;
    [SerializeField]
    private Text m_SmallBassMonsterSizeNumText;
    [SerializeField]
    private Text m_MissionClearNum;
    [SerializeField]
    private Text m_MissionStarNum;
    [SerializeField]
    private GameObject m_MainMenuGUI;

    [SerializeField]
    private Text[] m_GoldTrophyNum;
    [SerializeField]
    private Text[] m_SilverTrophyNum;
    [SerializeField]
    private Text[] m_BronzeTrophyNum;

    // ** 他人・ランキングのプロフィールを見る場合に使用 **
    private string m_RankingName;

    // ** プロフィールにどこからアクセスしたかの判定用 **
    public enum OpenProfileNum
    {
        Profile = 0,
        MissionRanking,
        LMBMonsterRanking,
        SMBMonsterRanking,
        TrophyRanking,
        WeeklyRanking,
        AllRanking,
		TournamentRankingTotalWeight,
		TournamentRankingFishNum,
		TournamentRankingMaxLength,
        EventRanking,
        ExpWeeklyRanking,
        AllExpRanking,
    };
    /// <summary>
    /// CloseProfile uses this to decide which screen to reactivate. Every opener sets it, and Awake
    /// and openProfileGUI() reset it to Profile. While it is Profile, Update keeps the name field
    /// live.
    /// </summary>
    private OpenProfileNum m_OpenFromAnywhere = OpenProfileNum.Profile;

    [SerializeField]
    private MissionRankingGUI m_MissionRankingGUI;
    [SerializeField]
    private GameObject m_ButtonNameEdit;
    [SerializeField]
    private TextInput m_TextInput;
    [SerializeField]
    private LMBMonsterRankingGUI m_LMBMonsterRankingGUI;
    [SerializeField]
    private SMBMonsterRankingGUI m_SMBMonsterRankingGUI;
    [SerializeField]
    private TrophyRankingGUI m_TrophyRankingGUI;
    [SerializeField]
    private BigFishWeeklyRankingGUI m_BigFishWeeklyRankingGUI;
    [SerializeField]
    private BigFishAllRankingGUI m_BigFishAllRankingGUI;
    [SerializeField]
	private TournamentRankingTotalWeightGUI m_TournamentRankingTotalWeightGUI;
    [SerializeField]
	private TournamentRankingFishNumGUI m_TournamentRankingFishNumGUI;
    [SerializeField]
	private TournamentRankingMaxLengthGUI m_TournamentRankingMaxLengthGUI;
    [SerializeField]
    private tk2dSprite m_ProfilePlayerIcon;
    [SerializeField]
    private tk2dSprite m_ClothesIcon;
    [SerializeField]
    private EventRankingGUI m_EventRankingGUI;
    [SerializeField]
    private Text m_RankLv;
    [SerializeField]
    private Text m_RankExpNum;

    [SerializeField]
    private tk2dSprite mBackRectangle;

    [SerializeField] private Canvas mCanvas;

    [SerializeField]
    private AllExpRankingGUI m_AllExpRankingGUI;
    [SerializeField]
    private WeeklyExpRankingGUI m_WeeklyExpRankingGUI;

    [SerializeField]
    private GameObject mContent;

    [SerializeField]
    private RawImage[] mDrawTournamentIcon;
    [SerializeField]
    private Texture[] mLanguageTexture_jp;
    [SerializeField]
    private Texture[] mLanguageTexture_en;

    /// <summary>
    /// Update records the content's y here while no back-key window is open, and restores it every
    /// frame while one is.
    /// </summary>
    private float mSaveContentPosY;

    [SerializeField]
    private AutoTextSetter mLMBMaxWeightUnitText;
    [SerializeField]
    private AutoTextSetter mSMBMaxWeightUnitText;


    /// <summary>
    /// Shows the player's name and picks each tournament icon texture by language.
    /// mLanguageTexture_jp and mLanguageTexture_en are indexed in step with mDrawTournamentIcon, so
    /// each must be at least as long or the loop throws. The content then scrolls back to local y
    /// 0.
    /// </summary>
    void Awake ()
    {
        // ** プレイヤーの名前をセット **
        m_PlayerName.text = Singleton<GameManager>.Instance.PlayerData.Name;
        m_OpenFromAnywhere = OpenProfileNum.Profile;

        //画像差し替え
        for (int index = 0; index < mDrawTournamentIcon.Length; index++)
        {
            if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                mDrawTournamentIcon[index].texture = mLanguageTexture_jp[index];
            }else{
                mDrawTournamentIcon[index].texture = mLanguageTexture_en[index];
            }
        }

        mContent.transform.SetLocalPositionY(0f);
    }
	/// <summary>
	/// Shows the local player's own data. Hiding the back rectangle and clearing OpenRectangleFlag
	/// lets the next closeProfileGUI open the rectangle again. Unlike the ranking openers, this one
	/// enables name editing.
	/// </summary>
	public void openProfileGUI(){
		gameObject.SetActive(true);

		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;

		m_OpenFromAnywhere = OpenProfileNum.Profile;

        m_PlayerName.text = Singleton<GameManager>.Instance.PlayerData.Name;
        m_RankLv.text = "LV " + Singleton<GameManager>.Instance.PlayerData.LV.ToString();
        m_RankExpNum.text = Singleton<GameManager>.Instance.PlayerData.EXP.ToString();
        // The rank is zero-padded to two digits to build the text key, e.g. rank 3 gives
        // common/player_rank_03.
        m_RankText.setTextFileName ("common/player_rank_" + ((int)Singleton<GameManager>.Instance.PlayerData.PlayerRank).ToString ("D2"));

        // Index 0 feeds the LargeBass fields and index 1 the SmallBass fields. When CheckLanguage
        // is true, the weight is divided by Bass3Define.OneLbs and the unit key stays
        // common/weight_unit. When it is false, the raw weight is shown, and the unit key switches
        // to common/weight_unit_jp for any language but Japanese.
        float weight = Singleton<GameManager>.Instance.getMaxWeight(0);
        mLMBMaxWeightUnitText.setTextFileName("common/weight_unit");
        if (Singleton<GameManager>.Instance.CheckLanguage())
        {
            weight = weight / Bass3Define.OneLbs;
        }
        else
        {
            if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
            {
                mLMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
            }
        }
		// F2 keeps two decimals, e.g. 2.5 shows as 2.50.
		m_LargeBassMaxWeightText.text = weight.ToString ("F2");
		m_LargeBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.monsterSizeFishing (0).ToString ();

        weight = Singleton<GameManager>.Instance.getMaxWeight(1);
        mSMBMaxWeightUnitText.setTextFileName("common/weight_unit");
        if (Singleton<GameManager>.Instance.CheckLanguage())
        {
            weight = weight / Bass3Define.OneLbs;
        }
        else
        {
            if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
            {
                mSMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
            }
        }
        m_SmallBassMaxWeightText.text = weight.ToString ("F2");
		m_SmallBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.monsterSizeFishing (1).ToString ();
		
		m_MissionClearNum.text = Singleton<GameManager>.Instance.getMissionClearNum ().ToString ();
		m_MissionStarNum.text = Singleton<GameManager>.Instance.getSumStarNum ().ToString ();


		// Each of the three trophy Text arrays must hold at least Bass3Define.TournamentNum
		// entries. For the own profile, GameManager supplies the counts already separated per
		// medal.
		for(int  i = 0; i < Bass3Define.TournamentNum; i++){
			m_GoldTrophyNum[i].text = Singleton<GameManager>.Instance.getGoldTrophyNum (i).ToString ();
			m_SilverTrophyNum[i].text = Singleton<GameManager>.Instance.getSilverTrophyNum (i).ToString ();
			m_BronzeTrophyNum[i].text = Singleton<GameManager>.Instance.getBronzeTrophyNum (i).ToString ();
		}
		
		// Name editing is offered only on the own profile; the ranking openers turn both of these
		// off again.
		m_ButtonNameEdit.SetActive (true);
		m_TextInput.SetUpDateFlag (true);
		// Face and clothes IDs are padded to three digits to form sprite names, e.g. face 7 gives
		// icon_l_character007.
		m_ProfilePlayerIcon.SetSprite( "icon_l_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3") );
		m_ClothesIcon.SetSprite( "icon_l_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3") );
	}
    /// <summary>
    /// A rectangle is opened only when none is open yet and neither IsAdNoDisplay nor
    /// InterstitialSkip is set. In that case the canvas is hidden, InterstitialCounter rises by
    /// one, and closeRectangle is registered with TormeToRectangle to be sent back to this object.
    /// The panel stays active until then. Otherwise the panel deactivates and returns to its caller
    /// immediately.
    /// </summary>
    private void closeProfileGUI()
    {
        if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay && !Singleton<GameGUIManager>.Instance.InterstitialSkip)
        {
            Singleton<GameManager>.Instance.OpenRectangleFlag = true;
            Singleton<GameManager>.Instance.OpenRectangle();
            // The back rectangle is shown only when TormeToRectangle reports no display of its
            // own.
            if(!TormeToRectangle.Instance.IsDisplay) {
                mBackRectangle.gameObject.SetActive(true);
            }
            mCanvas.gameObject.SetActive( false );
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
            TormeToRectangle.Instance.SetSendObject(this.gameObject, "closeRectangle");
            Singleton<GameGUIManager>.Instance.InterstitialCounter++;
        }
        else
        {
            this.gameObject.SetActive(false);
            CloseProfile();
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }
    }

    /// <summary>
    /// Finishes the delayed close by undoing what closeProfileGUI set up: back rectangle off,
    /// canvas on. It then closes the rectangle through GameManager and returns to the caller, like
    /// the immediate path.
    /// </summary>
    private void closeRectangle()
    {
        mBackRectangle.gameObject.SetActive(false);
        mCanvas.gameObject.SetActive( true );
        this.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.CloseRectangle();
        CloseProfile();
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    /// <summary>
    /// Reactivates whatever opened the profile: the main menu for Profile, otherwise the matching
    /// ranking GUI's CloseProfile. The buffer clearing below runs after every case.
    /// </summary>
    private void CloseProfile()
    {
        switch (m_OpenFromAnywhere)
        {
            case OpenProfileNum.Profile:
                m_MainMenuGUI.SetActive(true);
                break;
            case OpenProfileNum.MissionRanking:
                m_MissionRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.LMBMonsterRanking:
                m_LMBMonsterRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.SMBMonsterRanking:
                m_SMBMonsterRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.TrophyRanking:
                m_TrophyRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.WeeklyRanking:
                m_BigFishWeeklyRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.AllRanking:
                m_BigFishAllRankingGUI.CloseProfile();
                break;
			case OpenProfileNum.TournamentRankingTotalWeight:
				m_TournamentRankingTotalWeightGUI.CloseProfile();
				break;
			case OpenProfileNum.TournamentRankingFishNum:
				m_TournamentRankingFishNumGUI.CloseProfile();
				break;
			case OpenProfileNum.TournamentRankingMaxLength:
				m_TournamentRankingMaxLengthGUI.CloseProfile();
				break;
            case OpenProfileNum.EventRanking:
                m_EventRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.AllExpRanking:
                m_AllExpRankingGUI.CloseProfile();
                break;
            case OpenProfileNum.ExpWeeklyRanking:
                m_WeeklyExpRankingGUI.CloseProfile();
                break;
        }

        // 日付切り替えが来た時用のバッファクリア
        Singleton<GameManager>.Instance.WeeklySelectProfile.Initialize();
        Singleton<GameManager>.Instance.SelectProfile.Initialize();
        Singleton<GameManager>.Instance.SelectProfileWeekly.Initialize();
    }
	/// <summary>
	/// Shows the record at SelectProfile[index], so index must fall inside that buffer. Name
	/// editing is disabled here. Index 25 shows the player's own profile instead, through
	/// openProfileGUI().
	/// </summary>
	public void openProfileGUI( int index, OpenProfileNum openProfileNum ){
		gameObject.SetActive(true);

        mBackRectangle.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.OpenRectangleFlag = false;

        if ( index != 25 ){
			m_OpenFromAnywhere = openProfileNum;
			// The record's name is kept in m_RankingName and written to the name field after the
			// stats are filled.
			m_RankingName = Singleton<GameManager>.Instance.SelectProfile[index].mName;

            m_RankLv.text = "Lv " + Singleton<GameManager>.Instance.SelectProfile[index].mLv.ToString();
            m_RankExpNum.text = Singleton<GameManager>.Instance.SelectProfile[index].mExp.ToString();
            m_RankText.setTextFileName("common/player_rank_" + Singleton<GameManager>.Instance.SelectProfile[index].mRank.ToString("D2"));
        
            float weight = Singleton<GameManager>.Instance.SelectProfile[index].mLMBmaxWeight;
            mLMBMaxWeightUnitText.setTextFileName("common/weight_unit");
            if (Singleton<GameManager>.Instance.CheckLanguage())
            {
                weight = weight / Bass3Define.OneLbs;
            }
            else
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    mLMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
                }
            }
			m_LargeBassMaxWeightText.text = weight.ToString ("F2");
			m_LargeBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.SelectProfile[index].mLMBmonsterNum.ToString ();

			weight = Singleton<GameManager>.Instance.SelectProfile[index].mSMBmaxWeight;
            mSMBMaxWeightUnitText.setTextFileName("common/weight_unit");
            if (Singleton<GameManager>.Instance.CheckLanguage())
            {
                weight = weight / Bass3Define.OneLbs;
            }
            else
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    mSMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
                }
            }
			m_SmallBassMaxWeightText.text = weight.ToString ("F2");
			m_SmallBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.SelectProfile[index].mSMBmonsterNum.ToString ();

			m_MissionClearNum.text = Singleton<GameManager>.Instance.SelectProfile[index].mMissionClearNum.ToString ();
			m_MissionStarNum.text = Singleton<GameManager>.Instance.SelectProfile[index].mMissionStarNum.ToString ();

			int GoldNum = 0;
			int SilverNum = 0;
			int BronzeNum = 0;

			for(int i = 0; i < Bass3Define.TournamentNum; i++){
				// Unpacks the packed count. For example, 2003004 gives gold 2003004 / 1000000 = 2,
				// silver (2003004 - 2000000) / 1000 = 3, and bronze 2003004 % 1000 = 4.
				int GoldNumTmp = Singleton<GameManager>.Instance.SelectProfile [index].mTournamentTrophyNum [i] / GOLDNUM;
				int SilverNumTmp = (Singleton<GameManager>.Instance.SelectProfile [index].mTournamentTrophyNum [i] - GoldNumTmp * GOLDNUM) / SILVERNUM;
				int BronzeNumTmp = Singleton<GameManager>.Instance.SelectProfile [index].mTournamentTrophyNum [i] % SILVERNUM;
				
				GoldNum += GoldNumTmp;
				SilverNum += SilverNumTmp;
				BronzeNum += BronzeNumTmp;
				
				m_GoldTrophyNum [i].text = GoldNumTmp.ToString ();
				m_SilverTrophyNum [i].text = SilverNumTmp.ToString ();
				m_BronzeTrophyNum [i].text = BronzeNumTmp.ToString ();
			}

            m_PlayerName.text = m_RankingName;
            m_ProfilePlayerIcon.SetSprite("icon_l_character" + Singleton<GameManager>.Instance.SelectProfile[index].mAvatarID.ToString("D3"));

			m_ClothesIcon.SetSprite("icon_l_character_body" + Singleton<GameManager>.Instance.SelectProfile[index].mAvatarClothes.ToString("D3"));

			m_ButtonNameEdit.SetActive (false);
			m_TextInput.SetUpDateFlag (false);
		} else {
            // openProfileGUI() resets m_OpenFromAnywhere to Profile, so the caller must be
            // assigned after it for CloseProfile to return to the right ranking screen.
            openProfileGUI();
			m_OpenFromAnywhere = openProfileNum;
		}
	}

	/// <summary>
	/// Works like the opener above, but reads SelectProfileWeekly[index]. Index 25 falls back to
	/// the own profile in the same way.
	/// </summary>
	public void openProfileExpWeeklyGUI( int index, OpenProfileNum openProfileNum ){
		gameObject.SetActive(true);

		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;

		if( index != 25 ){
			m_OpenFromAnywhere = openProfileNum;
			m_RankingName = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mName;



			m_RankLv.text = "Lv " + Singleton<GameManager>.Instance.SelectProfileWeekly[index].mLv.ToString();
			m_RankExpNum.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mExp.ToString();
			m_RankText.setTextFileName("common/player_rank_" + Singleton<GameManager>.Instance.SelectProfileWeekly[index].mRank.ToString("D2"));
            
            float weight = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mLMBmaxWeight;
            mLMBMaxWeightUnitText.setTextFileName("common/weight_unit");
            if (Singleton<GameManager>.Instance.CheckLanguage())
            {
                weight = weight / Bass3Define.OneLbs;
            }
            else
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    mLMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
                }
            }
			m_LargeBassMaxWeightText.text = weight.ToString ("F2");
			m_LargeBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mLMBmonsterNum.ToString ();

			weight = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mSMBmaxWeight;
            mSMBMaxWeightUnitText.setTextFileName("common/weight_unit");
            if (Singleton<GameManager>.Instance.CheckLanguage())
            {
                weight = weight / Bass3Define.OneLbs;
            }
            else
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    mSMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
                }
            }
			m_SmallBassMaxWeightText.text = weight.ToString ("F2");
			m_SmallBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mSMBmonsterNum.ToString ();

			m_MissionClearNum.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mMissionClearNum.ToString ();
			m_MissionStarNum.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mMissionStarNum.ToString ();

			int GoldNum = 0;
			int SilverNum = 0;
			int BronzeNum = 0;

			for(int i = 0; i < Bass3Define.TournamentNum; i++){
				// Same unpacking as above; a packed value below 1000 yields only bronze, e.g. 7
				// gives 0, 0 and 7.
				int GoldNumTmp = Singleton<GameManager>.Instance.SelectProfileWeekly [index].mTournamentTrophyNum [i] / GOLDNUM;
				int SilverNumTmp = (Singleton<GameManager>.Instance.SelectProfileWeekly [index].mTournamentTrophyNum [i] - GoldNumTmp * GOLDNUM) / SILVERNUM;
				int BronzeNumTmp = Singleton<GameManager>.Instance.SelectProfileWeekly [index].mTournamentTrophyNum [i] % SILVERNUM;
				
				GoldNum += GoldNumTmp;
				SilverNum += SilverNumTmp;
				BronzeNum += BronzeNumTmp;
				
				m_GoldTrophyNum [i].text = GoldNumTmp.ToString ();
				m_SilverTrophyNum [i].text = SilverNumTmp.ToString ();
				m_BronzeTrophyNum [i].text = BronzeNumTmp.ToString ();
			}

			m_PlayerName.text = m_RankingName;
			m_ProfilePlayerIcon.SetSprite("icon_l_character" + Singleton<GameManager>.Instance.SelectProfileWeekly[index].mAvatarID.ToString("D3"));
            m_ClothesIcon.SetSprite("icon_l_character_body" + Singleton<GameManager>.Instance.SelectProfileWeekly[index].mAvatarClothes.ToString("D3"));

			m_ButtonNameEdit.SetActive (false);
			m_TextInput.SetUpDateFlag (false);
		} else {
			// Assigned after openProfileGUI() for the same reason as in the opener above, which is
			// otherwise overwritten with Profile.
			openProfileGUI();
			m_OpenFromAnywhere = openProfileNum;
		}
	}

    /// <summary>
    /// Reads the single WeeklySelectProfile record, so index is only compared with 25 and never
    /// used to look up data.
    /// </summary>
    public void openOwnProfileGUI( int index, OpenProfileNum openProfileNum ){
	    gameObject.SetActive(true);

		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;

	    if ( index != 25 ){
		    m_OpenFromAnywhere = openProfileNum;
		    m_RankingName = Singleton<GameManager>.Instance.WeeklySelectProfile.mName;

            m_RankLv.text = "Lv " + Singleton<GameManager>.Instance.WeeklySelectProfile.mLv.ToString();
            m_RankExpNum.text = Singleton<GameManager>.Instance.WeeklySelectProfile.mExp.ToString();
            m_RankText.setTextFileName("common/player_rank_" + Singleton<GameManager>.Instance.WeeklySelectProfile.mRank.ToString("D2"));

            float weight = Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmaxWeight;
            mLMBMaxWeightUnitText.setTextFileName("common/weight_unit");
            if (Singleton<GameManager>.Instance.CheckLanguage())
            {
                weight = weight / Bass3Define.OneLbs;
            }
            else
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    mLMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
                }
            }
		    m_LargeBassMaxWeightText.text = weight.ToString ("F2");
		    m_LargeBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmonsterNum.ToString ();

		    weight = Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmaxWeight;
            mSMBMaxWeightUnitText.setTextFileName("common/weight_unit");
            if (Singleton<GameManager>.Instance.CheckLanguage())
            {
                weight = weight / Bass3Define.OneLbs;
            }
            else
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    mSMBMaxWeightUnitText.setTextFileName("common/weight_unit_jp");
                }
            }
		    m_SmallBassMaxWeightText.text = weight.ToString ("F2");
		    m_SmallBassMonsterSizeNumText.text = Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmonsterNum.ToString ();

		    m_MissionClearNum.text = Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionClearNum.ToString ();
		    m_MissionStarNum.text = Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionStarNum.ToString ();

		    int GoldNum = 0;
		    int SilverNum = 0;
		    int BronzeNum = 0;

		    for(int i = 0; i < Bass3Define.TournamentNum; i++){
			    int GoldNumTmp = Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum [i] / GOLDNUM;
			    int SilverNumTmp = (Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum [i] - GoldNumTmp * GOLDNUM) / SILVERNUM;
			    int BronzeNumTmp = Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum [i] % SILVERNUM;
				
			    GoldNum += GoldNumTmp;
			    SilverNum += SilverNumTmp;
			    BronzeNum += BronzeNumTmp;
				
			    m_GoldTrophyNum [i].text = GoldNumTmp.ToString ();
			    m_SilverTrophyNum [i].text = SilverNumTmp.ToString ();
			    m_BronzeTrophyNum [i].text = BronzeNumTmp.ToString ();
		    }

		    m_PlayerName.text = m_RankingName;
			//※※※※※※※※※※FaceID※※※※※※※※※※※※※※※
			int FaceID = Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarID;
			if(FaceID < 0 || FaceID > Bass3Define.FaceTypeNum){
				FaceID = 0;
			}
			m_ProfilePlayerIcon.SetSprite("icon_l_character" + FaceID.ToString("D3"));
			// Clothes IDs are bounded the same way, against Bass3Define.ClothesTypeNum.
			int ClothesID = Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarClothes;
			if(ClothesID < 0 || ClothesID > Bass3Define.ClothesTypeNum){
				ClothesID = 0;
			}
			m_ClothesIcon.SetSprite("icon_l_character_body" + ClothesID.ToString("D3"));

		    m_ButtonNameEdit.SetActive (false);
		    m_TextInput.SetUpDateFlag (false);
	    } else {
			// Again the caller is stored after openProfileGUI(), which resets it to Profile.
			openProfileGUI();
		    m_OpenFromAnywhere = openProfileNum;
	    }
    }

    /// <summary>
    /// Runs every frame while the panel is active. While IsOpenBackKeyWindowFlag is set, the
    /// content is pinned at the world y saved on the last frame without that window, so it cannot
    /// move in the meantime.
    /// </summary>
    void Update ()
    {
		// ** プロフィールを自分のものにした場合 **
        if ( m_OpenFromAnywhere == OpenProfileNum.Profile )
			m_PlayerName.text = Singleton<GameManager>.Instance.PlayerData.Name;


        if (!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
        {
            mSaveContentPosY = mContent.transform.position.y;
        }
        else
        {
            mContent.transform.SetPositionY(mSaveContentPosY);
        }
    }
}
