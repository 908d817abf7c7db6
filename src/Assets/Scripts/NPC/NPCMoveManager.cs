/*
 * Picks a fishing spot for an NPC from the current course's table, trying to avoid spots other
 * NPCs hold, and returns a per-NPC Transform placed there.
 */
using UnityEngine;

/// <summary>
/// NPC移動先マネージャー
/// コース毎の移動先テーブルからNPCの次の釣り場を選ぶ
/// </summary>
public class NPCMoveManager : Singleton<NPCMoveManager>
{
	[SerializeField]
	private NPCMovePosTbl[]	m_NPCMovePosTbl;		// コース毎の移動先テーブル（GameManager.CourseType順）

	private Transform[]		mMovePos;				// NPC毎の移動先
	/// <summary>
	/// -1 means the NPC has no spot yet, so it never clashes in isUsed.
	/// </summary>
	private int[]			mMoveIndex;				// NPC毎に選んだテーブルの番号

	void Awake()
	{
		mMovePos = new Transform[Bass3Define.NpcMaxNum];
		mMoveIndex = new int[Bass3Define.NpcMaxNum];
		for (int i = 0; i < mMovePos.Length; i++)
		{
			// Each NPC reuses its own child transform, so a new call for that id moves the one
			// returned before.
			mMovePos[i] = new GameObject("NPCMovePos" + i).transform;
			mMovePos[i].parent = transform;
			mMoveIndex[i] = -1;
		}
	}

	/// <summary>
	/// NPCの移動先を選んで返す（他のNPCと同じ場所は避ける）
	/// </summary>
	public Transform GetMovePos(int id)
	{
		NPCMovePosTbl.NPCMovePos[] movePos = m_NPCMovePosTbl[(int)Singleton<GameManager>.Instance.getCourseType()].getNPCMovePos();

		int index = Random.Range(0, movePos.Length);
		for (int count = 0; count < movePos.Length && isUsed(id, index); count++)
		{
			// Probes forward with wrap-around from a random start; with five spots, a start of 3
			// and spots 3 and 4 taken, it settles on 0. If every spot is taken the loop stops
			// after one pass and keeps that index.
			index = (index + 1) % movePos.Length;
		}
		mMoveIndex[id] = index;

		mMovePos[id].position = movePos[index].mPos;
		mMovePos[id].eulerAngles = movePos[index].mRotation;
		return mMovePos[id];
	}

	// 他のNPCが使っている場所か
	private bool isUsed(int id, int index)
	{
		for (int i = 0; i < mMoveIndex.Length; i++)
		{
			if (i != id && mMoveIndex[i] == index)
			{
				return true;
			}
		}
		return false;
	}
}
