// Jobs of the menus before and after fishing: course select and unlock, free fishing conditions,
// missions and their results, the tournament, events and the pre-game demo.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CourseMissionEventTests : SceneTest
{
	// Exceptions the game's code threw inside engine messages (the engine stand-in logs them).
	static readonly List<string> sExceptions = new List<string>();

	/// <summary>
	/// The handler is added once, when the class is first used, so all facts in this class share
	/// sExceptions. Each fact begins with Game(), directly or through MainMenu, and that call
	/// empties the list. A fact therefore only sees exceptions raised after its own start-up.
	/// </summary>
	static CourseMissionEventTests()
	{
		// Only LogType.Exception entries are collected. Errors, warnings and asserts logged by the
		// game pass through, so NoExceptions fails on an uncaught exception but not on a logged
		// error.
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) sExceptions.Add(text); };
	}

	/// <summary>
	/// The failure message joins every collected text with newlines, so one failing fact reports
	/// all of its exceptions, not only the first.
	/// </summary>
	static void NoExceptions() { Assert.True(sExceptions.Count == 0, string.Join("\n", sExceptions)); }

	// The Title scene's resident managers, as the start program creates them.
	internal static GameManager Game()
	{
		// Program.Start builds the Title scene's managers. Clearing afterwards means exceptions
		// from start-up, from rows written before it (as ServerDay does) or from an earlier fact
		// do not count against this fact.
		Program.Start();
		sExceptions.Clear();
		return Singleton<GameManager>.Instance;
	}

	/// <summary>
	/// Objects created with active false are windows and marks that start hidden. A later
	/// activeSelf check then shows whether the game code opened them.
	/// </summary>
	internal static GameObject Child(string name, GameObject parent, bool active = true)
	{
		GameObject go = Object(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The anonymous object fills the button's targetObject and messageName. Calling Press() on the
	/// button is how the facts tap, so the named message reaches the target.
	/// </summary>
	internal static tk2dButton Button(GameObject go, GameObject target, string message)
	{
		return Add<tk2dButton>(go, new { targetObject = target, messageName = message });
	}

	internal static tk2dSprite Sprite(string name, GameObject parent) { return Add<tk2dSprite>(Child(name, parent)); }

	internal static Text Label(string name, GameObject parent) { return Add<Text>(Child(name, parent)); }

	/// <summary>
	/// The AutoTextSetter and the Text it writes sit on one GameObject. TextOf on the setter
	/// therefore reads what the game put into it.
	/// </summary>
	internal static AutoTextSetter Setter(string name, GameObject parent)
	{
		Text text = Label(name, parent);
		return Add<AutoTextSetter>(text.gameObject, new { m_Text = text });
	}

	// Every scene has its own debug manager and GUI camera.
	internal static GameObject[] SceneBasics()
	{
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);
		GameObject debug = Object("DebugManager");
		Add<DebugManager>(debug, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		return new[] { camera, debug };
	}

	// The Demo scene: the stage, three boats (the player's angler dressed from the face models), the
	// demo animation with its key frame events, the skip menu.
	internal static void BuildDemo()
	{
		GameObject stage = Object("StageParent");
		// There is one stage object a course, all inactive, so the course the demo chooses shows
		// up as the only active one. The places array has the same length, giving every course its
		// own row of anchor points.
		GameObject[] courses = new GameObject[Bass3Define.CourseNum];
		DemoAnimeParentTbl.DemoAnimeParentInfo[] places = new DemoAnimeParentTbl.DemoAnimeParentInfo[courses.Length];
		for (int i = 0; i < courses.Length; i++)
		{
			courses[i] = Child("Course" + i, stage, false);
			places[i].m_ParentData = new DemoAnimeParentTbl.DemoAnimeParentData[3];
			// Each course has three anchor points at (course, slot, 0). For example, course 3,
			// slot 0 is (3, 0, 0), the position the pre-game demo fact expects DemoAnimeParent to
			// take for LakeAcer.
			for (int n = 0; n < 3; n++) places[i].m_ParentData[n].ParentPosition = new Vector3(i, n, 0f);
		}
		// StageParent gets the course objects, while its camera transforms and sky materials are
		// empty arrays.
		Add<StageParent>(stage, new { m_Stage = courses, m_StageCameraTrans = new Transform[0], m_SkyMaterial = new Material[0] });
		GameObject npcs = Object("NPCInfoTblManager");
		// NPCInfoTblManager gets CourseNum empty slots, so no course in the demo has NPC table
		// data.
		Add<NPCInfoTblManager>(npcs, new { m_npcInfoTbl = new NPCInfoTbl[Bass3Define.CourseNum] });
		// The face model has an Animator and a skinned mesh child with the "orj_ctr:" prefix, like
		// each boat's body below. It is registered under "Face/bass3_pl_face00" so a Resources
		// load by that path finds it.
		GameObject face = new GameObject("bass3_pl_face00");
		Add<Animator>(face);
		Add<SkinnedMeshRenderer>(Child("orj_ctr:bass3_pl_face00", face));
		Resources.Register("Face/bass3_pl_face00", face);
		DressInfoTbl.DressInfo[] dress = new DressInfoTbl.DressInfo[Bass3Define.AvatarFaceArrayLength];
		// Every face slot of the dress table names the same registered model and texture paths, so
		// any face index the player holds resolves to it. The demo fact looks for its clone,
		// "bass3_pl_face00(Clone)", under Boat0's Body.
		for (int i = 0; i < dress.Length; i++) dress[i] = new DressInfoTbl.DressInfo { faceUseModel = "bass3_pl_face00", faceTexturePath = "face", bodyTexturePath = "body" };

		GameObject demo = Object("DemoAnimeParent");
		DemoPlayer[] players = new DemoPlayer[3];
		for (int i = 0; i < players.Length; i++)
		{
			// Each boat has a MeshRenderer, whose material texture the facts compare with the
			// equipped boat's art. Each also has a Body with an Animator, a skinned mesh and a
			// DemoPlayer.
			GameObject boat = Child("Boat" + i, demo);
			Add<MeshRenderer>(boat);
			GameObject body = Child("Body", boat);
			Add<Animator>(body);
			Add<SkinnedMeshRenderer>(Child("orj_ctr:bass3_pl_body00", body));
			// Each DemoPlayer gets its own DressInfoTbl on its body. All three tables share the
			// one dress array.
			players[i] = Add<DemoPlayer>(body, new { m_DressInfoTbl = Add<DressInfoTbl>(body, new { m_DressInfo = dress }), m_PlayerBodyTrans = body.transform, m_Body = body });
		}
		// DemoAnimeParent holds the anchor table and the three players, in boat order.
		DemoAnimeParent parent = Add<DemoAnimeParent>(demo, new { m_ParentInfoTable = Add<DemoAnimeParentTbl>(demo, new { m_DemoAnimeParentInfo = places }), m_DemoPlayer = players });
		GameObject manager = Object("DemoManager");
		GameObject anime = Child("DemoAnime", manager);
		// This key-frame component is the one DemoMenu is given. The end button below also targets
		// its object with callDemoEnd_Menu.
		AnimationKeyFrameDemo keys = Add<AnimationKeyFrameDemo>(anime, new { m_waveObject = new GameObject[0] });
		Add<DemoManager>(manager, new { m_DemoAnime = Add<Animator>(anime), m_DemoAnimeParent = parent });
		GameObject menu = Object("DemoMenu");
		// EndButton starts hidden. The preview half of the demo fact presses it to return to the
		// main menu, while SkipButton sends TouchSkipDemo to the menu itself.
		GameObject end = Child("EndButton", menu, false);
		Button(end, anime, "callDemoEnd_Menu");
		Button(Child("SkipButton", menu), menu, "TouchSkipDemo");
		Add<DemoMenu>(menu, new { m_SkipText = Child("SkipText", menu), m_EndButton = end, mAnimationKeyFrameDemo = keys });
		GameObject[] basics = SceneBasics();
		// The camera and debug manager are activated first, then the stage, NPC tables, demo
		// parent, manager and menu.
		StandInEngine.ActivateScene(basics[0], basics[1], stage, npcs, demo, manager, menu);
	}

	internal static void OnSceneLoaded(string name, System.Action build)
	{
		// The handler checks the scene name, so loads of other scenes do not build these objects,
		// and build runs again on every load of that scene. Each call adds one more handler, and
		// nothing here removes it.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == name) build(); };
	}

	internal static bool LoadedScene(string name)
	{
		// RunUntil steps the engine until the active scene has the name, giving up after 600. It
		// returns false on timeout, and callers wrap the call in Assert.True so a load that never
		// happens fails the fact.
		return StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == name, 600);
	}

	// ---- Course select and unlock ----
	// The stage select: one icon a course in display order (Blue Circle first, then Thunder), each with
	// its lock and their buttons. The release window beside it.
	static tk2dButton[] StageSelect(out CourseReleaseGUI release, out GameObject conditions, out GameObject[] locks)
	{
		// Through the out parameters the caller gets the release window, the conditions window and
		// one lock a display slot to assert on. The return value is each icon's own button, in
		// display order.
		GameObject root = Object("StageSelectGUI");
		GameObject releaseGO = Object("CourseReleaseGUI");
		conditions = Object("ConditionSelectGUI");
		locks = new GameObject[Bass3Define.CourseNum];
		GameObject[] fish = new GameObject[locks.Length];
		tk2dButton[] presses = new tk2dButton[locks.Length];
		// The confirm and complete windows start hidden under the release object. The coin-error
		// window sits under the stage select root, so it can show after the release window closes.
		release = Add<CourseReleaseGUI>(releaseGO, new { m_ComfirmWindow = Child("Confirm", releaseGO, false),
			m_CompleteWindow = Child("Complete", releaseGO, false), m_CoinErrorWindow = Child("CoinError", root, false),
			m_StageSelectGUI = root, m_CoinNum = Label("Coin", releaseGO), m_CoinTotalNum = Label("Total", releaseGO),
			m_CourseTitle = Sprite("Title", releaseGO), m_FishName = new AutoTextSetter[0], m_Map = Sprite("Map", releaseGO) });
		for (int i = 0; i < locks.Length; i++)
		{
			GameObject icon = Child("Icon" + i, root);
			Add<BoxCollider>(icon);
			// mStageSelectIndex swaps the first two slots: icon 0 holds course 1 and icon 1 holds
			// course 0, while every other icon holds its own index. For example, tapping icons[1]
			// selects ThunderLake, the course at index 0.
			Add<StageSelectIcon>(icon, new { mStageSelectIndex = i == 0 ? 1 : i == 1 ? 0 : i, m_CurrentStageSelectGUI = root,
				m_ConditionSelectGUI = conditions, m_CourseReleaseGUI = release });
			// The lock is a child named "Lock" so Tap can find it by name. It has its own collider
			// and button.
			locks[i] = Child("Lock", icon);
			Add<BoxCollider>(locks[i]);
			Button(locks[i], icon, "PressedStageSelectIcon");	// the lock takes the tap while the icon's collider is off
			presses[i] = Button(icon, icon, "PressedStageSelectIcon");
			fish[i] = Child("FishIcon", icon);
		}
		// StageSelctGUI gets the locks in display order. The first fact's starting pattern of open
		// and locked icons is read from them after one frame.
		Add<StageSelctGUI>(root, new { m_LockGUI = locks, m_LookCoinNum = new Text[0], m_FishIcon = fish });
		StandInEngine.ActivateScene(root);
		return presses;
	}

	static void Tap(tk2dButton icon)
	{
		// Tap presses the lock's button when the lock is showing and the icon's button otherwise.
		// Both send PressedStageSelectIcon to the icon, so either way the icon handles the tap.
		GameObject lockGUI = icon.transform.Find("Lock").gameObject;
		(lockGUI.activeSelf ? lockGUI.GetComponent<tk2dButton>() : icon).Press();
	}

	/// <summary>
	/// Locked takes a snapshot of which locks are showing, indexed by display slot, for comparison
	/// with an expected pattern.
	/// </summary>
	static bool[] Locked(GameObject[] locks)
	{
		bool[] locked = new bool[locks.Length];
		for (int i = 0; i < locks.Length; i++) locked[i] = locks[i].activeSelf;
		return locked;
	}

	[Fact]
	public void LockedCoursesShowByLevelAndACourseBoughtWithCoinsOpens()
	{
		GameManager game = Game();
		// The player starts with 3000 coins, enough for the first two purchases and exactly spent
		// by them.
		game.AddPlayerMoney(3000);
		CourseReleaseGUI release; GameObject conditions; GameObject[] locks;
		tk2dButton[] icons = StageSelect(out release, out conditions, out locks);
		// One frame lets the stage select set its locks. Only the first icon, Blue Circle, starts
		// open.
		StandInEngine.Frame();
		Assert.Equal(new[] { false, true, true, true, true, true }, Locked(locks));

		// Thunder (shown second, open from level 3) costs 500 coins a missing level.
		Tap(icons[1]);
		Assert.True(release.gameObject.activeSelf);
		// With the player at level 1 and Thunder opening at level 3, the price is (3 − 1) × 500 =
		// 1000. The title sprite confirms the window shows Thunder.
		Assert.Equal("1000", ((Text)Get(release, "m_CoinNum")).text);
		Assert.Equal("moji_fieldopen_thunder_jp", ((tk2dSprite)Get(release, "m_CourseTitle")).CurrentSprite.name);
		release.SendMessage("PushBuy");
		StandInEngine.Frame();
		// 3000 − 1000 = 2000 coins remain. The complete window opens and Thunder's lock, in
		// display slot 1, goes away.
		Assert.Equal(2000, game.PlayerMoney);
		Assert.True(((GameObject)Get(release, "m_CompleteWindow")).activeSelf);
		Assert.Equal(new[] { false, false, true, true, true, true }, Locked(locks));
		release.SendMessage("PushClose");

		// South Wetland costs more than is left: the coin error window, nothing bought.
		Tap(icons[4]);
		// The price of 3000 exceeds the 2000 left. PushBuy hides the release window, shows the
		// coin-error window and takes nothing.
		Assert.Equal("3000", ((Text)Get(release, "m_CoinNum")).text);
		release.SendMessage("PushBuy");
		Assert.False(release.gameObject.activeSelf);
		Assert.True(((GameObject)Get(release, "m_CoinErrorWindow")).activeSelf);
		Assert.Equal(2000, game.PlayerMoney);

		// Icon 2 holds course index 2, whose price of 2000 takes the last coins and leaves 0.
		Tap(icons[2]);
		release.SendMessage("PushBuy");
		StandInEngine.Frame();
		Assert.Equal(0, game.PlayerMoney);
		Assert.Equal(new[] { false, false, false, true, true, true }, Locked(locks));
		// The saved flags are in course-index order, not display order: index 0 (Thunder) and
		// index 2 are set. Index 1 (Blue Circle) stays 0 although its icon never showed a lock.
		Assert.Contains("courseRelease.CourseReleaseFlag=#6:1,0,1,0,0,0", PlayerPrefs.GetString("SaveData"));

		// An open course goes on to the free fishing conditions.
		game.GameStatus = GameManager.GameStatusNum.FreeFishing;
		Tap(icons[1]);
		Assert.Equal(GameManager.CourseType.ThunderLake, game.getCourseType());
		Assert.True(conditions.activeSelf);
		// locks[0].parent.parent is the stage select root (lock, then icon, then root). The assert
		// checks that the stage select closed when the conditions opened.
		Assert.False(locks[0].transform.parent.parent.gameObject.activeSelf);

		// The notice of a course opened at a level-up, as LandingGUI shows it.
		GameObject notice = Object("FieldOpenGUI");
		FieldOpenGUI open = Add<FieldOpenGUI>(notice, new { mFieldIcon = Sprite("Icon", notice), mFieldName = Setter("Name", notice) });
		// Index is set before the notice is activated. The icon sprite and name label are checked
		// right after activation.
		open.Index = 2;
		notice.SetActive(true);
		Assert.Equal("tournaments_stage_north_s", ((tk2dSprite)Get(open, "mFieldIcon")).CurrentSprite.name);
		Assert.Equal("ノースウェットランド", notice.transform.Find("Name").GetComponent<Text>().text);
		NoExceptions();
	}

	// ---- Free fishing conditions ----
	// The GameManager's mission tables (one a course), as its object in the Title scene holds them.
	internal static void MissionTables(GameManager game, params MissionInfoTbl.MissionInfo[] rows)
	{
		// There is one table a course, all given the same rows array, so MissionNum picks the same
		// mission whatever course is set. The tables are children of the GameManager's object and
		// go into its private m_MissionInfo.
		MissionInfoTbl[] tables = new MissionInfoTbl[Bass3Define.CourseNum];
		for (int i = 0; i < tables.Length; i++)
			tables[i] = Add<MissionInfoTbl>(Child("MissionInfoTbl" + i, game.gameObject), new { m_MissionInfo = rows });
		Set(game, "m_MissionInfo", tables);
	}

	internal static string TextOf(Component c) { return c.GetComponent<Text>().text; }

	[Fact]
	public void TheArrowsSetTheFreeFishingConditionsAndGoLoadsTheDemo()
	{
		GameManager game = Game();
		// A single default row is enough here, since free fishing does not read a mission.
		MissionTables(game, new MissionInfoTbl.MissionInfo());
		OnSceneLoaded("Demo", BuildDemo);
		game.GameStatus = GameManager.GameStatusNum.FreeFishing;
		game.setCourseType(GameManager.CourseType.NorthWetland);
		GameObject root = Object("ConditionSelectGUI");
		// Each course has nine start points at (course, 0, slot) with zero rotations. The later
		// check that initPosition.x is 2 shows the start point came from North Wetland's row,
		// course index 2.
		FreeFishingInitTransTbl.FreeFishingInitTrans[] starts = new FreeFishingInitTransTbl.FreeFishingInitTrans[Bass3Define.CourseNum];
		for (int i = 0; i < starts.Length; i++)
		{
			starts[i].initPosition = new Vector3[9];
			starts[i].initRotation = new Vector3[9];
			for (int k = 0; k < 9; k++) starts[i].initPosition[k] = new Vector3(i, 0f, k);
		}
		AutoTextSetter season = Setter("Season", root), weather = Setter("Weather", root), water = Setter("WaterTemp", root);
		Text time = Label("Time", root);
		// The stage select, settings and item purchase windows are bare objects, present only so
		// ConditionSelectGUI has them to show or hide.
		Add<ConditionSelectGUI>(root, new { m_StageSelectGUI = Object("StageSelectGUI"), m_SeasonText = season, m_WeatherText = weather,
			m_WaterTempText = water, m_TimeText = time, m_SettingGUI = Object("SettingGUI"), m_ItemPurchaseGUI = Object("ItemPurchaseGUI"),
			m_FreeFishingTransInfoTbl = Add<FreeFishingInitTransTbl>(Child("Table", root), new { m_FreeFishingTransInfo = starts }),
			mSelectStageName = Sprite("StageName", root) });
		StandInEngine.ActivateScene(root);
		// After one frame the defaults for North Wetland are spring, sunny, 6:00 to 9:00 and
		// normal water.
		StandInEngine.Frame();
		Assert.Equal(new[] { "春", "晴れ", "6:00 ～ 9:00", "普通" }, new[] { TextOf(season), TextOf(weather), time.text, TextOf(water) });
		Assert.Equal("menu_field_north_jp", ((tk2dSprite)Get(root.GetComponent<ConditionSelectGUI>(), "mSelectStageName")).CurrentSprite.name);

		// The wetlands have no winter: left from spring comes to autumn, right from autumn back to spring.
		root.SendMessage("SeasonLeftPress");
		// Left from spring wraps to autumn, since the wetland's list skips winter.
		StandInEngine.Frame();
		Assert.Equal("秋", TextOf(season));
		// Season right twice goes autumn, spring, summer. Weather right twice ends at rain. Time
		// left once wraps from 6:00–9:00 to 15:00–18:00. Water right moves to warm.
		root.SendMessage("SeasonRightPress");
		root.SendMessage("SeasonRightPress");
		root.SendMessage("WeatherRightPress");
		root.SendMessage("WeatherRightPress");
		root.SendMessage("TimeLeftPress");
		root.SendMessage("WaterTempRightPress");	// the water temperature's arrows count the other way
		StandInEngine.Frame();
		Assert.Equal(new[] { "夏", "雨", "15:00 ～ 18:00", "高め" }, new[] { TextOf(season), TextOf(weather), time.text, TextOf(water) });

		// GetFreeFishingInfo returns the same choices as values. The hours are 15 and 18, and x =
		// 2 comes from the start table.
		GameManager.FreeFishingInfo info = game.GetFreeFishingInfo();
		Assert.Equal(GameManager.Season.Summer, info.season);
		Assert.Equal(GameManager.Weather.Rainy, info.weather);
		Assert.Equal(GameManager.WaterTemperatureType.Warm, info.waterTemperature);
		Assert.Equal(new[] { 15, 18 }, new[] { info.startTimeHour, info.endTimeHour });
		Assert.Equal(2f, info.initPosition.x);

		// GoFishingPress loads Demo, which the handler registered above builds. The chosen season
		// is still there after the load.
		root.SendMessage("GoFishingPress");
		Assert.True(LoadedScene("Demo"));
		Assert.Equal(GameManager.Season.Summer, game.GetFreeFishingInfo().season);
		NoExceptions();
	}

	// ---- Missions ----
	// Twenty missions a course: mission i from (6 + i):00, its season, weather... by i; mission 2 fishes
	// with middle-depth lures only, mission 3 with 30 casts; first clear pays 100 coins a mission number.
	internal static MissionInfoTbl.MissionInfo[] Missions()
	{
		// The row count is MissionMaxNum. For example, mission 2 gets hours 8–11, Season, Weather,
		// TimeZone and water all value 2, Middle lures, no cast limit, a 22 cm keeper and 300
		// coins. Mission 3 gets 9–12, a 30-cast limit, 23 cm and 400 coins. Mission 0's keeper
		// size is 0, and every row has no NPC anglers.
		MissionInfoTbl.MissionInfo[] rows = new MissionInfoTbl.MissionInfo[Bass3Define.MissionMaxNum];
		for (int i = 0; i < rows.Length; i++)
			rows[i] = new MissionInfoTbl.MissionInfo { startTimeHour = 6 + i % 10, endTimeHour = 9 + i % 10, season = (GameManager.Season)(i % 4),
				weather = (GameManager.Weather)(i % 3), time = (GameManager.TimeZone)(i % 4), waterTemperature = (GameManager.WaterTemperatureType)(i % 3),
				lureTypeRestriction = i == 2 ? GameManager.LureConditionType.Middle : GameManager.LureConditionType.ALL, castingRestriction = i == 3 ? 30 : -1,
				KeeperSize_cm = i == 0 ? 0f : 20f + i, CoinNum = 100 * (i + 1), npcDataNum = new GameManager.NPCInformation[0] };
		// Hours repeat every ten missions (6 + i % 10), so missions 0 and 10 both start at 6:00.
		return rows;
	}

	// The main menu, loaded as a returning player gets to it.
	internal static GameManager MainMenu(params MissionInfoTbl.MissionInfo[] missions)
	{
		// The tables are put in before MainMenu loads, so the menu reads them. One second of
		// frames follows the load so the menu's start-up has run before windows are built.
		GameManager game = Game();
		MissionTables(game, missions);
		game.LoadNextScene("MainMenu");
		Assert.True(LoadedScene("MainMenu"));
		StandInEngine.RunSeconds(1f);
		return game;
	}

	// The mission select of the main menu's GUI: the course list (one StageSelectIcon a course in display
	// order), the mission window, Circle Lake's wheel of twenty mission icons, the settings with the
	// go-fishing button, and the player's boat and angler.
	internal static MissionGUI MissionSelect(out GameObject courseList, out RotationGUI wheel, out GameObject settings)
	{
		// The mission windows are children of the GameGUIManager's object from the MainMenu scene,
		// and all start hidden.
		GameObject menu = Singleton<GameGUIManager>.Instance.gameObject;
		GameObject list = courseList = Child("MissionStageSelectGUI", menu, false);
		GameObject window = Child("MissionGUI", menu, false);
		GameObject wheels = Child("3DRotationGUI", menu, false);
		GameObject circle = Child("RotationGUI1", wheels, false);
		settings = Child("SettingGUI", menu, false);
		// The wheel array has a slot for every course, but only slot 1, Blue Circle's course
		// index, gets a wheel.
		RotationGUI[] rotations = new RotationGUI[Bass3Define.CourseNum];
		MissionGUI gui = Add<MissionGUI>(window, new { m_MissionStageSelectGUI = list, m_TimeZoneText = Setter("TimeZone", window),
			m_SeasonText = Setter("Season", window), m_WeatherText = Setter("Weather", window), m_WaterTemperatureText = Setter("WaterTemp", window),
			m_MissionContents = Setter("Contents", window), m_LimitLureText = Setter("LureLimit", window), m_StartTimeText = Label("Start", window),
			m_EndTimeText = Label("End", window), m_CastingLimitText = Label("CastLimit", window), m_LockGoFishingGUI = Child("LockGoFishing", window),
			m_SettingGUI = settings, m_ItemPurchaseGUI = Object("ItemPurchaseGUI"), m_3DRotationGUI = wheels, mLureTypeFrame = Sprite("LureFrame", window),
			mCastNumFrame = Sprite("CastFrame", window), mKeeperSizeText = Label("KeeperSize", window), mSelectStageName = Sprite("StageName", window),
			mMissionOpenFrame = Child("OpenFrame", window, false), mMissionOpenText = Label("OpenText", window), mFilter = Child("Filter", window, false),
			m_RotationGUI = rotations });

		RotationGUI.RotationInfo[] icons = new RotationGUI.RotationInfo[Bass3Define.MissionMaxNum];
		// The wheel reports the mission window's GoFishing collider and the mission window.
		rotations[1] = wheel = Add<RotationGUI>(circle, new { m_ScreenYMax = 1f, m_GoFishingButton = Add<BoxCollider>(Child("GoFishing", window)), m_MissionGUI = gui });
		for (int i = 0; i < icons.Length; i++)
		{
			GameObject icon = Child("Mission" + i, circle);
			// Mission i starts at wheel slot (i + 2) mod 20, so mission 0 is at slot 2, mission 18
			// at 0 and mission 19 at 1. The dummy index starts the same, each unlock button is
			// hidden and each lock filter is shown.
			icons[i] = new RotationGUI.RotationInfo { RotationGUI = icon, CurrentIndex = (i + 2) % icons.Length, DummyCurrentIndex = (i + 2) % icons.Length,
				UnLockMissionButton = Child("UnLock", icon, false), MissionLockFilter = Child("LockFilter", icon) };
			// Each icon's MissionInfoSetting knows its mission index and owns three star sprites,
			// a lock sprite and a coin count. The facts read these by the child names given here.
			Add<MissionInfoSetting>(icon, new { m_StateIcon = Sprite("State", icon), m_LockIcon = Sprite("Lock", icon), m_MissionIndex = i,
				m_StarIcon = new[] { Sprite("Star0", icon), Sprite("Star1", icon), Sprite("Star2", icon) }, m_CoinIcon = Child("Coin", icon), m_CoinNum = Label("CoinNum", icon) });
			// A tap on an icon sends SliderIconPressed to the icon. Its RotationPressIcon knows
			// the icon's index and the wheel.
			Add<RotationPressIcon>(icon, new { m_RotationIconIndex = i, m_RotationGUI = wheel });
			Button(icon, icon, "SliderIconPressed");
		}
		// The info array is stored only after the loop has filled it.
		Set(wheel, "m_RotationInfo", icons);

		int n = Bass3Define.CourseNum;
		GameObject[] locks = new GameObject[n];
		Text[] stars = new Text[n], clears = new Text[n], missions = new Text[n], totals = new Text[n], slashes = new Text[n];
		tk2dSprite[] starIcons = new tk2dSprite[n], frames = new tk2dSprite[n];
		// The course rows use the same swap of the first two slots as the stage select. Only the
		// first row, Blue Circle, is given the wheel to open.
		for (int i = 0; i < n; i++)
		{
			GameObject course = Child("Course" + i, list);
			Add<BoxCollider>(course);
			Add<StageSelectIcon>(course, new { mStageSelectIndex = i == 0 ? 1 : i == 1 ? 0 : i, m_CurrentStageSelectGUI = list, m_MissionGUI = gui,
				m_RotationMissionGUI = i == 0 ? circle : null });
			Button(course, course, "PressedStageSelectIcon");
			locks[i] = Child("Lock", course);
			stars[i] = Label("Stars", course); clears[i] = Label("Clears", course); missions[i] = Label("Missions", course);
			totals[i] = Label("TotalClear", course); slashes[i] = Label("Slash", course);
			starIcons[i] = Sprite("Star", course); frames[i] = Sprite("Frame", course);
		}
		// MissionStageSelectGUI gets one entry a row in each array: lock, star count, clear count,
		// mission count, the totals, sprites and slash.
		Add<MissionStageSelectGUI>(list, new { m_LockGUI = locks, mStarNum = stars, mTotalClearNum = clears, mMissionNum = missions,
			mTotalClear = totals, mStar = starIcons, mFream = frames, mSlash = slashes, m_LookCoinNum = new Text[0] });

		GameObject boat = Object("PlayerBoat");
		Add<MeshRenderer>(boat);
		GameObject boats = Object("BoatManager");
		Add<BoatManager>(boats, new { m_Boat = Add<Boat>(boat) });
		GameObject angler = Child("Player", boat);
		Add<Player>(angler);
		GameObject players = Object("PlayerManager");
		Add<PlayerManager>(players);
		GameObject camera = Object("MenuCamera");
		GameObject boatCamera = Child("BoatCamera", camera, false);
		Transform[] views = new Transform[n];
		for (int i = 0; i < n; i++) views[i] = Child("View" + i, camera).transform;
		// SettingGUI is wired to the boat, the angler, the menu camera with one view a course, the
		// title sprites for each mode and the hidden coin-bonus window. The coin label the fact
		// reads is its "Coin" child.
		Add<SettingGUI>(settings, new { m_CoinNumText = Label("Coin", settings), m_CategoryGUI = new GameObject[0], m_3DRotationGUI = wheels,
			m_MissionGUI = window, m_ConditionSelectGUI = Object("ConditionSelectGUI"), m_MissionTitleSprite = Child("MissionTitle", settings),
			m_FreeTitleSprite = Child("FreeTitle", settings), m_TournamentTitleSprite = Child("TournamentTitle", settings), m_CategoryIcon = new tk2dSprite[0],
			m_SettingMenuTransTbl = Add<SettingMenuTransTbl>(settings, new { m_SettingMenuTransTbl = new SettingMenuTransTbl.SettingMenuTrans[n] }),
			m_MainCamera = camera, m_Main3DCamera = Add<Camera>(camera), m_Boat3DCamera = Add<Camera>(boatCamera), m_BoatCamera = boatCamera,
			m_Boat = boat, m_Player = angler, m_StageBoatTrans = new Transform[0], m_StageCameraTrans = views, m_SettingCategory = new GameObject[0],
			m_LoadeSceneHideBoxCollider = Add<BoxCollider>(settings), m_PurchaseIcon = Sprite("PurchaseIcon", settings), m_ScrollBar = new RectTransform[0],
			m_CoinBonusGUI = Child("CoinBonus", settings, false), m_CoinBonusButton = Child("CoinBonusButton", settings), m_UPGradeButton = Child("UpgradeButton", settings) });
		GameObject touch = Object("TouchManager");
		Add<TouchManager>(touch);
		// The course list and the wheels are switched on only after the boat, managers, camera and
		// touch manager are active.
		StandInEngine.ActivateScene(boat, boats, players, camera, touch);
		list.SetActive(true);
		wheels.SetActive(true);
		return gui;
	}

	/// <summary>
	/// The names' order is the order of the expected arrays in the mission fact: time zone, season,
	/// weather, water, start, end, keeper size.
	/// </summary>
	static string[] MissionTexts(MissionGUI gui)
	{
		string[] names = { "TimeZone", "Season", "Weather", "WaterTemp", "Start", "End", "KeeperSize" };
		string[] texts = new string[names.Length];
		for (int i = 0; i < names.Length; i++) texts[i] = gui.transform.Find(names[i]).GetComponent<Text>().text;
		return texts;
	}

	[Fact]
	public void TheMissionPickedOnTheWheelIsTheOneThatStartsAndLockedOnesCannot()
	{
		GameManager game = MainMenu(Missions());
		OnSceneLoaded("Demo", BuildDemo);
		// The Game scene gets the basics and a Player. The fact reads the player's equipped lure
		// after the demo is skipped.
		OnSceneLoaded("Game", () => { GameObject[] basics = SceneBasics(); GameObject angler = Object("Player"); Add<Player>(angler); StandInEngine.ActivateScene(basics[0], basics[1], angler); });
		// The texture is registered at "boat/boat_03". Assert.Same later checks that the demo
		// boat's material uses this very object.
		Texture2D boatArt = new Texture2D(1, 1) { name = "boat_03" };
		Resources.Register("boat/boat_03", boatArt);
		game.PlayerData.setEquipBoat(BoatManager.BoatType.Boat03);
		game.AddPlayerMoney(1500);
		// Only missions 0, 1 and 2 of Blue Circle are released, so mission 3 shows a lock.
		for (int i = 0; i < 3; i++) game.setCourseRelease(GameManager.CourseType.CircleLake, i);
		// Stars 2 + 1 = 3 from 2 cleared missions give the row "3", "2", "20".
		game.setStarNum(GameManager.CourseType.CircleLake, 0, 2);
		game.setStarNum(GameManager.CourseType.CircleLake, 1, 1);
		game.GameStatus = GameManager.GameStatusNum.Mission;	// as GameGUIManager.TouchMission
		GameObject list, settings; RotationGUI wheel;
		MissionGUI gui = MissionSelect(out list, out wheel, out settings);
		StandInEngine.Frame();

		// Blue Circle (shown first) has 3 stars from 2 of its 20 missions; Thunder is locked at level 1.
		Transform circleRow = list.transform.Find("Course0");
		Assert.Equal(new[] { "3", "2", "20" }, new[] { TextOf(circleRow.Find("Stars")), TextOf(circleRow.Find("Clears")), TextOf(circleRow.Find("Missions")) });
		Assert.False(circleRow.Find("Lock").gameObject.activeSelf);
		Assert.True(list.transform.Find("Course1/Lock").gameObject.activeSelf);

		// Pressing the Blue Circle row hides the list and opens the mission window with course
		// CircleLake and mission 0.
		circleRow.GetComponent<tk2dButton>().Press();
		StandInEngine.Frame();
		Assert.False(list.activeSelf);
		Assert.True(gui.gameObject.activeSelf);
		Assert.Equal(GameManager.CourseType.CircleLake, game.getCourseType());
		Assert.Equal(0, game.MissionNum);
		// Mission 0's values are all 0 and its hours 6:00–9:00. Its keeper size of 0 gives the
		// seventh label something other than a "cm" text.
		Assert.Equal(new[] { "早朝", "春", "晴れ", "高め", "6:00", "9:00", "全て" }, MissionTexts(gui));
		Transform icons = wheel.transform;
		// Mission 1 has one star, so Star0 is on and Star1 is off. Mission 2 is uncleared, so its
		// stars are hidden, its coins show 100 × 3 = 300 and it has no lock. Mission 3 is
		// unreleased and shows one.
		Assert.Equal("e_star_on", icons.Find("Mission1/Star0").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("e_star_off", icons.Find("Mission1/Star1").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(icons.Find("Mission2/Star0").gameObject.activeSelf);
		Assert.Equal("300", TextOf(icons.Find("Mission2/CoinNum")));
		Assert.False(icons.Find("Mission2/Lock").gameObject.activeSelf);
		Assert.True(icons.Find("Mission3/Lock").gameObject.activeSelf);

		// Two taps on the icon right of the centre turn the wheel to mission 2, a third to the locked mission 3.
		icons.Find("Mission1").GetComponent<tk2dButton>().Press();
		// A second of frames after each tap lets the wheel finish turning before the next.
		StandInEngine.RunSeconds(1f);
		icons.Find("Mission2").GetComponent<tk2dButton>().Press();
		StandInEngine.RunSeconds(1f);
		Assert.Equal(2, game.MissionNum);
		// Mission 2's row turns into these texts, with a keeper of 20 + 2 = 22 cm.
		Assert.Equal(new[] { "昼", "秋", "雨", "低め", "8:00", "11:00", "22cm以上" }, MissionTexts(gui));
		// castingRestriction −1 hides the cast-limit label. The Middle restriction fills the lure
		// label, and the go-fishing lock stays hidden because mission 2 is released.
		Assert.False(gui.transform.Find("CastLimit").gameObject.activeSelf);
		Assert.Equal("ミドルのみ", TextOf(gui.transform.Find("LureLimit")));
		Assert.False(gui.transform.Find("LockGoFishing").gameObject.activeSelf);
		icons.Find("Mission3").GetComponent<tk2dButton>().Press();
		StandInEngine.RunSeconds(1f);
		Assert.Equal(3, game.MissionNum);
		// Mission 3's limit of 30 shows. Because it is not released, the go-fishing lock covers
		// the button until the wheel turns back to mission 2.
		Assert.Equal("30回まで", TextOf(gui.transform.Find("CastLimit")));
		Assert.True(gui.transform.Find("LockGoFishing").gameObject.activeSelf);
		icons.Find("Mission2").GetComponent<tk2dButton>().Press();
		StandInEngine.RunSeconds(1f);
		Assert.Equal(2, game.MissionNum);
		Assert.False(gui.transform.Find("LockGoFishing").gameObject.activeSelf);

		// The settings show the coins; go fishing plays the demo with the player's boat, then the game with mission 2's lure.
		gui.SendMessage("OpenSettingGUI");
		Assert.True(settings.activeSelf);
		Assert.False(gui.gameObject.activeSelf);
		StandInEngine.Frame();
		Assert.Equal("1500", TextOf(settings.transform.Find("Coin")));
		// PressFishingGo loads Demo, whose Boat0 takes the registered texture. Mission 2 of Blue
		// Circle is marked as played, and the course is kept as the previous course.
		settings.SendMessage("PressFishingGo");
		Assert.True(LoadedScene("Demo"));
		StandInEngine.Frame();
		Assert.Same(boatArt, GameObject.Find("DemoAnimeParent/Boat0").GetComponent<MeshRenderer>().material.mainTexture);
		Assert.True(game.getOncePlay(GameManager.CourseType.CircleLake, 2));
		Assert.Equal(GameManager.CourseType.CircleLake, game.getPreCourseType());
		GameObject.Find("DemoMenu/SkipButton").GetComponent<tk2dButton>().Press();
		Assert.True(LoadedScene("Game"));
		// The player's private equipped-lure field is read by reflection. The fact expects the
		// lure used under mission 2's Middle restriction.
		Assert.Equal(BassLure.LureType.SuspendMinnow, (BassLure.LureType)Get(UnityEngine.Object.FindObjectOfType<Player>(), "mCurrentEquipBassLure"));
		NoExceptions();
	}

	[Fact]
	public void TheSliderBringsATappedIconToTheCentreAndItsBarFitsTheScreen()
	{
		Game();
		// Screen.width is shared by every fact, so its value is kept and restored in the finally
		// block, even when an assert fails.
		int width = Screen.width;
		try
		{
			Screen.width = 1152;	// 1.2 times the 960 the layout was made for
			GameObject root = Object("SlideSelectionGUI");
			// Ten icons sit at x = 0, 100, …, 900, each starting at the index equal to its place.
			SlideSelectionGUI.SliderInfo[] infos = new SlideSelectionGUI.SliderInfo[10];
			for (int i = 0; i < infos.Length; i++)
			{
				infos[i].m_SliderGUI = Child("Icon" + i, root);
				infos[i].m_SliderGUI.transform.position = new Vector3(i * 100f, 0f, 0f);
				infos[i].mCurrentIndex = i;
			}
			SlideSelectionGUI slider = Add<SlideSelectionGUI>(root, new { m_SliderInfo = infos, m_GUICamera = Add<Camera>(root) });
			for (int i = 0; i < infos.Length; i++)
			{
				Add<SliderIconPress>(infos[i].m_SliderGUI, new { m_SliderIconIndex = i, m_SlideSelectionGUI = slider });
				Button(infos[i].m_SliderGUI, infos[i].m_SliderGUI, "SliderIconPressed");
			}
			// The bar is 400 wide at x 100. SliderAutoScale scales by 1152 / 960 = 1.2, giving 480
			// and 120, while the handle's width of 20 stays.
			GameObject bar = Child("Bar", root);
			RectTransform rect = Add<RectTransform>(bar);
			rect.localPosition = new Vector3(100f, 50f, 0f);
			rect.sizeDelta = new Vector2(400f, 20f);
			RectTransform handle = Add<RectTransform>(Child("Handle", bar));
			Add<SliderAutoScale>(bar, new { m_HandleRectTrans = handle });
			GameObject touch = Object("TouchManager");
			Add<TouchManager>(touch);
			StandInEngine.ActivateScene(root, touch);
			StandInEngine.Frame();
			Assert.Equal(480f, rect.sizeDelta.x, 3);
			Assert.Equal(120f, rect.localPosition.x, 3);
			Assert.Equal(20f, handle.sizeDelta.x);
			// Icon 5 starts hidden. Once the slider has moved two places, icon 4 is expected to
			// show.
			Assert.False(infos[5].m_SliderGUI.activeSelf);

			// The icon two to the right comes to the centre in two moves, the one left of the centre in one.
			infos[2].m_SliderGUI.GetComponent<tk2dButton>().Press();
			StandInEngine.RunSeconds(1f);
			// Icon 2 ends at index 0 and x 0, the place icon 0 started from.
			SlideSelectionGUI.SliderInfo[] now = slider.getSliderInfo();
			Assert.Equal(0, now[2].mCurrentIndex);
			Assert.Equal(0f, infos[2].m_SliderGUI.transform.position.x, 3);
			Assert.True(infos[4].m_SliderGUI.activeSelf);
			// A tap on icon 1, one to the left of the centre, brings it to index 0 and pushes icon
			// 2 back to 1.
			infos[1].m_SliderGUI.GetComponent<tk2dButton>().Press();
			StandInEngine.RunSeconds(1f);
			Assert.Equal(0, now[1].mCurrentIndex);
			Assert.Equal(1, now[2].mCurrentIndex);
			NoExceptions();
		}
		finally
		{
			Screen.width = width;
		}
	}

	// ---- Mission results ----
	// Mission 4 is a VS mission against the course's two anglers: most fish wins; 3 stars from 3 fish ahead, 2 from 2.
	static MissionInfoTbl.MissionInfo[] VsMissions()
	{
		// The row list copies Missions and replaces only row 4. Three stars need a lead of
		// checkStarTime0 = 3 fish and two stars a lead of checkStarTime1 = 2.
		MissionInfoTbl.MissionInfo[] rows = Missions();
		rows[4] = new MissionInfoTbl.MissionInfo { missionType = GameManager.MissionType.VS_Mission, conditionType = GameManager.ConditionType.VS_FishNum,
			targetFishName = FishManager.FishType.Any, startTimeHour = 6, endTimeHour = 9, checkStarTime0 = 3, checkStarTime1 = 2, CoinNum = 500,
			lureTypeRestriction = GameManager.LureConditionType.ALL, castingRestriction = -1,
			npcDataNum = new[] { new GameManager.NPCInformation { npcActorNum = 0 }, new GameManager.NPCInformation { npcActorNum = 1 } } };
		return rows;
	}

	// The game scene's anglers (the player, the course's NPC table and catches), its clock and its fish.
	internal static void Anglers()
	{
		// One NPC table serves all six course slots. NPC 0 has face 3 and clothes 4, NPC 1 has
		// face 5 and clothes 6, and the tables show these as icon_character003 and
		// icon_character005.
		GameObject tables = Object("NPCInfoTblManager");
		NPCInfoTbl table = Add<NPCInfoTbl>(tables, new { m_NPCInfo = new[] {
			new NPCInfoTbl.NPCInfo { NpcNamePass = "common/npc_name_00", npcFaceNumber = 3, npcClothesNumber = 4 },
			new NPCInfoTbl.NPCInfo { NpcNamePass = "common/npc_name_01", npcFaceNumber = 5, npcClothesNumber = 6 } } });
		Add<NPCInfoTblManager>(tables, new { m_npcInfoTbl = new[] { table, table, table, table, table, table } });
		GameObject npcs = Object("NPCManager");
		Add<NPCManager>(npcs);
		GameObject players = Object("PlayerManager");
		Add<PlayerManager>(players);
		Add<Player>(Child("Player", players));
		GameObject flow = Object("StageFlow");
		Add<StageFlow>(flow);
		GameObject fish = Object("FishManager");
		// The FishManager is disabled at once, so its per-frame update does not run during the
		// facts.
		Add<FishManager>(fish).enabled = false;
		StandInEngine.ActivateScene(tables, npcs, players, flow, fish);
	}

	/// <summary>
	/// npc −1 stands for the player and 0 or 1 for an NPC. Weights rise by one gram a fish, so the
	/// fish of one call all differ.
	/// </summary>
	static void Catch(int npc, int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (npc < 0) Singleton<PlayerManager>.Instance.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.LargeMouthBass, weight = 500f + i, length = 35f, smallOrMore = true, designationKind = true });
			else Singleton<NPCManager>.Instance.SetGetFish(npc, new NPCManager.NPCGetFishList { fishType = FishManager.FishType.LargeMouthBass, weight = 400f + i, length = 30f });
		}
	}

	// The VS table: a row an angler with name, face, clothes, the numbers and the result mark.
	internal static BattleMissionLogGUI BattleLog()
	{
		GameObject root = Object("BattleMissionLogGUI");
		GameObject[] rows = new GameObject[3], results = new GameObject[3];
		// texts[k][i] is column k of row i. The names array's order matches the fields below: [0]
		// is the name and [3] is TypeC, where the VS fact reads the fish count.
		Text[][] texts = new Text[9][];
		string[] names = { "Name", "TypeA", "TypeB", "TypeC", "UnitA", "UnitB", "UnitC", "Index1", "Unit1" };
		tk2dSprite[] lines = new tk2dSprite[3], faces = new tk2dSprite[3], clothes = new tk2dSprite[3], shareStars = new tk2dSprite[3];
		for (int k = 0; k < names.Length; k++) texts[k] = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			rows[i] = Child("Rank" + i, root, false);
			for (int k = 0; k < names.Length; k++) texts[k][i] = Label(names[k], rows[i]);
			results[i] = Child("Result", rows[i], false);
			lines[i] = Sprite("Line", rows[i]); faces[i] = Sprite("Face", rows[i]); clothes[i] = Sprite("Clothes", rows[i]);
			shareStars[i] = Sprite("ShareStar" + i, root);
		}
		return Add<BattleMissionLogGUI>(root, new { m_BoatMoveGUI = Object("BoatMoveGUI"), m_CastingGUI = Object("CastingGUI"),
			m_AnotherWindowCamera = Object("AnotherWindowCamera"), m_CastingCamera = Object("CastingCamera"), m_OkButton = Child("OK", root),
			m_QuitButton = Child("Quit", root), m_BackButton = Child("Back", root), m_HideGameObject = new GameObject[0], m_HideResultGUI = new GameObject[0],
			m_RankFrame = rows, m_DescriptionText = Setter("Description", root), m_RankingFrame = lines, m_NameText = texts[0], m_Index0_TypeA = texts[1],
			m_Index0_TypeB = texts[2], m_Index0_TypeC = texts[3], m_UnitIndex0_TypeA = texts[4], m_UnitIndex0_TypeB = texts[5], m_UnitIndex0_TypeC = texts[6],
			m_Index1 = texts[7], m_UnitIndex1 = texts[8], m_Result = results, m_CategoryText0 = Setter("Category0", root), m_CategoryText1 = Setter("Category1", root),
			m_FaceTexture = faces, m_ClothesTexture = clothes, mShareButton = Child("Share", root), mShareMissionClear = Child("ShareClear", root), mShareMissionClearStar = shareStars });
	}

	// The mission-clear show: the "clear" sign scaling in, three stars turning one after another, the first-clear bonus, OK.
	internal static MissionClearAnime MissionClear(BattleMissionLogGUI log)
	{
		// The clear sign's scale animation calls ScaleAnimeEnd on the root. Each star's turn calls
		// StarRotationChange00, 01 or 02. The stars start inactive with e_star_off and OK starts
		// hidden, so the facts wait for OK to know the show has ended.
		GameObject root = Object("MissionClearAnime");
		GameObject filter = Child("Filter", root, false);
		Add<MeshRenderer>(filter);
		tk2dSprite sign = Sprite("MissionClear", root);
		Add<ScaleBouncingAnimation>(sign.gameObject, new { lastScale = Vector2.one, scalingTime = 0.3f, targetObject = root, methodName = "ScaleAnimeEnd" });
		Add<SpriteAlphaBouncingAnimation>(sign.gameObject, new { sprite = sign, lastAlpha = 1f, scalingTime = 0.3f });
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i] = Child("Star" + i, root, false);
			Add<tk2dSprite>(stars[i]).SetSprite("e_star_off");
			Add<RotationBouncingAnimation>(stars[i], new { rotationTime = 0.25f, rotationVector = new Vector3(0f, 450f, 0f), targetObject = root, methodName = "StarRotationChange0" + i });
		}
		GameObject ok = Child("OK", root, false);
		Button(ok, root, "TouchOkButton");
		MissionClearAnime anime = Add<MissionClearAnime>(root, new { filter = filter, mMissionClear = sign, mMissionStar = stars, mWaitTime = 0.5f, mStartWaitTime = 0.1f,
			m_BattleMissionLogGUI = log, m_LandingGUI = Object("LandingGUI"), mShareButton = Child("Share", root), mOkButton = ok, mShareLogo = Child("ShareLogo", root),
			mTimeParent = Object("TimeParent"), mShareMissionClear = Child("ShareClear", root), mShareMissionClearStar = new[] { Sprite("S0", root), Sprite("S1", root), Sprite("S2", root) },
			mFastClearBonus = new[] { Child("FirstClearBonus", root) }, mCoinNum = Label("BonusCoin", root) });
		// The root is activated only after every field is set, and activation starts the show.
		root.SetActive(true);
		return anime;
	}

	static string[] Row(BattleMissionLogGUI log, int i)
	{
		Transform row = log.transform.Find("Rank" + i);
		// Row returns three values: the name, the TypeC count and the face sprite.
		return new[] { TextOf(row.Find("Name")), TextOf(row.Find("TypeC")), row.Find("Face").GetComponent<tk2dSprite>().CurrentSprite.name };
	}

	[Fact]
	public void AWonVsMissionGivesStarsPointsTheNextMissionFirstClearCoinsAndTheTable()
	{
		GameManager game = Game();
		MissionTables(game, VsMissions());
		game.GameStatus = GameManager.GameStatusNum.Mission;
		game.setCourseType(GameManager.CourseType.CircleLake);
		// Missions 0 to 4 are released, so the fact can see 5 unlock after the clear and 6 stay
		// locked.
		for (int i = 0; i <= 4; i++) game.setCourseRelease(GameManager.CourseType.CircleLake, i);
		game.MissionNum = 4;
		// MissionNum must be set before SetmissionInfo, which is given no index.
		game.SetmissionInfo();
		game.PlayerName = "Taro";
		Anglers();
		// The player lands 4 fish, NPC 0 lands 2 and NPC 1 lands 1.
		Catch(-1, 4);
		Catch(0, 2);
		Catch(1, 1);
		StandInEngine.Frame();
		Assert.True(game.UpdateMissionRanking());	// as MissionManager at the end of the mission

		BattleMissionLogGUI log = BattleLog();
		MissionClearAnime anime = MissionClear(log);
		Transform ok = anime.transform.Find("OK");
		// The show runs until OK appears, with a limit of 300.
		Assert.True(StandInEngine.RunUntil(() => ok.gameObject.activeSelf, 300));
		// The lead of 4 − 2 = 2 meets checkStarTime1 but not checkStarTime0 (3), so two stars turn
		// on. The star count is kept as 2.
		Assert.Equal(new[] { "e_star_on", "e_star_on", "e_star_off" }, new[] { "Star0", "Star1", "Star2" }.Select(n => anime.transform.Find(n).GetComponent<tk2dSprite>().CurrentSprite.name));
		Assert.Equal(2, game.getStarNum(GameManager.CourseType.CircleLake, 4));
		// The first clear gives 22 points and one clear, and it releases mission 5 only.
		Assert.Equal(new[] { 22, 1 }, new[] { game.GetMissionTotalPoint(), game.GetMissionTotalClear() });
		Assert.True(game.isCourseRelease(GameManager.CourseType.CircleLake, 5));
		Assert.False(game.isCourseRelease(GameManager.CourseType.CircleLake, 6));
		Assert.Equal(6, game.ClearMissionNum);	// the mission window of the menu says "mission 6 is open"
		// The first-clear bonus shows the mission's 500 coins, but none are paid until OK is
		// pressed.
		Assert.True(anime.transform.Find("FirstClearBonus").gameObject.activeSelf);
		Assert.Equal("500", TextOf(anime.transform.Find("BonusCoin")));
		Assert.Equal(0, game.PlayerMoney);

		ok.GetComponent<tk2dButton>().Press();
		// OK pays the 500, closes the show and opens the table.
		Assert.Equal(500, game.PlayerMoney);
		Assert.False(anime.gameObject.activeSelf);
		Assert.True(log.gameObject.activeSelf);
		// Rows are ordered by catch: the player with face icon_character000, then Ken with face 3,
		// then Joe with face 5. The result mark appears on the player's row only.
		Assert.Equal(new[] { "Taro", "4", "icon_character000" }, Row(log, 0));
		Assert.Equal(new[] { "ケン", "2", "icon_character003" }, Row(log, 1));
		Assert.Equal(new[] { "ジョー", "1", "icon_character005" }, Row(log, 2));
		Assert.True(log.transform.Find("Rank0/Result").gameObject.activeSelf);
		Assert.False(log.transform.Find("Rank1/Result").gameObject.activeSelf);
		Assert.Equal("匹数", TextOf(log.transform.Find("Category0")));
		Assert.True(log.transform.Find("Share").gameObject.activeSelf);

		// Won again by one fish: one star, the two kept; the points count again, the coins and the unlock do not.
		log.gameObject.SetActive(false);
		// Ken now has 3 against the player's 4, a lead of 1, so Star1 stays off (one star). The
		// stored count stays at the earlier 2.
		Catch(0, 1);
		Assert.True(game.UpdateMissionRanking());
		anime = MissionClear(log);
		ok = anime.transform.Find("OK");
		Assert.True(StandInEngine.RunUntil(() => ok.gameObject.activeSelf, 300));
		Assert.Equal("e_star_off", anime.transform.Find("Star1").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(2, game.getStarNum(GameManager.CourseType.CircleLake, 4));
		// Points rise to 34 (22 + 12) and clears to 2.
		Assert.Equal(new[] { 34, 2 }, new[] { game.GetMissionTotalPoint(), game.GetMissionTotalClear() });
		// No bonus shows, the money stays 500 and mission 6 stays locked.
		Assert.False(anime.transform.Find("FirstClearBonus").gameObject.activeSelf);
		ok.GetComponent<tk2dButton>().Press();
		Assert.Equal(500, game.PlayerMoney);
		Assert.False(game.isCourseRelease(GameManager.CourseType.CircleLake, 6));
		NoExceptions();
	}

	[Fact]
	public void ALostVsMissionShowsTheTableWithThePlayerBehindAndGivesNothing()
	{
		GameManager game = Game();
		MissionTables(game, VsMissions());
		game.GameStatus = GameManager.GameStatusNum.Mission;
		game.setCourseType(GameManager.CourseType.CircleLake);
		game.MissionNum = 4;
		game.SetmissionInfo();
		game.PlayerName = "Taro";
		Anglers();
		// Ken's 3 fish beat the player's 1, so UpdateMissionRanking returns false.
		Catch(-1, 1);
		Catch(0, 3);
		StandInEngine.Frame();
		Assert.False(game.UpdateMissionRanking());

		// The "failed" sign falls in, turns, and after a while the table opens.
		BattleMissionLogGUI log = BattleLog();
		GameObject root = Object("MissionFailedGUI");
		GameObject filter = Child("Filter", root, false);
		Add<MeshRenderer>(filter);
		GameObject sign = Child("Failed", root);
		// The fall animation calls StartRotation on the root and the turn calls EndRotation. After
		// mInScreenWaitTime the table opens.
		Add<MissionFailedGUIMove>(root, new { mInScreenWaitTime = 0.5f, filter = filter, m_BattleMissionLogGUI = log,
			mFallBouncingAnimeStart = Add<FallBouncingAnimation>(sign, new { targetPositions = new[] { Vector2.zero }, moveTimes = new[] { 0.3f }, targetObject = root, methodName = "StartRotation" }),
			mAutoScalePosStart = Add<AutoScalePosition>(sign),
			mFallBouncingAnimeRotation = Add<RotationBouncingAnimation>(sign, new { rotationTime = 0.3f, rotationVector = new Vector3(0f, 360f, 0f), targetObject = root, methodName = "EndRotation" }) });
		root.SetActive(true);
		// The fact waits until the table shows, then expects the failed window to be closed.
		Assert.True(StandInEngine.RunUntil(() => log.gameObject.activeSelf, 300));
		Assert.False(root.activeSelf);
		// Ken leads with 3 and the player follows with 1. The result mark is on the player's row,
		// row 1, as it was on row 0 in the win. Share stays hidden.
		Assert.Equal(new[] { "ケン", "3", "icon_character003" }, Row(log, 0));
		Assert.Equal(new[] { "Taro", "1", "icon_character000" }, Row(log, 1));
		Assert.True(log.transform.Find("Rank1/Result").gameObject.activeSelf);
		Assert.False(log.transform.Find("Share").gameObject.activeSelf);
		// No stars and no coins are given for a loss.
		Assert.Equal(0, game.getStarNum(GameManager.CourseType.CircleLake, 4));
		Assert.Equal(0, game.PlayerMoney);
		NoExceptions();
	}

	// The three-row ranking shown while a VS mission is fished, and the catch icon beside it.
	static MissionMoveGUI LiveRanking()
	{
		GameObject root = Object("MissionMoveGUI");
		GameObject[] rows = new GameObject[3], counts = new GameObject[3], weights = new GameObject[3], lengths = new GameObject[3], ranks = new GameObject[3];
		Text[] weightUnits = new Text[3], lengthUnits = new Text[3];
		tk2dSprite[] faces = new tk2dSprite[3], clothes = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// Each row starts hidden and falls in with its FallBouncingAnimation. Its Canvas holds
			// the name, the fish count (under a hidden FishNum group), weight, length, rank and
			// avatar sprites.
			rows[i] = Child("Row" + i, root, false);
			Add<AutoScalePosition>(rows[i]);
			Add<FallBouncingAnimation>(rows[i], new { targetPositions = new[] { Vector2.zero }, moveTimes = new[] { 0.2f }, targetObject = root });
			GameObject canvas = Child("Canvas", rows[i]);
			Setter("missionRankerName", canvas);
			GameObject fishNum = Child("FishNum", canvas, false);
			Child("missionRankerFish", fishNum); Child("missionRankerFishX", fishNum);
			counts[i] = Label("missionRankerFishNum", fishNum).gameObject;
			weights[i] = Label("Weight", canvas).gameObject; lengths[i] = Label("Length", canvas).gameObject;
			weightUnits[i] = Label("WeightUnit", canvas); lengthUnits[i] = Label("LengthUnit", canvas);
			ranks[i] = Sprite("Rank", canvas).gameObject; faces[i] = Sprite("Face", canvas); clothes[i] = Sprite("Clothes", canvas);
		}
		GameObject icon = Object("NpcGetFishIconGUI");
		Add<NpcGetFishIconGUI>(icon, new { animationIcon = Sprite("Anime", icon), sizeIcon = Sprite("Size", icon) });
		MissionMoveGUI gui = Add<MissionMoveGUI>(root, new { m_MissionMove = rows, m_MissionDisplayFishNum = counts, m_MissionDisplayWeight = weights,
			m_MissionDisplayWeightUnit = weightUnits, m_MissionDisplayLength = lengths, m_MissionDisplayRank = ranks, m_MissionDisplayLengthUnit = lengthUnits,
			m_HideTexture = new MeshRenderer[0], m_HideText = new Text[0], mFaceTexture = faces, mClothesTexture = clothes });
		StandInEngine.ActivateScene(root, icon);
		return gui;
	}

	static string[] Live(MissionMoveGUI gui, int row)
	{
		// Live returns three values from one row's Canvas: name, fish count and rank sprite.
		Transform canvas = gui.transform.Find("Row" + row + "/Canvas");
		return new[] { TextOf(canvas.Find("missionRankerName")), TextOf(canvas.Find("FishNum/missionRankerFishNum")), canvas.Find("Rank").GetComponent<tk2dSprite>().CurrentSprite.name };
	}

	[Fact]
	public void TheLiveRankingOfAVsMissionFollowsTheCatches()
	{
		GameManager game = Game();
		MissionTables(game, VsMissions());
		game.GameStatus = GameManager.GameStatusNum.Mission;
		game.setCourseType(GameManager.CourseType.CircleLake);
		game.MissionNum = 4;
		game.SetmissionInfo();
		game.PlayerName = "Taro";
		// InitRanking is called before the anglers and the ranking window are built.
		game.InitRanking();
		Anglers();
		MissionMoveGUI gui = LiveRanking();
		StandInEngine.Frame();
		// Rows stay in a fixed order: the player in row 0, Ken in row 1 and Joe, face 5, in row 2.
		Assert.Equal("Taro", Live(gui, 0)[0]);
		Assert.Equal("ケン", Live(gui, 1)[0]);
		Assert.Equal("icon_character005", gui.transform.Find("Row2/Canvas/Face").GetComponent<tk2dSprite>().CurrentSprite.name);

		// Ken lands two fish to the player's one and goes ahead; then the player lands three more and is first.
		Catch(-1, 1);
		Catch(0, 2);
		// After each UpdateFlag, two seconds of frames let the rows refresh.
		gui.UpdateFlag();	// as NpcGetFishIconGUI after an angler's catch
		StandInEngine.RunSeconds(2f);
		// The rows keep their places while the rank sprites change: the player with 1 fish is
		// num_b_2 and Ken with 2 is num_b_1.
		Assert.Equal(new[] { "Taro", "1", "num_b_2" }, Live(gui, 0));
		Assert.Equal(new[] { "ケン", "2", "num_b_1" }, Live(gui, 1));
		// Three more fish give the player 4 and first place. Joe, with no catch, is third.
		Catch(-1, 3);
		gui.UpdateFlag();
		StandInEngine.RunSeconds(2f);
		Assert.Equal(new[] { "Taro", "4", "num_b_1" }, Live(gui, 0));
		Assert.Equal(new[] { "ケン", "2", "num_b_2" }, Live(gui, 1));
		Assert.Equal(new[] { "ジョー", "0", "num_b_3" }, Live(gui, 2));
		NoExceptions();
	}

	[Fact]
	public void ASoloMissionShowsItsTargetProgressAndCastsLeftAndALevelUpItsLevel()
	{
		GameManager game = Game();
		MissionInfoTbl.MissionInfo[] missions = Missions();
		// Row 1 becomes a solo mission: 5 largemouths of at least 300 g within 10 casts, with no
		// NPCs.
		missions[1] = new MissionInfoTbl.MissionInfo { missionType = GameManager.MissionType.Solo_Mission, conditionType = GameManager.ConditionType.Solo_FishNum,
			targetFishName = FishManager.FishType.LargeMouthBass, necessaryFishNum = 5, necessaryFishWeight = 300, castingRestriction = 10, npcDataNum = new GameManager.NPCInformation[0] };
		MissionTables(game, missions);
		game.GameStatus = GameManager.GameStatusNum.Mission;
		game.MissionNum = 1;
		game.SetmissionInfo();
		Anglers();
		GameObject root = Object("SoloMissionGUI");
		GameObject count = Child("FishNum", root, false), casts = Child("CastingNum", root, false);
		GameObject[] others = { Child("FishKindNum", root, false), Child("TotalWeight", root, false), Child("OverWeight", root, false) };
		Add<SoloMissionGUI>(root, new { mFishNum = count, mFishNumNow = Label("Now", count), mFishNumNecessary = Label("Necessary", count),
			mFishNumKind = Setter("Kind", count), mFishNumIcon = Sprite("Icon", count), mFishKindNum = others[0], mTotalWeight = others[1], mOverWeight = others[2],
			mCastingNum = casts, mCastingNumResidue = Label("Residue", casts) });
		root.SetActive(true);
		// After a frame only the fish-count group shows, reading 0 of 5 with 10 casts left. The
		// icon is the largemouth's.
		StandInEngine.Frame();
		Assert.True(count.activeSelf);
		Assert.DoesNotContain(others, o => o.activeSelf);
		Assert.Equal(new[] { "0", "5", "10" }, new[] { "FishNum/Now", "FishNum/Necessary", "CastingNum/Residue" }.Select(n => TextOf(root.transform.Find(n))));
		Assert.Equal("fish_icon_lb_00", root.transform.Find("FishNum/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);

		// Two largemouths over 300 g count; a smallmouth and a small largemouth do not.
		PlayerManager player = Singleton<PlayerManager>.Instance;
		// 800 g and 450 g count, 200 g is under 300 and the smallmouth is the wrong kind, so the
		// count is 2.
		foreach (float grams in new[] { 800f, 450f, 200f })
			player.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.LargeMouthBass, weight = grams, length = 35f, smallOrMore = true, designationKind = true });
		player.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.SmallMouthBass, weight = 900f, length = 35f, smallOrMore = true, designationKind = true });
		// Four casts are set on the player, leaving 10 − 4 = 6.
		Set(player.Player, "mCastingNum", 4);
		Singleton<SoloMissionGUI>.Instance.UpdateScore();	// as LandingGUI after a catch
		Assert.Equal(new[] { "2", "6" }, new[] { "FishNum/Now", "CastingNum/Residue" }.Select(n => TextOf(root.transform.Find(n))));

		// The level-up sign at the end of the landing.
		game.PlayerLV = 4;
		GameObject levelUp = Object("LevelUpGUI");
		Animator pop = Add<Animator>(levelUp);
		Add<LevelUpGUI>(levelUp, new { mLevelText = Label("Level", levelUp), mAnimator = pop });
		levelUp.SetActive(true);
		Assert.Equal("Lv 4", TextOf(levelUp.transform.Find("Level")));
		Assert.True(pop.GetCurrentAnimatorStateInfo(0).IsName("PopAnimation"));
		NoExceptions();
	}

	// ---- Tournament ----
	// The server's time row: the event started the given number of days ago (the game counts in Japan time).
	internal static void ServerDay(int day)
	{
		// The time row is written in class "TimeManager_Google" with the flags the game reads set
		// to zero or false.
		NCMB.NCMBObject time = new NCMB.NCMBObject("TimeManager_Google");
		time["version"] = 0; time["forcedVersion"] = 0; time["eventState"] = 0; time["purchaseEndFlag"] = false; time["coinPresent"] = 0;
		// UtcNow + 9 hours is Japan time. Going back day days and one more hour puts the start
		// just over day whole days ago; for example, 23 gives EventCourseDay 23.
		time["startDate"] = System.DateTime.UtcNow.AddHours(9).AddDays(-day).AddHours(-1).ToString("yyyy/MM/dd HH:mm");
		// The last and release dates are far in the future.
		time["lastDate"] = time["releaseData"] = "2099/01/01 00:00";
		time.SaveAsync();
		StandInEngine.Frame();
	}

	// A player's row in a tournament's ranking: sort = week * FishNumIndexSort + weight * 100.
	internal static void Ranker(int tournament, string name, int week, float grams, int face)
	{
		// The row goes into class "TournamentData" + number, with the body index one above the
		// face index.
		NCMB.NCMBObject row = new NCMB.NCMBObject("TournamentData" + tournament);
		row["PlayerName"] = name; row["avatarFace"] = face; row["avatarBody"] = face + 1;
		// Week 2 at 3000 g gives 2 × FishNumIndexSort + 300000. Grams × 100 keeps two decimals, so
		// a score of 260000 later shows as "2600.00".
		row["sort"] = week * Bass3Define.FishNumIndexSort + (long)(grams * 100f);
		row.SaveAsync();
		StandInEngine.Frame();
	}

	// The tournament window of the main menu, the list of past tournaments, the reward window and the
	// window that asks to take a waiting reward.
	internal static TournamentGUI Tournament(GameManager game, out TournamentPastIndexGUI past, out TournamentInformationWindowGUI ask, out GameObject reward)
	{
		GameObject menu = Singleton<GameGUIManager>.Instance.gameObject;
		// The DirectionGUI is put into GameGUIManager's private mDirectionGUI before the
		// tournament window opens.
		Set(Singleton<GameGUIManager>.Instance, "mDirectionGUI", Add<DirectionGUI>(Child("DirectionGUI", menu, false)));
		// There are 29 identical days: summer, cloudy, morning, normal water, from 7:00 to 10:30.
		TournamentConditionInfoTbl.TournamentConditionInfo[] days = new TournamentConditionInfoTbl.TournamentConditionInfo[29];
		for (int i = 0; i < days.Length; i++)
			days[i] = new TournamentConditionInfoTbl.TournamentConditionInfo { startTimeHour = 7, endTimeHour = 10, endTimeMinute = 30,
				season = GameManager.Season.Summer, weather = GameManager.Weather.Cloudiness, time = GameManager.TimeZone.Morning, waterTemperature = GameManager.WaterTemperatureType.Common };
		// Every tournament is at LakeAcer on total weight, with any fish, any lure and a 30 cm
		// keeper. Only tournament 9 is set to SouthWetland.
		TournamentDataTbl.TournamentData[] tournaments = new TournamentDataTbl.TournamentData[Bass3Define.TournamentNum];
		for (int i = 0; i < tournaments.Length; i++)
			tournaments[i] = new TournamentDataTbl.TournamentData { course = GameManager.CourseType.LakeAcer, condition = GameManager.TournamentConditionType.TotalWeight,
				target = FishManager.FishType.Any, lureCondition = GameManager.LureConditionType.ALL, KeeperSize_cm = 30f };
		tournaments[9].course = GameManager.CourseType.SouthWetland;
		// Both tables go into the GameManager's private fields as one-element arrays.
		Set(game, "m_TournamentConditionInfo", new[] { Add<TournamentConditionInfoTbl>(Child("ConditionTbl", game.gameObject), new { m_TournamentConditionInfo = days }) });
		Set(game, "m_TournamentDataTbl", new[] { Add<TournamentDataTbl>(Child("TournamentTbl", game.gameObject), new { m_TournamentData = tournaments }) });

		GameObject window = Child("TournamentGUI", menu, false);
		// The past list's own list starts hidden, and so do the reward window and its filter.
		GameObject pastRoot = Child("TournamentPastIndexGUI", menu);
		GameObject pastList = Child("List", pastRoot, false);
		reward = Child("RewardWindow", menu, false);
		GameObject rewardFilter = Child("Filter", menu, false);
		Add<MeshRenderer>(rewardFilter);
		RewardWindowGUI rewards = Add<RewardWindowGUI>(Child("RewardWindowGUI", menu), new { mFilter = rewardFilter, mParent = reward,
			mDescription00 = Label("Text0", reward), mDescription01 = Label("Text1", reward), mDescription02 = Label("Text2", reward), mRank = Label("Rank", reward),
			mReward = Label("Coins", reward), mTrophyIcon = Sprite("Trophy", reward), mShareButton = Child("Share", reward), mShareLogo = Child("ShareLogo", reward), mOkButton = Child("OK", reward) });
		// Each past tournament has an icon sprite and a reward icon that marks a waiting reward.
		tk2dSprite[] icons = new tk2dSprite[Bass3Define.PastTournamentNum], rewardIcons = new tk2dSprite[icons.Length];
		for (int i = 0; i < icons.Length; i++) { icons[i] = Sprite("Tournament" + i, pastList); rewardIcons[i] = Sprite("Reward" + i, pastList); }
		Text[] names = new Text[3];
		tk2dSprite[] faces = new tk2dSprite[3], clothes = new tk2dSprite[3], numbers = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) { names[i] = Label("TopName" + i, window); faces[i] = Sprite("TopFace" + i, window); clothes[i] = Sprite("TopClothes" + i, window); numbers[i] = Sprite("TopNum" + i, window); }
		FreeFishingInitTransTbl.FreeFishingInitTrans[] starts = new FreeFishingInitTransTbl.FreeFishingInitTrans[Bass3Define.CourseNum];
		GameObject prizes = Child("RewardConfirmationGUI", window, false);
		// Five labels show the prize coins for the ranks.
		Add<RewardConfirmationGUI>(prizes, new { m_CoinNum = Enumerable.Range(0, 5).Select(i => Label("Coin" + i, prizes)).ToArray() });
		// The window looks up a "MainMenuGUI" child under the menu object, so that child must
		// exist in the loaded scene.
		TournamentGUI gui = Add<TournamentGUI>(window, new { m_TournamentGUI = Child("Window", window), m_MainMenuGUI = menu.transform.Find("MainMenuGUI").gameObject,
			m_RewardConfirmationGUI = prizes, m_TournamentEndTime = Label("EndTime", window), m_TournamentIcon = Sprite("Icon", window),
			m_TournamentGameStartTime = Label("Start", window), m_TournamentGameEndTime = Label("End", window), m_TimeZoneText = Setter("TimeZone", window),
			m_SeasonText = Setter("Season", window), m_WeatherText = Setter("Weather", window), m_WaterTemperatureText = Setter("WaterTemp", window),
			m_Description00 = Setter("Description0", window), m_Description01 = Setter("Description1", window), m_StageIcon = Sprite("StageIcon", window),
			m_StageName = Setter("StageName", window), m_TopRankerFace = faces, m_TopRankerName = names, m_PlayerRank = Label("Rank", window), m_PlayerRecord = Label("Record", window),
			m_PlayerRecordKind = Setter("RecordKind", window), m_PlayerRecordUnit = Setter("RecordUnit", window), m_TournamentEndText = Setter("EndText", window),
			m_FreeFishingTransInfoTbl = Add<FreeFishingInitTransTbl>(window, new { m_FreeFishingTransInfo = starts }), mBackButton = Add<tk2dButton>(Child("Back", window)),
			mGoFishingButton = Sprite("GoFishing", window), m_SettingGUI = Child("SettingGUI", menu, false), m_ItemPurchaseGUI = Child("ItemPurchaseGUI", menu, false),
			mRewardWindowGUI = rewards, mTopRankerNum = numbers, m_TopRankerClothes = clothes, m_PlayerRankUnit = Label("RankUnit", window), m_KeeperSize = Label("KeeperSize", window),
			m_PlayerRecordTotalWeight = Setter("RecordTotalWeight", window), m_KeeperSizeUnit = Setter("KeeperSizeUnit", window) });
		past = Add<TournamentPastIndexGUI>(pastRoot, new { mParent = pastList, mTournamentIcon = icons, mRewardIcon = rewardIcons, mTournamentGUI = gui });
		// The window and the past list refer to each other, so the second link is set only after
		// both exist.
		Set(gui, "mTournamentPastIndexGUI", past);
		GameObject askRoot = Child("TournamentInformationWindowGUI", menu);
		GameObject askFilter = Child("Filter", askRoot, false);
		Add<MeshRenderer>(askFilter);
		// The ask window is given the tournament window and the past list.
		ask = Add<TournamentInformationWindowGUI>(askRoot, new { mFilter = askFilter, mParent = Child("Window", askRoot, false), mTournamentGUI = gui, mTournamentPastIndexGUI = past });
		return gui;
	}

	[Fact]
	public void TodaysTournamentShowsItsConditionsTheTopThreeAndOwnRankAndAPastRewardIsClaimedOnce()
	{
		ServerDay(23);	// week 2, tournament 3 today
		// Three rows for tournament 3 this week: Aki with 3000 g and Ben and Cho tied at 2500. The
		// 9000 g row is from week 1 and is expected to stay out of the top three.
		Ranker(3, "Aki", 2, 3000f, 1);
		Ranker(3, "Ben", 2, 2500f, 2);
		Ranker(3, "Cho", 2, 2500f, 3);
		Ranker(3, "Old", 1, 9000f, 4);	// last week's
		// Yesterday's tournament 2 has Dan at 2000 g and Eve at 1800 g.
		Ranker(2, "Dan", 2, 2000f, 5);
		Ranker(2, "Eve", 2, 1800f, 6);
		GameManager game = MainMenu(Missions());
		// GetNiftyTime reads the time row. The fact waits until the day count reaches 23.
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		Assert.True(StandInEngine.RunUntil(() => Singleton<NCMBEventManager>.Instance.EventCourseDay == 23, 100));
		// Today the player has 2600 g in tournament 3. Yesterday the player had 1500 g in
		// tournament 2, which is flagged as entered with the reward not taken.
		game.setTournamentRankingScoreIndex(3, 2 * Bass3Define.FishNumIndexSort + 260000);	// today: 2600 g
		game.PlayerData.setTournamentParticipationIndex(3, 2);
		game.setTournamentRankingScoreIndex(2, 2 * Bass3Define.FishNumIndexSort + 150000);	// yesterday: 1500 g, reward not taken
		game.PlayerData.setTournamentParticipationIndex(2, 2);
		game.PlayerData.setTournamentParticipationFlag(2, true);
		TournamentPastIndexGUI past; TournamentInformationWindowGUI ask; GameObject reward;
		TournamentGUI gui = Tournament(game, out past, out ask, out reward);

		gui.openTournamentGUI(false);	// the tournament icon of the main menu
		StandInEngine.RunSeconds(1f);
		Transform w = gui.transform;
		Assert.Equal(GameManager.GameStatusNum.Tournament, game.GameStatus);
		Assert.Equal("tournaments_img03_jp", w.Find("Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		// The conditions come from the day table, the stage from LakeAcer and the keeper size from
		// the tournament row.
		Assert.Equal(new[] { "07:00", "10:30", "夏", "くもり", "普通", "レイクエイサー", "30" },
			new[] { "Start", "End", "Season", "Weather", "WaterTemp", "StageName", "KeeperSize" }.Select(n => TextOf(w.Find(n))));
		Assert.Equal("tournaments_stage_lake_c", w.Find("StageIcon").GetComponent<tk2dSprite>().CurrentSprite.name);
		// The top three are Aki, Ben and Cho, in that order. Ben and Cho tie, so both show
		// num_b_2.
		Assert.Equal(new[] { "Aki", "Ben", "Cho" }, names(w));
		Assert.Equal(new[] { "num_b_1", "num_b_2", "num_b_2" }, new[] { 0, 1, 2 }.Select(i => w.Find("TopNum" + i).GetComponent<tk2dSprite>().CurrentSprite.name));
		// Ben's face value of 2 becomes icon_character002.
		Assert.Equal("icon_character002", w.Find("TopFace1").GetComponent<tk2dSprite>().CurrentSprite.name);
		// 2600 g lies between Aki's 3000 and Ben's 2500, so the player is 2nd.
		Assert.Equal(new[] { "2", "位", "2600.00" }, new[] { TextOf(w.Find("Rank")), TextOf(w.Find("RankUnit")), TextOf(w.Find("Record")) });
		gui.SendMessage("openRewardConfirmationGUI");	// the prizes button
		// The five prize labels are expected to read ×1000, ×500, ×300, ×100 and ×50.
		Assert.Equal(new[] { "×1000", "×500", "×300", "×100", "×50" }, Enumerable.Range(0, 5).Select(i => TextOf(w.Find("RewardConfirmationGUI/Coin" + i))));

		// The past list shows yesterday's tournament with its waiting reward; taking it gives a gold trophy and 500 coins for 3rd place.
		past.OpenTournamentPastIndex();
		Transform list = past.transform.Find("List");
		// The first past entry is tournament 2, with its waiting-reward icon showing. The second
		// has none.
		Assert.Equal("tournaments_main_img02_jp", list.Find("Tournament0").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(list.Find("Reward0").gameObject.activeSelf);
		Assert.False(list.Find("Reward1").gameObject.activeSelf);
		ask.TouchYesButton();
		// 1500 g is behind 2000 and 1800, so the player is 3rd. The fact expects 500 coins and a
		// gold trophy, and the waiting icon goes away.
		StandInEngine.RunSeconds(1f);
		Assert.True(reward.activeSelf);
		Assert.Equal(new[] { "3位", "×500", "トーナメント3で上位入賞しました！" }, new[] { "Rank", "Coins", "Text1" }.Select(n => TextOf(reward.transform.Find(n))));
		Assert.Equal("trophy_icon_m_gold", reward.transform.Find("Trophy").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(500, game.PlayerMoney);
		Assert.Equal(1, game.getGoldTrophyNum(2));
		Assert.False(list.Find("Reward0").gameObject.activeSelf);

		// Asked again, there is nothing left to take.
		reward.SetActive(false);
		ask.TouchYesButton();
		StandInEngine.RunSeconds(1f);
		Assert.False(reward.activeSelf);
		Assert.Equal(500, game.PlayerMoney);
		Assert.Equal(1, game.getGoldTrophyNum(2));

		// Four days back, in the week before, the south wetland's tournament 9 was held on the north wetland, and shows so.
		past.OpenTournamentPastIndex();
		// The fourth past entry is expected to show tournament 9 with course NorthWetland, though
		// its table row says SouthWetland.
		past.SendMessage("OpenPastRanking3");
		StandInEngine.RunSeconds(1f);
		Assert.Equal(GameManager.CourseType.NorthWetland, game.GetTournamentData.course);
		Assert.Equal("tournaments_stage_north_c", w.Find("StageIcon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("ノースウェットランド", TextOf(w.Find("StageName")));
		NoExceptions();
	}

	/// <summary>
	/// The helper reads the three TopName labels in row order.
	/// </summary>
	static string[] names(Transform w) { return new[] { 0, 1, 2 }.Select(i => TextOf(w.Find("TopName" + i))).ToArray(); }

	// ---- Events ----
	// The event table: the coin race (9) and the fish count (5) with their rank and personal rewards.
	static EventInfoTable EventTable(GameObject parent)
	{
		// Every event gets the coin-race values: rank rewards 1000 down to 50, personal goals 0,
		// 1000, 3000 and 5000 paying 100, 300 and 500, and message type "0".
		EventInfoTable.EventInfo[] events = new EventInfoTable.EventInfo[Bass3Define.EventNum];
		for (int i = 0; i < events.Length; i++)
			events[i] = new EventInfoTable.EventInfo { rankReward = new[] { 1000, 500, 300, 100, 50 }, personalGoalNum = new[] { 0, 1000, 3000, 5000 },
				personalReward = new[] { 100, 300, 500 }, unitText = new[] { "枚", " coins" }, goalMessageType = "0" };
		// Event 5, the fish count, gets its own values: rank rewards 800 down to 30, goals 0, 10,
		// 30 and 50 paying 50, 150 and 300, and message type "1".
		events[5] = new EventInfoTable.EventInfo { rankReward = new[] { 800, 400, 200, 80, 30 }, personalGoalNum = new[] { 0, 10, 30, 50 },
			personalReward = new[] { 50, 150, 300 }, unitText = new[] { "匹", " fish" }, goalMessageType = "1" };
		return Add<EventInfoTable>(Child("EventInfoTable", parent), new { m_EventInfo = events });
	}

	static GameObject Messages(GameObject parent)
	{
		// Two hidden message groups each hold a Num label. The goal message type picks
		// MessageType0_JP or MessageType1_JP.
		GameObject messages = Child("MessageType", parent);
		foreach (string name in new[] { "MessageType0_JP", "MessageType1_JP" }) Label("Num", Child(name, messages, false));
		return messages;
	}

	static void EventRow(int eventType, string name, double record)
	{
		// The class name comes from NiftyEventClassName by event number. RankingData holds the raw
		// record.
		NCMB.NCMBObject row = new NCMB.NCMBObject(Bass3Define.NiftyEventClassName[eventType]);
		row["PlayerName"] = name;
		row["RankingData"] = record;
		row.SaveAsync();
		StandInEngine.Frame();
	}

	[Fact]
	public void TheEventShowsGoalProgressAndRankAndLastWeeksRewardIsClaimedOnce()
	{
		ServerDay(23);	// the coin race this week, the fish count last week
		// Records are kept times 1e6, so 2000e6 is 2000 coins and 50e6 is 50 fish.
		EventRow(9, "Aki", 2000e6); EventRow(9, "Ben", 1500e6); EventRow(9, "Cho", 800e6);
		EventRow(5, "Dan", 50e6);
		GameManager game = Game();
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		Assert.True(StandInEngine.RunUntil(() => Singleton<NCMBEventManager>.Instance.EventCourseDay == 23, 100));
		// Day 23 makes the coin race (9) the current event and the fish count (5) the old one.
		Assert.Equal(GameManager.EventType.AcquisitionCoinRace, game.CurrentEvent);
		Assert.Equal(GameManager.EventType.CumulativeNumAnimals, game.CurrentEventOld);
		game.setEventIndexData(9, 1200e6);	// 1200 coins this week, as SendEventData keeps it
		game.setEventIndexData(5, 35e6);	// 35 fish last week
		game.setEventRewardFlag(5, 1);		// took part, reward not taken
		// Setting the player's own row ids lets those rows be told apart from the others.
		game.NiftyCloudData.EventDataId[9] = "own9";
		game.NiftyCloudData.EventDataId[5] = "own5";

		GameObject root = Object("EventRoot");
		EventInfoTable table = EventTable(root);
		GameObject menu = Child("MainMenuGUI", root);
		GameObject windowRoot = Child("EventRewardWindowGUI", root, false);
		GameObject rewardParent = Child("Window", windowRoot, false);
		GameObject filter = Child("Filter", windowRoot, false);
		Add<MeshRenderer>(filter);
		// Both table fields of the reward window point at the same table.
		EventRewardWindowGUI rewardWindow = Add<EventRewardWindowGUI>(windowRoot, new { mFilter = filter, mParent = rewardParent, mRank = Label("Rank", rewardParent),
			mReward = Label("RankReward", rewardParent), m_EventInfoTable = table, mOneReward = Label("PersonalReward", rewardParent), m_EventInfoTbl = table,
			m_PersonalGoalText = Label("Goal", rewardParent), mShareButton = Child("Share", rewardParent), mShareLogo = Child("ShareLogo", rewardParent), mOkButton = Child("OK", rewardParent) });
		GameObject confirmRoot = Child("EventRewardConfirmation", root, false);
		Text[] rankRewards = new Text[5], personalRewards = new Text[3], personalGoals = new Text[3];
		for (int i = 0; i < 5; i++) rankRewards[i] = Label("Rank" + i, confirmRoot);
		for (int i = 0; i < 3; i++) { personalRewards[i] = Label("Personal" + i, confirmRoot); personalGoals[i] = Label("Goal" + i, confirmRoot); }
		EventRewardConfirmation confirmation = Add<EventRewardConfirmation>(confirmRoot, new { m_EventInfoTable = table, m_RankReward = Child("RankList", confirmRoot),
			m_PersonalReward = Child("PersonalList", confirmRoot), m_RankRewardNum = rankRewards, m_PersonalRewardNum = personalRewards, m_PersonalGoalNum = personalGoals,
			m_RankButton = Sprite("RankButton", confirmRoot), m_PersonalButton = Sprite("PersonalButton", confirmRoot), m_ContentRectTrans = Add<RectTransform>(Child("Content", confirmRoot)),
			m_RewardDescription = Setter("Description", confirmRoot), m_RankPersonalReward = Sprite("Title", confirmRoot) });

		GameObject oldRoot = Child("OldEventGUI", root, false);
		// The old-event window has the same parts as the current one, without the remaining time.
		OldEventGUI old = Add<OldEventGUI>(oldRoot, new { m_EventInfoTbl = table, m_EventRewardConfirmation = confirmation, m_OldGUI = Child("Window", oldRoot, false),
			m_MainMenuGUI = menu, m_PersonalGoalText = Label("Goal", oldRoot), m_MessageType = Messages(oldRoot), m_BingoGUI = Child("Bingo", oldRoot, false),
			mEventIcon = Sprite("Icon", oldRoot), mDescription = Setter("Description", oldRoot), mFishCount = Setter("FishCount", oldRoot), mFishNum = Label("FishNum", oldRoot),
			mRankNum = Label("RankNum", oldRoot), mEventRewardWindowGUI = rewardWindow, m_NowEventGUI = Child("Now", oldRoot, false), m_EventInfoTable = table,
			mBackButton = Add<tk2dButton>(Child("Back", oldRoot)), mAllClearText = Label("AllClear", oldRoot), m_BingoButton = Sprite("BingoButton", oldRoot) });
		GameObject eventRoot = Child("EventGUI", root, false);
		// The current event window holds the old-event window and its root, so it can open them.
		EventGUI gui = Add<EventGUI>(eventRoot, new { m_EventInfoTbl = table, m_EventRewardConfirmation = confirmation, m_EventGUI = Child("Window", eventRoot, false),
			m_MainMenuGUI = menu, m_PersonalGoalText = Label("Goal", eventRoot), m_MessageType = Messages(eventRoot), m_BingoGUI = Child("Bingo", eventRoot, false),
			mRemaining = Child("Remaining", eventRoot), mRemainingTime = Label("RemainingTime", eventRoot), mEventIcon = Sprite("Icon", eventRoot),
			mDescription = Setter("Description", eventRoot), mFishCount = Setter("FishCount", eventRoot), mFishNum = Label("FishNum", eventRoot), mRankNum = Label("RankNum", eventRoot),
			m_OldEventGUI = old, m_OldGUI = oldRoot, mCoinIcon = Sprite("CoinIcon", eventRoot), m_EventInfoTable = table, mAllClearText = Label("AllClear", eventRoot),
			m_BingoButton = Sprite("BingoButton", eventRoot), mRemainingPos = new float[2], mRemainingPosTime = new float[2], mOldEventButton = Child("OldEventButton", eventRoot) });
		GameObject askRoot = Child("EventInformationGUI", root);
		GameObject askFilter = Child("Filter", askRoot, false);
		Add<MeshRenderer>(askFilter);
		// The ask window is given the old-event window and the main menu.
		EventInformationGUI ask = Add<EventInformationGUI>(askRoot, new { mFilter = askFilter, mParent = Child("Window", askRoot, false), mOldEventGUI = old, m_MainMenuGUI = menu });
		StandInEngine.ActivateScene(root);

		// This week's event: the goal above the coins gathered, what is missing to it, and the rank among the four.
		gui.openEventGUI();	// the event icon of the main menu
		StandInEngine.RunSeconds(1f);
		Transform e = eventRoot.transform;
		Assert.True(e.Find("Window").gameObject.activeSelf);
		Assert.False(menu.activeSelf);
		Assert.Equal(GameManager.GameStatusNum.Event, game.GameStatus);
		// For 1200 coins, the next goal above 1200 among 0, 1000, 3000 and 5000 is 3000, so 3000 −
		// 1200 = 1800 is missing. Aki 2000, Ben 1500, the player 1200 and Cho 800 put the player
		// 3rd.
		Assert.Equal(new[] { "コインを3000集めよう！", "1800", "1200", "3位" },
			new[] { "Goal", "MessageType/MessageType0_JP/Num", "FishNum", "RankNum" }.Select(n => TextOf(e.Find(n))));
		Assert.Equal("event_l_img09_jp", e.Find("Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		eventRoot.SendMessage("OpenEventRewardConfirmation");
		// Goal0 shows 1000 and Goal2 shows 5000, so the three goal labels take goal entries 1 to 3
		// and skip the leading 0. Personal0 shows 100.
		Assert.Equal(new[] { "×1000", "×500", "×100", "1000枚", "5000枚" }, new[] { "Rank0", "Rank1", "Personal0", "Goal0", "Goal2" }.Select(n => TextOf(confirmRoot.transform.Find(n))));

		// Last week's fish count: 2nd place and 35 fish give 400 + 150 coins, once.
		ask.OpenWindow();
		// Three frames after opening and after Yes let the window and the reward settle.
		StandInEngine.Frames(3);
		ask.TouchYesButton();
		StandInEngine.Frames(3);
		Assert.True(rewardParent.activeSelf);
		// Dan's 50 fish put the player's 35 in 2nd place, paying rank reward 400. 35 passes goals
		// 10 and 30 but not 50, paying 150. 400 + 150 = 550.
		Assert.Equal(new[] { "2位", "×400", "×150", "魚を30匹釣ろう！" }, new[] { "Rank", "RankReward", "PersonalReward", "Goal" }.Select(n => TextOf(rewardParent.transform.Find(n))));
		Assert.Equal(550, game.PlayerMoney);
		Assert.Equal("2位", TextOf(oldRoot.transform.Find("RankNum")));
		// With the reward window closed and the old window hidden, asking again opens nothing and
		// the money stays 550.
		rewardWindow.closeRewardWindow();
		oldRoot.SetActive(false);
		ask.OpenWindow();
		StandInEngine.Frames(3);
		ask.TouchYesButton();
		StandInEngine.Frames(3);
		Assert.False(rewardParent.activeSelf);
		Assert.Equal(550, game.PlayerMoney);

		// Taking part in a week the server gives no place for (its answer fails): the personal coins, no rank reward.
		game.setEventRewardFlag(5, 1);
		oldRoot.SetActive(false);
		NCMB.NCMBStandIn.offline = true;
		try
		{
			ask.OpenWindow();
			StandInEngine.Frames(3);
			ask.TouchYesButton();
			StandInEngine.Frames(3);
		}
		finally { NCMB.NCMBStandIn.offline = false; }
		// Trim removes any spaces around the label text before the compare.
		Assert.Equal(new[] { "-", "×150" }, new[] { "RankReward", "PersonalReward" }.Select(n => TextOf(rewardParent.transform.Find(n)).Trim()));
		Assert.Equal(700, game.PlayerMoney);
		NoExceptions();
	}

	// The bingo card: nine cells (a fish, or a fish and its least size, with a frame that shows the hole) and eight lines.
	static EventBingoCardGUI BingoCard()
	{
		GameObject root = Object("EventBingoCardGUI");
		int n = Bass3Define.BingoMax;
		// Each of BingoMax cells has a fish-and-size layout, a fish-only layout and a frame. There
		// are BingoLineMax line marks.
		GameObject[] sized = new GameObject[n], plain = new GameObject[n], lines = new GameObject[Bass3Define.BingoLineMax];
		tk2dSprite[] sizedIcons = new tk2dSprite[n], sizeMarks = new tk2dSprite[n], plainIcons = new tk2dSprite[n], frames = new tk2dSprite[n];
		AutoTextSetter[] sizedNames = new AutoTextSetter[n], plainNames = new AutoTextSetter[n];
		for (int i = 0; i < n; i++)
		{
			GameObject cell = Child("Cell" + i, root);
			sized[i] = Child("FishAndSize", cell); sizedIcons[i] = Sprite("Icon", sized[i]); sizeMarks[i] = Sprite("Size", sized[i]); sizedNames[i] = Setter("Name", sized[i]);
			plain[i] = Child("Fish", cell); plainIcons[i] = Sprite("Icon", plain[i]); plainNames[i] = Setter("Name", plain[i]);
			frames[i] = Sprite("Frame", cell);
		}
		for (int i = 0; i < lines.Length; i++) lines[i] = Child("Line" + i, root);
		return Add<EventBingoCardGUI>(root, new { m_FishAndSizeDesignation = sized, m_FishAndSizeDesignationIcon = sizedIcons,
			m_FishAndSizeDesignationSizeOverIcon = sizeMarks, m_FishAndSizeDesignationAutoText = sizedNames, m_FishDesignation = plain, m_FishDesignationIcon = plainIcons,
			m_FishDesignationAutoText = plainNames, m_BingoFrame = frames, m_BingoLineNum = Sprite("LineNum", root), m_BingoLine = lines });
	}

	[Fact]
	public void ANewBingoCardIsMadeAndSavedAndShowsItsHolesAndLines()
	{
		GameManager game = Game();
		EventBingoCardGUI card = BingoCard();
		// A hole from the old card is set first. Making a new card is expected to clear it.
		game.setHoleBingo(4, true);	// a hole of the last card
		card.CreateRandomBingoCard();	// as GameGUIManager when the bingo event starts
		int n = Bass3Define.BingoMax;
		List<EventBingoCardGUI.BingoType> types = Enumerable.Range(0, n).Select(i => game.getBingoType(i)).ToList();
		// Dividing a type's value by 3 groups the types three to a fish. n distinct groups means
		// no fish appears in two cells.
		Assert.Equal(n, types.Select(t => (int)t / 3).Distinct().Count());
		// The largemouth's only cell is its Big variant, and no cell uses a fish after Snakehead.
		Assert.Equal(new[] { EventBingoCardGUI.BingoType.LargeMouthBass_Big }, types.Where(t => (int)t / 3 == (int)FishManager.FishType.LargeMouthBass));
		Assert.DoesNotContain(types, t => (int)t / 3 > (int)FishManager.FishType.Snakehead);
		Assert.False(game.getHoleBingo(4));

		// The card comes back after a restart; holes in the top row make one line.
		StandInEngine.Reset();
		game = Game();
		Assert.Equal(types, Enumerable.Range(0, n).Select(i => game.getBingoType(i)));
		// Holes in cells 0, 1 and 2 fill the top row. Cell 4 is one more hole.
		for (int i = 0; i < 3; i++) game.setHoleBingo(i, true);
		game.setHoleBingo(4, true);
		card = BingoCard();
		card.gameObject.SetActive(true);
		Transform c = card.transform;
		// Cells 0 and 4 show the hole frame and cell 3 does not.
		Assert.Equal(new[] { "bingo_frame01_hole", "bingo_frame01", "bingo_frame01_hole" }, new[] { 0, 3, 4 }.Select(i => c.Find("Cell" + i + "/Frame").GetComponent<tk2dSprite>().CurrentSprite.name));
		Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 6 }.Select(i => c.Find("Line" + i).gameObject.activeSelf));
		Assert.Equal("num_b_1", c.Find("LineNum").GetComponent<tk2dSprite>().CurrentSprite.name);
		// The largemouth's cell uses the fish-and-size layout with the big mark and fish_icon_00.
		int lmb = types.IndexOf(EventBingoCardGUI.BingoType.LargeMouthBass_Big);
		Assert.True(c.Find("Cell" + lmb + "/FishAndSize").gameObject.activeSelf);
		Assert.Equal("bingo_size_big_jp", c.Find("Cell" + lmb + "/FishAndSize/Size").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("fish_icon_00", c.Find("Cell" + lmb + "/FishAndSize/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		NoExceptions();
	}

	// ---- Pre-game demo ----
	[Fact]
	public void TheDemoShowsTheCourseAndBoatAndSkipLoadsTheGameOrFromAPreviewTheMainMenu()
	{
		GameManager game = Game();
		MissionTables(game, new MissionInfoTbl.MissionInfo());
		OnSceneLoaded("Demo", BuildDemo);
		OnSceneLoaded("Game", () => StandInEngine.ActivateScene(SceneBasics()));	// the game scene's own objects are not this job's
		Texture2D boatArt = new Texture2D(1, 1) { name = "boat_02" };
		// The texture is registered at "boat/boat_02" so the demo boat can be checked for this
		// very object.
		Resources.Register("boat/boat_02", boatArt);
		game.PlayerData.setEquipBoat(BoatManager.BoatType.Boat02);
		game.GameStatus = GameManager.GameStatusNum.FreeFishing;
		game.setCourseType(GameManager.CourseType.LakeAcer);
		// LoadDemoScene runs with FreeFishing and LakeAcer set, and the handler builds the Demo
		// objects on load.
		game.LoadDemoScene();
		Assert.True(LoadedScene("Demo"));
		StandInEngine.Frame();

		GameObject[] courses = (GameObject[])Get(Singleton<StageParent>.Instance, "m_Stage");
		// Course 3 (LakeAcer) is the active stage. DemoAnimeParent sits at that course's first
		// anchor, (3, 0, 0).
		Assert.True(courses[3].activeSelf);
		Assert.False(courses[0].activeSelf);
		Assert.Equal(new Vector3(3f, 0f, 0f), GameObject.Find("DemoAnimeParent").transform.position);
		// The demo animator is expected in state Demo_NpcNum_00.
		Assert.True(GameObject.Find("DemoManager/DemoAnime").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Demo_NpcNum_00"));
		// Boat0 uses the equipped boat's texture. Only Boat0's body gets a face clone, and Boat1's
		// gets none.
		Assert.Same(boatArt, GameObject.Find("DemoAnimeParent/Boat0").GetComponent<MeshRenderer>().material.mainTexture);
		Assert.NotNull(GameObject.Find("DemoAnimeParent/Boat0/Body/bass3_pl_face00(Clone)"));
		Assert.Null(GameObject.Find("DemoAnimeParent/Boat1/Body/bass3_pl_face00(Clone)"));

		GameObject.Find("DemoMenu/SkipButton").GetComponent<tk2dButton>().Press();
		// The menu passes the check whether it was destroyed or only hidden.
		Assert.False(GameObject.Find("DemoMenu") != null && GameObject.Find("DemoMenu").activeSelf);
		Assert.True(LoadedScene("Game"));
		NoExceptions();

		// A preview has no skip: its end button goes back to the main menu.
		StandInEngine.Reset();
		game = Game();
		MissionTables(game, new MissionInfoTbl.MissionInfo());
		OnSceneLoaded("Demo", BuildDemo);
		// In Preview status the skip text is hidden and a skip press leaves the menu up with
		// DemoEnd false. Only the end button leads back to MainMenu.
		game.GameStatus = GameManager.GameStatusNum.Preview;
		game.LoadDemoScene();
		Assert.True(LoadedScene("Demo"));
		StandInEngine.RunSeconds(1f);
		GameObject menu = GameObject.Find("DemoMenu");
		Assert.False(menu.transform.Find("SkipText").gameObject.activeSelf);
		menu.transform.Find("SkipButton").GetComponent<tk2dButton>().Press();
		Assert.True(menu.activeSelf);
		Assert.False(Singleton<DemoManager>.Instance.DemoEnd);
		menu.transform.Find("EndButton").GetComponent<tk2dButton>().Press();
		Assert.True(LoadedScene("MainMenu"));
		NoExceptions();
	}
}
