/*
 * Shows a tournament leaderboard with each player's fish count and weight. Opening it starts two
 * ranking requests through NCMBEventManager and sets a loading flag. Update polls until no sync
 * request is pending, then builds up to 25 rows from GameManager.TournamentRanking, each decoded
 * from one packed long, and fills in the local player's rank digits, count and weight. Tapping a
 * row sends a TouchRankerN message that opens that player's profile; the own-player entry is
 * handled as index 25, and CloseProfile removes the row highlight. Closing may first show a
 * rectangle ad before returning to the tournament screen, where OnDisable destroys the rows so the
 * next open rebuilds them.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;

/// <summary>
/// Data arrival is detected in Update, so the object must be active while loading; deactivating it
/// clears the list.
/// </summary>
public class TournamentRankingFishNumGUI : MonoBehaviour{
	

	//=========================================================================
	// OpenTypeはポーズ中、ランディング中のどちらから開いたか
	public enum OpenType : int{
		PauseState,
		LandingState,
	}
	//=========================================================================
	//=========================================================================
	[ SerializeField ] private GameObject	m_TournamentGUI;										// TournamentGUIのオブジェクト
	[ SerializeField ] private ProfileGUI m_ProfileGUI;												// ProfileGUIのスクリプト
	[ SerializeField ] private GameObject	m_ScrollViewContent;									// ScrollViewのコンテントのオブジェクト
	[ SerializeField ] private RectTransform m_ContentRectTrans;									// コンテントのRectTransform
	[ SerializeField ] private Texture[]	m_PlayerFaceImage;										// プレイヤーの顔の画像
	[ SerializeField ] private Texture[]	m_RankNumImage;											// 順位のテクスチャ
	[ SerializeField ] private GameObject	m_BackButton;											// 戻るボタン

	//プレイヤーの順位の画像(m_PlayerRankNum[0]は千の桁、[1]は百の桁、[2]は十の桁、[3]は一の桁)
	[ SerializeField ] private GameObject[]	m_PlayerRankNum;										// プレイヤーの順位のNumber

	//仮、プレイヤーの情報
	[ SerializeField ] private Text			m_PlayerName;											// プレイヤー名
	[ SerializeField ] private Text			m_PlayerNum;											// プレイヤーの本数
	[ SerializeField ] private Text			m_PlayerWeight;											// プレイヤーの重さ

	/// <summary>
	/// Panel holding the list. It is hidden while a profile or the close ad is shown, and shown
	/// again when data loads or a profile closes.
	/// </summary>
	[ SerializeField ] private GameObject	mParent;												// オブジェクトの親

	//マルチで使用
	[ SerializeField ] private GameObject	mTournamentRankingFishNum;								// マルチで使用名前が被らないようにしている
	/// <summary>
	/// Scrolled list content. Its y is saved and restored around the back-key window, and rows are
	/// looked up under it by name.
	/// </summary>
	[ SerializeField ] private GameObject	mContent;												// マルチで使用位置情報保持のため

	/// <summary>
	/// Index 0 is the normal row frame; index 1 is the highlight used while a tapped row's profile
	/// loads.
	/// </summary>
	[ SerializeField ] private Texture[]	m_Line;													// 行の線

	[ SerializeField ] private AutoTextSetter mTournamentName;										// 大会名

	/// <summary>
	/// Backing shown behind the rectangle ad only when OnesCompanyRectangle is not already
	/// displaying; closeRectangle hides it.
	/// </summary>
	[ SerializeField ] private tk2dSprite mBackRectangle;											// マルチビューで生成されたプロフィールで使う

	bool mIsActiveBoatMoveGUI;

	// テクスチャーの追加
	[ SerializeField ] private Texture[] m_PlayerClothesImage;										// プレイヤーの服の画像

	[ SerializeField ] private tk2dSprite mPlayerFace;												// プレイヤーの顔
	[ SerializeField ] private tk2dSprite mPlayerClothes;											// プレイヤーの服
	[ SerializeField ] private Text			mWeightUnit;											// 重さの単位

	//=========================================================================
	// Start is called before the first frame update
	void Start ()
	{
		// Maps a ranking index (0 to 24) to the row number of its instantiated row, with -1
		// meaning no row was made. It is filled while building rows and read to find a row by its
		// name suffix.
		m_CountNum = new int[25];
		for(int i = 0; i < 25; i++)
		{
			m_CountNum[i] = -1;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Waits until both ranking requests from OpenTournamentRankingFishNum have finished (no
		// sync connection pending) before building rows.
		if ( mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			TournamentRankingFishNumInstantiate();

			m_TournamentGUI.SetActive(false);
		}

		// Second stage of OpenProfile: once the profile request finishes, the list is hidden and
		// ProfileGUI opens for the tapped index.
		if ( mLoadProfileFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 )
		{
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(m_IndexNum, ProfileGUI.OpenProfileNum.TournamentRankingFishNum);
			mLoadProfileFlag = false;
		}

		if (Input.GetMouseButtonDown(0))
		{
			// The press position is compared in OpenProfile to tell a tap from a scroll drag.
			pushPos = Input.mousePosition;
		}



		// While the back-key window is open, the content is held at the y saved beforehand, so the
		// list does not scroll behind the window.
		if ( Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag == false)
		{
			mSaveContentPosY = mContent.transform.position.y;
		}
		else
		{
			if (mParent.activeSelf)
			{
				mContent.transform.SetPositionY(mSaveContentPosY);
			}
		}

	}

	//=========================================================================
	// 大会順位のGUIを開く
	private int[]	m_CountNum;
	/// <summary>
	/// Requests the full ranking and the player's own rank for the current EventCourseDay; Update
	/// reads the results once connections finish. The object must be active for Update to run.
	/// </summary>
	public void OpenTournamentRankingFishNum( OpenType openType )
	{
		mOpenType = openType;
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(Singleton<NCMBEventManager>.Instance.EventCourseDay);
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank( Singleton<NCMBEventManager>.Instance.EventCourseDay, 2  );
		gameObject.SetActive(true);

		mEventCourseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
	}

	/// <summary>
	/// Same as the overload above, but for a given day.
	/// </summary>
	public void OpenTournamentRankingFishNum( OpenType openType, int day )
	{
		mOpenType = openType;
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(day);
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank( day, 2  );
		gameObject.SetActive(true);
		mEventCourseDay = day;
	}

	void OnEnable()
	{
	}

	//非アクティブの時
	void OnDisable()
	{
		// Destroys every row so a later open does not stack new rows on old ones; closeRectangle
		// triggers this by deactivating the object.
		foreach (Transform n in m_ScrollViewContent.transform)
		{
			Destroy(n.gameObject);
		}
	}
	
	
	//===============================================
	// 大会順位データ情報
	//===============================================
	private void TournamentRankingFishNumInstantiate()
	{
		//==========================================================
		//上位25位までの情報表示とターゲットの順位を表示する
		//==========================================================
		int	view = Singleton<GameManager>.Instance.TournamentRank;

		// Resets the scroll to the top; Update activates mParent just before calling here.
		if(mParent.activeSelf)
		{
			mContent.transform.SetLocalPositionY(0.0f);
		}
				
		//仮に25以上の可能性有り
		//順位の数でViewのサイズを調整する。
		if( view <= 5 )
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0, FixHeight );
		}
		else{
			// Counts only the entries the row loop below will show, using the same filters, so the
			// content height matches the rows made.
			int tempView= 0;
			for(int i=0;i<view;i++){
				long mScoreData = Singleton<GameManager>.Instance.TournamentRanking[i].RankingData;
				// RankingData packs three values. Data / FishNumIndexSort is the course-day part;
				// the remainder divided by FishNum is the fish count, and the remainder mod
				// FishNum is the weight in hundredths. With S as FishNumIndexSort and F as
				// FishNum, d*S + 3*F + 1250 decodes to day d, 3 fish and 12.50 weight, as long as
				// 1250 < F and 3*F + 1250 < S.
				int mcourseday = (int)(Singleton<GameManager>.Instance.TournamentRanking[i].RankingData / Bass3Define.FishNumIndexSort);
				int mGetTournamentcourseday = mEventCourseDay / Bass3Define.TournamentNum;
				
				//匹数（1000を下回る）
				long mFishNumFractionLocal = mScoreData % Bass3Define.FishNumIndexSort;
				int mFishNumLocal = (int)(mFishNumFractionLocal / Bass3Define.FishNum);
				
				//重さ
				float mWeightLocal = mFishNumFractionLocal % Bass3Define.FishNum;
				float mWeight = 0.0f; 
				if(mWeightLocal > 0.0f){
					mWeight =  mWeightLocal / 100.0f;
				}
				// Entries whose count or weight exceeds the display limits, or that belong to
				// another course day, are left out.
				if(mFishNumLocal > NunMax || mWeight > WeightMax){
					continue;
				}

				if( mcourseday != mGetTournamentcourseday){
					continue;
				}
				tempView+=1;
			}
			// The filtered count also bounds the row loop below.
			view =tempView;
			// Height is capped at ViewScrollMax rows; for example, 12 counted rows at scale 1 give
			// 300 + (12 - 5) * 60 = 720.
			if(view >= ViewScrollMax){
				view = ViewScrollMax;
			}
			m_ContentRectTrans.sizeDelta = new Vector2(0, FixHeight * Utility.GetResolutionScale().y + (view - 5) * (AddHeightValue * Utility.GetResolutionScale().y));
		}
				
		//同順位判定用の前回の値
		int PrelocalFishNum = -1;
		// The previous row's count, weight and rank, used to give tied rows the same rank.
		float PreCourceWeight = -1.0f; 
		int PreRank = -1;
		// indexshori counts rows made, while index walks the ranking list and also advances past
		// filtered entries, so the two differ after any skip.
		int indexshori = 0;
		Vector2 s = Singleton<AppInfo>.Instance.NativeResolution;
		//自分のランキング避難用
		int ownindex = -1;
		int index = 0;
		//対象の順位の順位と名前を出す?上位25位まで
		while (indexshori < view)
		{
			// At most 25 ranking entries are examined, matching the size of m_CountNum and
			// TouchRanker0 to 24.
			if (index >= 25) {
				
				break;
				
			}
			//順位情報
			//プレイヤー情報
			//大会情報
			//仮にここで下記の条件で表示しない対応取る。
			long mScoreData = Singleton<GameManager>.Instance.TournamentRanking[index].RankingData;
			int mcourseday = (int)(Singleton<GameManager>.Instance.TournamentRanking[index].RankingData / Bass3Define.FishNumIndexSort);
			int mGetTournamentcourseday = mEventCourseDay / Bass3Define.TournamentNum;
			
			//匹数（1000を下回る）
			long mFishNumFractionLocal = mScoreData % Bass3Define.FishNumIndexSort;
			int mFishNumLocal = (int)(mFishNumFractionLocal / Bass3Define.FishNum);
			
			//重さ
			float mWeightLocal = mFishNumFractionLocal % Bass3Define.FishNum;
			float mWeight = 0.0f; 
			if(mWeightLocal > 0.0f){
				mWeight =  mWeightLocal / 100.0f;
			}
			if(mFishNumLocal > NunMax || mWeight > WeightMax){
				index+=1;
				continue;	
			}

			if( mcourseday != mGetTournamentcourseday){
				index+=1;
				continue;
			}
			//==========================================================
			// コンテント内にプレイヤーの表示を出現
			//==========================================================
			int rank = indexshori + 1;
			// A tie takes the previous row's rank, and the next different row takes its row
			// position: counts 5, 5, 4 give ranks 1, 1, 3.
			if( PrelocalFishNum == mFishNumLocal && PreCourceWeight == mWeight )
			{
				rank = PreRank;
			}
			var TournamentRanking = Instantiate( Resources.Load<GameObject>( "GUI/TournamentRankingFishNumLog"),
											  	  Vector3.zero, Quaternion.Euler( 0, 0, 0 ) ) as GameObject;
			// The row name carries the row number, which OpenProfile and CloseProfile rebuild
			// through m_CountNum to find the row.
			TournamentRanking.name = "TournamentRankingFishNumLog" + indexshori.ToString();
			TournamentRanking.transform.parent = m_ScrollViewContent.transform;
			Vector2 k = Utility.GetResolutionScale();
			// Rows step down by AddHeightValue: row 2 sits at (480, -30 - 120) = (480, -150)
			// before scaling by resolution.
			Vector3 vector3 = new Vector3( ReferenceWidth, ReferenceHeight + -AddHeightValue * indexshori, 0.0f);
			vector3.x *= k.x;
			vector3.y *= k.y;
			TournamentRanking.transform.localPosition = vector3;
			TournamentRanking.transform.localRotation = Quaternion.Euler( 0, 0, 0 );
	
			const int RankIndex = 10;
			// The rank is split into tens and ones textures: 13 gives m_RankNumImage[1] and [3].
			// For ranks under 10, the tens image is made fully transparent.
			int n = rank / RankIndex;
			int n2 = rank % RankIndex;
			//順位のテクスチャー
			if(n != 0)
			{
				var color = new Color();
				color.r = 1;    color.g = 1;    color.b = 1;    color.a = 1;
				TournamentRanking.transform.Find("Rank0").GetComponent<RawImage>().color = color;
				TournamentRanking.transform.Find("Rank0").GetComponent<RawImage>().texture = m_RankNumImage[n];
			}
			else
			{
				var color = new Color();
				color.r = 0;    color.g = 0;    color.b = 0;    color.a = 0;
				TournamentRanking.transform.Find("Rank0").GetComponent<RawImage>().color = color;
			}
			
			
			//10位未満の場合寄せる
			if( n == 0 )
			{
				// Moves the ones digit 30% of the way toward the hidden tens slot; Rank0 at x=0
				// and Rank1 at x=20 puts Rank1 at 20 + (-20 * 0.3) = 14.
				var posX = TournamentRanking.transform.Find("Rank0").transform.localPosition.x;
				var posX2 = TournamentRanking.transform.Find("Rank1").transform.localPosition.x;
				var distanceX = posX - posX2;
				TournamentRanking.transform.Find("Rank1").transform.SetLocalPositionX( posX2 + ( distanceX * 0.3f ) );
			}
			
						
			TournamentRanking.transform.Find("Rank1").GetComponent<RawImage>().texture = m_RankNumImage[n2];
			
			Text rankNum 	= TournamentRanking.transform.Find("Num").GetComponent<Text>();
			Text rankFish	= TournamentRanking.transform.Find("MaxWeight").GetComponent<Text>();
			Text rankName	= TournamentRanking.transform.Find("Name").GetComponent<Text>();
			rankNum.text		= mFishNumLocal.ToString();
			
			
			//重さ
			float CourceWeight = mWeight;
			// When CheckLanguage is true, the weight is divided by OneLbs and the English unit
			// label is set below.
			if (Singleton<GameManager>.Instance.CheckLanguage() )
			{
				CourceWeight /= Bass3Define.OneLbs;
			}
			rankFish.text 		= CourceWeight.ToString("f2");

			
			rankName.text		= Singleton<GameManager>.Instance.TournamentRanking[index].PlayerName;
			int rankFace = Singleton<GameManager>.Instance.TournamentRanking[index].AvatarFace;
			// Face ids outside 0 to FaceTypeNum fall back to image 0.
			if( rankFace < 0 || rankFace > Bass3Define.FaceTypeNum )
			{
				TournamentRanking.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[0];
			}
			else
			{
				TournamentRanking.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[rankFace];
			}
			RawImage profileButton = TournamentRanking.transform.Find("ProfileButton").GetComponent<RawImage>();
			// Entries without a profile id get no profile button; OpenProfile also ignores taps on
			// their frame.
			if(Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId == null
			   || Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId == string.Empty)
			{
				profileButton.gameObject.SetActive(false);
			}
			else
			{
				profileButton.gameObject.SetActive(true);
			}
			
			//テクスチャーの追加
			int rankClothes = Singleton<GameManager>.Instance.TournamentRanking[index].AvatarBody;
			// Clothes ids outside 0 to ClothesTypeNum fall back to image 0.
			if( rankClothes < 0 || rankClothes > Bass3Define.ClothesTypeNum )
			{
				TournamentRanking.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[0];
			}
			else
			{
				TournamentRanking.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[rankClothes];
			}

			//ここ順位を読み込んでいく際に表示するプレイヤーに、自分自身がいた場合その項目を格納しておく
			if( Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId != null
			   && Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId != string.Empty 
			   && Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId.Equals( Singleton<GameManager>.Instance.NiftyCloudData.ProfileId ) )
			{
				ownindex = rank;
			}

			if (Singleton<GameManager>.Instance.CheckLanguage())
			{
				//kg表示かlbs表示
				TournamentRanking.transform.Find("MaxWeightUnit").gameObject.GetComponent<Text>().text = Bass3Define.WeightUnit_en;
			}
			else
			{
				TournamentRanking.transform.Find("MaxWeightUnit").gameObject.GetComponent<Text>().text = Bass3Define.WeightUnit_jp;
			}


			//標準の線を読み込み?
			TournamentRanking.transform.Find("Frame").gameObject.GetComponent<RawImage>().texture = m_Line[0];
			//なぞってプロフィールが読み込まれている場合は戻ってくるときに元に戻さないといけない。
			TournamentRanking.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mTournamentRankingFishNum;
			// The message carries the ranking index, not the row number; both the frame and the
			// profile button send TouchRanker plus that index to mTournamentRankingFishNum.
			TournamentRanking.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + index.ToString();
			
			TournamentRanking.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mTournamentRankingFishNum;
			TournamentRanking.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + index.ToString();



			PrelocalFishNum = mFishNumLocal;
			PreCourceWeight = mWeight;
			PreRank = rank;
			// Records which row this ranking entry became, so OpenProfile can find it.
			m_CountNum[index] = indexshori;
			indexshori+=1;
			index+=1;
		}
		
		//プレイヤーの情報格納
		long ownPlayerScore = Singleton<GameManager>.Instance.getTournamentRankingScore(mEventCourseDay);
		
		//匹数（1000を下回る）
		long mOwnPlayerScoreFishNumLocal = ownPlayerScore % Bass3Define.FishNumIndexSort;
		// Decodes the local player's score the same way as the rows; the course-day part is not
		// checked here.
		int mOwnPlayerScoreFishNum = (int)(mOwnPlayerScoreFishNumLocal / Bass3Define.FishNum);
		
		//重さ
		float mOwnPlayerScoreWeightLocal = mOwnPlayerScoreFishNumLocal % Bass3Define.FishNum;
		float mOwnPlayerScoreWeight = 0.0f; 
		if(mOwnPlayerScoreWeightLocal > 0.0f){
			mOwnPlayerScoreWeight =  mOwnPlayerScoreWeightLocal / 100.0f;
		}
					

		// No fish means the weight is forced to 0.
		if(mOwnPlayerScoreFishNum == 0){
			//本数無ければ重さも0
			mOwnPlayerScoreWeight = 0.0f;
		}


		int ownrank = -1;
		ownrank = Singleton<GameManager>.Instance.TournamentPlayerRank;
		// The rank found in the list wins over TournamentPlayerRank so it matches the row shown;
		// ownrank2 keeps the value from before clamping to RankMax.
		if(ownindex != -1)
		{
			ownrank = ownindex;
		}
		int ownrank2 = ownrank;


		if(ownrank >= RankMax){
			ownrank = RankMax;
		}
		int som = ownrank;
		int divisor = 1000;
		int digit = 0; 	
		bool showDigit = false;
		float w = s.x / Bass3Define.OriginalWidth; 
		// Draws the rank in four digit objects, thousands to ones, hiding leading zeros; the ones
		// digit is shown even when 0. For 205, the 0 is hidden, then 2, 0 and 5 are shown, all
		// scaled to 0.8 because the rank is 100 or more. Ranks of 0 or below, or over RankMax,
		// hide all four.
		if(som > 0 && ownrank2 <= RankMax ){
			for ( int j = 0; j < 4; ++j ){
				m_PlayerRankNum[j].transform.SetLocalPositionX( Bass3Define.RankingNumPosX[j] * w );
				if(ownrank >= 100){
					Vector3 scale = new Vector3( 0.8f, 0.8f, 0.8f );
					m_PlayerRankNum[j].transform.SetLocalScaleX( scale.x );
					m_PlayerRankNum[j].transform.SetLocalScaleY( scale.y );
				}
				digit = som / divisor;
				som %= divisor;
				divisor = (int)(divisor * 0.1f);
				if( j == 3 && showDigit == false)
				{
					showDigit = true;
				}
				if (digit != 0 || showDigit == true) {
					showDigit = true;
					m_PlayerRankNum[j].SetActive (true);
						m_PlayerRankNum [j].GetComponent<tk2dSprite> ().SetSprite ("num_b_" + digit.ToString ());
				} else {
					m_PlayerRankNum [j].SetActive (false);
				}
			}
		}else{
			for ( int j = 0; j < 4; ++j ){
				m_PlayerRankNum[j].SetActive (false);
			}
		}
		// Ranks under 100 use the top-rank positions for the tens and ones digits at full scale;
		// under 10, the ones digit moves to -352 scaled by width. This also runs for ranks of 0 or
		// -1, while the digits are hidden.
		if(ownrank < 100){
			Vector3 scale = new Vector3( 1f, 1f, 1f );
			m_PlayerRankNum[2].transform.SetLocalPositionX( Bass3Define.TopRankingNumPosX[0] * w );
			m_PlayerRankNum[2].transform.SetLocalScaleX( scale.x );
			m_PlayerRankNum[2].transform.SetLocalScaleY( scale.y );
			m_PlayerRankNum[3].transform.SetLocalPositionX( Bass3Define.TopRankingNumPosX[1] * w );
			m_PlayerRankNum[3].transform.SetLocalScaleX( scale.x );
			m_PlayerRankNum[3].transform.SetLocalScaleY( scale.y );
			if(ownrank < 10){
				var posX = m_PlayerRankNum[2].transform.position.x;
				var posX2 = m_PlayerRankNum[3].transform.position.x;
				var distanceX = posX - posX2;
				w = s.x / Bass3Define.OriginalWidth; 
				m_PlayerRankNum[3].transform.SetLocalPositionX( -352.0f * w );
			}
		}
		
		// If the participation index differs from this view's tournament (mEventCourseDay /
		// TournamentNum), only a minus sign is shown and ownrank becomes -1, so count and weight
		// display as a dash.
		int isjoin = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(Singleton<GameManager>.Instance.GetTournamentNum);
		if(isjoin != mEventCourseDay / Bass3Define.TournamentNum ){
			//参加してない場合の挙動			
			for ( int j = 0; j < 4; ++j ){
				m_PlayerRankNum[j].SetActive (false);
			}
			m_PlayerRankNum[3].SetActive (true);
			var posX = m_PlayerRankNum[2].transform.position.x;
			var posX2 = m_PlayerRankNum[3].transform.position.x;
			var distanceX = posX - posX2;
			w = s.x / Bass3Define.OriginalWidth; 
			m_PlayerRankNum[3].transform.SetLocalPositionX( -352.0f * w );
			m_PlayerRankNum[3].GetComponent<tk2dSprite> ().SetSprite ("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX( 1.0f );
			m_PlayerRankNum[3].transform.SetLocalScaleY( 1.0f );

			ownrank = -1;
		}

		// A rank past RankMax also shows only the minus sign, but ownrank keeps its clamped value,
		// so count and weight are still written.
		if(ownrank2 > RankMax){
			//以下扱いの場合
			Vector3 scale = new Vector3( 1f, 1f, 1f );
			for ( int j = 0; j < 4; ++j ){
				m_PlayerRankNum[j].SetActive (false);
			}
			m_PlayerRankNum[3].SetActive (true);
			var posX = m_PlayerRankNum[2].transform.position.x;
			var posX2 = m_PlayerRankNum[3].transform.position.x;
			var distanceX = posX - posX2;
			w = s.x / Bass3Define.OriginalWidth; 
			m_PlayerRankNum[3].transform.SetLocalPositionX( -352.0f * w );
			m_PlayerRankNum[3].GetComponent<tk2dSprite> ().SetSprite ("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX( scale.x );
			m_PlayerRankNum[3].transform.SetLocalScaleY( scale.y );

		}

		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		if(ownrank == -1)
		{
			m_PlayerNum.text = "  -  ";
		}
		else{
			m_PlayerNum.text = mOwnPlayerScoreFishNum.ToString ();
		}
		
		float CourceWeights = mOwnPlayerScoreWeight;
		if (Singleton<GameManager>.Instance.CheckLanguage() )
		{
			CourceWeights /= Bass3Define.OneLbs;
		}
		
		if(ownrank == -1)
		{
			m_PlayerWeight.text = "  -  ";
		}
		else{
			m_PlayerWeight.text = CourceWeights.ToString("f2");
		}

		//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
		//大会名をセット
		//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
		mTournamentName.setTextFileName( "tournament/tournament_name_" + Singleton<GameManager>.Instance.GetTournamentNum.ToString("D2"), 0);
		// Sprite names are zero-padded: face 7 gives icon_character007, and the tournament name
		// file uses two digits, such as tournament_name_03.
		mPlayerFace.SetSprite("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));	
		if (Singleton<GameManager>.Instance.CheckLanguage() )
		{
			mWeightUnit.text = Bass3Define.WeightUnit_en;
		}
		else
		{
			mWeightUnit.text = Bass3Define.WeightUnit_jp;
		}
	}

	/// <summary>
	/// One handler per row message, because each row's tk2dButton sends a fixed message name; 25 is
	/// the own-player entry, which OpenProfile handles separately.
	/// </summary>
	public void TouchRanker0() { OpenProfile( 0);}
	public void TouchRanker1() { OpenProfile( 1);}
	public void TouchRanker2() { OpenProfile( 2);}
	public void TouchRanker3() { OpenProfile( 3);}
	public void TouchRanker4() { OpenProfile( 4);}
	public void TouchRanker5() { OpenProfile( 5);}
	public void TouchRanker6() { OpenProfile( 6);}
	public void TouchRanker7() { OpenProfile( 7);}
	public void TouchRanker8() { OpenProfile( 8);}
	public void TouchRanker9() { OpenProfile( 9);}
	public void TouchRanker10() { OpenProfile( 10);}
	public void TouchRanker11() { OpenProfile( 11);}
	public void TouchRanker12() { OpenProfile( 12);}
	public void TouchRanker13() { OpenProfile( 13);}
	public void TouchRanker14() { OpenProfile( 14);}
	public void TouchRanker15() { OpenProfile( 15);}
	public void TouchRanker16() { OpenProfile( 16);}
	public void TouchRanker17() { OpenProfile( 17);}
	public void TouchRanker18() { OpenProfile( 18);}
	public void TouchRanker19() { OpenProfile( 19);}
	public void TouchRanker20() { OpenProfile( 20);}
	public void TouchRanker21() { OpenProfile( 21);}
	public void TouchRanker22() { OpenProfile( 22);}
	public void TouchRanker23() { OpenProfile( 23);}
	public void TouchRanker24() { OpenProfile( 24);}
	public void TouchRanker25() { OpenProfile( 25);}
	
	//列選択したときにプロフィールを開ける
	public void OpenProfile( int index )
	{
		// A release 5 or more pixels above or below the press point counts as a scroll, not a tap.
		if (Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5) {
			return;
		}

		// For other players: highlight the row, request the profile, and let Update open
		// ProfileGUI after the request ends. The sound plays only when the tap is accepted.
		if(index != 25){
			m_IndexNum = index;
			if(Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId == null
			   || Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId == string.Empty)
			{ return; }
			// Finds the row through m_CountNum, since the ranking index also counts skipped
			// entries.
			GameObject TouchPlayerName = mContent.transform.Find("TournamentRankingFishNumLog" + m_CountNum[index].ToString()).gameObject;
			//線を濃色（ハイライト）に変更
			TouchPlayerName.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[1];
			Singleton<NCMBEventManager>.Instance.GetOwnProfileData(Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId);
			mLoadProfileFlag = true;
		}else{
			// Index 25 is the local player, whose ProfileGUI opens at once with no request.
			m_IndexNum = index;
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(index, ProfileGUI.OpenProfileNum.TournamentRankingFishNum);		
		}
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}
	//戻るボタン押した時の挙動
	public void CloseProfile(){
		// Called when returning from ProfileGUI; shows the list again and restores the tapped
		// row's normal frame.
		mParent.SetActive(true);
		if(m_IndexNum != 25){
		//ハイライト標準となる　戻る際に必要
		GameObject TouchPlayerName = mContent.transform.Find("TournamentRankingFishNumLog" + m_CountNum[m_IndexNum].ToString()).gameObject;
		//線を標準色に変更
		TouchPlayerName.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[0];
		}
	}

	//閉じてる最中
	void CloseTournamentRankingFishNum()
	{	


		// The rectangle ad is shown only when no rectangle is open, ads are allowed and the
		// interstitial is not skipped. The list is then hidden and OnesCompanyRectangle is told to
		// send closeRectangle to this object, which finishes the close later. Every other path
		// calls closeRectangle directly.
		if(!Singleton<GameManager>.Instance.OpenRectangleFlag){
			if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
				if( !Singleton<GameGUIManager>.Instance.InterstitialSkip){
					//長方形バージョン追加用
					Singleton<GameManager>.Instance.OpenRectangleFlag = true;
					Singleton<GameManager>.Instance.OpenRectangle();
					//==============
					
					if( OnesCompanyRectangle.Instance.IsDisplay == false )
					{
						mBackRectangle.gameObject.SetActive(true);
					}
					mParent.SetActive(false);
					Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
					OnesCompanyRectangle.Instance.SetSendObject( this.gameObject , "closeRectangle");
					// Counted only when the ad path is taken.
					Singleton<GameGUIManager>.Instance.InterstitialCounter += 1;
				}
				else{
					mParent.SetActive(false);
					closeRectangle();
				}
			}
			else{
				mParent.SetActive(false);

				closeRectangle();
			}
		}else{
			mParent.SetActive(false);
			//閉じる
			closeRectangle();
		}
	}
	/// <summary>
	/// Final step of closing: deactivating this object runs OnDisable, which destroys the rows, and
	/// the tournament screen is shown again.
	/// </summary>
	void closeRectangle()
	{
		//閉じる
		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		this.gameObject.SetActive(false);
		m_TournamentGUI.SetActive(true);
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
	}


	//タイトルに戻る
	void LoadMainMenu()
	{
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
	//=========================================================================
	private readonly Color BlueColor = new Color( 145.0f/255.0f, 158.0f/255.0f, 195.0f/255.0f );




	/// <summary>
	/// Set by OpenTournamentRankingFishNum and cleared in Update once the data has arrived.
	/// </summary>
	bool mLoading = false;
	OpenType mOpenType = OpenType.PauseState;


	//=================================================
	// ここからスクロールビュー用の変数
	//=================================================

	const int	ViewMax = 5;
	/// <summary>
	/// Caps the number of rows when more than five entries exist.
	/// </summary>
	const int	ViewScrollMax = 20;

	//間の幅
	private const float	AddHeightValue		= 60.0f;		// とりあえず60
	private const float	ReferenceWidth			= 480.0f;		// 基準の横幅
	private const float	ReferenceHeight			= -30.0f;		// 基準の縦幅
	private const float	FixHeight				= 300.0f;		// 固定の高さ
	private const int	NunMax					= 9999;			// 本数最大		(本数)
	private const float WeightMax				= 99999.99f;	// 重量最大		(lbs)
	private const int	RankMax					= 9999;			// 順位最大		(位)
	/// <summary>
	/// Set when OpenProfile sends a profile request; Update opens ProfileGUI and clears it.
	/// </summary>
	private bool		mLoadProfileFlag;
	/// <summary>
	/// The last tapped ranking index, or 25 for the own entry; CloseProfile uses it to remove the
	/// highlight.
	/// </summary>
	private int			m_IndexNum;

	/// <summary>
	/// Set in Update on each mouse press.
	/// </summary>
	private UnityEngine.Vector3 pushPos;

	/// <summary>
	/// Course day used for the requests; divided by TournamentNum, it gives the tournament compared
	/// with each entry's course-day part and with the participation index.
	/// </summary>
	private int			mEventCourseDay;
	/// <summary>
	/// The content y from the last frame without the back-key window.
	/// </summary>
	private float		mSaveContentPosY;
}
