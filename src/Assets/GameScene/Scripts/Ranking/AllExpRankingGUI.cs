/*
 * Builds the all-EXP ranking list from GameManager.SelectProfile and fills in the player's own
 * summary: rank digits, name, class, level, EXP and avatar. ActiveRanking clears the m_CountNum
 * map and calls AllExpRankingInstantiate. That method sizes the scroll content and scans up to 25
 * profiles. For each profile whose EXP is positive and not above Bass3Define.ExpMax, it
 * instantiates a "GUI/AllExpRankingLog" row, stopping once the displayable count is reached
 * (capped at 20 when more than five profiles exist). Each row's buttons send "TouchRanker" plus
 * the profile index to mAllExpRanking, and those handlers call OpenProfile. OpenProfile uses
 * pushPos, recorded in Update, to ignore drags; it highlights the row and hides the list while
 * ProfileGUI is shown, and CloseProfile reverses this.
 */
using UnityEngine;

public class AllExpRankingGUI : MonoBehaviour {	
    [SerializeField] private GameObject m_LeaderBoardIndexGUI = null;
    [SerializeField] private ProfileGUI m_ProfileGUI = null;
    [SerializeField] private GameObject m_ScrollViewContent = null;
	[SerializeField] private RectTransform m_ContentRectTrans = null;
	/// <summary>
	/// Indexed by avatar ID; entry 0 is used as the fallback for out-of-range IDs.
	/// </summary>
	[SerializeField] private Texture[] m_PlayerFaceImage = null;
	/// <summary>
	/// Digit textures, indexed by a rank digit from 0 to 9.
	/// </summary>
	[SerializeField] private Texture[] m_RankNumImage = null;
	/// <summary>
	/// Four digit sprites for the player's own rank, from the thousands place (index 0) to the ones
	/// place (index 3).
	/// </summary>
	[SerializeField] private GameObject[] m_PlayerRankNum = null;
	[SerializeField] private UnityEngine.UI.Text m_PlayerName;
	[SerializeField] private AutoTextSetter m_PlayerClassNum;
    [SerializeField] private UnityEngine.UI.Text m_PlayerLvNum;
    [SerializeField] private UnityEngine.UI.Text m_PlayerExpNum;
	/// <summary>
	/// The list panel, hidden while a profile is open and while closing.
	/// </summary>
	[SerializeField] private GameObject mParent = null;
	/// <summary>
	/// Receives the "TouchRanker" messages from every row's buttons.
	/// </summary>
	[SerializeField] private GameObject mAllExpRanking = null;
	[SerializeField] private GameObject mContent = null;
	/// <summary>
	/// Row frame textures: [0] is normal and [1] marks the row whose profile is open.
	/// </summary>
	[SerializeField] private Texture[] m_Line = null;
	[SerializeField] private Texture[] m_PlayerClothesImage = null;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;
	private bool mIsActiveBoatMoveGUI = false;
	public enum OpenType {
		PauseState,
		LandingState,
	}
	private OpenType mOpenType;
	/// <summary>
	/// Mouse position at the last press; OpenProfile compares against it to tell a tap from a
	/// scroll.
	/// </summary>
	Vector3 pushPos;
	/// <summary>
	/// Maps a SelectProfile index to the row number n in the row name "AllExpRankingLog"+n. Skipped
	/// profiles keep -1.
	/// </summary>
	int[] m_CountNum;
	/// <summary>
	/// Profile index that was last opened, read by CloseProfile to restore that row's frame.
	/// </summary>
	int m_IndexNum;
	float mSaveContentPosY;
    /// <summary>
    /// Up to this many rows use the fixed content height; ViewScrollMax caps the row count when
    /// more profiles exist.
    /// </summary>
    private const int ViewMax = 5;
    private const int ViewScrollMax = 20;
    //加算値
    private const float AddHeightValue = (1080f / 18f);

