// The Game scene: the in-game flow and tutorial, the boat and sonar, casting, the retrieve and lure
// actions, and the fish. The scene's part (its objects and references) is built below.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds the Game scene out of code and checks how it behaves: the boat, the sonar, casting, the
/// retrieve and lure actions, the tutorial, pausing and fish placement. Managers creates and
/// activates the GameManager with its tables first. GameParts then builds the stage, the cameras
/// and the in-game GUI and activates them all in one call, along with any extra roots a test passes
/// in. Fields keep the objects captured during building, so a test can press buttons, hold the pad
/// through Input, step frames with StandInEngine and then read panels, phases and positions. The
/// constructor collects every exception the log reports, and NoExceptions fails a test if any were
/// logged.
/// </summary>
public class GameSceneTests : SceneTest
{
	// --- the scene's part ---

	GameManager mGame;
	/// <summary>
	/// Assigned only inside InGameGUI, so it stays null until GameParts has run; the tutorial test
	/// polls it for that reason.
	/// </summary>
	InGameGUIManager mGUI;
	/// <summary>
	/// Slot 1 is null while the panels are made and is filled with the CastingGUI afterwards,
	/// because that panel lives on its own root rather than under GameGUI; Open and Panels read the
	/// slots by these indexes.
	/// </summary>
	GUIBase[] mPanels;			// BoatMove, Casting, Retrieve, Fight, GameMenu
	Player mPlayer;
	Boat mBoat;
	LureAction mLureAction;
	CommonGUI mCommonGUI;
	/// <summary>
	/// mPad is the AnalogPad child of the VirtualPad and is what HoldPad presses; mAnalogPad is the
	/// retrieve window's analog key.
	/// </summary>
	tk2dButton mPad, mAnalogPad, mFishingButton, mCastButton, mCancelButton;
	/// <summary>
	/// mCastingPoint, mMissionStartGUI and mMissionStartFilter are captured by assignment inside
	/// the InGameGUIManager initializer, so they refer to the same objects the manager holds.
	/// </summary>
	GameObject mCastingPoint, mMissionStartFilter, mMissionStartGUI, mFishRoot, mWideSonar;
	SonarManager mSonar;
	MiniMapCursor mCursor;
	GameObject mTouchFilter, mUnderWindow, mUpWindow, mSkipConfirmation;
	tk2dButton mSkip, mSkipYes, mSkipNo;
	WideSonarManager mWide;

	/// <summary>
	/// Texts of logged exceptions, gathered while the scene runs so failures inside frames are not
	/// lost.
	/// </summary>
	readonly List<string> mExceptions = new List<string>();

