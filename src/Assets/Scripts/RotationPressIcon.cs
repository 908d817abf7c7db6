/*
 * Turns a tap on one ring item into a ring move chosen by the item's current slot in RotationGUI.
 * Slot 3 or 1 starts a one-slot right or left move, slot 4 or 0 runs a coroutine making two
 * one-slot moves 0.45 seconds apart, and slot 2 passes the tap to the unlock button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotationPressIcon : MonoBehaviour
{
    /// <summary>
    /// Same array object as RotationGUI's, so it sees slot changes as they happen.
    /// </summary>
    private RotationGUI.RotationInfo[] mRotationInfo;

    [SerializeField]
    private int m_RotationIconIndex;

    [SerializeField]
    private RotationGUI m_RotationGUI;

    private const int RightMoveMax = 2;

    private const int LeftMoveMax = 2;

    private const float DelayTime = 0.45f;

    private void Awake()
    {
        mRotationInfo = m_RotationGUI.getRotationInfo();
    }


    private void SliderIconPressed()
    {
        if (Singleton<GameManager>.Instance.OpenMissionWindowFlag)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Taps are ignored while the ring is swiping or moving.
        if (!m_RotationGUI.IsSwiping && !m_RotationGUI.IsRightMoveUpdate && !m_RotationGUI.IsLeftMoveUpdate)
        {
            if (mRotationInfo[m_RotationIconIndex].CurrentIndex == 3)
            {
                m_RotationGUI.RightButtonPressed(1);
            }
            else if (mRotationInfo[m_RotationIconIndex].CurrentIndex == 4)
            {          
              StartCoroutine( "DelayRightTwiceMove");    

            }else if(mRotationInfo[m_RotationIconIndex].CurrentIndex == 0)
            {
                StartCoroutine("DelayLeftTwiceMove");
            }
            else if (mRotationInfo[m_RotationIconIndex].CurrentIndex == 1)
            {
                m_RotationGUI.LeftButtonPressed(1);
            }else if(mRotationInfo[m_RotationIconIndex].CurrentIndex == 2)
            {
                 m_RotationGUI.TouchUnLockButton(m_RotationIconIndex);
            }
        }
    }


    /// <summary>
    /// A one-slot move takes about 1/6 second, so the 0.45-second wait lets it finish first. A call
    /// made while a move is still running is ignored by RightButtonPressed.
    /// </summary>
    private IEnumerator DelayRightTwiceMove()
    {
        for(int i = 0; i < RightMoveMax; i++)
        {
            m_RotationGUI.RightButtonPressed(1);
            yield return new WaitForSeconds(DelayTime);
        }
    }

    private IEnumerator DelayLeftTwiceMove()
    {
        for (int i = 0; i < LeftMoveMax; i++)
        {
            m_RotationGUI.LeftButtonPressed(1);
            yield return new WaitForSeconds(DelayTime);
        }
    }
}
