/*
 * Runs a looping carousel of GUI objects in which each entry's mCurrentIndex names its slot: slot
 * 0 is drawn at scale 2, slots 1 and mMaxIndex at 1.8, slots 2 and mMaxIndex-1 at 1.6, and slots 3
 * and mMaxIndex-2 hold hidden entries ready to slide in. Update reads the touch state each frame
 * through FlicInputDetermination. A flick or a Press method starts a timed one-slot step that
 * RightMoveUpdate or LeftMoveUpdate plays out. A held drag instead moves the sliders directly
 * through SwipMoveUpdate, and SwipReset snaps them on release. Every completed step rotates all
 * mCurrentIndex values by one with wraparound, so slot numbers and the positions captured in Start
 * must stay in step.
 */
using System;
using UnityEngine;

public class SlideSelectionGUI : MonoBehaviour
{
	/// <summary>
	/// Pairs a slider object with the slot it currently occupies; mCurrentIndex is rewritten by
	/// every completed step and read by other components through getSliderInfo.
	/// </summary>
	[Serializable]
	public struct SliderInfo
	{
		[SerializeField]
		public GameObject m_SliderGUI;

		[SerializeField]
		public int mCurrentIndex;
	}

	/// <summary>
	/// Drag progress toward one step, from 0 (each entry at its own slot) to 1 (at the neighbouring
	/// slot); reaching 1 commits the step.
	/// </summary>
	private float mSwipDamping;

	/// <summary>
	/// Set on every pressed frame so that the first frame without a press runs SwipReset exactly
	/// once.
	/// </summary>
	private bool mIsResetSwipReset;

	private float mSwipDiff;

	private const float CenterScale = 2f;

	private const float OneHorizontalScale = 1.8f;

	private const float TwoHorizontalScale = 1.6f;

	private const float DampingValue = 7.5f;

	private int mPageNum = 1;

	/// <summary>
	/// Start-time world position of each array entry, later used as the fixed target of the slot
	/// with the same number, so the lookup matches slot to position only when entry i starts with
	/// mCurrentIndex i.
	/// </summary>
	private Vector3[] mInitSliderPos;

	private Vector3 mLeftDisplayPreparationPos;

	private Vector3 mRightDisplayPreparationPos;

	/// <summary>
	/// Interpolation factor of a right button step, grown by 7.5 per second; the step ends once it
	/// reaches 1 and it is then set back to 0.
	/// </summary>
	private float mRightDamping;

	/// <summary>
	/// Same role as mRightDamping for a left button step.
	/// </summary>
	private float mLeftDamping;

	/// <summary>
	/// Screen size divided by the Bass3Define reference size, refreshed each Update and multiplied
	/// into every slot scale.
	/// </summary>
	private float scaleResolutionRateWidth;

	private float scaleResolutionRateHeight;

	private float mMoveWidth;

	/// <summary>
	/// True while RightMoveUpdate runs; the Press methods never set either move flag while one of
	/// them is already set.
	/// </summary>
	private bool mIsRightButtonMove;

	private bool mIsLeftButtonMove;

	private bool mIsRightSwipButtonMove;

	private bool mIsLeftSwipButtonMove;

	private int mMaxIndex;

	[SerializeField]
	private SliderInfo[] m_SliderInfo;

	[SerializeField]
	private Camera m_GUICamera;

	/// <summary>
	/// Viewport y band, 0 at the bottom and 1 at the top with the defaults, inside which a flick is
	/// accepted.
	/// </summary>
	[SerializeField]
	private float m_ScreenYMin;

	[SerializeField]
	private float m_ScreenYMax = 1f;

	private void Start()
	{
		// Positions are captured before any step, so every later move lerps between these fixed
		// slot positions rather than drifting ones.
		mInitSliderPos = new Vector3[m_SliderInfo.Length];
		mMaxIndex = m_SliderInfo.Length - 1;
		// Entries 3 and 7 are read here, so the array needs at least eight entries or Start
		// throws.
		mLeftDisplayPreparationPos = m_SliderInfo[7].m_SliderGUI.transform.position;
		mRightDisplayPreparationPos = m_SliderInfo[3].m_SliderGUI.transform.position;
		for (int i = 0; i < m_SliderInfo.Length; i++)
		{
			// Hides entries 3 through mMaxIndex-2; with ten entries that hides 3 to 7 and leaves
			// 0, 1, 2, 8 and 9 visible.
			if (3 <= i && i <= mMaxIndex - 2)
			{
				m_SliderInfo[i].m_SliderGUI.SetActive(false);
			}
			mInitSliderPos[i] = m_SliderInfo[i].m_SliderGUI.transform.position;
		}
		mMoveWidth = m_SliderInfo[1].m_SliderGUI.transform.position.x;
	}

