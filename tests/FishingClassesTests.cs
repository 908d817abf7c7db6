// The fishing classes: the catch lists of the player and the NPC anglers, the stage cameras and
// the stage clock.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FishingClassesTests : SceneTest
{
	/// <summary>
	/// Landed compares each length against this value with &gt;=. A 26 cm fish gets smallOrMore
	/// false, while a 30 cm fish would be kept. The catch-total tests expect the undersized fish to
	/// drop out of their numbers.
	/// </summary>
	const float KeeperSize = 30f;	// GameManager.KeeperSize of the tournament (cm)

	// A landed fish as LandingGUI records it in a tournament: kept from keeper size up, target by type.
	static PlayerManager.PlayerGetFishList Landed(FishManager.FishType type, float weight, float length, bool target = true)
	{
		// designationKind defaults to true, so every fish counts as a target unless a call passes
		// false. Only the catfish in the longest-fish test does that.
		return new PlayerManager.PlayerGetFishList { fishType = type, weight = weight, length = length,
			smallOrMore = length >= KeeperSize, designationKind = target };
	}

	// An NPC's fish as NonPlayerCharacter hands it to NpcGetFishIconGUI (replay data are 100 times the value).
	static NPCManager.NPCGetFishList NpcFish(FishManager.FishType type, int weight100, int length100)
	{
		// The 0.01f scaling turns 90000 into 900 g and 3800 into 38 cm. The float rounding this
		// brings in is why the NPC assertions compare to two decimal places. No keeper flag is set
		// here, unlike Landed.
		return new NPCManager.NPCGetFishList { fishType = type, weight = weight100 * 0.01f, length = length100 * 0.01f };
	}

	/// <summary>
	/// The component is added while the object is still inactive and is activated afterwards. The
	/// helper then returns the instance held by Singleton&lt;PlayerManager&gt; rather than the
	/// result of Add, so the assertions read whatever the singleton holds after activation.
	/// </summary>
	static PlayerManager Player()
	{
		GameObject go = Object("PlayerManager");
		Add<PlayerManager>(go);
		go.SetActive(true);
		return Singleton<PlayerManager>.Instance;
	}

	/// <summary>
	/// Follows the same order as Player: add while inactive, activate, then read
	/// Singleton&lt;NPCManager&gt;.Instance.
	/// </summary>
	static NPCManager Npcs()
	{
		GameObject go = Object("NPCManager");
		Add<NPCManager>(go);
		go.SetActive(true);
		return Singleton<NPCManager>.Instance;
	}

	[Fact]
	public void ThePlayersCatchGivesTheTournamentNumbersWithoutTheUndersizedFish()
	{
		// The 26 cm fish is below KeeperSize, so the test expects it to count nowhere. Count is 3,
		// total is 1200 + 800 + 1500 = 3500, and the heaviest is 1500 g at the longest 45 cm. The
		// three kept fish are also the top three, so the top-3 sum equals the total.
		PlayerManager player = Player();
		player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, 1200f, 42f));
		player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, 250f, 26f));
		player.SetGetFish(Landed(FishManager.FishType.SmallMouthBass, 800f, 35f));
		player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, 1500f, 45f));

		Assert.Equal(3, player.getFishNum());
		Assert.Equal(3500f, player.getTotalWeight());
		Assert.Equal(1500f, player.getMaxWeight());
		Assert.Equal(45f, player.getMaxLength());
		Assert.Equal(3500f, player.getTournamentTotalWeightTop3());
	}

	[Fact]
	public void EachNpcAnglerKeepsItsOwnCatch()
	{
		// Index 0 gets 900, 1400, 600 and 1100 g, with the second NPC's catch between them. This
		// checks that the lists stay apart. Total is 4000, the heaviest is 1400, the longest is 44
		// cm, and the top three give 1400 + 1100 + 900 = 3400.
		NPCManager npcs = Npcs();
		npcs.SetGetFish(0, NpcFish(FishManager.FishType.LargeMouthBass, 90000, 3800));
		npcs.SetGetFish(1, NpcFish(FishManager.FishType.Catfish, 210000, 6100));
		npcs.SetGetFish(0, NpcFish(FishManager.FishType.LargeMouthBass, 140000, 4400));
		npcs.SetGetFish(0, NpcFish(FishManager.FishType.SmallMouthBass, 60000, 3200));
		npcs.SetGetFish(0, NpcFish(FishManager.FishType.LargeMouthBass, 110000, 4100));

		Assert.Equal(4, npcs.getFishNum(0));
		Assert.Equal(4000f, npcs.getTotalWeight(0), 2);
		Assert.Equal(1400f, npcs.getMaxWeight(0), 2);
		Assert.Equal(44f, npcs.getMaxLength(0), 2);
		Assert.Equal(3400f, npcs.getTournamentTotalWeightTop3(0), 2);

		// Angler 1 has a single catfish of 2100 g and 61 cm. The test expects it counted in the
		// count, the top-3 sum and the max length even though it is not a largemouth bass.
		Assert.Equal(1, npcs.getFishNum(1));
		Assert.Equal(2100f, npcs.getTournamentTotalWeightTop3(1), 2);
		Assert.Equal(61f, npcs.getMaxLength(1), 2);
	}

	[Theory]
	[InlineData(new float[] { 700f, 1500f, 500f, 1200f, 900f }, 3600f)]
	[InlineData(new float[] { 800f, 600f }, 1400f)]
	public void TheTournamentWeightIsTheHeaviestThreeOrAllOfFewer(float[] weights, float top3)
	{
		PlayerManager player = Player();
		// Every fish is 40 cm, above KeeperSize, so no weight is dropped by the keeper check.
		foreach (float weight in weights) player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, weight, 40f));

		Assert.Equal(top3, player.getTournamentTotalWeightTop3());
	}

	[Fact]
	public void TheLongestFishsWeightTakesTheHeavierOfATieAndOnlyTargetFish()
	{
		PlayerManager player = Player();
		// Two fish tie at 45 cm and the heavier one, 1600 g, is expected. The 2000 g fish is
		// shorter, so it loses. The 60 cm catfish is not a target, and getMaxLength still returns
		// 45, so it is left out of both numbers.
		player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, 1400f, 45f));
		player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, 1600f, 45f));
		player.SetGetFish(Landed(FishManager.FishType.LargeMouthBass, 2000f, 43f));
		player.SetGetFish(Landed(FishManager.FishType.Catfish, 2500f, 60f, false));
		NPCManager npcs = Npcs();
		// Angler 1 has two 40 cm fish of 1300 and 1500 g, and the tie is expected to give the
		// heavier 1500.
		npcs.SetGetFish(1, NpcFish(FishManager.FishType.LargeMouthBass, 130000, 4000));
		npcs.SetGetFish(1, NpcFish(FishManager.FishType.LargeMouthBass, 150000, 4000));

		Assert.Equal(45f, player.getMaxLength());
		Assert.Equal(1600f, player.getMaxWeightOfLength());
		Assert.Equal(1500f, npcs.getMaxWeightOfLength(1), 2);
	}

	// --- stage cameras ---

	FishManager mFishManager;

	// The stage scene's cameras under StageCameraManager, with what their Start and ChangeCamera use.
	StageCameraManager StageCameras(Color landingLight)
	{
		GameObject system = Object("System");
		Add<DebugManager>(system, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		Add<SoundManager>(system);
		Add<Camera>(Object("GUICamera", system));
		// Of the six FishJumpLightColor entries only the second carries landingLight; the rest are
		// black. The ambient-colour assertion after switching to the landing camera therefore
		// shows which entry the change reads.
		FishLightTbl lightTbl = Add<FishLightTbl>(system, new { m_FishLightParam = new FishLightTbl.FishLightParam {
			FishJumpLightColor = new[] { Color.black, landingLight, Color.black, Color.black, Color.black, Color.black },
			FishFightLightColor = new Color[6] } });
		// The fog arrays hold six default entries, sized like the light arrays.
		CameraSettingParamTbl settingTbl = Add<CameraSettingParamTbl>(system, new { m_CameraSettingParam = new CameraSettingParamTbl.CameraSettingParam {
			UnderFightCameraFogParam = new float[6], UnderFightFogOnColor = new Color[6], UnderFightCameraFogColor = new Color[6] } });
		Add<GameManager>(system, new { mFishLightTbl = lightTbl, mCameraSettingParamTbl = settingTbl });
		mFishManager = Add<FishManager>(system);
		mFishManager.enabled = false;	// its fish search needs the boat, the sonar and the items
		system.SetActive(true);

		GameObject player = Object("Player");
		Add<PlayerManager>(player);
		Add<Player>(player);
		player.SetActive(true);

		GameObject stage = Object("StageCameraManager");
		GameObject lure = Object("Lure", stage);
		GameObject underwater = Object("UnderwaterFightCamera", stage);
		// The underwater object carries the Camera, the FogOnCamera and, added later, the
		// UnderwaterFightCamera component together. The manager is handed the first two directly.
		StageCameraManager cameras = Add<StageCameraManager>(stage, new { m_StageCameraManager = stage.transform,
			mUnderFightCamera = Add<Camera>(underwater), mUnderFightCameraFog = Add<FogOnCamera>(underwater) });
		Add<PlayerCamera>(Object("PlayerCamera", stage));
		Add<FishHitCamera>(Object("FishHitCamera", stage));
		Add<FightCamera>(Object("FightCamera", stage));
		Add<BoatCamera>(Object("BoatCamera", stage));
		Add<AnotherWindowCamera>(Object("AnotherWindowCamera", stage));
		Add<CastingCamera>(Object("CastingCamera", stage));
		Add<CastingMoveCamera>(Object("CastingMoveCamera", stage));
		// Both this camera and CastPointCamera are marked as underwater cameras. The fish-material
		// test relies on the flag for UnderwaterFightCamera, and FightCamera has no flag.
		Add<UnderwaterFightCamera>(underwater, new { m_Lure = lure, m_IsUnderWaterCamera = true });
		Add<AquaticCamera>(Object("AquaticCamera", stage));
		Add<CastPointCamera>(Object("CastPointCamera", stage), new { m_IsUnderWaterCamera = true });
		Add<FightPlayerCamera>(Object("FightPlayerCamera", stage));
		Add<FishJumpCamera>(Object("FishJumpCamera", stage));
		Add<LandingCamera>(Object("LandingCamera", stage));
		Add<FishViewCamera>(Object("FishViewCamera", stage));
		stage.SetActive(true);
		// One frame is run after the stage object is activated, so each camera's Start has
		// happened before the caller checks isCompletePreparation.
		StandInEngine.Frame();
		return cameras;
	}

	/// <summary>
	/// Walks every enum value from 0 up to Num and collects the cameras that report active. The
	/// list comes out in enum order, so the expected arrays in the tests must follow that order
	/// too.
	/// </summary>
	static List<StageCameraManager.CameraType> Active(StageCameraManager cameras)
	{
		List<StageCameraManager.CameraType> active = new List<StageCameraManager.CameraType>();
		for (StageCameraManager.CameraType type = 0; type < StageCameraManager.CameraType.Num; type++)
			if (cameras.IsCameraActive(type)) active.Add(type);
		return active;
	}

	[Fact]
	public void ChangeCameraLeavesTheAskedCameraActiveWithItsCompanion()
	{
		Color landingLight = new Color(0.9f, 0.6f, 0.3f, 1f);
		StageCameraManager cameras = StageCameras(landingLight);
		Assert.True(cameras.isCompletePreparation());

		// Asking for the boat camera is expected to leave AnotherWindowCamera on beside it.
		cameras.ChangeCamera(StageCameraManager.CameraType.BoatCamera);
		Assert.Equal(new[] { StageCameraManager.CameraType.BoatCamera, StageCameraManager.CameraType.AnotherWindowCamera }, Active(cameras));

		// The landing camera comes with FishViewCamera and sets the ambient sky colour to the
		// landing light built into the light table.
		cameras.ChangeCamera(StageCameraManager.CameraType.LandingCamera);
		Assert.Equal(new[] { StageCameraManager.CameraType.LandingCamera, StageCameraManager.CameraType.FishViewCamera }, Active(cameras));
		Assert.Equal(landingLight, RenderSettings.ambientSkyColor);

		// The fight camera is expected alone, and getCameraType_Type reports it as the current
		// type.
		cameras.ChangeCamera(StageCameraManager.CameraType.FightCamera);
		Assert.Equal(new[] { StageCameraManager.CameraType.FightCamera }, Active(cameras));
		Assert.Equal(StageCameraManager.CameraType.FightCamera, cameras.getCameraType_Type());
	}

	[Fact]
	public void TheFightFishWearsItsUnderwaterLookOnlyUnderAnUnderwaterCamera()
	{
		StageCameraManager cameras = StageCameras(Color.white);
		Material aquatic = new Material(Shader.Find("Standard"));
		Material underWater = new Material(Shader.Find("Standard"));
		GameObject fish = Object("Fish");
		// The fish holds two materials, and its only MeshRenderer is on a child object; the
		// assertions read that child's sharedMaterial.
		Add<Fish>(fish, new { m_AquaticMaterial = aquatic, m_UnderWaterMaterial = underWater });
		MeshRenderer body = Add<MeshRenderer>(Object("Body", fish));
		fish.SetActive(true);
		// mFishManager is the FishManager kept from StageCameras, so the camera change finds this
		// fish as the fight fish.
		mFishManager.FightFish = fish;

		// The underwater camera gives the body the underwater material, and the plain fight camera
		// returns it to the aquatic one.
		cameras.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);
		Assert.Same(underWater, body.sharedMaterial);

		cameras.ChangeCamera(StageCameraManager.CameraType.FightCamera);
		Assert.Same(aquatic, body.sharedMaterial);
	}

	// --- stage clock ---

	[Theory]
	[InlineData(17, 18, 15f)]
	[InlineData(20, 20, 59f)]	// the last hour of Bass3Define.TimesOfDay stops at :59
	public void TheStageClockRollsIntoTheNextHourUpToTheLastHour(int startHour, int hour, float minute)
	{
		GameObject system = Object("System");
		Add<SoundManager>(system);
		Add<Camera>(Object("GUICamera", system));
		GameManager game = Add<GameManager>(system);
		system.SetActive(true);
		game.GameStatus = GameManager.GameStatusNum.FreeFishing;
		// The start time is hour startHour at minute 30.
		game.SetFreeFishingInfo(new GameManager.FreeFishingInfo { startTimeHour = startHour, startTimeMinute = 30 });
		GameObject stage = Object("StageFlow");
		// m_MinuteTime 0.5 means half a second per game minute, so 22.5 seconds is 45 minutes.
		// From 17:30 that reaches 18:15, which is hour 18 with minute 15. From 20:30 it would pass
		// the last hour, so the clock is expected to hold at 20:59.
		StageFlow clock = Add<StageFlow>(stage, new { m_MinuteTime = 0.5f });
		stage.SetActive(true);

		StandInEngine.RunSeconds(22.5f);	// 45 game minutes

		Assert.Equal(hour, Bass3Define.TimesOfDay[clock.getTimeIndex()]);
		Assert.Equal(minute, clock.getTimesCountTimer(), 1);
		// getGameTime counts the 45 elapsed minutes in both rows, even when the displayed clock
		// stops.
		Assert.Equal(45f, clock.getGameTime(), 1);
	}
}
