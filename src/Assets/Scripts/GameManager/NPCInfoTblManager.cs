using UnityEngine;

/// <summary>
/// NPC情報テーブルマネージャー
/// </summary>
public class NPCInfoTblManager : Singleton<NPCInfoTblManager>
{

	[SerializeField]
	private NPCInfoTbl[]	m_npcInfoTbl;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public NPCInfoTbl GetNPCInfoTbl( int valCourseType )
	{ 
		return m_npcInfoTbl[valCourseType];
	}
}
