/*
 * Builds the weekly big-fish ranking list from GameManager's WeeklyRanking entries and fills in
 * the player's own row below it. ActiveRanking counts the displayable records (capped at 20) and
 * sizes the scroll content to fit. It then instantiates one WeeklyRankingLog prefab per record
 * under m_ScrollViewContent, skipping out-of-range entries and giving tied records the previous
 * rank. Rows are never cleared here, so they accumulate unless DestroyScrollView runs first. The
 * player's rank prefers the shown row whose ProfileId matches theirs and otherwise uses
 * WeeklyPlayerRank; their record comes from the packed weekly fish data of the last seven event
 * days.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大物ランキング 週間 (BigFishAllRankingGUI の週間版)
/// </summary>
public class BigFishWeeklyRankingGUI : MonoBehaviour {
	// Inspectorで設定する項目
	[SerializeField] private GameObject m_ScrollViewContent = null;
	[SerializeField] private RectTransform m_ContentRectTrans = null;
	[SerializeField] private Texture[] m_PlayerFaceImage = null;
	[SerializeField] private Texture[] m_PlayerClothesImage = null;
	[SerializeField] private Texture[] m_RankNumImage = null;
	[SerializeField] private Texture[] m_Line = null;
	[SerializeField] private GameObject[] m_PlayerRankNum = null;
	[SerializeField] private Text m_PlayerName = null;
	[SerializeField] private Text m_PlayerWeeklyWeight = null;
	[SerializeField] private Text m_PlayerWeeklyLength = null;
	[SerializeField] private GameObject mParent = null;
	[SerializeField] private GameObject mContent = null;

	[SerializeField] private tk2dSprite mPlayerFace = null;
	[SerializeField] private tk2dSprite mPlayerClothes = null;

	[SerializeField] private Text mWeightUnit = null;
	[SerializeField] private Text mLengthUnit = null;

	// 変数
	private const int ViewMax = 5;
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const float ReferenceWidth = 480.0f;
	private const float ReferenceHeight = -30.0f;
	private const float FixHeight = 300.0f;

	private const float WeeklyWeightMax = 99999.99f;
	private const float WeeklyLengthMax = 999.99f;
	private const int RankMax = 9999;
	private const int WeekDay = 7;

	// アクティブにする
	public void ActiveRanking() {
		WeeklyRankingInstantiate();
	}

	public void DestroyScrollView() {
		foreach ( Transform child in m_ScrollViewContent.transform ) {
			GameObject.Destroy( child.gameObject );
		}
	}

	// プロフィールから戻った時
	public void CloseProfile() {
		mParent.SetActive( true );

		// プロフィールを開いたランクログの枠を戻す
		foreach ( Transform child in m_ScrollViewContent.transform ) {
			Transform frame = child.Find( "Frame" );
			if ( frame != null ) {
				frame.GetComponent<RawImage>().texture = m_Line[ 0 ];
			}
		}
	}

	// 記録が表示できる範囲か
	private bool IsEnableRecord( float weight, float length ) {
		// Rejects records too large for the display (weight above 99999.99 or length above 999.99)
		// and negative ones; because of the int cast, a value such as -0.5 truncates to 0 and
		// still passes.
		if ( weight > WeeklyWeightMax || length > WeeklyLengthMax ) {
			return false;
		}
		if ( (int)weight < 0 || (int)length < 0 ) {
			return false;
		}
		return true;
	}

	private void WeeklyRankingInstantiate() {
		int rankingLogSum = 0;
		for ( int i = 0; i < Singleton<GameManager>.Instance.WeeklyRankingCount; i++ ) {
			RankingParams ranking = Singleton<GameManager>.Instance.WeeklyRanking[ i ];
			if ( IsEnableRecord( ranking.WeeklyWeight, ranking.WeeklyLength ) ) {
				rankingLogSum++;
			}
		}
		// Only the first 20 displayable records are shown, however many the list holds.
		if ( rankingLogSum >= ViewScrollMax ) {
			rankingLogSum = ViewScrollMax;
		}

		if ( mParent.activeSelf == true ) {
			mContent.transform.SetLocalPositionY( 0.0f );
		}
		m_ContentRectTrans.SetLocalPositionY( 0.0f );

		// With five rows or fewer the height stays at a fixed, unscaled 300. Beyond that each
		// extra row adds 60, all scaled by resolution: 8 rows at scale 1 give 300 + 3 * 60 = 480.
		if ( rankingLogSum <= ViewMax ) {
			m_ContentRectTrans.sizeDelta = new Vector2( 0.0f, FixHeight );
		}
		else {
			m_ContentRectTrans.sizeDelta = new Vector2( 0.0f, FixHeight * Utility.GetResolutionScale().y + ( rankingLogSum - ViewMax ) * ( AddHeightValue * Utility.GetResolutionScale().y ) );
		}

		float temp_WeeklyWeight = -1.0f;
		float temp_WeeklyLength = -1.0f;
		int temp_playerRank = -1;
		int rankNum = 0;
		int ownRank = -1;

		// i counts the rows shown and rankNum walks the source list; they diverge when invalid
		// records are skipped, and the loop also stops when the source list runs out.
		for ( int i = 0; i < rankingLogSum; ) {
			if ( rankNum >= Singleton<GameManager>.Instance.WeeklyRankingCount ) {
				break;
			}

			RankingParams ranking = Singleton<GameManager>.Instance.WeeklyRanking[ rankNum ];
			float weeklyWeight = ranking.WeeklyWeight;
			float weeklyLength = ranking.WeeklyLength;

			if ( !IsEnableRecord( weeklyWeight, weeklyLength ) ) {
				rankNum++;
				continue;
			}

			// 同じ記録は同じ順位
			int playerRank = i + 1;
			// Ties are only checked against the previous shown record, so equal records must be
			// adjacent to share a rank. Records A, B, B get ranks 1, 2, 2, and the next distinct
			// record gets 4 because playerRank comes from i.
			if ( temp_WeeklyWeight == weeklyWeight && temp_WeeklyLength == weeklyLength ) {
				playerRank = temp_playerRank;
			}

			// ランキングログを生成
			GameObject rankingLog = (GameObject)MonoBehaviour.Instantiate( (GameObject)Resources.Load( "GUI/WeeklyRankingLog" ),
				Vector3.zero, Quaternion.Euler( 0.0f, 0.0f, 0.0f ) );

			rankingLog.name = "WeeklyRankingLog" + i;
			rankingLog.transform.parent = m_ScrollViewContent.transform;

			// 位置を設定
			Vector2 scale = Utility.GetResolutionScale();
			// Rows sit 60 units apart going down from (480, -30), then both axes are multiplied by
			// the resolution scale; row 2 at scale 1 sits at y = -150.
			Vector3 scaledPosition = new Vector3( ReferenceWidth, ReferenceHeight + -60.0f * i, 0.0f );
			scaledPosition.x *= scale.x;
			scaledPosition.y *= scale.y;
			rankingLog.transform.localPosition = scaledPosition;
			rankingLog.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );

			// 順位 (2桁)
			int play10 = playerRank / 10;
			int play1 = playerRank % 10;
			RawImage rank0 = rankingLog.transform.Find( "Rank0" ).GetComponent<RawImage>();
			if ( play10 != 0 ) {
				rank0.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
				rank0.texture = m_RankNumImage[ play10 ];
			}
			else {
				rank0.color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
			}
			rankingLog.transform.Find( "Rank1" ).GetComponent<RawImage>().texture = m_RankNumImage[ play1 ];

			// Weight、Length、名前
			Text weightText = rankingLog.transform.Find( "WeeklyWeight" ).GetComponent<Text>();
			Text lengthText = rankingLog.transform.Find( "WeeklyLength" ).GetComponent<Text>();
			Text playerName = rankingLog.transform.Find( "Name" ).GetComponent<Text>();
			float dispWeight = weeklyWeight;
			float dispLength = weeklyLength;
			// When CheckLanguage is true, stored values are divided by Bass3Define.OneLbs and
			// OneInch before being formatted to two decimals.
			if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
				dispWeight = dispWeight / Bass3Define.OneLbs;
				dispLength = dispLength / Bass3Define.OneInch;
			}
			weightText.text = dispWeight.ToString( "f2" );
			lengthText.text = dispLength.ToString( "f2" );
			playerName.text = ranking.PlayerName;

			// 顔を設定
			int playerFaceNum = ranking.AvatarID;
			// IDs from 0 to FaceTypeNum inclusive are used as they are, and anything else falls
			// back to image 0; clothes below follow the same rule with ClothesTypeNum.
			if ( playerFaceNum < 0 || playerFaceNum > Bass3Define.FaceTypeNum ) {
				playerFaceNum = 0;
			}
			rankingLog.transform.Find( "Image" ).GetComponent<RawImage>().texture = m_PlayerFaceImage[ playerFaceNum ];

			// 服を設定
			int playerClothesNum = ranking.AvatarClothesID;
			if ( playerClothesNum < 0 || playerClothesNum > Bass3Define.ClothesTypeNum ) {
				playerClothesNum = 0;
			}
			rankingLog.transform.Find( "ImageClothes" ).GetComponent<RawImage>().texture = m_PlayerClothesImage[ playerClothesNum ];

			// 自分のランキングだった場合
			if ( ranking.ProfileId != null && ranking.ProfileId != string.Empty &&
				 ranking.ProfileId.Equals( Singleton<GameManager>.Instance.NiftyCloudData.ProfileId ) ) {
				ownRank = playerRank;
			}

			// 単位を設定
			if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
				rankingLog.transform.Find( "WeeklyWeightUnit" ).GetComponent<Text>().text = Bass3Define.WeightUnit_en;
				rankingLog.transform.Find( "WeeklyLengthUnit" ).GetComponent<Text>().text = Bass3Define.LengthUnit_en;
			}
			else {
				rankingLog.transform.Find( "WeeklyWeightUnit" ).GetComponent<Text>().text = Bass3Define.WeightUnit_jp;
				rankingLog.transform.Find( "WeeklyLengthUnit" ).GetComponent<Text>().text = Bass3Define.LengthUnit_jp;
			}

			// ラインを設定
			rankingLog.transform.Find( "Frame" ).GetComponent<RawImage>().texture = m_Line[ 0 ];

			temp_WeeklyWeight = weeklyWeight;
			temp_WeeklyLength = weeklyLength;
			temp_playerRank = playerRank;
			i++;
			rankNum++;
		}

		// プレイヤーの今週の記録
		float playerWeeklyWeight;
		float playerWeeklyLength;
		getPlayerWeeklyRecord( out playerWeeklyWeight, out playerWeeklyLength );

		// プレイヤーの順位 (記録なしは-)
		int playerRank2 = -1;
		// A player with zero weight or zero length this week gets rank -1, which SetPlayerRankNum
		// shows as a minus sign; a rank found among the shown rows overrides the server's
		// WeeklyPlayerRank.
		if ( playerWeeklyWeight != 0.0f && playerWeeklyLength != 0.0f ) {
			playerRank2 = Singleton<GameManager>.Instance.WeeklyPlayerRank;
			if ( ownRank != -1 ) {
				playerRank2 = ownRank;
			}
		}
		SetPlayerRankNum( playerRank2 );

		// プレイヤーのデータを挿入
		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		float pw = playerWeeklyWeight;
		float pl = playerWeeklyLength;
		if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
			pw = pw / Bass3Define.OneLbs;
			pl = pl / Bass3Define.OneInch;
		}
		// A zero record shows a dash instead of 0.00.
		m_PlayerWeeklyWeight.text = ( pw == 0.0f ) ? "  -  " : pw.ToString( "f2" );
		m_PlayerWeeklyLength.text = ( pl == 0.0f ) ? "  -  " : pl.ToString( "f2" );

		// 顔、服を設定
		mPlayerFace.SetSprite( "icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString( "D3" ) );
		mPlayerClothes.SetSprite( "icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString( "D3" ) );

		// 単位を表示
		if ( Singleton<GameManager>.Instance.CheckLanguage() ) {
			mWeightUnit.text = Bass3Define.WeightUnit_en;
			mLengthUnit.text = Bass3Define.LengthUnit_en;
		} else {
			mWeightUnit.text = Bass3Define.WeightUnit_jp;
			mLengthUnit.text = Bass3Define.LengthUnit_jp;
		}
	}

	// プレイヤーの順位を4桁の数字で表示する (範囲外は-)
	private void SetPlayerRankNum( int rank ) {
		// All four digit slots are hidden first so no digit from an earlier rank remains; ranks
		// outside 1 to 9999 show only a minus sign in the last slot.
		for ( int i = 0; i < 4; i++ ) {
			m_PlayerRankNum[ i ].SetActive( false );
		}

		if ( rank <= 0 || rank > RankMax ) {
			m_PlayerRankNum[ 3 ].SetActive( true );
			m_PlayerRankNum[ 3 ].GetComponent<tk2dSprite>().SetSprite( "num_b_minus" );
			return;
		}

		int numHen = 1000;
		bool numFlag = false;
		for ( int i = 0; i < 4; i++ ) {
			int num = ( rank / numHen ) % 10;
			numHen /= 10;

			// 上の桁の0は表示しない
			if ( num != 0 || numFlag || i == 4 - 1 ) {
				numFlag = true;
				m_PlayerRankNum[ i ].SetActive( true );
				m_PlayerRankNum[ i ].GetComponent<tk2dSprite>().SetSprite( "num_b_" + num.ToString() );
			}
		}
	}

	// 自分の直近7日間の最大記録 (週間魚データ: 週番号 * WEEKLYSORT + 重さ(0.01) * WEEKLYWEIGHTSORT + 長さ(0.01))
	private void getPlayerWeeklyRecord( out float weight, out float length ) {
		// The event day is used modulo 7 to pick one of seven slots, each holding week *
		// WEEKLYSORT plus a packed record.
		int eventCourseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		int fishNum = Singleton<GameManager>.Instance.FishNumber;
		long record = 0;

		for ( int day = 0; day < WeekDay; day++ ) {
			// Walks backwards from today's slot. recordDay rebuilds the absolute day, so stale
			// weeks are dropped: with eventCourseDay 10 and day 0, index is 3; week 1 gives day 10
			// and is kept, while week 0 gives day 3 and fails 3 > 10 - 7.
			int index = ( WeekDay + eventCourseDay % WeekDay - day ) % WeekDay;
			long data = Singleton<GameManager>.Instance.getWeeklyFishData( fishNum, index );
			int recordDay = (int)( data / NCMBEventManager.WEEKLYSORT ) * WeekDay + index;

			if ( recordDay >= 0 && recordDay <= eventCourseDay && recordDay > eventCourseDay - WeekDay &&
				 data % NCMBEventManager.WEEKLYSORT > record ) {
				record = data % NCMBEventManager.WEEKLYSORT;
			}
		}

		// The remainder after WEEKLYSORT is weight * WEEKLYWEIGHTSORT + length, both in
		// hundredths; dividing and taking the modulo split it back. Taking the largest packed
		// value therefore compares weight first, as long as lengths stay below WEEKLYWEIGHTSORT.
		weight = ( record / NCMBEventManager.WEEKLYWEIGHTSORT ) * 0.01f;
		length = ( record % NCMBEventManager.WEEKLYWEIGHTSORT ) * 0.01f;
	}
}
