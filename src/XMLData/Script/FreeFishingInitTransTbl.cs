/*
 * Holds an inspector-set array of entries, each with start positions and rotations as Vector3
 * arrays, readable whole or by index.
 */
using UnityEngine;

public class FreeFishingInitTransTbl : MonoBehaviour {
	
	[System.Serializable]public struct FreeFishingInitTrans{
		public Vector3[] initPosition;
		public Vector3[] initRotation;
	}
	[SerializeField]
	private FreeFishingInitTrans[]	 m_FreeFishingTransInfo;	// 座標
	
	// getter
	public FreeFishingInitTrans[] getFreeFishingTransInfo() {
		return m_FreeFishingTransInfo;
	}
	public FreeFishingInitTrans getFreeFishingTransInfo(int index) {
		// An index outside the array throws IndexOutOfRangeException.
		return m_FreeFishingTransInfo[index];
	}
}
