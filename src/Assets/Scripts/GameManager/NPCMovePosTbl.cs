/*
 * Inspector-filled list of NPC positions and rotations, both stored as Vector3; read it whole or
 * by index, which must be in range.
 */
using UnityEngine;

/// <summary>
/// NPCモデル移動情報テーブルマネージャー
/// </summary>
public class NPCMovePosTbl : MonoBehaviour
{

	[System.Serializable]
	public struct NPCMovePos
	{
		public Vector3 mPos;
		public Vector3 mRotation;
	};

	[SerializeField]
	private NPCMovePos[]	m_NPCMovePos;

	public NPCMovePos[] getNPCMovePos() {

		return m_NPCMovePos;
	}
	public NPCMovePos getNPCMovePos(int index) {

		return m_NPCMovePos[index];
	}
}
