/*
 * Shows a leaderboard of players ranked by a count and a maximum weight, plus a panel with the
 * local player's own rank. OpenLMBMonsterRanking sends two requests through NCMBEventManager and
 * sets mLoading; Update waits until no request is pending, then LMBMonsterRankingInstantiate
 * builds one row per qualifying entry of GameManager.Instance.SelectProfile and fills in the
 * player panel. Each row's buttons send a "TouchRanker" message with the entry's SelectProfile
 * index, which reaches OpenProfile; OpenProfile hides the list, highlights the row and opens
 * ProfileGUI, and CloseProfile undoes this. m_CountNum maps SelectProfile indexes to row names so
 * those two methods can find the row. Closing may first show a rectangle ad, and closeRectangle
 * finishes the close.
 */
using UnityEngine;

public class LMBMonsterRankingGUI : MonoBehaviour
{
	bool mIsActiveBoatMoveGUI;
	[SerializeField]GameObject m_LeaderBoardIndexGUI;
	[SerializeField]ProfileGUI		m_ProfileGUI;
	[SerializeField]GameObject		m_ScrollViewContent;
	[SerializeField]RectTransform	m_ContentRectTrans;
	[SerializeField]Texture[]		m_PlayerFaceImage;
	[SerializeField]Texture[]		m_RankNumImage;
	[SerializeField]GameObject		m_BackButton;
	[SerializeField]GameObject[]	m_PlayerRankNum;
	[SerializeField]UnityEngine.UI.Text			m_PlayerName;
	[SerializeField]UnityEngine.UI.Text			m_PlayerLMBNum;
	[SerializeField]UnityEngine.UI.Text			m_PlayerLMBWeight;
	[SerializeField]GameObject		mParent;
	[SerializeField]GameObject		mLMBMonsterRanking;
	[SerializeField]GameObject		mContent;
	[SerializeField]Texture[]		m_Line;
	[SerializeField]tk2dSprite		mBackRectangle;

	[SerializeField]Texture[]		m_PlayerClothesImage;
	[SerializeField]tk2dSprite		mPlayerFace;
	[SerializeField]tk2dSprite		mPlayerClothes;

	[SerializeField]
	UnityEngine.UI.Text mWeightUnit;

	readonly Color BlueColor = new Color(0.5686f, 0.6196f, 0.7647f);

	public enum OpenType {
		PauseState,
		LandingState, //リーダーボードトップ画面からきたとき
	}
	/// <summary>
	/// Set by OpenLMBMonsterRanking.
	/// </summary>
	OpenType mOpenType;
	/// <summary>
	/// Maps a SelectProfile index to the row index i used in the row name "LMBMonsterRankingLog" +
	/// i; -1 means that entry got no row.
	/// </summary>
	int[] m_CountNum;
	/// <summary>
	/// Index last passed to OpenProfile, kept so CloseProfile can reset that row's frame; 25 means
	/// no row was highlighted.
	/// </summary>
	int m_IndexNum;

	/// <summary>
	/// Scroll position saved every frame while no back-key window is open, and written back while
	/// one is.
	/// </summary>
	float mSaveContentPosY;
	bool mLoading;

	/// <summary>
	/// Rows that fit in the fixed content height; content grows only beyond this.
	/// </summary>
	const int ViewMax = 5;
	/// <summary>
	/// Also bounds the build loop, so at most 20 rows are created.
	/// </summary>
	const int ViewScrollMax = 20;
	const float AddHeightValue = 60f;
	const float ReferenceWidth = 480f;
	const float ReferenceHeight = -30f;
	const float FixHeight = 300f;
	const int LMBNunMax = 9999;
	const float LMBWeightMax = 99999.99f;
	const int RankMax = 9999;

	// Use this for initialization
	void Start ()
	{
		// 25 matches the j limit in the build loop and the TouchRanker0-24 handlers.
		m_CountNum = new int[25];
		for (int i = 0; i < 25; i++) {
			m_CountNum[i] = -1; // -1が初期値の状態
		}
	}

