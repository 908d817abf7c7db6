/*
 * Runs the home screen coin shop window as a scene singleton. A coin button stores which pack was
 * touched in mTouchID and starts a coroutine that waits for the cloud connection check and then
 * asks PurchaseManager to buy that pack. OpenBuyWindow shows the purchase result text and, on the
 * first coin purchase, a note that ads are turned off, then saves the game locally and to the
 * cloud. Update turns the pack buttons' colliders on or off each frame depending on whether the
 * result window or the back-key window is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinWindowGUI : Singleton<CoinWindowGUI>
{
	//-------------------------------------------------
	//ローカル変数
	//-------------------------------------------------
	private bool	mIsOpenBuyWindowFlag;				//コインの購入ウィンドウを開いているか

	[SerializeField]
	private string mUrlName;
	[SerializeField]
	private GameObject mGUI;
	[SerializeField]
	private GameObject mFilter;
	[SerializeField]
	private tk2dSprite mlawButton;
	[SerializeField]
	private tk2dSprite mAdvertisementOffText;
	[SerializeField]
	private GameObject mBuyWindowFilter;
	[SerializeField]
	private GameObject mBuyWindowGUI;
	[SerializeField]
	private Text mDescriptionText;	//ウィンドウ説明文
	[SerializeField]
	private BoxCollider[] mBoxCollider;
	[SerializeField]
	private BoxCollider mBuyButtonBoxCollider;

	/// <summary>
	/// Written by the touchCoinButton methods just before the purchase coroutine starts, which
	/// reads it once the connection wait is over.
	/// </summary>
	private PurchaseManager.ItemListIndex	mTouchID;	//押したコインの番号

	//-------------------------------------------------
	//MonoBehaviourパブリック関数
	//-------------------------------------------------
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		//コインの購入ウィンドウを開こうとした時も通さないようにする
		if (mIsOpenBuyWindowFlag || Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
		{
			// Reapplied every frame, so closing either window lets the pack buttons take touches
			// again on the next frame.
			for(int i = 0; i < mBoxCollider.Length; i++)
			{
				mBoxCollider[i].enabled = false;
			}
		}
		else
		{
			for (int i = 0; i < mBoxCollider.Length; i++)
			{
				mBoxCollider[i].enabled = true;
			}
		}
		//バックキーウィンドウが表示状態なら通さない
		if (Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
		{
			// The buy button's collider is blocked only by the back-key window, not by the
			// purchase result window.
			mBuyButtonBoxCollider.enabled = false;
		}
		else
		{
			mBuyButtonBoxCollider.enabled = true;
		}

	}

	private IEnumerator CheckConnectNifty_BuyCoin()
	{
		//通信中の間は待機
		while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
		{
			// Waits one frame at a time until NCMBEventManager stops syncing, so the checks below
			// see the result of the check just started.
			yield return null;
		}

		//ローカルでの前回のＧＰ課金の時してなかったら、Niftymと同期とれているか確認する
		if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade == false && !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
		{
			// Error number 2 opens error window 0, and 1 opens error window 18; in every case the
			// purchase is abandoned.
			if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
			{
				//アプリ終了
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow(0);
			}
			else if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
			{
				//アプリ更新
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow(18);
			}
			yield break;
		}

		// Each pack maps to its own PurchaseManager call, and any other value buys nothing.
		switch (mTouchID)
		{
			case PurchaseManager.ItemListIndex.Coin1000:
				PurchaseManager.Instance.BuyCoin1000();
				break;
			case PurchaseManager.ItemListIndex.Coin3300:
				PurchaseManager.Instance.BuyCoin3300();
				break;
			case PurchaseManager.ItemListIndex.Coin5750:
				PurchaseManager.Instance.BuyCoin5750();
				break;
			case PurchaseManager.ItemListIndex.Coin12000:
				PurchaseManager.Instance.BuyCoin12000();
				break;
			case PurchaseManager.ItemListIndex.Coin39000:
				PurchaseManager.Instance.BuyCoin39000();
				break;
			case PurchaseManager.ItemListIndex.Coin84000:
				PurchaseManager.Instance.BuyCoin84000();
				break;
			default:
				break;
		}
	}


	//-------------------------------------------------
	//ボタンのイベント
	//-------------------------------------------------
	void CheckConnectNifty()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
		// Started by name as a string, so it can also be stopped by that name; each touch starts a
		// new run, even while an earlier one is still waiting.
		StartCoroutine("CheckConnectNifty_BuyCoin");
	}

	void touchCoinButton1000()
	{ 
		mTouchID = PurchaseManager.ItemListIndex.Coin1000;
		CheckConnectNifty();
	}

	void touchCoinButton3300()
	{
		mTouchID = PurchaseManager.ItemListIndex.Coin3300;
		CheckConnectNifty();
	}

	void touchCoinButton5750()
	{
		mTouchID = PurchaseManager.ItemListIndex.Coin5750;
		CheckConnectNifty();
	}

	void touchCoinButton12000()
	{
		mTouchID = PurchaseManager.ItemListIndex.Coin12000;
		CheckConnectNifty();
	}

	void touchCoinButton39000()
	{
		mTouchID = PurchaseManager.ItemListIndex.Coin39000;
		CheckConnectNifty();
	}

	void touchCoinButton84000()
	{
		mTouchID = PurchaseManager.ItemListIndex.Coin84000;
		CheckConnectNifty();
	}

	//-------------------------------------------------
	//ホームのウィンドウ
	//-------------------------------------------------
	//ウィンドウ開く
	public void PushDisplay()
	{
		// Opens mUrlName in the external browser, set in the inspector.
		Application.OpenURL(mUrlName);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	
	void OpenCoinWindow()
	{
		// The filter is turned on before the window so it sits behind the window's content.
		OpenFilter();
		mGUI.SetActive(true);


		//日本語以外ならLawButtonを表示させない
		if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
			mlawButton.gameObject.SetActive(false);
		else
			mlawButton.gameObject.SetActive(true);

		//コイン購入していない時はon
		if (!Singleton<GameManager>.Instance.IsBuyCoin)
			mAdvertisementOffText.gameObject.SetActive(true);
		else
			mAdvertisementOffText.gameObject.SetActive(false);

		// Profile data is requested only while ProfileId is null.
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null)
		{
			Singleton<NCMBEventManager>.Instance.SetProfileData();
		}
		//決定音
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		GoogleAnalyticsV3.instance.LogEvent("WindowOpen", "CoinWindow", "Label", 0);
	}

	//ウィンドウを閉じる
	void CloseCoinWindow()
	{
		CloseFilter();
		mGUI.SetActive(false);
		//決定音
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
	}


	//-------------------------------------------------
	//　板を見えなくする(イベント)
	//-------------------------------------------------
	public void CloseFilter()
	{
		mFilter.SetActive(false);
	}
	// 不透明(イベント)
	private void UpdateFade(float alpha)
	{

	}

	//-------------------------------------------------
	//　板を見えるようにする
	//-------------------------------------------------
	public void OpenFilter()
	{
		mFilter.SetActive(true);
	}

	//-------------------------------------------------
	//　購入時ウィンドウ　板を見えなくする
	//-------------------------------------------------
	public void CloseBuyWindowFilter()
	{
		mBuyWindowFilter.SetActive(false);
	}


	// 不透明(イベント)
	private void UpdateBuyWindowFade(float alpha)
	{

		// Applies the tweened alpha to the buy window filter's material, so an alpha of 0.5 leaves
		// the filter half transparent.
		Color alphaColor = mBuyWindowFilter.GetComponent<Renderer>().material.color;
		alphaColor.a = alpha;
		mBuyWindowFilter.GetComponent<Renderer>().material.color = alphaColor;
	}

	//-------------------------------------------------
	//　購入時ウィンドウ　板を見えるようにする
	//-------------------------------------------------
	public void OpenBuyWindowFilter()
	{

		mBuyWindowFilter.SetActive(true);
	}

	//-------------------------------------------------
	//　購入ウィンドウを開く
	//-------------------------------------------------
	public void OpenBuyWindow(int buyCoinNum)
	{
		// While set, Update keeps every pack button collider off until CloseBuyWindow clears it.
		mIsOpenBuyWindowFlag = true;
		OpenBuyWindowFilter();
		mBuyWindowGUI.SetActive(true);

		// The extra ads text is added only on the first coin purchase, and IsBuyCoin is then set
		// so later purchases show just the amount line.
		if (!Singleton<GameManager>.Instance.IsBuyCoin)
		{
			// (課金済みじゃない)

			//その後、広告もオフにするかを文章として記載する
			if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
			{
				//ウィンドウ説明文（英語）
				TextAsset cAdsDisScriptEn = Resources.Load("Text/en/common/ads_disappear") as TextAsset;
				// English example for 1000 coins: BuyCoinText_En_00, then "1000", then
				// BuyCoinText_En_01, then the ads_disappear text from Resources.
				mDescriptionText.text = Bass3Define.BuyCoinText_En_00 + buyCoinNum.ToString() + Bass3Define.BuyCoinText_En_01;
				//広告を行わないスクリプトをエンリッシュで載せておく
				mDescriptionText.text += cAdsDisScriptEn.text;
			}
			else
			{
				//ウィンドウ説明文（日本）
				TextAsset cAdsDisScriptJp = Resources.Load("Text/jp/common/ads_disappear") as TextAsset;
				// The Japanese text puts the number first and then BuyCoinText_Jp.
				mDescriptionText.text = buyCoinNum.ToString() + Bass3Define.BuyCoinText_Jp;
				//	ウィンドウ説明文（日本）
				mDescriptionText.text += cAdsDisScriptJp.text;
			}

			//課金コインで広告をオフに出来るように
			if (Singleton<GameManager>.Instance.IsBuyCoin == false)
				Singleton<GameManager>.Instance.IsBuyCoin = true;

			//広告をオフにできるチラシを閉じる
			mAdvertisementOffText.gameObject.SetActive(false);
		}
		else
		{
			//ウィンドウ説明文（英語）
			if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
			{
				mDescriptionText.text = Bass3Define.BuyCoinText_En_00 + buyCoinNum.ToString() + Bass3Define.BuyCoinText_En_01;
			}
			else
			{
				//	ウィンドウ説明文（日本）
				mDescriptionText.text = buyCoinNum.ToString() + Bass3Define.BuyCoinText_Jp;
			}
		}

		//	課金されたらローカルセーブ
		Singleton<GameManager>.Instance.Save();
		// The analytics label uses the English suffix in every language, so the event names are
		// the same in all languages.
		GoogleAnalyticsV3.instance.LogEvent("Purchase", buyCoinNum.ToString() + Bass3Define.BuyCoinText_En_01, "Label", 0);
		// Runs after the local save, so the IsBuyCoin change above is already stored locally.
		Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
	}

	//-------------------------------------------------
	//　購入ウィンドウを閉じる
	//-------------------------------------------------
	public void CloseBuyWindow()
	{
		// Clearing the flag lets Update turn the pack buttons back on next frame; the ads note is
		// hidden whether or not it was showing.
		mIsOpenBuyWindowFlag = false;
		CloseBuyWindowFilter();
		mBuyWindowGUI.SetActive(false);
		//広告オフチラシを消して終了する
		mAdvertisementOffText.gameObject.SetActive(false);
	}
}
