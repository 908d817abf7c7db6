// Jobs of the first start (name, face, tutorial question), the restore on the title, the main menu hub,
// the daily login bonus and the presents, through the game's own code as the Title/MainMenu scenes hold it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FirstStartAndMenuTests : SceneTest
{
	/// <summary>
	/// This is static because the log handler is added once, in the static constructor. The
	/// instance constructor empties it, so each test sees only its own errors.
	/// </summary>
	static readonly List<string> sExceptions = new List<string>();

	/// <summary>
	/// Only errors and exceptions count. Warnings and plain logs pass.
	/// </summary>
	static FirstStartAndMenuTests() { Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) sExceptions.Add(text); }; }

	public FirstStartAndMenuTests() { sExceptions.Clear(); }

	// The game's code threw nothing (the engine logs what a message or callback throws).
	static void NoExceptions() { Assert.True(sExceptions.Count == 0, string.Join("\n", sExceptions)); }

	// ---------------------------------------------------------------- scene parts

	// The first-start part of the Title scene: the shop under GameGUI (first-start message, face list, its menu),
	// the name entry and the tutorial question, with the camera, boat and player they move.
	class FirstStart
	{
		public GameObject gameGUI, fastText, faceGUI, nameEdit, nameWindow, errorPopUp, tutorial;
		public tk2dButton fastTextButton, menuOk, face3Use, nameFilter, keyboardButton, nameOk, yes, skip;
		public TextInput input;
		public Text name, message, error;
	}

	// Sets a component's serialized fields from an anonymous object, as Add does (the scene's part).
	static void Fill(object target, object fields) { foreach (var p in fields.GetType().GetProperties()) Set(target, p.Name, p.GetValue(fields)); }

	// The other scenes' GUI camera, which GameManager looks for after a load (the rest of them is not built here).
	static void OtherScenesGetAGUICamera()
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			// The handler is added once per test. Each later load of any scene but these two gets
			// a fresh camera.
			if (scene.name != "Title" && scene.name != "MainMenu") StandInEngine.ActivateScene(Add<Camera>(Object("GUICamera")).gameObject);
		};
	}

	static tk2dButton Button(string name, GameObject parent, GameObject target, string message) { return Add<tk2dButton>(Object(name, parent), new { targetObject = target, messageName = message }); }

	/// <summary>
	/// The object is deactivated at once, so it stays closed until the game's code opens it.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent) { GameObject go = Object(name, parent); go.SetActive(false); return go; }

	static Text Label(string name, GameObject parent, out AutoTextSetter setter)
	{
		GameObject go = Object(name, parent);
		Text text = Add<Text>(go);
		setter = Add<AutoTextSetter>(go, new { m_Text = text });
		return text;
	}

	static FirstStart BuildFirstStart(TitleGameGUI title)
	{
		FirstStart s = new FirstStart();
		GameObject mainCamera = Object("MainCamera"), boat = Object("Boat"), player = Object("Player", boat), playerManager = Object("PlayerManager");
		Camera camera3D = Add<Camera>(mainCamera);
		Add<PlayerManager>(playerManager);
		SettingMenuTransTbl trans = Add<SettingMenuTransTbl>(Object("SettingMenuTransTbl", mainCamera));
		Set(trans, "m_SettingMenuTransTbl", new SettingMenuTransTbl.SettingMenuTrans[2]);

		// the shop under GameGUI (the title deactivates the face list and the menu when it opens GameGUI)
		s.gameGUI = (GameObject)Get(title, "mGameGUI");
		s.fastText = Hidden("FastText", s.gameGUI);
		s.fastTextButton = Button("Filter", s.fastText, s.gameGUI, "FastTextFilterTouch");
		s.faceGUI = (GameObject)Get(title, "mFacePurchaseGUI");
		GameObject menu = (GameObject)Get(title, "mShopMenuGUI");
		s.nameEdit = Object("NameEditGUI");
		s.tutorial = Object("TitleTutorialGUI");
		Add<FirstStartShopMenuGUI>(menu, new { m_CategoryIcon = new[] { Add<tk2dSprite>(Object("Face", menu)), Add<tk2dSprite>(Object("Body", menu)) }, mGameGUI = s.gameGUI, mNameEditGUI = s.nameEdit });
		s.menuOk = Button("OK", menu, menu, "TouchOkButton");

		// Each face row has four images, in the order of the names below: TryOn, Use, Purchase,
		// Using.
		int faces = FacePurchaseGUI.MaxFaceNum;
		RawImage[][] images = new RawImage[4][];
		for (int k = 0; k < 4; k++) images[k] = new RawImage[faces];
		Text[] prices = new Text[faces];
		GameObject[] coins = new GameObject[faces];
		FacePurchaseGUI faceGUI = s.faceGUI.AddComponent<FacePurchaseGUI>();
		for (int i = 0; i < faces; i++)
		{
			GameObject row = Object("Face" + i, s.faceGUI);
			for (int k = 0; k < 4; k++) images[k][i] = Add<RawImage>(Object(new[] { "TryOn", "Use", "Purchase", "Using" }[k], row));
			prices[i] = Add<Text>(Object("Price", row));
			coins[i] = Object("Coin", row);
			// Only the Use image carries the index and a button. Face 3's button is kept for the
			// tests.
			Add<FacePurchaseButtonIndex>(images[1][i].gameObject, new { m_FaceIndex = i, m_FacePurchaseGUI = faceGUI });
			tk2dButton use = Add<tk2dButton>(images[1][i].gameObject, new { targetObject = images[1][i].gameObject, messageName = "PressedUseButton" });
			if (i == 3) s.face3Use = use;
		}
		ShopInfoTbl shop = Add<ShopInfoTbl>(Object("ShopInfoTbl", s.faceGUI));
		// Every face price is 0, and the first-start test expects the 1000 starter coins to be
		// untouched after face 3 is taken.
		Set(shop, "m_ShopInfo", new ShopInfoTbl.ShopInfo { facePrice = new int[faces] });
		Texture[] textures = { new Texture2D(1, 1), new Texture2D(1, 1) };	// [Japanese, English]
		Fill(faceGUI, new
		{
			m_ShopInfoTbl = shop, m_CoinNum = prices, m_TryOnRawImgae = images[0], m_UseRawImage = images[1], m_PurchaseRawImgae = images[2],
			m_UsingRawImgae = images[3], m_CoinIcon = coins, m_PurchaseButtonTexture = textures, m_TryonButtonTexture = textures,
			m_UseTexture = textures, m_UsingTexture = textures, m_Content = Object("Content", s.faceGUI).AddComponent<RectTransform>(),
		});

		// There is one category and one scroll bar each for faces and clothes, at the same index.
		GameObject[] categories = { Object("FaceShop", s.gameGUI), Object("ClothesShop", s.gameGUI) };
		RectTransform[] scrollBars = { categories[0].AddComponent<RectTransform>(), categories[1].AddComponent<RectTransform>() };
		Add<FirstStartShopGUIManager>(s.gameGUI, new
		{
			m_ShopCategory = categories, m_CoinShortageGUI = Object("CoinShortage", s.gameGUI), m_PurchaseWarningGUI = Object("PurchaseWarning", s.gameGUI),
			m_MainCamera = mainCamera, m_Main3DCamera = camera3D, m_BoatCamera = Object("BoatCamera", s.gameGUI), m_CourseObject = new GameObject[0],
			m_Boat = boat, m_Player = player, m_SettingMenuTransTbl = trans, mShopMenuGUI = menu, mFacePurchaseGUI = s.faceGUI,
			m_ScrollBar = scrollBars, m_FastText = s.fastText,
		});

		// the name entry: a message window tapped through, the name window with the keyboard, the error pop-up
		AutoTextSetter messageSetter, errorSetter;
		s.message = Label("Message", s.nameEdit, out messageSetter);
		messageSetter.setTextFileName("firststart/setting_text00", 5);
		s.nameFilter = Button("Filter", s.nameEdit, s.nameEdit, "TouchFilter");
		s.nameWindow = Object("NameWindow", s.nameEdit);
		s.name = Add<Text>(Object("Name", s.nameWindow));
		s.errorPopUp = Hidden("ErrorPopUp", s.nameWindow);
		s.error = Label("ErrorText", s.errorPopUp, out errorSetter);
		s.input = Add<TextInput>(s.nameWindow, new
		{
			nameText = s.name, autoTextSetter = errorSetter, errorPopUp = Add<PopUp>(s.errorPopUp),
			lengthErrorTextFileName = "firststart/name_error_length", spaceErrorTextFileName = "firststart/name_error_space",
			halfKatakanaErrorTextFileName = "firststart/name_error_kana", nGWordErrorTextFileName = "firststart/name_error_ngword",
		});
		s.keyboardButton = Button("NameButton", s.nameWindow, s.nameWindow, "DispKeyboard");
		// The OK of the name window sends to NameEditGUI on its parent, not to TextInput.
		s.nameOk = Button("OK", s.nameWindow, s.nameEdit, "TouchOkButton");
		Add<NameEditGUI>(s.nameEdit, new
		{
			mTextInput = s.input, mNameEditWindow = s.nameWindow, mTextWindow = s.message.gameObject, mText = messageSetter,
			mFilter = s.nameFilter, mEditButton = Button("EditButton", s.nameEdit, s.nameEdit, ""), mMainCamera = mainCamera,
			m_Main3DCamera = camera3D, m_Player = player, mTitleTutorialGUI = s.tutorial,
		});

		Add<TitleTutorialGUI>(s.tutorial);
		s.yes = Button("Yes", s.tutorial, s.tutorial, "ButtonTouchYes");
		s.skip = Button("Skip", s.tutorial, s.tutorial, "ButtonTouchSkip");
		// These are activated last, once every field they use is filled in.
		StandInEngine.ActivateScene(mainCamera, boat, playerManager);
		return s;
	}

	// The OS keyboard: the player types a name and closes it.
	static void Type(FirstStart s, string text)
	{
		s.keyboardButton.Press();
		// The keyboard is the one the button press just opened. Text and done are read by
		// TextInput over the next frames.
		TouchScreenKeyboard keyboard = (TouchScreenKeyboard)Get(s.input, "keyboard");
		keyboard.text = text;
		keyboard.done = true;
		StandInEngine.Frames(2);
	}

	static SaveData SavedGame()
	{
		SaveData save = new SaveData();
		save.Load();
		return save;
	}

	// The main menu after the title, for a returning player whose save holds the given lines, with the
	// MainMenu scene's windows the start program leaves out: the mode direction, the stage selects it leads
	// to, the leaderboard index, the presents, and the buttons of the menu.
	class Menu
	{
		public GameGUIManager gui;
		public GameObject mainMenu, direction, stageSelect, missionSelect, leaderBoard, memorial, present;
		public tk2dButton shop, freeFishing, mission, ranking, directionTap, freeFishingReturn, missionReturn, memorialClose, presentClose;
		public Text presentCoins, presentText;
	}

	static Menu ToMainMenu(string save)
	{
		// "player.FirstStart=1" comes first so the title treats the player as returning. The given
		// save lines follow, one per line.
		PlayerPrefs.SetString("SaveData", "player.FirstStart=1\n" + save);
		TitleGameGUI title = Program.Start();
		StandInEngine.Broadcast("OnApplicationPause", false);	// Unity sends it after Awake at launch
		Set(Singleton<GameManager>.Instance, "m_MissionInfoRelease", new MissionInfoReleaseTbl[0]);
		OtherScenesGetAGUICamera();
		Menu m = new Menu();
		// the rest of the MainMenu scene, there when it wakes: the menu runs on its first frame
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "MainMenu" && ReferenceEquals(m.gui, null)) MenuScene(m); };
		Program.Tap(title);
		return m;
	}

	static void MenuScene(Menu m)
	{
		// This is the GameGUIManager the MainMenu scene itself brings.
		m.gui = UnityEngine.Object.FindObjectOfType<GameGUIManager>();
		GameObject root = m.gui.gameObject;
		m.mainMenu = (GameObject)Get(m.gui, "mMainMenuGUI");
		m.direction = Hidden("DirectionGUI", root);
		GameObject[] cuts = { Hidden("Mission", m.direction), Hidden("FreeFish", m.direction), Hidden("Tournament", m.direction) };
		Add<DirectionGUI>(m.direction, new { m_DirectionAnime = Add<Animator>(m.direction), m_DirectionGameObject = cuts, m_ModeSprite = Add<tk2dSprite>(Object("Mode", m.direction)) });
		m.directionTap = Button("Tap", m.direction, root, "endDirection");
		m.stageSelect = Hidden("StageSelectGUI", root);
		m.missionSelect = Hidden("MissionStageSelectGUI", root);
		m.leaderBoard = Hidden("LeaderBoardIndexGUI", root);
		m.freeFishingReturn = Button("Return", m.stageSelect, root, "TouchFreeFishingReturn");
		m.missionReturn = Button("Return", m.missionSelect, root, "TouchMissionReturn");
		Fill(m.gui, new
		{
			mDirectionGUI = m.direction.GetComponent<DirectionGUI>(), mStageSelectGUI = m.stageSelect, m_MissionStageSelectGUI = m.missionSelect,
			m_DescriptionInObject = new[] { m.missionSelect, m.stageSelect, Object("TournamentGUI", root) }, m_LeaderBoardIndexGUI = m.leaderBoard,
			m_LeaderBoardBackRectangle = Object("LeaderBoardBackRectangle", root),
		});

		// the presents: the release memorial (items) and the coin present, each over a dark filter
		GameObject memorial = Object("ReleaseMemorialGUI", root), memorialFilter = Object("Filter", memorial);
		Add<MeshRenderer>(memorialFilter);
		m.memorial = Hidden("Window", memorial);
		m.memorialClose = Button("OK", m.memorial, memorial, "closeReleaseMemorialGUI");
		ReleaseMemorialGUI.PresentItemData[] items = {
			new ReleaseMemorialGUI.PresentItemData { itemName = ReleaseMemorialGUI.ItemName.AppealUp, itemNum = 3 },
			new ReleaseMemorialGUI.PresentItemData { itemName = ReleaseMemorialGUI.ItemName.TargetCamera, itemNum = 2 },
		};
		// The memorial items are given only within 14 days of the release. The test of old
		// releases uses 30.
		Set(m.gui, "mReleaseMemorialGUI", Add<ReleaseMemorialGUI>(memorial, new { mFilter = memorialFilter, mParent = m.memorial, mReceiptPeriod = 14, mPresentItemData = items }));
		m.present = Hidden("CoinPresentGUI", root);
		GameObject presentFilter = Object("Filter", m.present);
		Add<MeshRenderer>(presentFilter);
		AutoTextSetter description;
		m.presentText = Label("Description", m.present, out description);
		m.presentCoins = Add<Text>(Object("Coins", m.present));
		m.presentClose = Button("Close", m.present, m.present, "CloseCoinPresentWindow");
		// The release present is kept 7 days.
		Add<CoinPresentGUI>(m.present, new { mCoinText = m.presentCoins, mDescription = description, mFilter = presentFilter, mRewardDays = 7 });
		Set(m.gui, "mCoinPresentGUI", m.present);

		// The shop button sends to the menu itself, while the others send to the GUI root.
		m.shop = Button("ShopButton", m.mainMenu, m.mainMenu, "moveShopScene");
		m.freeFishing = Button("FreeFishingButton", m.mainMenu, root, "TouchFreeFishing");
		m.mission = Button("MissionButton", m.mainMenu, root, "TouchMission");
		m.ranking = Button("RankingButton", m.mainMenu, root, "TouchLeaderBoardIcon");
	}

	// The device loses its network for what the player does.
	static void Offline(System.Action act)
	{
		// Reachability is process-wide state, so finally restores it even when the action throws,
		// and later steps and tests are online again.
		Application.internetReachability = NetworkReachability.NotReachable;
		try { act(); }
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
	}

	static string TextOf(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

	// The login bonus window of the MainMenu scene: the week's seven days, today's item in the log window.
	class Bonus
	{
		public GameObject itemLog, logInBonus, filter;
		public Text itemText;
		public tk2dButton ok1, ok2;
	}

	static Bonus AddDailyBonus(params int[] itemTypes)
	{
		Bonus b = new Bonus();
		GameObject root = Object("DailyBonusGUI");
		b.filter = Hidden("Filter", root);
		b.itemLog = Hidden("ItemLog", root);
		b.logInBonus = Hidden("LogInBonus", root);
		b.itemText = Add<Text>(Object("ItemText", Object("Canvas", b.itemLog)));
		GameObject today = Object("TodayItemIcon", b.itemLog);
		GameObject[] days = new GameObject[7];
		for (int i = 0; i < days.Length; i++) days[i] = Object("Day" + i, root);
		// Each of the seven day icons and today's icon gets an item sprite and the four parts the
		// bonus window looks up.
		foreach (GameObject icon in new List<GameObject>(days) { today })
		{
			Add<tk2dSprite>(Object("ItemIcon", icon));
			foreach (string part in new[] { "ItemFrame", "CoinIcon", "ItemNum", "GetFrame" }) Object(part, icon);
		}
		Add<MeshRenderer>(Object("Ite\uFF4DIconFrame", today));	// with the full-width "ｍ" the code looks for
		b.ok1 = Button("OK1", b.itemLog, root, "OKPush1");
		b.ok2 = Button("OK2", b.logInBonus, root, "OKPush2");
		ItemInfoTbl items = Add<ItemInfoTbl>(Object("ItemInfoTbl", root), new { m_ItemInfoExtend = new ItemTableBase() });
		List<ItemTableClass> rows = new List<ItemTableClass>();
		// There is one row per item kind, keyed by its index as text.
		for (int i = 0; i < Bass3Define.ItemKindMax; i++) rows.Add(new ItemTableClass(i.ToString(), new ItemInfo()));
		Set(items.m_ItemInfoExtend, "list", rows);
		// m_ItemType holds one item type per day of the week, and each day gives 1 of it.
		Add<DailyBonusGUI>(root, new { m_TodayItemIcon = today, m_DailyItemIcons = days, m_ItemLog = b.itemLog, m_LogInBonus = b.logInBonus, m_Filter = b.filter, m_ItemInfoTbl = items, m_ItemGetNum = 1, m_ItemType = itemTypes });
		StandInEngine.ActivateScene(root);
		return b;
	}

	// The player leaves the menu for free fishing and comes back: the menu is then in its MainMenu state,
	// which the daily bonus and the presents wait for (from the title the state stays Title).
	// The backend's time manager row that NCMBEventManager.GetNiftyTime reads: the event calendar, the
	// release date and the coin present for everyone; its update time is the server time.
	static void TimeManagerRow(string releaseDate, int coinPresent)
	{
		new NCMB.NCMBObject("TimeManager_Google")
		{
			["version"] = 0, ["forcedVersion"] = 0, ["eventState"] = 0, ["startDate"] = "2024/01/01 00:00", ["lastDate"] = "2099/01/01",
			["releaseData"] = releaseDate, ["purchaseEndFlag"] = false, ["coinPresent"] = coinPresent,
		}.SaveAsync();
		// One frame lets the save finish before the game reads the row.
		StandInEngine.Frame();
	}

	// A ProfileData row of the backend for this player; its update time is the server time the game reads.
	static void ProfileRow(string cloudSave = null)
	{
		NCMB.NCMBObject row = new NCMB.NCMBObject("ProfileData");
		row["PlayerName"] = "Kenta";
		if (cloudSave != null) row["SaveData"] = cloudSave;
		row.SaveAsync();
		StandInEngine.Frame();
		// This is read after the frame because ObjectId is set by the save. It becomes the profile
		// id the game looks up.
		PlayerPrefs.SetString("NiftyCloudData", "nifty.ProfileId=" + row.ObjectId + "\n");
	}

	// ---------------------------------------------------------------- first start

	[Fact]
	public void ANewPlayerGetsStarterCoinsChoosesAFaceAndANameAndSkipsTheTutorialToTheMainMenu()
	{
		TitleGameGUI title = Program.Start();
		FirstStart s = BuildFirstStart(title);
		Program.Tap(title);
		// The wait is capped at 300 frames, so a stuck title fails the asserts instead of hanging.
		StandInEngine.RunUntil(() => s.fastText.activeSelf, 300);

		Assert.True(s.fastText.activeSelf);
		Assert.False(s.faceGUI.activeSelf);
		Assert.Equal(1000, Singleton<GameManager>.Instance.PlayerMoney);

		s.fastTextButton.Press();
		Assert.True(s.faceGUI.activeSelf);
		s.face3Use.Press();
		// Choosing a face writes the save at once.
		Assert.Equal(3, SavedGame().playerData.getEquipFace());

		s.menuOk.Press();
		StandInEngine.Frames(2);
		Assert.False(s.gameGUI.activeSelf);
		// The first tap of the filter shows the name prompt and the second opens the name window.
		s.nameFilter.Press();
		Assert.Equal("まずは名前を決めましょう", s.message.text);
		s.nameFilter.Press();
		Assert.True(s.nameWindow.activeSelf);
		StandInEngine.Frames(2);
		// The window fills in a default name. It is kept to check that a refused name leaves it in
		// place.
		string given = s.name.text;
		Assert.StartsWith("Angler", given);

		Type(s, "ﾊﾞｽ");		// half-width katakana: refused with its error
		Assert.True(s.errorPopUp.activeSelf);
		Assert.Equal("半角英数字で入力してください", s.error.text);
		Assert.Equal(given, s.name.text);

		Type(s, "Fisher");
		Assert.Equal("Fisher", s.name.text);
		s.nameOk.Press();
		Assert.Equal("この名前で始めます", s.message.text);
		s.nameFilter.Press();
		Assert.False(s.nameEdit.activeSelf);
		Assert.True(s.tutorial.activeSelf);

		s.skip.Press();
		StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 600);
		// One more second lets the menu fill its labels.
		StandInEngine.RunSeconds(1f);

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("Fisher", GameObject.Find("GameGUIManager/MainMenuGUI/PlayerName").GetComponent<Text>().text);
		SaveData save = SavedGame();
		Assert.True(save.playerData.FirstStart);
		Assert.Equal("Fisher", save.playerData.Name);
		Assert.Equal(1000, save.playerData.Money);
		Assert.Equal(3, save.playerData.getEquipFace());
		Assert.True(save.playerData.getFacePurchased(3));
		Assert.False(save.playerData.getFacePurchased(0));
		Assert.True(save.playerData.getClothesPurchased(0));
		Assert.Equal(1, save.playerData.getItemPossessionNum(0));
		NoExceptions();
	}

	[Fact]
	public void TheTutorialAnswerSavesTheFirstStartWithTheStarterItemsAndLoadsTheGame()
	{
		TitleGameGUI title = Program.Start();
		FirstStart s = BuildFirstStart(title);
		s.tutorial.SetActive(true);		// as NameEditGUI's last tap
		OtherScenesGetAGUICamera();

		s.yes.Press();
		StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "Game", 600);

		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(GameManager.GameStatusNum.Tutorial, Singleton<GameManager>.Instance.GameStatus);
		SaveData save = SavedGame();
		Assert.True(save.playerData.FirstStart);
		// Answering the tutorial question gives 1 of the last item kind.
		Assert.Equal(1, save.playerData.getItemPossessionNum(Bass3Define.ItemKindMax - 1));
		NoExceptions();
	}

	// The name rules (TextInput.WordChack): under 2 letters, a space, half-width katakana (and full-width
	// letters, which the code files under the same error), an NG word anywhere in the name (so "Bassmaster"
	// is refused for "ass", as the code reads) each show their text and keep the name; a long name is cut to 10.
	[Fact]
	public void ANameIsRefusedWithItsErrorTextOrCutToTenLetters()
	{
		TitleGameGUI title = Program.Start();
		FirstStart s = BuildFirstStart(title);
		s.nameEdit.SetActive(true);
		StandInEngine.Frame();
		s.nameFilter.Press();
		s.nameFilter.Press();
		StandInEngine.Frames(2);
		string given = s.name.text;

		string[,] refused = {
			{ "A", "名前は2文字以上にしてください" }, { "Big Bass", "名前にスペースは使えません" },
			{ "ﾊﾞｽ", "半角英数字で入力してください" }, { "ばす", "半角英数字で入力してください" },
			{ "Bassmaster", "使えない言葉が含まれています" },
		};
		for (int i = 0; i < refused.GetLength(0); i++)
		{
			// The pop-up is closed before each name, so activeSelf shows this name's refusal, not
			// the last one's.
			s.errorPopUp.SetActive(false);
			Type(s, refused[i, 0]);
			Assert.True(s.errorPopUp.activeSelf, refused[i, 0]);
			Assert.Equal(refused[i, 1], s.error.text);
			// The player's name stays the default through every refusal.
			Assert.Equal(given, Singleton<GameManager>.Instance.PlayerName);
		}

		// 13 letters are cut to the first 10: "Largemouth123" becomes "Largemouth".
		Type(s, "Largemouth123");
		Assert.Equal("Largemouth", s.name.text);
		Assert.Equal("Largemouth", Singleton<GameManager>.Instance.PlayerName);
		NoExceptions();
	}

	// ---------------------------------------------------------------- restore on the title

	[Fact]
	public void TheRestoreOnTheTitleShowsTheOfflineErrorThenBringsBackTheCloudSave()
	{
		// The cloud save holds 5000 coins and the local one 100, so the coins tell which save is
		// loaded.
		ProfileRow("player.Money=5000\nplayer.Name=Restored\n");
		PlayerPrefs.SetString("SaveData", "player.Money=100\n");
		TitleGameGUI title = Program.Start();
		GameObject window = Object("StartRestoreGUI");
		AutoTextSetter setter;
		Text text = Label("Text", window, out setter);
		GameObject yes = Object("Yes", window), no = Object("No", window), ok = Object("Ok", window);
		Add<tk2dButton>(yes, new { targetObject = window, messageName = "TouchRestoreYesButton" });
		Add<StartRestoreGUI>(window, new { mRestoreText = setter, mYesButton = yes, mNoButton = no, mOkButton = ok });
		StandInEngine.ActivateScene(window);
		Assert.Equal("データの復元を行いますか？", text.text);
		GameObject errorDialog = ((NetworkErrorDialog)Get(Singleton<NCMBEventManager>.Instance, "errorWindow")).gameObject;
		Assert.False(errorDialog.activeSelf);

		// The press fails offline: the error dialog shows, and the question and the 100 coins
		// stay.
		Offline(() => { yes.GetComponent<tk2dButton>().Press(); StandInEngine.Frames(3); });
		Assert.True(errorDialog.activeSelf);
		Assert.StartsWith("ネットワークに接続されていません", TextOf("NCMBEventManager/NetworkErrorDialog/Canvas/Message"));
		Assert.Equal("データの復元を行いますか？", text.text);
		Assert.Equal(100, Singleton<GameManager>.Instance.PlayerMoney);

		// Back online, the same button does the restore.
		yes.GetComponent<tk2dButton>().Press();
		StandInEngine.Frames(5);
		Assert.Equal("データを復元しました", text.text);
		Assert.True(ok.activeSelf);
		Assert.False(yes.activeSelf);
		Assert.Equal(5000, Singleton<GameManager>.Instance.PlayerMoney);
		Assert.Equal("Restored", SavedGame().playerData.Name);
		NoExceptions();
	}

	// ---------------------------------------------------------------- main menu hub

	[Fact]
	public void TheMainMenuShowsRankLevelAndCoinsAndItsButtonsOpenTheirScreens()
	{
		Menu m = ToMainMenu("player.LV=25\nplayer.Money=3200\nplayer.Name=Kenta\n");
		StandInEngine.Frames(2);
		Assert.Equal("ベテラン", TextOf("GameGUIManager/MainMenuGUI/PlayerRank"));
		Assert.Equal("25", TextOf("GameGUIManager/MainMenuGUI/PlayerLv"));
		Assert.Equal("3200", TextOf("GameGUIManager/MainMenuGUI/Coin"));
		Assert.Equal("Kenta", TextOf("GameGUIManager/MainMenuGUI/PlayerName"));

		// the boat behind the menu rocks from side to side, 1.5 degrees each way
		Transform boat = Add<MainMenuDemoBoat>(Object("DemoBoat")).transform;
		StandInEngine.ActivateScene(boat.gameObject);
		// Both start at 0 so each side's extreme is caught. DeltaAngle turns 358.5 into -1.5.
		float least = 0f, most = 0f;
		for (int i = 0; i < 120; i++, StandInEngine.Frame())
		{
			float z = Mathf.DeltaAngle(0f, boat.eulerAngles.z);
			least = Mathf.Min(least, z);
			most = Mathf.Max(most, z);
		}
		Assert.InRange(most, 1.45f, 1.6f);
		Assert.InRange(least, -1.6f, -1.45f);

		// offline, a player without the upgrade cannot go fishing: the error window, the menu stays
		Offline(() => { m.freeFishing.Press(); StandInEngine.Frames(3); });
		Assert.True(m.mainMenu.activeSelf);
		Assert.Equal("通信環境の良い所で再度お試しください", TextOf("NCMBEventManager/NetworkErrorDialog/Canvas/Message"));

		// Once online again the same button leads on to the mode direction.
		m.freeFishing.Press();
		StandInEngine.Frames(3);
		Assert.False(m.mainMenu.activeSelf);
		Assert.True(m.direction.activeSelf);
		Assert.Equal("pagetitile_free_jp", m.direction.GetComponentInChildren<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(GameManager.GameStatusNum.FreeFishing, Singleton<GameManager>.Instance.GameStatus);
		m.directionTap.Press();
		Assert.False(m.direction.activeSelf);
		Assert.True(m.stageSelect.activeSelf);
		m.freeFishingReturn.Press();
		Assert.True(m.mainMenu.activeSelf);
		// Returning sets the status back to MainMenu.
		Assert.Equal(GameManager.GameStatusNum.MainMenu, Singleton<GameManager>.Instance.GameStatus);

		m.mission.Press();
		StandInEngine.Frames(3);
		Assert.Equal("pagetitile_missions_jp", m.direction.GetComponentInChildren<tk2dSprite>().CurrentSprite.name);
		m.directionTap.Press();
		Assert.True(m.missionSelect.activeSelf);
		Assert.Equal(GameManager.GameStatusNum.Mission, Singleton<GameManager>.Instance.GameStatus);
		// This returns to the menu first, so the ranking button is pressed from the menu.
		m.missionReturn.Press();

		m.ranking.Press();
		Assert.False(m.mainMenu.activeSelf);
		Assert.True(m.leaderBoard.activeSelf);
		Assert.Equal(GameManager.GameStatusNum.Ranking, Singleton<GameManager>.Instance.GameStatus);
		NoExceptions();
	}

	[Fact]
	public void TheShopButtonLoadsTheShopScene()
	{
		Menu m = ToMainMenu("");
		m.shop.Press();
		StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "Shop", 600);
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		Assert.Equal(GameManager.GameStatusNum.Shop, Singleton<GameManager>.Instance.GameStatus);
		NoExceptions();
	}

	// ---------------------------------------------------------------- daily login bonus

	[Fact]
	public void TheLoginBonusGivesTheDaysItemOnceADayThenCoinsTheNextDay()
	{
		ProfileRow();
		TimeManagerRow("2020/01/01", 0);
		// The last bonus was two days back, so one is due. ToBinary is the form the save line
		// holds.
		System.DateTime lastBonus = System.DateTime.UtcNow.AddDays(-2);
		ToMainMenu("system.BonusDayTime=" + lastBonus.ToBinary() + "\nplayer.Money=50\n");
		// These are the week's seven item types. Day 1 is type 2, the item checked below; day 2 is
		// type 10, the coins.
		Bonus b = AddDailyBonus(2, 10, 0, 10, 5, 10, 9);
		StandInEngine.Frames(5);		// the first arrival from the title is the main menu
		Assert.True(b.itemLog.activeSelf);
		Assert.Equal("ターゲットカメラ       ×1", b.itemText.text);
		SaveData save = SavedGame();
		Assert.Equal(1, save.playerData.getItemPossessionNum(2));
		Assert.Equal(1, save.systemData.EventBonusNum);
		// Giving the bonus moves the bonus time up to now.
		Assert.True(save.systemData.BonusDayTime > lastBonus.AddDays(1));
		b.ok1.Press();
		Assert.True(b.logInBonus.activeSelf);
		b.ok2.Press();
		Assert.False(b.filter.activeSelf);
		Assert.False(Singleton<GameManager>.Instance.DrawLogInBonusFlag);

		// the menu again the same day: nothing more
		Bonus again = AddDailyBonus(2, 10, 0, 10, 5, 10, 9);
		StandInEngine.Frames(5);
		Assert.False(again.itemLog.activeSelf);
		Assert.Equal(1, SavedGame().playerData.getItemPossessionNum(2));

		// the next day (the last bonus a day back): day 2 of the week is coins
		Singleton<GameManager>.Instance.BonusDayTime = Singleton<GameManager>.Instance.BonusDayTime.AddDays(-1);
		Bonus next = AddDailyBonus(2, 10, 0, 10, 5, 10, 9);
		StandInEngine.Frames(5);
		Assert.True(next.itemLog.activeSelf);
		Assert.Equal("コイン       100", next.itemText.text);
		// 50 starting coins plus the 100 of day 2 makes 150.
		Assert.Equal(150, SavedGame().playerData.Money);
		// The count of bonuses given goes to 2.
		Assert.Equal(2, SavedGame().systemData.EventBonusNum);
		NoExceptions();
	}

	// ---------------------------------------------------------------- presents

	[Fact]
	public void TheReleaseMemorialItemsAndTheCoinPresentAreGivenOnceAndSaved()
	{
		ProfileRow();
		TimeManagerRow(System.DateTime.UtcNow.AddHours(9).ToString("yyyy/MM/dd"), 1005);	// released today (JST), present 1: 500 coins
		Menu m = ToMainMenu("player.Money=50\n");
		StandInEngine.Frames(3);

		Assert.True(m.memorial.activeSelf);
		Assert.False(m.present.activeSelf);
		SaveData save = SavedGame();
		Assert.Equal(3, save.playerData.getItemPossessionNum((int)ReleaseMemorialGUI.ItemName.AppealUp));
		Assert.Equal(2, save.playerData.getItemPossessionNum((int)ReleaseMemorialGUI.ItemName.TargetCamera));
		Assert.True(save.playerData.ReleaseMemorialFlag);
		m.memorialClose.Press();
		StandInEngine.Frames(3);

		Assert.False(m.memorial.activeSelf);
		Assert.True(m.present.activeSelf);
		// The memorial is shown first, and the coin present opens only once it is closed.
		Assert.Equal("500coin", m.presentCoins.text);
		Assert.Equal("運営からのプレゼントです", m.presentText.text);
		m.presentClose.Press();
		StandInEngine.Frames(3);

		Assert.False(m.present.activeSelf);
		Assert.False(m.memorial.activeSelf);
		Assert.False(Singleton<GameManager>.Instance.AllCoinPresentFlag);
		// 50 starting coins plus the present's 500 makes 550. The present's value is kept, so it
		// is given once.
		Assert.Equal(550, SavedGame().playerData.Money);
		Assert.Equal(1005, SavedGame().playerData.AllCoinPresent);
		NoExceptions();
	}

	// The release present (message 3) is kept mRewardDays, the memorial items ReceiptPeriod days after the release.
	[Fact]
	public void PresentsOfTheReleaseAreNotGivenAfterTheirDays()
	{
		ProfileRow();
		// The release was 30 days back, past both the 14 days of the items and the 7 of the
		// present.
		TimeManagerRow(System.DateTime.UtcNow.AddDays(-30).ToString("yyyy/MM/dd"), 3010);
		Menu m = ToMainMenu("player.Money=50\n");
		StandInEngine.Frames(5);

		Assert.False(m.memorial.activeSelf);
		Assert.False(m.present.activeSelf);
		Assert.False(Singleton<GameManager>.Instance.AllCoinPresentFlag);
		Assert.Equal(50, Singleton<GameManager>.Instance.PlayerMoney);
		Assert.Equal(0, SavedGame().playerData.getItemPossessionNum((int)ReleaseMemorialGUI.ItemName.AppealUp));
		NoExceptions();
	}
}
