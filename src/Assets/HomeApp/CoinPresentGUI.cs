/*
 * Shows a one-time coin gift when the GameManager reports either a gift for all players or a
 * personal gift, checking the all-player gift first. OnEnable reads the encoded gift value from
 * PlayerData and splits it into a message number, which picks the description text, and a coin
 * count. A release gift whose RemainReleaseTime has reached mRewardDays is dropped without paying.
 * Closing the window clears the matching flag, credits the coins and saves, and a dark filter is
 * shown behind the window while it is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinPresentGUI : MonoBehaviour
{
	/// <summary>
	/// Message numbers start at 1, so ReleasePresent is 3; a message number of 0 keeps the current
	/// description text.
	/// </summary>
	public enum ItemListIndex
	{
		OperationPresent = 1,
		Apology,
		ReleasePresent,
	}

	[SerializeField]
	private Text mCoinText;

	[SerializeField]
	private AutoTextSetter mDescription;

	[SerializeField]
	private GameObject mFilter;

	/// <summary>
	/// Set to false for the all-player gift and true for the personal gift, and used to decide
	/// which GameManager flag is cleared afterward.
	/// </summary>
	private bool	mCoinPresentFlag;			//全員プレゼントか個人プレゼントか

	/// <summary>
	/// Filled in OnEnable and paid out only by CloseCoinPresentWindow, so closing by another route
	/// grants nothing.
	/// </summary>
	private int coinNum;

	// [保管時間]
	[SerializeField]
	private int mRewardDays;			//運営からの保管期間


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	//暗幕を出す
	public void OpenFilter()
	{
		// from and to are the same alpha and time is zero, so the tween ends at once and only
		// calls UpdateFade and CompleteFadeOut on this object.
		Hashtable param = new Hashtable();
		param.Add("from", Bass3Define.FilterAlphaRate);
		param.Add("to", Bass3Define.FilterAlphaRate);
		param.Add("time", 0.0f);
		param.Add("ignoretimescale", true);
		param.Add("oncompletetarget", this.gameObject);
		param.Add("onupdate", "UpdateFade");
		param.Add("oncomplete", "CompleteFadeOut");

		iTween.ValueTo(this.gameObject, param);
		mFilter.SetActive(true);
	}

	//暗幕を出す(暗幕を出して終了するまでのイベントとして扱われる)
	private void UpdateFade(float alpha)
	{
		Color alphaColor = mFilter.GetComponent<Renderer>().material.color;
		alphaColor.a = 0f;
		mFilter.GetComponent<Renderer>().material.color = alphaColor;
	}

	public void closeFilter()
	{
		mFilter.SetActive(false);
	}

	
	void OnEnable()
	{

		// The gift value is split by two Bass3Define constants: the quotient by CoinPresentMessage
		// gives messageNum, and the remainder by CoinPresentNum, times 100, gives the coins. If
		// both constants were 100, a value of 305 would give message 3 and 500 coins.
		int message = 0;
		coinNum = 0;

		//お知らせボードボタンを押すと
		//まず、全員プレゼントのポイント数を取得
		if (Singleton<GameManager>.Instance.AllCoinPresentFlag == true)
		{
			message = Singleton<GameManager>.Instance.PlayerData.AllCoinPresent;
			mCoinPresentFlag = false;
		}
		else if (Singleton<GameManager>.Instance.PersonCoinPresentFlag == true)
		{
			message = Singleton<GameManager>.Instance.PlayerData.PersonCoinPresent;
			mCoinPresentFlag = true;
		}
		else
		{
			//全員、個人プレゼントが存在してなかったら閉じる
			gameObject.SetActive(false);
			return;
		}

		//文章を受け取る
		int messageNum = message / Bass3Define.CoinPresentMessage;
		//余りを100倍してコインの数として扱う
		coinNum = (message % Bass3Define.CoinPresentNum) * 100;


		//リリース記念プレゼント時
		if(messageNum == (int)ItemListIndex.ReleasePresent)
		{
			// An expired release gift clears its source flag and CoinPresentFlag and closes the
			// window without adding coins.
			if(Singleton<NCMBEventManager>.Instance.RemainReleaseTime >= mRewardDays)
			{
				if(mCoinPresentFlag == false)
				{
					Singleton<GameManager>.Instance.AllCoinPresentFlag = false;
				}
				else
				{
					Singleton<GameManager>.Instance.PersonCoinPresentFlag = false;
				}
				gameObject.SetActive(false);
				Singleton<GameManager>.Instance.CoinPresentFlag = false;
				return;
			}
		}

		//暗幕を出す
		OpenFilter();

		//コインの数
		mCoinText.text = (coinNum).ToString() + "coin";

		//message=0の時はデスクリプションを更新しない
		if (messageNum != 0)
		{
			// "D2" pads the number to two digits, so message 3 loads
			// "common/coin_present_text_03".
			mDescription.setTextFileName("common/coin_present_text_" + messageNum.ToString("D2"));
		}
	}

	//閉じるボタンを押したときの処理
	void CloseCoinPresentWindow()
	{
		closeFilter();
		if (mCoinPresentFlag == false)
		{
			Singleton<GameManager>.Instance.AllCoinPresentFlag = false;
		}
		else
		{
			Singleton<GameManager>.Instance.PersonCoinPresentFlag = false;
		}

		// Coins are added before the window is hidden and the game is saved, so the credited
		// amount is saved together with the cleared flags.
		Singleton<GameManager>.Instance.AddPlayerMoney(coinNum);
		gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CoinPresentFlag = false;
		Singleton<GameManager>.Instance.Save();
	}

}
