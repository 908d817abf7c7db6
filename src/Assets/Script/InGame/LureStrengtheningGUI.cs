/*
 * Keeps the shop's lure list in step with the player's lure levels. Every frame,
 * LureStrengtheningGUIUpdate rewrites each row's level text, price and buttons, and picks Japanese
 * or English button textures. OnEnable also restores the list's scroll position, using the shop
 * page's saved value in the shop and the settings page's value elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class LureStrengtheningGUI : MonoBehaviour
{
	[SerializeField]
	private ShopInfoTbl m_ShopInfotbl;

	[SerializeField]
	private UnityEngine.UI.Text[] m_LureLevelText;

	[SerializeField]
	private UnityEngine.UI.Text[] m_CoinNum;

	[SerializeField]
	private GameObject[] m_WhiteBack;

	[SerializeField]
	private GameObject[] m_CoinIcon;

	[SerializeField]
	private RawImage[] m_StrengthButton;

	[SerializeField]
	private RawImage[] m_StrengthCompButton;

	[SerializeField]
	private GameObject m_LureStrengtheningEndDialogGUI;

	[SerializeField]
	private RawImage[] m_StrengthRawImage;

	[SerializeField]
	private RawImage[] m_MaxStrengthRawImage;

	[SerializeField]
	private Texture[] m_StrengthTexture;

	[SerializeField]
	private Texture[] m_MaxStrengthTexture;

	[SerializeField]
	private RectTransform m_Content;

	[SerializeField]
	[Header("買うボタンテクスチャ")]
	private Texture[] m_BuyTexture;

	/// <summary>
	/// A negative saved position is clamped to 0, e.g. -12 places the content at 0, while 250
	/// places it at 250.
	/// </summary>
	private void OnEnable()
	{
		this.LureStrengtheningGUIUpdate();
		int viewNum = 0;
		float posY = 0f;
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop)
		{
			viewNum = Singleton<ShopGUIManager>.Instance.CurrentShopIndex;
			posY = Singleton<GameManager>.Instance.GetShopScrollBarPosY(viewNum);
		}
		else if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Shop)
		{
			viewNum = Singleton<GameManager>.Instance.SettingViewNum;
			posY = Singleton<GameManager>.Instance.GetSettingScrollBarPosY(viewNum);
		}
		if (posY < 0f)
		{
			this.m_Content.SetLocalPositionY(0f);
		}
		else
		{
			this.m_Content.SetLocalPositionY(posY);
		}
	}

	private void Update()
	{
		this.LureStrengtheningGUIUpdate();
	}

	/// <summary>
	/// Rows follow lure indices 0 to n-1, where n is the length of m_LureLevelText, so every
	/// parallel array must be at least that long. Level 0 is unowned and shows "Lv1" at 1000 coins.
	/// Levels 1 to 9 show the next level and the price strengtheningLureCoin[level - 1], e.g. level
	/// 4 reads "Lv4→Lv5" with entry 3. Level 10 and above hides the price and level and shows only
	/// the completed button.
	/// </summary>
	private void LureStrengtheningGUIUpdate()
	{
        int level;
        int i = 0;

        for (; i < this.m_LureLevelText.Length; i++)
        {
            level = Singleton<GameManager>.Instance.PlayerData.getLureLv(i);

            if (level == 0)
            {
                // ルアーレベルが0
                this.m_LureLevelText[i].text = "Lv1";
                this.m_CoinNum[i].text = 1000.ToString();
                this.m_CoinNum[i].gameObject.SetActive(true);
                this.m_LureLevelText[i].gameObject.SetActive(true);
                this.m_WhiteBack[i].SetActive(true);
                this.m_CoinIcon[i].SetActive(true);
                this.m_StrengthButton[i].gameObject.SetActive(true);
                this.m_StrengthCompButton[i].gameObject.SetActive(false);

            }
            else if (level < 10)
            {
                // ルアーレベルが最大ではない
                this.m_LureLevelText[i].text = "Lv" + level.ToString() + "→Lv" + (level + 1).ToString();
                this.m_CoinNum[i].text = this.m_ShopInfotbl.getShopInfo().strengtheningLureCoin[level - 1].ToString();
                this.m_CoinNum[i].gameObject.SetActive(true);
                this.m_LureLevelText[i].gameObject.SetActive(true);
                this.m_WhiteBack[i].SetActive(true);
                this.m_CoinIcon[i].SetActive(true);
                this.m_StrengthButton[i].gameObject.SetActive(true);
                this.m_StrengthCompButton[i].gameObject.SetActive(false);
            }
            else
            {
                // ルアーレベルが最大
                this.m_CoinNum[i].gameObject.SetActive(false);
                this.m_LureLevelText[i].gameObject.SetActive(false);
                this.m_WhiteBack[i].SetActive(false);
                this.m_CoinIcon[i].SetActive(false);
                this.m_StrengthButton[i].gameObject.SetActive(false);
                this.m_StrengthCompButton[i].gameObject.SetActive(true);
            }
            
            //テクスチャ切り替え
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
				if (level == 0)
					m_StrengthRawImage[i].texture = this.m_BuyTexture[Bass3Define.Jp_Texture_Index];
				else
					m_StrengthRawImage[i].texture = this.m_StrengthTexture[Bass3Define.Jp_Texture_Index];

				m_MaxStrengthRawImage[i].texture = this.m_MaxStrengthTexture[Bass3Define.Jp_Texture_Index];
            }
            else
            {
				if (level == 0)
					m_StrengthRawImage[i].texture = this.m_BuyTexture[Bass3Define.En_Texture_Index];
				else
					m_StrengthRawImage[i].texture = this.m_StrengthTexture[Bass3Define.En_Texture_Index];

				m_MaxStrengthRawImage[i].texture = this.m_MaxStrengthTexture[Bass3Define.En_Texture_Index];
            }
        }
	}

	/// <summary>
	/// Only hides the end dialog object; the list itself refreshes through Update.
	/// </summary>
	private void CloseLureStrengtheningEndDialogGUI()
	{
		this.m_LureStrengtheningEndDialogGUI.SetActive(false);
	}
}
