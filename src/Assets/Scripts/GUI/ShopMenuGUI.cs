/*
 * Drives the shop header, refreshing the coin count and icon highlights each frame from shared
 * state, with the selected category taken from ShopGUIManager.CurrentShopIndex. It also returns to
 * the main menu, requesting a rewarded ad first when flagged, and grants coins from its purchase
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenuGUI : MonoBehaviour
{
    [SerializeField]
    tk2dSprite[] m_CategoryIcon = null;

    [SerializeField]
    Text m_CoinText = null;

    /// <summary>
    /// Five icon prefixes indexed like ShopGUIManager.CurrentShopIndex; "on" or "off" is appended.
    /// </summary>
    readonly string[] IconName =
    {
        "button_shop_item_", 
        "button_shop_boat_",
        "button_shop_lure_",
        "button_shop_k_face_",
        "button_shop_k_body_"
    };
    
    //=================================================================
    // 開く
    //=================================================================
    void OnEnable()
    {
        TextUpdate();

        CategoryIconUpdate();
    }
    
    //=================================================================
    // 更新
    //=================================================================
    void Update()
    {
        TextUpdate();

        CategoryIconUpdate();
    }

    void TextUpdate()
    {
        m_CoinText.text = Singleton<GameManager>.Instance.PlayerData.Money.ToString();
    }

    void CategoryIconUpdate()
    {
        for (int i = 0; i < m_CategoryIcon.Length; i++)
        {
            if (Singleton<ShopGUIManager>.Instance.CurrentShopIndex == i)
            {
                m_CategoryIcon[i].SetSprite(IconName[i] + "on");
            }
            else
            {
                m_CategoryIcon[i].SetSprite(IconName[i] + "off");
            }
        }
    }

    /// <summary>
    /// メインメニューに戻る
    /// </summary>
    public void moveMainMenu()
    {
    	// The status is switched to MainMenu before the scene load starts.
    	Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;

		if (AdmobRewardManager.Instance.IsAdRequest)
		{
			AdmobRewardManager.Instance.RequestAd();
		}

        Singleton<GameManager>.Instance.LoadNextScene("MainMenu");

        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    //===========================================
    // コインを陰って購入ボタンをおした時
    //===========================================
    public void PressCoinPurchaseButton()
    {
        // Adds 1000 coins straight to the player's money.
        Singleton<GameManager>.Instance.AddPlayerMoney(1000);
    }
}
