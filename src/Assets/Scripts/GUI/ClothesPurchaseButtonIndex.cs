/*
 * Forwards one clothes row's try-on, purchase and use presses to the clothes purchase screen,
 * along with its clothes number. Update stores the mouse position at each press. Each handler
 * ignores a press when the pointer has since moved vertically by at least the scroll margin,
 * treating it as a scroll.
 */
using UnityEngine;

/*---------------------------------------
 * ClothesPurchaseButtonIndex
 * 服購入画面一つ一つの服ボタンを管理する
 */

public class ClothesPurchaseButtonIndex : MonoBehaviour
{
	[SerializeField] int					m_ClothesIndex;					//服の番号
	[SerializeField] ClothesPurchaseGUI		m_ClothesPurchaseGUI;			//服購入画面
	private Vector3 m_InitPushPos;

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			m_InitPushPos = Input.mousePosition;
		}
	}

    /// <summary>
    ///服試着ボタンを押されたときの処理
    /// </summary>
	void PressedTryonButton()
    {
		// For example, with margin 20, a press at Y 300 and a release at Y 330 differ by 30, so
		// the try-on is ignored.
		if(Mathf.Abs(Input.mousePosition.y-m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
		{
			return;
		}

		// The try-on number is stored and the dress texture changed before the purchase screen is
		// told.
		Singleton<ShopGUIManager>.Instance.TryonClothes = m_ClothesIndex;
		Singleton<PlayerManager>.Instance.ChangeDressTexture(true);
		m_ClothesPurchaseGUI.PressedTryonButton(m_ClothesIndex);
		//SEをならす
		Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
	/// <summary>
	/// 服購入ボタンを押されたときの処理
	/// </summary>
	void PressedPurchaseButton()
	{
		if(Mathf.Abs(Input.mousePosition.y-m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
		{
			return;
		}

		m_ClothesPurchaseGUI.PressedPurchaseButton(m_ClothesIndex);
		//SEをならす
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
	/// <summary>
	/// 服使うボタンを押されたときの処理
	/// </summary>
	void PressedUseButton()
	{
		if(Mathf.Abs(Input.mousePosition.y-m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
		{
			return;
		}

		//SEをならす
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_ClothesPurchaseGUI.PressedUseButton(m_ClothesIndex);
		//SEをならす
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
}