	/// <summary>
	/// Advances a button step that moves every visible entry one slot toward lower numbers. Each
	/// frame it lerps from the current position toward the next slot's captured position with a
	/// growing factor, so the motion eases out, and sets the destination scale. Example: at 60 fps
	/// the factor rises by 0.125 per frame and reaches 1 after about 8 frames, roughly 0.13 s.
	/// </summary>
	private void RightMoveUpdate()
	{
		mRightDamping += 7.5f * Time.deltaTime;
		for (int i = 0; i < m_SliderInfo.Length; i++)
		{
			// Slot 1 becomes the centre and takes the full scale.
			if (m_SliderInfo[i].mCurrentIndex == 1)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[0], mRightDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(2f * scaleResolutionRateWidth, 2f * scaleResolutionRateHeight, 1f);
			}
			// The centre entry wraps round to the last slot's position.
			if (m_SliderInfo[i].mCurrentIndex == 0)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[mMaxIndex], mRightDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
			}
			if (m_SliderInfo[i].mCurrentIndex == 2)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[1], mRightDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
			}
			if (m_SliderInfo[i].mCurrentIndex == mMaxIndex)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[mMaxIndex - 1], mRightDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
			}
			// The hidden entry in slot 3, activated by PressRightButton, slides into slot 2's
			// place.
			if (m_SliderInfo[i].mCurrentIndex == 3)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[2], mRightDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
			}
			// Slot mMaxIndex-1 leaves view into the hidden slot mMaxIndex-2; no scale is set
			// because it is deactivated at the commit.
			if (m_SliderInfo[i].mCurrentIndex == mMaxIndex - 1)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[mMaxIndex - 2], mRightDamping);
			}
		}
		// Renumbering waits for the last lerp, which with factor 1 lands each entry exactly on its
		// target.
		if (mRightDamping >= 1f)
		{
			for (int j = 0; j < m_SliderInfo.Length; j++)
			{
				// Decrement with wrap, so 0 becomes mMaxIndex, matching the wraparound move above.
				m_SliderInfo[j].mCurrentIndex--;
				if (m_SliderInfo[j].mCurrentIndex < 0)
				{
					m_SliderInfo[j].mCurrentIndex = mMaxIndex;
				}
				// The entry that just became slot 3 jumps to slot 3's captured position, so a
				// later right step slides it in from there.
				if (m_SliderInfo[j].mCurrentIndex == 3)
				{
					m_SliderInfo[j].m_SliderGUI.transform.position = mInitSliderPos[3];
				}
				// The entry that just moved into slot mMaxIndex-2 is hidden.
				if (m_SliderInfo[j].mCurrentIndex == mMaxIndex - 2)
				{
					m_SliderInfo[j].m_SliderGUI.SetActive(false);
				}
			}
			// Clearing the flag stops Update from calling this method and lets the Press methods
			// start another step.
			mRightDamping = 0f;
			mIsRightButtonMove = false;
		}
	}

	/// <summary>
	/// Mirror of RightMoveUpdate: every entry moves one slot toward higher numbers, slot mMaxIndex
	/// wraps to slot 0's position, and the commit increments each mCurrentIndex with wrap.
	/// </summary>
	private void LeftMoveUpdate()
	{
		mLeftDamping += 7.5f * Time.deltaTime;
		for (int i = 0; i < m_SliderInfo.Length; i++)
		{
			if (m_SliderInfo[i].mCurrentIndex == mMaxIndex)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[0], mLeftDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(2f * scaleResolutionRateWidth, 2f * scaleResolutionRateHeight, 1f);
			}
			if (m_SliderInfo[i].mCurrentIndex == mMaxIndex - 1)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[mMaxIndex], mLeftDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
			}
			if (m_SliderInfo[i].mCurrentIndex == 0)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[1], mLeftDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
			}
			// The hidden entry in slot mMaxIndex-2, activated by PressLeftButton, slides into slot
			// mMaxIndex-1.
			if (m_SliderInfo[i].mCurrentIndex == mMaxIndex - 2)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[mMaxIndex - 1], mLeftDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
			}
			if (m_SliderInfo[i].mCurrentIndex == 1)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[2], mLeftDamping);
				m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
			}
			// The entry leaving slot 2 goes to the hidden slot 3 position and keeps its scale,
			// since it is deactivated at the commit.
			if (m_SliderInfo[i].mCurrentIndex == 2)
			{
				m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(m_SliderInfo[i].m_SliderGUI.transform.position, mInitSliderPos[3], mLeftDamping);
			}
		}
		if (!(mLeftDamping >= 1f))
		{
			return;
		}
		for (int j = 0; j < m_SliderInfo.Length; j++)
		{
			m_SliderInfo[j].mCurrentIndex++;
			if (m_SliderInfo[j].mCurrentIndex > mMaxIndex)
			{
				m_SliderInfo[j].mCurrentIndex = 0;
			}
			// The entry that just became slot mMaxIndex-3 jumps to slot mMaxIndex-2's captured
			// position, ready for a later left step.
			if (m_SliderInfo[j].mCurrentIndex == mMaxIndex - 3)
			{
				m_SliderInfo[j].m_SliderGUI.transform.position = mInitSliderPos[mMaxIndex - 2];
			}
			// The entry that just moved into slot 3 is hidden.
			if (m_SliderInfo[j].mCurrentIndex == 3)
			{
				m_SliderInfo[j].m_SliderGUI.SetActive(false);
			}
		}
		mLeftDamping = 0f;
		mIsLeftButtonMove = false;
	}

	/// <summary>
	/// Moves the sliders with a drag. Unlike the button steps, each position is recomputed from the
	/// entry's own slot position toward its neighbour's, with the drag fraction as factor, so the
	/// sliders follow the finger both ways. A positive drag uses the slot mapping of LeftMoveUpdate
	/// and a negative one that of RightMoveUpdate; isReset finishes the gesture instead.
	/// </summary>
	private void SwipMoveUpdate(bool isReset = false)
	{
		if (isReset)
		{
			// On release, progress snaps to the nearer end. 0.4 becomes 0, so each entry returns
			// to its own slot's captured x and y with that branch's forced z. 0.6 becomes 1 and
			// commits the step below, using the sign still held in CurrentDiffX.
			mSwipDamping = ((!(mSwipDamping < 0.5f)) ? 1f : 0f);
		}
		else
		{
			// A drag of 240 units of CurrentDiffX equals one full slot, so -120 gives 0.5; the
			// sign only picks the branch below. Values above 1 are clamped by Lerp and trigger the
			// commit.
			mSwipDamping = TouchManager.Instance.CurrentDiffX / 240f;
			mSwipDamping = Mathf.Abs(mSwipDamping);
		}
		// If CurrentDiffX is 0, neither branch runs and only the release loop at the end can act.
		if (TouchManager.Instance.CurrentDiffX > 0f)
		{
			for (int i = 0; i < m_SliderInfo.Length; i++)
			{
				// Past 20% of a step the entry in slot 7 is shown and the one in slot 3 hidden;
				// the literal 7 equals mMaxIndex-2 only with ten entries.
				if (mSwipDamping >= 0.2f)
				{
					if (m_SliderInfo[i].mCurrentIndex == 7)
					{
						m_SliderInfo[i].m_SliderGUI.SetActive(true);
					}
					if (m_SliderInfo[i].mCurrentIndex == 3)
					{
						m_SliderInfo[i].m_SliderGUI.SetActive(false);
					}
				}
				if (m_SliderInfo[i].mCurrentIndex == mMaxIndex)
				{
					m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[i].mCurrentIndex], mInitSliderPos[0], mSwipDamping);
					// Below 0.8 the z is forced to a fixed depth per starting slot; from 0.8 on
					// the lerped z stands and the destination slot's scale is applied.
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[i].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[i].m_SliderGUI.transform.position.x, m_SliderInfo[i].m_SliderGUI.transform.position.y, 10f);
					}
					else
					{
						m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(2f * scaleResolutionRateWidth, 2f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[i].mCurrentIndex == mMaxIndex - 1)
				{
					m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[i].mCurrentIndex], mInitSliderPos[mMaxIndex], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[i].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[i].m_SliderGUI.transform.position.x, m_SliderInfo[i].m_SliderGUI.transform.position.y, 20f);
					}
					else
					{
						m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[i].mCurrentIndex == 0)
				{
					m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[i].mCurrentIndex], mInitSliderPos[1], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[i].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[i].m_SliderGUI.transform.position.x, m_SliderInfo[i].m_SliderGUI.transform.position.y, 0f);
					}
					else
					{
						m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[i].mCurrentIndex == mMaxIndex - 2)
				{
					m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[i].mCurrentIndex], mInitSliderPos[mMaxIndex - 1], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[i].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[i].m_SliderGUI.transform.position.x, m_SliderInfo[i].m_SliderGUI.transform.position.y, 30f);
					}
					else
					{
						m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[i].mCurrentIndex == 1)
				{
					m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[i].mCurrentIndex], mInitSliderPos[2], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[i].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[i].m_SliderGUI.transform.position.x, m_SliderInfo[i].m_SliderGUI.transform.position.y, 10f);
					}
					else
					{
						m_SliderInfo[i].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[i].mCurrentIndex == 2)
				{
					// Slot 2 heads to the hidden slot 3 position and keeps its scale.
					m_SliderInfo[i].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[i].mCurrentIndex], mInitSliderPos[3], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[i].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[i].m_SliderGUI.transform.position.x, m_SliderInfo[i].m_SliderGUI.transform.position.y, 20f);
					}
				}
			}
			// A full slot of drag commits the step the way LeftMoveUpdate does, then zeroes
			// TouchManager's CurrentDiffX and mSwipDamping; mPageNum counts committed swipes.
			if (mSwipDamping >= 1f)
			{
				for (int j = 0; j < m_SliderInfo.Length; j++)
				{
					m_SliderInfo[j].mCurrentIndex++;
					if (m_SliderInfo[j].mCurrentIndex > mMaxIndex)
					{
						m_SliderInfo[j].mCurrentIndex = 0;
					}
					if (m_SliderInfo[j].mCurrentIndex == mMaxIndex - 3)
					{
						m_SliderInfo[j].m_SliderGUI.transform.position = mInitSliderPos[mMaxIndex - 2];
					}
					if (m_SliderInfo[j].mCurrentIndex == 3)
					{
						m_SliderInfo[j].m_SliderGUI.SetActive(false);
					}
				}
				TouchManager.Instance.CurrentDiffX = 0f;
				mPageNum++;
				mSwipDamping = 0f;
			}
		}
		else if (TouchManager.Instance.CurrentDiffX < 0f)
		{
			for (int k = 0; k < m_SliderInfo.Length; k++)
			{
				// Mirror of the positive branch: slot 3 is shown because it will slide into slot
				// 2, and slot 7 is hidden.
				if (mSwipDamping >= 0.2f)
				{
					if (m_SliderInfo[k].mCurrentIndex == 3)
					{
						m_SliderInfo[k].m_SliderGUI.SetActive(true);
					}
					if (m_SliderInfo[k].mCurrentIndex == 7)
					{
						m_SliderInfo[k].m_SliderGUI.SetActive(false);
					}
				}
				if (m_SliderInfo[k].mCurrentIndex == 1)
				{
					m_SliderInfo[k].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[k].mCurrentIndex], mInitSliderPos[0], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[k].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[k].m_SliderGUI.transform.position.x, m_SliderInfo[k].m_SliderGUI.transform.position.y, 10f);
					}
					else
					{
						m_SliderInfo[k].m_SliderGUI.transform.localScale = new Vector3(2f * scaleResolutionRateWidth, 2f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[k].mCurrentIndex == 0)
				{
					m_SliderInfo[k].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[k].mCurrentIndex], mInitSliderPos[mMaxIndex], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[k].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[k].m_SliderGUI.transform.position.x, m_SliderInfo[k].m_SliderGUI.transform.position.y, 0f);
					}
					else
					{
						m_SliderInfo[k].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[k].mCurrentIndex == 2)
				{
					m_SliderInfo[k].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[k].mCurrentIndex], mInitSliderPos[1], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[k].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[k].m_SliderGUI.transform.position.x, m_SliderInfo[k].m_SliderGUI.transform.position.y, 20f);
					}
					else
					{
						m_SliderInfo[k].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[k].mCurrentIndex == mMaxIndex)
				{
					m_SliderInfo[k].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[k].mCurrentIndex], mInitSliderPos[mMaxIndex - 1], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[k].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[k].m_SliderGUI.transform.position.x, m_SliderInfo[k].m_SliderGUI.transform.position.y, 10f);
					}
					else
					{
						m_SliderInfo[k].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[k].mCurrentIndex == 3)
				{
					m_SliderInfo[k].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[k].mCurrentIndex], mInitSliderPos[2], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[k].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[k].m_SliderGUI.transform.position.x, m_SliderInfo[k].m_SliderGUI.transform.position.y, 30f);
					}
					else
					{
						m_SliderInfo[k].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
					}
				}
				if (m_SliderInfo[k].mCurrentIndex == mMaxIndex - 1)
				{
					m_SliderInfo[k].m_SliderGUI.transform.position = Vector3.Lerp(mInitSliderPos[m_SliderInfo[k].mCurrentIndex], mInitSliderPos[mMaxIndex - 2], mSwipDamping);
					if (mSwipDamping < 0.8f)
					{
						m_SliderInfo[k].m_SliderGUI.transform.position = new Vector3(m_SliderInfo[k].m_SliderGUI.transform.position.x, m_SliderInfo[k].m_SliderGUI.transform.position.y, 20f);
					}
				}
			}
			// Commits the way RightMoveUpdate does; mPageNum also increases here, so it counts
			// steps in either direction.
			if (mSwipDamping >= 1f)
			{
				for (int l = 0; l < m_SliderInfo.Length; l++)
				{
					m_SliderInfo[l].mCurrentIndex--;
					if (m_SliderInfo[l].mCurrentIndex < 0)
					{
						m_SliderInfo[l].mCurrentIndex = mMaxIndex;
					}
					if (m_SliderInfo[l].mCurrentIndex == 3)
					{
						m_SliderInfo[l].m_SliderGUI.transform.position = mInitSliderPos[3];
					}
					if (m_SliderInfo[l].mCurrentIndex == mMaxIndex - 2)
					{
						m_SliderInfo[l].m_SliderGUI.SetActive(false);
					}
				}
				TouchManager.Instance.CurrentDiffX = 0f;
				mPageNum++;
				mSwipDamping = 0f;
			}
		}
		// The loop below runs only on the release pass.
		if (!isReset)
		{
			return;
		}
		// Settles visibility and scale by final slot. Both hidden slots are deactivated, slot 0
		// gets scale 2, slots 9 and 1 get 1.8, and slots 8 and 2 get 1.6. These literals match
		// mMaxIndex, mMaxIndex-1 and mMaxIndex-2 only when the array has ten entries.
		for (int m = 0; m < m_SliderInfo.Length; m++)
		{
			if (m_SliderInfo[m].mCurrentIndex == 3)
			{
				m_SliderInfo[m].m_SliderGUI.SetActive(false);
			}
			if (m_SliderInfo[m].mCurrentIndex == 7)
			{
				m_SliderInfo[m].m_SliderGUI.SetActive(false);
			}
			if (m_SliderInfo[m].mCurrentIndex == 0)
			{
				m_SliderInfo[m].m_SliderGUI.transform.localScale = new Vector3(2f * scaleResolutionRateWidth, 2f * scaleResolutionRateHeight, 1f);
			}
			else if (m_SliderInfo[m].mCurrentIndex == 9 || m_SliderInfo[m].mCurrentIndex == 1)
			{
				m_SliderInfo[m].m_SliderGUI.transform.localScale = new Vector3(1.8f * scaleResolutionRateWidth, 1.8f * scaleResolutionRateHeight, 1f);
			}
			else if (m_SliderInfo[m].mCurrentIndex == 8 || m_SliderInfo[m].mCurrentIndex == 2)
			{
				m_SliderInfo[m].m_SliderGUI.transform.localScale = new Vector3(1.6f * scaleResolutionRateWidth, 1.6f * scaleResolutionRateHeight, 1f);
			}
		}
	}

	/// <summary>
	/// Finishes a drag by snapping it through SwipMoveUpdate's release pass, then sets mPageNum
	/// back to 1.
	/// </summary>
	private void SwipReset()
	{
		SwipMoveUpdate(true);
		mPageNum = 1;
	}

	/// <summary>
	/// Refreshes the resolution ratios before anything scales with them, handles input, then
	/// advances at most one button step per frame, with right taking precedence.
	/// </summary>
	private void Update()
	{
		scaleResolutionRateWidth = (float)Screen.width / Bass3Define.OriginalWidth;
		scaleResolutionRateHeight = (float)Screen.height / Bass3Define.OriginalHeight;
		FlicInputDetermination();
		if (mIsRightButtonMove)
		{
			RightMoveUpdate();
		}
		else if (mIsLeftButtonMove)
		{
			LeftMoveUpdate();
		}
	}

	/// <summary>
	/// Sorts each frame's touch state into three cases. A flick inside the accepted viewport band
	/// starts a button step, a held press drags the sliders, and the first frame after a drag ends
	/// snaps them.
	/// </summary>
	private void FlicInputDetermination()
	{
		if (TouchManager.Instance.IsFlick())
		{
			// Round-trips the pointer through world space to get its viewport y, which runs from 0
			// at the bottom to 1 at the top of the camera view.
			Vector3 position = m_GUICamera.ScreenToWorldPoint(Input.mousePosition);
			Vector3 vector = m_GUICamera.WorldToViewportPoint(position);
			if (m_ScreenYMin <= vector.y && m_ScreenYMax >= vector.y)
			{
				// Direction code 6 starts a left step and code 4 a right step; any other code is
				// ignored.
				if (TouchManager.Instance.Direction() == 6)
				{
					PressLeftButton();
				}
				else if (TouchManager.Instance.Direction() == 4)
				{
					PressRightButton();
				}
			}
		}
		else if (TouchManager.Instance.IsPressed())
		{
			SwipMoveUpdate();
			mIsResetSwipReset = true;
		}
		else if (!TouchManager.Instance.IsPressed() && mIsResetSwipReset)
		{
			SwipReset();
			mIsResetSwipReset = false;
		}
	}

	/// <summary>
	/// Starts a right step only when no button step is running, so presses during an animation are
	/// dropped. It first shows the hidden slot-3 entry that RightMoveUpdate slides into view.
	/// </summary>
	public void PressRightButton()
	{
		if (!mIsRightButtonMove && !mIsLeftButtonMove)
		{
			for (int i = 0; i < m_SliderInfo.Length; i++)
			{
				if (m_SliderInfo[i].mCurrentIndex == 3)
				{
					m_SliderInfo[i].m_SliderGUI.SetActive(true);
				}
			}
			mIsRightButtonMove = true;
		}
	}

	/// <summary>
	/// Uses the same guard as PressRightButton; it shows the hidden entry in slot mMaxIndex-2
	/// before LeftMoveUpdate slides it into slot mMaxIndex-1.
	/// </summary>
	public void PressLeftButton()
	{
		if (!mIsRightButtonMove && !mIsLeftButtonMove)
		{
			for (int i = 0; i < m_SliderInfo.Length; i++)
			{
				if (m_SliderInfo[i].mCurrentIndex == mMaxIndex - 2)
				{
					m_SliderInfo[i].m_SliderGUI.SetActive(true);
				}
			}
			mIsLeftButtonMove = true;
		}
	}

	/// <summary>
	/// Returns the live array itself, so callers read mCurrentIndex values as steps rewrite them.
	/// </summary>
	public SliderInfo[] getSliderInfo()
	{
		return m_SliderInfo;
	}

	/// <summary>
	/// Highest slot number, set in Start; it is 0 before Start runs.
	/// </summary>
	public int MaxIndex()
	{
		return mMaxIndex;
	}
}
