/*
 * Shows the purchase dialog for one item, then carries out the purchase. OpenItemPurchaseDialog
 * fills in the name, description, pack size, price and icon, stores the index and shows the
 * dialog. OpenItemPurchaseEndDialogGUI must come after it, because it reads that stored index. It
 * rejects the purchase when coins are too few or the owned count would pass 9. Otherwise it adds
 * the items, takes the coins, shows the result dialog, logs the purchase and saves to the cloud.
 * In every case it hides this dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPurchaseDialogGUI : MonoBehaviour {

    /// <summary>
    /// Set by OpenItemPurchaseDialog and read by the purchase step.
    /// </summary>
    private int mCurrentIndex;

    [SerializeField]
    private ItemInfoTbl m_ItemInfoTbl;

    // ダイアログの部品
    [SerializeField]
    private tk2dSprite m_ItemIcon;
    [SerializeField]
    private AutoTextSetter m_ItemNameText;
    [SerializeField]
    private AutoTextSetter m_ItemDescription;
    [SerializeField]
    private Text m_PurchaseNum;
    [SerializeField]
    private Text m_ItemPrice;

	//購入完了時のダイアログの部品
    [SerializeField]
    private GameObject m_ItemPurchaseEndDialogGUI;
    [SerializeField]
    private AutoTextSetter m_ItemPurchaseEndDialogItemName;
    [SerializeField]
    private tk2dSprite m_ItemPurchaseEndDialogItemIcon;
    [SerializeField]
    private Text m_ItemPurchaseEndDialogItemPurchaseNum;
    
    [SerializeField]
    private GameObject m_CoinShortageGUI;			// コイン不足時

	[SerializeField]
	private GameObject m_PurchaseWarningGUI;		// 購入警告GUI

    //↓購入時処理
    public void OpenItemPurchaseDialog(int index)
    {
        // アイテム情報を更新
        m_ItemNameText.setTextFileName("common/item_name_" + index.ToString("D2"), 0);
        m_ItemDescription.setTextFileName("common/item_description_" + index.ToString("D2"), 0);
        m_PurchaseNum.text = "×"+m_ItemInfoTbl.getItemInfo(index).purchaseNum.ToString();
        m_ItemPrice.text = m_ItemInfoTbl.getItemInfo(index).price.ToString();
        // Dialog icons use item_icon plus a two-digit index, e.g. item_icon04.
        m_ItemIcon.SetSprite("item_icon" + index.ToString("D2"));
        
        mCurrentIndex = index;

        this.gameObject.SetActive(true);
    }

	//↓購入終了時の処理.
    private void OpenItemPurchaseEndDialogGUI()
    {
        
		// コイン不足時処理.
        if (Singleton<GameManager>.Instance.PlayerMoney < m_ItemInfoTbl.getItemInfo(mCurrentIndex).price)
        {
            m_CoinShortageGUI.SetActive(true);
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }
		// アイテムの個数が上限を超えないように.
		else if (Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(mCurrentIndex) + m_ItemInfoTbl.getItemInfo(mCurrentIndex).purchaseNum > 9 )
		{
			m_PurchaseWarningGUI.SetActive (true);
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
        else if (Singleton<GameManager>.Instance.PlayerMoney >= m_ItemInfoTbl.getItemInfo(mCurrentIndex).price)
        {
			// 購入処理.
            Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(mCurrentIndex, m_ItemInfoTbl.getItemInfo(mCurrentIndex).purchaseNum);
            Singleton<GameManager>.Instance.AddPlayerMoney(-m_ItemInfoTbl.getItemInfo(mCurrentIndex).price);
			// アイテム購入時の表示情報.
            m_ItemPurchaseEndDialogItemName.setTextFileName("common/item_name_"+mCurrentIndex.ToString("D2"), 0);
            m_ItemPurchaseEndDialogItemIcon.SetSprite("item_icon" + mCurrentIndex.ToString("D2"));
            m_ItemPurchaseEndDialogItemPurchaseNum.text = "×" + m_ItemInfoTbl.getItemInfo(mCurrentIndex).purchaseNum.ToString();
			// GoogleAnalytics.
			GoogleAnalyticsV3.instance.LogEvent ("BuyItem","Item_"+Bass3Define.Analytics_ItemName[mCurrentIndex], "Label", 0L);
			
			m_ItemPurchaseEndDialogGUI.SetActive(true);

            Singleton<SoundManager>.Instance.PlaySE("seButton");

			// 購入情報をクラウドへ
			Singleton<GameManager>.Instance.SetCloudData_SaveConnect( );
        }
        // 終了
        this.gameObject.SetActive(false);
    }
    //↓キャンセル時処理
    private void CloseItemPurchaseDialogGUI()
    {
        this.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

}
