/*
 * Keeps an Inspector-edited table of mission unlock conditions, one entry per mission up to
 * Bass3Define.MissionMaxNum. Each entry lists required mission numbers in a fixed five-slot
 * MissionData array, where -1 marks an empty slot. getMissionDataNum counts the filled slots.
 * OnValidate holds the table length, non-null entries and slot count fixed during editing.
 */
using System;
using UnityEngine;

public class MissionInfoReleaseTbl : MonoBehaviour
{
    /// <summary>
    /// Sets the size of every MissionData array, both at construction and when OnValidate resizes
    /// it.
    /// </summary>
    static readonly int missionDataNum = 5;

    [Serializable]
    public class MissionInfoRelease
    {
        public GameManager.MissionReleaseType   missionType;        //解放するミッションタイプ
        public GameManager.CourseType           courseType;         //コースタイプ
        public int                              courseTypeMission;  //コースタイプが当てはまる数
        public int                              playerLv;           //釣り人レベル
        public int                              MissionStarNo;      //ミッション番号
        public int                              StarNum;            //星取得数
        public int                              MissionCrearNo;     //ミッション番号
        public int                              CrearNum;           //クリア数
        public int                              MissionReleaseNum;  //解放が必要なミッション数
        public bool                             isAndOr;            //SQLをandにするかORにするか
        public int[]                            MissionData = new int[missionDataNum];        //解放が必要なミッション番号列
        public MissionInfoRelease()
        {
            // Starts every slot at -1, so a new entry requires no missions until slots are filled
            // in.
            if ((MissionData != null) && (MissionData.Length != 0))
            {
                for (int i = 0; i < MissionData.Length; ++i)
                {
                    MissionData[i] = -1;
                }
            }
        }

        //指定解放ミッション数を数えるのをもっと汎用的にしてくれる関数
        public int getMissionDataNum()
        {
            int missionNum = 0;
            if ((MissionData != null) && (MissionData.Length != 0))
            {
                for (int i = 0; i < MissionData.Length; ++i)
                {
                    // Counts filled slots wherever they sit, so {3, -1, 7, -1, -1} gives 2.
                    if (MissionData[i] != -1)
                    {
                        ++missionNum;
                    }
                }
            }
            return missionNum;
        }
    }
    [SerializeField]
    private MissionInfoRelease[] m_MissionInfo = new MissionInfoRelease[Bass3Define.MissionMaxNum];

    // getter
    public MissionInfoRelease[] getMissionInfoRelease()
    {
        return m_MissionInfo;
    }

    public MissionInfoRelease getMissionInfoRelease(int index)
    {
        // An index outside 0 to MissionMaxNum-1 throws IndexOutOfRangeException.
        return m_MissionInfo[index];
    }

    void OnValidate()
    {
        
        if (m_MissionInfo != null)
        {
            if (m_MissionInfo.Length != Bass3Define.MissionMaxNum)
            {
                // Array.Resize drops extra entries or pads with nulls, and the loop below replaces
                // those nulls.
                Array.Resize(ref m_MissionInfo, Bass3Define.MissionMaxNum);
            }
        }

        
        if (m_MissionInfo != null)
        {
            for (int i = 0; i < m_MissionInfo.Length; ++i)
            { 
                if (m_MissionInfo[i] == null)
                {
                    m_MissionInfo[i] = new MissionInfoRelease();
                }
                // Trims or pads each entry to five slots, and padded slots hold 0 rather than -1.
                Array.Resize(ref m_MissionInfo[i].MissionData, missionDataNum);  
            }
        }
    }
}
