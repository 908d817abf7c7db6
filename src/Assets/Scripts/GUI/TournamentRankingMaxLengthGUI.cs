/*
 * Shows a tournament's ranking list and the player's own standing once the network sync started by
 * the open methods has finished. Either OpenTournamentRankingMaxLength overload requests ranking
 * data and sets mLoading. Update polls the sync count each frame and, when it reaches zero, calls
 * TournamentRankingMaxLengthInstantiate. That method decodes each packed score, drops entries
 * whose values are out of range or whose tournament number differs, spawns one row prefab per kept
 * entry and fills in the own-rank digits. Row taps arrive as TouchRankerN messages and go through
 * OpenProfile, then return through CloseProfile, with m_CountNum linking a ranking index to its
 * spawned row's name. Closing may first open a rectangle whose callback, closeRectangle, hides
 * this object, and OnDisable then destroys the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentRankingMaxLengthGUI : MonoBehaviour
{
	bool mIsActiveBoatMoveGUI = false;
	[SerializeField] GameObject m_TournamentGUI;
	[SerializeField] ProfileGUI m_ProfileGUI;
	[SerializeField] GameObject m_ScrollViewContent;
	[SerializeField] RectTransform m_ContentRectTrans;
	//ハウスでは名簿を見る判定
	public enum OpenType{
		PauseState, //休憩時間
		LandingState, //着岸状態
	};
	OpenType mOpenType = OpenType.PauseState;
	/// <summary>
	/// Maps a ranking array index (0 to 24) to the display row number i used in that row's object
	/// name, or -1 if no row was built for it. OpenProfile and CloseProfile use it to find the row
	/// to highlight.
	/// </summary>
	int[] m_CountNum;
	/// <summary>
	/// Ranking index of the last opened profile; 25 means the player's own entry, so CloseProfile
	/// skips the row lookup.
	/// </summary>
	int m_IndexNum = 0;
	/// <summary>
	/// Number of rows that fit inside FixHeight; each row beyond this adds AddHeightValue to the
	/// scroll content height.
	/// </summary>
	const int ViewMax = 5;
	/// <summary>
	/// Upper limit on counted rows when sizing the scroll content; OpenProfile also passes
	/// ViewScrollMax + 5 (25) to mean "own profile".
	/// </summary>
	const int ViewScrollMax = 20;
	const float AddHeightValue = 60f;
	const float ReferenceWidth = 480.0f;
	const float ReferenceHeight  = -30.0f;
	const float FixHeight = 300f;
	/// <summary>
	/// Decoded lengths or weights above these limits are treated as bad data and the entry is
	/// skipped.
	/// </summary>
	const float LengthMax = 999.99f;
	const float WeightMax = 99999.99f;
	/// <summary>
	/// Largest own rank shown as digits; m_PlayerRankNum has four digit objects, so 9999 is the
	/// widest value.
	/// </summary>
	const int RankMax = 9999;
	[SerializeField] Texture[] m_PlayerFaceImage;
	[SerializeField] Texture[] m_RankNumImage;
	[SerializeField] GameObject m_BackButton;
	[SerializeField] GameObject[] m_PlayerRankNum;
	[SerializeField] UnityEngine.UI.Text m_PlayerName;
	[SerializeField] UnityEngine.UI.Text m_PlayerLength;
	[SerializeField] UnityEngine.UI.Text m_PlayerWeight;
	[SerializeField] GameObject mParent;
	[SerializeField] GameObject mTournamentRankingMaxLength;
	[SerializeField] GameObject mContent;
	[SerializeField] Texture[] m_Line;
	[SerializeField] AutoTextSetter mTournamentName;
	[SerializeField] tk2dSprite mBackRectangle;
	[SerializeField] Texture[] m_PlayerClothesImage;
	[SerializeField] tk2dSprite mPlayerFace;
	[SerializeField] tk2dSprite mPlayerClothes;
	[SerializeField] UnityEngine.UI.Text mWeightUnit;
	[SerializeField] UnityEngine.UI.Text mLengthUnit;
	readonly Color BlueColor = new Color (0.5686f, 0.6196f, 0.7647f);
	/// <summary>
	/// Content y position saved each frame while no back-key window is open, and restored while one
	/// is.
	/// </summary>
	float mSaveContentPosY;
	// Use this for initialization
	void Start ()
	{
		// Sized to 25 to match the ranking index range 0 to 24 that the build loop reads (it
		// breaks at i + illegalNum >= 25).
		m_CountNum = new int[25];
		for (int i = 0; i < 25; i++) {
			m_CountNum [i] = -1;
		}

	}
	
	// Update is called once per frame

	bool mLoading = false;
	bool mLoadProfileFlag =false;
	Vector3 pushPos;
	void Update ()
	{
		if (mLoading) {
			// Waits until no sync request is pending, because the ranking data requested in the
			// open methods is read only when the list is built.
			if( Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 ){
				mLoading = false;
				mParent.SetActive(true);
				TournamentRankingMaxLengthInstantiate ();
				m_TournamentGUI.SetActive (false);
			}
		}
		if (mLoadProfileFlag ) {
			// Set by OpenProfile after requesting another player's profile; the profile GUI opens
			// only after that request has finished.
			if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0) {
				mParent.SetActive(false);
				m_ProfileGUI.openOwnProfileGUI (m_IndexNum, ProfileGUI.OpenProfileNum.TournamentRankingMaxLength);
				mLoadProfileFlag = false;
			}
		}
		if (Input.GetMouseButtonDown (0)) {
			// Press position is recorded so OpenProfile can ignore a release that comes after a
			// drag.
			pushPos = Input.mousePosition;
		}

		//戻るキーブロック押しでコンテンツが上に戻る不具合への対策
		if (!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag) {
			// While no back-key window is open the current y is stored; while one is open it is
			// written back each frame so the scroll content cannot move.
			mSaveContentPosY = mContent.transform.position.y;
		} else {
			if (mParent.activeSelf) {
				mContent.transform.SetPositionY (mSaveContentPosY);
			}
		}
	}
	/// <summary>
	/// 開く
	/// </summary>
	public void OpenTournamentRankingMaxLength (OpenType openType)
	{
		mOpenType = openType;
		mLoading = true;

		// The second argument 2 is passed on to the own-rank request as given. mEventCourseDay is
		// set after these calls, but it is only read in TournamentRankingMaxLengthInstantiate,
		// which Update runs on a later frame.
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData( Singleton<NCMBEventManager>.Instance.EventCourseDay );
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(Singleton<NCMBEventManager>.Instance.EventCourseDay, 2);
		gameObject.SetActive (true);
		mEventCourseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
	}

	/// <summary>
	/// Same as the overload above but for an explicit day instead of
	/// NCMBEventManager.EventCourseDay.
	/// </summary>
	public void OpenTournamentRankingMaxLength (OpenType openType , int day ) {
		mOpenType = openType;
		mLoading = true;

		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData( day );
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(day , 2);
		gameObject.SetActive (true);
		mEventCourseDay = day;
	}

	int mEventCourseDay;
	/// <summary>
	/// 有効になったら呼ばれるかも
	/// </summary>
	void OnEnable ()
	{


	}
	void OnDisable ()
	{
		// Removes every spawned row, so each open rebuilds the list from the freshly loaded data.
		foreach (Transform child in m_ScrollViewContent.transform) {
			Destroy (child.gameObject);
		}
	}

	void TournamentRankingMaxLengthInstantiate ()
	{
		//大会のランキング情報はここで取得する
		int rankingnum = Singleton<GameManager>.Instance.TournamentRank;

		if (mParent.activeSelf) {
			// Scroll content goes back to the top on each rebuild.
			mContent.transform.SetLocalPositionY (0f);
		}

		//ランクが5以下なら
		if (rankingnum <= 5) {
			// With five or fewer entries the content keeps its fixed height and no counting pass
			// is needed.
			m_ContentRectTrans.sizeDelta = new Vector2 (0f, FixHeight);
		} else {
			int rankMax = 0;
			// Counting pass. It checks the same validity rules as the build loop and counts only
			// entries it would keep, so the content height matches the rows that are actually
			// drawn.
			for (int i = 0; i < rankingnum; i++) {
				//checkする配列番号
				long iScoreData = Singleton<GameManager>.Instance.TournamentRanking [i].RankingData;
				//大会の番号のチェック
				int bit = (int)(iScoreData / Bass3Define.FishNumIndexSort);
				int tNum = mEventCourseDay / Bass3Define.TournamentNum;
				//釣果を取得
				long result = iScoreData % Bass3Define.FishNumIndexSort;
				//釣った魚の情報を抽出
				float maxlength = (result / Bass3Define.FishNum) * 0.01f;
				long maxweight =  result % Bass3Define.FishNum;
				//小数点で演算
				float maxWeight = 0.0f;
				if (maxweight > 0) {
					maxWeight = (float)maxweight / 100.0f;
				}
				//バグデータは除く
				if (maxlength > LengthMax || maxWeight > WeightMax) {
					continue;
				}

				//同じバスの大会の記録のみ
				if (bit != tNum) {
					continue;
				}
				rankMax++;
			}
			rankingnum = rankMax;
			//表示上限があるので超えたら表示上限に
			if (rankingnum >= ViewScrollMax) {
				rankingnum = ViewScrollMax;
			} 
			//5以下ならいらない
			m_ContentRectTrans.sizeDelta = new Vector2 (0f, FixHeight * Utility.GetResolutionScale ().y + (rankingnum - ViewMax) * (AddHeightValue * Utility.GetResolutionScale ().y));
		}

		float before_maxlength = -1.0f;
		float before_maxweight = -1.0f;
		int before_rank = -1;
		// Count of skipped entries. The source index is always i + illegalNum, while i counts only
		// the rows actually drawn.
		int illegalNum = 0;
		Vector2 currentResolution = Singleton<AppInfo>.Instance.NativeResolution;
		int myrank = -1;

		for (int i = 0; i < rankingnum; i++) {
			if (i + illegalNum >= 25) {
				break;
			}
			//checkする配列番号
			long iScoreData = Singleton<GameManager>.Instance.TournamentRanking [i + illegalNum].RankingData;
			//大会の番号のチェック
			int bit = (int)(iScoreData / Bass3Define.FishNumIndexSort);
			int tNum = mEventCourseDay / Bass3Define.TournamentNum;
			//釣果を取得
			long result = iScoreData % Bass3Define.FishNumIndexSort;
			//釣った魚の情報を抽出
			float maxlength = (result / Bass3Define.FishNum) * 0.01f;
			long maxweight =  result % Bass3Define.FishNum;
			//小数点で演算
			float maxWeight = 0.0f;
			if (maxweight > 0) {
				maxWeight = (float)maxweight / 100.0f;
			}
			//バグデータは除く
			if (maxlength > LengthMax || maxWeight > WeightMax) {
				illegalNum++;
				// Undoing the loop increment keeps i on the same display row while illegalNum
				// moves the source index forward. If entry 2 is bad, i = 2 next reads index 3.
				i--;
				continue;
			}

			//同じバスの大会の記録のみ
			if (bit != tNum) {
				illegalNum++;
				i--;
				continue;
			}
			// Display rank is one-based from the row position unless the previous kept entry had
			// the same length and weight.
			int idrank = i + 1;
			//変わったら引き継いで同順に
			if ((before_maxlength == maxlength) && (before_maxweight == maxWeight))
			{
				// A tie keeps the previous row's rank, so a run of ties shares one rank. Rows 3
				// and 4 with equal records both show 3.
				idrank = before_rank;
			}
			//生成するGameObjectを格納
			GameObject obj = Instantiate(Resources.Load ("GUI/TournamentRankingMaxLengthLog") as GameObject, Vector3.zero, Quaternion.Euler (0, 0, 0)) as GameObject;
			// The row name uses the display index i; m_CountNum links it back to the source index
			// used in the message name below.
			obj.name = "TournamentRankingMaxLengthLog" + i.ToString ();
			obj.transform.parent = m_ScrollViewContent.transform;
			//transform.parenetで親オブジェクトを指定するとずれたので。。
			Vector2 resolution = Utility.GetResolutionScale ();
			// Rows start at (480, -30) and step down by 60 per row before resolution scaling. Row
			// 3 sits at y = -210 * scale.y.
			Vector3 setPos = new Vector3 (ReferenceWidth, ReferenceHeight + (AddHeightValue * -i), 0f);
		 	setPos.x *= resolution.x;
			setPos.y *= resolution.y;

			obj.transform.localPosition = setPos ;
			obj.transform.localRotation = Quaternion.Euler (0, 0, 0);

			int SubWorldTime = 10;
			int rank = 0;
			int ones = 0;
			// Splits the rank into a tens digit and a ones digit. For example, idrank 12 gives
			// rank 1 and ones 2.
			rank = idrank / SubWorldTime;
			ones = idrank % SubWorldTime;
			if (rank != 0) {
				Color col ;
				col.r = 1f;
				col.g = 1f;
				col.b = 1f;
				col.a = 1f;
				obj.transform.Find("Rank0").GetComponent<RawImage>().color = col;
				obj.transform.Find ("Rank0").GetComponent<RawImage> ().texture = m_RankNumImage [rank];
			}else {
				Color col ;
				col.r = 0f;
				col.g = 0f;
				col.b = 0f;
				// Single-digit ranks hide the tens image by making it fully transparent.
				col.a = 0f;
				obj.transform.Find("Rank0").GetComponent<RawImage>().color = col;
			}

			if (rank == 0) {
				float rank0Pos = obj.transform.Find ("Rank0").transform.localPosition.x;
				float rank1Pos = obj.transform.Find ("Rank1").transform.localPosition.x;
				float rankNumLength = rank0Pos - rank1Pos;
				// For single-digit ranks the ones digit moves 30% of the digit spacing toward the
				// hidden tens slot.
				obj.transform.Find("Rank1").transform.SetLocalPositionX(( rank1Pos + rankNumLength * 0.3f) );
			}

			obj.transform.Find ("Rank1").GetComponent<RawImage> ().texture = m_RankNumImage [ones];
			Text maxLength = obj.transform.Find ("MaxLength").GetComponent<Text> ();
			Text maxWeith = obj.transform.Find ("MaxWeight").GetComponent<Text> ();
			Text playerName = obj.transform.Find ("Name").GetComponent<Text> ();

			float outputMaxLength = maxlength;
			if( Singleton<GameManager>.Instance.CheckLanguage() ){
				// When CheckLanguage() is true, values are divided by the conversion constants and
				// the _en unit labels are used further down.
				outputMaxLength /= Bass3Define.OneInch;
			}
			maxLength.text = outputMaxLength.ToString("f2") ;

			float outputMaxWeight = maxWeight;
			if( Singleton<GameManager>.Instance.CheckLanguage() ){
				outputMaxWeight /= Bass3Define.OneLbs;
			}
			maxWeith.text = outputMaxWeight.ToString("f2");

			playerName.text = Singleton<GameManager>.Instance.TournamentRanking [i + illegalNum].PlayerName;
			//Faceを設定する
			//記録しているやつを使う
			int rankingFace = Singleton<GameManager>.Instance.TournamentRanking [i + illegalNum].AvatarFace;
			// Face ids below zero or above FaceTypeNum fall back to texture 0.
			if (rankingFace < 0 || rankingFace > Bass3Define.FaceTypeNum) {//レコードされていない奴はDefault
				obj.transform.Find ("Image").GetComponent<RawImage> ().texture = m_PlayerFaceImage [0];
			} else {
				obj.transform.Find ("Image").GetComponent <RawImage> ().texture = m_PlayerFaceImage [rankingFace];
			}

			RawImage profileButton = obj.transform.Find ("ProfileButton").GetComponent<RawImage> ();
			if (Singleton<GameManager>.Instance.TournamentRanking[i + illegalNum].ProfileId  == null || Singleton<GameManager>.Instance.TournamentRanking[i + illegalNum].ProfileId  == string.Empty) {
				// Rows without a ProfileId get no profile button; OpenProfile also returns early
				// for these rows.
				profileButton.gameObject.SetActive (false);
			} else {
				profileButton.gameObject.SetActive (true);
			}
			//Clothesを設定する
			//記録しているやつを使う
			int rankingClothes = Singleton<GameManager>.Instance.TournamentRanking [i + illegalNum].AvatarBody;
			if (rankingClothes < 0 || rankingClothes > Bass3Define.ClothesTypeNum) {//レコードされていない奴はDefault
				obj.transform.Find ("ImageClothes").GetComponent<RawImage> ().texture = m_PlayerClothesImage [0];
			} else {
				obj.transform.Find ("ImageClothes").GetComponent <RawImage> ().texture = m_PlayerClothesImage [rankingClothes];
			}

			if (Singleton<GameManager>.Instance.TournamentRanking[i + illegalNum].ProfileId  != null && Singleton<GameManager>.Instance.TournamentRanking[i + illegalNum].ProfileId  != string.Empty) {
				// If this row is the player's own entry, its display rank replaces the
				// server-provided own rank further down.
				if (Singleton<GameManager>.Instance.TournamentRanking [i + illegalNum].ProfileId.Equals (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId)) {
					myrank = idrank;
				}
			}

			if( Singleton<GameManager>.Instance.CheckLanguage() ){
				obj.transform.Find("MaxWeightUnit").gameObject.GetComponent<Text>().text = Bass3Define.WeightUnit_en;
				obj.transform.Find("MaxLengthUnit").gameObject.GetComponent<Text>().text = Bass3Define.LengthUnit_en;
			}
			else{
				obj.transform.Find("MaxWeightUnit").gameObject.GetComponent<Text>().text = Bass3Define.WeightUnit_jp;
				obj.transform.Find("MaxLengthUnit").gameObject.GetComponent<Text>().text = Bass3Define.LengthUnit_jp;
			}

			//テキストフレームのセット
			obj.transform.Find ("Frame").gameObject.GetComponent<RawImage> ().texture = m_Line [0];

			obj.transform.Find ("Frame").gameObject.GetComponent<tk2dButton> ().targetObject = mTournamentRankingMaxLength;
			// The tk2dButton sends the message by name to mTournamentRankingMaxLength, so the
			// suffix must be the source index that a matching TouchRankerN method handles.
			obj.transform.Find ("Frame").gameObject.GetComponent<tk2dButton> ().messageName = "TouchRanker" + (i + illegalNum).ToString ();

			obj.transform.Find ("ProfileButton").gameObject.GetComponent<tk2dButton> ().targetObject = mTournamentRankingMaxLength;
			obj.transform.Find ("ProfileButton").gameObject.GetComponent<tk2dButton> ().messageName = "TouchRanker" + (i + illegalNum).ToString ();


			before_maxlength = maxlength;
			before_maxweight = maxWeight;
			before_rank = idrank;
			// Records which display row came from this source index, for the lookups in
			// OpenProfile and CloseProfile.
			m_CountNum[i + illegalNum] = i;
		}

		//MAXLENGTHMAXWEIGHTの表示
		long scoreData = Singleton<GameManager>.Instance.getTournamentRankingScore(mEventCourseDay);
		//釣果を取得
		long ScoreData = scoreData % Bass3Define.FishNumIndexSort;
		//釣った魚の情報を抽出
		float length = (ScoreData / Bass3Define.FishNum) * 0.01f;
		long weight = ScoreData % Bass3Define.FishNum;
		//小数点で演算
		float weith = 0.0f;
		if (weight > 0) {
			weith = (float)weight / 100.0f;
		}
		if(length == 0 ){
			// A zero length forces the displayed weight to zero as well.
			weith = 0.0f;
		}

		//自分の順位を特定するとき
		int myRanking = -1;//自己ベストを持っていなければ-1としないと判定が狂う
		myRanking = Singleton<GameManager>.Instance.TournamentPlayerRank;
		//自分のセットしなおす
		if (myrank != -1) {
			myRanking = myrank;
		}
		// Keeps the unclamped rank so that ranks above RankMax can still be detected after
		// myRanking is clamped.
		int rankingSetNum = myRanking;
		//9999以上なら以下
		if (myRanking >= RankMax) {
			myRanking = RankMax;
		}

		int SetRankNum = myRanking;
		int RankingNum = 1000;
		int outputnum = 0;
		bool isFirstZero = false;
		float OneCount = currentResolution.x / Bass3Define.OriginalWidth;

		if (myRanking > 0  && rankingSetNum <= RankMax) {

			// Writes four digits from the thousands place down, hiding leading zeros. For 345: 0
			// is hidden, then 3, 4 and 5 are shown at 0.8 scale, because the rank is 100 or more.
			for (int i = 0; i < 4; i++) {
				if(myRanking >= 100){
					Vector3 scale =  new Vector3(0.8f, 0.8f, 0.8f);
					m_PlayerRankNum[i].transform.SetLocalScaleX(scale.x);
					m_PlayerRankNum[i].transform.SetLocalScaleY(scale.y);
					m_PlayerRankNum[i].transform.SetLocalPositionX( Bass3Define.RankingNumPosX[i] * OneCount);
				}
				outputnum = SetRankNum / RankingNum;
				SetRankNum = SetRankNum % RankingNum;
				RankingNum = (int)(RankingNum * 0.1f);
				// The ones digit is always shown, so a rank with a zero ones digit, such as 10,
				// still ends in 0.
				if (i == 3) {
					if (!isFirstZero) {
						isFirstZero = true;
					}
				}
				if (outputnum != 0 || isFirstZero == true) {
					isFirstZero = true;
					m_PlayerRankNum [i].SetActive (true);
					m_PlayerRankNum [i].GetComponent<tk2dSprite> ().SetSprite ("num_b_" + outputnum.ToString ());

				} else {
					m_PlayerRankNum [i].SetActive (false);
				}
			}
		} else {
			for (int i = 0; i < 4; i++) {
					m_PlayerRankNum [i].SetActive (false);
			}
		}
		// Ranks below 100 use only the last two digit slots at full size, placed at the
		// top-ranking positions.
		if (myRanking < 100) {	
			Vector3 scale =  new Vector3(1.0f, 1.0f, 1.0f);
			m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * OneCount);
			m_PlayerRankNum[2].transform.SetLocalScaleX(scale.x);
			m_PlayerRankNum[2].transform.SetLocalScaleY(scale.y);

			m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * OneCount);
			m_PlayerRankNum[3].transform.SetLocalScaleX(scale.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(scale.y);

			if(myRanking < 10 ){
				float rank0Pos = m_PlayerRankNum[2].transform.position.x;
				float rank1Pos = m_PlayerRankNum[3].transform.position.x;
				float rankNumLength = rank0Pos - rank1Pos;
				OneCount = currentResolution.x / Bass3Define.OriginalWidth;
				m_PlayerRankNum[3].transform.SetLocalPositionX( -352f * OneCount );
				m_PlayerRankNum[3].transform.SetLocalPositionX(rank1Pos + rankNumLength * 0.3f );
			}
		}


		//大会出場でないなら-.-両方
		int bitTest = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex (Singleton<GameManager>.Instance.GetTournamentNum);
		// When the player's participation index does not match this tournament's number, only a
		// minus sign is shown, and myRanking = -1 turns the length and weight into "  -  ".
		if (bitTest != (mEventCourseDay / Bass3Define.TournamentNum)) {
			//表記をマイナスにする。
			for (int j = 0; j < 4; j++) {
				m_PlayerRankNum [j].SetActive (false);
			}
			m_PlayerRankNum [3].SetActive (true);
			float rank0Pos = m_PlayerRankNum[2].transform.position.x;
			float rank1Pos = m_PlayerRankNum[3].transform.position.x;
			float rankNumLength = rank0Pos - rank1Pos;
			OneCount = currentResolution.x / Bass3Define.OriginalWidth;
			m_PlayerRankNum[3].transform.SetLocalPositionX( -352f * OneCount );
			m_PlayerRankNum[3].GetComponent<tk2dSprite> ().SetSprite ("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(1f);
			m_PlayerRankNum[3].transform.SetLocalScaleY(1f);
			myRanking = -1;
		}
		// Ranks above RankMax also show only a minus sign. Because myRanking was clamped rather
		// than set to -1, the length and weight still display.
		if (rankingSetNum > RankMax) {
			Vector3 scale =  new Vector3(1.0f, 1.0f, 1.0f);
			//許容以上の順位は全部マイナス表記
			for (int j = 0; j < 4; j++) {
				m_PlayerRankNum [j].SetActive (false);
			}
			m_PlayerRankNum [3].SetActive (true);

			float rank0Pos = m_PlayerRankNum[2].transform.position.x;
			float rank1Pos = m_PlayerRankNum[3].transform.position.x;
			float rankNumLength = rank0Pos - rank1Pos;
			OneCount = currentResolution.x / Bass3Define.OriginalWidth;
			m_PlayerRankNum[3].transform.SetLocalPositionX(  -352f * OneCount);
			m_PlayerRankNum[3].GetComponent<tk2dSprite> ().SetSprite ("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(scale.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(scale.y);
		}

		//順位表のランキングの
		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		//fで表示小数点以下２桁まで表示外は切り捨て
		float outputMaxLength_m = length;
		if( Singleton<GameManager>.Instance.CheckLanguage() ){
			outputMaxLength_m /= Bass3Define.OneInch;
		}
		if (myRanking == -1) {
			m_PlayerLength.text = "  -  ";
		} else {
			m_PlayerLength.text = outputMaxLength_m.ToString ("f2");
		}
		float outputMaxWeight_m = weith;
		if( Singleton<GameManager>.Instance.CheckLanguage() ){
			outputMaxWeight_m /= Bass3Define.OneLbs;
		}
		if (myRanking == -1) {
			m_PlayerWeight.text = "  -  ";
		} else {
			m_PlayerWeight.text = outputMaxWeight_m.ToString ("f2");
		}
		mTournamentName.setTextFileName( "tournament/tournament_name_" +  Singleton<GameManager>.Instance.GetTournamentNum.ToString ("D2") , 0);

		mPlayerFace.SetSprite ("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite ("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
		if( Singleton<GameManager>.Instance.CheckLanguage() ){
			mWeightUnit.text = Bass3Define.WeightUnit_en;
			mLengthUnit.text = Bass3Define.LengthUnit_en;
		}
		else{
			mWeightUnit.text = Bass3Define.WeightUnit_jp;
			mLengthUnit.text = Bass3Define.LengthUnit_jp;
		}

	}

	/// <summary>
	/// Message targets for the row buttons: 0 to 24 are ranking indexes, and 25 opens the player's
	/// own profile.
	/// </summary>
	public void TouchRanker0(){
		OpenProfile (0);
	}
	public void TouchRanker1(){
		OpenProfile (1);
	}
	public void TouchRanker2(){
		OpenProfile (2);
	}
	public void TouchRanker3(){
		OpenProfile (3);
	}
	public void TouchRanker4(){
		OpenProfile (4);
	}
	public void TouchRanker5(){
		OpenProfile (5);
	}
	public void TouchRanker6(){
		OpenProfile (6);
	}
	public void TouchRanker7(){
		OpenProfile (7);
	}
	public void TouchRanker8(){
		OpenProfile (8);
	}
	public void TouchRanker9(){
		OpenProfile (9);
	}
	public void TouchRanker10(){
		OpenProfile (10);
	}
	public void TouchRanker11(){
		OpenProfile (11);
	}
	public void TouchRanker12(){
		OpenProfile (12);
	}
	public void TouchRanker13(){
		OpenProfile (13);
	}
	public void TouchRanker14(){
		OpenProfile (14);
	}
	public void TouchRanker15(){
		OpenProfile (15);
	}
	public void TouchRanker16(){
		OpenProfile (16);
	}
	public void TouchRanker17(){
		OpenProfile (17);
	}
	public void TouchRanker18(){
		OpenProfile (18);
	}
	public void TouchRanker19(){
		OpenProfile (19);
	}
	public void TouchRanker20(){
		OpenProfile (20);
	}
	public void TouchRanker21(){
		OpenProfile (21);
	}
	public void TouchRanker22(){
		OpenProfile (22);
	}
	public void TouchRanker23(){
		OpenProfile (23);
	}
	public void TouchRanker24(){
		OpenProfile (24);
	}
	public void TouchRanker25(){
		OpenProfile (25);
	}

	public void OpenProfile(int index)
	{
		// A release more than 5 pixels vertically from the press counts as a scroll, not a tap.
		if (Mathf.Abs (Input.mousePosition.y - pushPos.y) >= 5f) {	//掴んでる系の奴はちょっと違和感あるので少しでもずれていたらOpenしない
			return;
		}
		if (index != 25) {
			//他プレイヤーの情報をみる
			if (Singleton<GameManager>.Instance.TournamentRanking [index].ProfileId != Singleton<GameManager>.Instance.NiftyCloudData.ProfileId) {
				m_IndexNum = index;
				//プロフィールIdがなかったら何もしない
				if (Singleton<GameManager>.Instance.TournamentRanking [index].ProfileId == null || Singleton<GameManager>.Instance.TournamentRanking [index].ProfileId == string.Empty) {
					return;
				}
				GameObject jingobj = mContent.transform.Find ("TournamentRankingMaxLengthLog" + m_CountNum [index].ToString ()).gameObject;
				jingobj.transform.Find ("Frame").transform.gameObject.GetComponent<RawImage> ().texture = m_Line [1];
				Singleton<NCMBEventManager>.Instance.GetOwnProfileData(Singleton<GameManager>.Instance.TournamentRanking [index].ProfileId);
				mLoadProfileFlag = true;
			}else{
				//自分の情報を見る
				m_IndexNum = index;
				mParent.SetActive(false);
				// The player's own entry in the list opens the own profile directly with 25
				// (ViewScrollMax + 5), the same value the own-rank button passes.
				m_ProfileGUI.openOwnProfileGUI (ViewScrollMax + 5, ProfileGUI.OpenProfileNum.TournamentRankingMaxLength);
			}
		} else {
			//自分の情報を見る
			m_IndexNum = index;
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI (index, ProfileGUI.OpenProfileNum.TournamentRankingMaxLength);
		}
		Singleton<SoundManager>.Instance.PlaySE ("seButton");
	}


	//ProfileGUIの指示前のGUI
	public void CloseProfile()
	{
		mParent.SetActive(true);
		// Resets the highlighted row frame. Index 25 has no row, so it is skipped.
		if (m_IndexNum != 25) {
			GameObject jingobj = mContent.transform.Find ("TournamentRankingMaxLengthLog" + m_CountNum [m_IndexNum].ToString ()).gameObject;
			jingobj.transform.Find ("Frame").transform.gameObject.GetComponent<RawImage> ().texture = m_Line [0];
		}
	}


	void CloseTournamentRankingMaxLength() {


		// A rectangle opens first only when none is open, display is not suppressed and the
		// interstitial is not skipped. Its callback, closeRectangle, finishes the close; every
		// other path calls closeRectangle directly.
		if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay) {
			if (!Singleton<GameGUIManager>.Instance.InterstitialSkip) {
				Singleton<GameManager>.Instance.OpenRectangleFlag = true;
				Singleton<GameManager>.Instance.OpenRectangle ();
				if (!OnesCompanyRectangle.Instance.IsDisplay) {
					mBackRectangle.gameObject.SetActive (true);
				}
				mParent.SetActive (false);
				Singleton<SoundManager>.Instance.PlaySE ("seCancel");
				OnesCompanyRectangle.Instance.SetSendObject (gameObject, "closeRectangle");
				Singleton<GameGUIManager>.Instance.InterstitialCounter++;
			} else {
				mParent.SetActive (false);
				closeRectangle ();
			}
		} else {
			mParent.SetActive (false);
			closeRectangle ();
		}

	}

	void closeRectangle() {

		mBackRectangle.gameObject.SetActive (false);
		Singleton<GameManager>.Instance.CloseRectangle ();

		// 名簿を閉じる
		this.gameObject.SetActive(false);

		m_TournamentGUI.SetActive (true);
		Singleton<SoundManager>.Instance.PlaySE ("seCancel");

	}

	void LoadMainMenu() {
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
