/*
 * Turns a press on one carousel icon into the moves that bring it to the centre slot. An icon in
 * slot 1 or mMaxIndex takes one right or left step, and one in slot 2 or mMaxIndex-1 takes two
 * steps spaced by a coroutine. Icons in any other slot do nothing.
 */
using System.Collections;
using UnityEngine;

public class SliderIconPress : MonoBehaviour
{
	private SlideSelectionGUI.SliderInfo[] m_SliderInfo;

	private const int RightMoveMax = 2;

	private const int LeftMoveMax = 2;

	private const float DelayTime = 0.15f;

	[SerializeField]
	private int m_SliderIconIndex;

	[SerializeField]
	private SlideSelectionGUI m_SlideSelectionGUI;

	private void Awake()
	{
		// Keeps the live array, so mCurrentIndex is read as it stands at the moment of the press.
		m_SliderInfo = m_SlideSelectionGUI.getSliderInfo();
	}

	private void SliderIconPressed()
	{
		if (m_SliderInfo[m_SliderIconIndex].mCurrentIndex == 1)
		{
			m_SlideSelectionGUI.PressRightButton();
		}
		else if (m_SliderInfo[m_SliderIconIndex].mCurrentIndex == 2)
		{
			StartCoroutine("DelayRightTwiceMove");
		}
		else if (m_SliderInfo[m_SliderIconIndex].mCurrentIndex == m_SlideSelectionGUI.MaxIndex() - 1)
		{
			StartCoroutine("DelayLeftTwiceMove");
		}
		else if (m_SliderInfo[m_SliderIconIndex].mCurrentIndex == m_SlideSelectionGUI.MaxIndex())
		{
			m_SlideSelectionGUI.PressLeftButton();
		}
	}

	private IEnumerator DelayRightTwiceMove()
	{
		int i = 0;
		while (i < 2)
		{
			m_SlideSelectionGUI.PressRightButton();
			// A button step takes about 0.133 s at 7.5 per second, so the second press usually
			// lands after the first step ends; if it does not, PressRightButton drops it.
			yield return new WaitForSeconds(0.15f);
			i++;
		}
	}

	private IEnumerator DelayLeftTwiceMove()
	{
		int i = 0;
		while (i < 2)
		{
			m_SlideSelectionGUI.PressLeftButton();
			yield return new WaitForSeconds(0.15f);
			i++;
		}
	}
}
