/*
 * Opens the purchase dialog for m_ItemIndex when its button is pressed, unless the pointer moved
 * far enough vertically since mouse-down to count as a scroll.
 */
using UnityEngine;

public class ItemListGUI : MonoBehaviour {

	private Vector3 m_InitPushPos;
    [SerializeField]
    private ItemPurchaseDialogGUI m_ItemPurchaseDialog;
    [SerializeField]
    private int m_ItemIndex;

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) {
			m_InitPushPos = Input.mousePosition;
		}
	}

    /// <summary>
    /// アイテムボタン押下時
    /// </summary>
    private void OpenItemPurchaseDialog()
    {
		// Example: a margin of 20 and a move from y 300 to 325 gives 25, so the press is treated
		// as a scroll and ignored.
		if( Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin() )
		{
			return;
		}

        Singleton<SoundManager>.Instance.PlaySE("seButton");

        m_ItemPurchaseDialog.OpenItemPurchaseDialog(m_ItemIndex);
    }
 
}
