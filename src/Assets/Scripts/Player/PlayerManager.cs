/*
 * Holds the player's session state as a singleton: shared casting, line and lure-state objects,
 * equipped lure references, a combo counter, start data, every caught fish in order, and one
 * caught flag per fish type. Every weight, length and count query over the fish list filters
 * through isCountFish, which keeps only keeper-size fish of a target kind, optionally of one type,
 * and then counts, sums, takes a maximum or sums the top three. SetSendTournamentData builds a
 * single long score from a month index and those queries, then stores it in GameManager. The
 * Player and PlayerModel references are found by scene search when the inspector leaves them
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤー情報管理
/// キャスト・ライン・装備ルアーの情報と、釣った魚の記録を持つ
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
	//==========================================================================
	//定数定義
	//==========================================================================
	// トーナメント送信値の重さ・長さは100倍の整数（LandingGUIのリプレイデータ、NCMBEventManager.SetNpcTournamentDataと同じ）
	private const float TournamentValueRate = 100.0f;
	// 総重量勝負で数える匹数（上位3匹）
	private const int TournamentTopNum = 3;

	/// <summary>
	/// 釣った魚の記録
	/// </summary>
	public class PlayerGetFishList
	{
		public FishManager.FishType	fishType;			// 魚の種類
		public int					scale;				// サイズ(SchoolChild.SizeType)
		public float				weight;				// 重さ(g)
		public float				length;				// 長さ(cm)
		public int					hourTime;			// 釣った時刻 時
		public int					minuteTime;			// 釣った時刻 分
		public float				gameTime;			// 釣った時のゲーム経過時間
		/// <summary>
		/// isCountFish counts a record only when both this and designationKind are true. Other
		/// records stay in the list but add to no count, total or maximum.
		/// </summary>
		public bool					smallOrMore;		// キーパーサイズ(ミッションは必要重量も)以上か
		public bool					designationKind;	// 対象魚か
	}

	/// <summary>
	/// ルアーの状態
	/// </summary>
	[System.Serializable]
	public class LureStateInfo
	{
		private bool mIsAction;
		public bool IsAction
		{
			get { return mIsAction; }
			set { mIsAction = value; }
		}
		private bool mIsPadControll;
		public bool IsPadControll
		{
			get { return mIsPadControll; }
			set { mIsPadControll = value; }
		}
		private bool mIsDivingMargin;
		public bool IsDivingMargin
		{
			get { return mIsDivingMargin; }
			set { mIsDivingMargin = value; }
		}
		private bool mIsFastRitriave;
		public bool IsFastRitriave
		{
			get { return mIsFastRitriave; }
			set { mIsFastRitriave = value; }
		}
		private float mLureDivingRate;
		public float LureDivingRate
		{
			get { return mLureDivingRate; }
			set { mLureDivingRate = value; }
		}
	}

	[SerializeField]
	private Player			m_Player;
	[SerializeField]
	private PlayerModel		m_PlayerModel;
	[SerializeField]
	private GameObject		m_SummaryLure;
	[SerializeField]
	private GameObject		m_CurrentEquipLure;
	[SerializeField]
	private GameObject		m_CurrentEquipLureRoot;
	[SerializeField]
	private GameObject		m_CurrentEquipLureCameraRoot;

	/// <summary>
	/// These are created once with the manager and never replaced. The properties hand out these
	/// same instances, so every caller shares and mutates one object.
	/// </summary>
	private CastingInfo		mCastingInfo = new CastingInfo();
	private LineInfo		mLineInfo = new LineInfo();
	private LureStateInfo	mLureStateInfo = new LureStateInfo();

	private bool			mLureMoveAfterPosCalcFlag;
	/// <summary>
	/// Only AddCombo increments this and only ResetCombo sets it to zero. Nothing here caps it.
	/// </summary>
	private int				mComboNum;

	/// <summary>
	/// Holds every recorded fish in catch order, including ones that do not count. The aggregates
	/// filter it again on each call and cache nothing.
	/// </summary>
	private List<PlayerGetFishList>	mGetFishList = new List<PlayerGetFishList>();
	/// <summary>
	/// Holds one flag per FishType index below Num. Repeated catches of one kind set the same flag,
	/// so getFishKindNum counts that kind once.
	/// </summary>
	private bool[]			mFishKindFlag = new bool[(int)FishManager.FishType.Num];

	/// <summary>
	/// Stays null until SetStartData is called.
	/// </summary>
	private StartPoint.StartData	mStartData;

	public Player Player
	{
		get
		{
			// Falls back to a scene-wide search when the inspector reference is empty, and caches
			// the result. It can still return null when no Player exists.
			if( m_Player == null )
			{
				m_Player = FindObjectOfType<Player>();
			}
			return m_Player;
		}
	}

	public CastingInfo CastingInfo
	{
		get { return mCastingInfo; }
	}

	public LineInfo LineInfo
	{
		get { return mLineInfo; }
	}

	public LureStateInfo getLureStateInfo()
	{
		return mLureStateInfo;
	}

	public GameObject SummaryLure
	{
		get { return m_SummaryLure; }
	}

	/// <summary>
	/// 装備中のルアーモデル。付け替えたルアーがライン・フックの基準になる
	/// </summary>
	public GameObject CurrentEquipLure
	{
		get { return m_CurrentEquipLure; }
		set
		{
			// Root is set to the same object, so CurrentEquipLureRoot always follows the last
			// value assigned here. Assigning null clears both.
			m_CurrentEquipLure = value;
			// "body/swisher_0"などはルアーモデルの直下にある
			m_CurrentEquipLureRoot = value;
		}
	}

	public GameObject CurrentEquipLureRoot
	{
		get { return m_CurrentEquipLureRoot; }
	}

	public GameObject CurrentEquipLureCameraRoot
	{
		get { return m_CurrentEquipLureCameraRoot; }
	}

	/// <summary>
	/// プレイヤーがルアーを動かした後、LureActionに深さの割合を計算し直させるフラグ
	/// </summary>
	public bool LureMoveAfterPosCalcFlag
	{
		get { return mLureMoveAfterPosCalcFlag; }
		set { mLureMoveAfterPosCalcFlag = value; }
	}

	//==========================================================================
	// コンボ
	//==========================================================================
	public int ComboNum
	{
		get { return mComboNum; }
	}

	public void AddCombo()
	{
		mComboNum++;
	}

	public void ResetCombo()
	{
		mComboNum = 0;
	}

	//==========================================================================
	// 開始地点
	//==========================================================================
	/// <summary>
	/// マップの準備が終わった時にStartPointから開始データを受け取る
	/// </summary>
	public void SetStartData(StartPoint.StartData startData)
	{
		mStartData = startData;

		// Only the Free rotation type turns the player. Pitch and roll are kept and only Y is
		// replaced; for example, (0, 30, 0) with rotation 90 becomes (0, 90, 0).
		if( mStartData != null && mStartData.type == StartPoint.StartRotationType.Free && Player != null )
		{
			Vector3 angle = Player.transform.eulerAngles;
			Player.transform.eulerAngles = new Vector3( angle.x, mStartData.rotation, angle.z );
		}
	}

	//==========================================================================
	// モーション・着せ替え
	//==========================================================================
	public void PlayMotion(string motion)
	{
		// Does nothing when no PlayerModel can be found.
		PlayerModel model = getPlayerModel();
		if( model )
		{
			model.startAnimation( motion );
		}
	}

	/// <summary>
	/// 顔と服のテクスチャを変える
	/// </summary>
	/// <param name="isTryon">trueならショップで試着中の顔・服、falseなら装備中の顔・服</param>
	public void ChangeDressTexture(bool isTryon)
	{
		// The equipped values are read before the try-on check, so GameManager must exist even
		// when isTryon is true.
		int face = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		int clothes = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
		if( isTryon )
		{
			face = Singleton<ShopGUIManager>.Instance.TryonFace;
			clothes = Singleton<ShopGUIManager>.Instance.TryonClothes;
		}

		PlayerModel model = getPlayerModel();
		if( model )
		{
			model.ChangeDressTexture( face, clothes );
		}
	}

	private PlayerModel getPlayerModel()
	{
		// Lookup order is the inspector reference, then a PlayerModel under the Player, then any
		// PlayerModel in the scene. The first hit is cached.
		if( m_PlayerModel == null )
		{
			if( Player != null )
			{
				m_PlayerModel = Player.GetComponentInChildren<PlayerModel>();
			}
			if( m_PlayerModel == null )
			{
				m_PlayerModel = FindObjectOfType<PlayerModel>();
			}
		}
		return m_PlayerModel;
	}

	//==========================================================================
	// 釣った魚の記録
	//==========================================================================
	/// <summary>
	/// 釣った魚を記録する
	/// </summary>
	public void SetGetFish(PlayerGetFishList getFish)
	{
		// Null records are ignored. Duplicates are not checked, so adding the same object twice
		// counts it twice.
		if( getFish == null )
		{
			return;
		}
		mGetFishList.Add( getFish );
	}

	/// <summary>
	/// 釣った魚の一覧（リリースした魚も含む）
	/// </summary>
	public List<PlayerGetFishList> getFishList()
	{
		// Returns the live list, so a caller's changes affect every aggregate below.
		return mGetFishList;
	}

	/// <summary>
	/// 釣った魚の種類を記録する
	/// </summary>
	public void setFishKind(FishManager.FishType fishType)
	{
		int index = (int)fishType;
		// Indices outside the flag array are ignored instead of throwing.
		if( index >= 0 && index < mFishKindFlag.Length )
		{
			mFishKindFlag[index] = true;
		}
	}

	/// <summary>
	/// 釣った魚の種類数
	/// </summary>
	public int getFishKindNum()
	{
		int num = 0;
		for( int i = 0; i < mFishKindFlag.Length; i++ )
		{
			if( mFishKindFlag[i] )
			{
				num++;
			}
		}
		return num;
	}

	// 釣果に数える魚か（リリース表示になる小さい魚・対象外の魚は数えない）
	private bool isCountFish(PlayerGetFishList fish, FishManager.FishType fishType)
	{
		if( !fish.smallOrMore || !fish.designationKind )
		{
			return false;
		}
		// FishType.Any turns the type filter off. Any other value needs an exact match.
		if( fishType != FishManager.FishType.Any && fish.fishType != fishType )
		{
			return false;
		}
		return true;
	}

	public int getFishNum()
	{
		return getFishNum( FishManager.FishType.Any, 0.0f );
	}

	/// <summary>
	/// 指定の重さ以上の魚の数
	/// </summary>
	public int getFishNum(float weight)
	{
		return getFishNum( FishManager.FishType.Any, weight );
	}

	public int getFishNum(FishManager.FishType fishType)
	{
		return getFishNum( fishType, 0.0f );
	}

	public int getFishNum(FishManager.FishType fishType, float weight)
	{
		int num = 0;
		for( int i = 0; i < mGetFishList.Count; i++ )
		{
			// The threshold is inclusive: with weight 500, a 500 g fish counts and a 499.9 g fish
			// does not.
			if( isCountFish( mGetFishList[i], fishType ) && mGetFishList[i].weight >= weight )
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// 総重量
	/// </summary>
	public float getTotalWeight()
	{
		return getTotalWeight( FishManager.FishType.Any );
	}

	public float getTotalWeight(FishManager.FishType fishType)
	{
		// Returns 0 when nothing counts.
		float total = 0.0f;
		for( int i = 0; i < mGetFishList.Count; i++ )
		{
			if( isCountFish( mGetFishList[i], fishType ) )
			{
				total += mGetFishList[i].weight;
			}
		}
		return total;
	}

	/// <summary>
	/// 一番重い魚の重さ
	/// </summary>
	public float getMaxWeight()
	{
		return getMaxWeight( FishManager.FishType.Any );
	}

	public float getMaxWeight(FishManager.FishType fishType)
	{
		// Starting from 0 makes an empty or all-uncountable list return 0.
		float max = 0.0f;
		for( int i = 0; i < mGetFishList.Count; i++ )
		{
			if( isCountFish( mGetFishList[i], fishType ) && mGetFishList[i].weight > max )
			{
				max = mGetFishList[i].weight;
			}
		}
		return max;
	}

	/// <summary>
	/// 一番長い魚の長さ
	/// </summary>
	public float getMaxLength()
	{
		return getMaxLength( FishManager.FishType.Any );
	}

	public float getMaxLength(FishManager.FishType fishType)
	{
		float max = 0.0f;
		for( int i = 0; i < mGetFishList.Count; i++ )
		{
			if( isCountFish( mGetFishList[i], fishType ) && mGetFishList[i].length > max )
			{
				max = mGetFishList[i].length;
			}
		}
		return max;
	}

	/// <summary>
	/// 一番長い魚の重さ（長さが同じなら重い方）
	/// </summary>
	public float getMaxWeightOfLength()
	{
		return getMaxWeightOfLength( FishManager.FishType.Any );
	}

	public float getMaxWeightOfLength(FishManager.FishType fishType)
	{
		float maxLength = 0.0f;
		float weight = 0.0f;
		for( int i = 0; i < mGetFishList.Count; i++ )
		{
			PlayerGetFishList fish = mGetFishList[i];
			if( !isCountFish( fish, fishType ) )
			{
				continue;
			}
			// A longer fish wins, and at equal length the heavier one wins. For (40 cm, 900 g),
			// (42, 800), (42, 1000): 40 replaces the 0 start, 42 replaces 40, then the equal 42
			// with 1000 > 800 wins, so the result is 1000.
			if( fish.length > maxLength || ( fish.length == maxLength && fish.weight > weight ) )
			{
				maxLength = fish.length;
				weight = fish.weight;
			}
		}
		return weight;
	}

	/// <summary>
	/// トーナメントの総重量（重い順に上位3匹）
	/// </summary>
	public float getTournamentTotalWeightTop3()
	{
		return getTournamentTotalWeightTop3( FishManager.FishType.Any );
	}

	public float getTournamentTotalWeightTop3(FishManager.FishType fishType)
	{
		List<float> weights = new List<float>();
		for( int i = 0; i < mGetFishList.Count; i++ )
		{
			if( isCountFish( mGetFishList[i], fishType ) )
			{
				weights.Add( mGetFishList[i].weight );
			}
		}
		// An ascending sort followed by Reverse puts the heaviest first. For example, 1200, 800,
		// 1500, 900 become 1500, 1200, 900, 800, and the loop below sums 3600.
		weights.Sort();
		weights.Reverse();

		float total = 0.0f;
		// With fewer than three fish it sums what exists, and with none it returns 0.
		for( int i = 0; i < weights.Count && i < TournamentTopNum; i++ )
		{
			total += weights[i];
		}
		return total;
	}

	/// <summary>
	/// トーナメントのランキング送信値を作ってローカルにも記録する
	/// （NCMBEventManager.SetNpcTournamentDataのNPC用と同じ並び：開催月 * FishNumIndexSort + 成績）
	/// </summary>
	public long SetSendTournamentData()
	{
		TournamentDataTbl.TournamentData tournamentData = Singleton<GameManager>.Instance.GetTournamentData;
		// Integer division truncates the sum of course day and tournament index by TournamentNum.
		int monthIndex = (Singleton<NCMBEventManager>.Instance.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) / Bass3Define.TournamentNum;

		// The month index takes the top place of the score, scaled by FishNumIndexSort, and the
		// condition's score is added below it. All the products are computed in long.
		long sort = (long)monthIndex * Bass3Define.FishNumIndexSort;

		// A condition not listed here leaves only the month part in the score.
		switch( tournamentData.condition )
		{
		case GameManager.TournamentConditionType.FishNum:
			// The count is scaled by FishNum, and the heaviest weight in hundredths is added below
			// it, so the count ranks first and weight breaks ties. The long cast truncates:
			// 1234.567 g gives 123456.
			sort += (long)getFishNum( tournamentData.target ) * Bass3Define.FishNum + (long)( getMaxWeight( tournamentData.target ) * TournamentValueRate );
			break;
		case GameManager.TournamentConditionType.TotalWeight:
			// The top-three total is in hundredths and truncated by the cast.
			sort += (long)( getTournamentTotalWeightTop3( tournamentData.target ) * TournamentValueRate );
			break;
		case GameManager.TournamentConditionType.MaxLength:
			// The length in hundredths is scaled by FishNum, and the matching fish's weight goes
			// below it, so length ranks first and weight breaks ties.
			sort += (long)( getMaxLength( tournamentData.target ) * TournamentValueRate ) * Bass3Define.FishNum + (long)( getMaxWeightOfLength( tournamentData.target ) * TournamentValueRate );
			break;
		}

		// The score is stored locally before it is returned.
		Singleton<GameManager>.Instance.setTournamentRankingScore( sort );

		return sort;
	}
}
