/*
 * Holds an Inspector-editable table of boat speed, acceleration and steering values, returned
 * whole or by index; OnValidate keeps the array at six entries.
 */
using UnityEngine;
using System;

public class BoatInfoTbl : MonoBehaviour {

    private static readonly int BoatDataNum = 10; 

    [Serializable]
    public class BoatInfo
    {
        public float SpeedParam;
        public float AccelParam;
        public float SteeringParam;
    }

    [SerializeField]
    private BoatInfo[] m_BoatInfo = new BoatInfo[6];


    public BoatInfo[]   getBoatInfoTbl(){

        return m_BoatInfo;
    }

    /// <summary>
    /// An index outside 0 to Length-1 throws IndexOutOfRangeException.
    /// </summary>
    public BoatInfo     getBoatInfoTbl( int index ){

        return      m_BoatInfo[index];
    }

    void OnValidate()
    {
        if ( null != m_BoatInfo )
        {
            // Resize keeps existing entries and drops any past six.
            if ( m_BoatInfo.Length != 6 )
            {
                System.Array.Resize<BoatInfo>( ref m_BoatInfo, 6);
            }
        }
    }

    ~BoatInfoTbl()
    {
    }
}
