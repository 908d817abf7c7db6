/*
 * Shows a trophy leaderboard of other players along with the player's own rank. OpenTrophyRanking
 * asks NCMBEventManager for data and sets mLoading. Update then waits until no sync connections
 * remain, and TrophyRankingInstantiate clones one prefab row for each qualifying
 * GameManager.SelectProfile entry and draws the own-rank digits. m_CountNum links each profile
 * index to its row, so the TouchRankerN handlers, OpenProfile and CloseProfile can find and
 * recolor that row. Closing may detour through an interstitial whose callback is closeRectangle;
 * the close paths end in CloseRanking, and OnDisable destroys the rows so each open rebuilds them.
 */
using UnityEngine;

	/// <summary>
	/// トロフィーランキング
	/// </summary>
	public class TrophyRankingGUI : MonoBehaviour 
	{
		/// <summary>
		/// 画面の開き方
		/// </summary>
		public enum OpenType
		{
			PauseState,	//ポーズ状態から開く
			LandingState,	//帰還状態から開く
		}

		/// <summary>
		/// Trophy totals are packed as gold × 1,000,000 + silver × 1,000 + bronze, and this
		/// constant and SILVERNUM unpack them. For 2,003,004 the result is gold 2, silver 3,004 /
		/// 1,000 = 3 and bronze 2,003,004 % 1,000 = 4.
		/// </summary>
		const int GOLDNUM = 1000000;	//GoldTrophy格納係数
		const int SILVERNUM = 1000;		//SilverTrophy格納係数

		[SerializeField] GameObject m_LeaderBoardIndexGUI;	//リーダーボードインデックス画面
		[SerializeField] ProfileGUI m_ProfileGUI;	//プロフィール

		[SerializeField]  GameObject m_TournamentGUI; //大会TOP

	    [SerializeField]  GameObject m_ScrollViewContent;

		[SerializeField] RectTransform m_ContentRectTrans;	//Scrollviewのコンテンツのサイズ

		[SerializeField] Texture[]	m_PlayerFaceImage;		//プレイヤーの顔画像
		[SerializeField] Texture[]	m_RankNumImage;			//順位数画像
		[SerializeField] GameObject m_BackButton;			//戻るボタン
		/// <summary>
		/// Holds four digit objects for the player's own rank, thousands at index 0 down to ones at
		/// index 3. Their sprites, scale and X position are set at the end of
		/// TrophyRankingInstantiate.
		/// </summary>
		[SerializeField] GameObject[] m_PlayerRankNum;
		[SerializeField] UnityEngine.UI.Text m_PlayerName;
		[SerializeField] UnityEngine.UI.Text m_PlayerGoldNum;
		[SerializeField] UnityEngine.UI.Text m_PlayerSilverNum;
		[SerializeField] UnityEngine.UI.Text m_PlayerBronzeNum;
		[SerializeField] GameObject mParent;
		[SerializeField] GameObject mTrophyRanking;
		[SerializeField] GameObject mContent;
		/// <summary>
		/// Indexed by Bass3Define.RankinLineColorType: WhiteColor for normal rows, PurpleColor for
		/// the row whose profile is open.
		/// </summary>
		[SerializeField] Texture[]	m_Line;			//選択行が薄い白色か紫色

		[SerializeField] tk2dSprite mBackRectangle;

		[SerializeField] Canvas mCanvas;
		[SerializeField] Texture[]	m_PlayerClothesImage;		//プレイヤーの服画像
		[SerializeField] tk2dSprite mPlayerFace;
		[SerializeField] tk2dSprite mPlayerClothes;
		bool mIsActiveBoatMoveGUI = false;

		OpenType	mOpenType = OpenType.PauseState;

		/// <summary>
		/// Maps a SelectProfile index (0–24) to the number of the row spawned for it, which is also
		/// the suffix of that row's object name. Every entry starts at -1.
		/// </summary>
		int[] m_CountNum = null;
		
		/// <summary>
		/// Profile index whose profile was last opened from this list, or 25 for the player's own.
		/// CloseProfile uses it to reset that row's line texture.
		/// </summary>
		int m_IndexNum = 0;

		readonly Color BlueColor = new Color(0.5686f , 0.6196f , 0.7647f);



		/// <summary>
		/// Pointer position at the last press. OpenProfile compares against it so that a drag of 5
		/// pixels or more in Y does not open a profile.
		/// </summary>
		private Vector3 pushPos;	//押した座標位置


		/// <summary>
		/// Content Y position saved on frames where the back-key window flag is clear, and written
		/// back on frames where it is set.
		/// </summary>
		private float mSaveContentPosY = 0f;

		/// <summary>
		/// Starts this instance.
		/// </summary>
		void Start ()
		{
			// One slot for each profile the spawn loop can visit, since that loop stops once its
			// profile index reaches 25.
			m_CountNum = new int[25];
			for(int i=0; i<25; i++)
			{
				m_CountNum[i] = -1;
			}
		}

		private const int ViewMax = 5;	//一度に表示できる最大個数
		private const int ViewScrollMax = 20; 	//スクロール時最大の個数
		/// <summary>
		/// Each row beyond the first five adds 60 units, scaled by resolution, to the content
		/// height. With 12 rows at scale 1 the height is 300 + (12 − 5) × 60 = 720.
		/// </summary>
		private const float AddHeightValue = 60;	//追加する表示領域の高さ
		/// <summary>
		/// Row origin before resolution scaling: X 480, Y −30 for the first row, with each
		/// following row 60 lower.
		/// </summary>
		private const float ReferenceWidth = 480;	//スポーンの参照位置
		private const float ReferenceHeight = -30;	//スポーンの参照位置
		private const float FixHeight = 300;//左帯の高さ
		/// <summary>
		/// A profile with more than 999 trophies of any one color gets no row.
		/// </summary>
		private const int TrophyMax = 999;	//トロフィー数の最大値
		/// <summary>
		/// The own rank is clamped to 9999 before being split into digits. A rank above 9999 is
		/// drawn as a minus sign instead.
		/// </summary>
		private const int RankMax = 9999;
		/// <summary>
		/// Set by OpenTrophyRanking and cleared by Update on the frame the list is built, so each
		/// open builds the rows once.
		/// </summary>
		bool mLoading = false;
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update ()
		{
			// The list is built only after the requests started by OpenTrophyRanking have
			// finished, meaning no sync connection is still open.
			if( mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount()==0 )
			{
				mLoading = false;
				// mParent is enabled first because TrophyRankingInstantiate resets the content
				// position only while mParent is active.
				mParent.SetActive(true);
				TrophyRankingInstantiate();		//ランキング画面に表示する内容のクローンの生成

				if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
				{
					m_TournamentGUI.SetActive(false);
				} else {
					m_LeaderBoardIndexGUI.SetActive (false);
				}
			}

			//画面をタッチしたら
			if (Input.GetMouseButtonDown (0)) {

				//座標を取得
				pushPos = Input.mousePosition;
			}



			//広告処理のところでやっているため
			//広告から帰ってきた時の保存
			if(!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
			{
				// Saved every frame while the flag is clear, so the value restored below is the
				// last position before the flag was raised.
				mSaveContentPosY = mContent.transform.position.y;
			}
			else
			{
				//広告処理で動いてしまうため固定する
				if(mParent.activeSelf)
				{
					mContent.transform.SetPositionY (mSaveContentPosY);
				}	
			}
		}
		

		/// <summary>
		/// Opens the trophy ranking.
		/// </summary>
		public void OpenTrophyRanking(OpenType openType)
		{
			// The ranking data is not read here. Update waits for the sync count to reach zero
			// before TrophyRankingInstantiate uses it.
			Singleton<NCMBEventManager>.Instance.GetTrophyData();

			//自分のトロフィー順位をサーバから取ってくる
			Singleton<NCMBEventManager>.Instance.GetTrophyOwnRank();

			//ここで今開いた画面のタイプを渡しておく
			mOpenType = openType;

			mLoading = true;



			//画面を表示する
			this.gameObject.SetActive(true);
		}

		/// <summary>
		/// Raises the enable event.
		/// </summary>
		void OnEnable()
		{

		}

		/// <summary>
		/// Raises the disable event.
		/// </summary>
		void OnDisable()
		{
			//全ての子要素を削除する
			foreach (Transform n in m_ScrollViewContent.transform) {	
				// Destroy takes effect at the end of the frame, and the next OpenTrophyRanking
				// builds a fresh set of rows.
				Destroy (n.gameObject);
			}
		}

		
		/// <summary>
		/// トロフィーランキング情報格納関数 
		/// </summary>
		void TrophyRankingInstantiate()
		{
			//背景用テクスチャーを非表示にする
			mBackRectangle.gameObject.SetActive (false);

			// Raw number of ranking profiles. When there are more than five, it is replaced below
			// by the count of profiles that actually get a row.
			int MemberCount = Singleton<GameManager>.Instance.RankingCount;

			if(mParent.activeSelf)
			{
				mContent.transform.SetLocalPositionY (0f);
			}

			//人数が5名以下
			if(MemberCount <= ViewMax)
			{			
				//Scrollviewのサイズ変更
			    m_ContentRectTrans.sizeDelta = new Vector2(0f , FixHeight);
			}
			//それ以外
			else
			{

				// Applies the same two skip rules as the spawn loop, so the content height matches
				// the number of rows spawned.
				int cnt = 0;

				for (int i = 0; i < MemberCount; i++)
				{
					int gold_count = ((int)Singleton<GameManager>.Instance.SelectProfile [i].mTournamentAllTrophyNum / GOLDNUM);
					int silver_count = ((int)Singleton<GameManager>.Instance.SelectProfile [i].mTournamentAllTrophyNum - (gold_count * GOLDNUM)) / SILVERNUM;
					int bronze_count = ((int)Singleton<GameManager>.Instance.SelectProfile [i].mTournamentAllTrophyNum) % SILVERNUM;


					//トロフィー数が上限を超えていないか?
					if ((gold_count > TrophyMax) || (silver_count > TrophyMax) || (bronze_count > TrophyMax) ) 
					{
						continue;
					}

					//トロフィー取得数が0の人は表示しない
					if(Singleton<GameManager>.Instance.SelectProfile[i].mTournamentAllTrophyNum == 0)
					{
						continue;
					}

					cnt++;
				}

				MemberCount = cnt;

				//最大スクロール個数は20件まで
				if(MemberCount >= ViewScrollMax)
				{
					// At scale 1 this caps the height at 300 + 15 × 60 = 1200 units.
					MemberCount = ViewScrollMax;
				}


				//Scrollviewのサイズ変更
				m_ContentRectTrans.sizeDelta = new Vector2(0f , FixHeight * Utility.GetResolutionScale().y + (MemberCount - ViewMax) * (AddHeightValue * Utility.GetResolutionScale().y));
			}

			// Tracks ties: a row whose packed total equals the previous row's reuses that rank.
			// Totals 5,003,000, 5,003,000 and 2,000,000 therefore show ranks 1, 1 and 3.
			int tmpRankMath = -1;	//ランキング計算用
			int tmpIndex = -1;		//スポーンした情報の順位

			//スクロール情報の表示
			int g = 0;

			Vector2 resolution = Singleton<AppInfo>.Instance.NativeResolution;

			int selected_row = -1; //自分の順位(def:-1)
			//ランキング一覧スポーン
			for (int i = 0; i < MemberCount; ) 
			{
				// g indexes both SelectProfile and m_CountNum, so the loop stops at 25 even if
				// fewer than MemberCount rows have been spawned.
				if(g >= 25)
				{
					break;
				}

				int TrophyNum = Singleton<GameManager>.Instance.SelectProfile[g].mTournamentAllTrophyNum;

				int gold_count = ((int)Singleton<GameManager>.Instance.SelectProfile [g].mTournamentAllTrophyNum / GOLDNUM);
				int silver_count = ((int)Singleton<GameManager>.Instance.SelectProfile [g].mTournamentAllTrophyNum - (gold_count * GOLDNUM)) / SILVERNUM;
				int bronze_count = ((int)Singleton<GameManager>.Instance.SelectProfile [g].mTournamentAllTrophyNum) % SILVERNUM;


				//トロフィー数が上限を超えていないか?
				if ((gold_count > TrophyMax) || (silver_count > TrophyMax) || (bronze_count > TrophyMax) ) 
				{
					// A skipped profile advances g but not i, so row numbers and row positions
					// stay contiguous.
					g++;
					continue;
				}

				//トロフィー取得数が0の人は表示しない
				if(Singleton<GameManager>.Instance.SelectProfile[g].mTournamentAllTrophyNum == 0)
				{
					g++;
					continue;
				}

				// The rank shown on the row: the 1-based row number, unless the tie rule below
				// overrides it.
				int Num = i + 1;
				if(tmpRankMath == TrophyNum)
				{
					Num = tmpIndex;
				}
				//ランキング一覧生成
				GameObject TrophyRankingLog = Instantiate(Resources.Load<GameObject>("GUI/TrophyRankingLog"), Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
				// OpenProfile and CloseProfile find this row again by this row-number suffix,
				// looked up through m_CountNum.
				TrophyRankingLog.name = "TrophyRankingLog" + i.ToString();
				// Assigning transform.parent keeps the world position, which is why the local
				// position is set afterwards.
				TrophyRankingLog.transform.parent = m_ScrollViewContent.transform;
				
				//リソースの参照座標 
				Vector2 CurrentResolution = Utility.GetResolutionScale ();

				// For row 2, Y = −30 + (−60 × 2) = −150; both axes are then multiplied by the
				// resolution scale.
				Vector3 ResourceRefPos = new Vector3(ReferenceWidth, ReferenceHeight + (-AddHeightValue * i), 0);
				ResourceRefPos.x *= CurrentResolution.x;
				ResourceRefPos.y *= CurrentResolution.y;
				TrophyRankingLog.transform.localPosition = ResourceRefPos;			
				TrophyRankingLog.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			
				//数字の座標
				int ten = 10;

				// Splits the rank into tens and ones digits. Rank 14 gives tens 1 and ones 4; rank
				// 7 gives tens 0 and ones 7.
				int ranking10 = Num / ten;
				int RankNum = Num % ten;
				//順位が10以上だったら
				if(ranking10 != 0)
				{
					Color color;
					color.r = 1;
					color.g = 1;
					color.b = 1;
					color.a = 1;
					// An opaque white tint shows the tens digit. The else branch makes Rank0 fully
					// transparent rather than disabling it.
					TrophyRankingLog.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = color;
					TrophyRankingLog.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[ranking10];
				}
				else
				{
					Color color;
					color.r = 0;
					color.g = 0;
					color.b = 0;
					color.a = 0;
					TrophyRankingLog.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = color;
				}
				

				//一桁の順位ならば座標を変更する
				if(ranking10 == 0)
				{
					// For a single-digit rank, the ones digit moves 30% of the way toward the
					// hidden tens slot. With Rank0 at −20 and Rank1 at 0, it lands at −6.
					float Rank0 = TrophyRankingLog.transform.Find("Rank0").transform.localPosition.x;
					float Rank1 = TrophyRankingLog.transform.Find("Rank1").transform.localPosition.x;

					float length = (Rank0 - Rank1);

					TrophyRankingLog.transform.Find("Rank1").transform.SetLocalPositionX(Rank1 + length * 0.3f);
				}



				TrophyRankingLog.transform.Find("Rank1").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[RankNum];

				UnityEngine.UI.Text m_TmpGoldTrophyNum = TrophyRankingLog.transform.Find("GoldTrophyNum").GetComponent<UnityEngine.UI.Text>();
				UnityEngine.UI.Text m_TmpSilverTrophyNum = TrophyRankingLog.transform.Find("SilverTrophyNum").GetComponent<UnityEngine.UI.Text>();
				UnityEngine.UI.Text m_TmpBronzeTrophyNum = TrophyRankingLog.transform.Find("BronzeTrophyNum").GetComponent<UnityEngine.UI.Text>();
				UnityEngine.UI.Text m_TmpName = TrophyRankingLog.transform.Find("Name").GetComponent<UnityEngine.UI.Text>();

				m_TmpGoldTrophyNum.text = gold_count.ToString();
				m_TmpSilverTrophyNum.text = silver_count.ToString();
				m_TmpBronzeTrophyNum.text = bronze_count.ToString();
				m_TmpName.text = Singleton<GameManager>.Instance.SelectProfile[g].mName;


				int mFaceID = Singleton<GameManager>.Instance.SelectProfile[g].mAvatarID;					


				// A face ID below Blank or above FaceTypeNum falls back to the Blank face image.
				// The clothes check below works the same way.
				if(mFaceID < (int)Bass3Define.FaceType.Blank || mFaceID > (int)Bass3Define.FaceTypeNum)
				{
					TrophyRankingLog.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[(int)Bass3Define.FaceType.Blank];
				}
				else
				{	
					TrophyRankingLog.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[mFaceID];
				}

				int mClothesID = Singleton<GameManager>.Instance.SelectProfile[g].mAvatarClothes;					
				
				if(mClothesID < (int)Bass3Define.ClothesType.Blank || mClothesID > (int)Bass3Define.ClothesTypeNum)
				{
					TrophyRankingLog.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[(int)Bass3Define.ClothesType.Blank];
				}
				else
				{	
					TrophyRankingLog.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[mClothesID];
				}


				// The row whose profile ID matches the logged-in profile records its displayed
				// rank, which later replaces EventPlayerRank for the own-rank digits.
				if(Singleton<GameManager>.Instance.SelectProfile[g].mProfileId != null && Singleton<GameManager>.Instance.SelectProfile[g].mProfileId != string.Empty)
				{
					if(Singleton<GameManager>.Instance.SelectProfile[g].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
					{
						selected_row = Num; //自分の順位
					}
				}
				
				//ランキング下側LineはTextureでそれぞれ色を設定しておく
				TrophyRankingLog.transform.Find("Frame").gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[(int)Bass3Define.RankinLineColorType.WhiteColor];
				// Both the frame and the profile button send TouchRanker plus the profile index g,
				// not the row number, to mTrophyRanking. OpenProfile maps g back to the row
				// through m_CountNum.
				TrophyRankingLog.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mTrophyRanking;
				TrophyRankingLog.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + g.ToString();
				
				TrophyRankingLog.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mTrophyRanking;
				TrophyRankingLog.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + g.ToString();


				//同じランキングのときは同じものを再度チェックしない
				tmpRankMath = TrophyNum;	//現在のトロフィー数を格納
				
				//ランキング数字画像生成用格納 
				tmpIndex = Num;

				
				//生成した行の番号を格納
				m_CountNum[g] = i;
				// i counts spawned rows and ends the loop at MemberCount, while g counts every
				// profile examined.
				i++;



				g++;
			}

			// Default own rank from GameManager, used when the player's profile is not among the
			// spawned rows.
			int mRankData = Singleton<GameManager>.Instance.EventPlayerRank;

			if(selected_row != -1)
			{
				mRankData = selected_row;
			}

			//順位更新

			int tmpMyRank = mRankData;

			//9999位以降なら
			if(mRankData >= RankMax)
			{
				mRankData = RankMax;
			}

			//各桁の計算
			int sub_rank = mRankData;
			int sub_digit = SILVERNUM;
			int num = 0;
			bool isViewNum = false;

			// Scales the Bass3Define X positions from the layout width to the device's native
			// width.
			float widthRatio = resolution.x / Bass3Define.OriginalWidth;

			// A rank of zero or less, or one above 9999, hides all four digits here.
			if(sub_rank > 0 && tmpMyRank <= RankMax)
			{
				for (int c = 0; c < 4; c++)
				{
					// Ranks of 100 and above draw their digits at 0.8 scale at RankingNumPosX.
					// Ranks below 100 are repositioned at full scale further down.
					if( mRankData>=100 )
					{
						Vector3 scale = new Vector3(0.8f , 0.8f , 0.8f);
						m_PlayerRankNum[c].transform.SetLocalScaleX(scale.x);
						m_PlayerRankNum[c].transform.SetLocalScaleY(scale.y);
						m_PlayerRankNum[c].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[c] * widthRatio);
					}
					num = sub_rank/sub_digit;
					sub_rank = sub_rank%sub_digit;
					sub_digit=(int)(sub_digit*0.1f);
					if(c == 3 && isViewNum==false)
					{
						isViewNum = true;
					}
					if(num != 0 || isViewNum == true)
					{
						isViewNum=true;
						m_PlayerRankNum[c].SetActive(true);
						m_PlayerRankNum[c].GetComponent<tk2dSprite>().SetSprite("num_b_"+num.ToString());
					}
					else
					{
						m_PlayerRankNum[c].SetActive(false);
					}
				}
			}
			else
			{
				for (int c = 0; c < 4; c++)
				{
					m_PlayerRankNum[c].SetActive(false);
				}
			}

			//トロフィーの個数

			int mGoldTrophy = Singleton<GameManager>.Instance.getSumGoldTrophy();
			int mSilVerTrophy = Singleton<GameManager>.Instance.getSumSilverTrophy();
			int mBronzeTrophy = Singleton<GameManager>.Instance.getSumBronzeTrophy();
			int sumTroph = 0; 
			// Used only in the dash tests below, to detect a player who has no trophies at all.
			sumTroph = (mGoldTrophy) * Bass3Define.GOLDNUM + (mSilVerTrophy) * Bass3Define.SILVERNUM + mBronzeTrophy;


			//100位未満だった場合は座標計算をします。
			if(mRankData < 100)
			{
				Vector3 scale = new Vector3(1f , 1f , 1f);
				m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * widthRatio);
				m_PlayerRankNum[2].transform.SetLocalScaleX(scale.x);
				m_PlayerRankNum[2].transform.SetLocalScaleY(scale.y);
				
				m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * widthRatio);
				m_PlayerRankNum[3].transform.SetLocalScaleX(scale.x);
				m_PlayerRankNum[3].transform.SetLocalScaleY(scale.y);
				// A single-digit rank moves the ones digit to X = −352 layout units, scaled by
				// widthRatio.
				if(mRankData < 10)
				{
					float Rank1 = m_PlayerRankNum[2].transform.position.x;
					float Rank2 = m_PlayerRankNum[3].transform.position.x;
					
					float length = (Rank1 - Rank2);
					
					widthRatio = resolution.x / Bass3Define.OriginalWidth;
					m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * widthRatio);
				}
				//トロフィーが無い時は順位を「-」にする
				if(mGoldTrophy == 0 && mSilVerTrophy == 0 && mBronzeTrophy == 0)
				{
					for(int ii=0; ii<4; ii++)
					{
						m_PlayerRankNum[ii].SetActive(false);
					}
					m_PlayerRankNum[3].SetActive(true);
					
					float Rank1 = m_PlayerRankNum[2].transform.position.x;
					float Rank2 = m_PlayerRankNum[3].transform.position.x;
					
					float length = (Rank1 - Rank2);
					
					widthRatio = resolution.x / Bass3Define.OriginalWidth;
					m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * widthRatio);
					m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");

					m_PlayerRankNum[3].transform.SetLocalScaleX(scale.x);
					m_PlayerRankNum[3].transform.SetLocalScaleY(scale.y);
				}

			}
			
			//もし9999より大きかったら 
			if(tmpMyRank > RankMax)
			{
				
				Vector3 scale = new Vector3(1f , 1f , 1f);
				for(int ii=0; ii<4; ii++)
				{
					m_PlayerRankNum[ii].SetActive(false);
				}
				m_PlayerRankNum[3].SetActive(true);
				
				float Rank1 = m_PlayerRankNum[2].transform.position.x;
				float Rank2 = m_PlayerRankNum[3].transform.position.x;
				
				float length = (Rank1 - Rank2);
				
				widthRatio = resolution.x / Bass3Define.OriginalWidth;
				m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * widthRatio);
				m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
				m_PlayerRankNum[3].transform.SetLocalScaleX(scale.x);
				m_PlayerRankNum[3].transform.SetLocalScaleY(scale.y);
			}
			
			
			//自分の名前
			m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
			
			//自分のゴールドトロフィー数から銅トロフィー数
			if(mGoldTrophy == 0 && sumTroph == 0)
			{
				m_PlayerGoldNum.text = "  -  ";
			}
			else
			{
				m_PlayerGoldNum.text = mGoldTrophy.ToString();
			}
			if(mSilVerTrophy == 0 && sumTroph == 0)
			{
				m_PlayerSilverNum.text = "  -  ";
			}
			else
			{
				m_PlayerSilverNum.text = mSilVerTrophy.ToString();
			}
			if(mBronzeTrophy == 0 && sumTroph == 0)
			{
				m_PlayerBronzeNum.text = "  -  ";
			}
			else
			{
				m_PlayerBronzeNum.text = mBronzeTrophy.ToString();
			}
			
			// Sprite names use the equipped ID padded to three digits, so ID 7 gives
			// icon_character007.
			mPlayerFace.SetSprite ("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
			
			mPlayerClothes.SetSprite ("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
		}

        /// <summary>
        /// ランキングのｎ番目のプロフィール画面を開く
        /// </summary>
        public void TouchRanker0()
        {
			// Each TouchRankerN is the tk2dButton message target for profile index N. OpenProfile
			// treats 25 as the player's own row.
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
		public void OpenProfile(int index)
		{
			//スクロール中になにも生成されていない部分が表示されていた場合呼び出さないようにする
			if(Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5)
			{
				// Returns without playing the button sound when the pointer has moved 5 pixels or
				// more in Y since the press.
				return;
			}

			//自分の行以外なら
			if(index != 25)
			{
				// Another player's profile, or one without an ID, is highlighted purple, the list
				// is hidden and the profile opens by index. The player's own profile opens through
				// openOwnProfileGUI with 25 instead.
				if(Singleton<GameManager>.Instance.SelectProfile[index].mProfileId == null ||
					!Singleton<GameManager>.Instance.SelectProfile[index].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
				{
					m_IndexNum = index;	//戻ったら表示するところ
					// Finds the row through m_CountNum, which TrophyRankingInstantiate filled for
					// this profile index.
					GameObject TmpObj = mContent.transform.Find("TrophyRankingLog" + m_CountNum[index].ToString()).gameObject;
					TmpObj.transform.Find("Frame").transform.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[(int)Bass3Define.RankinLineColorType.PurpleColor];
					mParent.SetActive(false);
						
					//プロフィール画面を開く
					m_ProfileGUI.openProfileGUI(index , ProfileGUI.OpenProfileNum.TrophyRanking);
				}
				else
				{
					//自分ならプロフィール画面を自分のプロフィール画面にしてニフティクラウドから呼ばない
					m_IndexNum = index;
					mParent.SetActive(false);
					m_ProfileGUI.openOwnProfileGUI(25 , ProfileGUI.OpenProfileNum.TrophyRanking);
				}
			}
			else
			{
				m_IndexNum = index;
				mParent.SetActive(false);
				m_ProfileGUI.openOwnProfileGUI(25 , ProfileGUI.OpenProfileNum.TrophyRanking);
			}
		
			Singleton<SoundManager>.Instance.PlaySE("seButton");
		}

	    public void CloseProfile()
	    {
			// Shows the list again after OpenProfile hid it. Only a profile opened with an index
			// other than 25 gets its row line set back to white.
			mParent.SetActive(true);
			if(m_IndexNum != 25)
			{
	        	GameObject TmpObj = mContent.transform.Find("TrophyRankingLog" + m_CountNum[m_IndexNum].ToString()).gameObject;
	        	TmpObj.transform.Find("Frame").transform.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[(int)Bass3Define.RankinLineColorType.WhiteColor];			        	
			}
	    }

		/// <summary>
		/// Closes the trophy ranking.
		/// </summary>
		void CloseTrophyRanking()
		{
			//背景用テクスチャーを表示する
			if(!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay)
			{
				if(!Singleton<GameGUIManager>.Instance.InterstitialSkip)
				{
					// Raising this flag makes the test above fail on a later close, so another
					// interstitial is not requested while this one is open.
					Singleton<GameManager>.Instance.OpenRectangleFlag = true;
					
					//インタースティシャル広告表示
					Singleton<GameManager>.Instance.OpenRectangle();
					
					//四角い広告が表示されていなかった時
					if(!OnesCompanyRectangle.Instance.IsDisplay)
					{
						mBackRectangle.gameObject.SetActive(true);
					}
					// The canvas stays hidden until closeRectangle runs, which
					// OnesCompanyRectangle is told to call on return from the ad.
					mCanvas.gameObject.SetActive(false);
					
					//タッチ音
					Singleton<SoundManager>.Instance.PlaySE("seCancel");
					
					//広告から帰還後、呼び出す関数
					OnesCompanyRectangle.Instance.SetSendObject(gameObject,"closeRectangle");
					
					Singleton<GameGUIManager>.Instance.InterstitialCounter ++;
				}
				else
				{
					this.gameObject.SetActive(false);
					mParent.SetActive(false);
					
					
					CloseRanking();
					//タッチ音
					Singleton<SoundManager>.Instance.PlaySE("seCancel");
				}
			}
			else
			{
				this.gameObject.SetActive(false);
				mParent.SetActive(false);

				
				CloseRanking();
				//タッチ音
				Singleton<SoundManager>.Instance.PlaySE("seCancel");
			}
		}
		
		
		/// <summary>
		/// Closes the rectangle.
		/// </summary>
		void closeRectangle()
		{
			//背景用テクスチャーを非表示にする
			mBackRectangle.gameObject.SetActive(false);
			
			//描画を開始する
			mCanvas.gameObject.SetActive(true);
			//ウィンドウを閉じる
			this.gameObject.SetActive(false);
			mParent.SetActive(false);
			
			// Runs as the ad-return callback registered in CloseTrophyRanking. After restoring the
			// canvas and closing this window, it tells GameManager the rectangle is closed.
			Singleton<GameManager>.Instance.CloseRectangle();
			CloseRanking();
			
			//タッチ音
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
		
		
		//ランキング画面を閉じる 
		void CloseRanking()
		{
			// Shows the screen that Update hid when the list was built, chosen by the same
			// GameStatus test.
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				m_TournamentGUI.SetActive(true);
			}
			else
			{
				m_LeaderBoardIndexGUI.SetActive(true);
			}
		}
		
		/// <summary>
		/// タイトルに戻る
		/// </summary>
		void LoadMainMenu()
		{
			//移動するシーン
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}
