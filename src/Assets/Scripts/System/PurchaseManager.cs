/*
 * Runs in-app purchases through Unity IAP. Start registers the six coin packs as consumables and
 * Upgrade as non-consumable, using each enum name as its product ID. The Buy methods start a
 * purchase, and the store answers through the IStoreListener callbacks. ProcessPurchase first
 * hands the product to any PurchaseInfo registered for that ID, grants the coins or upgrade itself
 * only when none was registered, and then sends a purchase record through NCMBEventManager.
 * mIsPurchasing allows one purchase at a time and is cleared in ProcessPurchase or
 * OnPurchaseFailed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

/// <summary>
/// 課金マネージャー (Unity IAP)
/// </summary>
public class PurchaseManager : Singleton<PurchaseManager>, IStoreListener
{
	// 商品の番号 (NCMBEventManager.SetPurchaseRecord の coinType と同じ並び: 0～5 がコイン、6 がアップグレード)
	public enum ItemListIndex
	{
		/// <summary>
		/// The order matters. For coins the value indexes Bass3Define.BayCoinList, and it is also
		/// the number sent as the purchase record.
		/// </summary>
		Coin1000 = 0,
		Coin3300,
		Coin5750,
		Coin12000,
		Coin39000,
		Coin84000,
		Upgrade,
		/// <summary>
		/// Num is the product count. It serves as the loop bound and as the not-found result of
		/// getItemListIndex.
		/// </summary>
		Num
	}

	private IStoreController		mStoreController;			// ストア
	private IExtensionProvider		mStoreExtensionProvider;	// ストア別の機能 (iOSのリストア)
	private List<PurchaseInfo>		mPurchaseInfoList = new List<PurchaseInfo>();	// 購入情報の登録先
	private bool					mIsPurchasing = false;		// 購入処理中

	void Awake()
	{
		// Any copy other than the singleton instance destroys itself, and the surviving one is
		// kept across scene loads.
		if( this != Instance )
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if( mStoreController == null )
		{
			InitializePurchasing();
		}
	}

	//-------------------------------------------------
	// 初期化
	//-------------------------------------------------
	private void InitializePurchasing()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for( int i = 0; i < (int)ItemListIndex.Num; i++ )
		{
			ItemListIndex index = (ItemListIndex)i;
			// アップグレードは買い切り、コインは消費型
			builder.AddProduct(getProductID(index), index == ItemListIndex.Upgrade ? ProductType.NonConsumable : ProductType.Consumable);
		}
		// Initialization finishes asynchronously. Until OnInitialized stores the controller and
		// extensions, IsInitialized is false and purchases and restores are refused.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return mStoreController != null && mStoreExtensionProvider != null;
	}

	// 商品ID: ソースにストアの商品IDが無いので ItemListIndex の名前をそのまま使う
	private static string getProductID(ItemListIndex index)
	{
		return index.ToString();
	}

	private static bool getItemListIndex(string productID, out ItemListIndex index)
	{
		// Searches linearly over all product IDs. An unknown ID yields Num and false, so
		// ProcessPurchase grants and records nothing for it.
		for( int i = 0; i < (int)ItemListIndex.Num; i++ )
		{
			if( getProductID((ItemListIndex)i) == productID )
			{
				index = (ItemListIndex)i;
				return true;
			}
		}
		index = ItemListIndex.Num;
		return false;
	}

	//-------------------------------------------------
	// 購入情報の登録
	//-------------------------------------------------
	public void RegisterPurchaseInfo(PurchaseInfo info)
	{
		// Duplicates are ignored, so one PurchaseInfo is not called twice for the same purchase.
		if( !mPurchaseInfoList.Contains(info) )
		{
			mPurchaseInfoList.Add(info);
		}
	}

	public void UnregisterPurchaseInfo(PurchaseInfo info)
	{
		mPurchaseInfoList.Remove(info);
	}

	//-------------------------------------------------
	// 購入
	//-------------------------------------------------
	public void StartPurchase(PurchaseInfo info)
	{
		// info.ProductID has to be one of the registered enum names. Otherwise WithID finds no
		// product, and BuyProductID logs and returns.
		BuyProductID(info.ProductID);
	}

	public void BuyCoin1000()
	{
		BuyProductID(getProductID(ItemListIndex.Coin1000));
	}

	public void BuyCoin3300()
	{
		BuyProductID(getProductID(ItemListIndex.Coin3300));
	}

	public void BuyCoin5750()
	{
		BuyProductID(getProductID(ItemListIndex.Coin5750));
	}

	public void BuyCoin12000()
	{
		BuyProductID(getProductID(ItemListIndex.Coin12000));
	}

	public void BuyCoin39000()
	{
		BuyProductID(getProductID(ItemListIndex.Coin39000));
	}

	public void BuyCoin84000()
	{
		BuyProductID(getProductID(ItemListIndex.Coin84000));
	}

	public void BuyUpgrade()
	{
		BuyProductID(getProductID(ItemListIndex.Upgrade));
	}

	private void BuyProductID(string productID)
	{
		if( !IsInitialized() )
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
			return;
		}
		// 購入処理中は受け付けない
		if( mIsPurchasing )
		{
			return;
		}

		Product product = mStoreController.products.WithID(productID);
		if( product == null || !product.availableToPurchase )
		{
			Debug.Log("BuyProductID FAIL. Not purchasing product, either is not found or is not available for purchase : " + productID);
			return;
		}

		// Set before InitiatePurchase, so a second request made while the store dialog is open is
		// ignored until ProcessPurchase or OnPurchaseFailed clears the flag.
		mIsPurchasing = true;
		mStoreController.InitiatePurchase(product);
	}

	//-------------------------------------------------
	// リストア
	//-------------------------------------------------
	public void StartRestore()
	{
		if( !IsInitialized() )
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Only Apple stores get an explicit restore request here. Its callback receives only a
		// success flag.
		if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer )
		{
			IAppleExtensions apple = mStoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions(OnRestoreTransactions);
		}
		else
		{
			// iOS以外は初期化時にストアが買い切り商品を戻すので、ここでは何もしない
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			// Reporting false closes an open restore window instead of leaving it waiting.
			OnRestoreTransactions(false);
		}
	}

	// リストアの結果 (戻った商品は ProcessPurchase に届く)
	private void OnRestoreTransactions(bool result)
	{
		Debug.Log("RestorePurchases continuing: " + result);

		// The window is looked up in the loaded scenes. With none open, the result is only logged.
		RestorePurchasesWindow window = FindObjectOfType<RestorePurchasesWindow>();
		if( window == null )
		{
			return;
		}
		if( result )
		{
			window.Complete();
		}
		else
		{
			window.Close();
		}
	}

	//-------------------------------------------------
	// IStoreListener
	//-------------------------------------------------
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		mStoreController = controller;
		mStoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Cleared on every delivery, including deliveries that BuyProductID did not start, such as
		// restored products.
		mIsPurchasing = false;

		string productID = e.purchasedProduct.definition.id;
		Debug.Log("ProcessPurchase: PASS. Product: " + productID);

		// PurchaseInfo で登録された商品は登録元のコールバックで処理する
		bool isRegistered = false;
		// Iterates over a copy, so OnPurchased may register or unregister entries without breaking
		// the loop. Every entry with a matching ID is called, not only the first.
		foreach( PurchaseInfo info in mPurchaseInfoList.ToArray() )
		{
			if( info != null && info.ProductID == productID )
			{
				info.OnPurchased();
				isRegistered = true;
			}
		}

		ItemListIndex index;
		if( getItemListIndex(productID, out index) )
		{
			// Registered handlers take over the granting, but the purchase record is sent in both
			// cases.
			if( !isRegistered )
			{
				OnPurchasedItem(index);
			}
			SetPurchaseRecord(index);
		}

		// Complete tells Unity IAP the purchase is finished, so the store does not deliver it
		// again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// 購入されていないので何も増やさない
		mIsPurchasing = false;
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
	}

	//-------------------------------------------------
	// 購入された商品の反映
	//-------------------------------------------------
	private void OnPurchasedItem(ItemListIndex index)
	{
		if( index == ItemListIndex.Upgrade )
		{
			// アップグレード済みなら何もしない (リストアで再度届いた時)
			if( Singleton<GameManager>.Instance.PlayerData.BuyUpgrade )
			{
				return;
			}
			// When the upgrade screen exists, it applies the upgrade and shows its done window.
			// Otherwise the flag is set and saved here.
			if( Singleton<UpgradeGUI>.IsCreateAlive )
			{
				Singleton<UpgradeGUI>.Instance.Upgrade();
				Singleton<UpgradeGUI>.Instance.OpenDoneUpgradeWindow();
			}
			else
			{
				Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = true;
				Singleton<GameManager>.Instance.Save();
			}
			return;
		}

		// The coin amount comes from BayCoinList at the product's index, so that list must follow
		// the order of the first six enum entries.
		int coin = Bass3Define.BayCoinList[(int)index];
		Singleton<GameManager>.Instance.AddPlayerMoney(coin);

		if( Singleton<CoinWindowGUI>.IsCreateAlive )
		{
			// 購入完了ウィンドウ (広告オフ、セーブ、クラウド保存も行う)
			Singleton<CoinWindowGUI>.Instance.OpenBuyWindow(coin);
		}
		else
		{
			// 課金コインで広告をオフにする
			Singleton<GameManager>.Instance.IsBuyCoin = true;
			Singleton<GameManager>.Instance.Save();
		}
	}

	// 決済記録をクラウドへ送る
	private void SetPurchaseRecord(ItemListIndex index)
	{
		// Without the network manager or a reachable network, no record is sent, and nothing here
		// retries it later.
		if( !Singleton<NCMBEventManager>.IsCreateAlive || !Singleton<NCMBEventManager>.Instance.IsReachableNetwork() )
		{
			return;
		}
		// 通信中+1 (SetPurchaseRecord の終わりで-1)
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(1);
		Singleton<NCMBEventManager>.Instance.SetPurchaseRecord((int)index);
	}
}
