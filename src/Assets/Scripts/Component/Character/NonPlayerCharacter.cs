/*
 * Runs one computer-controlled angler through a frame-by-frame state machine. Start runs once and
 * picks menu or in-game mode, places the boat, creates a floating name label and loads the face
 * and clothes textures; after that, Update calls one state method per frame. In a match the cycle
 * is Init, CastingHold, Casting, Retrieve, then either Fight or straight to Move, and back to
 * Init. On the title menu it is MenuInit, MenuWait, Init and onward, with Move returning to
 * MenuInit. The casting and retrieving methods share state through m_NPCInformation's CastingInfo
 * and LineInfo, each reading what the previous state left there. Missions roll bites and fish
 * sizes from tables, while tournaments replay recorded catch times and fish data.
 */
using UnityEngine;
using System;

/// <summary>
/// One instance drives one angler; its Id chooses the mission table row, or in tournaments the
/// replay record (NpcAId for Id 0, NpcBId for any other Id).
/// </summary>
public class NonPlayerCharacter : MonoBehaviour
{
    /// <summary>
    /// Facing values handed to the model's RitriaveDirection; every assignment in this class sets
    /// Front.
    /// </summary>
    public enum NPCDirection : int
    {
        Front,
        Left,
        Right,
        FrontUp,
        LeftUp,
        RightUp,
    }
    
    /// <summary>
    /// Values dispatched by Update's switch; MenuInit and MenuWait take the place of Init as the
    /// entry point on the title menu.
    /// </summary>
    public enum StateType : int
    {
        Init,
        CastingHold,
        Casting,
        Retrieve,
        Fight,
        Move,
        MenuInit,
        MenuWait,
    }

    /// <summary>
    /// Added to CastingInfo.castCnt3 once per CastLoop call, so cast timing counts frames rather
    /// than seconds.
    /// </summary>
    public const float AnimSpd = 1.5f;
    /// <summary>
    /// Frames CastLoop waits with the lure hanging before a throw may start: 15 calls fill
    /// mCastDownWaitCT, one more arms mIsCastDownWaitFlag, so the throw begins on the 16th call.
    /// </summary>
    public const float CastWait = 15.0f;
    /// <summary>
    /// Divides the cast distance into per-frame flight steps (castPointDist 12 gives 0.4 per frame,
    /// about 30 frames of flight); nameBillBoard reuses it as a 30-unit visibility range.
    /// </summary>
    public const float CastLineFrame = 30.0f;

    /// <summary>
    /// Limit on mCastAnimCount: beyond it the throw can no longer start and CastLoop's landing
    /// branch is entered regardless of castCnt3.
    /// </summary>
    public const float CastAnimMax = 210.0f;
    /// <summary>
    /// castCnt3 restarts here when a throw starts; at 1.5 per frame it reaches CastTimerDown (42)
    /// after 16 frames.
    /// </summary>
    public const float CastStartFrame = 18.0f;
    /// <summary>
    /// castCnt3 threshold and frame count the up branch of CastLoop needs before it can relaunch
    /// the lure.
    /// </summary>
    public const float CastTimerUp = 66.0f;
    public const float CastUpCount = 10.0f;

    public const float CastTimerDown = 42.0f;

    /// <summary>
    /// Frames after the throw before mCastFlySpeed takes the new speed, so the lure holds still for
    /// the first 10 frames of flight.
    /// </summary>
    public const float FlyMoveDelay = 10.0f;

    /// <summary>
    /// Slack added in StartWaitRitriave: a castPointDist of 12 gives a 22-unit line.
    /// </summary>
    public const float AddLineLength = 10.0f;

    /// <summary>
    /// Seconds, summed from Time.deltaTime, that CastingHold waits before handing over to Casting.
    /// </summary>
    private const float CastHoldTime = 0.28f;
    /// <summary>
    /// Line length is set to CastDistanceMax * (castPointDist / castPointDistMax) *
    /// (castPointDistMax / 25); with this value of 25 that reduces to castPointDist itself.
    /// </summary>
    public const float CastDistanceMax = 25.0f;
    public const float CastDistanceRandMax = 25.0f;
    public const float CastDistanceMin = 5.0f;
    public const float CastDefaultDistance = 25.0f;
    public const float CastBoatDistance = 25.0f;
    public const float CastDefaultDistanceMax = 25.0f;
    public const float CastBoatDistanceMax = 25.0f;

    public const float CastingPowerMax = 100f;

    private bool isStart = false;
    private float addY = 0.0f;
   
    
	private const int BootCameraNum = 3;
	private const int CastCameraNum = 5;

    /// <summary>
    /// True while the lure hangs before the throw; CastLoop clears it on the frame the throw
    /// starts.
    /// </summary>
    private bool mCastFirstAnim = false;
    private float mCastFlySpeed = 0f;
    private readonly float[] CastingRandomRange = new float[] { 0.5f, 1f, 1.5f, 2f };


    /// <summary>
    /// Set once CastLoop enters its landing branch; it turns num3 to -1 for the num9 test.
    /// </summary>
    private bool mIsEndCast = false;

    /// <summary>
    /// num3 captured at the last phase change; CastLoop's num9 = (num3 - mCastLastAccel) * 10 is 10
    /// on the frame a throw begins (1 minus 0).
    /// </summary>
    private float mCastLastAccel = 0f;
    /// <summary>
    /// A negative value lets CastLoop's landing branch run and a positive one the up branch; Init,
    /// StartCastPointSetting and CastLoop set it to -1.
    /// </summary>
    private float mCastAnimDir = 0f;
    private float mCastAnimCount = 0f;
    /// <summary>
    /// Frames counted toward CastWait during the hanging phase, clamped at CastWait.
    /// </summary>
    private float mCastDownWaitCT = 0f;
    private bool mIsCastDownWaitFlag = false;
    /// <summary>
    /// Frames since the throw began, compared with FlyMoveDelay.
    /// </summary>
    private float mCastDelayCount = 0f;
    /// <summary>
    /// Per-frame flight speed waiting to be applied; negative, so that with the flipped direction
    /// in CastLoop the lure moves toward the cast point.
    /// </summary>
    private float mCastFlyNextSpeed = 0f;
    private float mCastUpCount = 0f;
    private bool mIsCastingEnd = false;
    private bool mIsCheckEndCast = false;
    private float mCastFlyOldHeight = 0f;
    /// <summary>
    /// Lure rotation applied when the lure lands at the cast point.
    /// </summary>
    private readonly Vector3 RitriaveLureLocalEulerAngles = new Vector3 (0, 0, 0);
    /// <summary>
    /// Horizontal (XZ) distance from the lure root to _BoatTop; Retrieve and Fight compare it with
    /// the distance bands.
    /// </summary>
    private float mLureDist = 0.0f;

    public const float LineLengthMax = 25.0f;
    /// <summary>
    /// Retrieve and FightRetrieve clamp the line length to the range 1 to 25.
    /// </summary>
    public const float LineLengthMin = 1.0f;
    public const float LineLengthMaxCast = 25.0f;

    /// <summary>
    /// Distance the lure hangs below the rod tip while held or waiting.
    /// </summary>
    public const float WaitLineLen = 1.5f;

    /// <summary>
    /// Seconds accumulated by CastingHold; reset to zero on the transition so the next cast waits
    /// the full time.
    /// </summary>
    private float mCastHoldTimer = 0.0f;

    /// <summary>
    /// Final cast point found by CastPointSetUp.
    /// </summary>
    public Vector3 mDummyLurePosition = new Vector3 ();

    private StateType mState;
    private const int mNPCNum = 1;

    /// <summary>
    /// Mission bite-check distance bands; each band's flag limits it to one roll per cast, and Init
    /// and Start clear all three.
    /// </summary>
    private const float checkFishOn20 = 20f;
    private const float checkFishOn15 = 15f;
    private const float checkFishOn10 = 10f;
    private bool checkFishOn20flag = false;
    private bool checkFishOn15flag = false;
    private bool checkFishOn10flag = false;
    /// <summary>
    /// Mission lure distance at or below which retrieving ends and the NPC moves on.
    /// </summary>
    private const float retrieveEndLength = 5f;

    /// <summary>
    /// True from a hook until the catch is landed; it selects fightSpeed over retrieveSpeed.
    /// </summary>
    private bool isFight = false;

    /// <summary>
    /// Model that receives the animators in Start and plays the motions; its position is also the
    /// NPC's reference point for the label and the view-angle test.
    /// </summary>
    [SerializeField]
    private ComputerModel mCurrentPlayerModel = null;
    [SerializeField]
    private NPCBassLure mNPCBassLure = null;
    [SerializeField]
    private ComputerModel mComputerModel = null;


    [SerializeField]
    private GameObject _CastPoint = null;
    [SerializeField]
    private Animator m_RodAnimator = null;
    [SerializeField]    
    private GameObject m_Lure = null;
    [SerializeField]
    private GameObject _BoatTop = null;
    
