/*
 * Runs the main menu panel: it shows the player's level, rank badge, name and coins, and sends
 * button taps to the profile, tournament, event, shop and option screens. Tournament taps never
 * open their screen at once. They set a flag, ask NCMBEventManager for server time and show the
 * button filter, and Update then advances the request one stage per frame as each stage's
 * connections go idle. The stages are a time check, a ranking request, an optional two-round NPC
 * data upload, and finally opening the tournament screen. GameManager.OldDay holds the last event
 * day seen, and the tournament and event paths compare it with EventCourseDay to detect a day
 * change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuGUI : MonoBehaviour
{
	[SerializeField]
	private AutoTextSetter m_PlayerRank;

	[SerializeField]
	private Text m_PlayerLvText;

	[SerializeField]
	private Text m_CoinText;

	[SerializeField]
	private ProfileGUI m_ProfileGUI;

	[SerializeField]
	private TournamentGUI m_TournamentGUI;

	[SerializeField]
	private EventGUI m_EventGUI;

	[SerializeField]
	private OptionGUI m_OptionGUI;

	/// <summary>
	/// Level the rank badge was last picked for. Start sets it to 0 so the first CheckPlayerRank
	/// call always picks a badge.
	/// </summary>
	[SerializeField]
	private int mOldLv;

	[SerializeField]
	private int m_PlayerLv;

	[SerializeField]
	private Text mPlayerName;

	[SerializeField]
	private GameObject mUpgradeIcon;

	[SerializeField]
	private GameObject mUpgradeIcon2;

	[SerializeField]
	private OwnCompanyAdsCirculation m_OwnCompanyAdsCirculation;

	/// <summary>
	/// Set by openTournamentGUI and cleared by Update once the async time request is no longer
	/// connecting; the Under variant plays the same role for openTournamentUnderGUI.
	/// </summary>
	private bool mGetNiftyTimeFlag;

	private bool mGetNiftyTimeFlagUnder;

	private bool mGetNiftyTimeFlagEvent;

	/// <summary>
	/// Makes sure the NPC upload starts only once per tap; both tournament tap handlers reset it.
	/// </summary>
	private bool mIsNpcUpdate;

	/// <summary>
	/// Set after the ranking request is sent, and consumed once the sync connection count reaches
	/// zero.
	/// </summary>
	private bool mGetTournamentRankingDataFlag;

	private bool mGetTournamentRankingDataUnderFlag;

	/// <summary>
	/// Counts NPC upload rounds. It is 0 before the first round, 1 after it, and 2 after the
	/// second, which lets Update move on to opening the screen.
	/// </summary>
	private int mSendNpcDataLoopNum;

	private bool mSendNpcDataflag;

	/// <summary>
	/// 0 for the main tournament button and 1 for the Under button; it decides which screen opens
	/// after the NPC upload.
	/// </summary>
	private int mTapIndex;

	/// <summary>
	/// Turned on when a tournament request starts, and turned off when a screen opens or an error
	/// window is shown.
	/// </summary>
	[SerializeField]
	[Header("ボタン用Filter")]
	private GameObject m_ButtonFilter;

	public GameObject ButtonFilter
	{
		get
		{
			return m_ButtonFilter;
		}
	}

	private void Start()
	{
		mOldLv = 0;
		CheckPlayerRank();
		mPlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		// Seeds OldDay with the current event day, so later comparisons only see a day change that
		// happens while the menu is in use.
		Singleton<GameManager>.Instance.OldDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
	}

	private void OnEnable()
	{
		// Runs on every re-enable, for example after the profile or option screen hides this panel
		// and later shows it again, so level and badge stay current.
		CheckPlayerRank();
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		Singleton<GameManager>.Instance.setAllDirectionGUIDisp(false);
		m_ButtonFilter.SetActive(false);
		m_OwnCompanyAdsCirculation.Change();
	}

	private void Update()
	{
		if (mGetNiftyTimeFlag && !Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
		{
			mGetNiftyTimeFlag = false;
			// Rejects state 4 or an event day past the last day by more than one. For example,
			// with EventLastDay 7, day 8 passes and day 9 shows error window 23.
			if (Singleton<NCMBEventManager>.Instance.GetState() == 4 || Singleton<NCMBEventManager>.Instance.EventCourseDay > Singleton<NCMBEventManager>.Instance.EventLastDay + 1)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow(23);
				m_ButtonFilter.SetActive(false);
				return;
			}
			bool flag = Singleton<NCMBEventManager>.Instance.ErrorCheck();
			if (!flag)
			{
				m_ButtonFilter.SetActive(false);
				return;
			}
			mGetTournamentRankingDataFlag = true;
			// Ranking day is offset by the tapped tournament. For example, EventCourseDay 5 with
			// TournamentIndex 1 requests day 6.
			int day = Singleton<NCMBEventManager>.Instance.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex;
			Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(day);
		}
		else if (mGetNiftyTimeFlagUnder && !Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
		{
			mGetNiftyTimeFlagUnder = false;
			if (Singleton<NCMBEventManager>.Instance.GetState() == 4 || Singleton<NCMBEventManager>.Instance.EventCourseDay > Singleton<NCMBEventManager>.Instance.EventLastDay + 1)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow(23);
				m_ButtonFilter.SetActive(false);
				return;
			}
			bool flag2 = Singleton<NCMBEventManager>.Instance.ErrorCheck();
			if (!flag2)
			{
				m_ButtonFilter.SetActive(false);
				return;
			}
			mGetTournamentRankingDataUnderFlag = true;
			int day2 = Singleton<NCMBEventManager>.Instance.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex;
			Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(day2);
		}
		if (mGetTournamentRankingDataFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mGetTournamentRankingDataFlag = false;
			if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
			{
				Singleton<NCMBEventManager>.Instance.ErrorCheck();
				return;
			}
			else if (Singleton<GameManager>.Instance.OldDay == Singleton<NCMBEventManager>.Instance.EventCourseDay && Singleton<GameManager>.Instance.TournamentRank >= 10 && !Singleton<GameManager>.Instance.IsCheckNPCUpdataFlag)
			{
				m_TournamentGUI.openTournamentGUI(true);
			}
			else
			{
				bool flag3 = Singleton<NCMBEventManager>.Instance.ErrorCheck();
				if (!flag3)
				{
					m_ButtonFilter.SetActive(false);
					return;
				}
				// The upload is skipped only when debug mode and the tournament NPC register
				// option are both on.
				if (!Singleton<DebugManager>.Instance.DebugParams.IsDebugMode || !Singleton<DebugManager>.Instance.DebugParams.IsTournamentNPCRegister)
				{
					if (!mIsNpcUpdate)
					{
						mIsNpcUpdate = true;
						// First round uses TournamentIndex 0, and the loop count becomes 1 so the
						// follow-up branch below sends the second round.
						Singleton<GameManager>.Instance.TournamentIndex = 0;
						Singleton<NCMBEventManager>.Instance.UpdateNPCEventData(mSendNpcDataLoopNum);
						mSendNpcDataLoopNum++;
						mSendNpcDataflag = true;
					}
				}
			}
		}
		else if (mGetTournamentRankingDataUnderFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mGetTournamentRankingDataUnderFlag = false;
			if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
			{
				Singleton<NCMBEventManager>.Instance.ErrorCheck();
				m_ButtonFilter.SetActive(false);
				return;
			}
			else if (Singleton<GameManager>.Instance.OldDay == Singleton<NCMBEventManager>.Instance.EventCourseDay && Singleton<GameManager>.Instance.TournamentRank >= 10 && !Singleton<GameManager>.Instance.IsCheckNPCUpdataFlag)
			{
				m_TournamentGUI.openTournamentUnderGUI(true);
				m_ButtonFilter.SetActive(false);
			}
			else
			{
				bool flag4 = Singleton<NCMBEventManager>.Instance.ErrorCheck();
				if (!flag4)
				{
					m_ButtonFilter.SetActive(false);
					return;
				}
				if (!Singleton<DebugManager>.Instance.DebugParams.IsDebugMode || !Singleton<DebugManager>.Instance.DebugParams.IsTournamentNPCRegister)
				{
					if (!mIsNpcUpdate)
					{
						mIsNpcUpdate = true;
						Singleton<GameManager>.Instance.TournamentIndex = 0;
						Singleton<NCMBEventManager>.Instance.UpdateNPCEventData(mSendNpcDataLoopNum);
						mSendNpcDataLoopNum++;
						mSendNpcDataflag = true;
					}
				}
			}
		}
		else if (mSendNpcDataflag && mIsNpcUpdate && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			if (mSendNpcDataLoopNum == 1)
			{
				Singleton<GameManager>.Instance.TournamentIndex = mSendNpcDataLoopNum;
				Singleton<NCMBEventManager>.Instance.UpdateNPCEventData(mSendNpcDataLoopNum);
				mSendNpcDataLoopNum++;
			}
			else
			{
				// If the event day changed during the upload, error window 1 is shown and the
				// tournament icon is refreshed instead of opening a screen.
				if (Singleton<GameManager>.Instance.OldDay != Singleton<NCMBEventManager>.Instance.EventCourseDay)
				{
					Singleton<NCMBEventManager>.Instance.OpenErrorWindow(1);
					Singleton<GameGUIManager>.Instance.ChangeTournamentIcon();
					m_ButtonFilter.SetActive(false);
				}
				else if (mTapIndex == 0)
				{
					Singleton<GameManager>.Instance.TournamentIndex = mTapIndex;
					m_TournamentGUI.openTournamentGUI(true);
					m_ButtonFilter.SetActive(false);
				}
				else
				{
					Singleton<GameManager>.Instance.TournamentIndex = mTapIndex;
					m_TournamentGUI.openTournamentUnderGUI(true);
					m_ButtonFilter.SetActive(false);
				}
				// Recording the new OldDay lets a later tap on the same day take the direct-open
				// path above.
				mSendNpcDataflag = false;
				Singleton<GameManager>.Instance.IsCheckNPCUpdataFlag = false;
				Singleton<GameManager>.Instance.OldDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
			}
		}
		// Upgrade icon is hidden once the upgrade is bought. The icon and the coin text are
		// refreshed every frame.
		if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
		{
			mUpgradeIcon.SetActive(false);
		}
		else
		{
			mUpgradeIcon.SetActive(true);
		}
		m_CoinText.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
	}

	/// <summary>
	/// Picks the first index i from 0 to 5 where the level is at or below PlayerRankLV[i]. For
	/// example, if PlayerRankLV[0] were 10 and PlayerRankLV[1] 20, level 15 would load
	/// "common/player_rank_01". If the level exceeds all six thresholds, no badge is set and mOldLv
	/// keeps its old value.
	/// </summary>
	private void CheckPlayerRank()
	{
		m_PlayerLv = Singleton<GameManager>.Instance.PlayerLV;
		m_PlayerLvText.text = m_PlayerLv.ToString();
		if (mOldLv != m_PlayerLv)
		{
			for (int i = 0; i < 6; i++)
			{
				if (m_PlayerLv <= Bass3Define.PlayerRankLV[i])
				{
					m_PlayerRank.setTextFileName("common/player_rank_" + i.ToString("D2"), 0);
					mOldLv = m_PlayerLv;
					break;
				}
			}
		}
		mPlayerName.text = Singleton<GameManager>.Instance.PlayerName;
	}

	private void openProfileGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_ProfileGUI.openProfileGUI();
		base.gameObject.SetActive(false);
	}

	private void openTournamentGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// Resets the tap index, loop count and NPC guard so each tap starts the whole request
		// sequence again.
		Singleton<GameManager>.Instance.TournamentIndex = 0;
		mTapIndex = 0;
		mSendNpcDataLoopNum = 0;
		mIsNpcUpdate = false;
		mGetNiftyTimeFlag = true;
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		m_ButtonFilter.SetActive(true);
	}

	private void openTournamentUnderGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.TournamentIndex = 1;
		mTapIndex = 1;
		mSendNpcDataLoopNum = 0;
		mIsNpcUpdate = false;
		mGetNiftyTimeFlagUnder = true;
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		m_ButtonFilter.SetActive(true);
	}

	private void openEventGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		// Any event data flagged as failed earlier is sent again before the connection checks
		// start.
		if (Singleton<NCMBEventManager>.Instance.IsSendErrorEventDataFlag)
		{
			Singleton<NCMBEventManager>.Instance.IsSendErrorEventDataFlag = false;
			Singleton<NCMBEventManager>.Instance.SendEventData();
		}
		StartCoroutine("CheckConnectNifty_Event");
	}

	/// <summary>
	/// Waits until sync connections and then async connections are idle. It then checks event
	/// state, ErrorCheck, network readiness, the time result and the event day in turn, and stops
	/// at the first failure.
	/// </summary>
	private IEnumerator CheckConnectNifty_Event()
	{
		while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
		{
			yield return null;
		}
		while (Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
		{
			yield return null;
		}
		if (Singleton<NCMBEventManager>.Instance.GetState() == 4 || Singleton<NCMBEventManager>.Instance.EventCourseDay > Singleton<NCMBEventManager>.Instance.EventLastDay + 1)
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow(23);
			yield break;
		}
		bool isError = !Singleton<NCMBEventManager>.Instance.ErrorCheck();
		if (isError)
		{
			yield break;
		}
		if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
		{
			// Error count 2 opens window 0 and 1 opens window 18; any other value opens no window.
			if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow(0);
			}
			else if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow(18);
			}
			yield break;
		}
		else if (Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME || Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK)
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow(0);
			yield break;
		}
		else if (Singleton<GameManager>.Instance.OldDay == Singleton<NCMBEventManager>.Instance.EventCourseDay)
		{
			m_EventGUI.openEventGUI();
		}
		else
		{
			Singleton<GameManager>.Instance.OldDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow(1);
			Singleton<GameGUIManager>.Instance.ChangeTournamentIcon();
		}
		mGetNiftyTimeFlagEvent = true;
	}

	private void moveShopScene()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// Sets all five shop scroll positions to -1 before loading the Shop scene.
		for (int i = 0; i < 5; i++)
		{
			Singleton<GameManager>.Instance.SetShopScrollBarPosY(i, -1f);
		}
		if (AdmobRewardManager.Instance.IsAdRequest)
		{
			AdmobRewardManager.Instance.RequestAd();
		}
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Shop;
		Singleton<GameManager>.Instance.LoadNextScene("Shop");
	}

	private void openOptionGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// The menu hides itself before showing the option panel, and the game status is switched
		// to Option.
		base.gameObject.SetActive(false);
		m_OptionGUI.gameObject.SetActive(true);
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Option;
	}
}
