/*
 * Holds an inspector-filled array of face and body texture paths plus a face model name per entry,
 * returned whole or by index.
 */
using UnityEngine;

public class DressInfoTbl : MonoBehaviour {
	
	[System.Serializable]public struct DressInfo{		// ドレス情報構造体
		public string	faceTexturePath;
		public string faceUseModel;
		public string bodyTexturePath;
	}
	
	[SerializeField]
	private DressInfo[] m_DressInfo;	// ドレスタイプ

	// getter
	public DressInfo[] getDressInfo() {
		return m_DressInfo;
	}
	public DressInfo getDressInfo(int index) {
		// No bounds check; an out-of-range index throws IndexOutOfRangeException.
		return m_DressInfo[index];
	}
}
