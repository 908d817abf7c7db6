/*
 * Dresses one demo character chosen by index: 0 is the player, built from the equipped face and
 * clothes through the dress table. Higher indices are NPCs, taken from tournament replay avatars
 * or from the mission's NPC table. Each branch instantiates a face prefab from Resources under the
 * body, sets face and body textures on named skinned meshes, and caches both animators. Only the
 * player branch starts the boat_sitting animation.
 */
using UnityEngine;

public class DemoPlayer : MonoBehaviour {

	[SerializeField]
	DressInfoTbl m_DressInfoTbl;			//着せ替え情報テーブル
	
	[SerializeField]
	Transform m_PlayerBodyTrans;

	[SerializeField]
	NPCFaceModelTbl m_NPCFaceModelTbl;			//顔パーツ情報テーブル

	[SerializeField]
	GameObject m_Body;
	GameObject m_Face;

	Animator m_BodyAnimator;
	Animator m_FaceAnimator;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeDressTexture(int num)
	{
        if (m_PlayerBodyTrans)
        {
            // The player's face is parented under m_PlayerBodyTrans; NPC faces are parented under
            // m_Body.
            if (num == 0)
            {			
                int _faceData = Singleton<GameManager>.Instance.PlayerData.getEquipFace();			//装備している顔
                int _wearData = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();		//装備しているウェアー

                // The same faceUseModel string names both the prefab under Face/ and the child
                // mesh found with the orj_ctr: prefix, so the two must match.
                GameObject _Target = Instantiate(Resources.Load<GameObject>("Face/" + m_DressInfoTbl.getDressInfo(_faceData).faceUseModel), Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
                // Assigning parent keeps the world pose, so the local position and rotation are
                // reset right after to snap the face onto the body.
                _Target.transform.parent = m_PlayerBodyTrans.transform;
                _Target.transform.localPosition = Vector3.zero;
                _Target.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

                _Target.transform.Find("orj_ctr:" + m_DressInfoTbl.getDressInfo(_faceData).faceUseModel).GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Texture/Face/" + m_DressInfoTbl.getDressInfo(_faceData).faceTexturePath) as Texture;
                // The body mesh is always the child orj_ctr:bass3_pl_body00, whatever clothes are
                // worn; only its texture changes.
                m_PlayerBodyTrans.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Texture/Clothes/" + m_DressInfoTbl.getDressInfo(_wearData).bodyTexturePath) as Texture;

                // The animators are kept in fields so the face and body can be played together.
                m_FaceAnimator = _Target.GetComponent<Animator>();
                m_BodyAnimator = m_Body.GetComponent<Animator>();

                m_FaceAnimator.Play("boat_sitting");
                m_BodyAnimator.Play("boat_sitting");
            }
            else if (num != 0)
            {
                // Any status other than Tournament takes the mission branch below.
                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
                {
                    int faceNo = 0;
                    int clothNo = 0;
                    // num 1 reads the NpcAId replay entry; any other nonzero num reads the NpcBId
                    // entry.
                    if (num == 1)
                    {
                        int replayIndex = Singleton<GameManager>.Instance.NpcAId;
                        faceNo = Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarFace;
                        clothNo = Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarBody;
                    }
                    else
                    {
                        int replayIndex = Singleton<GameManager>.Instance.NpcBId;
                        faceNo = Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarFace;
                        clothNo = Singleton<GameManager>.Instance.TournamentReplayDataNpc[replayIndex].AvatarBody;
                    }
                    m_Face = Instantiate(Resources.Load<GameObject>("Face/" + m_NPCFaceModelTbl.getFaceModelTbl(faceNo).faceUseModel), Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
                    m_Face.transform.parent = m_Body.transform;
                    m_Face.transform.localPosition = Vector3.zero;
                    m_Face.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                    // Tournament textures are found by number rather than by a table path; e.g.
                    // faceNo 4 and clothNo 12 load bass3_man_face04 and bass3_man_body12.
                    m_Face.transform.Find("orj_ctr:" + m_NPCFaceModelTbl.getFaceModelTbl(faceNo).faceUseModel).GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Texture/Face/bass3_man_face" + faceNo.ToString("D2")) as Texture;
                    m_Body.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Texture/Clothes/bass3_man_body" + clothNo.ToString("D2")) as Texture;

                    m_FaceAnimator = m_Face.GetComponent<Animator>();
                    m_BodyAnimator = m_Body.GetComponent<Animator>();
                }
                else
                {
                    MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
                    // With an empty NPC list, this character is left undressed.
                    if (info.npcDataNum.Length != 0)
                    {
                        // NPC characters start at index 1 while npcDataNum starts at 0, so num is
                        // shifted down; e.g. character 2 reads npcDataNum[1].
                        --num;
                        // The NPC's appearance comes from the current course's NPC table, keyed by
                        // the mission entry's actor number.
                        NPCInfoTbl.NPCInfo _inpc = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType()).getFishInfo(info.npcDataNum[num].npcActorNum);

                        m_Face = Instantiate(Resources.Load<GameObject>("Face/" + _inpc.faceUseModel), Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
                        m_Face.transform.parent = m_Body.transform;
                        m_Face.transform.localPosition = Vector3.zero;
                        m_Face.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

                        m_Face.transform.Find("orj_ctr:" + _inpc.faceUseModel).GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Texture/Face/" + _inpc.faceTexturePath) as Texture;
                        m_Body.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Texture/Clothes/" + _inpc.bodyTexturePath) as Texture;

                        m_FaceAnimator = m_Face.GetComponent<Animator>();
                        m_BodyAnimator = m_Body.GetComponent<Animator>();
                    }
                }
            }
        }
	}
}
