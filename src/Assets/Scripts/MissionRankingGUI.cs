/*
 * Shows the mission ranking list fetched from the server, plus the player's own rank and score.
 * OpenMissionRanking requests the data and Update waits until no sync connection is pending before
 * MIssionRankingInstantiate builds one row per valid ranker under m_ScrollViewContent. Each row's
 * buttons send a TouchRanker message that leads to OpenProfile, which opens ProfileGUI;
 * CloseProfile restores the list. Closing goes through CloseMissionRanking, which may show an
 * interstitial rectangle first, and then closeRectangle. Deactivating the object destroys the
 * rows, so every open rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionRankingGUI : MonoBehaviour 
{
    public enum OpenType : int
    {
        PauseState		= 0,
        LandingState	,
    }

	[SerializeField] private GameObject			m_LeaderBoardIndexGUI;
	[SerializeField] private ProfileGUI 		m_ProfileGUI;
	[SerializeField] private AutoTextSetter		m_MissionClearText;
	[SerializeField] private GameObject			m_ScrollViewContent;
	[SerializeField] private RectTransform		m_ContentRectTrans;
	/// <summary>
	/// Indexed by a ranker's avatar face ID; entry 0 is the fallback for out-of-range IDs.
	/// </summary>
	[SerializeField] private Texture[]			m_PlayerFaceImage;
	/// <summary>
	/// Indexed by a single decimal digit 0 to 9, for the tens and ones images of each row's rank.
	/// </summary>
	[SerializeField] private Texture[]			m_RankNumImage;
    [SerializeField] private GameObject         m_BackButton;
    /// <summary>
    /// Four digit slots for the player's own rank, from thousands to ones; slot 3 also shows the
    /// minus sprite when there is no valid rank.
    /// </summary>
    [SerializeField] private GameObject[]       m_PlayerRankNum;
	[SerializeField] private Text				m_PlayerName;
	[SerializeField] private Text				m_PlayerClearNum;
	[SerializeField] private Text				m_PlayerStarNum;
	[SerializeField] private GameObject			mParent;
    [SerializeField] private GameObject         mMissionRanking;
	[SerializeField] private GameObject			mContent;
	/// <summary>
	/// Entry 0 is the normal row frame and entry 1 is the highlight set while that ranker's profile
	/// is open.
	/// </summary>
	[SerializeField] private Texture[] 			m_Line;
	[SerializeField] private tk2dSprite			mBackRectangle;
	[SerializeField] private Texture[]			m_PlayerClothesImage;
	[SerializeField] private tk2dSprite			mPlayerFace;
	[SerializeField] private tk2dSprite			mPlayerClothes;
	[SerializeField] private GameObject			mMissionGUI = null;
	[SerializeField] private GameObject			m3DRotationGUI = null;

	private bool			mIsActiveBoatMoveGUI = false;
	private OpenType 		mOpenType = OpenType.PauseState;

	/// <summary>
	/// Pointer position at the last press, compared in OpenProfile to tell a tap from a scroll
	/// drag.
	/// </summary>
	Vector3		pushPos = Vector3.zero;

	private readonly Color BlueColor = new Color(0.5686f,0.6196f,0.7647f);
	/// <summary>
	/// Maps a SelectProfile index to the row number used in that row's object name; slots without a
	/// row keep -1.
	/// </summary>
	private int[]	m_CountNum;
	/// <summary>
	/// Index last passed to OpenProfile, read by CloseProfile; 25 means the player's own profile.
	/// </summary>
	private int		m_IndexNum = 0;
	private float mSaveContentPosY = 0;	// ダイアログ表示中のスクロールの値を保存し、表示中は常に適用させる.ネイティブカメラ起動後にスクロールがおかしくなるのを修正.

	/// <summary>
	/// Set by OpenMissionRanking and cleared by Update once every pending request has finished, so
	/// the list is built once per open.
	/// </summary>
	private bool mLoading = false;

	/// <summary>
	/// Up to ViewMax rows fit in the fixed content height, and ViewScrollMax caps the rows counted
	/// for the scroll height.
	/// </summary>
	const int		ViewMax = 5;
	const int		ViewScrollMax = 20;
	const float		AddHeightValue = 60.0f;
	const float		ReferenceWidth = 480.0f;
	const float 	ReferenceHeight = -30.0f;
	const float 	FixHeight = 300.0f;

	const int		ClearMax = 120;
	const int		StarMax = 360;
	/// <summary>
	/// Highest rank drawn with digits; larger ranks show a minus sprite instead.
	/// </summary>
	const int		RankMax = 9999;



	/// <summary>
	/// 25 slots, matching the loop in MIssionRankingInstantiate, which stops after 25 profiles.
	/// </summary>
	void Start ()
	{
		m_CountNum = new int[25];
		for (int i = 0; i < 25; i++)
		{
			m_CountNum[i] = -1;
		}
	}

	/// <summary>
	/// Builds the list only after the network sync count drops to zero, and keeps the scroll
	/// content pinned while a back-key dialog is open.
	/// </summary>
	void Update () 
	{
		// ミッション総合ランキング情報をネットから取ってきて一覧表示する.
		if (mLoading && Singleton< NCMBEventManager >.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;

			mParent.SetActive(true);

			MIssionRankingInstantiate();

			m_LeaderBoardIndexGUI.SetActive(false);
		}

		// スクロールViewの座標調整.

		if (Input.GetMouseButtonDown(0))
		{
			// Recorded on every press so a later button message can check how far the pointer
			// moved.
			pushPos = Input.mousePosition;
		}
		if (!Singleton< GameManager>.Instance.IsOpenBackKeyWindowFlag)
		{
			// ダイアログ表示中はダイアログ生成前のスクロールビューの位置を保存.
			mSaveContentPosY = mContent.transform.position.y;
		}
		else
		{
			// ダイアログ表示中は座標を固定.
			if (mParent.activeSelf)
			{
				// Reapplies the y saved before the dialog opened, each frame, for as long as the
				// list is visible.
				mContent.transform.SetPositionY(mSaveContentPosY);
			}
		}
	}

	/// <summary>
	/// The caller must not expect rows at once; they appear on the first Update after both requests
	/// complete.
	/// </summary>
	public void OpenMissionRanking(OpenType openType)
	{
		mOpenType = openType;
		mLoading = true;

		Singleton< NCMBEventManager >.Instance.GetMissionClearProfileData();
		Singleton< NCMBEventManager >.Instance.GetMissionClearOwnRank();

		this.gameObject.SetActive(true);
	}

	void OnEnable()
	{
	}

	/// <summary>
	/// Clears every row so a reopen does not stack new rows on old ones.
	/// </summary>
	void OnDisable()
	{
		foreach (Transform child in m_ScrollViewContent.transform)
		{
			GameObject.Destroy(child.gameObject );
		}
	}




	/// <summary>
	/// Lays out the ranking rows, sizes the scroll content and then fills in the player's own rank,
	/// score and avatar icons.
	/// </summary>
	void MIssionRankingInstantiate()
	{
		if (mParent.activeSelf)
		{
			// Starts the scroll view at its top for each rebuild.
			mContent.transform.SetLocalPositionY(0);
		}

		int totalNum = Singleton< GameManager>.Instance.RankingCount;

		// With five or fewer entries the height is fixed and entries are not pre-filtered; the
		// loop below still skips invalid ones.
		if (totalNum <= ViewMax)
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0,FixHeight);
		}
		else
		{
			// 表示対象となるランカーの数を数える.
			int validNum = 0;
			// Uses the same validity rules as the row loop, so the content height matches the rows
			// actually created.
			for (int i = 0; i < totalNum; i++)
			{
				int checkPoint = Singleton< GameManager>.Instance.SelectProfile[i].mMissionTotalPoint;
				int checkClearNum = Singleton< GameManager>.Instance.SelectProfile[i].mMissionTotalClearNum;
				if (checkPoint > Bass3Define.MaxMissionTotalPoint || checkClearNum > Bass3Define.MaxMissionTotalClear)
				{
					continue;
				}
				if (checkPoint == 0 || checkClearNum == 0)
				{
					continue;
				}
				validNum++;
			}
			totalNum = validNum;

			if (totalNum >= ViewScrollMax)
			{
				totalNum = ViewScrollMax;
			}
			// Example: 12 valid rankers at a resolution scale y of 1 give 300 + (12 - 5) * 60 =
			// 720.
			m_ContentRectTrans.sizeDelta = new Vector2(0,FixHeight * Utility.GetResolutionScale().y + ((totalNum - ViewMax) * (AddHeightValue * Utility.GetResolutionScale().y)));
		}

		int preTotalPoint = -1;
		int preTotalClearNum = -1;
		int preRank = -1;
		int Count = 0;
		Vector2 native = Singleton< AppInfo >.Instance.NativeResolution;
		int myRank = -1;

		// i counts rows created, while Count walks SelectProfile and also advances past skipped
		// entries; the loop ends at totalNum rows or after 25 profiles.
		for (int i = 0; i < totalNum; )
		{
			if (Count >= 25)
			{
				break;
			}

			// 異常値はランキング処理しない.
			int totalpoint = Singleton< GameManager>.Instance.SelectProfile[Count].mMissionTotalPoint;
			int totalclearnum = Singleton< GameManager>.Instance.SelectProfile[Count].mMissionTotalClearNum;
			if (totalpoint > Bass3Define.MaxMissionTotalPoint || totalclearnum > Bass3Define.MaxMissionTotalClear)
			{
				Count++;
				continue;
			}

			// クリア数０のミッション未プレイは表示しない & クリア数が０
			if (totalpoint == 0 || totalclearnum == 0)
			{
				Count++;
				continue;
			}

			// Equal points and clear count share the previous rank, so scores 500/10, 500/10 and
			// 400/9 get ranks 1, 1 and 3.
			int rank = i+1;
			if (preTotalPoint == totalpoint && preTotalClearNum == totalclearnum)
			{
				// 前のランカーと総合スコアもクリア数も同じだったら同じ順位を付ける.
				rank = preRank;
			}

			GameObject tmpRanking = (GameObject)Instantiate(Resources.Load("GUI/TotalMissionRankingLog"), Vector3.zero, Quaternion.Euler(0,0,0));
			tmpRanking.name = "TotalMissionRankingLog" + i.ToString();
			tmpRanking.transform.parent = m_ScrollViewContent.transform;
			Vector2 resolution = Utility.GetResolutionScale();			
			// Row i sits at y = -30 - 60 * i before scaling, so row 2 is at -150.
			Vector3 pos = new Vector3(ReferenceWidth, ReferenceHeight + -60.0f*i, 0);
			pos.x *= resolution.x;
            pos.y *= resolution.y;
			tmpRanking.transform.localPosition = pos;
			tmpRanking.transform.localRotation = Quaternion.Euler(0,0,0);

			const int NumMax = 10;
			// Ranks here come from at most 25 rows, so two digits are enough.
			int Rank0 = rank/NumMax;    // 十の位.
			int Rank1 = rank%NumMax;    // 一の位.
			if (Rank0 != 0)
			{
				Color tmp3;
				tmp3.r = 1.0f;
				tmp3.g = 1.0f;
				tmp3.b = 1.0f;
				tmp3.a = 1.0f;
				tmpRanking.transform.Find("Rank0").GetComponent<RawImage>().color = tmp3;
				tmpRanking.transform.Find("Rank0").GetComponent<RawImage>().texture = m_RankNumImage[Rank0];
			}
			else
			{
				Color tmp3;
				tmp3.r = 0.0f;
				tmp3.g = 0.0f;
				tmp3.b = 0.0f;
				tmp3.a = 0.0f;
				tmpRanking.transform.Find("Rank0").GetComponent<RawImage>().color = tmp3;
			}

			if (Rank0 == 0)
			{
				// ランクの十の位がなかったらランク1の位置を左に寄せて並びを良くする.
				float Posx0 = tmpRanking.transform.Find("Rank0").transform.localPosition.x ;
				float Posx1 = tmpRanking.transform.Find("Rank1").transform.localPosition.x ;
				// Moves the ones digit 30% of the way toward the hidden tens slot; for example,
				// tens at x -20 and ones at x 0 put the ones digit at -6.
				float diffx = Posx0 - Posx1;

				tmpRanking.transform.Find("Rank1").transform.SetLocalPositionX(Posx1 + diffx*0.3f);
			}

			tmpRanking.transform.Find("Rank1").GetComponent<RawImage>().texture = m_RankNumImage[Rank1];

			//--- タイム,名前,顔を表示.

			Text point 		= tmpRanking.transform.Find("TotalPoint").GetComponent<Text>();
			Text num		= tmpRanking.transform.Find("TotalClear").GetComponent<Text>();
			Text name 		= tmpRanking.transform.Find("Name").GetComponent<Text>();
			point.text       		= totalpoint.ToString();
			num.text        		= totalclearnum.ToString();
			name.text 				= Singleton< GameManager>.Instance.SelectProfile[Count].mName;

			//---- 顔,服表示.

			int faceRand = Singleton< GameManager>.Instance.SelectProfile[Count].mAvatarID;
			// IDs outside 0 through FaceTypeNum fall back to face image 0; clothes below use the
			// same rule.
			if (faceRand < 0 || faceRand > Bass3Define.FaceTypeNum)
			{
				// 仕様外データだったら顔は普通にしておく.
				tmpRanking.transform.Find("Image").GetComponent<RawImage>().texture 	= m_PlayerFaceImage[0];
			}
			else
			{
				tmpRanking.transform.Find("Image").GetComponent<RawImage>().texture 	= m_PlayerFaceImage[faceRand];
			}

			int clothesRand = Singleton< GameManager>.Instance.SelectProfile[Count].mAvatarClothes;
			if (clothesRand < 0 || clothesRand > Bass3Define.ClothesTypeNum)
			{
				// 仕様外データだったら服は普通にしておく.
				tmpRanking.transform.Find("ImageClothes").GetComponent<RawImage>().texture 	= m_PlayerClothesImage[0];
			}
			else
			{
				tmpRanking.transform.Find("ImageClothes").GetComponent<RawImage>().texture 	= m_PlayerClothesImage[clothesRand];
			}

			// Records the rank shown for the player's own row, which later takes priority over the
			// rank sent by the server.
			if (Singleton< GameManager>.Instance.SelectProfile[Count].mProfileId != null &&
				Singleton< GameManager>.Instance.SelectProfile[Count].mProfileId != string.Empty &&
				Singleton< GameManager>.Instance.SelectProfile[Count].mProfileId.Equals(Singleton< GameManager>.Instance.NiftyCloudData.ProfileId))
			{
				myRank = rank;
			}



			tmpRanking.transform.Find("Frame").gameObject.GetComponent<RawImage>().texture    				= m_Line[0];
            tmpRanking.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject 			= mMissionRanking;
			// The message carries the profile index Count, not the row number i, so OpenProfile
			// indexes SelectProfile directly.
			tmpRanking.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName 			= "TouchRanker" + Count;

			tmpRanking.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject 	= mMissionRanking;
			tmpRanking.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName 	= "TouchRanker" + Count;

			preTotalPoint = totalpoint;
			preTotalClearNum = totalclearnum;
			preRank = rank;

			// Lets OpenProfile and CloseProfile find this row's object by name from its profile
			// index.
			m_CountNum[Count] = i;
			i++;
			Count++;
		}

		// プレイヤー本人のアイコン.
		int myTotalPoint = Singleton< GameManager>.Instance.GetMissionTotalPoint();
		int myTotalClearNum = Singleton< GameManager>.Instance.GetMissionTotalClear();

		int myRank2 = -1;
		// A server rank is used only when the player has both points and clears; otherwise it
		// stays -1.
		if (myTotalPoint != 0 && myTotalClearNum != 0)
		{
			myRank2 = Singleton< GameManager>.Instance.EventPlayerRank;
		}
		if (myTotalPoint >= Bass3Define.MaxMissionTotalPoint)
		{
			myTotalPoint = Bass3Define.MaxMissionTotalPoint;
		}
		if (myTotalClearNum >= Bass3Define.MaxMissionTotalClear)
		{
			myTotalClearNum = Bass3Define.MaxMissionTotalClear;
		}

		//----------------- マイランクアップ処理.
		if (myRank != -1)
		{
			// ランキング順位にプレイヤーのデータがあった場合はそっちを優先して使用.
			myRank2 = myRank;
		}

		// Keeps the unclamped rank so ranks above 9999 can still be detected after clamping.
		int	backup_myRank2 = myRank2;	// マイナス判定用.

		if (myRank2 >= RankMax)
		{
			myRank2 = RankMax;
		}

		int tmpMyRank = myRank2;
		int Divide = 1000;
		int Num = 0;
		bool mFlag = false;
		float screenRate = native.x / Bass3Define.OriginalWidth;

		// Splits the rank into thousands, hundreds, tens and ones, hiding leading zeros.
		if (tmpMyRank > 0 && backup_myRank2 <= RankMax)
		{
			for (int i = 0; i < 4; i++)
			{
				if (myRank2 >= 100)
				{
					Vector3 rankScale = new Vector3(0.8f,0.8f,0.8f);
					m_PlayerRankNum[i].transform.SetLocalScaleX(rankScale.x);    // インスペクタで変更しないこと.
					m_PlayerRankNum[i].transform.SetLocalScaleY(rankScale.y);    // インスペクタで変更しないこと.
					m_PlayerRankNum[i].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[i] * screenRate);  // インスペクタで変更しないこと.
				}
				// Example: rank 47 gives digits 0, 0, 4 and 7, so slots 0 and 1 are hidden and
				// slots 2 and 3 show 4 and 7.
				Num = tmpMyRank/Divide;
				tmpMyRank = tmpMyRank%Divide;
				Divide = (int)(Divide*0.1f);

				// The ones slot is always shown, so a rank always shows at least one digit.
				if (i == 3 && mFlag == false)
				{
					mFlag = true;
				}

				if (Num != 0 || mFlag == true)
				{
					mFlag = true;
					m_PlayerRankNum[i].SetActive(true);
					m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + Num);
				}
				else
				{
					m_PlayerRankNum[i].SetActive(false);
				}
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
		}

		// Ranks below 100, including -1 for no rank, reset slots 2 and 3 to the larger top-rank
		// layout that the loop may have scaled down.
		if (myRank2 < 100)
		{
			Vector3 rankScale = new Vector3(1f,1f,1f);
			// 右肩の「位」を表示する座標の修正処理.
			m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * screenRate);   // インスペクタで変更しないこと.

			m_PlayerRankNum[2].transform.SetLocalScaleX(rankScale.x);    // インスペクタで変更しないこと.
			m_PlayerRankNum[2].transform.SetLocalScaleY(rankScale.y);    // インスペクタで変更しないこと.

			m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * screenRate);   // インスペクタで変更しないこと.
			m_PlayerRankNum[3].transform.SetLocalScaleX(rankScale.x);    // インスペクタで変更しないこと.
			m_PlayerRankNum[3].transform.SetLocalScaleY(rankScale.y);    // インスペクタで変更しないこと.

			// With a single digit, the ones slot moves to the same x where the minus sprite is
			// shown.
			if (myRank2 < 10)
			{
				screenRate = native.x / Bass3Define.OriginalWidth;

				// 右肩が低下しない場合は座標をずらしとく.
				m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * screenRate);
			}

			if ((myTotalPoint == 0 && myTotalClearNum == 0) || backup_myRank2 > RankMax)
			{
				// プレイヤーデータから取ってきた情報が読み込めなかった.
				// または順位が9999より大きかったらハイフン表示でランキング順位非表示.
				for (int i = 0; i < 4; i++)
				{
					m_PlayerRankNum[i].SetActive(false);
				}

                m_PlayerRankNum[3].SetActive(true);

                screenRate = native.x / Bass3Define.OriginalWidth;
                m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * screenRate);
                m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");

                // 変更されているのでもう一回指定.
                m_PlayerRankNum[3].transform.SetLocalScaleX(rankScale.x);    // インスペクタで変更しないこと.
                m_PlayerRankNum[3].transform.SetLocalScaleY(rankScale.y);    // インスペクタで変更しないこと.
            }
		}

		//---------------------

		if (backup_myRank2 > RankMax)
		{
			// A rank above 9999 was clamped to 9999, so it skipped the block above; it gets the
			// same minus display here.
			Vector3 rankScale = new Vector3(1f,1f,1f);

			for (int i = 0; i < 4; i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
			m_PlayerRankNum[3].SetActive(true);

			screenRate = native.x / Bass3Define.OriginalWidth;
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * screenRate);

			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");

			// 変更されているのでもう一回指定.
			m_PlayerRankNum[3].transform.SetLocalScaleX(rankScale.x);    // インスペクタで変更しないこと.
			m_PlayerRankNum[3].transform.SetLocalScaleY(rankScale.y);    // インスペクタで変更しないこと.
		}


		//---------------- これが元々のプレイヤー情報.

		m_PlayerName.text 		= Singleton< GameManager>.Instance.PlayerName;

        // m_PlayerClearNum shows the total points and m_PlayerStarNum shows the clear count; a
        // zero value shows a dash.
        if (myTotalPoint == 0)
        {
            m_PlayerClearNum.text 	= "  -  ";
        }
        else
        {
            m_PlayerClearNum.text 	= myTotalPoint.ToString();
        }

        if (myTotalClearNum == 0)
        {
            m_PlayerStarNum.text 	= "  -  ";
        }
        else
        {
            m_PlayerStarNum.text 	= myTotalClearNum.ToString();
		}

		// The equipped face ID is padded to three digits, so ID 7 selects "icon_character007".
		mPlayerFace.SetSprite("icon_character" + Singleton< GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));

		mPlayerClothes.SetSprite("icon_character_body" + Singleton< GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));

	}

	/// <summary>
	/// Message targets for the row buttons; each forwards its number to OpenProfile.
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
		OpenProfile(20);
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
		OpenProfile(25);		
	}

	/// <summary>
	/// Opens the profile for a SelectProfile index, or the player's own profile for index 25, and
	/// hides the list meanwhile.
	/// </summary>
	public void OpenProfile(int index)
	{
		// A vertical move of 5 pixels or more since the press counts as scrolling, so no profile
		// opens.
		if (Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5.0f)
		{
			return;
		}

		//---------

		if (index != 25)
		{
			// The player's own row opens the same profile view as index 25, and its frame is not
			// highlighted.
			if  (Singleton< GameManager>.Instance.SelectProfile[index].mProfileId != null &&
				Singleton< GameManager>.Instance.SelectProfile[index].mProfileId.Equals(Singleton< GameManager>.Instance.NiftyCloudData.ProfileId))
			{
				// 自分の情報.
				m_IndexNum = index;
				mParent.SetActive(false);
				m_ProfileGUI.openProfileGUI(25, ProfileGUI.OpenProfileNum.MissionRanking);
			}
			else
			{
				m_IndexNum = index;	
				// Finds the row through m_CountNum, because rows are named by row number rather
				// than profile index.
				GameObject tmporary = mContent.transform.Find("TotalMissionRankingLog" + m_CountNum[index]).gameObject;
				tmporary.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[1];
				mParent.SetActive(false);
				m_ProfileGUI.openProfileGUI(index, ProfileGUI.OpenProfileNum.MissionRanking);
			}
		}
		else
		{
			m_IndexNum = index;
			mParent.SetActive(false);
			// 自分の情報.
			m_ProfileGUI.openProfileGUI(25, ProfileGUI.OpenProfileNum.MissionRanking);
		}

		Singleton< SoundManager>.Instance.PlaySE("seButton");
	}

	//プロフィールを閉じたときに呼ばれる.
	public void CloseProfile()
	{
		mParent.SetActive(true);
		// Undoes the highlight OpenProfile set; the own-profile index 25 had none.
		if (m_IndexNum != 25)
		{
			GameObject tmporary = mContent.transform.Find("TotalMissionRankingLog" + m_CountNum[m_IndexNum]).gameObject;
			tmporary.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[0];
		}
	}

	// 閉じるdef ミッション総合ランキングためdef
	void CloseMissionRanking()
	{
		// When ads may show and the interstitial is not skipped, a rectangle ad is opened and
		// closeRectangle runs later as its callback; otherwise it runs at once.
		if (!Singleton< GameManager >.Instance.OpenRectangleFlag && 
			!Singleton< GameManager >.Instance.IsAdNoDisplay)
		{		
			if (!Singleton< GameGUIManager >.Instance.InterstitialSkip)
			{
				Singleton< GameManager>.Instance.OpenRectangleFlag = true;
				Singleton< GameManager>.Instance.OpenRectangle ();
				if (!TormeToRectangle.Instance.IsDisplay)
				{
					mBackRectangle.gameObject.SetActive(true);
				}
				mParent.SetActive(false);
				Singleton< SoundManager >.Instance.PlaySE ("seCancel");
				// Registers closeRectangle as the message to send back when the rectangle closes.
				TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeRectangle");
				Singleton< GameGUIManager >.Instance.InterstitialCounter++;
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
	/// Ends the ranking screen and returns either to the mission screen with its 3D rotation view
	/// or to the leaderboard index.
	/// </summary>
	void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);

		Singleton< GameManager >.Instance.CloseRectangle ();
		// Deactivating this object triggers OnDisable, which destroys the rows.
		this.gameObject.SetActive (false);
		// 選択画面に戻る. セレクト.
		if  (Singleton< GameGUIManager >.Instance.MissionToSelectMissionRanking)
		{
			// 遷移先がミッションの場合はここまで.
			mMissionGUI.gameObject.SetActive(true);
			m3DRotationGUI.gameObject.SetActive(true);
			Singleton< GameGUIManager >.Instance.MissionToSelectMissionRanking = false;
		}
		else
		{
			// ミッションからきていない場合.
			m_LeaderBoardIndexGUI.SetActive(true);
		}

		Singleton< SoundManager >.Instance.PlaySE ("seCancel");
	}

	void LoadMainMenu()
	{
		// セーブして、タイトルに戻る.
		Singleton< GameManager>.Instance.LoadGameToTitle();
	}

}
