/*
 * Dresses the demo riders and textures their boats before the intro animation plays. Start dresses
 * the player and each NPC through DemoPlayer, then gives the player the equipped boat at index 0.
 * NPC boats come from the course's NPC table in missions and from tournament replay data in
 * tournaments. updateParentPosition moves this object to a pose chosen by course and NPC count,
 * and setBoatTextureChange loads a numbered boat texture onto the boat mesh that holds a rider.
 */
using UnityEngine;

public class DemoAnimeParent : MonoBehaviour {

    [SerializeField]
    DemoAnimeParentTbl m_ParentInfoTable;                       // 親情報テーブル
	[SerializeField]
	DemoPlayer[] m_DemoPlayer;
	
    // Use this for initialization
	void Start () {
        // NpcCount excludes the player, so +1 adds the player at index 0; e.g. NpcCount 2 gives 3
        // and dresses indices 0 to 2. m_DemoPlayer must hold at least that many entries, and
        // DemoManager's Awake must already have set the count.
        int npcCount = Singleton<DemoManager>.Instance.NpcCount + 1;
		//着せ替え処理
        for (int i = 0; i < npcCount; i++)
        {
            m_DemoPlayer[i].ChangeDressTexture(i);
        }
		//ボートのテクスチャ変更処理
		//プレイヤー
        setBoatTextureChange(0,Singleton<GameManager>.Instance.PlayerData.getEquipBoat());
		//NPC表示数によってボートのテクスチャを変更
        NPCInfoTbl _nitbl = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());		
        MissionInfoTbl.MissionInfo mision = Singleton<GameManager>.Instance.GetMissionInformation;
		int replayIndex = 0;
        // A total of 2 means one NPC, so only boat 1 changes; in free fishing the total is 1 and
        // only the player's boat is set.
        if (npcCount == 2)
        {
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                setBoatTextureChange(1, (BoatManager.BoatType)_nitbl.getFishInfo(mision.npcDataNum[0].npcActorNum).npcBoatNumber);
            }
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
            {
                replayIndex = Singleton<GameManager>.Instance.NpcAId;
                // NpcAId selects the first opponent's replay entry, and NpcBId the second's.
                setBoatTextureChange(1, (BoatManager.BoatType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarBoat);
            }
        }
        else if (npcCount == 3)
        {
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                setBoatTextureChange(1, (BoatManager.BoatType)_nitbl.getFishInfo(mision.npcDataNum[0].npcActorNum).npcBoatNumber);
                setBoatTextureChange(2, (BoatManager.BoatType)_nitbl.getFishInfo(mision.npcDataNum[1].npcActorNum).npcBoatNumber);
            }
            else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
            {
                replayIndex = Singleton<GameManager>.Instance.NpcAId;
                setBoatTextureChange(1, (BoatManager.BoatType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarBoat);
                replayIndex = Singleton<GameManager>.Instance.NpcBId;
                setBoatTextureChange(2, (BoatManager.BoatType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarBoat);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    //アニメーションに合わせて親位置変更用
    public void updateParentPosition(int course,int anime)
    {
        DemoAnimeParentTbl.DemoAnimeParentInfo tempInfo = m_ParentInfoTable.getDemoAnimeParentInfoTbl(course);
        // The anime index selects a pose from the course's list; DemoManager passes its NPC count,
        // so each course needs one pose for every count it can pass.
        transform.position = tempInfo.m_ParentData[anime].ParentPosition;
        transform.eulerAngles = tempInfo.m_ParentData[anime].ParentRotation;
    }
	//テクスチャ着せ替え処理
	public bool setBoatTextureChange(int index,BoatManager.BoatType boatType)
	{
		bool changeFlag = false;
		//ボートのテクスチャを変更
        int serial = (int)boatType;
        // The boat type as a two-digit number builds the resource path; e.g. type 7 loads
        // boat/boat_07.
        Texture texture = Resources.Load("boat/boat_" + serial.ToString("D2")) as Texture;
		// With no texture at that path, the material is left untouched and false is returned.
		if(texture)
		{
			// The texture goes on the MeshRenderer of the rider's parent, so each DemoPlayer must
			// be parented under its boat mesh; reading .material gives that renderer its own
			// material instance.
			m_DemoPlayer[index].transform.parent.GetComponent<MeshRenderer>().material.mainTexture = texture;
			changeFlag = true;
		}
		return changeFlag;
	}
}
