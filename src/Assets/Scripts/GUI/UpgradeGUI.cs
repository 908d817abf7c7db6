/*
 * Runs the upgrade purchase dialogs. Opening shows a dark filter and the confirmation window. The
 * Yes button starts a Nifty connection check, and CheckConnectNifty_BuyUpgrade waits for syncing
 * to end before showing a network error or handing off to PurchaseManager.BuyUpgrade. Upgrade
 * grants coins, sets BuyUpgrade and saves, and OpenDoneUpgradeWindow swaps to the done window. No
 * and OK close the windows and filter and clear GameManager.IsUpgradeWindowFlag.
 */
using UnityEngine;
using System.Collections;


	public class UpgradeGUI : Singleton<UpgradeGUI>
	{
		[SerializeField] GameObject mFilter;		//背景イメージ
		[SerializeField] GameObject mUpgrade;		//アップグレード画面
		[SerializeField] GameObject mDoneWindow;	//アップグレード完了画面
		[SerializeField] GameObject mUpgradeIcon;		//アップグレードアイテムのアイコン

		void Start ()
		{
			// The upgrade icon is shown only until BuyUpgrade is set. OpenDoneUpgradeWindow
			// repeats this test after a purchase.
			if(Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
			{
				mUpgradeIcon.SetActive(false);
			}
			else
			{
				mUpgradeIcon.SetActive(true);
			}
		}

		void Update () 
		{
			
		}


		//*********************//
		// 背景表示、非表示
		//*********************//
		public void OpenFilter () 
		{
			//黒帯を出現させる
			Hashtable securityHash = new Hashtable ();
			// From and to are the same value with zero time, so UpdateFade sets the filter alpha
			// straight to FilterAlphaRate rather than animating it.
			securityHash.Add ("from", Bass3Define.FilterAlphaRate);
			securityHash.Add ("to", Bass3Define.FilterAlphaRate);
			securityHash.Add ("time", 0.0f);

			// The tween uses real time, so it still runs when the time scale is zero.
			securityHash.Add ("ignoretimescale", true);
			securityHash.Add ("oncompletetarget", gameObject);
			securityHash.Add ("onupdate", "UpdateFade");
			securityHash.Add ("oncomplete", "CompleteFadeOut");
			
			iTween.ValueTo (gameObject, securityHash);
			
			//フェード終了を待たずに黒帯を表示する
			mFilter.SetActive (true);
		}

		//黒帯を非表示にする
		public void CloseFilter () 
		{
			mFilter.SetActive (false);
		}



		//*********************//
		// アップグレード
		//*********************//
		//アップグレード画面を開く
		public void OpenUpgradeWindow () 
		{
			//黒帯を表示する
			OpenFilter ();

			//アップグレード許可ウィンドウを表示する
			mUpgrade.SetActive (true);
			mDoneWindow.SetActive (false);

			//アップグレードウィンドウが開いていることを示すフラグを上げる
			Singleton<GameManager>.Instance.IsUpgradeWindowFlag = true;
		}

		//アップグレード許可ウィンドウを開く
		public void OpenUpgradeWindow_NoFlag()
		{
			//黒帯を表示する
			OpenFilter ();

			//アップグレード許可ウィンドウを表示する
			mUpgrade.SetActive (true);
			mDoneWindow.SetActive (false);
		}

		//背景のフェード中に呼ばれる
		void UpdateFade (float alpha)
		{
			// Called by the iTween above with the tweened alpha; only the alpha channel of the
			// filter's material color changes.
			Color col = mFilter.GetComponent<Renderer>().material.color;
			col.a = alpha;
			mFilter.GetComponent<Renderer>().material.color = col;
		}



		//アップグレード確認ウィンドウを開いた時の処理
		void TouchUpgradeButton () 
		{
			//タッチ音
			Singleton<SoundManager>.Instance.PlaySE ("seButton");

			//黒帯を表示する
			OpenFilter ();

			//アップグレード許可ウィンドウを表示する
			mUpgrade.SetActive (true);
			mDoneWindow.SetActive (false);
			
			//解析情報送信
			GoogleAnalyticsV3.instance.LogEvent ("WindowOpen", "Upgrade", "Label", 0);
		}


		//購入するボタンを押した時の処理
		void TouchYesButton () 
		{
			//タッチ音
			Singleton<SoundManager>.Instance.PlaySE ("seButton");

			//インターネット通信を行い、クラウドの設定を取ってくる
			Singleton<NCMBEventManager>.Instance.CheckConnectNifty ();
			//ネットワークの状態を確認してから購入処理へ進む
			StartCoroutine("CheckConnectNifty_BuyUpgrade");
		}

		IEnumerator CheckConnectNifty_BuyUpgrade()
		{

			// Polls once per frame until NCMBEventManager reports no sync in progress, so the
			// connection check started in TouchYesButton can finish first.
			while(Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
			{
				//同期を取っている時は何もしない
				yield return null;
			}


			//購入ようのネットワークフラグをチェックする
			if(!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade &&
			   !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
			{											
				// Error values 2 and 1 open different error windows. Any other value ends the
				// coroutine with no window and no purchase. A player who already has the upgrade
				// skips this check.
				if(Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
				{
					//エラーウィンドウを開いて終了
					Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ErrorGUI.ErrorNum.LANDING_BOAT_RANKING_ERROR_NUM, null);
				}
				else if(Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
				{
					Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ErrorGUI.ErrorNum.UPDATERIVALQUIT, null);			
				}
				yield break;
			}

			//購入処理へ送る
			PurchaseManager.Instance.BuyUpgrade();
		}

		//アップグレード確認ウィンドウを閉じた時の処理
		void TouchNoButton () 
		{
			//タッチ音
			Singleton<SoundManager>.Instance.PlaySE ("seCancel");

			//アップグレード確認ウィンドウを閉じる
			mUpgrade.SetActive (false);
			
			//黒帯を非表示にする
			CloseFilter ();
			
			//アップグレード確認ウィンドウを閉じたのでフラグを下げる
			Singleton<GameManager>.Instance.IsUpgradeWindowFlag = false;
		}
		
		//購入できました確認ウィンドウが閉じたときの処理
		void TouchOkButton () 
		{
			//タッチ音
			Singleton<SoundManager>.Instance.PlaySE ("seButton");
			
			//購入完了ウィンドウを閉じる
			mDoneWindow.SetActive (false);
			
			//黒帯を非表示にする
			CloseFilter ();

			//アップグレード確認ウィンドウを閉じたのでフラグを下げる
			Singleton<GameManager>.Instance.IsUpgradeWindowFlag = false;
			
			//モード選択処理実行中なら
			if (Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene()) 
			{
			}
		}
		
		//アップグレード処理
		public void Upgrade()
		{
			//所持金を増やす
			Singleton<GameManager>.Instance.AddPlayerMoney (Bass3Define.UpgradeCoin);

			//全機能解放フラグを上げる
			Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = true;
			
			//ゲーム情報保存
			Singleton<GameManager>.Instance.Save ();

		}
		
		
		//購入後、購入完了ウィンドウを開いた時の処理
		public void OpenDoneUpgradeWindow () 
		{
			//ウィンドウ切り替え
			mUpgrade.SetActive (false);
			mDoneWindow.SetActive (true);
			
			//解析情報送信
			GoogleAnalyticsV3.instance.LogEvent ("Purchase", "Upgrade", "Label", 0);

			// Hides the upgrade icon once BuyUpgrade has been set, for example by Upgrade.
			if(Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
			{
				mUpgradeIcon.SetActive(false);
			}
			else
			{
				mUpgradeIcon.SetActive(true);
			}
		}
	}
