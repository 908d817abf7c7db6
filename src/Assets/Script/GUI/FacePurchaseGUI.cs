/*
 * Face shop list of MaxFaceNum rows. Each row has four button images (try on, purchase, use,
 * using) plus a coin price, and FacePurchaseGUIUpdate shows the one that fits the face's ownership
 * and equip state. OnEnable may mark every face as purchased, redraws the rows and scrolls the
 * content to a saved position or to near the equipped face. The row buttons call
 * PressedTryonButton, PressedPurchaseButton, which opens FacePurchaseDialogGUI, and
 * PressedUseButton, which equips the face and saves. Every per-face array must hold at least 20
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacePurchaseGUI : MonoBehaviour
{
    public const int MaxFaceNum = 20;

    [SerializeField]
    private ShopInfoTbl m_ShopInfoTbl;
    [SerializeField]
    private Text[] m_CoinNum;
    [SerializeField]
    private RawImage[] m_TryOnRawImgae;
    [SerializeField]
    private RawImage[] m_UseRawImage;
    [SerializeField]
    private RawImage[] m_PurchaseRawImgae;
    [SerializeField]
    private RawImage[] m_UsingRawImgae;
    [SerializeField]
    private FacePurchaseDialogGUI m_FacePurchaseDialogGUI;
    [SerializeField]
    private GameObject m_FacePurchaseEndDialog;
    [SerializeField]
    private GameObject[] m_CoinIcon;
    [SerializeField]
    private Texture[] m_PurchaseButtonTexture;
    [SerializeField]
    private Texture[] m_TryonButtonTexture;
    [SerializeField]
    private Texture[] m_UseTexture;
    [SerializeField]
    private Texture[] m_UsingTexture;
    [SerializeField]
    private RectTransform m_Content;

    /// <summary>
    /// Starts at 0. It becomes 1 on the first enable where PlayerData.FirstStart is false, then 2
    /// once all faces are marked purchased, and it stays 2 from then on.
    /// </summary>
    private int mFirstStartFlag = 0;

	void OnEnable() 
    {
        // The unlock runs once per component instance, on the first enable where FirstStart is
        // false.
        if(!Singleton<GameManager>.Instance.PlayerData.FirstStart && mFirstStartFlag == 0)
        {
            mFirstStartFlag = 1;
        }

        if(mFirstStartFlag == 1)
        {
            for (int i = 0; i < MaxFaceNum; i++)
            {
                Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag(i,true);
            }
            mFirstStartFlag = 2;
        }

        FacePurchaseGUIUpdate();

        float scale = Screen.height / Bass3Define.OriginalHeight;

        int index = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
        int shopIndex = 0;
        float pos = 0f;

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop)
        {
            shopIndex = Singleton<ShopGUIManager>.Instance.CurrentShopIndex;
            pos = Singleton<GameManager>.Instance.GetShopScrollBarPosY(shopIndex);
        }
        else
        {
            shopIndex = Singleton<FirstStartShopGUIManager>.Instance.CurrentShopIndex;
            pos = Singleton<GameManager>.Instance.GetTitleShopScrollBarPosY(shopIndex);
        }

        // A negative saved scroll position falls through to a position computed from the equipped
        // face; otherwise the saved position is restored.
        if (pos < 0f)
        {
            // Indices 0 and 6 are swapped, and so are 2 and 9. The row offset is then index / 2,
            // capped at 8, at 130 × scale per step. For example, face 5 gives offset 2, which is
            // 260 × scale, and face 0 becomes 6, which gives offset 3, 390 × scale.
            if (index == 0) index = 6;
            else if (index == 6) index = 0;
            else if (index == 2) index = 9;
            else if (index == 9) index = 2;
            int offset = index / 2;
            if (offset > 8) offset = 8;
            m_Content.SetLocalPositionY(scale * 130f * offset);
            // At the cap, 960 × scale replaces the 8 × 130 × scale = 1040 × scale position.
            if (offset == 8)
            {
                m_Content.SetLocalPositionY(scale * 960f);
            }
            // Once the unlock has run, this overrides the computed position with the top of the
            // list.
            if(mFirstStartFlag == 2)
            {
                m_Content.SetLocalPositionY(0f);
            }
        }
        else
        {
            m_Content.SetLocalPositionY(pos);
        }
    }

    public void FacePurchaseGUIUpdate()
    {
        // All four images are hidden first so that at most one shows per row after the next loop.
        for (int i = 0; i < MaxFaceNum; i++)
        {
            m_TryOnRawImgae[i].gameObject.SetActive(false);
            m_UseRawImage[i].gameObject.SetActive(false);
            m_PurchaseRawImgae[i].gameObject.SetActive(false);
            m_UsingRawImgae[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < MaxFaceNum; i++)
        {
            // The equipped face shows "using" even though it is also purchased; the last branch is
            // reached only for purchased, unequipped faces.
            if (Singleton<GameManager>.Instance.PlayerData.getEquipFace() == i)
            {
                m_UsingRawImgae[i].gameObject.SetActive(true);
                SetActiveCoinGUI(i,false);
            }
            else if (!Singleton<GameManager>.Instance.PlayerData.getFacePurchased(i))
            {
                m_TryOnRawImgae[i].gameObject.SetActive(true);
                SetActiveCoinGUI(i, true);
            }
            else if (Singleton<GameManager>.Instance.PlayerData.getFacePurchased(i))
            {
                m_UseRawImage[i].gameObject.SetActive(true);
                SetActiveCoinGUI(i, false);
            }
            m_CoinNum[i].text = m_ShopInfoTbl.getShopInfo().facePrice[i].ToString();
            // The button textures are chosen by language through the Jp and En texture indices.
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                m_PurchaseRawImgae[i].texture = m_PurchaseButtonTexture[Bass3Define.Jp_Texture_Index];
                m_TryOnRawImgae[i].texture = m_TryonButtonTexture[Bass3Define.Jp_Texture_Index];
                m_UseRawImage[i].texture = m_UseTexture[Bass3Define.Jp_Texture_Index];
                m_UsingRawImgae[i].texture = m_UsingTexture[Bass3Define.Jp_Texture_Index];
            }
            else
            {
                m_PurchaseRawImgae[i].texture = m_PurchaseButtonTexture[Bass3Define.En_Texture_Index];
                m_TryOnRawImgae[i].texture = m_TryonButtonTexture[Bass3Define.En_Texture_Index];
                m_UseRawImage[i].texture = m_UseTexture[Bass3Define.En_Texture_Index];
                m_UsingRawImgae[i].texture = m_UsingTexture[Bass3Define.En_Texture_Index];
            }
        }
    }

    public void PressedTryonButton(int index)
    {
        // Any row still showing "purchase" is reverted to "try on", so only the tapped row offers
        // purchase.
        for (int i = 0; i < MaxFaceNum; i++)
        {
            if (m_PurchaseRawImgae[i].gameObject.activeSelf)
            {
                m_TryOnRawImgae[i].gameObject.SetActive(true);
                m_PurchaseRawImgae[i].gameObject.SetActive(false);
            }
        }
        m_PurchaseRawImgae[index].gameObject.SetActive(true);
        m_TryOnRawImgae[index].gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    public void PressedPurchaseButton(int index)
    {
        m_FacePurchaseDialogGUI.gameObject.SetActive(true);
        m_FacePurchaseDialogGUI.OpenFacePurchaseDialogGUI(index);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    public void PressedUseButton(int index)
    {
        Singleton<GameManager>.Instance.PlayerData.setEquipFace(index);
        FacePurchaseGUIUpdate();
        Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
        Singleton<GameManager>.Instance.Save();
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void CloseFacePurchaseEndDialog()
    {
        m_FacePurchaseEndDialog.SetActive(false);
    }

    private void SetActiveCoinGUI(int index, bool isActive)
    {
        m_CoinIcon[index].SetActive(isActive);
        m_CoinNum[index].gameObject.SetActive(isActive);
    }
}
