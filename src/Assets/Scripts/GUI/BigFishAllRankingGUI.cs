/*
 * Builds and drives the all-time big-fish ranking list. ActiveRanking resets the row map and fills
 * a scroll view with up to twenty row prefabs from GameManager.AllRanking, then fills a fixed
 * panel with the player's own rank, weight, length, face and clothes. Each row's buttons send a
 * TouchRanker message to mAllRanking, and those handlers all lead into OpenProfile. OpenProfile
 * starts a profile fetch and sets mLoadProfileFlag, and Update opens ProfileGUI once no sync
 * connection is pending. m_CountNum and m_IndexNum tie a ranking index to its row object, and
 * CloseProfile uses them to restore the list.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BigFishAllRankingGUI : MonoBehaviour {
	// Inspectorで設定する項目
	[SerializeField] private GameObject m_BigFishRankingGUI = null;			// BigFishRankingGUIを受け取る
	[SerializeField] private ProfileGUI m_ProfileGUI = null;			// ProfileGUIを受け取る
	[SerializeField] private GameObject m_ScrollViewContent = null;
	[SerializeField] private RectTransform m_ContentRectTrans = null;
	[SerializeField] private Texture[] m_PlayerFaceImage = null;
	[SerializeField] private Texture[] m_RankNumImage = null;
	[SerializeField] private GameObject m_BackButton = null;
	[SerializeField] private GameObject[] m_PlayerRankNum = null;
	[SerializeField] private Text m_PlayerName = null;
	[SerializeField] private Text m_PlayerAllWeight = null;
	[SerializeField] private Text m_PlayerAllLength = null;
	[SerializeField] private GameObject mParent = null;
	[SerializeField] private GameObject mAllRanking = null;
	[SerializeField] private GameObject mContent = null;
	[SerializeField] private Texture[] m_Line = null;
	[SerializeField] private Texture[] m_PlayerClothesImage = null;

	[SerializeField] private tk2dSprite mPlayerFace = null;
	[SerializeField] private tk2dSprite mPlayerClothes = null;

	[SerializeField] private Text mWeightUnit = null;
	[SerializeField] private Text mLengthUnit = null;

	// 変数
	private bool mIsActiveBoatMoveGUI = false;					// ActiveBoatMoveGUIが呼ばれたかどうか

	public enum OpenType {			// 呼ばれたタイミングの定数
		PauseState,
		LandingState,
	}

	private OpenType mOpenType = OpenType.PauseState;			// ActiveBoatMoveGUIが呼ばれたタイミング

	private readonly Color BlueColor = new Color( 0.5686f, 0.6196f, 0.7647f );

	/// <summary>
	/// Maps a ranking index (rankNum) to the row number i used in the row object name
	/// "AllRankingLog" + i; -1 marks an index that got no row, such as one skipped for out-of-range
	/// values.
	/// </summary>
	private int[] m_CountNum = null;
	/// <summary>
	/// Ranking index of the row whose profile was last opened; ViewScrollMax + 5 (25) stands for
	/// the player's own panel, which has no row in m_CountNum.
	/// </summary>
	private int m_IndexNum = 0;
	/// <summary>
	/// ViewMax rows fit without scrolling, at most ViewScrollMax rows are built, and their sum (25)
	/// is the size of m_CountNum.
	/// </summary>
	private const int ViewMax = 5;
	private const int ViewScrollMax = 20;
	/// <summary>
	/// Mouse position at the last press, compared in OpenProfile to tell a tap from a scroll drag.
	/// </summary>
	private Vector3 pushPos;
	/// <summary>
	/// Row spacing and base layout in reference units, multiplied by Utility.GetResolutionScale()
	/// before use.
	/// </summary>
	private const float AddHeightValue = 60.0f;
	private const float ReferenceWidth = 480.0f;
	private const float ReferenceHeight = -30.0f;
	private const float FixHeight = 300.0f;

	private bool mLoadProfileFlag = false;

	/// <summary>
	/// Entries with values above these bounds are skipped when building the list; RankMax caps the
	/// four-digit own-rank display.
	/// </summary>
	private const float AllWeightMax = 99999.99f;
	private const float AllLengthMax = 999.99f;
	private const int RankMax = 9999;

	private bool mLoading = false;
	/// <summary>
	/// Content y saved each frame while no back-key window is open.
	/// </summary>
	private float mSaveContentPosY = 0.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// ロード終了判定
		if ( mLoadProfileFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 ) {
			// Runs only after OpenProfile set the flag and every pending sync request has
			// finished, so WeeklySelectProfile holds the fetched result; clearing the flag first
			// keeps this from repeating next frame.
			mLoadProfileFlag = false;

			// プロフィールIDが存在しない
			if ( Singleton<GameManager>.Instance.WeeklySelectProfile.mProfileId == "" || Singleton<GameManager>.Instance.WeeklySelectProfile.mProfileId == null ) {
				// A null or empty id means no profile came back: show error window 19 and put the
				// highlighted row's frame back to m_Line[0].
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow( 19, null );

				// Index 25 is the own-player panel, which has no list row to restore.
				if ( m_IndexNum != ViewScrollMax + 5 ) {
					GameObject AllRankingLog = mContent.transform.Find( "AllRankingLog" + m_CountNum[ m_IndexNum ] ).gameObject;
					AllRankingLog.transform.Find( "Frame" ).transform.GetComponent<RawImage>().texture = m_Line[ 0 ];
				}
				return;
			}
			// 正常
			else {
				// Hide the list and show the fetched profile for the selected ranking index.
				mParent.SetActive( false );
				m_ProfileGUI.openOwnProfileGUI( m_IndexNum, ProfileGUI.OpenProfileNum.AllRanking );
			}
		}


		// Record the press point so OpenProfile, reached through the row button, can ignore drags
		// of 5 pixels or more.
		if( Input.GetMouseButtonDown( 0 ) == true ) {
			pushPos = Input.mousePosition;
		}

		// While a back-key window is open, the list is pinned to the last y seen before it opened,
		// so any scroll behind the window is undone each frame.
		if ( Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag == false ) {
			mSaveContentPosY = mContent.transform.position.y;
		}
		else {
			if ( mParent.activeSelf == true ) {
				mContent.transform.SetPositionY( mSaveContentPosY );
			}
		}
	}

	// アクティブにする
	public void ActiveRanking() {
		// Allocated once and reset to -1 on each build so row mappings from the previous build
		// don't survive.
		if ( m_CountNum == null ) {
			m_CountNum = new int[ ViewScrollMax + ViewMax ];
		}

		for ( int i = 0; i < ViewScrollMax + ViewMax; i++ ) {
			m_CountNum[ i ] = -1;
		}

		AllRankingInstantiate();

	}

	// OnEnable
	void OnEnable() {

	}

	/// <summary>
	/// Destroys every row under the scroll content; BigFishRankingGUI calls this when the ranking
	/// screen closes.
	/// </summary>
	public void DestroyScrollView() {
		foreach ( Transform child in m_ScrollViewContent.transform ) {
			GameObject.Destroy( child.gameObject );
		}
	}

	/// <summary>
	/// Rebuilds the list from GameManager.AllRanking: sizes the scroll content, creates one row per
	/// entry within bounds, gives tied entries the same rank, records each row in m_CountNum, and
	/// then fills the player's own panel.
	/// </summary>
	private void AllRankingInstantiate() {
		int rankingLogSum = Singleton<GameManager>.Instance.AllRankingCount;

		// Scroll back to the top before the content is resized.
		if ( mParent.activeSelf == true ) {
			mContent.transform.SetLocalPositionY( 0.0f );
		}
		m_ContentRectTrans.SetLocalPositionY( 0.0f );

		// Five or fewer entries use the fixed 300-unit height without counting the valid ones.
		if ( rankingLogSum <= ViewMax ) {
			m_ContentRectTrans.sizeDelta = new Vector2( 0.0f, FixHeight );
		}
		else {
			// Count only the entries the build loop below accepts, so the height matches the rows
			// actually created.
			int Count = 0;
			for ( int i = 0; i < rankingLogSum; i++ ) {
				float AllWeight = Singleton<GameManager>.Instance.AllRanking[ i ].AllWeight;
				float AllLength = Singleton<GameManager>.Instance.AllRanking[ i ].AllLength;

				if ( AllWeight > AllWeightMax || AllLength > AllLengthMax ) {
					continue;
				}
				if ( (int)AllWeight < 0 ) {
					continue;
				}
				if ( (int)AllLength < 0 ) {
					continue;
				}

				Count++;
			}

			rankingLogSum = Count;

			if ( rankingLogSum >= ViewScrollMax ) {
				rankingLogSum = ViewScrollMax;
			}

			// Height grows by 60 per row past the fifth; at scale 1, 12 valid entries give 300 + 7
			// × 60 = 720.
			m_ContentRectTrans.sizeDelta = new Vector2( 0.0f, FixHeight * Utility.GetResolutionScale().y + ( rankingLogSum - ViewMax ) * ( AddHeightValue * Utility.GetResolutionScale().y ) );
		}

		// The previous row's values and rank, used to give tied rows the same rank.
		float temp_AllWeight = -1.0f;
		float temp_AllLength = -1.0f;
		int temp_playerRank = -1;
		int rankNum = 0;
		Vector2 nativeVec = Singleton<AppInfo>.Instance.NativeResolution;
		int ownRank = -1;

		// For文で格納数余らせても作成
		for ( int i = 0; i < rankingLogSum; ) {
			// i counts rows built and rankNum walks AllRanking; skipped entries advance only
			// rankNum, and reading stops after 25 entries even if fewer rows were built.
			if ( rankNum >= ViewScrollMax + ViewMax ) {
				break;
			}

			float AllWeight = Singleton<GameManager>.Instance.AllRanking[ rankNum ].AllWeight;
			float AllLength = Singleton<GameManager>.Instance.AllRanking[ rankNum ].AllLength;

			// Out-of-range or negative values are skipped without using up a row number.
			if ( AllWeight > AllWeightMax || AllLength > AllLengthMax ) {
				rankNum++;
				continue;
			}
			if ( (int)AllWeight < 0 ) {
				rankNum++;
				continue;
			}
			if ( (int)AllLength < 0 ) {
				rankNum++;
				continue;
			}

			// Rank is the position among built rows, so skipped entries leave no gaps.
			int playerRank = i + 1;

			// Same weight and length as the previous row reuses its rank; if rows 3 and 4 tie,
			// both show 3.
			if ( temp_AllWeight == AllWeight && temp_AllLength == AllLength ) {
				playerRank = temp_playerRank;
			}

			// ランキングログを生成
			GameObject rankingLog = (GameObject)MonoBehaviour.Instantiate( (GameObject)Resources.Load( "GUI/AllRankingLog" ),
				Vector3.zero, Quaternion.Euler( 0.0f, 0.0f, 0.0f ) );

			// The row number in the name lets OpenProfile, Update and CloseProfile find the row
			// again through m_CountNum.
			rankingLog.name = "AllRankingLog" + i;
			// 親を登録
			rankingLog.transform.parent = m_ScrollViewContent.transform;


			// 位置を設定
			Vector2 scale = Utility.GetResolutionScale();
			// Rows stack downward 60 units apart from (480, -30) before resolution scaling; row 2
			// sits at y = -30 - 120 = -150.
			Vector3 scaledPosition = new Vector3( ReferenceWidth, ReferenceHeight + -60.0f * i, 0.0f );
			scaledPosition.x *= scale.x;
			scaledPosition.y *= scale.y;
			rankingLog.transform.localPosition = scaledPosition;
			rankingLog.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );


			// Split the rank into a tens digit and a units digit for two digit images; rank 13
			// gives 1 and 3. At most 20 rows are built, so ranks stay below 100.
			int count = 10;
			int play10 = playerRank / count;
			int play1 = playerRank % count;
			// 0桁目の文字を設定
			if ( play10 != 0 ) {
				// The tens digit is shown in white, or hidden with a fully transparent color when
				// the rank has one digit.
				Color setColor;
				setColor.r = 1.0f;
				setColor.g = 1.0f;
				setColor.b = 1.0f;
				setColor.a = 1.0f;
				rankingLog.transform.Find( "Rank0" ).GetComponent<RawImage>().color = setColor;
				rankingLog.transform.Find( "Rank0" ).GetComponent<RawImage>().texture = m_RankNumImage[ play10 ];
			}
			else {
				Color setColor;
				setColor.r = 0.0f;
				setColor.g = 0.0f;
				setColor.b = 0.0f;
				setColor.a = 0.0f;
				rankingLog.transform.Find( "Rank0" ).GetComponent<RawImage>().color = setColor;
			}
			// ランクが1ケタだったら
			if ( play10 == 0 ) {
				// For a single digit, Rank1 moves 30% of the way toward the empty Rank0 slot; with
				// Rank0 at x 10 and Rank1 at x 30, Rank1 moves to 24.
				float rank0PosX = rankingLog.transform.Find( "Rank0" ).transform.localPosition.x;
				float rank1PosX = rankingLog.transform.Find( "Rank1" ).transform.localPosition.x;

				float over = rank0PosX - rank1PosX;

				rankingLog.transform.Find( "Rank1" ).transform.SetLocalPositionX( rank1PosX + over*0.3f );
			}
			
			// 1桁目の文字を設定
			rankingLog.transform.Find( "Rank1" ).GetComponent<RawImage>().texture = m_RankNumImage[ play1 ];

			// Weight、Length、名前を取得
			Text hairyo = rankingLog.transform.Find( "AllWeight" ).GetComponent<Text>();
			Text length = rankingLog.transform.Find( "AllLength" ).GetComponent<Text>();
			Text playerName = rankingLog.transform.Find( "Name" ).GetComponent<Text>();
			// When CheckLanguage is true, values are divided by OneLbs and OneInch to match the
			// English units set below.
			if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
				AllWeight = AllWeight / Bass3Define.OneLbs;
				AllLength = AllLength / Bass3Define.OneInch;
			}
			hairyo.text = AllWeight.ToString( "f2" );
			length.text = AllLength.ToString( "f2" );
			playerName.text = Singleton<GameManager>.Instance.AllRanking[ rankNum ].PlayerName;

			// 顔を設定
			int playerFaceNum = Singleton<GameManager>.Instance.AllRanking[ rankNum ].AvatarID;
			// Face and clothes ids outside 0..FaceTypeNum or 0..ClothesTypeNum fall back to image
			// 0.
			if ( playerFaceNum < 0 || playerFaceNum > Bass3Define.FaceTypeNum ) {
				rankingLog.transform.Find( "Image" ).GetComponent<RawImage>().texture = m_PlayerFaceImage[ 0 ];
			}
			else {
				rankingLog.transform.Find( "Image" ).GetComponent<RawImage>().texture = m_PlayerFaceImage[ playerFaceNum ];
			}

			// 服を設定
			int playerClothesNum = Singleton<GameManager>.Instance.AllRanking[ rankNum ].mAvatarClothesID;
			if ( playerClothesNum < 0 || playerClothesNum > Bass3Define.ClothesTypeNum ) {
				rankingLog.transform.Find( "ImageClothes" ).GetComponent<RawImage>().texture = m_PlayerClothesImage[ 0 ];
			}
			else {
				rankingLog.transform.Find( "ImageClothes" ).GetComponent<RawImage>().texture = m_PlayerClothesImage[ playerClothesNum ];
			}

			// 自分のランキングだった場合
			if (    Singleton<GameManager>.Instance.AllRanking[ rankNum ].ProfileId != null &&
					Singleton<GameManager>.Instance.AllRanking[ rankNum ].ProfileId != string.Empty &&
					Singleton<GameManager>.Instance.AllRanking[ rankNum ].ProfileId.Equals( Singleton<GameManager>.Instance.NiftyCloudData.ProfileId ) ) {
				// Remember the rank shown for the player's own entry; it overrides AllPlayerRank
				// in the own panel below.
				ownRank = playerRank;
			}

			// 単位を設定
			if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
				rankingLog.transform.Find( "AllWeightUnit" ).gameObject.GetComponent<Text>().text = Bass3Define.WeightUnit_en;
				rankingLog.transform.Find( "AllLengthUnit" ).gameObject.GetComponent<Text>().text = Bass3Define.LengthUnit_en;
			}
			else {
				rankingLog.transform.Find( "AllWeightUnit" ).gameObject.GetComponent<Text>().text = Bass3Define.WeightUnit_jp;
				rankingLog.transform.Find( "AllLengthUnit" ).gameObject.GetComponent<Text>().text = Bass3Define.LengthUnit_jp;
			}

			// ラインを設定
			rankingLog.transform.Find( "Frame" ).gameObject.GetComponent<RawImage>().texture = m_Line[ 0 ];

			// Frameボタンを設定する
			rankingLog.transform.Find( "Frame" ).gameObject.GetComponent<tk2dButton>().targetObject = mAllRanking;
			// The frame and the profile button both send TouchRanker plus rankNum, the AllRanking
			// index, and OpenProfile maps that index back to the row through m_CountNum.
			rankingLog.transform.Find( "Frame" ).gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + ( rankNum ).ToString();

			// Profileボタンを設定する
			rankingLog.transform.Find( "ProfileButton" ).gameObject.GetComponent<tk2dButton>().targetObject = mAllRanking;
			rankingLog.transform.Find( "ProfileButton" ).gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" +  ( rankNum ).ToString();


			// Stored before advancing so the next row can detect a tie.
			temp_AllWeight = AllWeight;
			temp_AllLength = AllLength;
			temp_playerRank = playerRank;
			m_CountNum[ rankNum ] = i;
			i++;
			rankNum++;
		}

		// プレイヤーのデータを取得
		float playerAllWeight = Singleton<GameManager>.Instance.getMaxWeight( Singleton<GameManager>.Instance.FishNumber );
		// The player's own values for the current fish, clamped below at 0 and above at the
		// ranking maxima.
		float playerAllLength = Singleton<GameManager>.Instance.getMaxLength( Singleton<GameManager>.Instance.FishNumber );

		// 記録チェック
		if ( playerAllWeight < 0.0f ) {
			playerAllWeight = 0.0f;
		}
		if ( playerAllWeight > Bass3Define.RankingMaxWeight ) {
			playerAllWeight = Bass3Define.RankingMaxWeight;
		}
		if ( playerAllLength < 0.0f ) {
			playerAllLength = 0.0f;
		}
		if ( playerAllLength > Bass3Define.RankingMaxLength ) {
			playerAllLength = Bass3Define.RankingMaxLength;
		}

		// There is no rank unless both values are nonzero; a rank found in the built list
		// (ownRank) takes priority over AllPlayerRank.
		int playerRank2 = -1;
		if ( playerAllWeight != 0.0f && playerAllLength != 0.0f ) {
			playerRank2 = Singleton<GameManager>.Instance.AllPlayerRank;
		}

		if ( ownRank != -1 ) {
			playerRank2 = ownRank;
		}

		// Keep the unclamped rank so that a rank above 9999 can be told apart from one equal to
		// it.
		int usePlayerRank = playerRank2;

		if ( playerRank2 >= RankMax ) {
			playerRank2 = RankMax;
		}

		int playerRankSum = playerRank2;
		// numHen steps through the place values 1000, 100, 10 and 1 to pull out four digits.
		int numHen = 1000;
		int temp = 0;
		bool numFlag = false;

		// Scales x positions from the original layout width to the native width.
		float PosXAdjust = nativeVec.x / Bass3Define.OriginalWidth;

		// プレイヤーのランキング数を設定
		if ( playerRankSum > 0 && usePlayerRank <= RankMax ) {
			// Four digit sprites, left to right: leading zeros stay hidden until the first nonzero
			// digit, and the last digit is always shown, so 345 gives hidden, 3, 4, 5.
			for ( int i = 0; i < 4; i++ ) {
				// Ranks of three or more digits shrink to 0.8 and use the four-digit positions.
				if ( playerRank2 >= 100 ) {
					Vector3 scaleVec = new Vector3( 0.8f, 0.8f, 0.8f );

					m_PlayerRankNum[ i ].transform.SetLocalScaleX( scaleVec.x );
					m_PlayerRankNum[ i ].transform.SetLocalScaleY( scaleVec.y );

					m_PlayerRankNum[ i ].transform.SetLocalPositionX( Bass3Define.RankingNumPosX[ i ] * PosXAdjust );
				}

				temp = playerRankSum / numHen;
				playerRankSum = playerRankSum % numHen;
				numHen = (int)( (float)numHen * 0.1f );

				// 数字確かめるフラグ
				if ( i == 4 - 1 && numFlag == false ) {
					numFlag = true;
				}

				// 0じゃなかったら表示
				if ( temp != 0 || numFlag == true ) {
					numFlag = true;
					m_PlayerRankNum[ i ].SetActive( true );
					m_PlayerRankNum[ i ].GetComponent<tk2dSprite>().SetSprite( "num_b_" + ( temp ).ToString() );
				}
				else {
					m_PlayerRankNum[ i ].SetActive( false );
				}
			}
		}
		// ランキングに記録なし
		else {
			for ( int i = 0; i < 4; i++ ) {
				m_PlayerRankNum[ i ].SetActive( false );
			}
		}

		// Below 100 only digits 2 and 3 are used, reset to full size at the two-digit positions; a
		// missing rank (-1) takes this path too.
		if ( playerRank2 < 100 ) {
			Vector3 scaleVec = new Vector3( 1.0f, 1.0f, 1.0f );
			m_PlayerRankNum[ 2 ].transform.SetLocalPositionX( Bass3Define.TopRankingNumPosX[ 0 ] * PosXAdjust );
			m_PlayerRankNum[ 2 ].transform.SetLocalScaleX( scaleVec.x );
			m_PlayerRankNum[ 2 ].transform.SetLocalScaleY( scaleVec.y );

			m_PlayerRankNum[ 3 ].transform.SetLocalPositionX( Bass3Define.TopRankingNumPosX[ 1 ] * PosXAdjust );
			m_PlayerRankNum[ 3 ].transform.SetLocalScaleX( scaleVec.x );
			m_PlayerRankNum[ 3 ].transform.SetLocalScaleY( scaleVec.y );

			// 一桁の場合
			if ( playerRank2 < 10 ) {
				// The same 30% shift toward the empty tens slot that the list rows use.
				float pos0 = m_PlayerRankNum[ 2 ].transform.position.x;
				float pos1 = m_PlayerRankNum[ 3 ].transform.position.x;

				float over = pos0 - pos1;

				m_PlayerRankNum[ 3 ].transform.SetLocalPositionX( pos1 + over*0.3f );
			}

			// 記録なし
			if ( playerAllWeight == 0.0f || playerAllLength == 0.0f ) {
				// Without a record, only a minus sign shows, in the last slot.
				for ( int i = 0; i < 4; i++ ) {
					m_PlayerRankNum[ i ].SetActive( false );
				}
				m_PlayerRankNum[ 3 ].SetActive( true );

				PosXAdjust = nativeVec.x / Bass3Define.OriginalWidth;

				m_PlayerRankNum[ 3 ].transform.SetLocalPositionX( -352.0f * PosXAdjust );
				m_PlayerRankNum[ 3 ].GetComponent<tk2dSprite>().SetSprite( "num_b_minus" );
			}
		}

		// Ranks beyond 9999 also show only a minus sign, at full size.
		if ( usePlayerRank > RankMax ) {
			Vector3 scaleVec = new Vector3( 1.0f, 1.0f, 1.0f );
			for ( int i = 0; i < 4; i++ ) {
				m_PlayerRankNum[ i ].SetActive( false );
			}
			m_PlayerRankNum[ 3 ].SetActive( true );

			PosXAdjust = nativeVec.x / Bass3Define.OriginalWidth;

			m_PlayerRankNum[ 3 ].transform.SetLocalPositionX( -352.0f * PosXAdjust );
			m_PlayerRankNum[ 3 ].GetComponent<tk2dSprite>().SetSprite( "num_b_minus" );
			m_PlayerRankNum[ 3 ].transform.SetLocalScaleX( scaleVec.x );
			m_PlayerRankNum[ 3 ].transform.SetLocalScaleY( scaleVec.y );
		}

		// プレイヤーのデータを挿入
		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		var pa = playerAllWeight;
		var pl = playerAllLength;
		// 単位変換
		if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
			pa = pa / Bass3Define.OneLbs;
			pl = pl / Bass3Define.OneInch;
		}
		// 記録がなかったら
		if ( pa == 0.0f ) {
			// Zero means no record, so a dash is shown instead of 0.00.
			m_PlayerAllWeight.text = "  -  ";
		}
		else {
			m_PlayerAllWeight.text = pa.ToString( "f2" );
		}
		// 記録がなかったら
		if ( pl == 0.0f ) {
			m_PlayerAllLength.text = "  -  ";
		}
		else {
			m_PlayerAllLength.text = pl.ToString( "f2" );
		}

		// 顔を設定
		mPlayerFace.SetSprite( "icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3") );

		// 服を設定
		mPlayerClothes.SetSprite( "icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3") );

		// 単位を表示
		if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
			mWeightUnit.text = Bass3Define.WeightUnit_en;
			mLengthUnit.text  = Bass3Define.LengthUnit_en;
		} else {
			mWeightUnit.text= Bass3Define.WeightUnit_jp;
			mLengthUnit.text = Bass3Define.LengthUnit_jp;
		}
	}
	
	// ボタンが押された時の関数
	public void TouchRanker0() {
		// The rows' tk2dButton messages call a handler by name, so there is one handler for each
		// index 0-24, plus 25 for the own panel.
		OpenProfile( 0 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker1() {
		OpenProfile( 1 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker2() {
		OpenProfile( 2 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker3() {
		OpenProfile( 3 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker4() {
		OpenProfile( 4 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker5() {
		OpenProfile( 5 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker6() {
		OpenProfile( 6 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker7() {
		OpenProfile( 7 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker8() {
		OpenProfile( 8 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker9() {
		OpenProfile( 9 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker10() {
		OpenProfile( 10 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker11() {
		OpenProfile( 11 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker12() {
		OpenProfile( 12 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker13() {
		OpenProfile( 13 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker14() {
		OpenProfile( 14 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker15() {
		OpenProfile( 15 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker16() {
		OpenProfile( 16 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker17() {
		OpenProfile( 17 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker18() {
		OpenProfile( 18 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker19() {
		OpenProfile( 19 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker20() {
		OpenProfile( 20 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker21() {
		OpenProfile( 21 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker22() {
		OpenProfile( 22 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker23() {
		OpenProfile( 23 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker24() {
		OpenProfile( 24 );
	}
	
	// ボタンが押された時の関数
	public void TouchRanker25() {
		OpenProfile( 25 );
	}

	/// <summary>
	/// Shared handler for the TouchRanker buttons; index is an AllRanking index, or 25 for the
	/// player's own panel.
	/// </summary>
	public void OpenProfile( int index ) {
		// A vertical move of 5 pixels or more since the press counts as a scroll, not a tap.
		if ( Mathf.Abs( Input.mousePosition.y - pushPos.y ) >= 5.0f ) {
			return;
		}

		// For a list entry, highlight the row with m_Line[1] and request its profile; Update opens
		// the profile once the fetch finishes.
		if ( index != ViewScrollMax + 5 ) {
			// プロフィールを開いたランクログは変える
			m_IndexNum = index;
			GameObject AllRankingLog = mContent.transform.Find( "AllRankingLog" + m_CountNum[ index ] ).gameObject;
			AllRankingLog.transform.Find( "Frame" ).transform.GetComponent<RawImage>().texture = m_Line[ 1 ];

			// プロフィールデータを取得する
			Singleton<NCMBEventManager>.Instance.GetOwnProfileData( Singleton<GameManager>.Instance.AllRanking[ index ].ProfileId );
			mLoadProfileFlag = true;
		}
		else {
			// The own panel opens at once, with no fetch.
			m_IndexNum = index;
			mParent.SetActive( false );
			m_ProfileGUI.openOwnProfileGUI( index, ProfileGUI.OpenProfileNum.AllRanking );
		}

		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}

	/// <summary>
	/// Shows the list again and returns the selected row's frame to normal; the own panel (25) has
	/// no row to restore.
	/// </summary>
	public void CloseProfile() {
		mParent.SetActive( true );

		if ( m_IndexNum != ViewScrollMax + 5 ) {
			GameObject AllRankingLog = mContent.transform.Find( "AllRankingLog" + m_CountNum[ m_IndexNum ] ).gameObject;
			AllRankingLog.transform.Find( "Frame" ).transform.GetComponent<RawImage>().texture = m_Line[ 0 ];
		}
	}

	// ゲームメインメニューダイアログで'はい'を押した場合
	private void LoadMainMenu() {
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
