/*
 * Shows the confirmation dialog for buying one boat and carries out the purchase. SettingDialogGUI
 * fills in the name, icon, price and three stat bars from the shop table for a boat number and
 * stores that number. PressPurchaseButton later reads the stored number to charge coins, unlock
 * and equip that boat, refresh the list screen and save. LateUpdate sets each bar's border to the
 * inverse of its bar's width scale every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/*-------------------------------------
 * BoatPurchaseDialogGUI
 * ボート購入時のダイアログ
 */

public class BoatPurchaseDialogGUI : MonoBehaviour
{
	/// <summary>
	/// Set by SettingDialogGUI. It indexes boatPrice and is cast to BoatManager.BoatType, so it
	/// must be set before the purchase button acts.
	/// </summary>
	int mCurrentIndex;										//現在表示している購入画面のボートの番号

	/// <summary>
	/// List screen that is refreshed after a successful purchase, so its rows show the new boat as
	/// equipped.
	/// </summary>
	[SerializeField] BoatPurchaseGUI	m_BoatPurchaseGUI;	//ボート購入画面
	[SerializeField] ShopInfoTbl		m_ShopInfoTbl;		//ショップ情報テーブル
	[SerializeField] AutoTextSetter		m_BoatName;			//ボート名
	[SerializeField] tk2dSprite			m_BoatIcon;			//ボートのアイコン
	[SerializeField] GameObject			m_SpeedBarMain;		//スピードの棒グラフ
	[SerializeField] GameObject			m_SpeedBarRight;	//スピードの棒グラフ(ボーダー)
	[SerializeField] GameObject			m_AccelBarMain;		//加速度の棒グラフ
	[SerializeField] GameObject			m_AccelBarRight;	//加速度の棒グラフ(ボーダー)
	[SerializeField] Text				m_Price;			//値段
	[SerializeField] GameObject			m_PurchaseEndDialog;//購入が完了したらの演出
	[SerializeField] GameObject			m_CoinShortageGUI;	//コイン不足時のダイアログ
	[SerializeField] tk2dSprite			m_PurchaseEndDialogBoatIcon;//購入が完了したら出る演出のボートのアイコン
	[SerializeField] AutoTextSetter		m_PurchaseEndDialogBoatName;//購入が完了したら出る演出のボートの名前
	[SerializeField] GameObject			m_SteeringBarMain;	//ステアリングの棒グラフ
	[SerializeField] GameObject			m_SteeringBarRight;	//ステアリングの棒グラフ(ボーダー)

    /// <summary>
    /// ダイアログを閉じる
    /// </summary>
	void CloaseBoatPurchseDialog()
	{
		// Closing plays the cancel sound. The purchase path deactivates the dialog itself instead
		// of calling this.
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		this.gameObject.SetActive(false);
	}

    /// <summary>
    /// ボート購入画面の情報をセットアップする
    /// </summary>
    /// <param name="index">ボートの番号</param>
	public void SettingDialogGUI(int index)
	{
		//ボートの情報をセットする
		//名前
		m_BoatName.setTextFileName("shop/boat_name_" + index.ToString("D2"),0);
		//値段
		m_Price.text = m_ShopInfoTbl.getShopInfo().boatPrice[index].ToString();
		//アイコン
		m_BoatIcon.SetSprite("boat_icon" + index.ToString("D2"));
		//棒グラフ
		m_SpeedBarMain .transform.localScale	= new Vector3(m_ShopInfoTbl.getShopInfo().speedParamScale[index],1f,1f);
		// Resource names use the two-digit D2 format, so boat 3 loads "shop/boat_name_03" and
		// sprite "boat_icon03". Each bar's X scale is taken as is from the table, and LateUpdate
		// derives the border scales from it.
		m_AccelBarMain .transform.localScale	= new Vector3(m_ShopInfoTbl.getShopInfo().accelParamScale[index],1f,1f);
		m_SteeringBarMain.transform.localScale	= new Vector3(m_ShopInfoTbl.getShopInfo().steeringParamScale[index],1f,1f);
		//ボートの番号をセットする
		mCurrentIndex = index;
	}

    /// <summary>
    /// 購入ボタンを押された時の処理
    /// </summary>
	void PressPurchaseButton()
	{
		//所持コインが値段以上かチェックする
		if(Singleton<GameManager>.Instance.PlayerMoney >= m_ShopInfoTbl.getShopInfo().boatPrice[mCurrentIndex] )
		{
			//コインを購入した値段分引く
			Singleton<GameManager>.Instance.AddPlayerMoney(-m_ShopInfoTbl.getShopInfo().boatPrice[mCurrentIndex]);
			//ボートを購入状態にする&装備しているボートを変更する
			Singleton<GameManager>.Instance.PlayerData.setBoatPurchased((BoatManager.BoatType)mCurrentIndex);
			// The boat is equipped right after unlocking because BoatPurchaseGUIUpdate and the
			// end-effect icon and name all read the equipped boat, which is now mCurrentIndex. The
			// check above uses >=, so exact money passes: 500 coins for a price of 500 leaves 0.
			Singleton<GameManager>.Instance.PlayerData.setEquipBoat((BoatManager.BoatType)mCurrentIndex);
			//ボート購入画面の各ボタンの更新処理
			m_BoatPurchaseGUI.BoatPurchaseGUIUpdate();
			//購入完了演出の中のアイコンと名前を設定する
			m_PurchaseEndDialogBoatIcon.SetSprite("boat_icon" + ((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat()).ToString("D2"));
			// The analytics label below uses the plain number, e.g. "Boat_3", without the
			// two-digit padding used in these resource names.
			m_PurchaseEndDialogBoatName.setTextFileName("shop/boat_name_" + ((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat()).ToString("D2"),0);
			//購入完了演出を表示する
			m_PurchaseEndDialog.SetActive(true);
			//セーブする
			Singleton<GameManager>.Instance.Save();
			//SEを鳴らす
			Singleton<SoundManager>.Instance.PlaySE("seButton");
			//Googleアナリティクスの情報を送る
			GoogleAnalyticsV3.instance.LogEvent( "BuyItem", "Boat_" + ((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat()).ToString() , "Label", 0 );

			// Runs after the local Save. On both branches the dialog deactivates itself at the
			// end, so the end effect or the shortage dialog is left on screen by itself.
			Singleton<GameManager>.Instance.SetCloudData_SaveConnect ();
		}
		else
		{
			//コインが足りないときのダイアログを表示する
			m_CoinShortageGUI.SetActive(true);
			//SEを鳴らす
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
		//ダイアログを閉じる
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// ボーダーの棒グラフの更新処理
	/// </summary>
	void LateUpdate()
	{
		//棒グラフの横の長さとX方向の拡縮をあわせる為の計算をする
		float speedScale = 1f / m_SpeedBarMain.transform.localScale.x;
		// Each border gets the reciprocal of its bar's X scale, so the product of the two is 1.
		// For example, a bar at 0.5 gives a border of 2.
		float accelScale = 1f / m_AccelBarMain.transform.localScale.x;
		float steeringScale = 1f / m_SteeringBarMain.transform.localScale.x;
		//棒グラフの横の長さとX方向の拡縮をあわせる
		m_SpeedBarRight.transform.localScale = new Vector3(speedScale,1f,1f);
		m_AccelBarRight.transform.localScale = new Vector3(accelScale,1f,1f);
		m_SteeringBarRight.transform.localScale = new Vector3(steeringScale,1f,1f);
	}
}