    /// <summary>
    /// Owner of the CastingInfo and LineInfo that the casting and retrieving methods pass between
    /// states.
    /// </summary>
    [SerializeField]
    private NPCInformation m_NPCInformation = null;
    /// <summary>
    /// Maps face ids to face model names for tournament and menu NPCs.
    /// </summary>
    [SerializeField] private NPCFaceModelTbl m_NPCFaceModelTbl = null;

    /// <summary>
    /// Index from NPCManager: it selects the mission table row, replay record A (Id 0) or B (any
    /// other Id), and on the menu Id 0 uses the player's own equipment.
    /// </summary>
    private int Id = 0;
    /// <summary>
    /// Half-angle in degrees of the cone in front of the player; Vector3.Angle gives 0 to 180
    /// degrees, so 70 or less means roughly in view.
    /// </summary>
    private const float ViewAngle = 70.0f;
    private NPCDirection mRitriaveDir = NPCDirection.Front;

    /// <summary>
    /// Rod tip bone handed out through getRodBoneTop.
    /// </summary>
    public GameObject m_RodBoneTop = null;

    private Vector3[] testPos;

    [SerializeField]
    private GameObject m_NpcBoat = null;
    /// <summary>
    /// Created in Start only for Mission or Tournament, so the menu path never touches it.
    /// </summary>
    private GameObject m_NameLabel = null;
    [SerializeField]
    private float m_testLength = 0.0f;

    //魚の種類の最大数
    private const int fishKindMax = 5;
    //魚のサイズの最大数
    private const int fishSizeMax = 4;


    /// <summary>
    /// Fish kind cast from fishName, with the size index, length and weight; Init sets all four to
    /// -1 each cycle until a mission hook fills them.
    /// </summary>
    [SerializeField]
    private int m_fishKind;
    [SerializeField]
    private int m_fishSize = -1;
    [SerializeField]
    private float m_fishLength = -1;
    [SerializeField]
    private float m_fishWeight = -1;

    [SerializeField]
    private GameObject m_Body = null;
    private GameObject m_Face = null;

    private Animator m_BodyAnimator = null;
    private Animator m_FaceAnimator = null;


    /// <summary>
    /// Replay record indices and per-NPC catch counters; each replayed catch advances the counter
    /// by one, so the next check reads the next PlayDataTime entry.
    /// </summary>
    private int mNpcAId = -1;
    private int mNpcAFishCount = 0;
    private int mNpcBId = -1;
	private int mNpcBFishCount = 0;

    /// <summary>
    /// Menu-only state: mMenuRetrieveSpeed is rerolled in each MenuInit, and mMenuStateWait counts
    /// frames up to mMenuStateWaitMax.
    /// </summary>
    private bool mMenuPlayerFlag = false;
    private float mMenuRetrieveSpeed = 0.0f;
    private int mMenuStateWait = 0;
    private int mMenuStateWaitMax = 0;
    private bool mMenuNpc = false;

