/*
 * Runs a purchase dialog for either a consumable item or a lure upgrade. OpenPurchaseWindow or
 * OpenPurchaseWindow_Lure fills the window and stores the chosen index in mCurrentItemIndex. The
 * matching press handler then checks coins, deducts the price and applies the purchase. isLureBuy
 * keeps the item handler from acting after the window was opened for a lure. The coin count is
 * redrawn every frame while the window is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseWindowGUI : MonoBehaviour
{
    [SerializeField]
    private AutoTextSetter m_ItemName;
    [SerializeField]
    private AutoTextSetter m_ItemDescription;
    [SerializeField]
    private Text m_CoinNum;
    [SerializeField]
    private Text m_ItemPrice;
    [SerializeField]
    private Text m_PurchaseNum;
    [SerializeField]
    private tk2dSprite m_ItemIcon;
    [SerializeField]
    private ItemInfoTbl m_ItemInfoTbl;
    [SerializeField]
    private tk2dSprite m_PurchaseButton;
    [SerializeField]
    private tk2dSprite m_CancelButton;
    [SerializeField]
    private UseItemWindowGUI m_UseItemWindowGUI;
    [SerializeField]
    private AppealBoosterGUI m_AppealBoosterGUI;
    [SerializeField]
    private GameObject m_CoinShortageGUI;
    [SerializeField]
    private tk2dSprite m_PurchaseIcon;

    /// <summary>
    /// Set by either opener and read by the press handlers; item and lure indices share this one
    /// field.
    /// </summary>
    private int mCurrentItemIndex;

    /// <summary>
    /// Set only by OpenPurchaseWindow_Lure, and cleared on close or after a lure purchase attempt.
    /// </summary>
    bool isLureBuy;

    /// <summary>
    /// Button sprites switch by language each time the window is enabled. The purchase icon shows
    /// only while GameManager.PurchaseEndFlag is false.
    /// </summary>
    void OnEnable()
    {
        //購入ボタン、キャンセルボタンの言語画像差し替え処理
        if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
        {
            m_PurchaseButton.SetSprite("button_buy_jp");
            m_CancelButton.SetSprite("button_cancel_jp");
        }
        else
        {
            m_PurchaseButton.SetSprite("button_buy_en");
            m_CancelButton.SetSprite("button_cancel_en");
        }

        if (!Singleton<GameManager>.Instance.PurchaseEndFlag)
        {
            m_PurchaseIcon.gameObject.SetActive(true);
        }
        else
        {
            m_PurchaseIcon.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        UpdateInfo();
    }
    private void UpdateInfo()
    {
        m_CoinNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
    }
    public void OpenPurchaseWindow(int itemIndex)
    {
        transform.gameObject.SetActive(true);

        // *** アイコン、アイテム名、アイテム説明、価格、所持コイン、購入数を表示 ***
        m_ItemIcon.SetSprite("item_icon" + itemIndex.ToString("D2"));
        m_ItemName.setTextFileName("common/item_name_" + itemIndex.ToString("D2"));
        // This item's description key gets a suffix chosen by game state: TextFileName_60 in free
        // fishing, TextFileName_30 otherwise.
        if (itemIndex == (int)ItemManager.ItemName.SUPER_SCENT_SUPPLEMENT)
        {
            string textFileName = string.Empty;
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
            {
                textFileName = Bass3Define.TextFileName_60;
            }
            else
            {
                textFileName = Bass3Define.TextFileName_30;
            }
            m_ItemDescription.setTextFileName("common/item_description_" + itemIndex.ToString("D2") + textFileName);
        }
        else
        {
            m_ItemDescription.setTextFileName("common/item_description_" + itemIndex.ToString("D2"));
        }
        m_CoinNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
        m_ItemPrice.text = m_ItemInfoTbl.getItemInfo(itemIndex).price.ToString();
        m_PurchaseNum.text = "×" + m_ItemInfoTbl.getItemInfo(itemIndex).purchaseNum.ToString();

        mCurrentItemIndex = itemIndex;
    }
    public void OpenPurchaseWindow_Lure(int itemIndex)
    {
        transform.gameObject.SetActive(true);

        m_ItemIcon.SetSprite("lure_icon" + itemIndex.ToString("D2"));
        m_ItemName.setTextFileName("common/lure_name_" + itemIndex.ToString("D2"));
        m_ItemDescription.DirectSetText(string.Empty);
        m_CoinNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
        // Lure upgrades have a fixed price of 1000, which PressPurchaseButton_Lure repeats; the
        // two must change together.
        m_ItemPrice.text = "1000";
        m_PurchaseNum.text = string.Empty;

        isLureBuy = true;
        mCurrentItemIndex = itemIndex;
    }
    /// <summary>
    /// Besides hiding the window, this sets NpcPauseFlag and IsTimeTimer to true and clears
    /// isLureBuy.
    /// </summary>
    public void ClosePurchaseWindow()
    {
        isLureBuy = false;
        Singleton<GameManager>.Instance.NpcPauseFlag = true;
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        transform.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }
    /// <summary>
    /// The window is hidden before the coin check. With price 300 and 250 coins, m_CoinShortageGUI
    /// opens and nothing is deducted. With 300 coins, the balance drops to 0 and purchaseNum items
    /// are added. Boosters then open the appeal booster GUI; other items open the use-item window.
    /// </summary>
    public void PressPurchaseButton()
    {
        transform.gameObject.SetActive(false);
        if (isLureBuy)
        {
            return;
        }
        int price = m_ItemInfoTbl.getItemInfo(mCurrentItemIndex).price;
        if (Singleton<GameManager>.Instance.PlayerMoney >= price)
        {
            Singleton<GameManager>.Instance.AddPlayerMoney(-price);
            Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(mCurrentItemIndex, m_ItemInfoTbl.getItemInfo(mCurrentItemIndex).purchaseNum);

            if (mCurrentItemIndex == (int)ItemManager.ItemName.POPING_BOOSTER || mCurrentItemIndex == (int)ItemManager.ItemName.STICK_BOOSTER)
            {
                m_AppealBoosterGUI.ItemID = (ItemManager.ItemName)mCurrentItemIndex;
                m_AppealBoosterGUI.OpneAppealBoosterGUI();
            }
            else
            {
                m_UseItemWindowGUI.OpneUseItemWindow(mCurrentItemIndex);
            }
            Singleton<SoundManager>.Instance.PlaySE("seButton");
        }
        else
        {
            m_CoinShortageGUI.SetActive(true);
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }
    }
    /// <summary>
    /// On success, one lure level is added through addLureLv and cloud data is saved. isLureBuy is
    /// cleared in either case.
    /// </summary>
    public void PressPurchaseButton_Lure()
    {
        transform.gameObject.SetActive(false);
        int price = 1000;
        if (Singleton<GameManager>.Instance.PlayerMoney >= price)
        {
            Singleton<GameManager>.Instance.AddPlayerMoney(-price);
            Singleton<GameManager>.Instance.PlayerData.addLureLv(mCurrentItemIndex);
            Singleton<SoundManager>.Instance.PlaySE("seButton");
            Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
        }
        else
        {
            m_CoinShortageGUI.SetActive(true);
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }

        isLureBuy = false;
    }
    public void PressCoinPurchaseButton()
    {
    }
}
