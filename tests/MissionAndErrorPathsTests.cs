// Missions and connection errors, the parts before left uncovered: a solo mission's clear, the fish
// log's return to the main menu, and the error windows that send the player back from the game.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using C = CourseMissionEventTests;

public class MissionAndErrorPathsTests : SceneTest
{
	/// <summary>
	/// Filled by a handler that is registered once for the whole process. It collects the text of
	/// every LogType.Exception message, so each test must clear it before the part it checks.
	/// </summary>
	static readonly List<string> sExceptions = new List<string>();

	static MissionAndErrorPathsTests()
	{
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) sExceptions.Add(text); };
	}

	static void NoExceptions() { Assert.True(sExceptions.Count == 0, string.Join("\n", sExceptions)); }

	/// <summary>
	/// Cleared after C.Game() so that only exceptions from the test's own steps fail NoExceptions.
	/// </summary>
	static GameManager Game() { GameManager game = C.Game(); sExceptions.Clear(); return game; }

	// The Game scene's GUI manager as far as leaving the game needs it: the fish log (its LogGUI) with the
	// quit confirmation; the manager's own Start (pad, fade-in) is the fight's part and stays off here.
	static LogGUI GameGUI(out GameObject fishLog)
	{
		GameObject root = Object("InGameGUIManager");
		fishLog = C.Child("FishLogGUI", root);
		GameObject icons = C.Child("ItemIconGUI", root);
		ItemIconGUI itemIcons = Add<ItemIconGUI>(icons, new { m_ItemIcon = Enumerable.Range(0, Bass3Define.DrawItemCount).Select(i => C.Sprite("Icon" + i, icons)).ToArray() });
		// Left disabled, like the manager; only its icon array is needed here.
		itemIcons.enabled = false;	// the items in use (the fight's part)
		// Disabled so that its Start does not run; guiArray is empty and the fight GUI starts
		// inactive.
		Add<InGameGUIManager>(root, new { guiArray = new GUIBase[0], mFightGUI = C.Child("FightGUI", root, false), mItemIconGUI = itemIcons, m_LogGUI = fishLog }).enabled = false;
		// The confirmation starts hidden, and its "Yes" and "No" buttons are added only after
		// LogGUI is in place.
		GameObject confirm = C.Child("Confirmation", fishLog, false), quit = C.Child("Quit", fishLog);
		C.Button(quit, fishLog, "OpenConfirmationDialog");
		LogGUI log = Add<LogGUI>(fishLog, new { m_ConfirmationDialog = confirm, m_QuitBoxCollider = new[] { Add<BoxCollider>(quit) },
			m_ConfirmationDialogText = C.Setter("ConfirmationText", confirm) });
		C.Button(C.Child("Yes", confirm), fishLog, "MainMenuReturn");
		C.Button(C.Child("No", confirm), fishLog, "CloseConfirmationDialog");
		StandInEngine.ActivateScene(root);
		return log;
	}

	/// <summary>
	/// Waits until the MainMenu scene is active and its GameGUIManager exists. A timeout returns
	/// false, so the Assert fails instead of hanging.
	/// </summary>
	static bool InMainMenu() { return StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu" && Singleton<GameGUIManager>.IsCreateAlive, 600); }

	// ---- Missions: a solo mission's clear ----
	// Mission 1 of Circle Lake: 6:00 to 9:00 (180 game minutes), 3 stars with 120 minutes left, 2 with 60.
	[Fact]
	public void ASoloMissionClearGivesStarsByTheTimeLeftPointsTheNextMissionAndItsBonus()
	{
		GameManager game = Game();
		MissionInfoTbl.MissionInfo[] missions = C.Missions();
		missions[1] = new MissionInfoTbl.MissionInfo { missionType = GameManager.MissionType.Solo_Mission, conditionType = GameManager.ConditionType.Solo_FishNum,
			targetFishName = FishManager.FishType.LargeMouthBass, necessaryFishNum = 1, startTimeHour = 6, endTimeHour = 9, checkStarTime0 = 120, checkStarTime1 = 60,
			CoinNum = 200, castingRestriction = -1, npcDataNum = new GameManager.NPCInformation[0] };
		C.MissionTables(game, missions);
		game.GameStatus = GameManager.GameStatusNum.Mission;
		game.setCourseType(GameManager.CourseType.CircleLake);
		// Releasing missions 0 and 1 opens mission 1; the clear must then release 2 but not 3.
		game.setCourseRelease(GameManager.CourseType.CircleLake, 0);
		game.setCourseRelease(GameManager.CourseType.CircleLake, 1);
		game.MissionNum = 1;
		game.SetmissionInfo();
		C.Anglers();
		// At 70 game minutes, 180 - 70 = 110 minutes are left. That is under 120 but at least 60,
		// hence two stars lit and the third off.
		StandInEngine.RunSeconds(70f);	// a game minute a second: 110 minutes left

		MissionClearAnime anime = C.MissionClear(C.BattleLog());
		Transform ok = anime.transform.Find("OK");
		Assert.True(StandInEngine.RunUntil(() => ok.gameObject.activeSelf, 300));
		Assert.Equal(new[] { "e_star_on", "e_star_on", "e_star_off" }, new[] { "Star0", "Star1", "Star2" }.Select(n => anime.transform.Find(n).GetComponent<tk2dSprite>().CurrentSprite.name));
		Assert.Equal(2, game.getStarNum(GameManager.CourseType.CircleLake, 1));
		Assert.Equal(new[] { 20, 1 }, new[] { game.GetMissionTotalPoint(), game.GetMissionTotalClear() });
		Assert.True(game.isCourseRelease(GameManager.CourseType.CircleLake, 2));
		Assert.False(game.isCourseRelease(GameManager.CourseType.CircleLake, 3));
		Assert.Equal(3, game.ClearMissionNum);
		Assert.Equal("200", C.TextOf(anime.transform.Find("BonusCoin")));
		Assert.True(anime.transform.Find("Share").gameObject.activeSelf);	// a solo clear offers the share button
		// A cleared mission stops the time limit's timer.
		Assert.False(Singleton<StageFlow>.Instance.IsTimeTimer);
		NoExceptions();
	}

	// ---- Tournament: go fishing ----
	// Today's tournament 3 (Lake Acer, 7:00 to 10:30): the other players' rows are the replay anglers, the
	// player starts at one of the course's nine starting points, and the game's clock starts at 7:00.
	[Fact]
	public void GoFishingInTheTournamentTakesTheTopRankersAndItsStartThroughTheDemoToTheGame()
	{
		C.ServerDay(23);
		C.Ranker(3, "Aki", 2, 3000f, 1);
		C.Ranker(3, "Ben", 2, 2500f, 2);
		// Tournament 2's row must not show up: only Aki and Ben fill today's rows, and the third
		// is empty.
		C.Ranker(2, "Dan", 2, 9000f, 5);	// yesterday's tournament
		GameManager game = C.MainMenu(C.Missions());
		sExceptions.Clear();
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		// The event day has to arrive from the server before the tournament GUI opens, or it would
		// read the old day.
		Assert.True(StandInEngine.RunUntil(() => Singleton<NCMBEventManager>.Instance.EventCourseDay == 23, 100));
		TournamentPastIndexGUI past; TournamentInformationWindowGUI ask; GameObject reward;
		TournamentGUI gui = C.Tournament(game, out past, out ask, out reward);
		// Each course gets nine identical starts with x set to the course index. The tournament's
		// start position therefore shows which course's row was read: LakeAcer's index, checked
		// below.
		FreeFishingInitTransTbl.FreeFishingInitTrans[] starts = new FreeFishingInitTransTbl.FreeFishingInitTrans[Bass3Define.CourseNum];
		for (int i = 0; i < starts.Length; i++)
			starts[i] = new FreeFishingInitTransTbl.FreeFishingInitTrans { initPosition = Enumerable.Repeat(new Vector3(i, 0f, 20f), 9).ToArray(), initRotation = Enumerable.Repeat(new Vector3(0f, 90f, 0f), 9).ToArray() };
		Set(Get(gui, "m_FreeFishingTransInfoTbl"), "m_FreeFishingTransInfo", starts);
		gui.openTournamentGUI(false);
		StandInEngine.RunSeconds(1f);
		// Registered before GoFishingPress so that each scene is built as soon as it loads.
		C.OnSceneLoaded("Demo", () => {
			C.BuildDemo();	// and the faces the replay anglers wear
			foreach (DemoPlayer p in UnityEngine.Object.FindObjectsOfType<DemoPlayer>())
				Set(p, "m_NPCFaceModelTbl", Add<NPCFaceModelTbl>(p.gameObject, new { m_FaceModelTbl = Enumerable.Repeat(new NPCFaceModelTbl.FaceModelTbl { faceUseModel = "bass3_pl_face00" }, 8).ToArray() }));
		});
		C.OnSceneLoaded("Game", () => { GameObject[] basics = C.SceneBasics(); GameObject flow = Object("StageFlow"); Add<StageFlow>(flow); StandInEngine.ActivateScene(basics[0], basics[1], flow); });

		gui.GoFishingPress();	// the settings' go-fishing button in a tournament (SettingGUI.PressFishingGo)
		Assert.True(C.LoadedScene("Demo"));
		Assert.Equal(new[] { "Aki", "Ben", "" }, game.TournamentReplayDataNpc.Take(3).Select(r => r.PlayerName));
		Assert.Equal(new Vector3((int)GameManager.CourseType.LakeAcer, 0f, 20f), game.TournamentInitPos);
		Assert.Equal(GameManager.GameStatusNum.Tournament, game.GameStatus);
		StandInEngine.Frame();
		GameObject.Find("DemoMenu/SkipButton").GetComponent<tk2dButton>().Press();
		Assert.True(C.LoadedScene("Game"));
		StandInEngine.Frame();
		Assert.Equal(7, Bass3Define.TimesOfDay[Singleton<StageFlow>.Instance.getTimeIndex()]);
		NoExceptions();
	}

	// ---- Missions: the settings' boat and lure pages ----
	// The settings before going fishing: the item, boat and lure pages (their scroll bars and icons); the
	// boat page looks at the player's boat, dressed as the equipped boat, from the course's boat view.
	[Fact]
	public void TheSettingsBoatPageShowsTheEquippedBoatAndTheLurePageTurnsBackToTheAngler()
	{
		GameManager game = C.MainMenu(C.Missions());
		sExceptions.Clear();
		// Registered under the path for Boat02's art so that the PlayerBoat material can be
		// checked for this exact texture.
		Texture2D boatArt = new Texture2D(1, 1) { name = "boat_02" };
		Resources.Register("boat/boat_02", boatArt);
		game.PlayerData.setEquipBoat(BoatManager.BoatType.Boat02);
		game.GameStatus = GameManager.GameStatusNum.Mission;
		GameObject list, settings; RotationGUI wheel;
		MissionGUI gui = C.MissionSelect(out list, out wheel, out settings);
		SettingGUI setting = settings.GetComponent<SettingGUI>();
		string[] names = { "Item", "Boat", "Lure" };
		GameObject[] pages = names.Select(n => C.Child(n + "Page", settings, false)).ToArray();
		Set(setting, "m_SettingCategory", pages);
		Set(setting, "m_ScrollBar", pages.Select(p => Add<RectTransform>(C.Child("ScrollBar", p))).ToArray());
		Set(setting, "m_CategoryIcon", names.Select(n => C.Sprite(n + "Icon", settings)).ToArray());
		SettingMenuTransTbl.SettingMenuTrans[] views = new SettingMenuTransTbl.SettingMenuTrans[Bass3Define.CourseNum];
		// Each x is the course index, and y is 1 for the normal camera and 5 for the boat camera.
		// The asserted positions then pin both the course and which view was used.
		for (int i = 0; i < views.Length; i++) views[i] = new SettingMenuTransTbl.SettingMenuTrans { CameraNormalPos = new Vector3(i, 1f, 0f), CameraBoatPos = new Vector3(i, 5f, 0f) };
		Set(Get(setting, "m_SettingMenuTransTbl"), "m_SettingMenuTransTbl", views);
		StandInEngine.Frame();
		Transform camera = GameObject.Find("MenuCamera").transform, boatCamera = camera.Find("BoatCamera");
		string[] Icons() { return names.Select(n => settings.transform.Find(n + "Icon").GetComponent<tk2dSprite>().CurrentSprite.name).ToArray(); }

		list.transform.Find("Course0").GetComponent<tk2dButton>().Press();	// Circle Lake's missions
		StandInEngine.Frame();
		gui.SendMessage("OpenSettingGUI");
		StandInEngine.Frame();
		Assert.True(settings.activeSelf);
		// On opening, only the lure icon is on, although the lure page is index 2.
		Assert.Equal(new[] { "button_shop_item_off", "button_shop_boat_off", "button_shop_lure_on" }, Icons());	// the lure page comes first
		settings.SendMessage("OpenShopCategory1");
		StandInEngine.Frame();
		Assert.Equal(new[] { false, true, false }, pages.Select(p => p.activeSelf));
		Assert.Equal(new[] { "button_shop_item_off", "button_shop_boat_on", "button_shop_lure_off" }, Icons());
		Assert.True(boatCamera.gameObject.activeSelf);
		Assert.False(camera.gameObject.activeSelf);
		Assert.Equal(new Vector3((int)GameManager.CourseType.CircleLake, 5f, 0f), boatCamera.position);
		Assert.Same(boatArt, GameObject.Find("PlayerBoat").GetComponent<MeshRenderer>().material.mainTexture);
		// SettingViewNum follows the open category's index: 1 for the boat page, 2 for the lure
		// page.
		Assert.Equal(1, game.SettingViewNum);

		settings.SendMessage("OpenShopCategory2");
		StandInEngine.Frame();
		Assert.Equal(new[] { false, false, true }, pages.Select(p => p.activeSelf));
		Assert.True(camera.gameObject.activeSelf);
		Assert.False(boatCamera.gameObject.activeSelf);
		Assert.Equal(new Vector3((int)GameManager.CourseType.CircleLake, 1f, 0f), camera.position);
		Assert.Equal(2, game.SettingViewNum);
		NoExceptions();
	}

	// The game scene's GUI with its fish log, in a game of the given kind, one frame on.
	static GameObject GameWithFishLog(GameManager.GameStatusNum status)
	{
		// The game kind is set before the GUI is built so that the fish log starts in that mode.
		Game().GameStatus = status;
		GameObject fishLog;
		GameGUI(out fishLog);
		StandInEngine.Frame();
		return fishLog;
	}

	// ---- Missions: the fish log's quit button back to the main menu ----
	[Fact]
	public void TheLogsQuitButtonAsksAndYesReturnsToTheMainMenu()
	{
		GameObject fishLog = GameWithFishLog(GameManager.GameStatusNum.FreeFishing);
		Transform confirm = fishLog.transform.Find("Confirmation");
		fishLog.transform.Find("Quit").GetComponent<tk2dButton>().Press();
		Assert.True(confirm.gameObject.activeSelf);
		confirm.Find("No").GetComponent<tk2dButton>().Press();	// changed their mind: still in the game
		Assert.False(confirm.gameObject.activeSelf);
		// A second on, the active scene is still the starting one, so "No" started no load.
		StandInEngine.RunSeconds(1f);
		Assert.Equal("Title", SceneManager.GetActiveScene().name);

		fishLog.transform.Find("Quit").GetComponent<tk2dButton>().Press();
		confirm.Find("Yes").GetComponent<tk2dButton>().Press();
		Assert.False(confirm.gameObject.activeSelf);
		// After "Yes" the quit button's collider is off, so it cannot be pressed again while the
		// menu loads.
		Assert.False(fishLog.transform.Find("Quit").GetComponent<BoxCollider>().enabled);
		Assert.True(InMainMenu());
		NoExceptions();
	}

	// ---- Connection errors: the windows that end the game ----
	static NetworkErrorDialog Dialog()
	{
		NetworkErrorDialog dialog = (NetworkErrorDialog)Get(Singleton<NCMBEventManager>.Instance, "errorWindow");
		// Hidden first so that activeSelf afterwards shows only what OpenErrorWindow did.
		dialog.gameObject.SetActive(false);
		return dialog;
	}

	// Type 9 (the tournament is over) offers OK, which hides the log and goes back through LoadGameToTitle.
	[Fact]
	public void TheTournamentIsOverWindowsOkHidesTheLogAndReturnsToTheMainMenu()
	{
		GameObject fishLog = GameWithFishLog(GameManager.GameStatusNum.Tournament);
		NetworkErrorDialog dialog = Dialog();
		Singleton<NCMBEventManager>.Instance.OpenErrorWindow(9);
		Assert.True(dialog.gameObject.activeSelf);
		Assert.True(dialog.okButton.activeSelf);
		Assert.False(dialog.yesButton.activeSelf);
		dialog.okButton.GetComponent<tk2dButton>().Press();
		Assert.False(dialog.gameObject.activeSelf);
		Assert.False(fishLog.activeSelf);
		Assert.True(InMainMenu());
		NoExceptions();
	}

	// Type 13 (send the result again?) : "no" goes back to type 12; "yes" hides the log and loads the main menu.
	[Fact]
	public void TheResendWindowsYesHidesTheLogAndLoadsTheMainMenu()
	{
		GameObject fishLog = GameWithFishLog(GameManager.GameStatusNum.Tournament);
		NetworkErrorDialog dialog = Dialog();
		Singleton<NCMBEventManager>.Instance.OpenErrorWindow(13);
		Assert.True(dialog.yesButton.activeSelf && dialog.noButton.activeSelf);
		string text13 = dialog.m_MessageText.text;
		dialog.noButton.GetComponent<tk2dButton>().Press();
		// The same dialog object stays shown, now with window 12's message in place of 13's.
		Assert.True(dialog.gameObject.activeSelf);	// window 12 in its place
		Assert.NotEqual(text13, dialog.m_MessageText.text);
		Assert.True(fishLog.activeSelf);

		// Opened again because "No" left window 12 showing, not 13.
		Singleton<NCMBEventManager>.Instance.OpenErrorWindow(13);
		dialog.yesButton.GetComponent<tk2dButton>().Press();
		Assert.False(dialog.gameObject.activeSelf);
		Assert.False(fishLog.activeSelf);
		Assert.True(InMainMenu());
		NoExceptions();
	}
}
