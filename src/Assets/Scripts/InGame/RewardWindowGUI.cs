/*
 * Builds the end-of-tournament reward screen from a final rank and a tournament index, then
 * applies the reward. openRewardWindow formats the rank, picks the trophy sprite, trophy type,
 * coin amount and three description lines from rank bands, and adds the trophy and coins through
 * GameManager. During the coin-race event it may also record and send the coins. It then resets
 * the OK, share and logo objects, sends profile data and logs an analytics event. TouchShareButton
 * runs as a coroutine that shares, waits two seconds and closes the window, while OpenFilter and
 * UpdateFade fade in the backing filter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RewardWindowGUI : MonoBehaviour {
	//外部属性：トーナメントのウインドウを隠すフィルターのGUI
	[SerializeField]
	private GameObject mFilter;

	//外部属性：トーナメントのウインドウの親GUI
	[SerializeField]
	private GameObject mParent;

	//外部属性：トーナメント終了の文章
	[SerializeField]
	private Text mDescription00;

	//外部属性：トーナメント終了の文章
	[SerializeField]
	private Text mDescription01;

	//外部属性：トーナメント終了の文章
	[SerializeField]
	private Text mDescription02;

	//外部属性：プレイヤーのランク
	[SerializeField]
	private Text mRank;

	//外部属性：プレイヤーがもらうコイン数
	[SerializeField]
	private Text mReward;

	//外部属性：表示するトロフィーのアイコン
	[SerializeField]
	private tk2dSprite mTrophyIcon;

	//外部属性：シェアボタン
	[SerializeField]
	private GameObject mShareButton;

	//外部属性：シェアボタンを押した時に表示させるシェアロゴ
	[SerializeField]
	private GameObject mShareLogo;

	//外部属性：シェアボタンを押さない時のOKボタン
    [SerializeField]
	private GameObject mOkButton;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    //外部メソッド
	public void openRewardWindow(int rank, int tournamentNum)
	{
		// tournamentNum indexes the TournamentName arrays here and in the analytics call at the
		// end, so it must be valid for them.
		mParent.SetActive(true);

		//ランクを文字列に変換
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
			mRank.text = rank.ToString() + "位";
		}
		else
		{
			string rankString = string.Empty;
			// Only 1, 2 and 3 get their own suffix; 2 gives "2nd" and 11 falls through to "11th".
			if(rank == 1)
			{
				rankString = rank.ToString() + "st";
			}
			else if(rank == 2)
			{
				rankString = rank.ToString() + "nd";
			}
			else if(rank == 3)
			{
				rankString = rank.ToString() + "rd";
			}
			else
			{
				rankString = rank.ToString() + "th";
			}
			mRank.text = rankString;
		}	
		
		//プレイ後のランクによりコインとトロフィーの設定
		int getCoinNum = 0;
		string textDescription00 = string.Empty;
		string textDescription01 = string.Empty;
		string textDescription02 = string.Empty;
		// These defaults are always overwritten, since the last two tests together cover every
		// integer.
		GameManager.TrophyType trophyType = GameManager.TrophyType.Boronze;
        // Tests run in order, so each band takes only ranks above the previous bound. The bands
        // stay separate only while TournamentRank1, Rank5, Rank20 and Rank100 rise in that order.
        // The TournamentRewardCoin index goes from 0 for the best band to 4 for the worst.
        if (rank == Bass3Define.TournamentRank1)
        {
			mTrophyIcon.SetSprite("trophy_icon_m_gold");
			getCoinNum = Bass3Define.TournamentRewardCoin[0];
			trophyType = GameManager.TrophyType.Gold;
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				textDescription00 = Bass3Define.TournamentTextJp00;
				textDescription01 = Bass3Define.TournamentNameJp[tournamentNum] + Bass3Define.TournamentTextJp01;
				textDescription02 = Bass3Define.TournamentTextTrophyJp00;
			}
			else
			{
				textDescription00 = Bass3Define.TournamentTextEn00;
				textDescription01 = Bass3Define.TournamentTextEn01 + Bass3Define.TournamentNameEn[tournamentNum] + "!";
				textDescription02 = Bass3Define.TournamentTrophyTextEn00;
			}
        }
        else if (rank <= Bass3Define.TournamentRank5)
        {
			mTrophyIcon.SetSprite("trophy_icon_m_gold");
			getCoinNum = Bass3Define.TournamentRewardCoin[1];
			trophyType = GameManager.TrophyType.Gold;
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				textDescription00 = Bass3Define.TournamentTextJp00;
				textDescription01 = Bass3Define.TournamentNameJp[tournamentNum] + Bass3Define.TournamentTextJp02;
				textDescription02 = Bass3Define.TournamentTextTrophyJp00;
			}
			else
			{
				textDescription00 = Bass3Define.TournamentTextEn00;
				textDescription01 = Bass3Define.TournamentTextEn02 + Bass3Define.TournamentNameEn[tournamentNum] + "!";
				textDescription02 = Bass3Define.TournamentTrophyTextEn00;
			}
        }
        else if (rank <= Bass3Define.TournamentRank20)
        {
			mTrophyIcon.SetSprite("trophy_icon_m_silver");
			getCoinNum = Bass3Define.TournamentRewardCoin[2];
			trophyType = GameManager.TrophyType.Silver;
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				textDescription00 = Bass3Define.TournamentTextJp00;
				textDescription01 = Bass3Define.TournamentNameJp[tournamentNum] + Bass3Define.TournamentTextJp03;
				textDescription02 = Bass3Define.TournamentTextTrophyJp01;
			}
			else
			{
				textDescription00 = Bass3Define.TournamentTextEn00;
				textDescription01 = Bass3Define.TournamentTextEn02 + Bass3Define.TournamentNameEn[tournamentNum] + "!";
				textDescription02 = Bass3Define.TournamentTrophyTextEn01;
			}
        }
        else if (rank <= Bass3Define.TournamentRank100)
        {
			// Both lower bands share the bronze icon and Boronze type; only the coin index and
			// texts differ.
			mTrophyIcon.SetSprite("trophy_icon_m_bronze");
			getCoinNum = Bass3Define.TournamentRewardCoin[3];
			trophyType = GameManager.TrophyType.Boronze;
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				textDescription00 = Bass3Define.TournamentTextJp05;
				textDescription01 = Bass3Define.TournamentNameJp[tournamentNum] + Bass3Define.TournamentTextJp04;
				textDescription02 = Bass3Define.TournamentTextTrophyJp02;
			}
			else
			{
				textDescription00 = Bass3Define.TournamentTextEn03;
				textDescription01 = Bass3Define.TournamentTextEn02 + Bass3Define.TournamentNameEn[tournamentNum] + "!";
				textDescription02 = Bass3Define.TournamentTrophyTextEn02;
			}
        }
        else if (rank > Bass3Define.TournamentRank100)
        {
			// Beyond the last bound the first line is left empty, and the text used as the
			// previous band's first line moves to the second line.
			mTrophyIcon.SetSprite("trophy_icon_m_bronze");
			getCoinNum = Bass3Define.TournamentRewardCoin[4];
			trophyType = GameManager.TrophyType.Boronze;
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				textDescription00 = string.Empty;
				textDescription01 = Bass3Define.TournamentTextJp05;
				textDescription02 = Bass3Define.TournamentTextTrophyJp02;
			}
			else
			{
				textDescription00 = string.Empty;
				textDescription01 = Bass3Define.TournamentTextEn03;
				textDescription02 = Bass3Define.TournamentTrophyTextEn02;
			}
        }

		mDescription00.text = textDescription00;
		mDescription01.text = textDescription01;
		mDescription02.text = textDescription02;
		
		//トロフィーの獲得数を加算する
	    Singleton<GameManager>.Instance.addTrophyNum(trophyType, tournamentNum);

		string temp = "×";
		mReward.text = temp + getCoinNum.ToString();
		
		//プレイヤーの所持金を増やす
		Singleton<GameManager>.Instance.AddPlayerMoney(getCoinNum);

		//AcquisitionCoinRace 獲得したコインを日別で集計してそれをNCMBに送信
		if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.AcquisitionCoinRace)
		{
			//獲得コインイベントにおいて、トーナメントの開始日に挿入される日数がイベント日数のどこに挿入されているのか数える
			bool tournamentDayFlag = false;
			int days = 0;
			// Walks each event day offset from the start day, turning it into a slot within a
			// cycle of TournamentNum days plus a cycle count. With a start day of 9 and
			// TournamentNum of 7, offset 0 gives slot 2 and cycle 1. The loop stops at the first
			// day whose slot equals tournamentNum and whose cycle equals the score divided by
			// FishNumIndexSort.
			for(int i = 0; i < Bass3Define.EventHoldingPeriodCul; i++)
			{
				//何曜日かを求める
				int num = (Singleton<GameManager>.Instance.getStartEventDay() + days) % Bass3Define.TournamentNum;
				if(num >= Bass3Define.TournamentNum)
				{
					num = 0;
				}

				//魚種の週を求める
				int fishWeek = (Singleton<GameManager>.Instance.getStartEventDay() + days) / Bass3Define.TournamentNum;
				// The int cast truncates, so a score of 2.5 times FishNumIndexSort gives 2.
				int fishNumIndex = (int)(Singleton<GameManager>.Instance.getTournamentRankingScore(tournamentNum) / Bass3Define.FishNumIndexSort);
				//トーナメントの曜日と魚種の週が一致するか
				if(num == tournamentNum && fishWeek == fishNumIndex)
				{
					tournamentDayFlag = true;
					break;
				}
				days++;
			}
		
			//挿入された日だとしたら集計して送信する記録する。
			if(tournamentDayFlag)
				{
					// Only when a matching day was found are the coins added to the event tally,
					// sent and then saved.
					Singleton<GameManager>.Instance.AddEventData00(getCoinNum);
					Singleton<NCMBEventManager>.Instance.SendEventData();
					Singleton<GameManager>.Instance.Save();
				}
		}

		//ボタンとシェアの表示
		mOkButton.SetActive(true);
		mShareButton.SetActive(true);
		mShareLogo.SetActive(false);
		
		//お別れとして集計して問題がなければ送信を行っている
		Singleton<NCMBEventManager>.Instance.SetProfileData(false);
		//GA
		GoogleAnalyticsV3.instance.LogEvent("TournamentReward", Bass3Define.TournamentNameEn[tournamentNum], "Label", 0);
	}
	
    /// <summary>
    /// Run as a coroutine; WaitForSeconds counts scaled time, unlike the filter tween, which
    /// ignores the time scale.
    /// </summary>
    private IEnumerator TouchShareButton()
    {
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		
		//ボタンとシェアの表示
		mShareButton.SetActive(false);
		mShareLogo.SetActive(true);
		mOkButton.SetActive(false);
		
		//シェアする
		Singleton<GameManager>.Instance.ShareAction();
		
		//2秒後　画面を閉じる
		yield return new WaitForSeconds(2.0f);
		// After the wait the buttons return to their default state before the window and filter
		// are hidden.
		mShareButton.SetActive(false);
		mShareLogo.SetActive(false);
		mOkButton.SetActive(true);
		mFilter.SetActive(false);
		mParent.SetActive(false);
    }


	//*--------*--------* フィルターの操作系 *--------*--------*
    public void closeRewardWindow()
	{
        //フィルタを削除
        mFilter.SetActive(false);
        // Hides the window without touching the button states, which openRewardWindow sets again.
        mParent.SetActive(false);
	}
	//時間による線形補間を設定　時間は持続時間プロパティで決定
	//持続時間は、フェードインとフェードアウトの2つのプロパティを持ちます
	//また、値の最大値と最小値を決められます
	//今回は最小値を０、最大値をコンストにしてます
	//尚、毎フレームフィルタのMaterialを呼ばないと色は変化しません
	private void UpdateFade(float alpha)
	{
		// Renderer.material gives this renderer its own material instance, so only this filter's
		// alpha changes; red, green and blue are kept.
		var material = mFilter.GetComponent<Renderer>().material;
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
	//ActiveをTrueにして補間を開始
	public  void OpenFilter(){
		Hashtable hashTable = new Hashtable();
		// Tweens the filter alpha from 0 to FilterAlphaRate, calling UpdateFade with each value.
		// Time 0 ends it at once, and ignoretimescale lets it run while the game is paused.
		hashTable.Add("from", 0.0f);
		hashTable.Add("to", Bass3Define.FilterAlphaRate);
		hashTable.Add("time", 0.0f);
		hashTable.Add("ignoretimescale", true);
		hashTable.Add("oncompletetarget", gameObject);
		hashTable.Add("onupdate", "UpdateFade");
		hashTable.Add("oncomplete", "CompleteFadeOut");
		iTween.ValueTo(gameObject, hashTable);
		mFilter.SetActive(true);
    }
    //*--------*--------* -------------------- *--------*--------*
}
