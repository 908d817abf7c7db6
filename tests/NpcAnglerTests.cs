// The Game scene's NPC anglers: placed by NPCManager, moved by NPCMoveManager, casting and catching by their
// tournament replay data (or, in a mission, by their NPCInfoTbl row and its challenge fish); their catches counted
// in NPCManager and popped up on the standings.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NpcAnglerTests : SceneTest
{
	static GameObject Child(string name, GameObject parent, bool active = true) { return GameFightTests.Child(name, parent, active); }

	// The NPC prefab: its boat, body (with the clothes mesh), model, cast point, rod tip and lure with its line.
	static GameObject NpcPrefab()
	{
		// The boat is registered under "NpcBoat", and what Resources.Load returns is the prefab
		// NPCManager gets as m_NpcPrefab.
		GameObject boat = Object("NpcBoat");
		Add<MeshRenderer>(boat);
		GameObject body = Child("Body", boat);
		Add<Animator>(body);
		Add<SkinnedMeshRenderer>(Child("orj_ctr:bass3_pl_body00", body));
		GameObject castPoint = Child("CastPoint", boat), rodTip = Child("RodTip", boat), lure = Child("Lure", boat);
		Add<RayCast>(castPoint);
		NPCInformation info = Add<NPCInformation>(boat, new { m_CurrentEquipLureRoot = lure, m_CurrentEquipLure = lure });
		ComputerModel model = Add<ComputerModel>(Child("Model", boat));
		NPCLine line = Add<NPCLine>(lure, new { _Material = new Material(Shader.Find("Standard")), _RodTip = rodTip, m_NPCInformation = info, mLure = lure });
		Add<LineRenderer>(lure);
		NPCBassLure bassLure = Add<NPCBassLure>(lure, new { _PlayerModel = model, _LureModel = lure, _Line = line, _WaterMove = Add<LureWaterMove>(lure), _NPCInformation = info });
		Set(model, "_BassLure", bassLure);
		// The one face row names the model registered below. The test looks for its clone under
		// Body, so the name must match in both places.
		NPCFaceModelTbl faces = Add<NPCFaceModelTbl>(boat, new { m_FaceModelTbl = new[] { new NPCFaceModelTbl.FaceModelTbl { faceUseModel = "bass3_man_face00" } } });
		Add<NonPlayerCharacter>(boat, new { mCurrentPlayerModel = model, mNPCBassLure = bassLure, _CastPoint = castPoint, m_Lure = lure, _BoatTop = Child("BoatTop", boat),
			m_NPCInformation = info, m_NPCFaceModelTbl = faces, m_NpcBoat = boat, m_Body = body, m_RodBoneTop = rodTip });
		GameObject face = Object("bass3_man_face00");
		Add<Animator>(face);
		Add<SkinnedMeshRenderer>(Child("orj_ctr:bass3_man_face00", face));
		Resources.Register("Face/bass3_man_face00", face);
		face.SetActive(true);	// prefabs are kept active
		GameObject label = Object("ItemEffectText");
		Add<AutoTextSetter>(label, new { m_Text = Add<Text>(label) });
		Resources.Register("NPC/ItemEffectText", label);
		label.SetActive(true);
		Resources.Register("NpcBoat", boat);
		boat.SetActive(true);
		return Resources.Load<GameObject>("NpcBoat");
	}

	// The Game scene's part the NPCs reach: the managers, the clock, the name labels' canvas, the standings' pop-up,
	// the course's move points and the NPCs' own two points (all under the kept System, as the Game scene loads).
	static GameObject GameScene(out GameObject canvas, out tk2dSprite icon, out tk2dSprite size)
	{
		GameObject system = GameFightTests.StageManagers();
		// The mission test depends on these numbers. Size slot 1 with a zero size range always
		// gives 48 cm, and its weight falls within 1200 ± 200 g, the range asserted there.
		FishInfoTbl fishInfo = Add<FishInfoTbl>(system, new { m_FishInfo = new[] { new FishInfoTbl.FishInfo { fishName = FishManager.FishType.LargeMouthBass,
			averageWeight = new[] { 2000f, 1200f, 800f, 300f, 1500f }, weightRange = new[] { 200f, 200f, 200f, 100f, 200f }, averageSize = new[] { 55f, 48f, 40f, 28f, 45f }, sizeRange = new float[5] } } });
		Add<NCMBEventManager>(system, new { connectingObj = Add<tk2dSprite>(Child("Connecting", system, false)).gameObject,
			LoadObj = Add<tk2dSprite>(Child("Loading", system, false)).gameObject });
		GameObject fade = Child("Fade", system);
		Add<Fade>(fade, new { filter = Child("Filter", fade, false), m_WhiteFilter = Child("WhiteFilter", fade, false) });
		Add<MeshRenderer>(fade.transform.Find("Filter").gameObject);
		// A game minute lasts 1 s, so the replay minutes 4 and 5 come due after about 4 s and 5 s
		// of run time.
		Add<StageFlow>(system, new { m_MinuteTime = 1f });
		// Disabled components get no Update calls. These ones only need to be found.
		Add<FishManager>(system).enabled = false;
		Add<StageCameraManager>(system).enabled = false;
		canvas = Child("NpcNameLabelCanvas", system);
		Add<InGameGUIManager>(Child("InGameGUIManager", system), new { m_NpcNameLabelCanvas = canvas.transform, mFightGUI = Child("FightGUI", system), guiArray = new GUIBase[0] }).enabled = false;
		Add<MissionMoveGUI>(system).enabled = false;
		GameObject gui = Child("NpcGetFishIconGUI", system);	// kept with the managers through the Game scene's load
		icon = Add<tk2dSprite>(Child("AnimationIcon", gui));
		size = Add<tk2dSprite>(Child("SizeIcon", gui));
		Add<NpcGetFishIconGUI>(gui, new { animationIcon = icon, sizeIcon = size });
		NPCMovePosTbl moves = Add<NPCMovePosTbl>(system, new { m_NPCMovePos = new[] {
			new NPCMovePosTbl.NPCMovePos { mPos = new Vector3(30f, 0f, 40f), mRotation = new Vector3(0f, 90f, 0f) },
			new NPCMovePosTbl.NPCMovePos { mPos = new Vector3(-30f, 0f, 40f), mRotation = new Vector3(0f, 270f, 0f) } } });
		// Six references to the one table, so whichever entry is used, the move points are the two
		// at z 40.
		Add<NPCMoveManager>(system, new { m_NPCMovePosTbl = new[] { moves, moves, moves, moves, moves, moves } });
		Transform[] points = { Child("NpcPoint0", system).transform, Child("NpcPoint1", system).transform };
		Add<NPCManager>(system, new { m_NpcPrefab = NpcPrefab(), m_NpcPoint = points, m_FishInfoTbl = fishInfo });
		return system;
	}

	[Fact]
	public void TournamentNpcsGoToTheirPointsCastAndCatchByTheirReplaysAndTheCatchesCountInTheStandings()
	{
		GameObject canvas;
		tk2dSprite icon, size;
		GameObject system = GameScene(out canvas, out icon, out size);
		StandInEngine.ActivateScene(system);
		GameManager game = system.GetComponent<GameManager>();
		game.GameStatus = GameManager.GameStatusNum.Tournament;	// its target: largemouth bass (the default)
		game.NpcPauseFlag = false;	// as a mission's end leaves it
		game.LoadGameScene();	// the Demo scene's end: the tournament starts
		// The keeper size is 30 cm, so Ken's 4600 (46 cm) counts and Aya's 2500 (25 cm) does not.
		Set(game, "mKeeperSize", 30f);
		// The two NPCs take replays 0 and 1, in the order their name labels are listed.
		game.NpcAId = 0;
		game.NpcBId = 1;
		TournamentReplayData[] replays = game.TournamentReplayDataNpc;
		System.Action<TournamentReplayData, string, int, int, int> replay = (data, name, minute, weight, length) => {
			data.Initialize();
			data.PlayerName = name;
			data.PlayDataTime[0] = minute;
			data.PlayDataFishKind[0] = (int)FishManager.FishType.LargeMouthBass;
			data.PlayDataWeight[0] = weight;	// g x 100
			data.PlayDataLength[0] = length;	// cm x 100
		};
		replay(replays[0], "Ken", 4, 125000, 4600);
		replay(replays[1], "Aya", 5, 30000, 2500);	// under the keeper size
		replays[1].AvatarFace = 999;	// no such face: the first
		StandInEngine.Frames(2);	// the NPCs are made in NPCManager.Start and start the frame after

		NPCManager npcs = Singleton<NPCManager>.Instance;
		NonPlayerCharacter[] anglers = system.GetComponentsInChildren<NonPlayerCharacter>();
		Assert.Equal(2, anglers.Length);
		Assert.Equal(new[] { "Ken", "Aya" }, System.Array.ConvertAll(canvas.GetComponentsInChildren<Text>(true), t => t.text));
		Assert.Equal(new[] { 40f, 40f }, System.Array.ConvertAll(anglers, a => Mathf.Round(a.transform.position.z)));	// at the course's move points
		Assert.NotEqual(anglers[0].transform.position.x, anglers[1].transform.position.x);	// not the same one
		Assert.All(anglers, a => Assert.NotNull(a.transform.Find("Body/bass3_man_face00(Clone)")));

		StandInEngine.RunSeconds(3f);	// the cast (about 2 s), then the lure retrieved
		Assert.Equal(new[] { "Retrieve", "Retrieve" }, System.Array.ConvertAll(anglers, a => Get(a, "mState").ToString()));
		Assert.Equal(0, npcs.getFishNum(0));
		StandInEngine.RunSeconds(1.2f);	// four game minutes: Ken's replayed catch
		Assert.Equal(1, npcs.getFishNum(0));
		// 125000 / 100 = 1250 g.
		Assert.Equal(1250f, npcs.getTotalWeight(0), 1);
		Assert.True(icon.gameObject.activeSelf);	// popped up on the standings
		Assert.Equal("icon_fishanime_big", size.CurrentSprite.name);
		Assert.Equal("CastingHold", Get(anglers[0], "mState").ToString());	// and casts again
		StandInEngine.RunSeconds(1f);	// Aya's catch: too small to count
		Assert.Equal("CastingHold", Get(anglers[1], "mState").ToString());
		Assert.Equal(0, npcs.getFishNum(1));
	}

	[Fact]
	public void AMissionNpcHooksAFishOfItsTableAsItsLureComesInAndReelsItToTheBoat()
	{
		GameObject canvas;
		tk2dSprite icon, size;
		GameObject system = GameScene(out canvas, out icon, out size);
		// NpcFishInfo is a struct, since its entries are written in place without new. Each
		// default entry therefore gets its own four-slot size array instead of keeping null.
		NPCChallengeFishTbl.NpcFishInfo[] fishes = new NPCChallengeFishTbl.NpcFishInfo[5];	// five kinds, only bass bite
		for (int i = 0; i < fishes.Length; i++) fishes[i].fishSizeEstablishment = new int[4];
		// It always bites (100) and always lands in size slot 1, so the catch is fixed at 48 cm.
		fishes[0] = new NPCChallengeFishTbl.NpcFishInfo { fishName = FishManager.FishType.LargeMouthBass, fishOnEstablishment = 100, fishSizeEstablishment = new[] { 0, 100, 0, 0 } };
		// A retrieve speed of 10 and a fight speed of 5 set the two 3 s waits below.
		NPCInfoTbl table = Add<NPCInfoTbl>(system, new { m_NPCInfo = new[] { new NPCInfoTbl.NPCInfo { NpcNamePass = "common/free_fishing", faceUseModel = "bass3_man_face00",
			retrieveSpeed = 10f, fightSpeed = 5f, fishCatchEstablishment = 100, moveEstablishment = 0, fishInfo = fishes } } });
		// Six references to the same table, as with the move tables.
		Add<NPCInfoTblManager>(system, new { m_npcInfoTbl = new[] { table, table, table, table, table, table } });
		StandInEngine.ActivateScene(system);
		GameManager game = system.GetComponent<GameManager>();
		game.GameStatus = GameManager.GameStatusNum.Mission;
		game.NpcPauseFlag = true;
		Set(game, "mKeeperSize", 30f);
		// The mission's one NPC row is actor 0, placed at x 5, z -5, the position asserted below.
		Set(game, "m_MissionInformation", new MissionInfoTbl.MissionInfo { targetFishName = FishManager.FishType.LargeMouthBass,
			npcDataNum = new[] { new GameManager.NPCInformation { npcActorNum = 0, postionNumX = 5f, postionNumZ = -5f } } });
		StandInEngine.Frames(2);

		NPCManager npcs = Singleton<NPCManager>.Instance;
		NonPlayerCharacter angler = system.GetComponentInChildren<NonPlayerCharacter>();
		Assert.Single(system.GetComponentsInChildren<NonPlayerCharacter>());	// one NPC in this mission
		Assert.Equal(new Vector3(5f, 0f, -5f), angler.transform.position);
		StandInEngine.RunSeconds(3f);	// cast, retrieved at 10 m/s: hooked at 20 m
		Assert.Equal("Fight", Get(angler, "mState").ToString());
		Assert.Equal(0, npcs.getFishNum(0));
		LineRenderer line = angler.GetComponentInChildren<LineRenderer>();	// the line from the rod tip to the lure
		Assert.Equal(angler.transform.Find("RodTip").position, line.GetPosition(0));
		Assert.True(Vector3.Distance(angler.transform.Find("Lure").position, line.GetPosition(line.positionCount - 1)) < 0.01f);
		// The lure lies between the 20 m hook point and the 5 m landing distance.
		Assert.InRange(Vector3.Distance(angler.transform.position, angler.transform.Find("Lure").position), 5f, 20f);
		StandInEngine.RunSeconds(3f);	// reeled in at 5 m/s to 5 m from the boat
		Assert.Equal(1, npcs.getFishNum(0));
		// This is averageSize[1] with a sizeRange of 0.
		Assert.Equal(48f, npcs.getMaxLength(0), 3);	// a big one of its table
		Assert.InRange(npcs.getTotalWeight(0), 1000f, 1400f);
		Assert.True(icon.gameObject.activeSelf);
		Assert.Equal("icon_fishanime_big", size.CurrentSprite.name);
		Assert.NotEqual("Fight", Get(angler, "mState").ToString());	// casting again
	}
}
