/*
 * Adapts a slider's layout to the screen resolution once, in Awake: its local position and size
 * are multiplied per axis by Utility.GetResolutionScale, using its own RectTransform when none is
 * assigned.
 */
using UnityEngine;

public class SliderAutoScale : MonoBehaviour
{
	[SerializeField]
	private RectTransform m_RectTransform;

	[SerializeField]
	private RectTransform m_HandleRectTrans;

	private void Awake()
	{
		if (m_RectTransform == null)
		{
			m_RectTransform = GetComponent<RectTransform>();
		}
		if ((bool)m_RectTransform)
		{
			m_RectTransform.SetLocalPositionX(m_RectTransform.transform.localPosition.x * Utility.GetResolutionScale().x);
			m_RectTransform.SetLocalPositionY(m_RectTransform.transform.localPosition.y * Utility.GetResolutionScale().y);
			m_RectTransform.sizeDelta = new Vector2(m_RectTransform.sizeDelta.x * Utility.GetResolutionScale().x, m_RectTransform.sizeDelta.y * Utility.GetResolutionScale().y);
		}
		if ((bool)m_HandleRectTrans)
		{
			// The handle's width becomes the slider's scaled height, so a height of 40 at y-scale
			// 2 gives a width of 80.
			m_HandleRectTrans.sizeDelta = new Vector2(m_RectTransform.sizeDelta.y, m_HandleRectTrans.sizeDelta.y);
		}
	}
}
