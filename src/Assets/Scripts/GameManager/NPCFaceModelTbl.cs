/*
 * Inspector-filled table of face model strings; callers read the whole array or one entry by
 * index, which must be in range.
 */
using UnityEngine;

/// <summary>
/// NPCモデル顔テーブルマネージャー
/// </summary>
public class NPCFaceModelTbl : MonoBehaviour
{

	[System.Serializable]
	public struct FaceModelTbl
	{
		public string		faceUseModel;
	};

	[SerializeField]
	private FaceModelTbl[]	m_FaceModelTbl;

	public FaceModelTbl[] getFaceModelTbl() {

		return m_FaceModelTbl;
	}
	public FaceModelTbl getFaceModelTbl(int index) {

		return m_FaceModelTbl[index];
	}
}
