/*
 * Confirmation dialog for buying one face. OpenFacePurchaseDialogGUI fills the name, description,
 * icon and price for an index and keeps that index in mCurrentIndex. PurchaseButtonPressed then
 * either charges the price, marks the face purchased and equipped, saves and shows the end dialog,
 * or shows the coin-shortage GUI. Both paths hide this dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacePurchaseDialogGUI : MonoBehaviour {

    [SerializeField]
    private ShopInfoTbl m_ShopInfoTbl;
    [SerializeField]
    private AutoTextSetter m_FaceName;
    [SerializeField]
    private AutoTextSetter m_FaceDescription;
    [SerializeField]
    private tk2dSprite m_FaceIcon;
    [SerializeField]
    private Text m_Price;
    [SerializeField]
    private GameObject m_CoinShortageGUI;
    [SerializeField]
    private FacePurchaseGUI m_FacePurchaseGUI;
    [SerializeField]
    private GameObject m_FacePurchaseEndDialogGUI;
    [SerializeField]
    private AutoTextSetter m_FaceNameEndDialog;
    [SerializeField]
    private tk2dSprite m_FaceIconEndDialog;

    private int mCurrentIndex;

    public void OpenFacePurchaseDialogGUI(int index)
    {
        // Text files use two digits and sprites use three, so index 4 gives "shop/face_icon_04"
        // and "icon_l_character004".
        m_FaceName.setTextFileName("shop/face_icon_" + index.ToString("D2"), 0);
        m_FaceDescription.setTextFileName("shop/face_description_" + index.ToString("D2"), 0);
        m_FaceIcon.SetSprite("icon_l_character" + index.ToString("D3"));   
        m_Price.text = m_ShopInfoTbl.getShopInfo().facePrice[index].ToString();

        mCurrentIndex = index;
    }

    private void CloseFacePurchaseDialogGUI()
    {
        // Cancelling refreshes the list, clears any try-on and redraws the dress texture with
        // false.
        m_FacePurchaseGUI.FacePurchaseGUIUpdate();
        Singleton<ShopGUIManager>.Instance.ResetTryon();
        Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
        gameObject.SetActive (false);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    private void PurchaseButtonPressed()
    {
        // Money equal to the price is enough; for example, 500 coins buy a 500-coin face and leave
        // 0.
        if (Singleton<GameManager>.Instance.PlayerMoney >= m_ShopInfoTbl.getShopInfo().facePrice[mCurrentIndex])
        {
            Singleton<GameManager>.Instance.AddPlayerMoney(-m_ShopInfoTbl.getShopInfo().facePrice[mCurrentIndex]);
            Singleton<GameManager>.Instance.PlayerData.setFacePurchased(mCurrentIndex);
            Singleton<GameManager>.Instance.PlayerData.setEquipFace(mCurrentIndex);
            m_FacePurchaseGUI.FacePurchaseGUIUpdate();
            m_FaceNameEndDialog.setTextFileName("shop/face_icon_" + mCurrentIndex.ToString("D2"), 0);
            m_FaceIconEndDialog.SetSprite("icon_l_character" + mCurrentIndex.ToString("D3"));
            m_FacePurchaseEndDialogGUI.SetActive(true);
            Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
            // Saves locally after all player-data changes, and only then starts the cloud save.
            Singleton<GameManager>.Instance.Save();
            Singleton<SoundManager>.Instance.PlaySE("seButton");
            GoogleAnalyticsV3.instance.LogEvent("BuyItem", "Face_" + mCurrentIndex.ToString(), "Label",0);

            Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
        }
        else
        {
            m_CoinShortageGUI.SetActive(true);
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }
        gameObject.SetActive(false);

    }
}
