// The Game scene's lures (the equip window, its lure icons and the lock icons that buy a lure), the pause
// menu's item list, the tournament and mission time-up and the catch log page. The scene's part is built below.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameLureAndTimeUpTests : SceneTest
{
	/// <summary>
	/// These helpers forward to GameFightTests, so this class builds its objects the same way as
	/// the fight tests. The active flag decides whether an object starts shown or hidden.
	/// </summary>
	static GameObject Child(string name, GameObject parent, bool active = true) { return GameFightTests.Child(name, parent, active); }
	static tk2dSprite Sprite(string name, GameObject parent, bool active = true) { return GameFightTests.Sprite(name, parent, active); }
	static tk2dButton Button(string name, GameObject parent, GameObject target, string message) { return GameFightTests.Button(name, parent, target, message); }

	// --- lures ---

	EquipWindow mEquip;
	/// <summary>
	/// Shared by LureScene and the two lure tests. Each lure test calls LureScene first, and
	/// LureScene refills every field.
	/// </summary>
	GameObject mCursor, mLureModel, mLine, mBuyDialog, mBuyEnd, mShortage;
	tk2dButton mOpen;
	/// <summary>
	/// Both arrays are indexed by lure index, just like Icon_n and the Lv texts. So index i means
	/// the same lure in mIcons, mLocks and the equip window's arrays.
	/// </summary>
	tk2dButton[] mIcons, mLocks;
	LureInfoTbl mLureTable;

	// The equip window: its open/close button, the lure icons and lock icons (Icon_n under the equip frame), the lure model and line,
	// the lure buy dialog; the range box and the lure models under Resources/Lure.
	void LureScene()
	{
		// StageManagers supplies the system object. The item manager gets an empty extended table.
		// FishManager is disabled as soon as it is added, so its Update does nothing while these
		// tests run.
		GameObject system = GameFightTests.StageManagers();
		Add<ItemManager>(system, new { m_ItemInfo = Add<ItemInfoTbl>(system, new { m_ItemInfoExtend = new ItemTableBase() }) });
		Add<StageFlow>(system);
		Add<FishManager>(system).enabled = false;	// its fish search is the other helpers' job
		GameObject stage = Object("Stage");
		mLureTable = GameSceneTests.LureTable(stage);
		// Every lure gets one shared three-entry array for both power and range reinforcement.
		// Changing an element of it changes both stats of every lure at once.
		foreach (LureInfoTbl.LureInfo info in (LureInfoTbl.LureInfo[])Get(mLureTable, "m_LureInfo"))
			info.m_PowerLvReinforcement = info.m_RangeLvReinforcement = new[] { 1f, 1.5f, 2f };
		GameObject box = Child("FishRangeBox", stage);
		// Twelve LineRenderers, one for each edge of the range box.
		LineRenderer[] edges = new LineRenderer[12];
		for (int i = 0; i < edges.Length; i++) edges[i] = Add<LineRenderer>(Child("Edge" + i, box));
		Add<FishRangeBox>(box, new { mLinePoint = edges, m_LureInfoTbl = mLureTable }).enabled = false;	// registers itself; its drawing is the casting's job
		GameObject summary = Child("SummaryLure", stage);
		mLureModel = Child("LureModel", summary);
		mLine = Child("Line", summary);
		// Each model is registered under "Lure/bass_lure" plus the two-digit index. For example, i
		// = 4 gives "Lure/bass_lure04". The first lure test expects that lure's instance to be
		// named "bass_lure04(Clone)", the name Unity gives a copy made by Instantiate.
		for (int i = 0; i < Bass3Define.LureNum; i++)
		{
			GameObject model = new GameObject("bass_lure" + i.ToString("D2"));
			StandInEngine.MakeAsset(model);
			Resources.Register("Lure/bass_lure" + i.ToString("D2"), model);
		}
		// It is named like an instantiated copy of model 02. The first lure test checks that this
		// name is gone from LureModel after the swap.
		GameObject first = Child("bass_lure02(Clone)", mLureModel);	// the floating minnow the player starts with
		PlayerManager players = system.GetComponent<PlayerManager>();
		// The private summary object is set before the current lure, and the current lure points
		// at the child placed under its LureModel.
		Set(players, "m_SummaryLure", summary);
		players.CurrentEquipLure = first;

		GameObject gui = Object("EquipGUI");
		GameObject window = Child("EquipWindow", gui);
		GameObject equip = Child("LureEquip", window);
		mCursor = Child("SelectCursor", window);
		// The touch cover and the three dialogs start hidden. The buy tests check activeSelf on
		// the dialogs to see which one opened.
		GameObject cover = Child("TouchCover", gui, false);
		Add<tk2dButton>(cover);
		mBuyDialog = Child("LureBuyDialog", gui, false);
		mBuyEnd = Child("LureBuyEndDialog", gui, false);
		mShortage = Child("CoinShortage", gui, false);
		// text adds a Text under the buy dialog. label wraps such a Text in an AutoTextSetter that
		// points back at it.
		System.Func<string, Text> text = n => Add<Text>(Child(n, mBuyDialog));
		System.Func<string, AutoTextSetter> label = n => { Text t = text(n); return Add<AutoTextSetter>(t.gameObject, new { m_Text = t }); };
		// Its Buy button sends PressedLureStrengtheningButton to the buy dialog object itself.
		// m_LureStrengtheningEndDialogGUI and m_CoinShortageGUI are the two objects the buy test
		// expects to see after a purchase or a shortage.
		LureStrengtheningDialogGUI dialog = Add<LureStrengtheningDialogGUI>(mBuyDialog, new { m_LurePurchaseNum = text("Price"), m_LureLv = text("Lv"), m_LureName = label("Name"),
			m_LureIcon = Sprite("Icon", mBuyDialog), m_AppealPowerBarMain = Child("Power", mBuyDialog), m_AppealRangeBarMain = Child("Range", mBuyDialog),
			m_AppealPowerBarRight = Child("PowerR", mBuyDialog), m_AppealRangeBarRight = Child("RangeR", mBuyDialog), m_AppealPowerNextBarMain = Child("NextPower", mBuyDialog),
			m_AppealRangeNextBarMain = Child("NextRange", mBuyDialog), m_AppealPowerNextBarRight = Child("NextPowerR", mBuyDialog), m_AppealRangeNextBarRight = Child("NextRangeR", mBuyDialog),
			m_LureStrengtheningEndDialogGUI = mBuyEnd, m_CoinShortageGUI = mShortage, m_LureNameText = label("EndName"), m_EndDialogLureIcon = Sprite("EndIcon", mBuyEnd),
			m_StrengthText = Add<Text>(Child("EndText", mBuyEnd)), m_LureInfoTbl = mLureTable, m_StrengthFixText = text("Fix"), m_StrengthMaxFixText = text("MaxFix"),
			m_StrengthButton = Button("Buy", mBuyDialog, mBuyDialog, "PressedLureStrengtheningButton").GetComponent<tk2dSprite>(), m_PurchaseText = label("BuyText"),
			m_LevelUpSprite = Child("LevelUp", mBuyEnd), m_CancelButton = Sprite("Cancel", mBuyDialog) });

		// The LureAction is only handed to the equip window as a reference; it is disabled right
		// after being added.
		LureAction action = Add<LureAction>(stage);
		action.enabled = false;	// the retrieve's job
		mIcons = new tk2dButton[Bass3Define.LureNum];
		mLocks = new tk2dButton[Bass3Define.LureNum];
		Text[] levels = new Text[Bass3Define.LureNum];
		for (int i = 0; i < Bass3Define.LureNum; i++)
		{
			// Icon_i sits at (40i, -10i). That puts the cursor at (80, -20) for lure 2, (120, -30)
			// for lure 3 and (160, -40) for lure 4. The tests assert these exact numbers, so
			// changing the spacing changes the expected values.
			Child("Icon_" + i, equip).transform.localPosition = new Vector3(40f * i, -10f * i, 0f);
			// The button is created with no target and then aimed at its own object. This way
			// "pushLureIcon" reaches the LureIconSelect on the same object. The lock buttons below
			// are aimed the same way, so "PushButton" reaches the PushReleaseLure added after the
			// loop.
			mIcons[i] = Button("LureIcon" + i, window, null, "pushLureIcon");
			Set(mIcons[i], "targetObject", mIcons[i].gameObject);
			Add<LureIconSelect>(mIcons[i].gameObject, new { LureIndex = i, m_SelectCursor = mCursor, m_LureEquip = equip });
			mLocks[i] = Button("LockIcon" + i, window, null, "PushButton");
			Set(mLocks[i], "targetObject", mLocks[i].gameObject);
			levels[i] = Add<Text>(Child("Lv" + i, window));
		}
		// The icon sprites and lock objects are converted from the button arrays, so their order
		// matches the lure index. m_HideEquipButtonPress and m_LureFrame are empty arrays.
		mEquip = Add<EquipWindow>(window, new { m_LureInfoTbl = mLureTable, m_OpenButton = Child("OpenButton", window), m_CloseButton = Child("CloseButton", window),
			m_SelectCursor = mCursor, m_LureEquip = equip, m_PushBackIcon = Sprite("PushBack", window), m_TouchCover = cover, m_TouchBackButton = Child("TouchBack", gui, false),
			m_HideEquipButtonPress = new GameObject[0], m_LureModel = mLureModel, m_Line = mLine, m_LureAction = action, m_BoatGUI = Child("BoatGUI", gui, false),
			m_LureIcon = System.Array.ConvertAll(mIcons, b => b.GetComponent<tk2dSprite>()), m_LureLockIcon = System.Array.ConvertAll(mLocks, b => b.gameObject),
			m_LureFrame = new tk2dSprite[0], m_LureLvText = levels, m_BuyEndWindow = mBuyEnd, m_BuyActiveWindow = mBuyDialog, m_BuyCoinshortWindow = mShortage });
		// Each lock icon is tied to both the buy dialog and the equip window. A press can open the
		// purchase, and a purchase can then update the window.
		foreach (tk2dButton lockIcon in mLocks) Add<PushReleaseLure>(lockIcon.gameObject, new { m_PurchaseWindowGUI = dialog, m_EquipWindow = mEquip });
		// OpenButton and CloseButton each get a single 0.2 s fall animation. When it ends, it
		// calls OnEndShowAnimation or OnEndHideAnimation on the window. The tests run 0.5 s after
		// each press so the animation has finished.
		foreach (string end in new[] { "OpenButton", "CloseButton" })
		{
			GameObject button = window.transform.Find(end).gameObject;
			Add<AutoScalePosition>(button);
			Add<FallBouncingAnimation>(button, new { targetPositions = new[] { Vector2.zero }, moveTimes = new[] { 0.2f }, targetObject = window,
				methodName = end == "OpenButton" ? "OnEndShowAnimation" : "OnEndHideAnimation" });
		}
		// EquipButton sends startButtonAnimation to the window. The first lure test presses it
		// once to open the window and again to close it.
		mOpen = Button("EquipButton", gui, window, "startButtonAnimation");
		// BuyEndOk calls CloseLureStrengtheningEndDialogGUI on the equip window, not on the end
		// dialog.
		Button("BuyEndOk", mBuyEnd, window, "CloseLureStrengtheningEndDialogGUI");
		// The scene is activated and then given one frame, so the start-up setup has run before
		// any test reads sprites or positions.
		StandInEngine.ActivateScene(system, stage, gui);
		StandInEngine.Frame();
	}

	[Fact]
	public void ALureIconEquipsItsLureAndClosingTheWindowPutsItsModelOnTheLine()
	{
		LureScene();
		Player player = Singleton<PlayerManager>.Instance.Player;
		// Lure 4's range box gets six identical (3, 2, 5) entries. Whatever level lure 4 reaches,
		// the fish range box's scale after equipping it is (3, 2, 5).
		Set(((LureInfoTbl.LureInfo[])Get(mLureTable, "m_LureInfo"))[4], "m_RangeBox", new[] { new Vector3(3f, 2f, 5f), new Vector3(3f, 2f, 5f), new Vector3(3f, 2f, 5f), new Vector3(3f, 2f, 5f), new Vector3(3f, 2f, 5f), new Vector3(3f, 2f, 5f) });
		Assert.Equal(new Vector3(80f, -20f, 0f), mCursor.transform.localPosition);	// on the floating minnow
		Assert.Equal("lure_icon01_lock", mIcons[1].GetComponent<tk2dSprite>().CurrentSprite.name);	// not bought
		Assert.True(mLocks[1].gameObject.activeSelf);
		Assert.Equal("lure_equip_buy", mLocks[1].GetComponent<tk2dSprite>().CurrentSprite.name);
		// Lure 1 shows its locked sprite and a buy lock. Lure 4's lock is hidden, so lure 4 is
		// owned from the start and can be equipped.
		Assert.False(mLocks[4].gameObject.activeSelf);

		mOpen.Press();
		StandInEngine.RunSeconds(0.5f);
		Assert.Equal("frame_lure_equip_back", ((tk2dSprite)Get(mEquip, "m_PushBackIcon")).CurrentSprite.name);
		// Owned lure 4 shows its level text. The level text of locked lure 1 is hidden.
		Assert.Equal("Lv1", mEquip.transform.Find("Lv4").GetComponent<Text>().text);
		Assert.False(mEquip.transform.Find("Lv1").gameObject.activeSelf);
		mIcons[1].Press();		// locked: its icon takes no tap
		Assert.Equal(BassLure.LureType.FloatingMinnow, player.CurrentEquipBassLure);
		// Lure 4 is equipped at once, the cursor moves to Icon_4, and the range box takes lure 4's
		// size.
		mIcons[4].Press();
		Assert.Equal(BassLure.LureType.SuspendMinnow, player.CurrentEquipBassLure);
		Assert.Equal(new Vector3(160f, -40f, 0f), mCursor.transform.localPosition);
		Assert.Equal(new Vector3(3f, 2f, 5f), Singleton<FishManager>.Instance.fishRangeBox.transform.localScale);

		mOpen.Press();			// closes: the new lure's model goes on
		StandInEngine.RunSeconds(0.5f);
		GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLure;
		// Closing the window swaps the models. The new clone goes under LureModel, the Line is
		// reparented under the new lure, and the old clone is removed.
		Assert.Equal("bass_lure04(Clone)", lure.name);
		Assert.Same(mLureModel.transform, lure.transform.parent);
		Assert.Same(lure.transform, mLine.transform.parent);
		Assert.Null(mLureModel.transform.Find("bass_lure02(Clone)"));
		// The back icon returns to its push sprite once the window is closed.
		Assert.Equal("frame_lure_equip_push", ((tk2dSprite)Get(mEquip, "m_PushBackIcon")).CurrentSprite.name);
	}

	[Fact]
	public void ALockedLureIsBoughtFromTheEquipWindowAndEquipped()
	{
		LureScene();
		GameManager game = Singleton<GameManager>.Instance;
		// AddPlayerMoney(900 - PlayerMoney) leaves exactly 900 coins, whatever the starting
		// balance. The same form at the second purchase attempt leaves 1200.
		game.AddPlayerMoney(900 - game.PlayerMoney);
		mOpen.Press();
		StandInEngine.RunSeconds(0.5f);

		mLocks[3].Press();
		Assert.True(mBuyDialog.activeSelf);
		Assert.False(Singleton<StageFlow>.Instance.IsTimeTimer);		// the clock stops while buying
		// Lure 3 is priced at 1000, the number both purchase attempts depend on.
		Assert.Equal("1000", mBuyDialog.transform.Find("Price").GetComponent<Text>().text);
		Assert.Equal("lure_icon03", mBuyDialog.transform.Find("Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		mBuyDialog.transform.Find("Buy").GetComponent<tk2dButton>().Press();
		// 900 is less than 1000, so only the shortage dialog opens and lure 3 stays at level 0.
		Assert.True(mShortage.activeSelf);		// 900 coins are not enough
		Assert.Equal(0, game.PlayerData.getLureLv(3));

		game.AddPlayerMoney(1200 - game.PlayerMoney);
		// The shortage dialog is closed by hand, and the lock is pressed again to reopen the buy
		// dialog for the second attempt.
		mShortage.SetActive(false);
		mLocks[3].Press();
		mBuyDialog.transform.Find("Buy").GetComponent<tk2dButton>().Press();
		// 1200 - 1000 leaves 200 coins, and lure 3 goes to level 1.
		Assert.Equal(200, game.PlayerMoney);
		Assert.Equal(1, game.PlayerData.getLureLv(3));
		Assert.True(mBuyEnd.activeSelf);
		mBuyEnd.transform.Find("BuyEndOk").GetComponent<tk2dButton>().Press();

		Assert.False(mBuyEnd.activeSelf);
		// After OK, lure 3 shows its unlocked icon, its lock and level show as owned, and it is
		// equipped with the cursor at (120, -30). The clock runs again.
		Assert.Equal("lure_icon03", mIcons[3].GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(mLocks[3].gameObject.activeSelf);
		Assert.Equal("Lv1", mEquip.transform.Find("Lv3").GetComponent<Text>().text);
		Assert.Equal(BassLure.LureType.ShallowCrank, Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure);
		Assert.Equal(new Vector3(120f, -30f, 0f), mCursor.transform.localPosition);
		Assert.True(Singleton<StageFlow>.Instance.IsTimeTimer);
	}

	// --- the pause menu's item list ---

	// The item window with a count, frame, count badge, back icon and black frame for each item, and three timer texts
	// (hour, minute, colon) for each timed item; it opens inactive, as the pause menu's item button shows it.
	static GameObject ItemWindow()
	{
		GameObject window = Object("ItemWindow");
		// n is the item count. Count, Frame, Num, Back and Black each get one object per item,
		// with names suffixed by the item index.
		int n = (int)ItemManager.ItemName.Num;
		// texts makes three timer texts per timed item, suffixed 0 to 2. For example, RodTime0 to
		// RodTime2; the test reads RodTime1.
		System.Func<string, Text[]> texts = name => { Text[] t = new Text[3]; for (int i = 0; i < 3; i++) t[i] = Add<Text>(Child(name + i, window)); return t; };
		System.Func<string, GameObject[]> objects = name => { GameObject[] o = new GameObject[n]; for (int i = 0; i < n; i++) o[i] = Child(name + i, window); return o; };
		Text[] counts = new Text[n];
		tk2dSprite[] frames = new tk2dSprite[n];
		for (int i = 0; i < n; i++)
		{
			counts[i] = Add<Text>(Child("Count" + i, window));
			frames[i] = Sprite("Frame" + i, window);
			// Each item frame gets a BoxCollider.
			Add<BoxCollider>(frames[i].gameObject);
		}
		Text fish0 = Add<Text>(Child("BoosterFish", window)), fish5 = Add<Text>(Child("BigFish", window));
		GameObject extension = Child("Extension", window);
		// The extension object gets a BoxCollider that the item window can enable or disable.
		// m_CloseShowIcon holds three hidden objects that closing the window is expected to show.
		Add<ItemWindowGUI>(window, new { m_PossessionNumText = counts, m_IconFrame = frames, m_ItemNum = objects("Num"),
			m_BackIcon = objects("Back"), m_TimeBlackItem = objects("Black"), m_AppealBoosterIcon = Sprite("BoosterIcon", window), m_BigFishIcon = Sprite("BigFishIcon", window),
			m_ArrowIcon = Sprite("Arrow", window), m_AppealBoosterFishName = Add<AutoTextSetter>(fish0.gameObject, new { m_Text = fish0 }),
			m_BigFishFishName = Add<AutoTextSetter>(fish5.gameObject, new { m_Text = fish5 }), m_AppealBoosterTimer = texts("BoosterTime"), m_RangeUpBoosterTimer = texts("RangeTime"),
			m_TargetCameraTimer = texts("TargetTime"), m_WideSonarTimer = texts("SonarTime"), m_FishDiscriminationTimer = texts("KindTime"), m_BigBassSearcherTimer = texts("BigTime"),
			m_ProfessionalRodTimer = texts("RodTime"), m_HighPowerReelTimer = texts("ReelTime"), m_StrongHookTimer = texts("HookTime"),
			mExtensionItemNum = Add<Text>(Child("ExtensionCount", window)), mExtensionItemIcon = Child("ExtensionIcon", window, false), mExtensionItemBoxCollider = Add<BoxCollider>(extension),
			m_CloseShowIcon = new[] { Child("Fishing", window, false), Child("ItemBoat", window, false), Child("Equip", window, false) } });
		// The Close button sends CloseItemWindow to the item window itself.
		Button("Close", window, window, "CloseItemWindow");
		return window;
	}

	[Fact]
	public void ThePauseMenusItemListShowsTheCountsAndTheTimeLeftOfAnItemInEffect()
	{
		GameObject system = GameFightTests.StageManagers();
		ItemTableBase items = new ItemTableBase();
		System.Collections.Generic.List<ItemTableClass> rows = (System.Collections.Generic.List<ItemTableClass>)Get(items, "list");
		// Every item row gets time 5 and coefficient 1.5. A timed item therefore runs out once 5
		// item seconds have passed.
		for (int i = 0; i < (int)ItemManager.ItemName.Num; i++) rows.Add(new ItemTableClass("Item0" + i, new ItemInfo { time = 5f, coefficient = 1.5f }));
		Add<ItemManager>(system, new { m_ItemInfo = Add<ItemInfoTbl>(system, new { m_ItemInfoExtend = items }) });
		Add<StageFlow>(system);
		// Ten big-fish icons are made, all starting hidden.
		GameObject[] bigFishIcons = new GameObject[10];
		for (int i = 0; i < bigFishIcons.Length; i++) bigFishIcons[i] = Child("BigFishIcon" + i, system, false);
		FishManager fish = Add<FishManager>(system, new { m_MoreBigSizeIcon = bigFishIcons, m_SonarGUI = Child("Sonar", system), m_WideSonarGUI = Child("WideSonar", system, false),
			mTargetFishCanvas = Child("TargetFishCanvas", system).transform });
		GameObject cameras = Child("StageCameraManager", system);
		Add<StageCameraManager>(cameras, new { m_StageCameraManager = cameras.transform }).enabled = false;	// the boat camera registers; switching is the other helpers' job
		Add<BoatCamera>(Child("BoatCamera", cameras));
		GameObject pad = Child("VirtualPad", system);
		// The pad sprite is scaled to 200 by 200 and given a BoxCollider. The test only checks
		// that closing the item list reactivates the pad.
		Add<tk2dSprite>(pad).scale = new Vector3(200f, 200f, 1f);
		Add<BoxCollider>(pad);
		Add<VirtualPad>(pad, new { AnalogPad = Add<tk2dButton>(pad), AnalogKey = Sprite("AnalogKey", pad), m_HandleGUI = Child("Handle", pad) });
		GameObject window = ItemWindow();
		StandInEngine.ActivateScene(system);
		GameManager game = Singleton<GameManager>.Instance;
		game.GameStatus = GameManager.GameStatusNum.FreeFishing;
		// Item 3 is given 2 and item 6 is given 4. These are the counts the window must show when
		// it opens.
		game.PlayerData.setItemPossessionNum(3, 2);
		game.PlayerData.setItemPossessionNum(6, 4);
		StandInEngine.Frame();
		fish.enabled = false;	// after its Start: its fish search is the other helpers' job
		System.Func<string, Transform> find = name => window.transform.Find(name);

		Singleton<VirtualPad>.Instance.gameObject.SetActive(false);	// the pause menu opens the item list
		window.SetActive(true);
		// One frame after opening is enough for the counts, frames and extension state to be
		// drawn.
		StandInEngine.Frame();
		Assert.Equal("2", find("Count3").GetComponent<Text>().text);
		Assert.Equal("4", find("Count6").GetComponent<Text>().text);
		Assert.Equal("button_item_a", find("Frame6").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(find("Num6").gameObject.activeSelf);
		Assert.False(find("RodTime1").gameObject.activeSelf);
		// In free fishing, the extension count is yellow and its collider is enabled. Under
		// Tournament, later in this test, it turns white and disabled.
		Assert.Equal(Color.yellow, find("ExtensionCount").GetComponent<Text>().color);
		Assert.True(find("Extension").GetComponent<BoxCollider>().enabled);

		Singleton<ItemManager>.Instance.FlagOn(ItemManager.ItemFlag06);	// the professional rod used (UseItemWindowGUI)
		// The count is lowered by hand; turning the flag on does not change the count itself.
		game.PlayerData.setItemPossessionNum(6, 3);
		StandInEngine.RunSeconds(3.1f);		// 0.33 item seconds a second
		Assert.Equal("3", find("Count6").GetComponent<Text>().text);
		Assert.Equal("button_item_c_jp", find("Frame6").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(find("Num6").gameObject.activeSelf);
		Assert.True(find("RodTime1").gameObject.activeSelf);
		// RodTime1 is item 6's second timer text, shown only while the rod's time runs. Items not
		// in effect, such as item 3, keep the plain frame.
		Assert.Equal("03", find("RodTime1").GetComponent<Text>().text);
		Assert.True(find("Back6").gameObject.activeSelf && find("Black6").gameObject.activeSelf);
		Assert.Equal("button_item_a", find("Frame3").GetComponent<tk2dSprite>().CurrentSprite.name);

		// The two runs add up to 3.1 + 12.2 = 15.3 s. At the rate above that is about 5.05 item
		// seconds, just past the time of 5, so the frame and timer go back to normal.
		StandInEngine.RunSeconds(12.2f);	// its time is up
		Assert.Equal("button_item_a", find("Frame6").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(find("RodTime1").gameObject.activeSelf);

		window.SetActive(false);
		game.GameStatus = GameManager.GameStatusNum.Tournament;	// no time extension in a tournament
		// No frame runs between reactivating the window and the asserts. The tournament state must
		// therefore show as soon as the window is active again.
		window.SetActive(true);
		Assert.Equal(Color.white, find("ExtensionCount").GetComponent<Text>().color);
		Assert.True(find("ExtensionIcon").gameObject.activeSelf);
		Assert.False(find("Extension").GetComponent<BoxCollider>().enabled);

		find("Close").GetComponent<tk2dButton>().Press();	// back to the boat: the lure equip button stays hidden
		Assert.False(window.activeSelf);
		Assert.True(find("Fishing").gameObject.activeSelf && find("ItemBoat").gameObject.activeSelf);
		Assert.False(find("Equip").gameObject.activeSelf);
		// Closing the item list turns the virtual pad back on.
		Assert.True(pad.activeSelf);
	}

	// --- tournament time-up ---

	// The server's time record: the event calendar started `days` days ago.
	static void ServerDay(int days)
	{
		// The record's fields are filled and saved, then GetNiftyTime is asked to fetch it. Four
		// frames follow before callers read the result.
		NCMB.NCMBObject time = new NCMB.NCMBObject("TimeManager_Google");
		time["version"] = 0; time["forcedVersion"] = 0; time["eventState"] = 1; time["purchaseEndFlag"] = false; time["coinPresent"] = 0;
		// The start time is UtcNow shifted by 9 - 1 hours and then back by days. lastDate is 30
		// days after it, and releaseData is the start day.
		System.DateTime start = System.DateTime.UtcNow.AddHours(9 - 1).AddDays(-days);
		time["startDate"] = start.ToString("yyyy/MM/dd HH:mm");
		time["lastDate"] = start.AddDays(30).ToString("yyyy/MM/dd");
		time["releaseData"] = start.ToString("yyyy/MM/dd");
		time.SaveAsync();
		StandInEngine.Frame();
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		StandInEngine.Frames(4);
	}

	[Fact]
	public void TimeUpInATournamentSendsTheResultAndOpensTheCatchLogWithTheStanding()
	{
		Program.Start();
		// The 13 passed here must match the 13 used for GetTournamentNum below; change both
		// together.
		ServerDay(13);
		GameManager game = Singleton<GameManager>.Instance;
		NCMBEventManager ncmb = Singleton<NCMBEventManager>.Instance;
		ncmb.SetProfileData(false);
		StandInEngine.Frames(3);
		game.GameStatus = GameManager.GameStatusNum.Tournament;
		// GetTournamentNum is 13 modulo TournamentNum. The sent record is looked up in the class
		// "TournamentData" plus that number.
		game.GetTournamentNum = 13 % Bass3Define.TournamentNum;		// as TournamentGUI when the tournament starts
		string className = "TournamentData" + game.GetTournamentNum;

		GameObject system = Object("StageSystem");
		// The stage system is built by hand with a Player. This test does not use StageManagers.
		PlayerManager players = Add<PlayerManager>(system, new { m_Player = Add<Player>(Child("Player", system)) });
		Add<ItemManager>(system, new { m_ItemInfo = Add<ItemInfoTbl>(system, new { m_ItemInfoExtend = new ItemTableBase() }) });
		Add<FishManager>(system).enabled = false;
		GameObject gui = Object("InGameGUI");
		GameObject rank = Child("TournamentEndNowRank", gui);
		GameObject filter = Child("Filter", rank, false), rankWindow = Child("Window", rank, false);
		Add<TournamentEndNowRankGUI>(rank, new { mFilter = filter, mWindow = rankWindow, mRankText = Add<Text>(Child("Rank", rankWindow)) });
		// The FishListLog row template has six Texts and a RawImage and is registered at
		// "GUI/FishListLog". The test reads the Weight text of its first instance under Content.
		GameObject row = new GameObject("FishListLog");
		foreach (string name in new[] { "Length", "Weight", "Time", "FishType", "WeightUnit", "LengthUnit" }) Add<Text>(Child(name, row));
		Add<RawImage>(Child("Image", row));
		StandInEngine.MakeAsset(row);
		Resources.Register("GUI/FishListLog", row);
		GameObject log = Child("FishLogGUI", gui, false);
		GameObject content = Child("Content", log);
		Text description = Add<Text>(Child("Description", log));
		FishLogGUI fishLog = Add<FishLogGUI>(log, new { m_BoatMoveGUI = Child("BoatMove", gui), m_CastingGUI = Child("Casting", gui, false), m_AnotherWindowCamera = Child("AnotherWindow", gui),
			m_CastingCamera = Child("CastingCamera", gui, false), m_HideGameObject = new GameObject[0], m_ResultHideGameObject = new GameObject[0],
			m_DescriptionText = Add<AutoTextSetter>(description.gameObject, new { m_Text = description }), m_ScrollViewContent = content,
			m_ContentRectTrans = Add<RectTransform>(content), m_FishIconImage = new Texture[(int)FishManager.FishType.Num], m_OkButton = Child("Ok", log),
			m_QuitButton = Child("Quit", log), m_BackButton = Child("Back", log) });
		GameObject timeUp = Child("TimeUp", gui, false);
		tk2dSprite sprite = Add<tk2dSprite>(timeUp);
		// The time-up sprite fades over 1 s, then EndAnime is called on the TimeUp object.
		SpriteAlphaBouncingAnimation alpha = Add<SpriteAlphaBouncingAnimation>(timeUp, new { sprite, scalingTime = 1f, lastAlpha = 1f, targetObject = timeUp, methodName = "EndAnime" });
		Add<TimeUpAlphaAnime>(timeUp, new { timeUpAnime = alpha, m_FishLogGUI = fishLog, m_SecondTime = 0.5f, mMissionFailed = Child("MissionFailed", gui, false), mMissionClear = Child("MissionClear", gui, false) });
		StandInEngine.ActivateScene(system, gui);
		StandInEngine.Frame();
		// A single catch weighing 1500 is recorded. Its weight reappears as "1500.00" in the catch
		// log row.
		players.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.LargeMouthBass, weight = 1500f, length = 45f, hourTime = 9, minuteTime = 5, smallOrMore = true, designationKind = true });

		timeUp.SetActive(true);		// the clock's time-up (TimeManage)
		// RunUntil is given a limit of 300, and its true result means the time-up message closed
		// within that limit.
		Assert.True(StandInEngine.RunUntil(() => !timeUp.activeSelf, 300));

		// Exactly one record is saved in this tournament's class. It carries the profile's id, and
		// its ObjectId is stored as this tournament's data id.
		NCMB.NCMBObject sent = Assert.Single(NCMB.NCMBStandIn.All(className));
		Assert.Equal(game.NiftyCloudData.ProfileId, sent["ProfileId"]);
		Assert.Equal(sent.ObjectId, game.NiftyCloudData.TournamentDataId[game.GetTournamentNum]);
		Assert.True(log.activeSelf);
		Assert.False(log.transform.Find("Back").gameObject.activeSelf);	// the result's log: OK only
		Assert.Equal(1, content.transform.childCount);
		Assert.Equal("1500.00", content.transform.GetChild(0).Find("Weight").GetComponent<Text>().text);
		Assert.True(filter.activeSelf && rankWindow.activeSelf);
		// Thirty more frames pass before the standing is read. The player is the only entry, so
		// the rank is 1.
		StandInEngine.Frames(30);
		Assert.Equal(1, game.TournamentPlayerRank);
		Assert.Equal("1位", rankWindow.transform.Find("Rank").GetComponent<Text>().text);	// alone in the standings
	}

	[Fact]
	public void TimeUpInAMissionAfterTheExtensionEndsItFailed()
	{
		GameObject system = GameFightTests.StageManagers();
		Add<ItemManager>(system, new { m_ItemInfo = Add<ItemInfoTbl>(system, new { m_ItemInfoExtend = new ItemTableBase() }) });
		Add<FishManager>(system).enabled = false;
		GameObject gui = Object("InGameGUI");
		GameObject failed = Child("MissionFailed", gui, false), clear = Child("MissionClear", gui, false), log = Child("FishLogGUI", gui, false);
		GameObject timeUp = Child("TimeUp", gui, false);
		SpriteAlphaBouncingAnimation alpha = Add<SpriteAlphaBouncingAnimation>(timeUp, new { sprite = Add<tk2dSprite>(timeUp), scalingTime = 1f, lastAlpha = 1f, targetObject = timeUp, methodName = "EndAnime" });
		// The FishLogGUI here is bare; a failed mission must not open it.
		Add<TimeUpAlphaAnime>(timeUp, new { timeUpAnime = alpha, m_FishLogGUI = Add<FishLogGUI>(log), m_SecondTime = 0.5f, mMissionFailed = failed, mMissionClear = clear });
		StandInEngine.ActivateScene(system, gui);
		GameManager game = Singleton<GameManager>.Instance;
		game.GameStatus = GameManager.GameStatusNum.Mission;
		// The mission type is set through the private mission info to Solo_Mission.
		Set(game, "m_MissionInformation", new MissionInfoTbl.MissionInfo { missionType = GameManager.MissionType.Solo_Mission });
		Singleton<ItemManager>.Instance.FlagOn(ItemManager.ItemFlag09);	// the time was extended once: no second video
		StandInEngine.Frame();

		timeUp.SetActive(true);
		// 0.6 s is past m_SecondTime of 0.5, yet the message must still be up and the failure not
		// yet shown.
		StandInEngine.RunSeconds(0.6f);
		Assert.True(timeUp.activeSelf);		// the message stays up for its time
		Assert.False(failed.activeSelf);
		Assert.True(StandInEngine.RunUntil(() => !timeUp.activeSelf, 120));

		// Only the failure is shown. The catch log stays closed and no tournament record is saved.
		Assert.True(failed.activeSelf);
		Assert.False(clear.activeSelf);
		Assert.False(log.activeSelf);
		Assert.Empty(NCMB.NCMBStandIn.All("TournamentData" + game.GetTournamentNum));
	}

	// --- the catch log page ---

	[Fact]
	public void TheCatchLogPageFillsEachOfItsRows()
	{
		GameObject system = GameFightTests.StageManagers();
		GameObject page = Object("FishingLogGUI");
		GameObject panel = Child("Panel", page, false);
		System.Func<string, GameObject, NumberCounter> counter = (name, parent) => { GameObject go = Child(name, parent);
			// Each counter has two digit sprites, Tens and Ones, with the base name "num_" and
			// zero alignment. shown drops the first four characters of each digit sprite's name,
			// so a value of 5 reads "05".
			return Add<NumberCounter>(go, new { baseSpriteName = "num_", align = NumberCounter.Type.ZeroAligned, numbers = new[] { Sprite("Tens", go), Sprite("Ones", go) } }); };
		// Three slots, but only two rows are built; the third slot stays null.
		FishData[] rows = new FishData[3];
		for (int i = 0; i < 2; i++)
		{
			GameObject row = Child("Row" + i, panel);
			rows[i] = Add<FishData>(row, new { minutes = counter("Minutes", row), seconds = counter("Seconds", row), targetName = Sprite("Name", row),
				weight = counter("Weight", row), length = counter("Length", row) });
		}
		FishingLogGUI log = Add<FishingLogGUI>(page, new { GUI = panel, fishData = rows, oneTouchMove = 1 });	// the last row left empty in the scene
		tk2dButton up = Button("Up", page, page, "TouchArrowUp"), down = Button("Down", page, page, "TouchArrowDown");
		StandInEngine.ActivateScene(system, page);
		StandInEngine.Frame();
		// The landing's record: a largemouth at 9:45, then a bluegill at 10:05.
		Singleton<PlayerManager>.Instance.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.LargeMouthBass, weight = 42f, length = 35f, hourTime = 9, minuteTime = 45 });
		Singleton<PlayerManager>.Instance.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.BlueGill, weight = 18f, length = 12f, hourTime = 10, minuteTime = 5 });
		// shown joins the name sprite with the Minutes, Seconds, Weight and Length digits. The
		// largemouth caught at 9:45 reads "09 45 42 35", so Minutes shows the hour and Seconds
		// shows the minute.
		System.Func<string, string> shown = row => panel.transform.Find(row + "/Name").GetComponent<tk2dSprite>().CurrentSprite.name + string.Concat(
			new[] { "Minutes", "Seconds", "Weight", "Length" }.Select(n => " " + panel.transform.Find(row + "/" + n + "/Tens").GetComponent<tk2dSprite>().CurrentSprite.name.Substring(4)
				+ panel.transform.Find(row + "/" + n + "/Ones").GetComponent<tk2dSprite>().CurrentSprite.name.Substring(4)));

		log.Open();
		Assert.True(panel.activeSelf);
		Assert.Equal("fish_name_common_00_jp 09 45 42 35", shown("Row0"));
		Assert.Equal("fish_name_common_02_jp 10 05 18 12", shown("Row1"));
		// With oneTouchMove of 1, Up shifts the list by one. Row0 shows the bluegill, and Row1
		// hides because there is no third fish.
		up.Press();
		Assert.Equal("fish_name_common_02_jp 10 05 18 12", shown("Row0"));
		Assert.False(rows[1].gameObject.activeSelf);	// no third fish
		// Down shifts back, restoring the first fish in Row0 and showing Row1 again.
		down.Press();
		Assert.Equal("fish_name_common_00_jp 09 45 42 35", shown("Row0"));
		Assert.True(rows[1].gameObject.activeSelf);
	}
}
