/*
 * Drives the clothes shop page of 20 items, each with try-on, purchase, use and in-use buttons
 * whose visibility reflects the player's equipped and purchased clothes. ClotherPurchaseGUIUpdate
 * hides every button, then for each item shows in-use for the equipped one, try-on plus price for
 * unpurchased ones and use for owned ones, and picks Japanese or English button textures. Try-on
 * swaps that item's try-on button for a purchase button. Purchase opens the dialog for that index.
 * Use equips the item, refreshes the page, redresses the player and saves.
 */
using UnityEngine;
using UnityEngine.UI;

/*---------------------------------------
 * ClothesPurchaseGUI
 * 服購入画面 (ボタンのSEは ClothesPurchaseButtonIndex が鳴らす)
 */

public class ClothesPurchaseGUI : MonoBehaviour
{
	/// <summary>
	/// Every per-item array below is indexed 0 to MaxClothesNum - 1, so each must hold at least 20
	/// entries.
	/// </summary>
	public const int MaxClothesNum = 20;	// 服の数 (DebugManager の全服解放と同じ)

	[SerializeField] private ShopInfoTbl				m_ShopInfoTbl;
	[SerializeField] private Text[]						m_CoinNum;					//値段
	[SerializeField] private RawImage[]					m_TryOnRawImgae;			//試着ボタン
	[SerializeField] private RawImage[]					m_UseRawImage;				//使うボタン
	[SerializeField] private RawImage[]					m_PurchaseRawImgae;			//購入ボタン
	[SerializeField] private RawImage[]					m_UsingRawImgae;			//使用中
	[SerializeField] private ClothesPurchaseDialogGUI	m_ClothesPurchaseDialogGUI;	//購入ダイアログ
	[SerializeField] private GameObject					m_ClothesPurchaseEndDialog;	//購入完了ウィンドウ (OKボタンが閉じる)
	[SerializeField] private GameObject[]				m_CoinIcon;
	[SerializeField] private Texture[]					m_PurchaseButtonTexture;
	[SerializeField] private Texture[]					m_TryonButtonTexture;
	[SerializeField] private Texture[]					m_UseTexture;
	[SerializeField] private Texture[]					m_UsingTexture;

	// 開いた時に装備中・所持中の表示にする (FacePurchaseGUI と同じ)
	void OnEnable()
	{
		ClotherPurchaseGUIUpdate();
	}

	/// <summary>
	/// 服ボタンの表示を更新する
	/// </summary>
	public void ClotherPurchaseGUIUpdate()
	{
		// The purchase button is never reshown in this method, so a refresh undoes any pending
		// try-on.
		for (int i = 0; i < MaxClothesNum; i++)
		{
			m_TryOnRawImgae[i].gameObject.SetActive(false);
			m_UseRawImage[i].gameObject.SetActive(false);
			m_PurchaseRawImgae[i].gameObject.SetActive(false);
			m_UsingRawImgae[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < MaxClothesNum; i++)
		{
			if (Singleton<GameManager>.Instance.PlayerData.getEquipClothes() == i)
			{
				m_UsingRawImgae[i].gameObject.SetActive(true);
				SetActiveCoinGUI(i, false);
			}
			else if (!Singleton<GameManager>.Instance.PlayerData.getClothesPurchased(i))
			{
				m_TryOnRawImgae[i].gameObject.SetActive(true);
				SetActiveCoinGUI(i, true);
			}
			else
			{
				m_UseRawImage[i].gameObject.SetActive(true);
				SetActiveCoinGUI(i, false);
			}
			m_CoinNum[i].text = m_ShopInfoTbl.getShopInfo().clothesPrice[i].ToString();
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

	/// <summary>
	/// 試着: その服の試着ボタンを購入ボタンにする (他の服は試着ボタンに戻す)
	/// </summary>
	public void PressedTryonButton(int index)
	{
		// Any other item left in its purchase state goes back to try-on, so at most one purchase
		// button is visible at a time.
		for (int i = 0; i < MaxClothesNum; i++)
		{
			if (m_PurchaseRawImgae[i].gameObject.activeSelf)
			{
				m_TryOnRawImgae[i].gameObject.SetActive(true);
				m_PurchaseRawImgae[i].gameObject.SetActive(false);
			}
		}
		m_PurchaseRawImgae[index].gameObject.SetActive(true);
		m_TryOnRawImgae[index].gameObject.SetActive(false);
	}

	/// <summary>
	/// 購入: 購入ダイアログを開く
	/// </summary>
	public void PressedPurchaseButton(int index)
	{
		m_ClothesPurchaseDialogGUI.gameObject.SetActive(true);
		m_ClothesPurchaseDialogGUI.OpenClothesPurchaseDialogGUI(index);
	}

	/// <summary>
	/// 使う: 買った服に着替える
	/// </summary>
	public void PressedUseButton(int index)
	{
		// The item is equipped before the refresh so the in-use marker moves to it; the save then
		// keeps the change.
		Singleton<GameManager>.Instance.PlayerData.setEquipClothes(index);
		ClotherPurchaseGUIUpdate();
		Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
		Singleton<GameManager>.Instance.Save();
	}

	private void CloseClothesPurchaseEndDialog()
	{
		m_ClothesPurchaseEndDialog.SetActive(false);
	}

	private void SetActiveCoinGUI(int index, bool isActive)
	{
		m_CoinIcon[index].SetActive(isActive);
		m_CoinNum[index].gameObject.SetActive(isActive);
	}
}