    /// <summary>
    /// Setup runs once thanks to isStart. Id must be fetched before anything else, because the boat
    /// placement, the label text and the face lookup all index by it.
    /// </summary>
    void Start()
    {
        if (!isStart)
        {
            isStart = true;

            // Being on the title menu scene makes this a menu NPC, which skips boat placement and
            // the name label.
            if( Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene () ){
                mMenuNpc = true;
            }

            if (mMenuNpc)
            {
                mState = StateType.MenuInit;
            }
            else
            {
                mState = StateType.Init;
            }
            isFight = false;
            // Id comes from NPCManager; the mission row info.npcDataNum[Id] is read right after.
            Id = Singleton<NPCManager>.Instance.GetNpcId();
            var info = Singleton<GameManager>.Instance.GetMissionInformation;

            if (!mMenuNpc)
            {
                // Mission placement takes X, Z and yaw from the table row and puts the boat on the
                // water plane at Y 0.
                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
                {
                    m_NpcBoat.transform.SetPositionX(info.npcDataNum[Id].postionNumX);
                    m_NpcBoat.transform.SetPositionY(0f);
                    m_NpcBoat.transform.SetPositionZ(info.npcDataNum[Id].postionNumZ);
                    m_NpcBoat.transform.SetEulerAngleY(info.npcDataNum[Id].rotationY);
                }
                else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
                {
                    // Tournament boats start at the origin, and the NPCMoveManager position
                    // further down overrides this.
                    m_NpcBoat.transform.SetPositionX(0);
                    m_NpcBoat.transform.SetPositionY(0);
                    m_NpcBoat.transform.SetPositionZ(0);
                    m_NpcBoat.transform.SetEulerAngleY(0.0f);
                }
            }

            if ( mMenuNpc )
            {
                // On the menu, Id 0 waits zero frames, so its first MenuWait call moves on; others
                // wait 120 to 199 frames, since the int overload of Random.Range excludes 200.
                if (Id == 0)
                {
                    mMenuPlayerFlag = true;
                    mMenuStateWaitMax = 0;
                }
                else
                {
                    mMenuStateWaitMax = UnityEngine.Random.Range(120, 200);
                }
            }

            checkFishOn20flag = false;
            checkFishOn15flag = false;
            checkFishOn10flag = false;

            if (!mMenuNpc)
            {
                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
                Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
                {
                    // The label is instantiated from Resources under the name canvas; local scale
                    // is reset to 1 after reparenting, because setting transform.parent keeps the
                    // world scale.
                    var nPCNameCanvas = Singleton<InGameGUIManager>.Instance.NpcNameLabelCanvas;
                    var path = "NPC/ItemEffectText";
                    m_NameLabel = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(path), nPCNameCanvas.position, nPCNameCanvas.rotation);
                    m_NameLabel.transform.parent = nPCNameCanvas;
                    m_NameLabel.transform.SetLocalScaleX(1.0f);
                    m_NameLabel.transform.SetLocalScaleY(1.0f);
                    m_NameLabel.transform.SetLocalScaleZ(1.0f);
                }

                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
                {
                    var labelInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
                    m_NameLabel.GetComponent<AutoTextSetter>().setTextFileName(labelInfo.getFishInfo(info.npcDataNum[Id].npcActorNum).NpcNamePass, 0);
                }
                else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
                {
                    // Tournament Id 0 shows record NpcAId's player name and takes NPCMoveManager's
                    // position for index 0; other Ids use NpcBId.
                    if (Id == 0)
                    {
                        mNpcAId = Singleton<GameManager>.Instance.NpcAId;
                        m_NameLabel.GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayerName;

                        var movePos = Singleton<NPCMoveManager>.Instance.GetMovePos(Id);
                        m_NpcBoat.transform.position = movePos.position;
                        m_NpcBoat.transform.rotation = movePos.rotation;
                    }
                    else
                    {
                        mNpcBId = Singleton<GameManager>.Instance.NpcBId;
                        m_NameLabel.GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayerName;

                        var movePos = Singleton<NPCMoveManager>.Instance.GetMovePos(Id);
                        m_NpcBoat.transform.position = movePos.position;
                        m_NpcBoat.transform.rotation = movePos.rotation;
                    }
                }
            }
            else if( mMenuNpc )
            {
                // The menu fixes the replay indices that the face branch below reads: menu NPCs
                // other than Id 0 take the face of record 2.
                Singleton<GameManager>.Instance.NpcAId = 2;
                Singleton<GameManager>.Instance.NpcBId = 1;
            }
            //npc情報、表情と服を読み込み
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && !mMenuNpc)
            {
                // Mission NPCs take the face model and both texture paths from the course's NPC
                // table row for this actor.
                var npcInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
                var npc = npcInfo.getFishInfo(info.npcDataNum[Id].npcActorNum);
                m_Face = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Face/" + npc.faceUseModel), Vector3.zero, Quaternion.Euler(0, 0, 0));
                m_Face.transform.parent = m_Body.transform;
                m_Face.transform.localPosition = Vector3.zero;
                m_Face.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // The face mesh child is found by "orj_ctr:" plus the model name, and its main
                // texture is swapped; the body mesh is found by a fixed child name.
                m_Face.transform.Find("orj_ctr:" + npc.faceUseModel).GetComponent<SkinnedMeshRenderer>().material
                    .mainTexture = (Texture)Resources.Load("Texture/Face/" + npc.faceTexturePath);

                m_Body.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture
        = (Texture)Resources.Load("Texture/Clothes/" + npc.bodyTexturePath);

                m_FaceAnimator = m_Face.GetComponent<Animator>();
                m_BodyAnimator = m_Body.GetComponent<Animator>();

                // Animators must reach the model before the first animation starts, or "Wait"
                // would have nothing to drive.
                mCurrentPlayerModel.setAnimator(m_FaceAnimator, m_BodyAnimator);
                mCurrentPlayerModel.startAnimation("Wait");
            }else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament || mMenuNpc ){
                var playerID = 0;
                var faceID = 0;
                var clothesID = 0;
                // Tournament NPCs use the face and clothes of their replay record; on the menu Id
                // 0 uses the player's equipment and others use record NpcAId.
                if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ){
                    if( Id == 0 ){
                        playerID = Singleton<GameManager>.Instance.NpcAId;
                        faceID = Singleton<GameManager>.Instance.TournamentReplayDataNpc [playerID].AvatarFace;
                        clothesID = Singleton<GameManager>.Instance.TournamentReplayDataNpc [playerID].AvatarBody;
                    }else{
                        playerID = Singleton<GameManager>.Instance.NpcBId;
                        faceID = Singleton<GameManager>.Instance.TournamentReplayDataNpc [playerID].AvatarFace;
                        clothesID = Singleton<GameManager>.Instance.TournamentReplayDataNpc [playerID].AvatarBody;
                    }
                }else{
                    playerID = Singleton<GameManager>.Instance.NpcAId;
                    if( Id == 0 ){
                        faceID = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
                        clothesID = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
                    }else{
                        faceID = Singleton<GameManager>.Instance.TournamentReplayDataNpc [playerID].AvatarFace;
                        clothesID = Singleton<GameManager>.Instance.TournamentReplayDataNpc [playerID].AvatarBody;
                    }
                }
                // Ids outside 0 to 998 fall back to 0. The number is padded to two digits, so 7
                // loads "bass3_man_face07", -1 becomes 0 and loads "bass3_man_face00", and 123
                // stays "123".
                if( faceID < 0 || faceID >= 999 ){
                    faceID = 0;
                }
                if( clothesID < 0 || clothesID >= 999 ){
                    clothesID = 0;
                }
                // The face model comes from m_NPCFaceModelTbl by faceID, while the face texture
                // name is built from faceID directly.
                m_Face = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Face/" + m_NPCFaceModelTbl.getFaceModelTbl(faceID).faceUseModel), Vector3.zero, Quaternion.Euler(0, 0, 0));
                m_Face.transform.parent = m_Body.transform;
                m_Face.transform.localPosition = Vector3.zero;
                m_Face.transform.localRotation = Quaternion.Euler(0, 0, 0);
                m_Face.transform.Find("orj_ctr:" + m_NPCFaceModelTbl.getFaceModelTbl(faceID).faceUseModel).GetComponent<SkinnedMeshRenderer>().material
                    .mainTexture = (Texture)Resources.Load("Texture/Face/bass3_man_face" + faceID.ToString("D2") );
                m_Body.transform.Find("orj_ctr:bass3_pl_body00").GetComponent<SkinnedMeshRenderer>().material.mainTexture
        = (Texture)Resources.Load("Texture/Clothes/bass3_man_body" + clothesID.ToString("D2"));

                m_FaceAnimator = m_Face.GetComponent<Animator>();
                m_BodyAnimator = m_Body.GetComponent<Animator>();

                mCurrentPlayerModel.setAnimator(m_FaceAnimator, m_BodyAnimator);
                mCurrentPlayerModel.startAnimation("Wait");
            }
        }
    }

    void Update()
    {

        // While the stage timer is stopped, NPCs freeze entirely, including the label.
        if (Singleton<StageFlow>.IsAlive && !Singleton<StageFlow>.Instance.IsTimeTimer)
        {
            return;
        }

        // States advance only while NpcPauseFlag is true; the label is updated after the state
        // step, and never for menu NPCs.
        if ( Singleton<GameManager>.Instance.NpcPauseFlag ){
            switch( mState ){
                
            case StateType.Init:
                Init();
                break;
                
            case StateType.CastingHold:
                CastingHold();
                break;
                
            case StateType.Casting:
                Casting();
                break;
                
            case StateType.Retrieve:
                Retrieve();
                break;
                
            case StateType.Fight:
                Fight();
                break;
                
            case StateType.Move:
                Move();
                break;
			case StateType.MenuInit:
				MenuInit();
				break;
			case StateType.MenuWait:
				MenuWait();
				break;
            }
            if( !mMenuNpc ){
                nameBillBoard();
            }
        }
    }

    /// <summary>
    /// Shows the label 2 units above the model only when the NPC is within ViewAngle of the
    /// player's forward, the camera type is CastCameraNum or BootCameraNum, and the distance is at
    /// most 30 (CastLineFrame); m_testLength keeps the last measured distance.
    /// </summary>
    private void nameBillBoard()
    {
        // カメラタイプ判別
        int cameraType = Singleton<StageCameraManager>.Instance.getCameraType();

        // The angle is between the player-to-model vector and the player's forward, so NPCs behind
        // or beside the player hide their label.
        if (Vector3.Angle(mCurrentPlayerModel.transform.position - Singleton<PlayerManager>.Instance.Player.transform.position,
            Singleton<PlayerManager>.Instance.Player.transform.forward) <= NonPlayerCharacter.ViewAngle)
        {
            if (cameraType == CastCameraNum)
            {
                var testBoatPos = mCurrentPlayerModel.transform.position;
                var testplayerPos = Singleton<PlayerManager>.Instance.Player.transform.position;
                var length = Vector3.Distance(testBoatPos, testplayerPos);
                m_testLength = length;

                m_NameLabel.transform.SetPositionX(mCurrentPlayerModel.transform.position.x);
                m_NameLabel.transform.SetPositionY(mCurrentPlayerModel.transform.position.y + 2.0f);
                m_NameLabel.transform.SetPositionZ(mCurrentPlayerModel.transform.position.z);
                m_NameLabel.SetActive(true);
                if (length > NonPlayerCharacter.CastLineFrame)
                {
                    m_NameLabel.SetActive(false);
                }
            }
            else if (cameraType == BootCameraNum)
            {
                var testBoatPos = mCurrentPlayerModel.transform.position;
                var testplayerPos = Singleton<PlayerManager>.Instance.Player.transform.position;
                var length = Vector3.Distance(testBoatPos, testplayerPos);
                m_testLength = length;

                m_NameLabel.transform.SetPositionX(mCurrentPlayerModel.transform.position.x);
                m_NameLabel.transform.SetPositionY(mCurrentPlayerModel.transform.position.y + 2.0f);
                m_NameLabel.transform.SetPositionZ(mCurrentPlayerModel.transform.position.z);
                m_NameLabel.SetActive(true);
                if (length > NonPlayerCharacter.CastLineFrame)
                {
                    m_NameLabel.SetActive(false);
                }
            }
            else
            {
                m_NameLabel.SetActive(false);
            }
        }
        else
        {
            m_NameLabel.SetActive(false);
        }

    }

    /// <summary>
    /// Starts a new cast: it resets the cast counters, finds the cast distance, primes the line and
    /// lure, and raises the "Casting" animator bool before switching to CastingHold.
    /// </summary>
    private void Init()
    {
        mCurrentPlayerModel.testMotion();

        mCastFirstAnim = true;
        mIsEndCast = false;
        mCastAnimDir = -1f;
        mCastAnimCount = 0f;
        mCastDownWaitCT = 0f;
        mCastLastAccel = 0f;
        mIsCastDownWaitFlag = false;

        mCastFlySpeed = 0f;
        mCastFlyNextSpeed = 0f;
        mCastUpCount = 0f;
        mIsCastingEnd = false;
        mIsCheckEndCast = false;
        mCastFlyOldHeight = 0f;

        // CastPointSetUp must run first: StartCastLoop copies the castPointDist it finds into
        // castPointDistMax and the line length.
        CastPointSetUp();
        StartCastLoop();

        CastAnimation(true);

        mState = StateType.CastingHold;

        checkFishOn20flag = false;
        checkFishOn15flag = false;
        checkFishOn10flag = false;

        // The line mode returns to Casting here; CastingHold switches it to Ritriave when the hold
        // ends.
        m_NPCInformation.LineInfo.mode = Line.Mode.Casting;

        // -1 marks that nothing has been hooked in this cast; FishSizeDecision logs an error if
        // the kind is still -1 after its roll.
        m_fishKind = -1;
        m_fishSize = -1;
        m_fishLength = -1;
        m_fishWeight = -1;
    }

	/// <summary>
	/// Counts one per frame; when mMenuStateWait reaches mMenuStateWaitMax it starts a cast and
	/// sets later waits to 30 frames. For example, a max of 150 starts the cast on the 150th call.
	/// </summary>
	private void MenuWait(){
		mMenuStateWait++;
		if( mMenuStateWait >= mMenuStateWaitMax ){
			mMenuStateWait = 0;
			mMenuStateWaitMax = 30;
			mState = StateType.Init;
		}
	}
	/// <summary>
	/// Menu cycle entry: it rolls a retrieve speed between 2 and 6, clears "IsMenuWait" on the body
	/// and face animators, goes to MenuWait, and hangs the lure under the rod tip with CastHold.
	/// </summary>
	private void MenuInit(){
		mMenuRetrieveSpeed = UnityEngine.Random.Range(2.0f, 6.0f);
        if ( m_BodyAnimator )
        {
            m_BodyAnimator.SetBool("IsMenuWait", false);
        }
        if ( m_FaceAnimator )
        {
            m_FaceAnimator.SetBool("IsMenuWait", false);
        }
        if( mMenuNpc ){
            mState = StateType.MenuWait;
        }
		GameObject lure = m_NPCInformation.CurrentEquipLureRoot;

		float deg = base.transform.eulerAngles.y * Mathf.PI / 180.0f;
		float tempX = Mathf.Sin(deg) * 1.0f;
		float tempZ = Mathf.Cos(deg) * 1.0f;
		CastHold();
	}
	/// <summary>
	/// Public restart for menu NPCs. It rerolls the wait for Id other than 0 and goes to Move,
	/// which on its next call returns to MenuInit; the three animators jump to "Wait".
	/// </summary>
	public void resetMenuInit(){
		if (mMenuNpc)
		{
            if (Id != 0)
            {
                mMenuStateWaitMax = UnityEngine.Random.Range(120, 200);
            }
		    mState = StateType.Move;

            if ( m_BodyAnimator )
            {
                m_BodyAnimator.Play("Wait");                
            }
            if ( m_FaceAnimator )
            {
                m_FaceAnimator.Play("Wait");                
            }
            if ( m_RodAnimator )
		    {
                m_RodAnimator.Play("Wait");
            }
		}
	}
    /// <summary>
    /// Sets the "Casting" bool on each animator that exists; Unity's null check on Object skips any
    /// that are missing.
    /// </summary>
    private void CastAnimation(bool isBool)
    {

        if ( m_BodyAnimator )
        {
            m_BodyAnimator.SetBool("Casting", isBool);            
        }
        if ( m_FaceAnimator )
        {
            m_FaceAnimator.SetBool("Casting", isBool);            
        }
        if ( m_RodAnimator )
        {
            m_RodAnimator.SetBool("Casting", isBool);
        }
    }

    /// <summary>
    /// Keeps the lure hanging under the rod tip each frame. The timer is checked before it is
    /// increased, so at 60 fps (about 0.0167 s per frame) it passes 0.28 after 17 frames and the
    /// switch to Casting happens on the 18th call.
    /// </summary>
    private void CastingHold()
    {
        CastHold();
        if (mCastHoldTimer >= NonPlayerCharacter.CastHoldTime)
        {
            CastAnimation(false);
            mCastHoldTimer = 0.0f;
            mState = StateType.Casting;
            m_NPCInformation.LineInfo.mode = Line.Mode.Ritriave;
            return;
        }

        mCastHoldTimer += Time.deltaTime;
    }

    private void Casting()
    {
        CastLoop();
        CastThrow();
    }

    /// <summary>
    /// Fight-time counterpart of Retrieve: it shortens the line, recomputes tension and pulls the
    /// lure toward the NPC, but never changes state; Fight decides when the catch ends.
    /// </summary>
    private void FightRetrieve()
    {
        CastingInfo castingInfo = this.m_NPCInformation.CastingInfo;
        LineInfo lineInfo = this.m_NPCInformation.LineInfo;

        mCurrentPlayerModel.AnimationReel = false;

        // The line shrinks by CastingInfo.retrieveSpeed per second and is then held between
        // LineLengthMin and LineLengthMax.
        lineInfo.len -= castingInfo.retrieveSpeed * Time.deltaTime;
        if (lineInfo.len < LineLengthMin)
        {
            lineInfo.len = LineLengthMin;
        }
        else if (lineInfo.len > LineLengthMax)
        {
            lineInfo.len = LineLengthMax;
        }

        Vector3 p;
        p.x = lineInfo.line[0].pos.x - lineInfo.line[1].pos.x;
        p.y = -(lineInfo.line[0].pos.y) - lineInfo.line[0].pos.y;
        p.z = lineInfo.line[0].pos.z - lineInfo.line[0].pos.z;
        castingInfo.lureLengthXZ = Mathf.Sqrt(p.x * p.x + p.z * p.z);
        castingInfo.lureLength = Mathf.Sqrt(castingInfo.lureLengthXZ * castingInfo.lureLengthXZ + p.y * p.y);

        float num = lineInfo.len - castingInfo.lureLength;
        if (num < 0f)
        {
            num = Mathf.Sqrt(-num);
            num *= -1f;
        }
        else
        {
            num = Mathf.Sqrt(num);
        }
        castingInfo.tension = num;

        var mInfo = Singleton<GameManager>.Instance.GetMissionInformation;
        var npcInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
        var npc = npcInfo.getFishInfo(mInfo.npcDataNum[Id].npcActorNum);
        float retrieveSpeed = 0.0f;

		// Missions pull at the table's fightSpeed during a fight and at retrieveSpeed otherwise;
		// tournaments pull at 0, so the lure stays put.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ){
	        if (isFight)
	        {
	            retrieveSpeed = npc.fightSpeed;
	        }
	        else
	        {
	            retrieveSpeed = npc.retrieveSpeed;
	        }
		}else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ){
			retrieveSpeed = 0.0f;
		}

        // The lure moves horizontally toward this transform by speed times deltaTime; the Y
        // component is zeroed before normalizing so the lure depth is unchanged.
        Vector3 targetVec = new Vector3(0, 0, 0);
        Vector3 totalVec = this.transform.position - castingInfo.lurePos;
        totalVec.y = 0;
        totalVec = Vector3.Normalize(totalVec);
        targetVec = totalVec * retrieveSpeed * Time.deltaTime;
        castingInfo.lurePos += targetVec;

        // The distance is measured from the equipped lure root, not from CastingInfo.lurePos, to
        // the boat top.
        var lure = m_NPCInformation.CurrentEquipLureRoot;
        Vector2 lurePos = new Vector2(lure.transform.position.x, lure.transform.position.z); ;
        Vector2 BoatPos = new Vector2(this._BoatTop.transform.position.x, this._BoatTop.transform.position.z);
        this.mLureDist = Vector2.Distance(lurePos, BoatPos);


    }

    /// <summary>
    /// Runs each frame after the lure lands: it reels in the line, moves the lure toward the NPC
    /// and decides the next state, either a bite, a move when the lure is close, or a replayed
    /// tournament catch.
    /// </summary>
    private void Retrieve()
    {
        CastingInfo castingInfo = this.m_NPCInformation.CastingInfo;
        LineInfo lineInfo = this.m_NPCInformation.LineInfo;

        mCurrentPlayerModel.AnimationReel = false;


        // Same line shortening, clamping and tension calculation as FightRetrieve.
        lineInfo.len -= castingInfo.retrieveSpeed * Time.deltaTime;
        if (lineInfo.len < LineLengthMin)
        {
            lineInfo.len = LineLengthMin;
        }
        else if (lineInfo.len > LineLengthMax)
        {
            lineInfo.len = LineLengthMax;
        }

        Vector3 p;
        p.x = lineInfo.line[0].pos.x - lineInfo.line[1].pos.x;
        p.y = -(lineInfo.line[0].pos.y) - lineInfo.line[0].pos.y;
        p.z = lineInfo.line[0].pos.z - lineInfo.line[0].pos.z;
        castingInfo.lureLengthXZ = Mathf.Sqrt(p.x * p.x + p.z * p.z);
        castingInfo.lureLength = Mathf.Sqrt(castingInfo.lureLengthXZ * castingInfo.lureLengthXZ + p.y * p.y);

        float num = lineInfo.len - castingInfo.lureLength;
        if (num < 0f)
        {
            num = Mathf.Sqrt(-num);
            num *= -1f;
        }
        else
        {
            num = Mathf.Sqrt(num);
        }
        castingInfo.tension = num;

        

        // Only missions and the menu move the lure here; in tournaments the lure stays where it
        // landed and only the replay timer is checked.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || mMenuNpc )
        {
            var mInfo = Singleton<GameManager>.Instance.GetMissionInformation;
            var npcInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
            NPCInfoTbl.NPCInfo npc = new NPCInfoTbl.NPCInfo ();
            float retrieveSpeed = 0.0f;
            // The menu uses the speed rolled in MenuInit, so menu NPCs reel at different speeds.
            if( mMenuNpc ){
                npc.retrieveSpeed = mMenuRetrieveSpeed;
                retrieveSpeed = npc.retrieveSpeed;
            }else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
            {
                npc = npcInfo.getFishInfo(mInfo.npcDataNum[Id].npcActorNum);
                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
                {
                    if (isFight)
                    {
                        retrieveSpeed = npc.fightSpeed;
                    }
                    else
                    {
                        retrieveSpeed = npc.retrieveSpeed;
                    }
                }
                else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
                {
                    retrieveSpeed = 0.0f;
                }
            }

            Vector3 targetVec = new Vector3(0, 0, 0);
            Vector3 totalVec = this.transform.position - castingInfo.lurePos;
            totalVec.y = 0;
            totalVec = Vector3.Normalize(totalVec);
            targetVec = totalVec * retrieveSpeed * Time.deltaTime;
            castingInfo.lurePos += targetVec;

            var lure = m_NPCInformation.CurrentEquipLureRoot;
            Vector2 lurePos = new Vector2(lure.transform.position.x, lure.transform.position.z); ;
            Vector2 BoatPos = new Vector2(this._BoatTop.transform.position.x, this._BoatTop.transform.position.z);
            this.mLureDist = Vector2.Distance(lurePos, BoatPos);

            // Mission bite bands are tested from nearest to farthest. A lure that jumps from 21 to
            // 9 units in one frame rolls only the 10-unit band, and the 15 and 20 rolls are lost.
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && !mMenuNpc)
            {
                // Reaching 5 units ends the cast without a catch, and Move picks the next spot.
                if (mLureDist <= retrieveEndLength)
                {
                    mState = StateType.Move;
                }
                else if (mLureDist <= NonPlayerCharacter.checkFishOn10)
                {
                    if (!checkFishOn10flag)
                    {
                        checkFishOn10flag = true;
                        var fishOnInfo = npcInfo.getFishInfo(mInfo.npcDataNum[Id].npcActorNum);
                        float establish = fishOnInfo.fishCatchEstablishment;
                        // The int overload returns 1 to 100, so an establishment of 30 hooks on
                        // rolls 1 to 30, a 30% chance per band; an establishment of 0 never hooks
                        // and 100 always does.
                        float rand = UnityEngine.Random.Range(1, 101);
                        if (rand <= establish)
                        {
                            mState = StateType.Fight;
                            isFight = true;
                            FishSizeDecision();
                        }
                    }
                }
                else if (mLureDist <= NonPlayerCharacter.checkFishOn15)
                {
                    if (!checkFishOn15flag)
                    {
                        checkFishOn15flag = true;
                        var fishOnInfo = npcInfo.getFishInfo(mInfo.npcDataNum[Id].npcActorNum);
                        float establish = fishOnInfo.fishCatchEstablishment;
                        float rand = UnityEngine.Random.Range(1, 101);
                        if (rand <= establish)
                        {
                            mState = StateType.Fight;
                            isFight = true;
                            FishSizeDecision();
                        }
                    }
                }
                else if (mLureDist <= NonPlayerCharacter.checkFishOn20)
                {
                    if (!checkFishOn20flag)
                    {
                        checkFishOn20flag = true;
                        var fishOnInfo = npcInfo.getFishInfo(mInfo.npcDataNum[Id].npcActorNum);
                        float establish = fishOnInfo.fishCatchEstablishment;
                        float rand = UnityEngine.Random.Range(1, 101);
                        if (rand <= establish)
                        {
                            mState = StateType.Fight;
                            isFight = true;
                            FishSizeDecision();
                        }
                    }
                }
            }
            else
            {
                // Menu NPCs never hook; they reel to within 1 unit and then go to Move.
                if (mLureDist <= 1.0f)
                {
                    mState = StateType.Move;
                }
            }
        }else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ){

			// A recorded catch time above 0 that is at or before the current game time (truncated
			// to int) triggers the replayed catch; entries of 0 or less never fire.
			if( Id == 0 ){
                if (Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayDataTime[mNpcAFishCount] > 0
                    && Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayDataTime[mNpcAFishCount] <= (int)Singleton<StageFlow>.Instance.getGameTime())
                {
                    mState = StateType.Fight;
                    isFight = true;
                }
            }
			else
			{
				if (Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayDataTime[mNpcBFishCount] > 0
                    && Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayDataTime[mNpcBFishCount] <= (int)Singleton<StageFlow>.Instance.getGameTime())
				{
					mState = StateType.Fight;
					isFight = true;
				}
			}
        }
    }

    /// <summary>
    /// Puts the model into its retrieve state facing Front with the reel animation off.
    /// </summary>
    public void StartRitriave()
    {
        mCurrentPlayerModel.StateRitriave();
        mRitriaveDir = NPCDirection.Front;
        mCurrentPlayerModel.AnimationReel = false;
    }

	public void startAnimation( string animation ){
		mCurrentPlayerModel.startAnimation (animation);
	}

    /// <summary>
    /// Called as the lure lands: it puts the model into wait-retrieve facing Front and sets the
    /// line to the cast distance plus AddLineLength.
    /// </summary>
    public void StartWaitRitriave()
    {
        mCurrentPlayerModel.StateWaitRitriave();
        mRitriaveDir = NPCDirection.Front;
        mCurrentPlayerModel.RitriaveDirection(NPCDirection.Front);
        this.m_NPCInformation.LineInfo.len = this.m_NPCInformation.CastingInfo.castPointDist + NonPlayerCharacter.AddLineLength;
    }

    //npcのフィッシュオンの際に魚の質量と大きさを決める処理。
    private void FishSizeDecision()
    {
        // Picks the kind by cumulative odds. For example, weights 60, 0 and 40 with a roll of 75:
        // after kind 0 the total is 60, below 75; kind 1 is skipped; after kind 2 it is 100, so
        // kind 2 is chosen. If the weights sum below the roll, no kind is chosen and isWhatFish
        // stays 0.
        var mInfo = Singleton<GameManager>.Instance.GetMissionInformation;

        int kindTotal = 0;
        int rand = UnityEngine.Random.Range(1, 101);
        int isWhatFish = 0;
        //魚の種類の決定。
        for (int i = 0; i < NonPlayerCharacter.fishKindMax; i++)
        {
            var fishInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType()).getFishInfo(mInfo.npcDataNum[Id].npcActorNum).fishInfo[i];
            int temp = fishInfo.fishOnEstablishment;
            // Kinds with zero odds are skipped, so they never win even when the running total
            // already covers the roll.
            if (temp == 0)
            {
                continue;
            }
            kindTotal += temp;
            if (kindTotal >= rand)
            {
                isWhatFish = i;
                m_fishKind = (int)fishInfo.fishName;
                break;
            }
        }
        // m_fishKind is still -1 from Init when no kind was chosen; the rest of the method still
        // runs with that value.
        if (m_fishKind == -1)
        {
            Singleton<DebugManager>.Instance.DebugLog("error  FishSizeDecision m_fishKind");
        }

        //魚のサイズの決定。
        int sizeTotal = 0;
        // A fresh roll picks the size from the chosen kind's four size weights, using the same
        // cumulative rule.
        rand = UnityEngine.Random.Range(1, 101);

        var fishInfo1 = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType()).getFishInfo(mInfo.npcDataNum[Id].npcActorNum).fishInfo[isWhatFish];

        for (int i = 0; i < NonPlayerCharacter.fishSizeMax; i++)
        {
            int temp = fishInfo1.fishSizeEstablishment[i];
            sizeTotal += temp;
            if (sizeTotal >= rand)
            {
                m_fishSize = i;
                break;
            }
        }

        //魚の重さと大きさの決定。
        var temp1 = Singleton<NPCManager>.Instance.FishInfoTbl.getFishInfo(m_fishKind);
        // Weight and length are the size's averages plus a uniform offset in the range minus range
        // to plus range, for example an average of 2.0 with a range of 0.5 gives a weight between
        // 1.5 and 2.5.
        float weight = temp1.averageWeight[m_fishSize];
        float length = temp1.averageSize[m_fishSize];
        float weightRange = temp1.weightRange[m_fishSize];
        float lengthRange = temp1.sizeRange[m_fishSize];
        float weightVariableQuantity = UnityEngine.Random.Range(-weightRange, weightRange);
        float lengthVariableQuantity = UnityEngine.Random.Range(-lengthRange, lengthRange);
        m_fishWeight = weight + weightVariableQuantity;
        m_fishLength = length + lengthVariableQuantity;

    }

    /// <summary>
    /// Missions keep reeling until the lure is within 5 units and then record the catch.
    /// Tournaments record the replayed catch on the same frame they enter Fight.
    /// </summary>
    private void Fight()
    {
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ){
	        this.FightRetrieve();

	        var lure = m_NPCInformation.CurrentEquipLureRoot;
	        Vector2 lurePos = new Vector2(lure.transform.position.x, lure.transform.position.z); ;
	        Vector2 BoatPos = new Vector2(this._BoatTop.transform.position.x, this._BoatTop.transform.position.z);
	        this.mLureDist = Vector2.Distance(lurePos, BoatPos);

	        // Landing the fish clears isFight and goes to Move, so the next Init starts a fresh
	        // cast.
	        if (mLureDist <= 5.0f)
	        {
	            mState = StateType.Move;
	            isFight = false;

	            NPCManager.NPCGetFishList temp;
	            temp = new NPCManager.NPCGetFishList();
	            temp.fishType = (FishManager.FishType)m_fishKind;
	            temp.scale = m_fishSize;
	            temp.weight = m_fishWeight;
	            temp.length = m_fishLength;

	            var mInfo = Singleton<GameManager>.Instance.GetMissionInformation;

	            // The icon appears only when the weight is strictly above the mission minimum and
	            // the length reaches the keeper size; the mission flag updates only for a matching
	            // or Any target.
	            if (m_fishWeight > mInfo.necessaryFishWeight && m_fishLength >= Singleton<GameManager>.Instance.KeeperSize)
	            {
	                // The ranking is looked up with Id + 1.
	                Singleton<NpcGetFishIconGUI>.Instance.startAnimation(Singleton<GameManager>.Instance.getCharacterRanking(Id + 1), m_fishSize, Id, temp);

	                if (mInfo.targetFishName == FishManager.FishType.Any || mInfo.targetFishName == temp.fishType)
	                {
	                    Singleton<MissionMoveGUI>.Instance.UpdateFlag();
	                }
	            }
	        }
		}else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
			// The replayed catch is read at the current counter, then the counter advances so
			// Retrieve waits for the next recorded time.
			mState = StateType.Move;
			isFight = false;

			NPCManager.NPCGetFishList temp;
			temp = new NPCManager.NPCGetFishList();

			if( Id == 0 ){
				temp.fishType = (FishManager.FishType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayDataFishKind[mNpcAFishCount];
				temp.scale = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayFishSize[mNpcAFishCount];
				// Recorded weight and length are scaled by 0.01, so a stored 1234 becomes 12.34.
				temp.weight = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayDataWeight[mNpcAFishCount] * 0.01f;
				temp.length = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayDataLength[mNpcAFishCount] * 0.01f;
				mNpcAFishCount++;
			}
			else
			{
				temp.fishType = (FishManager.FishType)Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayDataFishKind[mNpcBFishCount];
				temp.scale = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayFishSize[mNpcBFishCount];
				temp.weight = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayDataWeight[mNpcBFishCount] * 0.01f;
				temp.length = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayDataLength[mNpcBFishCount] * 0.01f;
				mNpcBFishCount++;
			}
			FishInfoTbl.FishInfo fishInfo = Singleton<NPCManager>.Instance.FishInfoTbl.getFishInfo( (int)(temp.fishType) );

			// Takes the first size whose lower bound (average minus range) is below the weight.
			// With averages 3, 2, 1 and 0.5 and ranges of 0.5, a weight of 1.8 fails 2.5, passes
			// 1.5, and gets size 1. The checks below treat index 0 as the heaviest band and index
			// 3 as the lightest.
			for (int i = 0; i < NonPlayerCharacter.fishSizeMax; i++)
			{
				float weight = fishInfo.averageWeight[i];
				float weightRange = fishInfo.weightRange[i];
				if( weight - weightRange < temp.weight ){
					m_fishSize = i;
					break;
				}
			}
			// Weights above size 0's upper bound become size 0, and weights below size 3's lower
			// bound become size 3.
			if( temp.weight > fishInfo.averageWeight [0] + fishInfo.weightRange [0] ){
				m_fishSize = 0;
			}
			if( temp.weight < fishInfo.averageWeight [3] - fishInfo.weightRange [3] ){
				m_fishSize = 3;
			}
			// When no band matched, the last size index is used.
			if (m_fishSize == -1)
			{
				Debug.LogError("サイズエラー:適正のサイズが存在しません。\nテーブルのサイズ計算が間違っている可能性があります。\n魚タイプ;" + temp.fishType);
				// 稚魚を選択
				m_fishSize = fishSizeMax - 1;
			}

            // Tournament catches need only the keeper length to show the icon.
            if (temp.length >= Singleton<GameManager>.Instance.KeeperSize)
            {
                Singleton<NpcGetFishIconGUI>.Instance.startAnimation(Singleton<GameManager>.Instance.getCharacterRanking(Id+1), m_fishSize, Id, temp);
                if (Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any
                    || Singleton<GameManager>.Instance.GetTournamentData.target == temp.fishType)
                {
                    Singleton<MissionMoveGUI>.Instance.UpdateFlag();
                }
            }

		}
    }

    /// <summary>
    /// Ends a cast. In a match it resets the lure and CastingInfo and may relocate the boat; it
    /// then sets the next entry state and the idle animations.
    /// </summary>
    private void Move()
    {
		if( mMenuNpc ){
		}else{
	        // The lure must be back at its root with CastingInfo cleared before Init measures the
	        // next cast point.
	        this.mNPCBassLure.Reset();

	        GameObject lure = m_NPCInformation.CurrentEquipLureRoot;
	        if ((bool)lure)
	        {
	            lure.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	        }
	        m_NPCInformation.ResetLurePos();
	        m_NPCInformation.CastingInfo.Clear();
		}

		var mInfo = Singleton<GameManager>.Instance.GetMissionInformation;

		if( !mMenuNpc ){
			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			{
				var npcInfo = Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl((int)Singleton<GameManager>.Instance.getCourseType());
				var npc = npcInfo.getFishInfo(mInfo.npcDataNum[Id].npcActorNum);
				// The move roll is strict: an establishment of 30 moves on rolls 1 to 29, a 29%
				// chance.
				float establish = npc.moveEstablishment;
				float rand = UnityEngine.Random.Range(1, 101);
				if (rand < establish)
				{
					var playerSide = Singleton<PlayerManager>.Instance.Player;
					// The boat jumps only when it is at least ViewAngle off the player's forward,
					// so relocation happens out of the player's forward view.
					if (Vector3.Angle(m_NpcBoat.transform.position - playerSide.transform.position,
						playerSide.transform.forward) >= NonPlayerCharacter.ViewAngle)
					{
						var movePos = Singleton<NPCMoveManager>.Instance.GetMovePos(Id);
						m_NpcBoat.transform.position = movePos.position;
						m_NpcBoat.transform.rotation = movePos.rotation;
					}
				} 
			}
			else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				// Tournaments use a fixed 50, so rolls 1 to 49 move the boat, a 49% chance.
				float moveEstablishment = 50.0f;
				float rand = UnityEngine.Random.Range(1, 101);
				if (rand < moveEstablishment)
				{
					var playerSide = Singleton<PlayerManager>.Instance.Player;
					if (Vector3.Angle(m_NpcBoat.transform.position - playerSide.transform.position,
						playerSide.transform.forward) >= NonPlayerCharacter.ViewAngle)
					{
						var movePos = Singleton<NPCMoveManager>.Instance.GetMovePos(Id);
						m_NpcBoat.transform.position = movePos.position;
						m_NpcBoat.transform.rotation = movePos.rotation;
					}
				}
			}
		}

        // Menu NPCs raise "IsMenuWait" and go to MenuInit instead of Init.
        mState = StateType.Init;
		if( mMenuNpc ){
			mState = StateType.MenuInit;
            if ( m_BodyAnimator )
            {
                m_BodyAnimator.SetBool("IsMenuWait", true);
            }
            if ( m_FaceAnimator )
            {
                m_FaceAnimator.SetBool("IsMenuWait", true);
            }
            if ( m_RodAnimator )
		    {
                m_RodAnimator.Play("Wait");
            }
		}else{
            if ( m_BodyAnimator )
            {
                m_BodyAnimator.Play("Wait");
            }
            if ( m_FaceAnimator )
            {
                m_FaceAnimator.Play("Wait");
            }
            if ( m_RodAnimator )
            {
                m_RodAnimator.Play("Wait");
            }
        }
    }

    /// <summary>
    /// Walks the cast point forward one unit per step from CastingInfo's current castPointDist
    /// until RayCast.forwardRay reports true, for at most 25 steps; on the 25th step the distance
    /// is forced to 25.
    /// </summary>
    private void CastPointSetUp()
    {
        // The starting position is the forward direction scaled by 3, placed in world space rather
        // than relative to this transform's position.
        this._CastPoint.transform.position = base.transform.forward * 3f;
        for (int i = 0; i < 25; i++)
        {
            // A true result stops the walk before this step's increment, so a hit on the fourth
            // check (i = 3) leaves the distance three units larger.
            bool flag = this._CastPoint.gameObject.GetComponent<RayCast>().forwardRay(4f, false);
            if (flag)
            {
                break;
            }
            this.m_NPCInformation.CastingInfo.castPointDist++;

            if (i == 24)
            {
                this.m_NPCInformation.CastingInfo.castPointDist = 25f;
            }

            // Each candidate point is castPointDist ahead in local space, flattened to Y 0 on the
            // water plane.
            Vector3 vector = base.transform.TransformPoint(new Vector3(0f, 0f, this.m_NPCInformation.CastingInfo.castPointDist));
            this.m_NPCInformation.CastingInfo.castPoint = new Vector3(vector.x, 0f, vector.z);
            if (this._CastPoint)
            {
                this._CastPoint.transform.position = this.m_NPCInformation.CastingInfo.castPoint;
            }
        }

        // The last cast point reached is kept as mDummyLurePosition.
        mDummyLurePosition = this._CastPoint.transform.position;
    }

    /// <summary>
    /// Primes the throw: it fixes castPointDistMax to the distance just found, sets the line to
    /// that length, and hangs the lure WaitLineLen below the rod tip. For example, a distance of 12
    /// gives a reelRate of 0.48 and a line of 25 * 1 * 0.48 = 12.
    /// </summary>
    public void StartCastLoop()
    {
        // 値初期化とキャス距離の選択
        this.StartCastPointSetting();
        // linePos[0] is refreshed from the rod tip first, because the lure position below is
        // derived from it.
        this.m_NPCInformation.CastingInfo.linePos[0] = this.m_NPCInformation.LineInfo.line[0].pos;

        m_NPCInformation.CastingInfo.castPointDistMax = m_NPCInformation.CastingInfo.castPointDist;

        float reelRate = m_NPCInformation.CastingInfo.castPointDistMax / 25.0f;
        this.m_NPCInformation.LineInfo.len = NonPlayerCharacter.CastDistanceMax * (m_NPCInformation.CastingInfo.castPointDist / m_NPCInformation.CastingInfo.castPointDistMax) * reelRate;

        Vector3 normalized = 
            new Vector3(this.m_NPCInformation.CastingInfo.castPoint.x - base.transform.position.x, 0, this.m_NPCInformation.CastingInfo.castPoint.z - base.transform.position.z);
        normalized.Normalize();
        normalized *= -this.m_NPCInformation.CastingInfo.castPointDist;
        this.m_NPCInformation.CastingInfo.lurePos.x = m_NPCInformation.CastingInfo.linePos[0].x;
        this.m_NPCInformation.CastingInfo.lurePos.y = this.m_NPCInformation.CastingInfo.linePos[0].y - WaitLineLen;
        this.m_NPCInformation.CastingInfo.lurePos.z = this.m_NPCInformation.CastingInfo.linePos[0].z;

        // Clears the lure's averaged speed so the new cast starts from rest.
        this.mCurrentPlayerModel.Lure.AveSpeedClear();
    }

    /// <summary>
    /// Recomputes castPoint from castPointDist in local space on the water plane and resets every
    /// cast-animation counter and flag.
    /// </summary>
    private void StartCastPointSetting()
    {
        int num = 0;
        int num2 = 1;
        float num3 = this.m_NPCInformation.CastingInfo.castPointDist;
        Vector3 p = new Vector3(0f, 0f, num3);
        Vector3 vector = base.transform.TransformPoint(p);
        this.m_NPCInformation.CastingInfo.castPoint = new Vector3(vector.x, 0f, vector.z);

        this.mCastFirstAnim = true;
        this.mIsEndCast = false;
        this.mCastAnimDir = -1f;
        this.mCastAnimCount = 0f;
        this.mCastDownWaitCT = 0f;
        this.mCastLastAccel = 0f;
        this.mIsCastDownWaitFlag = false;

        this.mCastFlySpeed = 0f;
        this.mCastFlyNextSpeed = 0f;
        this.mCastUpCount = 0f;
        this.mIsCastingEnd = false;
        this.mIsCheckEndCast = false;
        this.mCastFlyOldHeight = 0f;
    }

    /// <summary>
    /// Pins the lure WaitLineLen below the current rod tip and makes it the line's end point;
    /// calling it every frame keeps the lure following the rod.
    /// </summary>
    private void CastHold()
    {
        this.m_NPCInformation.CastingInfo.linePos[0] = this.m_NPCInformation.LineInfo.line[0].pos;
        this.m_NPCInformation.CastingInfo.lurePos.x = this.m_NPCInformation.CastingInfo.linePos[0].x;
        this.m_NPCInformation.CastingInfo.lurePos.y = this.m_NPCInformation.CastingInfo.linePos[0].y - WaitLineLen;
        this.m_NPCInformation.CastingInfo.lurePos.z = this.m_NPCInformation.CastingInfo.linePos[0].z;
        this.m_NPCInformation.LineInfo.line[1].pos = this.m_NPCInformation.CastingInfo.lurePos;
    }

    /// <summary>
    /// Advances the cast one frame, counted per call rather than by deltaTime. It hangs the lure
    /// until the throw starts, then flies it toward the cast point with an arc, and moves to
    /// Retrieve once the lure reaches or passes that point.
    /// </summary>
    private void CastLoop()
    {
        this.m_NPCInformation.CastingInfo.linePos[0] = this.m_NPCInformation.LineInfo.line[0].pos;
        // The delay counter runs only after the throw starts; once it reaches FlyMoveDelay the
        // queued speed takes over.
        if (!this.mCastFirstAnim)
        {
            this.mCastDelayCount += 1.0f;
        }
        if (this.mCastDelayCount >= NonPlayerCharacter.FlyMoveDelay)
        {
            this.mCastFlySpeed = this.mCastFlyNextSpeed;
        }

        // The direction toward the cast point is flipped and then scaled by the negative speed, so
        // the lure steps toward the cast point by castPointDist / 30 per frame.
        if (!this.mCastFirstAnim)
        {
            Vector3 vector = new Vector3(this.m_NPCInformation.CastingInfo.castPoint.x - base.transform.position.x, 0f, this.m_NPCInformation.CastingInfo.castPoint.z - base.transform.position.z);
            vector *= -1f;
            vector.Normalize();
            vector *= this.mCastFlySpeed;
            Vector3 vector2 = new Vector3(this.m_NPCInformation.CastingInfo.lurePos.x - base.transform.position.x, 0f, this.m_NPCInformation.CastingInfo.lurePos.z - base.transform.position.z);
            float magnitude = vector2.magnitude;
            // Height factor: (distance - horizontal reach) / (1.2 * distance). For a distance of
            // 12 it falls from about 0.83 at the NPC to 0.42 at 6 units and 0 at the cast point,
            // so the lure descends as it flies.
            float num = ((this.m_NPCInformation.CastingInfo.castPointDist * 1.0f) - magnitude) / (this.m_NPCInformation.CastingInfo.castPointDist * 1.2f);
            this.m_NPCInformation.CastingInfo.lurePos.x += vector.x;
            this.m_NPCInformation.CastingInfo.lurePos.y = (this.m_NPCInformation.CastingInfo.linePos[0].y + 1.0f) * num;
            this.m_NPCInformation.CastingInfo.lurePos.z += vector.z;

            // 振の判定用
            this.m_NPCInformation.CastingInfo.castDir.x = vector.x;
            // castDir keeps the per-frame horizontal step of the flight.
            this.m_NPCInformation.CastingInfo.castDir.z = vector.z;

        }
        else
        {
            // Before the throw, the lure hangs WaitLineLen below the rod tip.
            this.m_NPCInformation.CastingInfo.lurePos.x = this.m_NPCInformation.CastingInfo.linePos[0].x;
            this.m_NPCInformation.CastingInfo.lurePos.y = this.m_NPCInformation.CastingInfo.linePos[0].y - WaitLineLen;
            this.m_NPCInformation.CastingInfo.lurePos.z = this.m_NPCInformation.CastingInfo.linePos[0].z;
        }
        // The line end follows the lure on every call.
        this.m_NPCInformation.LineInfo.line[1].pos = this.m_NPCInformation.CastingInfo.lurePos;

        float num3 = 0f;

        float num6 = this.m_NPCInformation.CastingInfo.castPointDist - 5; 
        float num7 = this.m_NPCInformation.CastingInfo.castPointDistMax - 5;
        float num8 = 0;
        num8 = (num6 / num7) * CastingPowerMax;

        bool isMapReel = num8 >= CastingPowerMax ? true : false;

        // num3 is 1 before the landing branch is reached and -1 after, which feeds the num9 tests
        // below.
        if (this.mIsEndCast)
        {
            num3 = -1f;
        }
        else
        {
            num3 = 1f;
        }
        float num9 = (num3 - this.mCastLastAccel) * 10.0f;
        // castCnt3 rises by 1.5 per call and is compared with the CastStartFrame, CastTimerUp and
        // CastTimerDown thresholds.
        this.m_NPCInformation.CastingInfo.castCnt3 += NonPlayerCharacter.AnimSpd;
        Vector3 v = new Vector3(this.m_NPCInformation.CastingInfo.castPoint.x - base.transform.position.x, this.m_NPCInformation.CastingInfo.lureSplashDownHeight, this.m_NPCInformation.CastingInfo.castPoint.z - base.transform.position.z);
        v.Normalize();
        float num10 = this.m_NPCInformation.CastingInfo.castPointDist * 1.5f * -this.mCastAnimDir;
        Vector3 normalized = new Vector3(v.x * num10, v.y, v.z * num10);
        this.mCastAnimCount += 1f;
        // The throw starts on the first call where the wait is complete, already armed, num9 is at
        // least 1 and mCastAnimCount is at most CastAnimMax; with the initial values num9 is 10,
        // so it starts on the 16th call.
        if (this.mCastFirstAnim)
        {
            bool flag = true;
            this.mCastDownWaitCT += 1f;
            // Until the wait is done, mCastLastAccel is held at 0 so num9 stays at 10.
            if (this.mCastDownWaitCT < NonPlayerCharacter.CastWait)
            {
                this.mCastLastAccel = 0.0f;
                flag = false;
            }
            else
            {
                // The counter is clamped at CastWait; the first full frame only arms
                // mIsCastDownWaitFlag, which delays the throw by one call.
                this.mCastDownWaitCT = NonPlayerCharacter.CastWait;
                if (!this.mIsCastDownWaitFlag)
                {
                    flag = false;
                    this.mIsCastDownWaitFlag = true;
                }
            }

            // Starting the throw restores the full distance, queues a speed of -castPointDist / 30
            // for after the delay, and restarts castCnt3 at CastStartFrame.
            if (num9 >= 1f && flag && this.mCastAnimCount <= CastAnimMax)
            {
                this.mCastFirstAnim = false;
                this.mCastAnimDir = -1f;
                this.mCastLastAccel = num3;
                this.mCastDelayCount = 0f;
                this.m_NPCInformation.CastingInfo.castPointDist = this.m_NPCInformation.CastingInfo.castPointDistMax;
                if (this.m_NPCInformation.CastingInfo.castPointDist >= this.m_NPCInformation.CastingInfo.castPointDistMax)
                {
                    this.m_NPCInformation.CastingInfo.castPointDist = this.m_NPCInformation.CastingInfo.castPointDistMax;
                }
                this.mCastFlyNextSpeed = -this.m_NPCInformation.CastingInfo.castPointDist / NonPlayerCharacter.CastLineFrame;
                this.m_NPCInformation.CastingInfo.castCnt3 = NonPlayerCharacter.CastStartFrame;
            }
        }
        else
        {
            // Up branch: it needs a positive mCastAnimDir, castCnt3 at CastTimerUp and the
            // animation count within CastAnimMax.
            if (this.mCastAnimDir > 0f && this.m_NPCInformation.CastingInfo.castCnt3 >= NonPlayerCharacter.CastTimerUp
                && this.mCastAnimCount <= CastAnimMax)
            {
                this.m_NPCInformation.CastingInfo.castCnt3 = NonPlayerCharacter.CastTimerUp;
                this.mIsEndCast = false;
                bool flag2 = false;
                if (num9 >= 1f)
                {
                    flag2 = true;
                }
                Vector3 lureOffset = new Vector3(this.m_NPCInformation.CastingInfo.lurePos.x - base.transform.position.x, this.m_NPCInformation.CastingInfo.lurePos.y - base.transform.position.y, this.m_NPCInformation.CastingInfo.lurePos.z - base.transform.position.z);
                Vector3 vector5 = new Vector3(this.m_NPCInformation.CastingInfo.castPoint.x - base.transform.position.x, this.m_NPCInformation.CastingInfo.castPoint.y - base.transform.position.y, this.m_NPCInformation.CastingInfo.castPoint.z - base.transform.position.z);
                vector5.Normalize();
                // A negative dot product means the lure is behind the NPC relative to the cast
                // direction.
                float num11 = Vector3.Dot(lureOffset, vector5);
                this.mCastUpCount += 1.0f;
                // After more than CastUpCount such frames the lure is relaunched. If num9 is below
                // 1, mIsCastingEnd is also set.
                if (num11 < 0f && this.mCastUpCount > CastUpCount)
                {
                    if (!flag2)
                    {
                        this.mIsCastingEnd = true;
                    }
                    this.mCastAnimDir = -1f;
                    this.mCastLastAccel = num3;
                    this.mCastDelayCount = 0f;
                    this.mCastFlyNextSpeed = -this.m_NPCInformation.CastingInfo.castPointDist / NonPlayerCharacter.CastLineFrame;
                    this.m_NPCInformation.CastingInfo.castCnt3 = NonPlayerCharacter.CastStartFrame;
                    float num12 = 25.0f;
                    float num13 = this.m_NPCInformation.CastingInfo.castPointDistMax / num12;
                    // The distance grows by half the maximum and is capped at the maximum, so with
                    // a maximum of 12 a distance of 8 becomes 14 and is capped to 12; the line
                    // length then equals that distance.
                    this.m_NPCInformation.CastingInfo.castPointDist += this.m_NPCInformation.CastingInfo.castPointDistMax / 2;
                    if (this.m_NPCInformation.CastingInfo.castPointDist >= this.m_NPCInformation.CastingInfo.castPointDistMax)
                    {
                        this.m_NPCInformation.CastingInfo.castPointDist = this.m_NPCInformation.CastingInfo.castPointDistMax;
                    }
                    this.m_NPCInformation.LineInfo.len = NonPlayerCharacter.CastDistanceMax * (this.m_NPCInformation.CastingInfo.castPointDist / this.m_NPCInformation.CastingInfo.castPointDistMax) * num13;
                    this.mCastFlyNextSpeed = -this.m_NPCInformation.CastingInfo.castPointDist / NonPlayerCharacter.CastLineFrame;
                    this.mCastUpCount = 0.0f;
                }
            }
            else
            {
                // Because && binds tighter than ||, this branch runs when castCnt3 reaches
                // CastTimerDown with a negative mCastAnimDir, when mIsCheckEndCast is set, or when
                // the animation count exceeds CastAnimMax. castCnt3 is then pinned at
                // CastTimerDown and mIsEndCast is set.
                if (this.mCastAnimDir < 0f && this.m_NPCInformation.CastingInfo.castCnt3 >= NonPlayerCharacter.CastTimerDown || this.mIsCheckEndCast || this.mCastAnimCount > CastAnimMax)
                {
                    this.m_NPCInformation.CastingInfo.castCnt3 = NonPlayerCharacter.CastTimerDown;
                    this.mIsEndCast = true;
                    bool flag3 = false;
                    if (num9 <= -1f)
                    {
                        flag3 = true;
                    }

                    Vector3 lhs = new Vector3(this.m_NPCInformation.CastingInfo.lurePos.x - this.m_NPCInformation.CastingInfo.castPoint.x, 0f, this.m_NPCInformation.CastingInfo.lurePos.z - this.m_NPCInformation.CastingInfo.castPoint.z);
                    Vector3 rhs = new Vector3(this.m_NPCInformation.CastingInfo.castPoint.x - base.transform.position.x, 0f, this.m_NPCInformation.CastingInfo.castPoint.z - base.transform.position.z);
                    rhs.Normalize();
                    // A dot product of at least 0 means the lure has reached or passed the cast
                    // point along the cast direction. Otherwise the branch repeats each frame
                    // while the lure keeps flying; for a distance of 12 that takes about 10 delay
                    // frames plus 30 flight frames.
                    float num14 = Vector3.Dot(lhs, rhs);

                    // On landing the lure snaps to the cast point at Y 0, and castPointNew and
                    // castDir.y are recorded before retrieving begins.
                    if (num14 >= 0f)
                    {
                        this.m_Lure.transform.localEulerAngles = RitriaveLureLocalEulerAngles;
                        m_NPCInformation.CastingInfo.lurePos.x = m_NPCInformation.CastingInfo.castPoint.x;
                        m_NPCInformation.CastingInfo.lurePos.y = 0;
                        m_NPCInformation.CastingInfo.lurePos.z = m_NPCInformation.CastingInfo.castPoint.z;
                        m_NPCInformation.CastingInfo.castPointNew.x = m_NPCInformation.CastingInfo.lurePos.x;
                        m_NPCInformation.CastingInfo.castPointNew.y = m_NPCInformation.CastingInfo.lurePos.y;
                        m_NPCInformation.CastingInfo.castPointNew.z = m_NPCInformation.CastingInfo.lurePos.z;
                        m_NPCInformation.CastingInfo.castDir.y = m_NPCInformation.CastingInfo.linePos[0].y + WaitLineLen;
                        // StartWaitRitriave sets the retrieve line length from castPointDist, so
                        // it must run while CastingInfo still holds this cast's values.
                        StartWaitRitriave();
                        this.startAnimation ("StandF");
                        mState = StateType.Retrieve;
                    }
                }
                else
                {
                    // Records the lure height for frames where neither the up branch nor the
                    // landing branch runs.
                    this.mCastFlyOldHeight = this.m_NPCInformation.CastingInfo.lurePos.y;
                }
            }
        }
    }

    /// <summary>
    /// Called on every Casting frame after CastLoop, putting the model into its throw state.
    /// </summary>
    private void CastThrow()
    {
        this.mCurrentPlayerModel.StateCastThrow();
    }

    public GameObject getRodBoneTop()
    {
        return m_RodBoneTop;
    }

    /// <summary>
    /// Every assignment to mRitriaveDir in this class is Front, so this returns Front.
    /// </summary>
    public NPCDirection getDirection()
    {
        return this.mRitriaveDir;
    }
}
