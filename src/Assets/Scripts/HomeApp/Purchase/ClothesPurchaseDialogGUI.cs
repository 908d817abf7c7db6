/*
 * Runs the dialog for buying one outfit from the shop. OpenClothesPurchaseDialogGUI fills the
 * name, description, icon and price for an index and remembers that index, and the buy and close
 * handlers then act on it. A purchase is allowed when the player's money is at least the price; it
 * subtracts the price, marks the outfit as owned, equips it, shows the completion dialog, and
 * saves locally and to the cloud. When money is short, the coin shortage window is shown instead,
 * and in both cases this dialog is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothesPurchaseDialogGUI : MonoBehaviour
{
    [SerializeField] private ShopInfoTbl m_ShopInfoTbl;
    [SerializeField] private AutoTextSetter m_ClothesName;          //服の名前
    [SerializeField] private AutoTextSetter m_ClothesDescription;   //服の説明文
    [SerializeField] private tk2dSprite m_ClothesIcon;              //服のアイコン
    [SerializeField] private Text m_Price;                          //服の値段

    [SerializeField] private GameObject m_CoinShortageGUI;          //コイン不足　画面
    [SerializeField] private ClothesPurchaseGUI m_ClothesPurchaseGUI;   //購入可視化処理
    [SerializeField] private GameObject m_ClothesPurchaseEndDialogGUI;  //服　購入完了ウィンドウ

    [SerializeField] private AutoTextSetter m_ClothesNameEndDialog;     //購入完了ウィンドウの服の名前
    [SerializeField] private tk2dSprite m_ClothesIconEndDialog;         //購入完了ウィンドウの服のアイコン

    /// <summary>
    /// Set only by OpenClothesPurchaseDialogGUI, so the buy button must not be used before the
    /// dialog has been opened for an item.
    /// </summary>
    private int mCurrentIndex = 0;

    /// <summary>
    /// 服の購入ダイアログを開く
    /// </summary>
    /// <param name="index"></param>
    public void OpenClothesPurchaseDialogGUI(int index)
    {
        //各ウィンドウに必要な情報を設定する
        m_ClothesName.setTextFileName("shop/clothes_" + (index).ToString("D2"));
        m_ClothesDescription.setTextFileName("shop/clothes_description_" + (index).ToString("D2"));
        // Text files use two-digit indexes and the sprite uses three, so index 5 gives
        // "shop/clothes_05" and "icon_l_character_shop_body005".
        m_ClothesIcon.SetSprite("icon_l_character_shop_body" + (index).ToString("D3"));
        // The price comes from clothesPrice, which must have an entry for this index; the buy
        // check reads the same entry again.
        m_Price.text = m_ShopInfoTbl.getShopInfo().clothesPrice[index].ToString();
        mCurrentIndex = index;
    }

    /// <summary>
    /// ウィンドウを閉じて、色々更新
    /// </summary>
    private void CloseClothesPurchaseDialogGUI()
    {
        // The shop list is refreshed and the try-on is undone so the character goes back to its
        // equipped outfit.
        m_ClothesPurchaseGUI.ClotherPurchaseGUIUpdate();
        Singleton<ShopGUIManager>.Instance.ResetTryon();
        Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
        gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    /// <summary>
    /// 購入ボタンを押したとき
    /// </summary>
    private void PurchaseButtonPressed()
    {
        //所持金 >= 服が決めた値段以上なら
        if (Singleton<GameManager>.Instance.PlayerMoney >= m_ShopInfoTbl.getShopInfo().clothesPrice[mCurrentIndex])
        {
            //買ったらお金が減る
            Singleton<GameManager>.Instance.AddPlayerMoney(-m_ShopInfoTbl.getShopInfo().clothesPrice[mCurrentIndex]);
            // A price equal to the player's money is allowed and leaves a balance of zero; the
            // price is taken away by adding its negative.
            Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(mCurrentIndex);
            //即着せ替え
            Singleton<GameManager>.Instance.PlayerData.setEquipClothes(mCurrentIndex);
            //服の購入処理を更新
            m_ClothesPurchaseGUI.ClotherPurchaseGUIUpdate();
            //必要情報更新して
            m_ClothesNameEndDialog.setTextFileName("shop/clothes_" + (mCurrentIndex).ToString("D2"));
            m_ClothesIconEndDialog.SetSprite("icon_l_character_shop_body" + (mCurrentIndex).ToString("D3"));
            // Called after setEquipClothes so the character's texture shows the newly equipped
            // outfit.
            Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
            //ウィンドウ開いて
            m_ClothesPurchaseEndDialogGUI.SetActive(true);
            //セーブかけて
            Singleton<GameManager>.Instance.Save();
            Singleton<SoundManager>.Instance.PlaySE("seButton");
            GoogleAnalyticsV3.instance.LogEvent("BuyItem", "Clothes_" + mCurrentIndex.ToString(), "Label", 0);
            //クラウドにセーブかけた
            Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
        }
        else
        {
            //ダメだったら　コインが足りない　ウィンドウ　開く
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
            // Nothing is charged or saved on this branch; only the shortage window opens.
            m_CoinShortageGUI.SetActive(true);
        }
		// Runs after both branches, so the purchase dialog always closes once the button is
		// pressed.
		gameObject.SetActive(false);
    }
}