    //リファレンスサイズ
    private const float ReferenceWidth = 480f; 
	/// <summary>
	/// Before resolution scaling, row 0 sits at (480, -30) and each later row is AddHeightValue
	/// (1080 / 18 = 60) lower, so row 3 is at y = -30 - 180 = -210.
	/// </summary>
	private const float ReferenceHeight = (-1*30f);
	/// <summary>
	/// Content height used when five or fewer profiles exist.
	/// </summary>
	private const float FixHeight = 300f;
	
	private const int ClearMax = 120;
	private const int StarMax = 360;
	/// <summary>
	/// Largest rank the four digit sprites show; a higher rank is shown as a minus sign.
	/// </summary>
	private const int RankMax = 9999;
	
	bool mLoading = false;
    private readonly Color BlueColor = new Color(0.5686f,0.6196f,0.7647f);
	
    /// <summary>
    /// 起動
    /// </summary>
	void Start () {
	}
	
    /// <summary>
    /// 更新
    /// </summary>
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			// Records every press so that OpenProfile can measure how far the pointer moved before
			// release.
			pushPos = Input.mousePosition;
		}
        //バックウィンドウが開いていないときは、コンテンツ位置を保存
		if(!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag) {
			// While no back-key window is open, the current content y is remembered. While one is
			// open and the panel is visible, the content is pinned there so the list cannot scroll
			// underneath.
			mSaveContentPosY = mContent.transform.position.y;
		}
        //バックウィンドウが開いて、親が表示しているならば、移動しないようにする
		else {
			if(mParent.activeSelf) {
				mContent.transform.SetPositionY(mSaveContentPosY);
			}
		}
	}
	
	public void ActiveRanking() {
        //カウント数を記録
		if(m_CountNum == null) {
			// One slot for each of the 25 profiles the build loop can scan.
			m_CountNum = new int[25];
		}
        for (int i = 0; i < 25; i++) {
			m_CountNum[i] = -1;
		}
		AllExpRankingInstantiate();
	}
	
    /// <summary>
    /// 有効化
    /// </summary>
    private void OnEnable () {
	}
	
    /// <summary>
    /// ScrollViewを削除
    /// </summary>
    public void DestroyScrollView () {
        foreach (Transform wObj in m_ScrollViewContent.transform) {
            Destroy(wObj.gameObject);
        }
    }
   
    /// <summary>
    /// ScrollViewにオブジェクト作成
    /// </summary>
    private void AllExpRankingInstantiate () {
		int rankingBoardNum = Singleton<GameManager>.Instance.RankingCount;
		if(mParent.activeSelf) {
			// Returns the scroll content to the top whenever the panel is shown.
			mContent.transform.SetLocalPositionY(0);
		}
        //コンテンツをリセットして、バー位置をトップにする
		if(rankingBoardNum <= ViewMax) {
			// With five or fewer profiles, rankingBoardNum is not filtered here; the build loop
			// still skips invalid EXP and stops at 25 profiles.
			m_ContentRectTrans.sizeDelta = new Vector2(0,FixHeight);
		}
		else {
			// Counts only the rows that will be shown, so the content height matches them.
			int wCount = 0;
			for(int i = 0;i < rankingBoardNum;i++) {
				int exp = Singleton<GameManager>.Instance.SelectProfile[i].mExp;
				//最大EXPを超えているものを除外
				if(exp > Bass3Define.ExpMax) {
					continue;
				}
				//EXPが0ならば、除外
				if(exp == 0) {
					continue;
				}
				wCount++;
			}
			
			rankingBoardNum = wCount;
			if(rankingBoardNum >= ViewScrollMax) {
				rankingBoardNum = ViewScrollMax;
			}
			// Example: 12 shown rows at resolution scale 1 give a height of 300 + (12 - 5) * 60 =
			// 720.
			m_ContentRectTrans.sizeDelta = new Vector2(0,FixHeight * Utility.GetResolutionScale().y + ((rankingBoardNum - ViewMax)*AddHeightValue*Utility.GetResolutionScale().y));
		}
        //クリア数チェック
        int ClearCountBak = -1;
		int rankCountBak = -1;
		int wLogCount = 0;
		Vector2 wNativeResolution = Singleton<AppInfo>.Instance.NativeResolution;
		int selfCount = -1;
        //ランキング表示
        for (int i = 0 ; wLogCount < rankingBoardNum ; i++) {
			if(i >= 25) {
				break;
			}
			int exp = Singleton<GameManager>.Instance.SelectProfile[i].mExp;
			//最大EXPを超えているものを除外
			if(exp > Bass3Define.ExpMax) {
				continue;
			}
			//EXPが0ならば、除外
			if(exp == 0) {
				continue;
			}
			// A row whose EXP equals the previous shown row's EXP shares its rank, so EXP values
			// 900, 900, 800 give ranks 1, 1, 3. Ties are only checked against the previous shown
			// row.
			int rankCount = wLogCount+1;
			if(ClearCountBak == exp) {
				rankCount = rankCountBak;
			}

            //テンプレートを読み込み
            GameObject wRankingLog =  (GameObject)Instantiate(Resources.Load("GUI/AllExpRankingLog"),Vector3.zero,Quaternion.Euler(0,0,0));
			wRankingLog.name = "AllExpRankingLog"+wLogCount;

            //テンプレートをスクロールビューに配置設定
			wRankingLog.transform.parent = m_ScrollViewContent.transform;
			Vector2 resoRate = Utility.GetResolutionScale();

			// See the row layout described at ReferenceHeight; both coordinates are then
			// multiplied by the resolution scale.
			Vector3 setPos = new Vector3(ReferenceWidth, ReferenceHeight + ( -1 *AddHeightValue * wLogCount),0);

			setPos.x *= resoRate.x;
			setPos.y *= resoRate.y;
			wRankingLog.transform.localPosition = setPos;
			wRankingLog.transform.localRotation = Quaternion.Euler(0,0,0);

			int cornerNum = 10;
			// Splits the rank into tens and ones: rank 14 shows textures 1 and 4. For rank 7 the
			// tens image is made fully transparent instead.
			int wRank0 = rankCount / cornerNum;
			int wRank1 = rankCount % cornerNum;
			if(wRank0 != 0) {
				Color color = new Color();
				color.r = 1;
				color.g = 1;
				color.b = 1;
				color.a = 1;
				wRankingLog.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = color;
				wRankingLog.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[wRank0];
			} else {
				Color color = new Color();
				color.r = 0;
				color.g = 0;
				color.b = 0;
				color.a = 0;
				wRankingLog.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = color;
			}

			if(wRank0 == 0) {
				float SetPos = wRankingLog.transform.Find("Rank0").transform.localPosition.x;
				float SetPos1 = wRankingLog.transform.Find("Rank1").transform.localPosition.x;
				float SetPosSub = SetPos - SetPos1;
				// A one-digit rank moves the ones digit 30% of the way toward the tens slot. With
				// Rank0 at x = -20 and Rank1 at 0, Rank1 moves to -6.
				wRankingLog.transform.Find("Rank1").transform.SetLocalPositionX(SetPos1 + SetPosSub*0.3f);
			}
			wRankingLog.transform.Find("Rank1").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[wRank1];

			AutoTextSetter wClassNum = wRankingLog.transform.Find("Class").GetComponent<AutoTextSetter>();
			UnityEngine.UI.Text wLvNum = wRankingLog.transform.Find("Lv").GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Text wExpNum = wRankingLog.transform.Find("Exp").GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Text wName = wRankingLog.transform.Find("Name").GetComponent<UnityEngine.UI.Text>();

			int rank = Singleton<GameManager>.Instance.SelectProfile[i].mRank;
			// Class text key zero-padded to two digits, so rank 3 gives "common/player_rank_03".
			wClassNum.setTextFileName("common/player_rank_" + rank.ToString("D2"), 0);
			wLvNum.text = Singleton<GameManager>.Instance.SelectProfile[i].mLv.ToString();
			wExpNum.text = Singleton<GameManager>.Instance.SelectProfile[i].mExp.ToString();
			wName.text = Singleton<GameManager>.Instance.SelectProfile[i].mName;

			int wFaceType = Singleton<GameManager>.Instance.SelectProfile[i].mAvatarID;
			if(wFaceType < 0 || wFaceType > Bass3Define.FaceTypeNum) {
				wRankingLog.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[0];
			}
			else {
				wRankingLog.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[wFaceType];
			}

			int wClothesType = Singleton<GameManager>.Instance.SelectProfile[i].mAvatarClothes;
			if(wClothesType < 0 || wClothesType > Bass3Define.ClothesTypeNum) {
				wRankingLog.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[0];
			}
			else {
				wRankingLog.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[wClothesType];
			}

			// Marks the player's own row by matching the profile ID with NiftyCloudData.ProfileId;
			// selfCount takes that row's tie-adjusted rank.
			if((Singleton<GameManager>.Instance.SelectProfile[i].mProfileId != null && Singleton<GameManager>.Instance.SelectProfile[i].mProfileId != string.Empty) &&
				(Singleton<GameManager>.Instance.SelectProfile[i].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))) {
				selfCount = rankCount;
			}
			wRankingLog.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mAllExpRanking;
			// The message carries the profile index i, not the row number, which is why m_CountNum
			// is needed to find the row again.
			wRankingLog.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker"+i;

			wRankingLog.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mAllExpRanking;
			wRankingLog.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker"+i;
			
			wRankingLog.transform.Find("Frame").gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[0];

			// Remembered for tie detection on the next shown row.
			ClearCountBak = exp;
			rankCountBak = rankCount;
			m_CountNum[i] = wLogCount;
			wLogCount++;
        }
		
		// The player's rank comes from EventPlayerRank unless their own row appeared in the list.
		int setRank = Singleton<GameManager>.Instance.EventPlayerRank;
		if(selfCount != -1) {
			setRank = selfCount;
		}
		
		int backupRank = setRank;
		// The clamp only affects the digits; backupRank keeps the unclamped value so that an
		// overflow can be detected.
		if(setRank >= RankMax) {
			setRank = RankMax;
		}
		
		int rankNum = setRank;
		int rankSetValue = 1000;
		int rankNumNum = 0;
		bool setFlag = false;
		
		float wScaleRate = wNativeResolution.x / Bass3Define.OriginalWidth; 
		if(rankNum > 0 && backupRank <= RankMax) {
			
			// Divides by 1000, 100, 10 and 1 in turn. For 305, the thousands digit 0 is hidden,
			// then 3 is shown and sets setFlag, so the following 0 and 5 are also shown. Leading
			// zeros are hidden, and the ones digit is forced visible.
			for(int i = 0;i < 4;i++) {
				// Ranks of 100 and above use all four sprites at 0.8 scale, positioned from
				// RankingNumPosX scaled by the native width over OriginalWidth.
				if(setRank >= 100) {
					Vector3 rankScale = new Vector3(0.8f,0.8f,0.8f);
					
					m_PlayerRankNum[i].transform.SetLocalScaleX(rankScale.x);
					m_PlayerRankNum[i].transform.SetLocalScaleY(rankScale.y);
					
					m_PlayerRankNum[i].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[i] * wScaleRate);
				}
				
				rankNumNum = rankNum / rankSetValue;
				rankNum = rankNum % rankSetValue;
				rankSetValue = (int)((float)rankSetValue * 0.1f);
				
				if( i == 3 && !setFlag) {
					setFlag = true;
				}
				
				if(rankNumNum != 0 || setFlag){
					setFlag = true;
					m_PlayerRankNum[i].SetActive(true);
					m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite("num_b_"+ (rankNumNum).ToString()); 
				}
				else{
					m_PlayerRankNum[i].SetActive(false);
				}
			}
		}
		else {
			for(int i = 0;i < 4;i++) {
				m_PlayerRankNum[i].SetActive(false);
			}
		}
		 
		int expSet = Singleton<GameManager>.Instance.PlayerEXP;
       
		// Below 100, the tens and ones sprites are moved to TopRankingNumPosX at full scale.
		if(setRank < 100) {
			Vector3 rankScale = new Vector3(1f,1f,1f);
			m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * wScaleRate);
			m_PlayerRankNum[2].transform.SetLocalScaleX(rankScale.x);
			m_PlayerRankNum[2].transform.SetLocalScaleY(rankScale.y);
			
			m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * wScaleRate);
			m_PlayerRankNum[3].transform.SetLocalScaleX(rankScale.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(rankScale.y);
			
			// A one-digit rank shifts the ones sprite 30% toward the tens sprite, as the row
			// digits do.
			if(setRank < 10) {
				float SetPos = m_PlayerRankNum[2].transform.position.x;
				float SetPos1 = m_PlayerRankNum[3].transform.position.x;
				float SetPosSub = SetPos - SetPos1;
				m_PlayerRankNum[3].transform.SetLocalPositionX(SetPos1 + SetPosSub*0.3f);
			}
		}
		
		// A player with no EXP gets only a minus sign, placed at x = -352 scaled by the width
		// ratio.
		if(expSet == 0) {
			for(int i = 0;i < 4;i++) {
				m_PlayerRankNum[i].SetActive(false);
			}
			m_PlayerRankNum[3].SetActive(true);
			
			
			float SetPos = m_PlayerRankNum[2].transform.position.x;
			float SetPos1 = m_PlayerRankNum[3].transform.position.x;
			float SetPosSub = SetPos - SetPos1;
			wScaleRate = wNativeResolution.x / Bass3Define.OriginalWidth; 
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * wScaleRate);
			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(1f);
			m_PlayerRankNum[3].transform.SetLocalScaleY(1f);
		}
		
		// A rank above RankMax is also shown as a single minus sign.
		if(backupRank > RankMax) {
			Vector3 rankScale = new Vector3(1f,1f,1f);
			
			for(int i = 0;i < 4;i++) {
				m_PlayerRankNum[i].SetActive(false);
			}
			
			m_PlayerRankNum[3].SetActive(true);
			
			
			float SetPos = m_PlayerRankNum[2].transform.position.x;
			float SetPos1 = m_PlayerRankNum[3].transform.position.x;
			float SetPosSub = SetPos - SetPos1;
			wScaleRate = wNativeResolution.x / Bass3Define.OriginalWidth; 
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * wScaleRate);
			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(rankScale.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(rankScale.y);
		}
		
		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;

		// Uses the same two-digit class key format as the rows.
		int classNum = (int)Singleton<GameManager>.Instance.PlayerRank;
		m_PlayerClassNum.setTextFileName("common/player_rank_" + classNum.ToString("D2"), 0);
		
		m_PlayerLvNum.text = Singleton<GameManager>.Instance.PlayerLV.ToString();

		// With no EXP, both level and EXP are shown as " - ".
		if(expSet > 0) {
        	m_PlayerLvNum.text = Singleton<GameManager>.Instance.PlayerLV.ToString();
			m_PlayerExpNum.text = expSet.ToString();
		}
		else {
			
			m_PlayerExpNum.text = " - ";
        	m_PlayerLvNum.text = " - ";
		}
		
		// Icon names are zero-padded to three digits, so face 7 gives "icon_character007".
		mPlayerFace.SetSprite("icon_character"+Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body"+Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
	}
	
	/// <summary>
	/// Message targets named by the row buttons; each suffix is a SelectProfile index.
	/// </summary>
	public void TouchRanker0() {
		OpenProfile(0);
	}
	public void TouchRanker1() {
		OpenProfile(1);
	}
	public void TouchRanker2() {
		OpenProfile(2);
	}
	public void TouchRanker3() {
		OpenProfile(3);
	}
	public void TouchRanker4() {
		OpenProfile(4);
	}
	public void TouchRanker5() {
		OpenProfile(5);
	}
	public void TouchRanker6() {
		OpenProfile(6);
	}
	public void TouchRanker7() {
		OpenProfile(7);
	}
	public void TouchRanker8() {
		OpenProfile(8);
	}
	public void TouchRanker9() {
		OpenProfile(9);
	}
	public void TouchRanker10() {
		OpenProfile(10);
	}
	public void TouchRanker11() {
		OpenProfile(11);
	}
	public void TouchRanker12() {
		OpenProfile(12);
	}
	public void TouchRanker13() {
		OpenProfile(13);
	}
	public void TouchRanker14() {
		OpenProfile(14);
	}
	public void TouchRanker15() {
		OpenProfile(15);
	}
	public void TouchRanker16() {
		OpenProfile(16);
	}
	public void TouchRanker17() {
		OpenProfile(17);
	}
	public void TouchRanker18() {
		OpenProfile(18);
	}
	public void TouchRanker19() {
		OpenProfile(19);
	}
	public void TouchRanker20() {
		OpenProfile(20);
	}
	public void TouchRanker21() {
		OpenProfile(21);
	}
	public void TouchRanker22() {
		OpenProfile(22);
	}
	public void TouchRanker23() {
		OpenProfile(23);
	}
	public void TouchRanker24() {
		OpenProfile(24);
	}
	public void TouchRanker25() {
		OpenProfile(25);
	}
	/// <summary>
	/// プロフィール表示
	/// </summary>
	/// <param name="index">コンテンツのナンバー</param>
	public void OpenProfile(int index) {
        // A release more than 5 pixels vertically from the press counts as a scroll: nothing opens
        // and no sound plays.
        if(Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5f) {
			return;
		}
        
		// Index 25 opens nothing and only plays the button sound.
		if(index != 25) {
			// The player's own profile opens through ProfileGUI with index 25 and its row frame is
			// not highlighted.
			if(Singleton<GameManager>.Instance.SelectProfile[index].mProfileId != null &&
				Singleton<GameManager>.Instance.SelectProfile[index].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId)) {
		        m_IndexNum = index;
				mParent.SetActive(false);
				m_ProfileGUI.openProfileGUI(25,ProfileGUI.OpenProfileNum.AllExpRanking);
			}
			else {
		        m_IndexNum = index;
				// Finds the row through m_CountNum and marks it with the highlighted frame before
				// hiding the list.
				GameObject parent = mContent.transform.Find("AllExpRankingLog"+m_CountNum[index]).gameObject;
				parent.transform.Find("Frame").transform.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[1];
				
				mParent.SetActive(false);
				m_ProfileGUI.openProfileGUI(index,ProfileGUI.OpenProfileNum.AllExpRanking);
			}
		}
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
    /// <summary>
    /// プロフィールを閉じる
    /// </summary>
    public void CloseProfile(){
		//ウィンドーを開ける
		mParent.SetActive(true);
		
		// Restores the normal frame on the row for m_IndexNum. For an own-profile row, this
		// re-applies the texture it already had.
		if(m_IndexNum != 25) {//ナンバ−が25じゃないとif文に入る
			GameObject parent = mContent.transform.Find("AllExpRankingLog"+m_CountNum[m_IndexNum]).gameObject;
			parent.transform.Find("Frame").transform.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[0];
		}
	}
	
    /// <summary>
    /// ウィンドウ終了ボタンが押されたときの処理
    /// </summary>
    private void CloseAllExpRanking () {
		//ウィンドウを閉じてよかったら矩形波を開放する
        if(!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay) {
			Singleton<GameManager>.Instance.OpenRectangleFlag = true;
			Singleton<GameManager>.Instance.OpenRectangle();
			mParent.SetActive(false);
	        Singleton<SoundManager>.Instance.PlaySE("seCancel");
			TormeToRectangle.Instance.SetSendObject(this.gameObject,"closeRectangle");
		}
		else {
			mParent.SetActive(false);
			closeRectangle();
		}
    }
	
	/// <summary>
	/// Final close step: closes the rectangle, hides this GUI and shows the leaderboard index
	/// again.
	/// </summary>
	void closeRectangle() {
		//矩形波を閉じる
		Singleton<GameManager>.Instance.CloseRectangle();
        this.gameObject.SetActive(false);
        m_LeaderBoardIndexGUI.SetActive(true);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
	}

    /// <summary>
    /// タイトル画面に戻る
    /// </summary>
    private void LoadMainMenu () {
        Singleton<GameManager>.Instance.LoadGameToTitle();
    }
}
