/*
 * Fills a shop list of 10 items with price, pack size, owned count and a button texture chosen by
 * language. It redraws this on enable and every frame, so counts change right after a purchase. On
 * enable it also restores the list's saved scroll position from GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPurchaseGUI : MonoBehaviour {

    [SerializeField]
    private ItemInfoTbl m_ItemInfoTbl;
    [SerializeField]
    private GameObject m_ItemPurchaseEndDialogGUI;
    [SerializeField]
    private Text[] m_CoinNumText = new Text[10];
    [SerializeField]
    private Text[] m_PurchaseNumText = new Text[10];
    [SerializeField]
    private Text[] m_PossessionNumText = new Text[10];

	[SerializeField]
	private RawImage[] m_PurchaseButton;

	[SerializeField]
	private Texture[] m_PurchaseButtonTexture;

	[SerializeField]
	private RectTransform m_Content;

    void OnEnable()
    {
        ItemPurchaseGUIUpdate();
		
		int tViewIndex = 0;
		float tPos = 0f;
		
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop )
		{
			tViewIndex = Singleton<ShopGUIManager>.Instance.CurrentShopIndex;
			
			tPos = Singleton<GameManager>.Instance.GetShopScrollBarPosY(tViewIndex);
		}
		else if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Shop )
		{
			tViewIndex = Singleton<GameManager>.Instance.SettingViewNum;
			
			tPos = Singleton<GameManager>.Instance.GetSettingScrollBarPosY(tViewIndex);
		}

		// A negative saved position is clamped to 0.
		if( tPos < 0f )
		{
            m_Content.SetLocalPositionY(0f);
		}
		else
		{
            m_Content.SetLocalPositionY(tPos);
		}
    }

    void Update()
    {
        ItemPurchaseGUIUpdate();
    }

	//↓アイテム購入(UI-Parameter)
    private void ItemPurchaseGUIUpdate()
    {
        // Assumes at least 10 entries in every text and button array and in the item table.
        for (int i = 0; i < 10; i++)
        {
            m_CoinNumText[i].text = m_ItemInfoTbl.getItemInfo(i).price.ToString();
            m_PurchaseNumText[i].text = "×" + m_ItemInfoTbl.getItemInfo(i).purchaseNum.ToString();
            m_PossessionNumText[i].text = Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(i).ToString();

			if( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				m_PurchaseButton[i].texture = m_PurchaseButtonTexture[Bass3Define.Jp_Texture_Index];
			}
			else
			{
				m_PurchaseButton[i].texture = m_PurchaseButtonTexture[Bass3Define.En_Texture_Index];
			}
        }

	}

    private void CloseItemPurchaseEndDialog()
    {
        m_ItemPurchaseEndDialogGUI.SetActive(false);
    }
}