	Vector3 pushPos;
	// Update is called once per frame
	void Update ()
	{
		// Both requests from OpenLMBMonsterRanking must have finished before the rows are built,
		// so this runs once per open.
		if(mLoading && NCMBEventManager.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			LMBMonsterRankingInstantiate();
			
			m_LeaderBoardIndexGUI.SetActive(false);
		}

		// Press position, compared in OpenProfile so that releasing a scroll drag does not open a
		// profile.
		if(Input.GetMouseButtonDown(0))
			pushPos = Input.mousePosition;

		if(GameManager.Instance.IsOpenBackKeyWindowFlag == false)
		{
			mSaveContentPosY = mContent.transform.position.y;
		}
		else
		{
			//上書き防止
			if(mParent.activeSelf)
				mContent.transform.SetPositionY(mSaveContentPosY);
		}
	}

	public void OpenLMBMonsterRanking(OpenType openType)
	{
		mOpenType = openType;

		mLoading = true;

		// Update polls the sync connecting count until both of these requests complete.
		NCMBEventManager.Instance.GetLMBMonsterData();
		NCMBEventManager.Instance.GetLMBMonsterOwnRank();
		
		// Activating the object is what lets Update run and notice the finished requests.
		gameObject.SetActive(true);

		mSaveContentPosY = 0.0f;
	}
	
	// Enable event
	void OnEnable ()
	{
	}

	void OnDisable ()
	{
		// Removes all generated rows so the next build starts with an empty list.
		foreach(Transform oldRank in m_ScrollViewContent.transform)
		{
			Destroy(oldRank.gameObject);
		}
	}

