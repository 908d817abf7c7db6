/*
 * Builds a weekly experience leaderboard as a scroll list of row prefabs, filled from
 * GameManager.SelectProfileWeekly, and fills a fixed header with the local player's own rank,
 * class, level, experience and avatar. Each stored weekly value is a long in which the remainder
 * by Bass3Define.offsetWeeklyExp is the experience and the quotient is a week number.
 * ActiveRanking resets the index-to-row table m_CountNum and then builds the rows. Each row's
 * buttons send "TouchRanker" plus the source index back to mExpWeeklyRanking, and those methods
 * route to OpenProfile. CloseProfile undoes the row highlight, while Update keeps the scroll
 * position steady across the profile view.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeeklyExpRankingGUI : MonoBehaviour {
	
	//ランキング内容表示用
	[SerializeField]
	private GameObject m_LeaderBoardIndexGUI;
	[SerializeField]
	private ProfileGUI m_ProfileGUI;
	[SerializeField]
	private GameObject m_ScrollViewContent;
	[SerializeField]
	private RectTransform m_ContentRectTrans;
	[SerializeField]
	private Texture[]  m_PlayerFaceImage;
	[SerializeField]
	private Texture[]  m_RankNumImage;
	[SerializeField]
	private GameObject[] m_PlayerRankNum;
	//現在のプレイヤー情報
	[SerializeField]
	private Text m_PlayerName;
	[SerializeField]
	private AutoTextSetter m_PlayerClassNum;
	[SerializeField]
	private Text m_PlayerLvNum;
	[SerializeField]
	private Text m_PlayerExpNum;
	
	//プロフィール表示に切り替えるため
	[SerializeField]
	private GameObject mParent;
	[SerializeField]
	private GameObject mExpWeeklyRanking;
	[SerializeField]
	private GameObject mContent;
	[SerializeField]
	private Texture[] m_Line;
	[SerializeField]
	private Texture[]  m_PlayerClothesImage;
	[SerializeField]
	private tk2dSprite mPlayerFace;
	[SerializeField]
	private tk2dSprite mPlayerClothes;
	bool	mIsActiveBoatMoveGUI = false;

	public enum OpenType{
		PauseState,
		LandingState,
	}
	private OpenType				mOpenType;

	/// <summary>
	/// Mouse position at the last press, which OpenProfile compares against to tell a tap from a
	/// scroll drag.
	/// </summary>
	private Vector3 pushPos;
	//表示順を記憶する
	private int[] m_CountNum;
	/// <summary>
	/// Index passed to the last accepted OpenProfile; 25 means the local player's own info was
	/// opened, so no row was highlighted.
	/// </summary>
	private int m_IndexNum;

	//カレントのスクロールの位置を記録し、プロフィールから戻って来た時に再表示する
	private float	mSaveContentPosY;

	//定数
	private const int ViewMax = 5;										//一度に表示できる最大数
	/// <summary>
	/// Caps the rows at 20, which keeps every displayed rank at two digits or fewer.
	/// </summary>
	private const int ViewScrollMax = 20;								//一度に表示できるスクロールの最大数
	private const float AddHeightValue = 60f;							//およそ60px分高さを加算すると1ログ追加する
	private const float ReferenceWidth = 480f;							//ScrollViewのContent位置初期値
	private const float ReferenceHeight = -30f;							//ScrollViewのContent位置初期値
	private const float FixHeight = 300f;								//ScrollViewのContentの基本の高さ
	private const int ClearMax = 120;											//120(最大クリア状況の行の数）
	private const int StarMax = 360;											//360(最大星数の行の数)
	private const int RankMax = 9999;
	
	//ローディング中 or ローディング完了した
	private bool	mLoading = false;
	
	//自分の経験値
	private int		mMyLevel = 0;
	private int		mMyExp = 0;
	private int		mMyClass = 0;

	//タイトル用の色
	private readonly Color BlueColor = new Color32(145,158,195,255);

	void Start () {
	
	}
	
	/// <summary>
	/// Runs each frame: records the press position, saves the content Y while no back-key window is
	/// open, and pushes the saved Y back while one is open and the list is active.
	/// </summary>
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			pushPos = Input.mousePosition;
		}

		//さらにプロフィールと遷移した場合,Content位置を再設定する
		if (!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag) {
			//通常時はContentの位置を記録し続ける
			mSaveContentPosY = mContent.transform.position.y;
		} else {
			//戻ってきた時Contentの位置を復元する
			if(mParent.activeSelf){
				mContent.transform.SetPositionY(mSaveContentPosY);
			}
		}
	}
	//フリーモードのモードランキング画面を表示（ランキング画面の外部から呼びだされる）
	public void ActiveRanking(){
		//表示ランキングNo 初期化
		if (m_CountNum == null) {
			m_CountNum = new int[25];
		}
		for (int i = 0; i < 25; i++) {
			m_CountNum[i] = -1;
		}
		
		//ランキング表示
		ExpWeeklyRankingInstantiate ();
	}
	
	void OnEnable() {
	}
	
	//ランキングのインスタンスを削除する
	public void	DestroyScrollView() {
		foreach (Transform log in m_ScrollViewContent.transform) {
			Destroy (log.gameObject);
		}
	}

	//モード別ランキング画面用のインスタンス
	private void ExpWeeklyRankingInstantiate() {
		//自分の経験値
		mMyLevel = -1;
		mMyExp = -1;
		mMyClass = -1;

		int total = Singleton<GameManager>.Instance.WeeklyRankingCount;
		
		//初期位置に戻す
		if (mParent.activeSelf) {
			mContent.transform.SetLocalPositionY (0f);
		}
		
		//リストの数を取得（変数に直接 count を使用するとエラーが発生する）
		if (total <= 5) {
			m_ContentRectTrans.sizeDelta = new Vector2 ((float)0, FixHeight);
		} else {
			//念の為すきまチェック用ループをおこなう
			int listCount = 0;
			for (int i = 0; i < total; i++) {
				long	longExp = Singleton<GameManager>.Instance.SelectProfileWeekly[i].mWeeklyExp;
				int	totalExp = 0;
				if (longExp != 0) {
					totalExp = (int)(longExp % Bass3Define.offsetWeeklyExp);
				}
				if (totalExp > Bass3Define.ExpMax) {
					continue;
				} else if (totalExp == 0) {
					continue;
				}
				listCount++;
			}
			total = listCount;
			// 20以上は表示しないので調整
			if( total >= ViewScrollMax ) {
				total = ViewScrollMax;
			}
			// Every row past the fifth adds 60 scaled units. For example, 12 valid entries at
			// scale 1 give 300 + 7 × 60 = 720. Three valid entries give 300 − 2 × 60 = 180.
			m_ContentRectTrans.sizeDelta = new Vector2 ((float)0, FixHeight * Utility.GetResolutionScale ().y  + (total-5) * (AddHeightValue * Utility.GetResolutionScale ().y));
		}
		
		//ログを生成する(効率はいまいちだが、リスト分回す)
		int		frameN = -1;
		int		RankN = -1;
		int		index = 0;
		Vector2	screen = Singleton<AppInfo>.Instance.NativeResolution;		// 画面サイズ
		int rankSave = -1;
		int cnt = 0;
		// cnt counts the rows built and index walks the source array; the two drift apart each
		// time an entry is skipped.
		while (cnt < total) {
			if (index >= 25) {
				break;
			}
			//一番目のチェック
			long	longExp = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mWeeklyExp;
			int	totalExp = 0;
			if (longExp != 0) {
				totalExp = (int)(longExp % Bass3Define.offsetWeeklyExp);
			}
			if (totalExp > Bass3Define.ExpMax) {
				index++;
				continue;
			} else if (totalExp == 0) {
				index++;
				continue;
			}
			
			int	rankIndex = cnt+1;
			//順位の末尾を合わせる処理
			if (frameN == totalExp) {
				rankIndex = RankN;
			}
			
			//表示ログを生成
			GameObject log = Instantiate<GameObject>(Resources.Load<GameObject>("GUI/ExpWeeklyRankingLog"), Vector3.zero, Quaternion.Euler(0, 0, 0));
			log.name = "ExpWeeklyRankingLog" + cnt.ToString();
			log.transform.parent = m_ScrollViewContent.transform;
			// (修正5) 解像度の対応
			Vector2	scale1 = Utility.GetResolutionScale();
			// Rows stack downward from (480, −30) in steps of 60, scaled by resolution; row 2 at
			// scale 1 sits at (480, −150).
			Vector3 pos1 = new Vector3(ReferenceWidth, ReferenceHeight + -AddHeightValue*cnt, 0f);
			pos1.x *= scale1.x;
			pos1.y *= scale1.y;
			log.transform.localPosition = pos1;
			log.transform.localRotation = Quaternion.Euler(0, 0, 0);

			//（1）順位の数値を表示(例：1、2、11、32など）
			int rankNumB = 10;			// ランキング数字用基数基数（10＝12345ならば１の位に分解）
			// Splits the rank into tens and ones, so 12 gives tens 1 and ones 2; each digit
			// indexes m_RankNumImage.
			int rankNum10 = rankIndex / rankNumB;			//基数で十の位を求める
			int rankNum1 = rankIndex % rankNumB;			//余りから 一の位を求める
			if( rankNum10 != 0 ) {
				log.transform.Find("Rank0").GetComponent<RawImage>().color = new Color32( 255,255,255,255 );
				log.transform.Find("Rank0").GetComponent<RawImage>().texture = m_RankNumImage[rankNum10];
			} else {
				// A zero tens digit is hidden by making it transparent rather than by deactivating
				// it.
				log.transform.Find("Rank0").GetComponent<RawImage>().color = new Color32( 0,0,0,0 );
			}
			if (rankNum10 == 0) {										// 現在の位置
				float x0 = log.transform.Find("Rank0").transform.localPosition.x;			// 基準
				float x1 = log.transform.Find("Rank1").transform.localPosition.x;			// 現在
				float dis = x0 - x1;
				// Moves the single ones digit 30% of the way toward the tens slot to center it.
				// For example, Rank0 at x = 0 and Rank1 at x = 20 gives dis = −20 and a new x of
				// 14.
				log.transform.Find("Rank1").transform.SetLocalPositionX( x1 + dis*0.3f );  // 30%をプラスさせて0のときは寄せる
			}
			log.transform.Find("Rank1").GetComponent<RawImage>().texture = m_RankNumImage[rankNum1];

			//（2）プレイヤー順位（初心者など）
			AutoTextSetter ClassText = log.transform.Find("Class").GetComponent<AutoTextSetter>();
			//（3）プレイヤーランク
			Text LvText = log.transform.Find("Lv").GetComponent<Text>();
			//（4）プレイヤー経験値
			Text ExpText = log.transform.Find("Exp").GetComponent<Text>();
			//（5）プレイヤー名
			Text NameText = log.transform.Find("Name").GetComponent<Text>();
			
			//値の入れ込み
			int rankNo = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mRank;			//プレイヤー順位
			// Picks the class text by two-digit number, so rank 3 loads "common/player_rank_03".
			ClassText.setTextFileName("common/player_rank_"+rankNo.ToString("D2"),0);
			LvText.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mLv.ToString();			//プレイヤーランク
			long	longE = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mWeeklyExp;
			int	totalE = (int)(longE % Bass3Define.offsetWeeklyExp);
			ExpText.text = totalE.ToString();												//プレイヤー経験値
			NameText.text = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mName;
			//顔の値の入れ込み
			int faceNo = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mAvatarID;
			// Avatar IDs outside 0 to FaceTypeNum fall back to slot 0, so the texture array needs
			// FaceTypeNum + 1 entries; clothes follow the same rule below.
			if(faceNo < 0 || faceNo > Bass3Define.FaceTypeNum){
				log.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[0];
			} else {
				log.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[faceNo];
			}
			int clothesNo = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mAvatarClothes;
			if(clothesNo < 0 || clothesNo > Bass3Define.ClothesTypeNum){
				log.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[0];
			} else {
				log.transform.Find("ImageClothes").GetComponent<RawImage>().texture =  m_PlayerClothesImage[clothesNo];
			}
			//プレイヤーIDが一致する場合、自分の順位と情報を記録する
			if(Singleton<GameManager>.Instance.SelectProfileWeekly[index].mProfileId != null &&
			   Singleton<GameManager>.Instance.SelectProfileWeekly[index].mProfileId != string.Empty){
				if (Singleton<GameManager>.Instance.SelectProfileWeekly[index].mProfileId.Equals (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId)) {
					rankSave = rankIndex;
					mMyLevel = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mLv;
					mMyExp = (int)(Singleton<GameManager>.Instance.SelectProfileWeekly[index].mWeeklyExp % Bass3Define.offsetWeeklyExp);
					mMyClass = Singleton<GameManager>.Instance.SelectProfileWeekly[index].mRank;
				}
			}
	
			//プロフィール表示用に値をコンポーネントに渡す。
			log.transform.Find("Frame").gameObject.GetComponent<RawImage> ().texture = m_Line [0];
			log.transform.Find("Frame").gameObject.GetComponent<tk2dButton> ().targetObject = mExpWeeklyRanking;
			// The message carries the source index, not the row number, which is why OpenProfile
			// needs m_CountNum to find the row again.
			log.transform.Find("Frame").gameObject.GetComponent<tk2dButton> ().messageName = "TouchRanker" + (index);
			log.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton> ().targetObject = mExpWeeklyRanking;
			log.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton> ().messageName = "TouchRanker" + (index);
			
			//今回表示したログと名前を記録しておく
			frameN = totalExp;
			RankN = rankIndex;
			m_CountNum[index]=cnt;
			cnt++;
			index++;
		}

		// 現在週のエクスプローラートータル獲得経験値
		int day = Singleton<NCMBEventManager>.Instance.EventCourseDay % 7;		// ランキング配列のオフセット値
		long	offsettTotal = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp(day);		// (0~)
		int	weekTotal = 0;
		if (Singleton<NCMBEventManager>.Instance.EventCourseDay != 0) {
			weekTotal = Singleton<NCMBEventManager>.Instance.EventCourseDay / 7;		// 0~ 7:第２、 13:第３
		}
		int	sumPlayerExp = -1;
		if (offsettTotal != 0) {
			// The stored value counts only if its quotient equals the current week; otherwise
			// sumPlayerExp stays -1, which means no score this week.
			if (weekTotal - offsettTotal / Bass3Define.offsetWeeklyExp == 0) {
				sumPlayerExp = (int)(offsettTotal % Bass3Define.offsetWeeklyExp);
			}
		}
		
		// プレイヤーランキング順位数
		int	numPlayerRank = -1;
		// The server rank is used only above 20, since ranks of 20 or less should appear as a row;
		// a matching row's rank replaces it below.
		if (offsettTotal != -1 && offsettTotal != 0 && sumPlayerExp != 0 && Singleton<GameManager>.Instance.WeeklyPlayerRank > 20) {
			// 現在の順位（数）等を貰う事にし、内部で前のフレームの値を使うのあり
			numPlayerRank = Singleton<GameManager>.Instance.WeeklyPlayerRank;
		}

		// スクロール中は最終値を確定させる

		if (rankSave != -1) {								//ランキング内に自分が表示されている場合
			numPlayerRank = rankSave;						//自分の表示順位を代入する
		}
		
		//プレイヤーの順位を表示する
		int rankNrt = numPlayerRank;
		if (numPlayerRank >= RankMax ) {					// もしプレイヤーの順位が９９９８位以下の場合
			numPlayerRank = RankMax;						// 最大値９９９８位
		}
		
		float fRate = screen.x / Bass3Define.OriginalWidth;		// 画面比（元画面に対して）

		int	numRankNrt = numPlayerRank;
		// 桁数判断
		int div = 1000;		// インデックス取得用
		int numPlayerRankN = 0;		// インデックス
		bool	isSio = false;		// 0があるか
		// Shows digits from thousands down, hiding leading zeros until the first nonzero digit;
		// isSio forces the ones digit to show. For example, 345 gives hidden, 3, 4, 5. A rank of 0
		// or -1 hides all four digits.
		if(numRankNrt > 0 && rankNrt <= RankMax) {		// 0のときは最下位
			for ( int i = 0; i < 4; i++ ) {						// 4桁確保
				// 大きいのを使う（小さいもの上書き防止）
				if( numPlayerRank >= 100 ) {					// 3桁以上なら文字サイズを小さくする
					Vector3 sizeRank0 = new Vector3(0.8f,0.8f,0.8f );
					m_PlayerRankNum[i].transform.SetLocalScaleX( sizeRank0.x );
					m_PlayerRankNum[i].transform.SetLocalScaleY( sizeRank0.y );
					m_PlayerRankNum[i].transform.SetLocalPositionX( Bass3Define.RankingNumPosX[i]*fRate );//(0.835数値は) 小さくなるが真ん中によせない
				}
				numPlayerRankN = (int)((float)numRankNrt / (float)div);		// div に当てはまるインデックス
				numRankNrt %= div;					// 割り切る
				div = (int)((float)div * 0.1f);		// 桁を下げる
				if( i == 3 && !isSio ) {
					isSio = true;
				}
				if( numPlayerRankN != 0 || isSio ) {
					isSio = true;
					m_PlayerRankNum[i].SetActive(true);
					m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite("num_b_"+numPlayerRankN );
				} else {
					m_PlayerRankNum[i].SetActive(false);
				}
			}
		} else {
			for ( int i = 0; i < 4; i++ ) {						// 4桁確保
				m_PlayerRankNum[i].SetActive(false);
			}
		}

		// Below 100, slots 2 and 3 go back to full size at TopRankingNumPosX. This also holds for
		// -1, which then takes the minus branch.
		if (numPlayerRank < 100) {
			// 100位以上は「ー」になるので、普通の位置、大きさに戻す
			Vector3 size1 = new Vector3(1f,1f,1f );
			m_PlayerRankNum[2].transform.SetLocalPositionX( Bass3Define.TopRankingNumPosX[0]*fRate );
			m_PlayerRankNum[2].transform.SetLocalScaleX( size1.x );
			m_PlayerRankNum[2].transform.SetLocalScaleY( size1.y );
			m_PlayerRankNum[3].transform.SetLocalPositionX( Bass3Define.TopRankingNumPosX[1]*fRate );//1.04
			m_PlayerRankNum[3].transform.SetLocalScaleX( size1.x );
			m_PlayerRankNum[3].transform.SetLocalScaleY( size1.y );
			// 桁はふたつなので。。調整
			if (numPlayerRank < 10) {								// 現在の位置
				float x0 = m_PlayerRankNum[2].transform.position.x;			// 基準
				float x1 = m_PlayerRankNum[3].transform.position.x;			// 現在
				float dis = x0 - x1;
				m_PlayerRankNum[3].transform.SetLocalPositionX( x1 + dis*0.3f );  // 30%をプラスさせて0のときは寄せる
			}

			// つじつま合わせで入れ替えたときの対応（0,-1,-1)
			if(sumPlayerExp == 0 || sumPlayerExp == -1 || numPlayerRank == -1) {
				//各桁の数字を個別に画像を当てはめる
				for ( int i = 0; i < 4; i++ ) {						// 4桁確保
					m_PlayerRankNum[i].SetActive(false);
				}
				m_PlayerRankNum[3].SetActive(true);
				float x0 = m_PlayerRankNum[2].transform.position.x;			// 基準
				float x1 = m_PlayerRankNum[3].transform.position.x;			// 現在
				float dis = x0 - x1;
				fRate = screen.x / Bass3Define.OriginalWidth;
				m_PlayerRankNum[3].transform.SetLocalPositionX( -352f*fRate );
				m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus" );
				m_PlayerRankNum[3].transform.SetLocalScaleX( 1f );
				m_PlayerRankNum[3].transform.SetLocalScaleY( 1f );
			}
		}

		// Ranks above 9999 skipped the digit loop and show the minus in the same way.
		if (rankNrt > RankMax) {								// 固定の桁数を超える場合
			Vector3 size1 = new Vector3(1f,1f,1f );
			//各桁の数字を個別に画像を当てはめる
			for ( int i = 0; i < 4; i++ ) {						// 4桁確保
				m_PlayerRankNum[i].SetActive(false);
			}
			m_PlayerRankNum[3].SetActive(true);
			float x0 = m_PlayerRankNum[2].transform.position.x;			// 基準
			float x1 = m_PlayerRankNum[3].transform.position.x;			// 現在
			float dis = x0 - x1;
			fRate = screen.x / Bass3Define.OriginalWidth;
			m_PlayerRankNum[3].transform.SetLocalPositionX( -352f*fRate );
			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus" );
			m_PlayerRankNum[3].transform.SetLocalScaleX( size1.x );
			m_PlayerRankNum[3].transform.SetLocalScaleY( size1.y );
		}
		
		//プレイヤー名（上書き）
		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		
		//プレイヤー階級（上書き）
		int	classNo = (int)Singleton<GameManager>.Instance.PlayerRank;
		// Any rank of 20 or less, including -1, takes the class from the matched row; that stays
		// -1 when no row matched. Class and level test sumPlayerExp before it is overwritten
		// below.
		if (numPlayerRank <= ViewScrollMax && classNo != mMyClass) {
			classNo = mMyClass;
		}
		if (sumPlayerExp > 0) {
			m_PlayerClassNum.setTextFileName("common/player_rank_"+ classNo.ToString("D2"),0);
		} else {
			m_PlayerClassNum.DirectSetText("-");
		}
		
		//プレイヤーレベル（上書き）
		int	level = Singleton<GameManager>.Instance.PlayerLV;
		if (numPlayerRank <= ViewScrollMax && level != mMyLevel) {
			level = mMyLevel;
		}
		if (sumPlayerExp > 0) {
			m_PlayerLvNum.text = level.ToString();
		}
		else{
			m_PlayerLvNum.text = "-";
		}
		//現在プレイヤー経験値（上書き）
		if (numPlayerRank <= ViewScrollMax && sumPlayerExp != mMyExp) {
			sumPlayerExp = mMyExp;
		}
		if (sumPlayerExp == -1) {
			sumPlayerExp = 0;
		}
		if (sumPlayerExp > 0) {
			m_PlayerExpNum.text = sumPlayerExp.ToString();
		} else {
			m_PlayerExpNum.text = "-";
		}
		
		//プレイヤーの顔
		mPlayerFace.SetSprite ("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString ("D3"));
		//プレイヤーの服
		mPlayerClothes.SetSprite ("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString ("D3"));
	}
	
	//1位～4位ランカーのタップ
	public void TouchRanker0() {
		OpenProfile (0);
	}
	public void TouchRanker1() {
		OpenProfile (1);
	}
	public void TouchRanker2() {
		OpenProfile (2);
	}
	public void TouchRanker3() {
		OpenProfile (3);
	}
	
	//5位以下のランカーのタップ
	public void TouchRanker4() {
		OpenProfile (4);
	}
	public void TouchRanker5() {
		OpenProfile (5);
	}
	public void TouchRanker6() {
		OpenProfile (6);
	}
	public void TouchRanker7() {
		OpenProfile (7);
	}
	public void TouchRanker8() {
		OpenProfile (8);
	}
	public void TouchRanker9() {
		OpenProfile (9);
	}
	public void TouchRanker10() {
		OpenProfile (10);
	}
	public void TouchRanker11() {
		OpenProfile (11);
	}
	public void TouchRanker12() {
		OpenProfile (12);
	}
	public void TouchRanker13() {
		OpenProfile (13);
	}
	public void TouchRanker14() {
		OpenProfile (14);
	}
	public void TouchRanker15() {
		OpenProfile (15);
	}
	public void TouchRanker16() {
		OpenProfile (16);
	}
	public void TouchRanker17() {
		OpenProfile (17);
	}
	public void TouchRanker18() {
		OpenProfile (18);
	}
	public void TouchRanker19() {
		OpenProfile (19);
	}
	public void TouchRanker20() {
		OpenProfile (20);
	}
	public void TouchRanker21() {
		OpenProfile (21);
	}
	public void TouchRanker22() {
		OpenProfile (22);
	}
	public void TouchRanker23() {
		OpenProfile (23);
	}
	public void TouchRanker24() {
		OpenProfile (24);
	}
	public void TouchRanker25() {
		OpenProfile (25);
	}

		
		//プレイヤーのプロフィールを開く
		public void OpenProfile(int index){
			// Only a press and release less than 5 pixels apart vertically counts as a tap, so
			// scrolling the list does not open a profile.
			if (Mathf.Abs (Input.mousePosition.y - pushPos.y) < 5 ) {
				//プレイヤーIDが一致するプレイヤーは除く（プレイヤー情報で開く）
				if(index != 25){
					// Another player's entry gets its row highlighted with m_Line[1] and opens by
					// its own index. The player's own entry, and index 25, open the player info
					// through the reserved index 25 without a highlight.
					if (Singleton<GameManager>.Instance.SelectProfileWeekly[index].mProfileId == null ||
						!Singleton<GameManager>.Instance.SelectProfileWeekly[index].mProfileId.Equals (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId)) {
						m_IndexNum = index;
						//ラインのテクスチャを明るいものに変更する
						GameObject log = (GameObject)mContent.transform.Find ("ExpWeeklyRankingLog" + m_CountNum [index]).gameObject;
						log.transform.Find ("Frame").transform.GetComponent<RawImage>().texture = m_Line[1];
						mParent.SetActive(false);
						m_ProfileGUI.openProfileExpWeeklyGUI (index, ProfileGUI.OpenProfileNum.ExpWeeklyRanking);
					} else {
						m_IndexNum = index;
						mParent.SetActive (false);
						//プレイヤー情報を開くときは「25」を使用する
						m_ProfileGUI.openProfileExpWeeklyGUI (25, ProfileGUI.OpenProfileNum.ExpWeeklyRanking);
					}
				} else {
					m_IndexNum = index;
					mParent.SetActive (false);
					//プレイヤー情報を開くときは「25」を使用する
					m_ProfileGUI.openProfileExpWeeklyGUI (25, ProfileGUI.OpenProfileNum.ExpWeeklyRanking);
				}
				// The button sound plays only when the tap is accepted.
				SoundManager.Instance.PlaySE ("seButton");
			}
		}
		
		//プロフィールから戻る
		public void	CloseProfile() {
			// For the player's own row, m_IndexNum holds its real index, so that row's frame is
			// set back to m_Line[0], which it already shows.
			mParent.SetActive(true);
			if (m_IndexNum != 25) {
				GameObject log = (GameObject)mContent.transform.Find ("ExpWeeklyRankingLog" + m_CountNum [m_IndexNum]).gameObject;
				log.transform.Find ("Frame").transform.GetComponent<RawImage>().texture = m_Line[0];
			}
		}
	
	//ウィンドウを閉じる
	private void CloseExpWeeklyRanking() {
		// When the rectangle is not yet open and ads are not suppressed, this opens it and
		// registers closeRectangle by name with TormeToRectangle. Otherwise it closes straight
		// away.
		if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay) {
			Singleton<GameManager>.Instance.OpenRectangleFlag = true;
			Singleton<GameManager>.Instance.OpenRectangle (); //背景を長方形で閉じる
			mParent.SetActive (false);
			SoundManager.Instance.PlaySE ("seCancel");
			TormeToRectangle.Instance.SetSendObject (this.gameObject, "closeRectangle");
		} else {
			mParent.SetActive (false);
			closeRectangle ();
		}
	}

	//長方形を閉じる
	private void closeRectangle(){
		Singleton<GameManager>.Instance.CloseRectangle (); //背景を長方形で閉じる
		this.gameObject.SetActive(false);
		//フリーモードランキングの画面を表示する
		m_LeaderBoardIndexGUI.SetActive (true);
		SoundManager.Instance.PlaySE ("seCancel");
	}
	
	//ランキング画面から戻る処理
	private void	LoadMainMenu() {
		Singleton<GameManager>.Instance.LoadGameToTitle ();
	}

}