	public GameSceneTests()
	{
		// Only messages logged with LogType.Exception are kept; errors, warnings and plain logs
		// pass by.
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) mExceptions.Add(text); };
	}

	/// <summary>
	/// Meant to be called last: on failure the message lists every recorded exception, one per
	/// line.
	/// </summary>
	void NoExceptions() { Assert.True(mExceptions.Count == 0, string.Join("\n", mExceptions)); }

	/// <summary>
	/// Every helper below builds through here, so each object is parented and given its active
	/// state before components are added; the default is active.
	/// </summary>
	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject go = Object(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A MeshRenderer goes onto the same object before the tk2dSprite, so the sprite sits on an
	/// object that already has a renderer.
	/// </summary>
	static tk2dSprite Sprite(string name, GameObject parent, bool active = true)
	{
		GameObject go = Go(name, parent, active);
		Add<MeshRenderer>(go);
		return Add<tk2dSprite>(go);
	}

	/// <summary>
	/// The button is given the object and the method name its press is meant to reach; the tests
	/// call Press on what this returns.
	/// </summary>
	static tk2dButton Button(string name, GameObject parent, GameObject target, string message)
	{
		return Add<tk2dButton>(Go(name, parent), new { targetObject = target, messageName = message });
	}

	/// <summary>
	/// A panel's GUI field points at an inactive "&lt;name&gt;Window" child, and Open reads that
	/// child's activeSelf to tell whether the panel is showing.
	/// </summary>
	static T Panel<T>(string name, GameObject parent, object fields = null) where T : GUIBase
	{
		GameObject go = Go(name, parent);
		T panel = Add<T>(go, fields);
		Set(panel, "GUI", Go(name + "Window", go, false));
		return panel;
	}

	/// <summary>
	/// A counter with the given number of digit sprites named Num0 upwards and the sprite base name
	/// "num_a_".
	/// </summary>
	static NumberCounter Counter(string name, GameObject parent, int digits)
	{
		GameObject go = Go(name, parent);
		tk2dSprite[] numbers = new tk2dSprite[digits];
		for (int i = 0; i < digits; i++) numbers[i] = Sprite("Num" + i, go);
		return Add<NumberCounter>(go, new { numbers = numbers, baseSpriteName = "num_a_" });
	}

	// The digits a number counter shows.
	static string Shown(NumberCounter counter)
	{
		// Takes the last character of each active digit sprite's name, in array order, and skips
		// hidden digits; a meter with digits "num_a_1", "num_a_5" and one hidden digit reads "15".
		string shown = "";
		foreach (tk2dSprite n in (tk2dSprite[])Get(counter, "numbers"))
			if (n.gameObject.activeSelf) shown += n.CurrentSprite.name.Substring(n.CurrentSprite.name.Length - 1);
		return shown;
	}

	/// <summary>
	/// Gives every lure type the same row: five action slots (fast retrieve, twitch, jerk, then two
	/// empty), required levels 0, 0, 2, 0, 0 (the test for locked actions expects the jerk's level
	/// to read "Lv.3"), and a 2 x 1 x 2 range box for each course.
	/// </summary>
	internal static LureInfoTbl LureTable(GameObject parent)
	{
		// One entry per lure type, so any LureType up to Num indexes a filled row.
		LureInfoTbl.LureInfo[] lures = new LureInfoTbl.LureInfo[(int)BassLure.LureType.Num];
		for (int i = 0; i < lures.Length; i++)
		{
			// A range box for each course, so whatever course is set finds its box.
			Vector3[] box = new Vector3[Bass3Define.CourseNum];
			for (int c = 0; c < box.Length; c++) box[c] = new Vector3(2f, 1f, 2f);
			lures[i] = new LureInfoTbl.LureInfo {
				m_ActionType = new[] { BassLure.ActionType.LeeRingAndPause, BassLure.ActionType.Twitch, BassLure.ActionType.Jerk, BassLure.ActionType.None, BassLure.ActionType.None },
				ActionTexture = new[] { "fast", "twitch", "jerk", "none", "none" }, m_ActionLv = new[] { 0, 0, 2, 0, 0 },
				m_PowerLv = new[] { 1f }, m_RangeLv = new[] { 1f }, m_RangeBox = box };
		}
		// Attached to the given parent, the Stage, where the ActionButtonGUI later finds it
		// through the lure's parent.
		return Add<LureInfoTbl>(parent, new { m_LureInfo = lures, m_NoticeProbability = new[] { 100f, 100f, 30f } });
	}

	// The managers the Title scene keeps (GameManager with its tables, sound, fade, app info), as the start makes them.
	void Managers(GameManager.GameStatusNum status)
	{
		// The GUI camera carries both a Camera and a tk2dCamera.
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);
		GameObject system = Object("System");
		Add<DebugManager>(system, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		Add<SoundManager>(system);
		// The fade filter starts shown and the white filter hidden; the mission test reads the
		// shown filter to see when the fade has ended.
		GameObject filter = Go("Filter", system, true), white = Go("WhiteFilter", system, false);
		Add<MeshRenderer>(filter);
		Add<MeshRenderer>(white);
		Add<Fade>(system, new { filter = filter, m_WhiteFilter = white });
		Add<AppInfo>(system);
		mGame = Add<GameManager>(system);
		// The camera and the system are activated before the tables are set, so the GameManager
		// already exists when Tables writes into it.
		StandInEngine.ActivateScene(camera, system);
		Tables(mGame);
		// The game status and the free-fishing start hour are set after activation, on the live
		// manager.
		mGame.GameStatus = status;
		mGame.SetFreeFishingInfo(new GameManager.FreeFishingInfo { startTimeHour = 6 });
	}

	/// <summary>
	/// Writes the GameManager's table fields by name, private fields included. Every colour and fog
	/// field shares one array per course, and these values are left at their defaults.
	/// </summary>
	static void Tables(GameManager game)
	{
		GameObject tables = new GameObject("Tables");
		// Kept across scene loads, so the tutorial test still has the tables after the Title scene
		// gives way to Game and then MainMenu.
		UnityEngine.Object.DontDestroyOnLoad(tables);
		Color[] colors = new Color[Bass3Define.CourseNum];
		float[] fog = new float[Bass3Define.CourseNum];
		LureDistanceRangeTbl.LureActionInitTbl[] ranges = new LureDistanceRangeTbl.LureActionInitTbl[(int)BassLure.LureType.Num];
		// Each lure type gets one action range with distance bands at 0, 2, 4 and 6 m and an
		// appeal height of 1; the fish test's appeal factor for 2 to 4 m falls in the second band.
		for (int i = 0; i < ranges.Length; i++)
			ranges[i].LureActionType = new[] { new LureDistanceRangeTbl.LureDistanceRange { DistanceRange = new[] { 0f, 2f, 4f, 6f }, AppealHeightRange = 1f } };
		Set(game, "mFishLightTbl", Add<FishLightTbl>(tables, new { m_FishLightParam = new FishLightTbl.FishLightParam { FishJumpLightColor = colors, FishFightLightColor = colors } }));
		Set(game, "mCameraSettingParamTbl", Add<CameraSettingParamTbl>(tables, new { m_CameraSettingParam = new CameraSettingParamTbl.CameraSettingParam {
			UnderFightCameraFogParam = fog, CastPointCameraFogParam = fog, CastPointCameraFogColor = colors, CastPointFogOnColor = colors,
			UnderFightCameraFogColor = colors, UnderFightFogOnColor = colors } }));
		Set(game, "mLureDistanceRangeTbl", Add<LureDistanceRangeTbl>(tables, new { m_LureActionInitTbl = ranges }));
		// An empty diving-frame table; the lure depth theory puts in a row of its own.
		game.m_LureDivingFlame = Add<LureDivingFlameTbl>(tables, new { m_LureFlameInfo = new LureDivingFlameTbl.LureDivingFlameInfo[0] });
		// The tutorial starts with no route points.
		game.mTutorialInitTbl = Add<TutorialInitTbl>(tables, new { m_TutorialInit = new TutorialInitTbl.TutorialInit { RoutePoint = new Vector3[0] } });
		Set(game, "m_BoatInfoTbl", SceneSetup.BoatTable(tables));
	}

	// The Game scene's own managers: GUI camera, debug, parameter table, items and the stage clock.
	static GameObject[] StageManagers()
	{
		// Gives the stage its own GUI camera, separate from the one Managers makes.
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);
		GameObject system = Object("StageSystem");
		Add<DebugManager>(system, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		FishSettingParameter fishParame = ScriptableObject.CreateInstance<FishSettingParameter>();
		// FishSizeParameter is a non-public nested type, so it is created through reflection and
		// filled by field name.
		object sizeParame = System.Activator.CreateInstance(typeof(FishSettingParameter).GetNestedType("FishSizeParameter", System.Reflection.BindingFlags.NonPublic));
		// A minimum level of 5 with rates 0, 0, 0, 100; the beginner placement test relies on a
		// level 1 player being below this 5 and getting small fish only.
		Set(sizeParame, "m_SizeAppearanceRateMinimumLeve", 5);
		Set(sizeParame, "m_MinimumLevelSizeAppearanceRate", new[] { 0f, 0f, 0f, 100f });
		Set(fishParame, "m_FishSizeParameter", sizeParame);
		Add<DefineTable>(system, new { m_FishParame = fishParame });
		List<ItemTableClass> items = new List<ItemTableClass>();
		// One item per ItemName, each named by its index as text and lasting 60 with a coefficient
		// of 1.
		for (int i = 0; i < (int)ItemManager.ItemName.Num; i++) items.Add(new ItemTableClass(i.ToString(), new ItemInfo { time = 60f, coefficient = 1f }));
		ItemTableBase itemTable = new ItemTableBase();
		Set(itemTable, "list", items);
		Add<ItemManager>(system, new { m_ItemInfo = Add<ItemInfoTbl>(system, new { m_ItemInfoExtend = itemTable }) });
		Add<StageFlow>(system);
		// Callers rely on this order: the camera first (GameParts takes its Camera for the stage
		// cameras) and the system second (Place finds the DefineTable there).
		return new[] { camera, system };
	}

	// The stage cameras under StageCameraManager.
	static void Cameras(GameObject root, GameObject lure, GameObject rangeBox, Camera guiCamera)
	{
		// Both the underwater fight camera and the cast-point camera get a Camera and a
		// FogOnCamera, and the manager is handed each of them.
		GameObject underwater = Go("UnderwaterFightCamera", root);
		GameObject castPoint = Go("CastPointCamera", root);
		Add<StageCameraManager>(root, new { m_StageCameraManager = root.transform, m_UnderwaterFightCamera = underwater,
			m_GUICamera = guiCamera, m_CastPointCamera = Add<CastPointCamera>(castPoint, new { m_IsUnderWaterCamera = true, m_FishRangeBox = rangeBox.transform }),
			mUnderFightCamera = Add<Camera>(underwater), mUnderFightCameraFog = Add<FogOnCamera>(underwater),
			mCastPointCamera = Add<Camera>(castPoint), mCastPointCameraFog = Add<FogOnCamera>(castPoint) });
		Add<UnderwaterFightCamera>(underwater, new { m_Lure = lure, m_IsUnderWaterCamera = true });
		// Every other camera kind gets an object named after its type; InGameGUI finds the
		// AnotherWindowCamera by that name.
		foreach (System.Type type in new[] { typeof(PlayerCamera), typeof(FishHitCamera), typeof(FightCamera), typeof(BoatCamera), typeof(AnotherWindowCamera), typeof(CastingCamera),
			typeof(CastingMoveCamera), typeof(AquaticCamera), typeof(FightPlayerCamera), typeof(FishJumpCamera), typeof(LandingCamera), typeof(FishViewCamera) })
			Go(type.Name, root).AddComponent(type);
	}

	// The Game scene: boat, player and lure, fish manager and sonar, cameras, and the in-game GUI.
	void GameScene(GameManager.GameStatusNum status, params GameObject[] more)
	{
		// Managers runs first so the GameManager and its tables exist before the stage parts are
		// built and activated.
		Managers(status);
		GameParts(more);
	}

	// A solo mission's Game scene (from 6:00, any fish), its lures restricted or not.
	void MissionScene(GameManager.LureConditionType lures, params GameObject[] more)
	{
		Managers(GameManager.GameStatusNum.Mission);
		// The mission details go in after the managers exist and before GameParts activates the
		// stage, so the stage reads them when it starts.
		Set(mGame, "m_MissionInformation", new MissionInfoTbl.MissionInfo { startTimeHour = 6, targetFishName = FishManager.FishType.Any, lureTypeRestriction = lures });
		GameParts(more);
	}

	void GameParts(params GameObject[] more)
	{
		// Registers a lure model per type under "Lure/bass_lure" plus a two-digit index (type 3
		// becomes "Lure/bass_lure03"). Each model has a Hook child with a Rigidbody and a
		// HookAddForce of 0.1 that points back at the model.
		for (int i = 0; i < (int)BassLure.LureType.Num; i++)
		{
			GameObject model = new GameObject("bass_lure" + i.ToString("D2"));
			model.AddComponent<Animator>();
			model.AddComponent<LureAnimController>();
			model.AddComponent<AnimationKeyFrameEffect>();
			GameObject hook = new GameObject("Hook");
			hook.transform.SetParent(model.transform, false);
			hook.AddComponent<Rigidbody>();
			Set(hook.AddComponent<HookAddForce>(), "m_ParentLure", model);
			Set(hook.GetComponent<HookAddForce>(), "m_Force", 0.1f);
			Resources.Register("Lure/bass_lure" + i.ToString("D2"), model);
		}
		// The item effect label is registered as a resource under "NPC/ItemEffectText".
		GameObject label = new GameObject("ItemEffectText");
		label.AddComponent<Text>();
		Resources.Register("NPC/ItemEffectText", label);

		GameObject world = Object("Stage");
		// The box is 2 m tall and centred at y -4, so its top is at -3 and the water over it is 3
		// m deep.
		GameObject bottom = Go("LakeBottom", world);		// 3 m deep
		// The Ground layer is the one the lure action and range box masks are built from below,
		// and the one the casting test points the ray cast at.
		bottom.layer = LayerMask.NameToLayer("Ground");
		bottom.transform.position = new Vector3(0f, -4f, 0f);
		Add<BoxCollider>(bottom, new { m_Size = new Vector3(200f, 2f, 200f) });
		GameObject boat = Go("Boat", world);
		mBoat = Add<Boat>(boat);
		Add<BoatManager>(world, new { m_Boat = mBoat });
		GameObject castPoint = Go("CastPoint", world);
		Add<RayCast>(castPoint);
		Add<CastPoint>(castPoint);
		// The player stands on the boat, so it moves with it; its rod tip sits 2 m up and 1 m
		// forward, and the rod object starts hidden.
		GameObject playerGo = Go("Player", boat);
		GameObject rodTip = Go("RodTip", playerGo);
		rodTip.transform.localPosition = new Vector3(0f, 2f, 1f);
		PlayerModel playerModel = Add<PlayerModel>(playerGo);
		mPlayer = Add<Player>(playerGo, new { m_PlayerModel = playerModel, _CastPoint = castPoint, _BoatTop = Go("BoatTop", boat), m_FishingRod = Go("Rod", playerGo, false) });
		GameObject lure = Go("Lure", world);
		GameObject lineGo = Go("Line", lure);
		Add<LineRenderer>(lineGo);
		// Made now because the Line needs it; its CastingGUI component and window are added later
		// in InGameGUI.
		GameObject castingGUI = Object("CastingGUI");	// the Casting panel's object, set below
		LureInfoTbl lureTable = LureTable(world);
		Add<LureWaterMove>(lure);
		Add<BassLure>(lure, new { _PlayerModel = playerModel, _LureModel = Go("LureModel", lure), _Line = Add<Line>(lineGo, new { _Material = new Material(Shader.Find("Standard")), _RodTip = rodTip, mCastingGUI = castingGUI, _FarLineLengthBase = 1f }),
			_WaterMove = lure.GetComponent<LureWaterMove>(), mDrawLureDepth = Add<Text>(Go("Depth", lure)), m_LureInfoTbl = lureTable });
		// The lure action's mask covers only the lake bottom's layer.
		mLureAction = Add<LureAction>(lure, new { mLayerMask = (LayerMask)(1 << bottom.layer) });
		Add<PlayerManager>(world, new { m_Player = mPlayer, m_SummaryLure = lure });

		// Parented to the cast point, so the range box moves wherever the cast point is set; the
		// range box test moves a fish to this object's position to put it inside.
		GameObject rangeBox = Go("FishRangeBox", castPoint);
		GameObject shadow = Go("LureShadow", world);
		Add<MeshRenderer>(Go("ShadowMesh", shadow));
		Add<RoundShadow>(shadow);
		GameObject effects = Go("EffectManager", world);
		// Only the Ripple, Spray00 and Spray01 slots get prefabs; the pencil bait test finds their
		// clones by name.
		GameObject[] effectPrefabs = new GameObject[15];
		foreach (EffectManager.EffectType type in new[] { EffectManager.EffectType.Ripple, EffectManager.EffectType.Spray00, EffectManager.EffectType.Spray01 })
		{
			effectPrefabs[(int)type] = new GameObject(type.ToString());
			StandInEngine.MakeAsset(effectPrefabs[(int)type]);
		}
		Add<EffectManager>(effects, new { m_Effect = effectPrefabs, m_GUIEffects = Add<ParticleSystem>(Go("GUIEffects", effects)) });
		// Twelve line renderers, one for each edge of the box.
		LineRenderer[] edges = new LineRenderer[12];
		for (int i = 0; i < edges.Length; i++) edges[i] = Add<LineRenderer>(Go("Edge" + i, rangeBox));
		Add<FishRangeBox>(rangeBox, new { mLinePoint = edges, m_LureInfoTbl = lureTable, mLayerMask = (LayerMask)(1 << bottom.layer) });
		GameObject gui = Object("GameGUI");
		GameObject sonar = Go("Sonar", gui);
		// The wide sonar starts hidden; the wide sonar item is what shows it.
		mWideSonar = Go("WideSonar", gui, false);
		// The normal sonar uses a range rate of 2, which is why the sonar test expects a fish 2.5
		// m away to show 5 units from the boat icon.
		mSonar = Add<SonarManager>(sonar, new { m_SonarIcon = SonarIcons(sonar, SonarManager.NormalSonarIconMax), m_MaskRectTrans = Add<RectTransform>(Go("Mask", sonar)),
			m_SonarSprite = Sprite("SonarSprite", sonar), m_SonarIconSprite = new[] { new Sprite(), new Sprite() }, mRangeRate = 2f });
		mWide = Add<WideSonarManager>(mWideSonar, new { m_SonarIcon = SonarIcons(mWideSonar, WideSonarManager.WideSonarIconMax),
			m_MaskRectTrans = Add<RectTransform>(Go("Mask", mWideSonar)), m_SonarSprite = Sprite("SonarSprite", mWideSonar) });
		GameObject[] bigIcons = new GameObject[10];
		for (int i = 0; i < bigIcons.Length; i++) bigIcons[i] = Go("BigFishIcon" + i, gui, false);
		tk2dSprite miniMap = Sprite("MiniMap", gui);
		Add<MiniMap>(miniMap.gameObject, new { m_MiniMap = miniMap });
		// A root of its own, so tests can add Fish under it and activate it later.
		mFishRoot = Object("Fish");
		Add<FishManager>(world, new { m_LureAction = mLureAction, m_LureInfoTbl = lureTable, m_SonarGUI = sonar, m_WideSonarGUI = mWideSonar,
			m_CastPoint = castPoint, m_MiniMapSprite = miniMap, m_MoreBigSizeIcon = bigIcons, mTargetFishCanvas = Go("TargetFishCanvas", world).transform });
		mCursor = Add<MiniMapCursor>(Go("MiniMapCursor", miniMap.gameObject), new { m_MiniMapSprite = miniMap });
		// Pausing searches the Stage only; the GUI is outside that search, and the pause test
		// checks that the VirtualPad stays enabled.
		Add<alrotec.PauseManager>(Go("PauseManager", gui), new { m_serchObject = new[] { world }, m_notPauseGameObjects = new GameObject[0] });

		GameObject cameras = Object("StageCameraManager");
		GameObject[] managers = StageManagers();
		// The stage managers come before the cameras because the stage cameras take the GUI camera
		// made there, and the cameras come before the GUI because it finds the
		// AnotherWindowCamera.
		Cameras(cameras, lure, rangeBox, managers[0].GetComponent<Camera>());
		InGameGUI(gui, castingGUI, cameras.transform.Find("AnotherWindowCamera").gameObject, lure);
		// All roots are activated in one call, together with any extra roots passed in, such as a
		// fishing point or a shore.
		List<GameObject> roots = new List<GameObject>(managers) { world, mFishRoot, cameras, gui, castingGUI };
		roots.AddRange(more);
		StandInEngine.ActivateScene(roots.ToArray());
	}

	static SonarIcon[] SonarIcons(GameObject sonar, int count)
	{
		// Each sonar gets its own BoatIcon, shared by all of its icons; the sonar test finds it at
		// "GameGUI/Sonar/BoatIcon".
		GameObject boatIcon = Go("BoatIcon", sonar);
		SonarIcon[] icons = new SonarIcon[count];
		for (int i = 0; i < count; i++)
		{
			GameObject icon = Go("Icon" + i, sonar);
			Add<Image>(icon);
			icons[i] = Add<SonarIcon>(icon, new { m_BoatIcon = boatIcon });
		}
		return icons;
	}

	void InGameGUI(GameObject gui, GameObject castingGUI, GameObject anotherWindow, GameObject lure)
	{
		// The pad sprite is scaled to 200 by 200 and given a collider; mPad is its AnalogPad
		// child.
		GameObject padGo = Go("VirtualPad", gui);
		Add<MeshRenderer>(padGo);
		Add<tk2dSprite>(padGo, new { _scale = new Vector3(200f, 200f, 1f) });
		Add<BoxCollider>(padGo);
		Add<AutoScaleSpriteXY>(padGo);
		mPad = Add<tk2dButton>(Go("AnalogPad", padGo));
		Add<VirtualPad>(padGo, new { AnalogPad = mPad, AnalogKey = Sprite("AnalogKey", padGo), m_HandleGUI = Sprite("Handle", padGo).gameObject });
		GameObject pause = Go("PauseButton", gui);
		tk2dSprite[] itemIcons = new tk2dSprite[Bass3Define.DrawItemCount];
		for (int i = 0; i < itemIcons.Length; i++) itemIcons[i] = Sprite("ItemIcon" + i, gui, false);
		GameObject itemIconGUI = Go("ItemIconGUI", gui, false);
		GameObject lineLength = Go("LineLength", gui, false);
		// The line length shows as three metre digits and two centimetre digits plus a unit
		// sprite, all under the hidden LineLength object.
		mCommonGUI = Add<CommonGUI>(Go("CommonGUI", gui), new { m_Button = new[] { padGo, Go("CameraController", gui, false) },
			m_AnotherWindowCamera = new[] { anotherWindow },
			m_CameraFrame = Go("CameraFrame", gui, false), m_LineLengthGUI = lineLength,
			m_LineLengthMeter = Counter("Meter", lineLength, 3), m_LineLengthCentimeter = Counter("Centimeter", lineLength, 2), m_Unit = Sprite("Unit", lineLength),
			m_PauseButton = pause, m_TimeParent = Go("Time", gui), mCameraFrame = Sprite("CameraFrameSprite", gui, false),
			mTargetCamera = Go("TargetCamera", gui), mTargetIcon = Go("TargetIcon", gui), m_CameraFrameObject = Go("FrameObject", gui),
			m_CameraFrame2Object = Go("Frame2Object", gui), m_CameraChangeButton = Go("ChangeButton", gui), m_CameraChangeButton_After = Go("ChangeButtonAfter", gui),
			m_TargetButton = Sprite("TargetButton", gui, false), m_TargetIcon = Add<Image>(Go("TargetIconImage", gui)), m_TargetText = Go("TargetText", gui, false) });
		// The game menu panel gets MainInfo and LimitInfo as siblings under GameGUI; the pause
		// test expects them to be moved under the menu window once it opens.
		mPanels = new GUIBase[] { Panel<BoatMoveGUI>("BoatMoveGUI", gui), null, Panel<RetrieveGUI>("RetrieveGUI", gui), Panel<FightGUI>("FightGUI", gui),
			Panel<GameMenuGUI>("GameMenuGUI", gui, new { mainInfo = Go("MainInfo", gui), limitInfo = Go("LimitInfo", gui) }) };
		// The retrieve panel's window holds its analog key, action buttons and appeal gauge.
		GameObject retrieveWindow = (GameObject)Get(mPanels[2], "GUI");
		Set(mPanels[2], "mBackRectangle", Sprite("BackRectangle", gui, false));
		Set(mPanels[2], "m_Lure", lure);
		Set(mPanels[2], "m_PauseButton", pause);
		GameObject analog = Go("AnalogKey", retrieveWindow);
		Add<tk2dSprite>(analog, new { _scale = new Vector3(200f, 200f, 1f) });
		mAnalogPad = Add<tk2dButton>(Go("AnalogPad", analog));
		Add<AnalogKey>(analog, new { analogPad = mAnalogPad, analogKey = Sprite("Key", analog) });
		GameObject actions = Go("ActionButtonGUI", retrieveWindow);
		tk2dSprite[] actionButtons = new tk2dSprite[5], actionLocks = new tk2dSprite[5];
		Text[] actionLv = new Text[5];
		// Each of the five action buttons has a collider and sends "pressActionButton" plus its
		// number counted from 1 (Action0 sends pressActionButton1); the lock sprites and level
		// texts start hidden.
		for (int i = 0; i < 5; i++)
		{
			actionButtons[i] = Sprite("Action" + i, actions);
			Add<BoxCollider>(actionButtons[i].gameObject);
			Add<tk2dButton>(actionButtons[i].gameObject, new { targetObject = actions, messageName = "pressActionButton" + (i + 1) });
			actionLocks[i] = Sprite("Lock" + i, actions, false);
			actionLv[i] = Add<Text>(Go("Lv" + i, actions, false));
		}
		// The lure table is fetched from the lure's parent, the Stage, where LureTable attached
		// it.
		Add<ActionButtonGUI>(actions, new { m_ActionButton = actionButtons, m_ActionButtonLock = actionLocks, m_ActionLvText = actionLv,
			m_ActionLureLv = new[] { Sprite("LureLv0", actions), Sprite("LureLv1", actions), Sprite("LureLv2", actions) },
			m_LureInfoTbl = lure.transform.parent.GetComponent<LureInfoTbl>(), m_LureAction = lure.GetComponent<LureAction>() });
		// Ten appeal bar sprites; the retrieve test reads the colour of AppealBar0.
		GameObject[] bars = new GameObject[10];
		for (int i = 0; i < bars.Length; i++) bars[i] = Sprite("AppealBar" + i, retrieveWindow).gameObject;
		Add<AppealGauge>(Go("AppealGauge", retrieveWindow), new { m_ColorBarSprite = bars });
		GameObject equip = Go("EquipWindow", gui, false);
		GameObject castingWindow = Go("CastingWindow", castingGUI, false);
		CastingGUI casting = Add<CastingGUI>(castingGUI, new { GUI = castingWindow, m_CastingGUI = Go("CastButtons", castingWindow), m_EquipWindow = equip, m_PauseButton = pause });
		// Slot 1 of the panels is filled only now that the CastingGUI exists, on its own root.
		mPanels[1] = casting;
		// The equip window is built with the boat panel's window as its boat GUI, and the manager
		// gets it as its lure equip window.
		mGUI = Add<InGameGUIManager>(gui, new { guiArray = mPanels, m_ReelButtonEmissionIcon = Go("ReelEmissionIcon", gui), m_ReelButtonEmission = Go("ReelEmission", gui),
			m_HideRetriaveGUI = new GameObject[0], m_BoatMoveGUI = mPanels[0].gameObject, m_CastingGUI = castingGUI, m_CastingPoint = mCastingPoint = Go("CastingPoint", gui, false),
			m_FightGUI = mPanels[3].gameObject, m_TensionGauge = Go("TensionGauge", gui, false), m_CommonGUI = mCommonGUI, m_EquipWindow = equip,
			m_LureEquipWindow = EquipWindow(equip, (GameObject)Get(mPanels[0], "GUI"), lure), m_PauseButton = pause,
			m_MissionStartGUI = mMissionStartGUI = Go("MissionStartGUI", gui, false), m_MissionStartFilter = mMissionStartFilter = Go("MissionStartFilter", gui, false),
			mFightGUI = Go("FightRoot", gui, false), mItemIconGUI = Add<ItemIconGUI>(itemIconGUI, new { m_ItemIcon = itemIcons }) });
		// Done after the initializer has assigned mCastingPoint, since the retrieve panel needs
		// that object.
		Set(mPanels[2], "m_CastPoint", mCastingPoint);
		// Tutorial writes into fields of mGUI, so it has to follow the manager's creation.
		Tutorial(gui, padGo);
		// The fishing button sits on the boat panel and sends castingCoroutine to GameGUI.
		mFishingButton = Button("FishingButton", mPanels[0].gameObject, gui, "castingCoroutine");
		GameObject castButtons = (GameObject)Get(casting, "m_CastingGUI");
		mCastButton = Button("CastButton", castButtons, castingGUI, "startCasting");
		// The cancel button sends the same message as the fishing button; the casting test expects
		// it to bring back the boat panel and the boat camera.
		mCancelButton = Button("CancelButton", castButtons, gui, "castingCoroutine");
	}

	// The tutorial's windows, arrows and the buttons it hides and shows.
	void Tutorial(GameObject gui, GameObject pad)
	{
		// The windows, touch filter and skip confirmation start hidden and the skip button is
		// hidden as well; the tutorial test expects the tutorial to show them.
		GameObject tutorial = Go("TutorialGUI", gui);
		mUpWindow = Go("TextUpWindow", tutorial, false);
		mUnderWindow = Go("TextUnderWindow", tutorial, false);
		mTouchFilter = Go("TouchFilter", tutorial, false);
		// Touching the filter sends TouchFilter to GameGUI, which the tutorial test uses to step
		// to the next stage.
		Add<tk2dButton>(mTouchFilter, new { targetObject = gui, messageName = "TouchFilter" });
		mSkip = Button("SkipButton", tutorial, gui, "SkipTutorial");
		mSkip.gameObject.SetActive(false);
		mSkipConfirmation = Go("SkipConfirmation", tutorial, false);
		mSkipYes = Button("Yes", mSkipConfirmation, gui, "TouchYesButton");
		mSkipNo = Button("No", mSkipConfirmation, gui, "TouchNoButton");
		GameObject arrows0 = Go("ArrowParent0", tutorial), arrows1 = Go("ArrowParent1", tutorial);
		Set(mGUI, "mTutorialUpText", Add<AutoTextSetter>(Go("UpText", mUpWindow), new { m_Text = Add<Text>(Go("UpTextText", mUpWindow)) }));
		Set(mGUI, "mTutorialUnderText", Add<AutoTextSetter>(Go("UnderText", mUnderWindow), new { m_Text = Add<Text>(Go("UnderTextText", mUnderWindow)) }));
		// Each name is both the object's name and the manager field it is written into, so a wrong
		// name fails at Set.
		foreach (string name in new[] { "mTitle", "mTitleFream", "mArrow0", "mArrow1", "mFingerIcon", "mUpTextFishIcon", "mUnderTextFishIcon", "mPauseButton",
			"mFishingButton", "mCastingButton", "mItemButton", "mCastingItemButton", "mBackBoatButton" })
			Set(mGUI, name, Sprite(name, tutorial));
		foreach (string name in new[] { "mItemEffectEnd", "mMinMap", "mSonar", "mTime" }) Set(mGUI, name, Go(name, tutorial));
		Set(mGUI, "mSkipButton", mSkip.gameObject.AddComponent<tk2dSprite>());
		// Pairs of field name and value, written in the loop below two at a time, so the array has
		// to hold an even count.
		object[] refs = { "mTextUpWindow", mUpWindow, "mTextUnderWindow", mUnderWindow, "mTouchFilter", mTouchFilter, "mSkipConfirmationGUI", mSkipConfirmation,
			"mVirtualPad", pad, "ArrowParent0", arrows0, "ArrowParent1", arrows1, "mAnimatorArrowParent0", Add<Animator>(arrows0), "mAnimatorArrowParent1", Add<Animator>(arrows1) };
		for (int i = 0; i < refs.Length; i += 2) Set(mGUI, (string)refs[i], refs[i + 1]);
	}

	// A fishing point with a school for each kind of fish that may be placed there.
	static GameObject FishingPoint(params FishManager.FishType[] schools)
	{
		// Built but not activated here; a scene call or a later activation decides when its fish
		// are placed.
		GameObject point = Object("FishingPoint");
		// Each school's object is named InitPosChildName followed by the fish name, the same name
		// School uses to find it again.
		foreach (FishManager.FishType type in schools) Add<SchoolController>(Go(Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[(int)type], point));
		Add<GenerationProbability>(point);
		return point;
	}

	static SchoolChild.SizeType School(GameObject point, FishManager.FishType type)
	{
		// Reads the school's private m_FishSize, the size the placement chose for that kind of
		// fish.
		return (SchoolChild.SizeType)Get(point.transform.Find(Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[(int)type]).GetComponent<SchoolController>(), "m_FishSize");
	}

	/// <summary>
	/// A panel counts as open when its GUI window is active; for slot 1 that is the CastingGUI's
	/// CastingWindow.
	/// </summary>
	bool Open(int panel) { return ((GameObject)Get(mPanels[panel], "GUI")).activeSelf; }

	/// <summary>
	/// Five flags in panel order: boat move, casting, retrieve, fight, game menu.
	/// </summary>
	bool[] Panels() { return System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, Open); }

	static EquipWindow EquipWindow(GameObject equip, GameObject boatGUI, GameObject lure)
	{
		// One icon, one lock with PushReleaseLure and one level text for each lure type.
		GameObject icons = Go("LureEquip", equip);
		tk2dSprite[] lureIcons = new tk2dSprite[(int)BassLure.LureType.Num];
		GameObject[] locks = new GameObject[lureIcons.Length];
		Text[] levels = new Text[lureIcons.Length];
		for (int i = 0; i < lureIcons.Length; i++)
		{
			lureIcons[i] = Sprite("Icon_" + i, icons);
			locks[i] = Sprite("Lock" + i, icons).gameObject;
			Add<PushReleaseLure>(locks[i]);
			levels[i] = Add<Text>(Go("Lv" + i, icons));
		}
		// The touch cover starts hidden and carries a button of its own.
		GameObject cover = Go("TouchCover", equip, false);
		Add<tk2dButton>(cover);
		// LureModel and Line are found by the child names GameParts gave them, so renaming either
		// there breaks this lookup.
		return Add<EquipWindow>(equip, new { m_LureEquip = icons, m_SelectCursor = Go("Cursor", equip), m_LureIcon = lureIcons, m_LureLockIcon = locks,
			m_LureFrame = new tk2dSprite[0], m_LureLvText = levels, m_HideEquipButtonPress = new GameObject[0], m_BoatGUI = boatGUI, m_TouchCover = cover,
			m_OpenButton = Go("OpenButton", equip), m_CloseButton = Go("CloseButton", equip), m_TouchBackButton = Go("TouchBack", equip),
			m_LureModel = lure.transform.Find("LureModel").gameObject, m_Line = lure.transform.Find("Line").gameObject,
			m_LureAction = lure.GetComponent<LureAction>(), m_BassLure = lure.GetComponent<BassLure>() });
	}

	// --- in-game flow ---

	[Fact]
	public void TheGameWaitsForItsFishThenFadesInOnTheBoatWithTheMissionBanner()
	{
		// The fishing point is built but left out of the scene at first, so no fish are placed
		// yet.
		GameObject point = FishingPoint(FishManager.FishType.SmallMouthBass, FishManager.FishType.BlueGill);
		MissionScene(GameManager.LureConditionType.ALL);
		GameObject fade = (GameObject)Get(Singleton<Fade>.Instance, "filter");
		StandInEngine.RunSeconds(1f);
		// With no fish placed, the filters stay up and the banner stays hidden a second in.
		Assert.True(mMissionStartFilter.activeSelf);
		Assert.True(fade.activeSelf);
		Assert.False(mMissionStartGUI.activeSelf);

		// Activating the point lets placement finish, after which the fade clears.
		StandInEngine.ActivateScene(point);		// the fishing point's fish are placed
		StandInEngine.RunSeconds(1f);

		Assert.False(fade.activeSelf);
		Assert.True(mMissionStartGUI.activeSelf);
		// Only the boat panel is open once the mission begins.
		Assert.Equal(new[] { true, false, false, false, false }, Panels());
		Assert.True(Singleton<VirtualPad>.Instance.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void TheTutorialStepsOnWithTheTouchFilterAndItsSkipGoesToTheMainMenu()
	{
		// Starts from the Title scene, then gives the singleton GameManager the tables a Game
		// scene needs.
		TitleGameGUI title = Program.Start();
		mGame = Singleton<GameManager>.Instance;
		Tables(mGame);
		// When the Game scene loads, its parts are built with one smallmouth fishing point, since
		// the build only happens in code.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Game") GameParts(FishingPoint(FishManager.FishType.SmallMouthBass)); };
		GameObject firstStart = Go("TitleTutorialGUI", title.gameObject);
		Button("Yes", firstStart, firstStart, "ButtonTouchYes");
		Add<TitleTutorialGUI>(firstStart);
		// Pressing Yes on the title's tutorial prompt is what leads into the Game scene and its
		// tutorial.
		firstStart.GetComponentInChildren<tk2dButton>().Press();
		// Waits, up to 600, until the GUI has been built and the first under-window text appears.
		Assert.True(StandInEngine.RunUntil(() => mGUI != null && mUnderWindow.activeSelf, 600));

		Assert.Equal("ようこそ！ここでバス釣りの遊び方を説明します", mUnderWindow.transform.Find("UnderTextText").GetComponent<Text>().text);	// tutorial00, line 5
		// In this first stage the filter is up, the skip button shows and the pad is hidden.
		Assert.True(mTouchFilter.activeSelf);
		Assert.True(mSkip.gameObject.activeSelf);
		Assert.False(Singleton<VirtualPad>.Instance.gameObject.activeSelf);
		// A touch on the filter moves the tutorial on to the handle stage, where the pad comes
		// back.
		mTouchFilter.GetComponent<tk2dButton>().Press();
		StandInEngine.Frames(3);
		Assert.True(mUpWindow.activeSelf);
		Assert.True(Singleton<VirtualPad>.Instance.gameObject.activeSelf);	// the handle's step
		Assert.Equal(InGameGUIManager.TutorialMainState.TutorialHandleActive, mGUI.getTutorialMainState);

		// Opening the skip confirmation takes down the touch filter; No closes the confirmation
		// and puts the filter back.
		mSkip.Press();
		Assert.True(mSkipConfirmation.activeSelf);
		Assert.False(mTouchFilter.activeSelf);
		mSkipNo.Press();
		Assert.False(mSkipConfirmation.activeSelf);
		Assert.True(mTouchFilter.activeSelf);
		// Skip then Yes ends the tutorial and loads MainMenu.
		mSkip.Press();
		mSkipYes.Press();
		Assert.True(StandInEngine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu", 600));

		// After the skip, FirstStart still reads true and the tutorial flag is cleared.
		Assert.True(mGame.PlayerData.FirstStart);
		Assert.False(mGame.StartTutorialFlag);
		NoExceptions();
	}

	[Fact]
	public void ThePauseMenuTakesOverThePanelsAndOpensItsRetryAndRetireWindows()
	{
		GameScene(GameManager.GameStatusNum.FreeFishing, FishingPoint(FishManager.FishType.SmallMouthBass));
		StandInEngine.RunSeconds(1f);
		// The pause menu window is the game menu panel's GUI; the retry and retire windows under
		// it start hidden.
		GameObject menu = (GameObject)Get(mPanels[4], "GUI");
		GameObject retry = Go("RetryWindow", menu, false), retire = Go("RetireWindow", menu, false);
		Add<PauseMenu>(menu, new { retryWindow = retry, retireWindow = retire });
		// A menu button on the boat panel sends ChangeGameMenuGUI to the GUI manager.
		tk2dButton pause = Button("MenuButton", mPanels[0].gameObject, mGUI.gameObject, "ChangeGameMenuGUI");

		pause.Press();
		// The menu takes over: every panel but the game menu is closed.
		Assert.Equal(new[] { false, false, false, false, true }, Panels());
		// MainInfo is moved under the menu window and LimitInfo under MainInfo.
		Assert.Same(menu.transform, GameObject.Find("MainInfo").transform.parent);
		Assert.Same(GameObject.Find("MainInfo").transform, GameObject.Find("LimitInfo").transform.parent);
		// Each window is opened and closed by a button built on the spot that sends the menu's
		// method name; retry is already closed by its No before retire opens.
		Button("Retry", menu, menu, "OpenRetryWindow").Press();
		Assert.True(retry.activeSelf);
		Button("RetryNo", retry, menu, "CloseRetryWindow").Press();
		Button("Retire", menu, menu, "OpenRetireWindow").Press();
		Assert.False(retry.activeSelf);
		Assert.True(retire.activeSelf);
		Button("RetireNo", retire, menu, "CloseRetireWindow").Press();
		Assert.False(retire.activeSelf);

		// Returning to the boat move panel closes the menu and reopens the boat panel.
		mGUI.ChangeBoatMoveGUI();
		Assert.Equal(new[] { true, false, false, false, false }, Panels());
		NoExceptions();
	}

	// A finger held on the pad at a screen point (Fire1 down).
	void HoldPad(float x, float y) { Hold(mPad, x, y); }

	/// <summary>
	/// Fire1 stays down after this returns, so the hold lasts until a test clears it, as the boat
	/// test does to let the boat stop.
	/// </summary>
	static void Hold(tk2dButton pad, float x, float y)
	{
		Application.platform = RuntimePlatform.WindowsEditor;	// the pad is held while Fire1 is (a tap here is down and up at once)
		Input.SetTouches(new Touch { position = new Vector2(x, y) });
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.SetButton("Fire1", true);
		StandInEngine.Frame();
		pad.Press();
	}

	[Fact]
	public void ThePausedStageStandsStillAndGoesOnWhereItWas()
	{
		GameScene(GameManager.GameStatusNum.FreeFishing, FishingPoint(FishManager.FishType.SmallMouthBass));
		// The buoy sits under the Stage, which the pause searches, with a velocity of 1 along x
		// that the pause should hold and then give back.
		Rigidbody buoy = Add<Rigidbody>(Go("Buoy", GameObject.Find("Stage")), new { m_Velocity = new Vector3(1f, 0f, 0f) });
		alrotec.PauseManager pause = Singleton<alrotec.PauseManager>.Instance;
		StandInEngine.RunSeconds(1f);
		// The pad held at this point drives the boat forward, and it stays held for the rest of
		// the test.
		HoldPad(480f, 640f);
		StandInEngine.RunSeconds(1f);

		pause.startPause();
		pause.startPause();		// a second pause changes nothing
		// The boat's position is taken after both pause calls; a second later it has not moved.
		Vector3 stopped = mBoat.transform.position;
		StandInEngine.RunSeconds(1f);
		Assert.True(pause.IsPause);
		Assert.Equal(stopped, mBoat.transform.position);
		Assert.False(mBoat.enabled);
		Assert.True(buoy.IsSleeping());
		Assert.True(Singleton<VirtualPad>.Instance.enabled);	// the GUI is not paused

		pause.endPause();
		StandInEngine.RunSeconds(1f);
		Assert.False(pause.IsPause);
		// Since the pad is still held, the boat moves on by more than 1 m in the second after the
		// pause ends.
		Assert.True(mBoat.transform.position.z > stopped.z + 1f);
		Assert.False(buoy.IsSleeping());
		// The buoy gets back the velocity it had when paused.
		Assert.Equal(new Vector3(1f, 0f, 0f), buoy.velocity);
		NoExceptions();
	}

	[Fact]
	public void TheStartBannerBouncesInAndGoesASecondAfterItsAnimation()
	{
		GameObject production = Object("ProductionManager");
		GameObject banner = Go("GameStart", production, false);
		// The banner starts at zero scale and hidden; the bounce animation grows it to a scale of
		// one over 0.5 s and then calls EndGameStartAnimation on the production object.
		banner.transform.localScale = Vector3.zero;
		ProductionManager manager = Add<ProductionManager>(production, new { isGameStartExist = true,
			gameStart = Add<ScaleBouncingAnimation>(banner, new { lastScale = Vector2.one, scalingTime = 0.5f, targetObject = production, methodName = "EndGameStartAnimation" }) });
		// The production object is activated only after its components are set.
		production.SetActive(true);

		manager.GameStartAnimation();
		// A quarter second in, halfway through the scaling, the banner is visible at part size.
		StandInEngine.RunSeconds(0.25f);
		Assert.True(banner.activeSelf);
		Assert.InRange(banner.transform.localScale.x, 0.1f, 0.9f);
		// At 0.75 s the scaling is done and the banner stays up; one second later it is gone and
		// GameStartExist is false.
		StandInEngine.RunSeconds(0.5f);
		Assert.Equal(1f, banner.transform.localScale.x, 3);
		Assert.True(manager.GameStartExist);
		StandInEngine.RunSeconds(1f);
		Assert.False(banner.activeSelf);
		Assert.False(manager.GameStartExist);
	}

	// --- boat and navigation ---

	[Fact]
	public void TheBoatMovesAndTurnsWithThePadAndTheMiniMapCursorFollows()
	{
		GameScene(GameManager.GameStatusNum.FreeFishing, FishingPoint(FishManager.FishType.SmallMouthBass));
		((tk2dSprite)Get(mCursor, "m_MiniMapSprite")).scale = new Vector3(96f, 64f, 1f);
		StandInEngine.RunSeconds(1f);

		// way is the path length of a 2 s drive up and right; turn is the signed degrees turned
		// over it.
		float turn, way = DriveUpAndRight(out turn);
		Vector3 boat = mBoat.transform.position;
		// The pad held up and right reads about 0.707 on Y, the square root of one half.
		Assert.Equal(Mathf.Sqrt(0.5f), Singleton<VirtualPad>.Instance.getAxisY(), 3);
		Assert.InRange(mBoat.transform.eulerAngles.y, 10f, 90f);
		Assert.True(boat.z > 1f && boat.x > 0.1f);
		// The cursor sits at minus the boat's position times 9.6 on x and 6.4 on y; a boat at x =
		// 2 puts it at -19.2.
		Assert.Equal(-boat.x * 9.6f, mCursor.transform.localPosition.x, 3);	// map 96 px over 960, scaled 96
		Assert.Equal(-boat.z * 6.4f, mCursor.transform.localPosition.y, 3);
		// The cursor's z rotation mirrors the boat's heading: a heading of 30 gives 330.
		Assert.Equal(360f - mBoat.transform.eulerAngles.y, mCursor.transform.localEulerAngles.z, 2);
		Assert.Equal("g_map01", ((tk2dSprite)Get(mCursor, "m_MiniMapSprite")).CurrentSprite.name);	// the course's map (CircleLake)

		// With Fire1 let go and 3 s run, both the pad axis and the boat speed are back to zero.
		Input.SetButton("Fire1", false);	// let go: the boat slows to a stop
		StandInEngine.RunSeconds(3f);
		Assert.Equal(0f, Singleton<VirtualPad>.Instance.getAxisY());
		Assert.Equal(0f, mBoat.getSpeed);

		// boat 5 equipped in the game: the same input for the same time goes further and turns more, by the ratio of their rows
		mGame.PlayerData.setEquipBoat(BoatManager.BoatType.Boat05);
		float turn5, way5 = DriveUpAndRight(out turn5);
		BoatInfoTbl.BoatInfo row0 = mGame.getBoatInfoTbl(0), row5 = mGame.getBoatInfoTbl(5);
		Assert.True(row5.SpeedParam > row0.SpeedParam && row5.SteeringParam > row0.SteeringParam);
		// Both the distance and the turn scale by the ratio of the boat rows' parameters.
		Assert.Equal(way * row5.SpeedParam / row0.SpeedParam, way5, 3);
		Assert.Equal(turn * row5.SteeringParam / row0.SteeringParam, turn5, 2);
		NoExceptions();
	}

	// The pad held up and right for 2 s from a stop: the length of the boat's way and the degrees it turned.
	float DriveUpAndRight(out float turn)
	{
		// The heading and the position are read before the hold so the measure starts from the
		// stop.
		float way = 0f, heading = mBoat.transform.eulerAngles.y;
		Vector3 at = mBoat.transform.position;
		HoldPad(580f, 420f);		// up and right
		// Frame runs at the end of each pass, and the break comes after the step is summed, so the
		// last frame's movement is counted.
		for (float end = Time.time + 2f; ; StandInEngine.Frame())
		{
			// Summing frame-to-frame steps measures the path driven, not the straight line between
			// the ends.
			way += Vector3.Distance(at, mBoat.transform.position);
			at = mBoat.transform.position;
			if (Time.time >= end) break;
		}
		// DeltaAngle handles wrapping: a heading from 350 to 20 counts as 30, not -330.
		turn = Mathf.DeltaAngle(heading, mBoat.transform.eulerAngles.y);
		return way;
	}

	[Fact]
	public void TheSonarShowsTheNearestFishAndTheWideSonarMore()
	{
		GameScene(GameManager.GameStatusNum.FreeFishing, FishingPoint(FishManager.FishType.SmallMouthBass));
		// Thirty fish on a spiral, each 37 degrees round from the last, at a distance of i + 1.5 m
		// and 1 m deep; only fish 0 is big.
		for (int i = 0; i < 30; i++)
		{
			GameObject fish = Go("Fish" + i, mFishRoot);
			fish.transform.position = Quaternion.Euler(0f, i * 37f, 0f) * new Vector3(0f, -1f, i + 1.5f);
			Add<Fish>(fish, new { m_SizeType = i == 0 ? SchoolChild.SizeType.Big : SchoolChild.SizeType.Small });
		}
		StandInEngine.ActivateScene(mFishRoot);
		StandInEngine.RunSeconds(2f);

		// As each fish is farther out than the last, the nearest-first order is index order, and
		// the normal sonar shows the first NormalSonarIconMax of them.
		List<int> shown = new List<int>();
		for (int i = 0; i < SonarManager.NormalSonarIconMax; i++) shown.Add(mSonar.getTargetFishIndex(i));
		Assert.Equal(System.Linq.Enumerable.Range(0, SonarManager.NormalSonarIconMax), shown);
		Transform icon = ((SonarIcon[])Get(mSonar, "m_SonarIcon"))[1].transform, boatIcon = GameObject.Find("GameGUI/Sonar/BoatIcon").transform;
		Assert.Equal(2.5f * 2f, Vector2.Distance(icon.position, boatIcon.position), 3);	// the second fish 2.5 m off, sonar rate 2
		Assert.False(mWideSonar.activeSelf);

		// The wide sonar item shows the wide sonar, after which the normal sonar's object can no
		// longer be found by path.
		Singleton<ItemManager>.Instance.FlagOn(ItemManager.PowerFlag.WideSonar);
		StandInEngine.RunSeconds(2f);
		Assert.True(mWideSonar.activeSelf);
		Assert.Null(GameObject.Find("GameGUI/Sonar"));
		// The wide sonar lists all 30 fish and answers -1 past the end.
		for (int i = 0; i < 30; i++) Assert.Equal(i, mWide.getTargetFishIndex(i));
		Assert.Equal(-1, mWide.getTargetFishIndex(30));
		Image big = ((SonarIcon[])Get(mWide, "m_SonarIcon"))[0].GetComponent<Image>(), small = ((SonarIcon[])Get(mWide, "m_SonarIcon"))[1].GetComponent<Image>();
		Assert.Same(mSonar.getSonarIconSprite(SonarManager.SonarIconType.Wide), big.sprite);	// a big fish stands out on the wide sonar
		Assert.Equal(new Vector2(32f, 32f), big.rectTransform.sizeDelta);
		Assert.Same(mSonar.getSonarIconSprite(SonarManager.SonarIconType.Normal), small.sprite);
		NoExceptions();
	}

	// --- casting ---

	[Fact]
	public void TheFishingButtonSetsTheCastPointShortOfTheShoreAndTheCancelButtonTakesThePlayerBackToTheBoat()
	{
		// The shore's box runs from z 18 to 30; it is put on the Ground layer, and the cast
		// point's ray cast is later aimed at that layer only.
		GameObject shore = Object("Shore");
		shore.layer = LayerMask.NameToLayer("Ground");
		shore.transform.position = new Vector3(0f, 0f, 24f);
		Add<BoxCollider>(shore, new { m_Size = new Vector3(40f, 4f, 12f) });
		GameScene(GameManager.GameStatusNum.FreeFishing, FishingPoint(FishManager.FishType.SmallMouthBass), shore);
		// The mask is set after the scene is built, so the cast point's ray hits only the shore.
		GameObject.Find("Stage/CastPoint").GetComponent<RayCast>().mask = 1 << shore.layer;
		StandInEngine.RunSeconds(1f);

		mFishingButton.Press();
		StandInEngine.RunSeconds(0.2f);
		// The fishing button opens the casting panel and the cast-point phase with its camera,
		// shows the casting point and stops the boat.
		Assert.Equal(new[] { false, true, false, false, false }, Panels());
		Assert.Equal(Player.Phase.CastPoint, mPlayer.CurrentPhase);
		Assert.True(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastingCamera));
		Assert.True(mCastingPoint.activeSelf);
		Assert.False(mBoat.enabled);
		Vector3 castPoint = GameObject.Find("Stage/CastPoint").transform.position;
		// 4 m short of the shore's face at 18 puts the point at z 14, short of the usual 15 m.
		Assert.Equal(new Vector3(0f, 0f, 14f), castPoint);		// straight ahead, 4 m short of the shore (default 15 m), on the water
		Assert.Equal("g_casting_area", ((GameObject)Get(Singleton<VirtualPad>.Instance, "m_HandleGUI")).GetComponent<tk2dSprite>().CurrentSprite.name);
		// A hold toward the top is held back at 14 m by the shore.
		HoldPad(480f, 640f);		// farther: no farther than the shore allows
		StandInEngine.RunSeconds(0.5f);
		Assert.Equal(14f, Singleton<PlayerManager>.Instance.CastingInfo.castPointDist);
		// A hold toward the bottom, released after half a second, leaves the point between 8 and
		// 10 m, and the cast point's z matches that distance.
		HoldPad(480f, 0f);			// nearer
		StandInEngine.RunSeconds(0.5f);
		Input.SetButton("Fire1", false);
		StandInEngine.Frame();
		Assert.InRange(Singleton<PlayerManager>.Instance.CastingInfo.castPointDist, 8f, 10f);
		Assert.Equal(Singleton<PlayerManager>.Instance.CastingInfo.castPointDist, GameObject.Find("Stage/CastPoint").transform.position.z, 3);

		// Cancelling goes back to the boat panel, the Wait phase and the boat camera, hides the
		// casting point and enables the boat.
		mCancelButton.Press();
		StandInEngine.Frame();
		Assert.Equal(new[] { true, false, false, false, false }, Panels());
		Assert.Equal(Player.Phase.Wait, mPlayer.CurrentPhase);
		Assert.True(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera));
		Assert.False(mCastingPoint.activeSelf);
		Assert.True(mBoat.enabled);
		Assert.Equal("g_steering", ((GameObject)Get(Singleton<VirtualPad>.Instance, "m_HandleGUI")).GetComponent<tk2dSprite>().CurrentSprite.name);
		NoExceptions();
	}

	[Fact]
	public void TheLureIsThrownToTheCastPointAndTheLineLengthIsShown()
	{
		MissionScene(GameManager.LureConditionType.Top, FishingPoint(FishManager.FishType.SmallMouthBass));	// the pencil bait
		StandInEngine.RunSeconds(1f);
		mFishingButton.Press();
		StandInEngine.RunSeconds(0.2f);
		// The Right button sends PlayerRightMove to the casting panel.
		Button("Right", (GameObject)Get(mPanels[1], "m_CastingGUI"), mPanels[1].gameObject, "PlayerRightMove").Press();	// turns the cast 5 degrees
		Vector3 castPoint = GameObject.Find("Stage/CastPoint").transform.position;
		// At 15 m and turned 5 degrees the point's x is 15 times sin 5 degrees, about 1.307.
		Assert.Equal(15f * Mathf.Sin(5f * Mathf.Deg2Rad), castPoint.x, 3);

		// Casting switches to the Cast phase and the casting move camera, and 1.5 s later the lure
		// lies in the water at the cast point.
		mCastButton.Press();
		Assert.Equal(Player.Phase.Cast, mPlayer.CurrentPhase);
		Assert.True(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastingMoveCamera));
		StandInEngine.RunSeconds(1.5f);

		Assert.Equal(Player.Phase.WaitRitriave, mPlayer.CurrentPhase);
		Transform lure = GameObject.Find("Stage/Lure").transform;
		Assert.Equal(castPoint.x, lure.position.x, 3);
		Assert.Equal(castPoint.z, lure.position.z, 3);
		Assert.True(Open(2));		// the retrieve panel
		Assert.Equal(1, mPlayer.GetCastingNum());
		// The line reads 15 m: the meter counter shows "15" and the unit sprite reads metres.
		Assert.Equal("15", Shown((NumberCounter)Get(mCommonGUI, "m_LineLengthMeter")));
		Assert.Equal("num_a_m", ((tk2dSprite)Get(mCommonGUI, "m_Unit")).CurrentSprite.name);
		NoExceptions();
	}

	// --- retrieve and lure action ---

	// From the boat to the lure's splash: fishing button, cast button.
	void CastAndSplash()
	{
		StandInEngine.RunSeconds(1f);
		mFishingButton.Press();
		StandInEngine.RunSeconds(0.2f);
		mCastButton.Press();
		Assert.True(StandInEngine.RunUntil(() => mPlayer.IsSplashdown, 60));
	}

	[Fact]
	public void TheLureDivesForTheActionPressedAndTheLockedActionsAreRefused()
	{
		MissionScene(GameManager.LureConditionType.Shallow, FishingPoint(FishManager.FishType.SmallMouthBass));	// the floating minnow
		CastAndSplash();
		CastingInfo casting = Singleton<PlayerManager>.Instance.CastingInfo;
		Transform lure = GameObject.Find("Stage/Lure").transform;
		StandInEngine.RunSeconds(0.3f);
		// Just after the splash, the appeal is falling and still between 10 and 15.
		Assert.InRange(mPlayer.AppealPoint, 10f, 15f);		// the splash's appeal, going down
		Assert.Equal((Color)new Color32(253, 255, 0, 255), GameObject.Find("AppealBar0").GetComponent<tk2dSprite>().color);
		// Action1 is the twitch slot and Action2 the jerk slot, following LureTable's action
		// order.
		GameObject jerk = GameObject.Find("ActionButtonGUI/Action2"), twitch = GameObject.Find("ActionButtonGUI/Action1");
		Assert.False(jerk.GetComponent<BoxCollider>().enabled);	// the jerk comes at Lv.3
		Assert.Equal("Lv.3", GameObject.Find("ActionButtonGUI/Lv2").GetComponent<Text>().text);
		Assert.True(twitch.GetComponent<BoxCollider>().enabled);
		Assert.Equal("button_action_twitch", twitch.GetComponent<tk2dSprite>().CurrentSprite.name);

		twitch.GetComponent<tk2dButton>().Press();
		LureAnimController motion = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		// The twitch motion starts only after the lure has dived to the minnow's minimum action
		// depth.
		Assert.True(StandInEngine.RunUntil(() => motion.CurrnetMotionIndex == LureAction.MotionFlag.twitch, 120));
		Assert.True(casting.lurePos.y <= Bass3Define.MinActionDivingDepth[(int)BassLure.LureType.FloatingMinnow]);	// dived first
		StandInEngine.Frame();
		// While the twitch plays, its button is disabled and shows the "_n" sprite.
		Assert.False(twitch.GetComponent<BoxCollider>().enabled);
		Assert.Equal("button_action_twitch_n", twitch.GetComponent<tk2dSprite>().CurrentSprite.name);
		float appeal = mPlayer.AppealPoint;
		// The twitch animation's key frame message adds 5 to the appeal.
		motion.SendMessage("addAppealPoint");		// the twitch animation's key frame
		Assert.Equal(appeal + 5f, mPlayer.AppealPoint, 3);

		float distance = mPlayer.getBoatToLureDistance();
		// Once the twitch is over, the lure is reeled in, and a second later it is 2 to 4 m nearer
		// the boat.
		Assert.True(StandInEngine.RunUntil(() => mPlayer.ReelIn, 60));	// after the twitch, reeled in
		StandInEngine.RunSeconds(1f);
		Assert.InRange(mPlayer.getBoatToLureDistance(), distance - 4f, distance - 2f);
		Assert.True(Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponentInChildren<Rigidbody>().velocity.magnitude > 0f);	// the hook pulled
		LineRenderer line = GameObject.Find("Stage/Lure/LureModel").GetComponentInChildren<LineRenderer>();
		// The line runs from the rod tip (its first point) to the lure (its thirtieth point).
		Assert.Equal(GameObject.Find("Stage/Boat/Player/RodTip").transform.position, line.GetPosition(0));
		Assert.True(Vector3.Distance(lure.position, line.GetPosition(29)) < 0.1f);
		NoExceptions();
	}

	[Fact]
	public void ThePencilBaitRipplesWhereItLiesMovesWithTheReelButtonAndCastsItsShadowOnAShallowBottom()
	{
		// The shelf's box is 2 m tall at y -2, so its top is at -1, 1 m under the water, and it
		// spans z 12 to 18 around the cast point.
		GameObject shelf = Object("Shelf");		// 1 m deep at the cast point
		shelf.layer = LayerMask.NameToLayer("Ground");
		shelf.transform.position = new Vector3(0f, -2f, 15f);
		Add<BoxCollider>(shelf, new { m_Size = new Vector3(6f, 2f, 6f) });
		MissionScene(GameManager.LureConditionType.Top, FishingPoint(FishManager.FishType.SmallMouthBass), shelf);
		CastAndSplash();
		StandInEngine.RunSeconds(1f);

		Transform lure = GameObject.Find("Stage/Lure").transform;
		// The pencil bait leaves a ripple clone at its own spot on the water.
		GameObject ripple = GameObject.Find("Ripple(Clone)");
		Assert.NotNull(ripple);
		Assert.True(Vector2.Distance(new Vector2(ripple.transform.position.x, ripple.transform.position.z), new Vector2(lure.position.x, lure.position.z)) < 0.1f);
		Transform shadow = GameObject.Find("Stage/LureShadow").transform;
		Assert.True(shadow.GetComponentInChildren<MeshRenderer>().enabled);
		// The shadow lies just above the shelf's top at -1, offset in z from the lure by the first
		// lure's shadow offset.
		Assert.Equal(-0.98f, shadow.position.y, 2);		// on the bottom, under the lure
		Assert.Equal(Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.position.z - Bass3Define.LureShadowOffsetPosZ[0], shadow.position.z, 3);

		// Action0, the first slot, is the reel button; pressing it starts the reel, and pressing
		// it again stops it.
		GameObject reel = GameObject.Find("ActionButtonGUI/Action0");
		reel.GetComponent<tk2dButton>().Press();
		StandInEngine.RunSeconds(1f);
		Assert.True(mPlayer.ReelIn);
		Assert.InRange(lure.position.z, 11f, 14f);
		Assert.NotNull(lure.Find("Spray00(Clone)"));	// the pencil's wake
		float x = lure.position.x;
		// Half a second on the analog key to the right moves the lure 1.1 to 1.4 m to the right.
		Hold(mAnalogPad, 580f, 320f);		// the analog key to the right pulls the lure right
		StandInEngine.RunSeconds(0.5f);
		Input.SetButton("Fire1", false);
		Input.SetTouches();
		StandInEngine.Frame();
		Assert.InRange(lure.position.x - x, 1.1f, 1.4f);

		// On the phone, with the pad's finger down third, the first finger lifting leaves the pad on its own finger.
		Application.platform = RuntimePlatform.Android;
		Touch other = new Touch { fingerId = 1, position = new Vector2(900f, 100f) }, padFinger = new Touch { fingerId = 2, position = new Vector2(580f, 320f) };
		Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(100f, 100f) }, other, padFinger);
		x = lure.position.x;
		// The pad is held while three fingers are down, the pad's own finger third.
		mAnalogPad.Hold();
		// Lifting the first finger leaves the other two; the lure still moves right by 1 to 1.4 m,
		// so the pad has kept its own finger.
		Input.SetTouches(other, padFinger);
		StandInEngine.RunSeconds(0.5f);
		Input.SetTouches();
		StandInEngine.Frame();
		Assert.InRange(lure.position.x - x, 1f, 1.4f);
		reel.GetComponent<tk2dButton>().Press();		// again: it stops
		StandInEngine.RunSeconds(0.5f);
		// Once the reel stops, the lure holds its z for the next half second.
		Assert.False(mPlayer.ReelIn);
		float z = lure.position.z;
		StandInEngine.RunSeconds(0.5f);
		Assert.Equal(z, lure.position.z, 3);

		// Reeled all the way in, the lure goes back to the cast: the casting panel reopens within
		// 300, the line length GUI can no longer be found, the appeal is 0 and the lure waits.
		reel.GetComponent<tk2dButton>().Press();		// reeled in to the boat: back to the cast
		Assert.True(StandInEngine.RunUntil(() => Open(1), 300));
		Assert.Equal(Player.Phase.CastPoint, mPlayer.CurrentPhase);
		Assert.True(mCastingPoint.activeSelf);
		Assert.False(GameObject.Find("GameGUI/LineLength"));
		Assert.Equal(0f, mPlayer.AppealPoint);
		Assert.Equal(LureAction.BassLureState.Wait, mLureAction.getBassLureState());
		NoExceptions();
	}

	[Theory]
	[InlineData(GameManager.LureConditionType.Shallow, -0.5f, -0.3f)]	// the floating minnow
	[InlineData(GameManager.LureConditionType.Deep, -1.5f, -1f)]		// the deep crank
	[InlineData(GameManager.LureConditionType.Bottom, -2f, -1.4f)]		// the rubber jig sinks, then holds half the depth (3 m) as it is reeled
	public void EachLureSinksOrDivesToItsDepthAsItIsReeledBackToTheBoat(GameManager.LureConditionType lures, float deepestMin, float deepestMax)
	{
		// The lure type comes from the mission's lure condition, so each case casts a different
		// lure.
		MissionScene(lures, FishingPoint(FishManager.FishType.SmallMouthBass));
		Set(mGame.m_LureDivingFlame, "m_LureFlameInfo", new[] { new LureDivingFlameTbl.LureDivingFlameInfo { FlameMinParam = 0f, FlameMaxParam = 1000f, Flame = 30f } });	// under water a second into the dive
		CastAndSplash();
		StandInEngine.RunSeconds(0.5f);
		// Half a second after the splash, the reel starts and runs until the lure is back.
		GameObject.Find("ActionButtonGUI/Action0").GetComponent<tk2dButton>().Press();		// reel
		Transform lure = GameObject.Find("Stage/Lure").transform;
		float deepest = 0f;
		// Tracks the lowest y seen each frame until the casting panel reopens.
		Assert.True(StandInEngine.RunUntil(() => { deepest = System.Math.Min(deepest, lure.position.y); return Open(1); }, 300));	// reeled in: back to the cast
		Assert.InRange(deepest, deepestMin, deepestMax);		// a NaN on the way stays in System.Math.Min
		NoExceptions();
	}

	[Fact]
	public void TheRangeBoxTakesTheFishColourWithAFishInsideAndTheFishBecomesTheTarget()
	{
		GameScene(GameManager.GameStatusNum.FreeFishing, FishingPoint(FishManager.FishType.SmallMouthBass));
		// The fish starts at z 30, past the 2 m deep range box around the default cast point at 15
		// m.
		GameObject fish = Go("Fish", mFishRoot);
		fish.transform.position = new Vector3(0f, -1f, 30f);
		Add<Fish>(fish);
		StandInEngine.ActivateScene(mFishRoot);
		StandInEngine.RunSeconds(1f);
		mFishingButton.Press();
		StandInEngine.RunSeconds(0.5f);
		LineRenderer edge = GameObject.Find("FishRangeBox/Edge0").GetComponent<LineRenderer>();
		// With no fish inside, the box shows the out colour and there is no target fish.
		Assert.Equal(mGame.FishOutWireFrameColor, edge.startColor);
		Assert.Equal(-1, mPlayer.TargetFishIndex);

		// Moved to the box's centre, two frames later the fish turns the box the in colour and
		// becomes target 0.
		fish.transform.position = edge.transform.parent.position;
		StandInEngine.Frames(2);
		Assert.Equal(mGame.FishInWireFrameColor, edge.startColor);
		Assert.Equal(0, mPlayer.TargetFishIndex);

		// 3 m further on in z is past the box's 2 m depth, so the out colour comes back.
		fish.transform.position += new Vector3(0f, 0f, 3f);
		StandInEngine.Frames(2);
		Assert.Equal(mGame.FishOutWireFrameColor, edge.endColor);
		NoExceptions();
	}

	// --- fish ---

	[Theory]
	[InlineData(GameManager.CourseType.ThunderLake, FishManager.FishType.LargeMouthBass, FishManager.FishType.BlueGill)]
	[InlineData(GameManager.CourseType.RedRiver, FishManager.FishType.SmallMouthBass, FishManager.FishType.RainbowTrout)]
	public void AFishingPointPlacesSmallFishOfTheCoursesTargetsForABeginner(GameManager.CourseType course, FishManager.FishType first, FishManager.FishType second)
	{
		Managers(GameManager.GameStatusNum.FreeFishing);
		mGame.setCourseType(course);
		// Carp is added as a third school to show that only the course's targets are filled.
		GameObject point = FishingPoint(first, second, FishManager.FishType.Carp);
		List<GameObject> roots = new List<GameObject>(StageManagers()) { point };
		// Placement runs when the fishing point is activated with the stage managers.
		StandInEngine.ActivateScene(roots.ToArray());

		SchoolChild.SizeType one = School(point, first), other = School(point, second);
		// One of the two targets is small, and the other is small or empty.
		Assert.True(one == SchoolChild.SizeType.Small || other == SchoolChild.SizeType.Small);		// Lv.1 is below DefineTable's 5: small fish only
		Assert.Contains(one == SchoolChild.SizeType.Small ? other : one, new[] { SchoolChild.SizeType.None, SchoolChild.SizeType.Small });
		Assert.Equal(SchoolChild.SizeType.None, School(point, FishManager.FishType.Carp));		// not a target here
		Assert.True(mGame.LoadFishPlacementEnd);
		// Placement ends with one fishing point counted.
		Assert.Equal(1, mGame.CountFishingPointNum);
	}

	// A mission's target takes the spot's best odds times the mission's generation rate, a tournament's swaps in; a target the spot lacks leaves its odds.
	[Theory]
	[InlineData(GameManager.GameStatusNum.Mission, FishManager.FishType.LargeMouthBass, 140, 30)]	// already the likeliest
	[InlineData(GameManager.GameStatusNum.Mission, FishManager.FishType.BlueGill, 30, 140)]
	[InlineData(GameManager.GameStatusNum.Mission, FishManager.FishType.Carp, 70, 30)]
	[InlineData(GameManager.GameStatusNum.Tournament, FishManager.FishType.Carp, 70, 30)]
	public void ATargetFishTakesTheSpotsBestOdds(GameManager.GameStatusNum status, FishManager.FishType target, int largemouth, int bluegill)
	{
		Managers(status);
		// Thunder Lake gives this spot's largemouth 70 and bluegill 30.
		mGame.setCourseType(GameManager.CourseType.ThunderLake);	// largemouth 70, bluegill 30
		Set(mGame, "m_MissionInformation", new MissionInfoTbl.MissionInfo { startTimeHour = 6, targetFishName = target });
		Set(mGame, "m_TournamentData", new TournamentDataTbl.TournamentData { course = GameManager.CourseType.ThunderLake, target = target });
		GameObject point = FishingPoint(FishManager.FishType.LargeMouthBass, FishManager.FishType.BlueGill);
		// A generation rate of 2, with no course placing off-target fish.
		Place(point, 2f, GameManager.CourseType.None);

		// A largemouth target gets 70 x 2 = 140; a bluegill target takes 140 and the largemouth
		// gets 30; carp is not in the spot, so its odds stay 70 and 30.
		Assert.Equal(new[] { largemouth, bluegill }, point.GetComponent<GenerationProbability>().mSpotTargetProbability);
	}

	[Fact]
	public void ASpotWithASingleTargetKindPlacesItsFishWhenItsOddsAskForASecondKind()
	{
		// Every Thunder Lake season is rewritten to ask for two fish of two kinds while the spot
		// has only one target kind, largemouth at 100.
		InitFishingPointExcelData data = Resources.Load<InitFishingPointExcelData>("Data/InitFishingPointExcelData");
		foreach (InitFishingPointExcelData.Param season in data.sheets[(int)GameManager.CourseType.ThunderLake].list)
		{
			season.mSpotFishNumProbabilityShallow = new[] { 0, 0, 100, 0 };	// two fish
			season.mSpotFishKindNumProbability = new[] { 100, 100, 100 };	// of two kinds
			season.mSpotTargetFishKindNum = 1;
			season.mSpotTargetFishKind = new[] { (int)FishManager.FishType.LargeMouthBass };
			season.mSpotTargetProbability = new[] { 100 };
		}
		Resources.Register("Data/InitFishingPointExcelData", data);
		Managers(GameManager.GameStatusNum.FreeFishing);
		mGame.setCourseType(GameManager.CourseType.ThunderLake);
		GameObject point = FishingPoint(FishManager.FishType.LargeMouthBass);
		// Place fails if placement does not end within 10 s; here it has to end with the single
		// kind placed small.
		Place(point, 1f, GameManager.CourseType.None);

		Assert.Equal(SchoolChild.SizeType.Small, School(point, FishManager.FishType.LargeMouthBass));
	}

	[Fact]
	public void AMissionPlacesOffTargetFishByItsOwnCoursesRate()
	{
		// Every Circle Lake season asks for one target fish and one off-target fish beside it.
		InitFishingPointExcelData data = Resources.Load<InitFishingPointExcelData>("Data/InitFishingPointExcelData");
		foreach (InitFishingPointExcelData.Param season in data.sheets[(int)GameManager.CourseType.CircleLake].list)
		{
			season.mSpotFishNumProbabilityShallow = new[] { 0, 100, 0, 0 };	// one target fish
			season.mSpotNonTargetFishNumProbability = new[] { 0, 100, 0 };	// and one rainbow trout beside it
		}
		Resources.Register("Data/InitFishingPointExcelData", data);
		Managers(GameManager.GameStatusNum.Mission);	// no tournament played: its course is still Thunder Lake
		Set(mGame, "m_MissionInformation", new MissionInfoTbl.MissionInfo { startTimeHour = 6, targetFishName = FishManager.FishType.Any });
		mGame.setCourseType(GameManager.CourseType.CircleLake);
		GameObject point = FishingPoint(FishManager.FishType.SmallMouthBass, FishManager.FishType.BlueGill, FishManager.FishType.RainbowTrout);
		// Off-target fish are switched on only for Circle Lake, the course being played.
		Place(point, 1f, GameManager.CourseType.CircleLake);

		// The off-target rainbow trout is placed, small.
		Assert.Equal(SchoolChild.SizeType.Small, School(point, FishManager.FishType.RainbowTrout));
	}

	// Places the spot's fish as the stage's activation does, each course's missions at this generation rate and off-target fish on one course only;
	// a placement that never ends fails.
	void Place(GameObject point, float rate, GameManager.CourseType offTargetCourse)
	{
		// Every course gets one mission setting with the given rate; the foreign rate is 1 only
		// for the chosen course and 0 elsewhere.
		GameObject[] stage = StageManagers();
		// Both setting types are non-public nested types, so the arrays and their elements are
		// made through reflection and filled by field name.
		System.Type managerType = typeof(FishSettingParameter).GetNestedType("FishMissionGeneratedSettingManager", System.Reflection.BindingFlags.NonPublic);
		System.Type settingType = typeof(FishSettingParameter).GetNestedType("FishMissionGeneratedSetting", System.Reflection.BindingFlags.NonPublic);
		System.Array courses = System.Array.CreateInstance(managerType, Bass3Define.CourseNum);
		for (int c = 0; c < courses.Length; c++)
		{
			System.Array missions = System.Array.CreateInstance(settingType, 1);
			missions.SetValue(System.Activator.CreateInstance(settingType), 0);
			Set(missions.GetValue(0), "m_GeneratedNumberRate", rate);
			Set(missions.GetValue(0), "m_ForeignGeneratedRate", c == (int)offTargetCourse ? 1f : 0f);
			courses.SetValue(System.Activator.CreateInstance(managerType), c);
			Set(courses.GetValue(c), "m_MissionSetting", missions);
		}
		// The settings go into the FishSettingParameter on the DefineTable of the stage system
		// (index 1 of StageManagers).
		Set(Get(stage[1].GetComponent<DefineTable>(), "m_FishParame"), "m_FishMissionGeneratedSetting", courses);
		List<GameObject> roots = new List<GameObject>(stage) { point };
		// Activation runs on a worker task with a 10 s limit, so placement that loops forever
		// fails instead of hanging the run.
		Assert.True(System.Threading.Tasks.Task.Run(() => StandInEngine.ActivateScene(roots.ToArray())).Wait(10000), "the placement never ends");
		Assert.True(mGame.LoadFishPlacementEnd);
		NoExceptions();
	}

	[Fact]
	public void AFishNoticesTheLuresAppealTakesInterestAsItRisesAndBites()
	{
		MissionScene(GameManager.LureConditionType.Shallow, FishingPoint(FishManager.FishType.SmallMouthBass));	// the floating minnow
		GameObject near = Go("NearFish", mFishRoot), far = Go("FarFish", mFishRoot);
		// The near fish is 3 m to the side of the cast point at the lure's depth; the far one is
		// 10 m past it, out of the lure's range.
		near.transform.position = new Vector3(3f, -0.3f, 15f);
		far.transform.position = new Vector3(0f, -0.3f, 25f);
		Fish nearFish = Add<Fish>(near, new { m_SearchSpeed = 2f }), farFish = Add<Fish>(far);
		GameObject model = Go("Model", near);
		Add<Animator>(model);
		FishAnimController anim = Add<FishAnimController>(model);
		StandInEngine.ActivateScene(mFishRoot);
		CastAndSplash();
		StandInEngine.RunSeconds(0.5f);

		// The near fish takes 27 from the splash: 15 x 0.6 for 2 to 4 m away x 3 for being level.
		Assert.Equal(27f, nearFish.AppealPoint, 3);		// the splash's 15, at 2-4 m (x0.6) and level (x3)
		Assert.Equal(Fish.FishState.Noticed, nearFish.FishStateType);
		Assert.Equal(Fish.Phase.LureSearch, nearFish.FishPhase);
		// A fish that has noticed the lure searches for it and plays Swim02.
		Assert.Equal("Swim02", anim.GetNowMotion());
		Assert.Equal(0f, farFish.AppealPoint);				// out of the lure's range
		Assert.Equal(Fish.FishState.Normal, farFish.FishStateType);
		StandInEngine.RunSeconds(2f);
		Assert.False(Singleton<FishManager>.Instance.IsFighting);	// it only comes near
		// Without more appeal the fish only comes within 0.4 to 0.6 m of the lure.
		Assert.InRange(Vector3.Distance(near.transform.position, Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.position), 0.4f, 0.6f);

		GameObject.Find("ActionButtonGUI/Action1").GetComponent<tk2dButton>().Press();		// twitch
		LureAnimController motion = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		Assert.True(StandInEngine.RunUntil(() => motion.CurrnetMotionIndex == LureAction.MotionFlag.twitch, 120));
		// The twitch's key frame raises the fish's appeal to at least 30, enough for interest; the
		// fish then bites, becomes the fight fish and plays Swim03.
		motion.SendMessage("addAppealPoint");		// the twitch's key frame
		Assert.True(nearFish.AppealPoint >= 30f);
		Assert.True(StandInEngine.RunUntil(() => Singleton<FishManager>.Instance.IsFighting, 150));
		Assert.Equal(Fish.FishState.Interest, nearFish.FishStateType);
		Assert.Same(near, Singleton<FishManager>.Instance.FightFish);
		Assert.Equal(Fish.Phase.BiteDown, nearFish.FishPhase);
		Assert.Equal("Swim03", anim.GetNowMotion());
		StandInEngine.Frames(2);
		// Two frames after the bite the lure switches to following the fish.
		Assert.Equal(LureAction.BassLureState.FishingUpdate, mLureAction.getBassLureState());	// the lure goes with the fish
		NoExceptions();
	}

	[Fact]
	public void FishPointDataIsReadAtTheStartAndATargetPointStaysNearWhereItWasPlaced()
	{
		GameObject camera = Object("GUICamera");
		Add<tk2dCamera>(camera);
		GameObject app = Object("AppInitFishPoint");
		// AppInitFishPoint reads the fish point data when it starts; only a tk2d camera is needed
		// beside it.
		AppInitFishPoint points = Add<AppInitFishPoint>(app);
		GameObject target = Object("Target");
		target.transform.localPosition = new Vector3(5f, -1f, 8f);
		// The random range is up to 1 on x, 0.5 on y and 2 on z around the target's placed
		// position.
		TargetRandomPlacement placement = Add<TargetRandomPlacement>(target, new { m_RandomXYZ = new Vector3(1f, 0.5f, 2f) });
		StandInEngine.ActivateScene(camera, app, target);
		StandInEngine.Frame();

		// The table is indexed by season, then by fish count.
		Assert.Equal(50, points.mSpotFishNumProbabilityShallow[0, 1]);	// ThunderLake, spring: one fish at 50%
		Assert.Equal(20, points.mSpotFishNumProbabilityShallow[3, 3]);
		// Twenty draws all stay inside the range around the first position, so each draw starts
		// from where the target was placed, not from the last draw.
		for (int i = 0; i < 20; i++)
		{
			placement.randomLocalPosition();
			Vector3 offset = target.transform.localPosition - new Vector3(5f, -1f, 8f);
			Assert.True(Mathf.Abs(offset.x) <= 1f && Mathf.Abs(offset.y) <= 0.5f && Mathf.Abs(offset.z) <= 2f);
		}
	}

}
