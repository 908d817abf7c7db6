/*
 * Shows the player's current tournament rank at the end of a tournament, fetching it in two stages
 * polled from Update. Once SendTournamentDataFlag is set and NCMBEventManager has no requests in
 * flight, it requests the player's own rank. When that request has finished, it writes
 * GameManager's TournamentPlayerRank into the window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大会終了時 今の順位ウィンドウ
/// </summary>
public class TournamentEndNowRankGUI : Singleton<TournamentEndNowRankGUI>
{
	public tk2dButton		m_OKButton;				// OKボタン (押した時のメッセージは呼び出し側が変える)

	[SerializeField] private GameObject		mFilter;		// 背景の板
	[SerializeField] private GameObject		mWindow;		// 順位ウィンドウ
	[SerializeField] private Text			mRankText;		// 今の順位

	private bool mSendTournamentDataFlag = false;	// 大会データを送った (今の順位を取りに行く)
	private bool mGetNowRankFlag = false;			// 今の順位を取得中

	void Update()
	{
		// 大会データの送信が終わったら今の順位を取得する
		if( mSendTournamentDataFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 )
		{
			mSendTournamentDataFlag = false;
			mGetNowRankFlag = true;
			// 2: ランキング表示と同じく失敗してもエラーウィンドウを出さない
			Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(Singleton<NCMBEventManager>.Instance.EventCourseDay, 2);
		}
		else if( mGetNowRankFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 )
		{
			mGetNowRankFlag = false;
			SetRankText(Singleton<GameManager>.Instance.TournamentPlayerRank);
		}
	}

	// 順位ウィンドウを開く
	public void OpenFilter()
	{
		mFilter.SetActive(true);
		mWindow.SetActive(true);
		// 順位が届くまでは - (届いていれば今の順位)
		SetRankText(mSendTournamentDataFlag || mGetNowRankFlag ? -1 : Singleton<GameManager>.Instance.TournamentPlayerRank);
	}

	// OKボタン: メインメニューへ戻る (LogGUI が設定する)
	private void ReturnMenu()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mFilter.SetActive(false);
		mWindow.SetActive(false);
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}

	private void SetRankText(int rank)
	{
		// Zero or negative values, including the -1 used while loading, show a dash.
		if( rank <= 0 )
		{
			mRankText.text = "-";
			return;
		}

		string unit = "位";
		if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
		{
			// English ordinals: ranks ending in 11 to 13 always take th (111th), otherwise the
			// last digit picks st, nd or rd, as in 21st and 102nd.
			if( rank % 100 >= 11 && rank % 100 <= 13 ) unit = "th";
			else if( rank % 10 == 1 ) unit = "st";
			else if( rank % 10 == 2 ) unit = "nd";
			else if( rank % 10 == 3 ) unit = "rd";
			else unit = "th";
		}
		mRankText.text = rank.ToString() + unit;
	}

	public bool SendTournamentDataFlag {
		get {
			return mSendTournamentDataFlag;
		}
		set {
			mSendTournamentDataFlag = value;
		}
	}
}