	private void LMBMonsterRankingInstantiate()
	{
		mBackRectangle.gameObject.SetActive(false);
		
		if(mParent.activeSelf)
			mContent.transform.SetLocalPositionY(0.0f);

		// With five or fewer entries this count is used unfiltered; the build loop below still
		// skips filtered entries through j.
		int RankingCouut = GameManager.Instance.RankingCount;
		//追加分の大きさ調整
		if(RankingCouut <= ViewMax)
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0.0f, FixHeight);
		}
		else
		{
			// Counts entries that will get a row, using the same filter as the build loop.
			int LMBmonsterCount = 0;
			for(int i=0;i<RankingCouut;i++)
			{
				int num = GameManager.Instance.SelectProfile[i].mLMBmonsterNum;
				float weight = GameManager.Instance.SelectProfile[i].mLMBmaxWeight;
				if(num>LMBNunMax)
					continue; //上限越え
				if(weight>LMBWeightMax)
					continue; //上限越え
				if(num == 0)
					continue;
				if((int)weight == 0)
					continue;
				LMBmonsterCount++;
			}
			RankingCouut = LMBmonsterCount;
			if(RankingCouut >= ViewScrollMax)
			{
				RankingCouut = ViewScrollMax;
			}

			// Example at scale 1 with 12 qualifying entries: 300 + (12 - 5) * 60 = 720.
			m_ContentRectTrans.sizeDelta = new Vector2(0.0f, FixHeight * Utility.GetResolutionScale().y + (RankingCouut - ViewMax) * (AddHeightValue * Utility.GetResolutionScale().y));
		}
		
		//生成
		int nowNum = -1;
		float nowWeight = -1.0f;
		int indexNum = -1;
		int j = 0;
		//解像度に合わせて座標位置をゲットする
		Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;

		int selectCount = -1;
		// i counts rows created and j walks SelectProfile; a skipped entry advances only j.
		for(int i=0;i<RankingCouut;)
		{
			if(j >= 25)
				break;

			int num = GameManager.Instance.SelectProfile[j].mLMBmonsterNum;
			float weight = GameManager.Instance.SelectProfile[j].mLMBmaxWeight;
			
			if(num>LMBNunMax)
			{
				j++;
				continue; //上限越え
			}
			if(weight>LMBWeightMax)
			{
				j++;
				continue; //上限越え
			}
			if(num == 0)
			{
				j++;
				continue;
			}
			if((int)weight == 0)
			{
				j++;
				continue;
			}

			//生成
			int rank = i+1; //繰り上がった場合の順位チェック用
			if(nowNum == num && nowWeight == weight)
			{ 
				rank = indexNum;
			}

			GameObject rankObj = (GameObject)Instantiate(Resources.Load("GUI/LMBMonsterRankingLog"),Vector3.zero,Quaternion.Euler(0.0f,0.0f,0.0f));
			// The name uses i, which m_CountNum records, so OpenProfile and CloseProfile can find
			// the row by name.
			rankObj.name = "LMBMonsterRankingLog" + i.ToString();
			rankObj.transform.parent = m_ScrollViewContent.transform;
			
			//横幅に合わせて位置オフセットを決める
			Vector2 offsetMul = Utility.GetResolutionScale();

			// Example for the third row (i = 2): y = -30 - 120 = -150 before scaling.
			Vector3 pos = new Vector3(ReferenceWidth, ReferenceHeight + (AddHeightValue * -1 * i), 0.0f);
			pos.x *= offsetMul.x;
			pos.y *= offsetMul.y;
			
			rankObj.transform.localPosition = pos;
			rankObj.transform.localRotation = Quaternion.Euler(0.0f,0.0f,0.0f);
			

			int NUM = 10;
			
			// Rank 17 puts digit 1 on Rank0 and 7 on Rank1; since at most 20 rows are built,
			// result stays 0 to 2.
			int result = rank / NUM;
			int amari = rank % NUM;
			if(result != 0)
			{
				rankObj.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = Color.white;
				rankObj.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[result];
			}
			else
			{
				//わかりにくいので、透明にしておく
				rankObj.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = new Color(0.0f,0.0f,0.0f,0.0f);;
			}
			if(result == 0)
			{
				// For one-digit ranks Rank0 is blank, so Rank1 moves 30% of the gap toward it.
				float multi = 0.3f;
				float posx = rankObj.transform.Find("Rank0").transform.localPosition.x;
				float posx2 = rankObj.transform.Find("Rank1").transform.localPosition.x;
				float difx = posx - posx2;
				rankObj.transform.Find("Rank1").transform.SetLocalPositionX(posx2 + (difx * multi));
				
			}
			rankObj.transform.Find("Rank1").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[amari];
			
			UnityEngine.UI.Text LMBNum = rankObj.transform.Find("Num").GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Text LMBWeight = rankObj.transform.Find("MaxWeight").GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Text LMBName = rankObj.transform.Find("Name").GetComponent<UnityEngine.UI.Text>();
			LMBNum.text = num.ToString();
			// When CheckLanguage is true the weight is divided by OneLbs and the unit text
			// switches to WeightUnit_en; the stored value is not changed.
			float w = weight;
			if(GameManager.Instance.CheckLanguage())
				w /= Bass3Define.OneLbs;
			LMBWeight.text = w.ToString("f2");
			LMBName.text = GameManager.Instance.SelectProfile[j].mName;
			
			int fildId = GameManager.Instance.SelectProfile[j].mAvatarID; //顔ID
			// IDs outside 0..FaceTypeNum fall back to the first face image.
			if(fildId<0 || fildId>Bass3Define.FaceTypeNum)
			{
				rankObj.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[0];
			}
			else
			{
				rankObj.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[fildId];
			}

			int clothesID = GameManager.Instance.SelectProfile[j].mAvatarClothes; //洋服ID
			if(clothesID<0 || clothesID > Bass3Define.ClothesTypeNum)
			{
				rankObj.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[0];
			}
			else
			{
				rankObj.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[clothesID];
			}
			
			// Marks the local player's own row; selectCount then holds the rank shown for it.
			if(GameManager.Instance.SelectProfile[j].mProfileId != null &&
				GameManager.Instance.SelectProfile[j].mProfileId != string.Empty &&
				GameManager.Instance.SelectProfile[j].mProfileId.Equals(GameManager.Instance.NiftyCloudData.ProfileId))
			{
				selectCount = rank;
			}
			
			if(GameManager.Instance.CheckLanguage())
			{
				rankObj.transform.Find("MaxWeightUnit").GetComponent<UnityEngine.UI.Text>().text	= Bass3Define.WeightUnit_en;
			}
			
			else
			{
				rankObj.transform.Find("MaxWeightUnit").GetComponent<UnityEngine.UI.Text>().text	= Bass3Define.WeightUnit_jp;
			}

			rankObj.transform.Find("Frame").gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[0];
			rankObj.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mLMBMonsterRanking;
			// The message uses j, not i, so the handler receives the SelectProfile index.
			rankObj.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + j;

			rankObj.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mLMBMonsterRanking;
			rankObj.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + j;

			nowNum = num;
			nowWeight = weight;
			indexNum = rank;

			m_CountNum[j] = i;
			i++;
			j++;
		}


		// The local player's own count and maximum weight, read for the fishing game mode.
		int playerNum = GameManager.Instance.monsterSizeFishing((int)GameManager.GameMode.GameMode_fishing); //引数はゲームモードでしかないぞおおおお
		float playerWeight = GameManager.Instance.getMaxWeight((int)GameManager.GameMode.GameMode_fishing);
		if(playerNum==0)
			playerWeight = 0;

		//プレイヤーのランキングゲット
		int checkRank = -1;
		// The rank from the server is used only when the player has a nonzero count and weight; a
		// row found in the list overrides it.
		if(playerNum != 0 && playerWeight != 0)
			checkRank = GameManager.Instance.EventPlayerRank;
		
		//イベントリストに何かあれば
		//イベントリストが存在していれば、プレイヤーランク情報を更新しておく
		if(selectCount != -1)
		{
			checkRank = selectCount;
		}
		// Keeps the unclamped rank, so ranks above 9999 can be told apart after checkRank is
		// clamped.
		int EventPlayerRank = checkRank; //EventPlayerRankというのは、表示を目的とした順位情報(表示しないなら-1とする)
		if(checkRank >= RankMax)
			checkRank = RankMax; //表示を9999でクランプ

		int CheckFigureRank = checkRank;

		int FigureCount = 1000;
		bool startFlag = false;
		//割り切れなかったときの対策(原因不明)
		float rate = vec.x / Bass3Define.OriginalWidth;

		if(checkRank > 0 && EventPlayerRank <= RankMax )
		{
			// FigureCount goes 1000, 100, 10, 1; rank 457 hides digit 0 and shows 4, 5, 7; leading
			// zeros stay hidden, but startFlag forces the last digit on, so rank 5 shows "5".
			for(int i = 0;i<4;i++)
			{
				//イベントは1-9999
				if(checkRank >= 100)
				{
					// Ranks of 100 or more shrink the digits to 0.8 and move them to
					// RankingNumPosX scaled by rate.
					TransformExtensions.SetLocalScaleX(m_PlayerRankNum[i].transform, 0.8f);
					TransformExtensions.SetLocalScaleY(m_PlayerRankNum[i].transform, 0.8f);
					TransformExtensions.SetLocalPositionX(m_PlayerRankNum[i].transform, Bass3Define.RankingNumPosX[i] * rate);
				}
				
				int n = CheckFigureRank / FigureCount ;
				CheckFigureRank %= FigureCount;

				FigureCount  = (int) (FigureCount * 0.1f);
				if(i == 3 && startFlag == false)
				{
					startFlag = true;
				}
				
				if(n != 0 || startFlag) 
				{
					startFlag = true;
					m_PlayerRankNum[i].SetActive(true);
					m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + n);
				}
				else
				{
					m_PlayerRankNum[i].SetActive(false);
				}
			}
		}
		else
		{ //ランキングから脱落or最下位なら最下位表示
			// No valid rank: all digit sprites are hidden.
			for(int i=0;i<4;i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
		}

		// Below 100, which includes -1, digits 2 and 3 are reset to full size at the
		// TopRankingNumPosX positions; below 10 the last digit moves further, to -352 * rate.
		if(checkRank < 100)
		{
			Vector3 NumSize = new Vector3(1.0f, 1.0f, 1.0f);
			m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * rate);
			m_PlayerRankNum[2].transform.SetLocalScaleX(NumSize.x);
			m_PlayerRankNum[2].transform.SetLocalScaleY(NumSize.y);
			
			m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * rate);
			m_PlayerRankNum[3].transform.SetLocalScaleX(NumSize.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(NumSize.y);
			
			if(checkRank < 10)
			{
				float pos3 = m_PlayerRankNum[2].transform.position.x;
				float pos4 = m_PlayerRankNum[3].transform.position.x;
				float dif1 = pos3 - pos4;
				rate = vec.x / Bass3Define.OriginalWidth; //割り切れなかったときの対策(unity5バグ)
				m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * rate );
			}
			// A zero count shows only digit 3, as a minus sprite.
			if(playerNum == 0)
			{
				for(int i=0;i<4;i++)
				{
					m_PlayerRankNum[i].SetActive(false);
				}
				m_PlayerRankNum[3].SetActive(true);
				
				float pos3 = m_PlayerRankNum[2].transform.position.x;
				float pos4 = m_PlayerRankNum[3].transform.position.x;
				float dif1 = pos3 - pos4;
				rate = vec.x / Bass3Define.OriginalWidth; //割り切れなかったときの対策(unity5バグ)
				m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * rate);
				
				m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
				m_PlayerRankNum[3].transform.SetLocalScaleX(NumSize.x);
				m_PlayerRankNum[3].transform.SetLocalScaleY(NumSize.y);
			}
		}
		// Ranks past 9999 skip the digit loop and show the same minus sprite.
		if(EventPlayerRank > RankMax)
		{
			Vector3 NumSize = new Vector3(1.0f, 1.0f, 1.0f);
			for(int i=0;i<4;i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
			m_PlayerRankNum[3].SetActive(true);
			float pos3 = m_PlayerRankNum[2].transform.position.x;
			float pos4 = m_PlayerRankNum[3].transform.position.x;
			float dif1 = pos3 - pos4;
			rate = vec.x / Bass3Define.OriginalWidth; //割り切れなかったときの対策(unity5バグ)
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * rate);
			
			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(NumSize.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(NumSize.y);
		}
		
		
		
		
		m_PlayerName.text = GameManager.Instance.PlayerName;
		
		// Zero values show a dash placeholder instead of a number.
		if(playerNum==0)
			m_PlayerLMBNum.text = "  -  ";
		else
			m_PlayerLMBNum.text = playerNum.ToString();
		
		float pw = playerWeight;
		if(GameManager.Instance.CheckLanguage())
			pw /= Bass3Define.OneLbs;
		if(pw == 0.0f)
		{
			m_PlayerLMBWeight.text = "  -  ";
		}
		else
		{
			m_PlayerLMBWeight.text = pw.ToString("f2");
		}
		
		
		//プレイヤー情報反映
		mPlayerFace.SetSprite("icon_character"+ GameManager.Instance.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body"+ GameManager.Instance.PlayerData.getEquipClothes().ToString("D3"));
		if(GameManager.Instance.CheckLanguage())
		{
			mWeightUnit.text = Bass3Define.WeightUnit_en;
		}
		else
		{
			mWeightUnit.text = Bass3Define.WeightUnit_jp;
		}
	}
	

	/// <summary>
	/// These handlers are the targets of the row messages; each passes its SelectProfile index to
	/// OpenProfile.
	/// </summary>
	public void TouchRanker0() 
	{
		OpenProfile(0);
	}
	public void TouchRanker1() 
	{
		OpenProfile(1);
	}
	public void TouchRanker2() 
	{
		OpenProfile(2);
	}
	public void TouchRanker3() 
	{
		OpenProfile(3);
	}
	public void TouchRanker4() 
	{
		OpenProfile(4);
	}
	public void TouchRanker5() 
	{
		OpenProfile(5);
	}
	public void TouchRanker6() 
	{
		OpenProfile(6);
	}
	public void TouchRanker7() 
	{
		OpenProfile(7);
	}
	public void TouchRanker8() 
	{
		OpenProfile(8);
	}
	public void TouchRanker9() 
	{
		OpenProfile(9);
	}
	public void TouchRanker10() 
	{
		OpenProfile(10);
	}
	public void TouchRanker11() 
	{
		OpenProfile(11);
	}
	public void TouchRanker12() 
	{
		OpenProfile(12);
	}
	public void TouchRanker13() 
	{
		OpenProfile(13);
	}
	public void TouchRanker14() 
	{
		OpenProfile(14);
	}
	public void TouchRanker15() 
	{
		OpenProfile(15);
	}
	public void TouchRanker16() 
	{
		OpenProfile(16);
	}
	public void TouchRanker17() 
	{
		OpenProfile(17);
	}
	public void TouchRanker18() 
	{
		OpenProfile(18);
	}
	public void TouchRanker19() 
	{
		OpenProfile(19);
	}

	public void TouchRanker20() 
	{
		// ViewScrollMax is 20, so this matches its neighbours.
		OpenProfile(ViewScrollMax);
	}

	public void TouchRanker21() 
	{
		OpenProfile(21);
	}
	public void TouchRanker22() 
	{
		OpenProfile(22);
	}
	public void TouchRanker23() 
	{
		OpenProfile(23);
	}
	public void TouchRanker24() 
	{
		OpenProfile(24);
	}
	public void TouchRanker25() 
	{
		// 25 is treated by OpenProfile as the local player's own profile.
		OpenProfile(25); //25番の処理
	}
	
	public void OpenProfile(int index)
	{
		// A vertical move of 5 pixels or more since the press counts as a scroll, not a tap.
		if(Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5f)
			return;
		
		if(index != 25)
		{
			// Another player's entry: its row frame gets m_Line[1] and ProfileGUI opens at that
			// index; the player's own entry opens ProfileGUI at 25 with no highlight.
			if(string.IsNullOrEmpty(GameManager.Instance.SelectProfile[index].mProfileId) ||
				!GameManager.Instance.SelectProfile[index].mProfileId.Equals(GameManager.Instance.NiftyCloudData.ProfileId))
			{
				m_IndexNum = index;
				
				//プロフィール画面表示時のランキングの色
				GameObject rankObj = mContent.transform.Find("LMBMonsterRankingLog" + m_CountNum[index]).gameObject;
				rankObj.transform.Find("Frame").transform.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[1];
				
				mParent.SetActive(false);
				
				m_ProfileGUI.openProfileGUI(index,ProfileGUI.OpenProfileNum.LMBMonsterRanking);
				
			}
			else
			{ //自分のプロフィールを表示しようとした時
				m_IndexNum = index;
				mParent.SetActive(false);
				
				m_ProfileGUI.openProfileGUI(25,ProfileGUI.OpenProfileNum.LMBMonsterRanking);
			}
			
		}
		else
		{
			m_IndexNum = index;
			mParent.SetActive(false);
			
			m_ProfileGUI.openProfileGUI(25,ProfileGUI.OpenProfileNum.LMBMonsterRanking);
		}
		
		
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
	/// <summary>
	/// Shows the list again and gives the highlighted row back its normal frame.
	/// </summary>
	public void CloseProfile()
	{
		mParent.SetActive(true);
		
		
		
		//選択を解除(プロフィール画面表示時のランキングの色)
		if(m_IndexNum != 25)
		{
			GameObject rankObj = mContent.transform.Find("LMBMonsterRankingLog" + m_CountNum[m_IndexNum]).gameObject;
			rankObj.transform.Find("Frame").transform.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[0];
		}
	}

	/// <summary>
	/// If no rectangle is already open, ads are not suppressed and InterstitialSkip is false, it
	/// opens the rectangle and registers closeRectangle as its callback on this object; otherwise
	/// it closes at once.
	/// </summary>
	void CloseLMBMoncterRanking()
	{
		//広告非表示フラグがオフ	セットアップ時等は抜ける
		if(!GameManager.Instance.OpenRectangleFlag && !GameManager.Instance.IsAdNoDisplay)
		{
			//短すぎる場合は何もしない
			if(GameGUIManager.Instance.InterstitialSkip == false)
			{
				GameManager.Instance.OpenRectangleFlag = true;
				GameManager.Instance.OpenRectangle();
				// The backing rectangle is shown only when TormeToRectangle is not already
				// displaying.
				if(TormeToRectangle.Instance.IsDisplay == false)
				{
					mBackRectangle.gameObject.SetActive(true);
				}
				mParent.SetActive(false);
				Singleton<SoundManager>.Instance.PlaySE("seCancel");
				TormeToRectangle.Instance.SetSendObject(base.gameObject,"closeRectangle");
				GameGUIManager.Instance.InterstitialCounter++;
			}
			else
			{
				mParent.SetActive(false);
				
				closeRectangle();
			}
		}
		else
		{
			
			mParent.SetActive(false);
			
			closeRectangle();
		}
	}
	
	/// <summary>
	/// Hides the ad backing and closes the rectangle. Deactivating this object fires OnDisable,
	/// which destroys the rows, and the index GUI is shown again.
	/// </summary>
	void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);
		GameManager.Instance.CloseRectangle();
		
		gameObject.SetActive(false);
		//LMB画面表示時のGUI(BestBag)表示
		m_LeaderBoardIndexGUI.SetActive(true);
		
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		
	}

	void LoadMainMenu()
	{
			// Returns from the game to the title screen.
			GameManager.Instance.LoadGameToTitle();
	}
}
