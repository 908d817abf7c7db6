/*
 * Shows an online leaderboard of smallmouth bass counts and best weights, along with a panel for
 * the local player's own rank. OpenSMBMonsterRanking sends two NCMBEventManager requests and
 * raises mLoading. Update waits until no sync request is pending, then calls
 * SMBMonsterRankingInstantiate. That method filters GameManager.SelectProfile, assigns ranks that
 * account for ties, spawns one row prefab per kept entry and sets up the own-rank digits. Each
 * row's buttons send a TouchRankerN message to mSMBMonsterRanking, which calls OpenProfile.
 * m_CountNum maps a profile index to its row name, so OpenProfile and CloseProfile can highlight
 * and reset that row. OnDisable destroys the rows, so every opening rebuilds the list.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

///////////////////////////////////////////////////////////////////////////////////
// Summary		: Smallmouth Bassモンスタランキング画面用スクリプト
// Usage		: Smallmouth Bassモンスタランキングの表示と更新を行います
///////////////////////////////////////////////////////////////////////////////////

public class SMBMonsterRankingGUI : MonoBehaviour
{
    //-------------------------------------------------------------------------------
    // GameObject
    //-------------------------------------------------------------------------------
    [SerializeField] private GameObject						m_LeaderBoardIndexGUI;					// ランキング起動時サーバ情報取得中GUI
	/// <summary>
	/// Profile panel opened over the list by OpenProfile; it receives either the tapped profile
	/// index or 25.
	/// </summary>
	[SerializeField] private ProfileGUI						m_ProfileGUI;							// プロフィールGUI
    /// <summary>
    /// Parent of the spawned row objects; OnDisable destroys every child, so the list is rebuilt on
    /// each opening.
    /// </summary>
    [SerializeField] private GameObject						m_ScrollViewContent;
    /// <summary>
    /// Scrollable area whose height SMBMonsterRankingInstantiate sets from the number of rows it
    /// expects to place.
    /// </summary>
    [SerializeField] private RectTransform					m_ContentRectTrans;
    /// <summary>
    /// Face textures indexed by a profile's avatar ID; IDs outside 0 to FaceTypeNum fall back to
    /// index 0.
    /// </summary>
    [SerializeField] private Texture[]						m_PlayerFaceImage;
    /// <summary>
    /// Digit textures indexed 0 to 9, used for the tens and ones places of each row's rank.
    /// </summary>
    [SerializeField] private Texture[]						m_RankNumImage;
    [SerializeField] private GameObject						m_BackButton;
    /// <summary>
    /// Four digit sprites for the player's own rank: index 0 is thousands and index 3 is ones.
    /// </summary>
    [SerializeField] private GameObject[]					m_PlayerRankNum;
    [SerializeField] private Text							m_PlayerName;
    [SerializeField] private Text							m_PlayerSMBNum;
    [SerializeField] private Text							m_PlayerSMBWeight;
    /// <summary>
    /// Switched off while a profile or the ad rectangle is shown, and back on in CloseProfile;
    /// Update only pins the scroll position while this is active.
    /// </summary>
    [SerializeField] private GameObject						mParent;								// SMBモンスタランキングの親
    /// <summary>
    /// Receiver of every row's button message; set as the tk2dButton target for each spawned row.
    /// </summary>
    [SerializeField] private GameObject						mSMBMonsterRanking;						// SMBモンスタランキング
    /// <summary>
    /// Moving part of the list; rows are found under it by name when a frame is highlighted or
    /// reset.
    /// </summary>
    [SerializeField] private GameObject						mContent;								// ランキング内容
	/// <summary>
	/// Row frame textures: index 0 is the normal frame and index 1 marks the row whose profile is
	/// open.
	/// </summary>
	[SerializeField] private Texture[]						m_Line;									// 背景のライン
	/// <summary>
	/// Background shown behind the ad rectangle by CloseSMBMoncterRanking; hidden in closeRectangle
	/// and at each rebuild.
	/// </summary>
	[SerializeField] private tk2dSprite						mBackRectangle;							// 背景
	/// <summary>
	/// Clothes textures indexed by the profile's clothes ID, with index 0 as the fallback.
	/// </summary>
	[SerializeField] private Texture[]						m_PlayerClothesImage;
	[SerializeField] private tk2dSprite						mPlayerFace;
	[SerializeField] private tk2dSprite						mPlayerClothes;
	[SerializeField] private Text							mWeightUnit;
		
	//-------------------------------------------------------------------------------
    // int
    //-------------------------------------------------------------------------------
    private int[]											m_CountNum;								// カウント数
    /// <summary>
    /// Index last passed to OpenProfile; CloseProfile reads it to restore that row's frame, and 25
    /// means no row was highlighted.
    /// </summary>
    private int												m_IndexNum;								// インデックス

	//-------------------------------------------------------------------------------
	// bool
	//-------------------------------------------------------------------------------
	private bool											mIsActiveBoatMoveGUI;					// ボートムービーGUIアクティブフラッグ

	//-------------------------------------------------------------------------------
    // enum
    //-------------------------------------------------------------------------------
    public enum OpenType
	{
        PauseState = 0,
        LandingState
    }
    /// <summary>
    /// Set from the argument of OpenSMBMonsterRanking.
    /// </summary>
    OpenType mOpenType;
	
	/// <summary>
	/// Raised by OpenSMBMonsterRanking and cleared by Update once the requested data has arrived
	/// and the list is built.
	/// </summary>
	private bool mLoading = false;
	
	/// <summary>
	/// Each channel is a hex value divided by 0xFF, giving a 0 to 1 range.
	/// </summary>
	private readonly Color BlueColor = new Color( ( ( float )0x91 / 0xff ), ( ( float )0x9E / 0xff ), ( ( float )0xC3 / 0xff ) );
	
    //-------------------------------------------------------------------------------
    // float
    //-------------------------------------------------------------------------------
    private const float ReferenceWidth	= 480.0f;												// 基準となる解像度の幅
    /// <summary>
    /// Y offset of the first row before scaling; each later row sits AddHeightValue lower.
    /// </summary>
    private const float ReferenceHeight	= -30.0f;												// 基準となる解像度の高さ
	/// <summary>
	/// Content height used when every entry fits without scrolling.
	/// </summary>
	private const float FixHeight		= 300.0f;												// 固定サイズ
	/// <summary>
	/// Vertical step between rows, also the extra content height added per row beyond ViewMax.
	/// </summary>
	private const float AddHeightValue	= 60.0f;												// 基準となるの加算値

	
    //-------------------------------------------------------------------------------
    // Vector
    //-------------------------------------------------------------------------------
    private Vector3											pushPos;

	//-------------------------------------------------------------------------------
	// float
	//-------------------------------------------------------------------------------
	private float											mSaveContentPosY = 0;

	//-------------------------------------------------------------------------------
	// const
	//-------------------------------------------------------------------------------
	private const int										ViewMax = 5;
	/// <summary>
	/// Upper bound on the row count used for the content height.
	/// </summary>
	private const int										ViewScrollMax = 20;
	/// <summary>
	/// Entries with a count above this, or a count of zero, get no row.
	/// </summary>
	private const int										SMBNunMax = 9999;			// モンスター数最大値
	/// <summary>
	/// Entries heavier than this, or whose weight truncates to zero, get no row either.
	/// </summary>
	private const float										SMBWeightMax = 99999.99f;	// 重さ最大値
	/// <summary>
	/// The own rank is clamped to this for display; a raw rank above it shows a minus sign instead
	/// of digits.
	/// </summary>
	private const int										RankMax = 9999;				// ランキング最大値

	void Start()
	{
		// One slot per SelectProfile index the list loop can read (0 to 24); -1 marks a profile
		// that has no row.
		m_CountNum = new int[25];
        for(int i = 0; i < 25; i++){
            m_CountNum[i] = -1;
        }
	}

	void Update()
	{
		// Building waits until every sync request has returned, so SelectProfile, RankingCount and
		// EventPlayerRank hold the new data before rows are made.
		if(mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0){
			mLoading = false;
			mParent.SetActive(true);
			SMBMonsterRankingInstantiate();
			m_LeaderBoardIndexGUI.SetActive(false);
		}
		
		// プッシュポジション
        if(Input.GetMouseButtonDown(0)){
            // The press position is kept so OpenProfile can tell a tap from a scroll drag.
            pushPos = Input.mousePosition;
        }

		// While the back-key window is closed, the content's world Y is recorded every frame.
		// While it is open, the content is put back at that Y so the list cannot scroll under the
		// dialog.
		if(!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag){
			mSaveContentPosY = mContent.transform.position.y;
		}else if(mParent.activeSelf){
		    mContent.transform.SetPositionY(mSaveContentPosY);
		}
	}

    /// <summary>
    /// SMBモンスタランキングのオープン処理
    /// </summary>
    /// <param name="openType">OpenType</param>
    public void OpenSMBMonsterRanking ( SMBMonsterRankingGUI.OpenType openType ) {
        mOpenType = openType;
		// The list is not built here, because the two requests below finish later; Update polls
		// this flag instead.
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetSMBMonsterData();
		Singleton<NCMBEventManager>.Instance.GetSMBMonsterOwnRank();

		gameObject.SetActive( true );
    }
    
    void OnEnable()
    {
    }

	/// <summary>
    /// 無効化時の処理
    /// </summary>
    void OnDisable()
    {
        // Without this, the next build would add a second set of rows with the same names. Unity's
        // Destroy takes effect at the end of the frame.
        foreach ( Transform child in m_ScrollViewContent.transform ){
            Destroy ( child.gameObject );
        }
    }

    /// <summary>
    /// Smallmouth Bassモンスタランキングのインスタンス化
    /// </summary>
    void SMBMonsterRankingInstantiate () {

        mBackRectangle.gameObject.SetActive ( false );
		if(mParent.activeSelf){
        	// A rebuilt list starts scrolled to the top, but only when its parent is visible.
        	mContent.transform.SetLocalPositionY ( 0.0f );
		}

        // 合計数取得
        int tTotalNum = Singleton<GameManager>.Instance.RankingCount;
    
        //-------------------------------------------------------------------------------
        // コンテンツ計算
        //-------------------------------------------------------------------------------
        if ( tTotalNum <= ViewMax ) {
            // With five or fewer entries the fixed height is used, and the entry count is taken as
            // is, without filtering.
            m_ContentRectTrans.sizeDelta = new Vector2 ( 0.0f, FixHeight );
        }
        else {
            // Counts only the entries the row loop below will also keep: a count from 1 to
            // SMBNunMax and a weight no larger than SMBWeightMax whose integer part is not zero.
            int tCountNunSMB = 0;
            for(int i = 0; i < tTotalNum; i++){
                int tMonsterNum = Singleton<GameManager>.Instance.SelectProfile[i].mSMBmonsterNum;
                float tMaxWeight = Singleton<GameManager>.Instance.SelectProfile[i].mSMBmaxWeight;
                
                if(tMonsterNum > SMBNunMax){
                    continue;
                }
                
                if(tMaxWeight > SMBWeightMax){
                    continue;
                }
                
                if(tMonsterNum == 0){
                    continue;
                }
                
                if((int)tMaxWeight == 0){
                    continue;
                }
            
                tCountNunSMB++;
            }

            tTotalNum = tCountNunSMB;
            // At most ViewScrollMax rows are allowed for in the height.
            if(tTotalNum >= ViewScrollMax){
                tTotalNum = ViewScrollMax;
            }
            // The height is the fixed base plus one row step for each row past ViewMax, both
            // scaled by the resolution's Y scale. For example, 12 kept rows at scale 1 give 300 +
            // 7 × 60 = 720.
            m_ContentRectTrans.sizeDelta = new Vector2 ( 0.0f, FixHeight * Utility.GetResolutionScale().y + ( tTotalNum - ViewMax ) * ( AddHeightValue * Utility.GetResolutionScale().y ) );


        }

        // 配置先の値を計算
        int tBeforeMonsterNum = SMBNunMax + 1;
        // These start one above the allowed maxima, so no kept entry can match them and the first
        // row always gets rank 1.
        float tBeforeWeight = SMBWeightMax + 1;
		// Rank given to the previous placed row; a tied entry reuses it.
		int tSaveRank = -1;
        Vector2 tNativeResolution = Singleton<AppInfo>.Instance.NativeResolution;
        // Set when a row belongs to the player; it then overrides the server rank in the own
        // panel.
        int tOwnRank = -1;
	
        // インスタンス化
        int tRankCount = 0;
        // i walks SelectProfile and tRankCount counts the rows placed. The loop ends when
        // tTotalNum rows exist or 25 profiles have been read.
        for ( int i = 0; tRankCount < tTotalNum; ) {
	        if(i >= 25){
		        break;
	        }

	        int tMonsterNum = Singleton<GameManager>.Instance.SelectProfile[i].mSMBmonsterNum;
	        float tWeight = Singleton<GameManager>.Instance.SelectProfile[i].mSMBmaxWeight;
        
	        // Same filters as the counting loop, so skipped entries neither get a row nor use up a
	        // rank.
	        if(tMonsterNum > SMBNunMax){
		        i++;
		        continue;
	        }
            
            if(tWeight > SMBWeightMax){
                i++;
                continue;
            }
            
	        if(tMonsterNum == 0){
		        i++;
		        continue;
	        }
            
            if((int)tWeight == 0){
                i++;
                continue;
            }

	        // Ties share a rank, and the next entry jumps past them. For example, (8 fish, 3.5)
	        // then (8, 3.5) then (6, 2.0) give ranks 1, 1 and 3.
	        int tRank = tRankCount + 1;
            if(tBeforeMonsterNum == tMonsterNum && tBeforeWeight == tWeight){
                tRank = tSaveRank;
            }
            GameObject tRank_Instance = ( GameObject ) Instantiate ( 
                    Resources.Load ( "GUI/SMBMonsterRankingLog" ), 
                    Vector3.zero, 
                    Quaternion.Euler ( 0.0f, 0.0f, 0.0f ) 
                ); 
	        // The name suffix is the row ordinal, not the profile index; m_CountNum converts
	        // between the two when a row is looked up by name.
	        tRank_Instance.name = "SMBMonsterRankingLog" + tRankCount.ToString();
		
            tRank_Instance.transform.parent = m_ScrollViewContent.transform;
            Vector2 tResolutionScale = Utility.GetResolutionScale();
            // Rows stack downward from ReferenceHeight. For example, the third row (tRankCount 2)
            // at scale (1, 1) sits at (480, -150).
            Vector3 tPosVec = new Vector3 ( ReferenceWidth, ReferenceHeight + ( -AddHeightValue * tRankCount ), 0.0f );
            tPosVec.x *= tResolutionScale.x;
            tPosVec.y *= tResolutionScale.y;
            tRank_Instance.transform.localPosition = tPosVec;
            tRank_Instance.transform.localRotation = Quaternion.Euler ( 0.0f, 0.0f, 0.0f );

            int tplayerRankNum = 10;
            // Splits the rank into tens and ones; rank 13 gives 1 and 3.
            int tImageRankNum1P = tRank / tplayerRankNum;
            int tImageRankNum1N = tRank % tplayerRankNum;

            // When the tens digit is zero, Rank0 keeps its old texture but is drawn fully
            // transparent.
            if(tImageRankNum1P != 0){
                Color setWhiteColor1;
                setWhiteColor1.r = 1.0f;
                setWhiteColor1.g = 1.0f;
                setWhiteColor1.b = 1.0f;
                setWhiteColor1.a = 1.0f;
                tRank_Instance.transform.Find("Rank0").GetComponent<RawImage>().color = setWhiteColor1;
                tRank_Instance.transform.Find("Rank0").GetComponent<RawImage>().texture = m_RankNumImage[tImageRankNum1P];
            }else{
                Color setWhiteColor1;
                setWhiteColor1.r = 0.0f;
                setWhiteColor1.g = 0.0f;
                setWhiteColor1.b = 0.0f;
                setWhiteColor1.a = 0.0f;
                tRank_Instance.transform.Find("Rank0").GetComponent<RawImage>().color = setWhiteColor1;
            }

            // For a single digit, Rank1 moves 30% of the way toward Rank0, so the lone digit sits
            // nearer the middle of the two slots.
            if(tImageRankNum1P == 0){
			    float tRank0Pos = tRank_Instance.transform.Find("Rank0").transform.localPosition.x;
			    float tRank1Pos = tRank_Instance.transform.Find("Rank1").transform.localPosition.x;
			    float tSubPos = tRank0Pos - tRank1Pos;
                tRank_Instance.transform.Find ( "Rank1" ).transform.SetLocalPositionX(tRank1Pos + tSubPos * 0.3f);
            }

            tRank_Instance.transform.Find("Rank1").GetComponent<RawImage>().texture = m_RankNumImage[tImageRankNum1N];

            Text tText_MonsterNum = tRank_Instance.transform.Find ( "Num" ).GetComponent<Text>();
            Text tText_MonsterWeight = tRank_Instance.transform.Find ( "MaxWeight" ).GetComponent<Text>();
            Text tText_MonsterName = tRank_Instance.transform.Find ( "Name" ).GetComponent<Text>();

            tText_MonsterNum.text = tMonsterNum.ToString();
	        // The stored weight is divided by OneLbs under the same CheckLanguage condition that
	        // picks the English unit label, then shown with two decimals.
	        float tDispWeight = tWeight;
	        if(Singleton<GameManager>.Instance.CheckLanguage()){
				tDispWeight = tDispWeight / Bass3Define.OneLbs;
	        }
            tText_MonsterWeight.text = tDispWeight.ToString("f2");
            tText_MonsterName.text = Singleton<GameManager>.Instance.SelectProfile[i].mName;

            int AvatarColor = Singleton<GameManager>.Instance.SelectProfile[i].mAvatarID;
            // Out-of-range avatar IDs use the first texture instead of indexing past the array.
            if(AvatarColor < 0 || AvatarColor > Bass3Define.FaceTypeNum){
                tRank_Instance.transform.Find ( "Image" ).GetComponent<RawImage>().texture = m_PlayerFaceImage[0];
            }else{
                tRank_Instance.transform.Find ( "Image" ).GetComponent<RawImage>().texture = m_PlayerFaceImage[AvatarColor];
            }

	        AvatarColor = Singleton<GameManager>.Instance.SelectProfile[i].mAvatarClothes;
	        if(AvatarColor < 0 || AvatarColor > Bass3Define.ClothesTypeNum){
		        tRank_Instance.transform.Find ( "ImageClothes" ).GetComponent<RawImage>().texture = m_PlayerClothesImage[0];
	        }else{
		        tRank_Instance.transform.Find ( "ImageClothes" ).GetComponent<RawImage>().texture = m_PlayerClothesImage[AvatarColor];
	        }

            // Null or empty IDs never match the player's own ProfileId. On a match, the tie-aware
            // rank of this row is kept.
            if(Singleton<GameManager>.Instance.SelectProfile[i].mProfileId != null &&
                    Singleton<GameManager>.Instance.SelectProfile[i].mProfileId != String.Empty &&
                    Singleton<GameManager>.Instance.SelectProfile[i].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId)){
				tOwnRank = tRank;
            }
            if(Singleton<GameManager>.Instance.CheckLanguage()){
                tRank_Instance.transform.Find ( "MaxWeightUnit" ).GetComponent<Text>().text = Bass3Define.WeightUnit_en;
            }else{
                tRank_Instance.transform.Find ( "MaxWeightUnit" ).GetComponent<Text>().text = Bass3Define.WeightUnit_jp;
            }

            tRank_Instance.transform.Find ( "Frame" ).gameObject.GetComponent<RawImage>().texture = m_Line[0];
            tRank_Instance.transform.Find ( "Frame" ).gameObject.GetComponent <tk2dButton>().targetObject = mSMBMonsterRanking;
            // The message name uses the profile index i, not the row ordinal; the matching
            // TouchRankerN method passes that same index to OpenProfile.
            tRank_Instance.transform.Find ( "Frame" ).gameObject.GetComponent <tk2dButton>().messageName = "TouchRanker" + i.ToString();
            tRank_Instance.transform.Find ( "ProfileButton" ).gameObject.GetComponent<tk2dButton>().targetObject = mSMBMonsterRanking;
            tRank_Instance.transform.Find ( "ProfileButton" ).gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + i.ToString();
            // This row's values and rank are kept for the tie check against the next kept entry.
            tBeforeMonsterNum = tMonsterNum;
	        tBeforeWeight = tWeight;
            tSaveRank = tRank;
	        // Lets OpenProfile and CloseProfile rebuild this row's name from the profile index.
	        m_CountNum[i] = tRankCount;
            tRankCount++;
	        i++;
        }
		
		// ランキング表内順位計算
		int tLocalMonsterNum = Singleton<GameManager>.Instance.monsterSizeFishing(1);
		float tLocalMaxWeight = Singleton<GameManager>.Instance.getMaxWeight(1);
		int tLocalRank = -1;
		
        // The server rank applies only when the player has both a count and a weight; a row found
        // in the list above takes priority.
        if(tLocalMonsterNum != 0 && tLocalMaxWeight != 0){
			// ランキング表内にあるかどうかを確認
			tLocalRank = Singleton<GameManager>.Instance.EventPlayerRank;
		}
		if(tOwnRank != -1){
			tLocalRank = tOwnRank;
		}
		
		// The unclamped rank is kept so that ranks beyond RankMax can be told apart after
		// clamping.
		int tLocalOwnRank = tLocalRank;
		if(tLocalRank >= RankMax){
			tLocalRank =  RankMax;	// 順位の最大表示
		}
		int _RankNum = tLocalRank;
		int _DevideNum = 1000;
		int tOutPutNum = 0;
        bool tIsRankingNumCheck = false;
        // The ratio of native screen width to OriginalWidth; the digit x positions below are
        // multiplied by it.
        float tResolutionRate = ( tNativeResolution.x / Bass3Define.OriginalWidth );

        //自身の順位に0以上の値が入っている場合
		if(_RankNum > 0 && tLocalOwnRank <= RankMax){	
			for( int i = 0; i < 4; i++)
            {
                // From three digits up, every slot is shrunk to 0.8 and placed at the
                // RankingNumPosX spacing.
                if ( tLocalRank >= 100) {
                    Vector3 tScaleVec = new Vector3(0.8f, 0.8f, 0.8f);
                    m_PlayerRankNum[i].transform.SetLocalScaleX(tScaleVec.x);
                    m_PlayerRankNum[i].transform.SetLocalScaleY(tScaleVec.y);
                    m_PlayerRankNum[i].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[i] * tResolutionRate); // * 端末比率
                }
				// Takes digits from thousands down, with the divisor going 1000, 100, 10, 1. For
				// rank 57, slots 0 and 1 get 0 and are hidden, and slots 2 and 3 show 5 and 7.
				tOutPutNum = _RankNum / _DevideNum;
				_RankNum = _RankNum % _DevideNum;
				_DevideNum = ( int )( _DevideNum * 0.1f );
                // The last slot is always shown, so a rank still ends in a visible ones digit.
                if(i == 3 && !tIsRankingNumCheck){
                    tIsRankingNumCheck = true;
                }
				// Once the first non-zero digit is found, every later digit stays visible,
				// including zeros (rank 105 shows 1, 0, 5).
				if(tOutPutNum != 0 || tIsRankingNumCheck){		// スペースを認識しないようにチェック
                    tIsRankingNumCheck = true;
					m_PlayerRankNum[i].SetActive(true);
					m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + tOutPutNum.ToString());
				}else{										// スペースを認識しないように非アクティブ化
					m_PlayerRankNum[i].SetActive(false);
					continue;
				}
            }
		}else{											// ランキングに登録されていない、日付が更新されたので表示しない
		    for( int i = 0; i < 4; i++)
            {
				m_PlayerRankNum[i].SetActive(false);
		    }
		}
		
        // プレイヤーの順位計算
		if(tLocalMonsterNum == 0){
			// No catch means no weight, so the weight label below falls back to a dash.
			tLocalMaxWeight = 0;
		}
		// This also covers an unranked -1: the last two slots go back to full scale at the
		// TopRankingNumPosX positions.
		if(tLocalRank < 100)
        {	// 簡易判定 2桁に収まる数の場合は1つ左にずらす
			Vector3 tScaleVec = new Vector3(1.0f, 1.0f, 1.0f);
            m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * tResolutionRate);
            m_PlayerRankNum[2].transform.SetLocalScaleX(tScaleVec.x);
            m_PlayerRankNum[2].transform.SetLocalScaleY(tScaleVec.y);
            m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * tResolutionRate);
            m_PlayerRankNum[3].transform.SetLocalScaleX(tScaleVec.x);
            m_PlayerRankNum[3].transform.SetLocalScaleY(tScaleVec.y);
            // A single-digit rank moves the ones slot to a fixed x of -352, scaled by the width
            // ratio.
            if(tLocalRank < 10){
                tResolutionRate = ( tNativeResolution.x / Bass3Define.OriginalWidth );
                m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * tResolutionRate);
            }
            // With no catch, only slot 3 is shown, as a minus sprite.
            if(tLocalMonsterNum == 0){
                for(int i = 0; i < 4; i++)
                {
                    m_PlayerRankNum[i].SetActive(false);
				}
                m_PlayerRankNum[3].SetActive(true);
				
                tResolutionRate = ( tNativeResolution.x / Bass3Define.OriginalWidth );
                m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * tResolutionRate);
                m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
                m_PlayerRankNum[3].transform.SetLocalScaleX(tScaleVec.x);
                m_PlayerRankNum[3].transform.SetLocalScaleY(tScaleVec.y);
            }
		}
		// A raw rank beyond RankMax also shows only the minus sprite, even though the clamped
		// value passed the checks above.
		if(tLocalOwnRank > RankMax){
			Vector3 tScaleVec = new Vector3(1.0f, 1.0f, 1.0f);
			for(int i = 0; i < 4; i++)
            {
				m_PlayerRankNum[i].SetActive(false);
			}
            m_PlayerRankNum[3].SetActive(true);
            tResolutionRate = ( tNativeResolution.x / Bass3Define.OriginalWidth );
            m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * tResolutionRate);
            m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
            m_PlayerRankNum[3].transform.SetLocalScaleX(tScaleVec.x);
            m_PlayerRankNum[3].transform.SetLocalScaleY(tScaleVec.y);
		}
        m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
        if(tLocalMonsterNum == 0){
            // A dash is shown instead of 0 when the player has no catch.
            m_PlayerSMBNum.text = "  -  ";
        }else{
            m_PlayerSMBNum.text = tLocalMonsterNum.ToString();
        }
        if(Singleton<GameManager>.Instance.CheckLanguage()){
            // Converted under the same CheckLanguage rule as the row weights.
            tLocalMaxWeight = tLocalMaxWeight / Bass3Define.OneLbs;
        }
        if(tLocalMaxWeight == 0){
            m_PlayerSMBWeight.text = "  -  ";
        }else{
            m_PlayerSMBWeight.text = tLocalMaxWeight.ToString("f2");
        }
		// Sprite names end in a zero-padded three-digit equip ID; an ID of 7 gives
		// "icon_character007".
		mPlayerFace.SetSprite("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
        if(Singleton<GameManager>.Instance.CheckLanguage()){
            mWeightUnit.text = Bass3Define.WeightUnit_en;
        }else{
            mWeightUnit.text = Bass3Define.WeightUnit_jp;
        }
    }
    
/////////////////////////////////////////////////////////////////////////////

    public void TouchRanker0(){
        // Message targets for the row buttons; the number in each name is the SelectProfile index
        // forwarded to OpenProfile.
        OpenProfile(0);
    }
    public void TouchRanker1(){
        OpenProfile(1);
    }
    public void TouchRanker2(){
        OpenProfile(2);
    }
    public void TouchRanker3(){
        OpenProfile(3);
    }
    public void TouchRanker4(){
        OpenProfile(4);
    }
    public void TouchRanker5(){
        OpenProfile(5);
    }
    public void TouchRanker6(){
        OpenProfile(6);
    }
    public void TouchRanker7(){
        OpenProfile(7);
    }
    public void TouchRanker8(){
        OpenProfile(8);
    }
    public void TouchRanker9(){
        OpenProfile(9);
    }
    public void TouchRanker10(){
        OpenProfile(10);
    }
    public void TouchRanker11(){
        OpenProfile(11);
    }
    public void TouchRanker12(){
        OpenProfile(12);
    }
    public void TouchRanker13(){
        OpenProfile(13);
    }
    public void TouchRanker14(){
        OpenProfile(14);
    }
    public void TouchRanker15(){
        OpenProfile(15);
    }
    public void TouchRanker16(){
        OpenProfile(16);
    }
    public void TouchRanker17(){
        OpenProfile(17);
    }
    public void TouchRanker18(){
        OpenProfile(18);
    }
    public void TouchRanker19(){
        OpenProfile(19);
    }
    public void TouchRanker20(){
        OpenProfile(20);
    }
    public void TouchRanker21(){
        OpenProfile(21);
    }
    public void TouchRanker22(){
        OpenProfile(22);
    }
    public void TouchRanker23(){
        OpenProfile(23);
    }
    public void TouchRanker24(){
        OpenProfile(24);
    }
    public void TouchRanker25(){
        // Index 25 never comes from a list row; OpenProfile always treats it as the player's own
        // entry.
        OpenProfile(25);
    }

    /// <summary>
    /// プロフィールオープン
    /// </summary>
    public void OpenProfile ( int index ) {
		// ドラッグで反応しないように
        if(Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5.0f){
            // A vertical move of 5 pixels or more since the press counts as a scroll, so the
            // release opens nothing.
            return;
        }
        if(index != 25){
            // object.Equals also copes with a null ID on either side without throwing.
            if(!object.Equals ( Singleton<GameManager>.Instance.SelectProfile[index].mProfileId, Singleton<GameManager>.Instance.NiftyCloudData.ProfileId )){
                m_IndexNum = index;
                // The row is found through m_CountNum and its frame switches to the highlight
                // texture until CloseProfile.
                GameObject tSrcObject = mContent.transform.Find("SMBMonsterRankingLog" + m_CountNum[index].ToString()).gameObject;
                tSrcObject.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[1];

                mParent.SetActive ( false );
                m_ProfileGUI.openProfileGUI ( index, ProfileGUI.OpenProfileNum.SMBMonsterRanking );
            }else{
                m_IndexNum = index;
                mParent.SetActive ( false );
                // The player's own row passes 25 to the profile panel instead of its list index,
                // and its frame is not highlighted.
                m_ProfileGUI.openProfileGUI ( 25, ProfileGUI.OpenProfileNum.SMBMonsterRanking );
            }
        }else{
            m_IndexNum = index;
            mParent.SetActive ( false );
            m_ProfileGUI.openProfileGUI ( 25, ProfileGUI.OpenProfileNum.SMBMonsterRanking );
        }
        // The button sound plays even for the own-entry paths; an ignored drag returns before
        // reaching it.
        Singleton<SoundManager>.Instance.PlaySE ( "seButton" );
    }

    /// <summary>
    /// プロフィールクローズ
    /// </summary>
    public void CloseProfile () {
        // m_IndexNum is 25 only for the own-entry path, which highlighted nothing, so there is no
        // frame to reset.
        mParent.SetActive ( true );
        if(m_IndexNum != 25)
        {
            GameObject tSrcObject = mContent.transform.Find("SMBMonsterRankingLog" + m_CountNum[m_IndexNum].ToString()).gameObject;
            tSrcObject.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[0];
        }
    }
    void CloseSMBMoncterRanking () {
        // The ad rectangle is offered only when none is already open, ads are not disabled and the
        // interstitial is not skipped; otherwise the screen closes at once.
        if(!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay){
            if(!Singleton<GameGUIManager>.Instance.InterstitialSkip){
                Singleton<GameManager>.Instance.OpenRectangleFlag = true;
                Singleton<GameManager>.Instance.OpenRectangle();

                if(!TormeToRectangle.Instance.IsDisplay){
                    mBackRectangle.gameObject.SetActive ( true );
                }
                mParent.SetActive(false);
                Singleton<SoundManager>.Instance.PlaySE ( "seCancel" );
                // Closing is deferred: closeRectangle is registered as the callback, and this
                // method returns with the ranking hidden but still active.
                TormeToRectangle.Instance.SetSendObject ( gameObject, "closeRectangle" );
                // Counts each interstitial shown from this screen.
                Singleton<GameGUIManager>.Instance.InterstitialCounter++;
            }else{
                mParent.SetActive(false);
                // Without an ad, closing finishes right away through the same routine the ad
                // callback uses.
                closeRectangle();
            }
        }else{
            mParent.SetActive(false);
            closeRectangle();
        }
	}

    void closeRectangle(){
        mBackRectangle.gameObject.SetActive ( false );
        Singleton<GameManager>.Instance.CloseRectangle();

		// Deactivating triggers OnDisable, which destroys the spawned rows before the next
		// opening.
		gameObject.SetActive ( false );

		// The server-loading GUI that Update hid is shown again.
		m_LeaderBoardIndexGUI.SetActive(true);
        Singleton<SoundManager>.Instance.PlaySE ( "seCancel" );
        Singleton<SoundManager>.Instance.PlaySE ( "seCancel" );
    }

	void LoadMainMenu () {
		// Leaves the ranking through GameManager's route back to the title screen.
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
