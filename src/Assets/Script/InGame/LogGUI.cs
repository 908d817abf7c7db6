/*
 * Leads the player from the log screen back to the title. MainMenuReturn picks one of three paths:
 * tournaments start a chain of server steps, other modes show a loaded interstitial ad first, and
 * otherwise the title loads at once. Update advances the tournament chain through the mIsGetTime,
 * mCheckTournamentProfileId and mIsSendTournamentData flags, and finishes the ad path once
 * GameManager reports the ad closed.
 */
using UnityEngine;

public class LogGUI : MonoBehaviour
{
	[SerializeField]
	private GameObject m_ConfirmationDialog;

	[SerializeField]
	private BoxCollider[] m_QuitBoxCollider;

	[SerializeField]
	private AutoTextSetter m_ConfirmationDialogText;

	[SerializeField]
	private TournamentEndNowRankGUI m_TournamentEndNowRankGUI;

	private bool mIsGetTime;

	private bool mIsSendTournamentData;

	private bool mCheckTournamentProfileId;

	private bool mCloseInterstitialFlag;

	/// <summary>
	/// In tournaments the confirmation dialog switches to the tournament weigh-in text file.
	/// </summary>
	private void Start()
	{
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			this.m_ConfirmationDialogText.setTextFileName("tournament/tournament_weight_in", 1);
		}
	}

	private void OpenConfirmationDialog()
	{
		this.m_ConfirmationDialog.SetActive(true);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	private void CloseConfirmationDialog()
	{
		this.m_ConfirmationDialog.SetActive(false);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
	}

	public void MainMenuReturn()
	{
		// timeScale goes back to 1 in case time was slowed or stopped, so loading and later frames
		// run at normal speed. The quit colliders are then disabled, so a second tap can't start
		// the return again.
		Time.timeScale = 1f;
		for (int i = 0; i < this.m_QuitBoxCollider.Length; i++)
		{
			this.m_QuitBoxCollider[i].enabled = false;
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.InitRanking();
		this.m_ConfirmationDialog.SetActive(false);
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			this.MainMenuReturnTournament();
		}
		else if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
		{
			this.mCloseInterstitialFlag = true;
			AdMobInterstitialManager.Instance.show(false);
		}
		else
		{
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}

	private void DelayMainMenuReturn()
	{
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}

	private void MainMenuReturnTournament()
	{
		this.mIsGetTime = true;
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
	}

	/// <summary>
	/// The else-if chain moves at most one tournament stage per frame. The time request must
	/// finish, then the profile-id check, then the data upload; only then does the rank screen
	/// open, with its OK button set to send "ReturnMenu". The interstitial check below runs on its
	/// own, outside that chain.
	/// </summary>
	private void Update()
	{
		if (this.mIsGetTime && !Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
		{
			this.mIsGetTime = false;
			this.mCheckTournamentProfileId = true;
			Singleton<NCMBEventManager>.Instance.CheckTournamentProfileIdSame();
		}
		else if (this.mCheckTournamentProfileId && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			this.mCheckTournamentProfileId = false;
			this.mIsSendTournamentData = true;
			Singleton<NCMBEventManager>.Instance.setIsFishLogFlag(false);
			Singleton<NCMBEventManager>.Instance.SetTournamentData();
		}
		else if (this.mIsSendTournamentData && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 && Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() && !Singleton<NCMBEventManager>.Instance.ErrorLogCheckActive())
		{
			this.m_ConfirmationDialog.SetActive(false);
			this.m_TournamentEndNowRankGUI.SendTournamentDataFlag = true;
			this.m_TournamentEndNowRankGUI.OpenFilter();
			this.m_TournamentEndNowRankGUI.m_OKButton.messageName = "ReturnMenu";
			this.mIsSendTournamentData = false;
		}
		if (this.mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial)
		{
			this.mCloseInterstitialFlag = false;
			Singleton<GameManager>.Instance.RequestInterstitial();
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}
}
