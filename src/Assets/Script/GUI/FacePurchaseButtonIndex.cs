/*
 * Row-level handler in the face shop scroll list that forwards its own m_FaceIndex to
 * FacePurchaseGUI. Update records the pointer position at every press. Each handler ignores the
 * release when the pointer moved vertically by at least the scroll margin, so a scroll drag is not
 * taken as a tap.
 */
using UnityEngine;

public class FacePurchaseButtonIndex : MonoBehaviour {

    private Vector3 m_InitPushPos;

    [SerializeField]
    private int m_FaceIndex;
    [SerializeField]
    private FacePurchaseGUI m_FacePurchaseGUI;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) m_InitPushPos = Input.mousePosition;
    }

    private void PressedTryonButton()
    {
        if (Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin()) return;
        // TryonFace is set before the dress texture is redrawn with true, so the preview uses this
        // face.
        Singleton<ShopGUIManager>.Instance.TryonFace = m_FaceIndex;
        Singleton<PlayerManager>.Instance.ChangeDressTexture(true);
        m_FacePurchaseGUI.PressedTryonButton(m_FaceIndex);
    }

    private void PressedPurchaseButton()
    {
        if (Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin()) return;
        m_FacePurchaseGUI.PressedPurchaseButton(m_FaceIndex);
    }

    private void PressedUseButton()
    {
        if (Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin()) return; 
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_FacePurchaseGUI.PressedUseButton(m_FaceIndex);
    }
}
