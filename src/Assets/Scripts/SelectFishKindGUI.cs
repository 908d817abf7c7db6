using UnityEngine;

/// <summary>
/// 釣った魚リストGUI
/// </summary>
public class SelectFishKindGUI : MonoBehaviour
{
	/// <summary>
	/// The m_ big fish ranking.
	/// </summary>
	[SerializeField] private GameObject						m_BigFishRanking;

	/// <summary>
	/// 大物ランキングGUI
	/// </summary>
	[SerializeField] private BigFishRankingGUI				m_BigFishRankingGUI;

	/// <summary>
	/// The m_ big fish icon.
	/// </summary>
	[SerializeField] private tk2dSprite						m_BigFishIcon;

	/// <summary>
	/// The m_ fish name.
	/// </summary>
	[SerializeField] private AutoTextSetter					m_FishName;

	/// <summary>
	/// The m_ load flag.
	/// </summary>
	private bool											mLoadFlag = false;

	/// <summary>
	/// 魚ID番号
	/// </summary>
	private int												mFishNum;


	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		if(mLoadFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == ( int )REQUEST_STATE.NO_CONNECTING){
			gameObject.SetActive ( false );
			m_BigFishRanking.SetActive ( true );
			m_BigFishRankingGUI.CreateScrollView();
			m_BigFishIcon.SetSprite("fish_icon_lb_" + mFishNum.ToString("D2"));
			m_FishName.setTextFileName("common/fish_name_" + mFishNum.ToString("D2"), 1);
			mLoadFlag = false;
		}
	}

	#region CommonFishEvent

	/// <summary>
	/// Opens the big fish ranking_ large mouth bass.
	/// </summary>
	public void OpenBigFishRanking_LargeMouthBass ()
	{
		OpenBigFishRanking (( int )FISH_ID.LARGE_MOUTH_BASS);
	}

	/// <summary>
	/// Opens the big fish ranking_ small mouth bass.
	/// </summary>
	public void OpenBigFishRanking_SmallMouthBass ()
	{
		OpenBigFishRanking (( int )FISH_ID.SMALL_MOUTH_BASS);
	}

	/// <summary>
	/// Opens the big fish ranking_ blue gill.
	/// </summary>
	public void OpenBigFishRanking_BlueGill ()
	{
		OpenBigFishRanking (( int )FISH_ID.BLUE_GIRL);
	}

	/// <summary>
	/// Opens the big fish ranking_ catfish.
	/// </summary>
	public void OpenBigFishRanking_Catfish ()
	{
		OpenBigFishRanking (( int )FISH_ID.CATFISH);
	}

	/// <summary>
	/// Opens the big fish ranking_ crappie.
	/// </summary>
	public void OpenBigFishRanking_Crappie ()
	{
		OpenBigFishRanking (( int )FISH_ID.CRAPPIE);
	}

	/// <summary>
	/// Opens the big fish ranking_ striped bass.
	/// </summary>
	public void OpenBigFishRanking_StripedBass ()
	{
		OpenBigFishRanking (( int )FISH_ID.STRIPED_BASS);
	}

	/// <summary>
	/// Opens the big fish ranking_ rainbow trout.
	/// </summary>
	public void OpenBigFishRanking_RainbowTrout ()
	{
		OpenBigFishRanking (( int )FISH_ID.RAINBOW_TROUT);
	}

	/// <summary>
	/// Opens the big fish ranking_ carp.
	/// </summary>
	public void OpenBigFishRanking_Carp ()
	{
		OpenBigFishRanking (( int )FISH_ID.CARP);
	}

	/// <summary>
	/// Opens the big fish ranking_ pike.
	/// </summary>
	public void OpenBigFishRanking_Pike ()
	{
		OpenBigFishRanking (( int )FISH_ID.PIKE);
	}

	/// <summary>
	/// Opens the big fish ranking_ tilapia.
	/// </summary>
	public void OpenBigFishRanking_Tilapia ()
	{
		OpenBigFishRanking (( int )FISH_ID.TILAPIA);
	}

	/// <summary>
	/// Opens the big fish ranking_ walleye.
	/// </summary>
	public void OpenBigFishRanking_Walleye ()
	{
		OpenBigFishRanking (( int )FISH_ID.WALLEYE);
	}

	/// <summary>
	/// Opens the big fish ranking_ snakehead.
	/// </summary>
	public void OpenBigFishRanking_Snakehead ()
	{
		OpenBigFishRanking (( int )FISH_ID.SNAKE_HEAD);
	}
	#endregion
	
	/// <summary>
	/// 大物ランキングのオープン
	/// </summary>
	/// <param name="fishNum">Fish number.</param>
	public void OpenBigFishRanking (int fishNum) {
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		mLoadFlag = true;
		Singleton<NCMBEventManager>.Instance.GetWeeklyFishData(fishNum);
		Singleton<NCMBEventManager>.Instance.GetWeeklyFishDataOwnRank(fishNum);
		Singleton<NCMBEventManager>.Instance.GetAllFishData(fishNum);
		Singleton<NCMBEventManager>.Instance.GetAllFishDataOwnRank(fishNum);
		Singleton<GameManager>.Instance.FishNumber = fishNum;
		mFishNum = fishNum;
		Singleton<SoundManager>.Instance.PlaySE ( "seButton" );
	}
}
