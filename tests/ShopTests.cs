// Jobs of the shop (header and tabs, items, lures, faces, clothes, boats), the coin store and
// full upgrade over the unpaid billing stand-in, and the rewarded-video bonuses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test reaches the shop, store or settings through the start program; each scene's own
/// objects are then built by hand with the references its scene file would set.
/// </summary>
public class ShopTests : SceneTest
{
	// The Shop scene's objects, with the references its scene file sets.
	class ShopScene
	{
		/// <summary>
		/// BuildShop fills these fields, so tests read them instead of finding objects by name.
		/// </summary>
		public ShopGUIManager manager;
		public GameObject[] categories;
		public Text coins;
		public tk2dSprite[] icons;
		/// <summary>
		/// The coin-shortage and purchase-warning windows are shared by every tab; itemEnd is the
		/// item tab's end dialog.
		/// </summary>
		public GameObject shortage, warning, itemEnd;
		public ItemPurchaseGUI items;
		public ItemListGUI[] itemButtons;
		public ItemPurchaseDialogGUI itemDialog;
		public LureStrengtheningGUI lures;
		public LureListGUI[] lureButtons;
		public LureStrengtheningDialogGUI lureDialog;
		public FacePurchaseGUI faces;
		public FacePurchaseButtonIndex[] faceButtons;
		public FacePurchaseDialogGUI faceDialog;
		public ClothesPurchaseGUI clothes;
		public ClothesPurchaseButtonIndex[] clothesButtons;
		public ClothesPurchaseDialogGUI clothesDialog;
		public BoatPurchaseGUI boats;
		public BoatPurchaseDialogGUI boatDialog;
	}

	/// <summary>
	/// Unlike SceneTest.Object, the child is active by default so it wakes with its parent; pass
	/// false for windows that start closed.
	/// </summary>
	static GameObject Child(string name, GameObject parent, bool active = true)
	{
		GameObject go = SceneSetup.Object(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Makes n active children named name0 to name(n−1).
	/// </summary>
	static GameObject[] Children(string name, GameObject parent, int n) => Enumerable.Range(0, n).Select(i => Child(name + i, parent)).ToArray();

	static T[] Many<T>(string name, GameObject parent, int n) where T : Component => Children(name, parent, n).Select(go => go.AddComponent<T>()).ToArray();

	// The rows of a list: each row's button component knows its index and the list.
	static T[] Rows<T>(string name, GameObject parent, int n, string indexField, string listField, object list) where T : Component
		=> Enumerable.Range(0, n).Select(i => SceneSetup.Add<T>(Child(name + i, parent), indexField, i, listField, list)).ToArray();

	static GameObject[] Objects(Component[] parts) => parts.Select(c => c.gameObject).ToArray();

	static T Part<T>(string name, GameObject parent) where T : Component => Child(name, parent).AddComponent<T>();

	/// <summary>
	/// A label whose AutoTextSetter writes into a separate Text created beside it under the same
	/// parent.
	/// </summary>
	static AutoTextSetter Label(string name, GameObject parent) => Add<AutoTextSetter>(Child(name, parent), new { m_Text = Part<Text>("Text", parent) });

	/// <summary>
	/// Each read returns a fresh two-slot texture array with both slots null, so no two components
	/// share one.
	/// </summary>
	static Texture[] JpEn => new Texture[2];

	/// <summary>
	/// Gives step × 1 up to step × n; Prices(9,100) is 100, 200, …, 900.
	/// </summary>
	static int[] Prices(int n, int step) => Enumerable.Range(1, n).Select(i => i * step).ToArray();

	// Shop prices: boats 3000 a step from the second, faces 100 a step, clothes 200 a step, lure level n→n+1 costs 100*n.
	static ShopInfoTbl ShopTable(GameObject parent)
	{
		// One all-ones array serves as every boat's speed, acceleration and steering scale.
		float[] one = { 1f, 1f, 1f, 1f, 1f, 1f };
		return Add<ShopInfoTbl>(Child("ShopInfoTbl", parent), new { m_ShopInfo = new ShopInfoTbl.ShopInfo {
			boatPrice = new[] { 0, 3000, 6000, 9000, 12000, 15000 }, speedParamScale = one, accelParamScale = one, steeringParamScale = one,
			strengtheningLureCoin = Prices(9, 100), facePrice = Prices(20, 100), clothesPrice = Prices(20, 200) } });
	}

	// Items: item i costs 100*(i+1) coins for 5 of them.
	static ItemInfoTbl ItemTable(GameObject parent)
	{
		// The table object starts inactive and is made active only after its list has been set by
		// reflection.
		ItemInfoTbl table = Add<ItemInfoTbl>(Child("ItemInfoTbl", parent, false), new { m_ItemInfoExtend = new ItemTableBase() });
		List<ItemTableClass> rows = new List<ItemTableClass>();
		for (int i = 0; i < 10; i++) rows.Add(new ItemTableClass("Item" + i, new ItemInfo { price = 100 * (i + 1), purchaseNum = 5 }));
		Set(table.m_ItemInfoExtend, "list", rows);
		table.gameObject.SetActive(true);
		return table;
	}

	static LureInfoTbl LureTable(GameObject parent)
	{
		LureInfoTbl.LureInfo[] lures = new LureInfoTbl.LureInfo[10];
		// Every lure shares the same ten reinforcement factors, 1.0 to 1.9, for both power and
		// range.
		float[] lv = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f };
		for (int i = 0; i < lures.Length; i++) lures[i] = new LureInfoTbl.LureInfo { m_PowerLvReinforcement = lv, m_RangeLvReinforcement = lv };
		return Add<LureInfoTbl>(Child("LureInfoTbl", parent), new { m_LureInfo = lures });
	}

	static ShopScene BuildShop()
	{
		// Builds the GUI camera, the debug manager, a stage with one course and camera point for
		// each course type, the boat, the player, and the shop GUI with its five tabs.
		ShopScene s = new ShopScene();
		GameObject camera = SceneSetup.Object("GUICamera");
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);
		GameObject debug = SceneSetup.Object("DebugManager");
		Add<DebugManager>(debug, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		GameObject stage = SceneSetup.Object("StageParent");
		GameObject[] courses = Children("Course", stage, (int)GameManager.CourseType.Num);
		Transform[] views = new Transform[courses.Length];
		for (int i = 0; i < courses.Length; i++) views[i] = Child("CameraPoint", courses[i]).transform;
		GameObject stageCamera = Child("StageCamera", stage);
		Add<StageParent>(stage, new { m_Stage = courses, m_Camera = stageCamera.transform, m_StageCameraTrans = views, m_SkyMaterial = new Material[0] });
		GameObject boat = SceneSetup.Object("BoatManager");
		GameObject boatModel = Child("Boat", boat);
		Add<MeshRenderer>(boatModel);
		Add<BoatManager>(boat, new { m_Boat = Add<Boat>(boatModel) });
		GameObject player = SceneSetup.Object("PlayerManager");
		Add<PlayerManager>(player);

		GameObject root = SceneSetup.Object("ShopGUI");
		ShopInfoTbl shop = ShopTable(root);
		s.shortage = Child("CoinShortageGUI", root, false);
		s.warning = Child("PurchaseWarningGUI", root, false);
		// The tab indices are 0 items, 1 boats, 2 lures, 3 faces and 4 clothes; every tab starts
		// inactive, and each gets a Content RectTransform for its scroll view.
		s.categories = new GameObject[5];
		RectTransform[] contents = new RectTransform[5];
		for (int i = 0; i < 5; i++)
		{
			s.categories[i] = Child("Category" + i, root, false);
			contents[i] = Child("Content", s.categories[i]).AddComponent<RectTransform>();
		}

		// アイテム
		GameObject c = s.categories[0];
		ItemInfoTbl itemTable = ItemTable(root);
		s.itemEnd = Child("ItemPurchaseEndDialog", root, false);
		s.itemDialog = Add<ItemPurchaseDialogGUI>(Child("ItemPurchaseDialog", root, false), new { m_ItemInfoTbl = itemTable,
			m_ItemIcon = Part<tk2dSprite>("Icon", root), m_ItemNameText = Label("Name", root), m_ItemDescription = Label("Description", root),
			m_PurchaseNum = Part<Text>("Num", root), m_ItemPrice = Part<Text>("Price", root), m_ItemPurchaseEndDialogGUI = s.itemEnd,
			m_ItemPurchaseEndDialogItemName = Label("EndName", s.itemEnd), m_ItemPurchaseEndDialogItemIcon = Part<tk2dSprite>("EndIcon", s.itemEnd),
			m_ItemPurchaseEndDialogItemPurchaseNum = Part<Text>("EndNum", s.itemEnd), m_CoinShortageGUI = s.shortage, m_PurchaseWarningGUI = s.warning });
		s.items = Add<ItemPurchaseGUI>(c, new { m_ItemInfoTbl = itemTable, m_ItemPurchaseEndDialogGUI = s.itemEnd, m_CoinNumText = Many<Text>("Coin", c, 10),
			m_PurchaseNumText = Many<Text>("Num", c, 10), m_PossessionNumText = Many<Text>("Have", c, 10), m_PurchaseButton = Many<RawImage>("Buy", c, 10),
			m_PurchaseButtonTexture = JpEn, m_Content = contents[0] });
		// Each item row's ItemListGUI holds its index and the purchase dialog it opens.
		s.itemButtons = Rows<ItemListGUI>("Item", c, 10, "m_ItemIndex", "m_ItemPurchaseDialog", s.itemDialog);

		// ボート
		c = s.categories[1];
		GameObject boatEnd = Child("BoatPurchaseEndDialog", root, false);
		s.boatDialog = Add<BoatPurchaseDialogGUI>(Child("BoatPurchaseDialog", root, false), new { m_ShopInfoTbl = shop, m_BoatName = Label("Name", root),
			m_BoatIcon = Part<tk2dSprite>("Icon", root), m_SpeedBarMain = Child("Speed", root), m_SpeedBarRight = Child("SpeedR", root),
			m_AccelBarMain = Child("Accel", root), m_AccelBarRight = Child("AccelR", root), m_SteeringBarMain = Child("Steer", root),
			m_SteeringBarRight = Child("SteerR", root), m_Price = Part<Text>("Price", root), m_PurchaseEndDialog = boatEnd, m_CoinShortageGUI = s.shortage,
			m_PurchaseEndDialogBoatIcon = Part<tk2dSprite>("EndIcon", boatEnd), m_PurchaseEndDialogBoatName = Label("EndName", boatEnd) });
		RawImage[] equip = Many<RawImage>("Equip", c, 6), drive = Many<RawImage>("TestDrive", c, 6), buy = Many<RawImage>("Buy", c, 6), using_ = Many<RawImage>("Using", c, 6);
		s.boats = Add<BoatPurchaseGUI>(c, new { m_ShopInfoTbl = shop, m_BoatPriceText = Many<Text>("Price", c, 6), m_CoinIcon = Children("CoinIcon", c, 6),
			m_PurchaseDialogGUI = s.boatDialog, m_PurchaseEndDialogGUI = boatEnd, m_PlayerEquip = Objects(using_), m_EquipButton = Objects(equip),
			m_TestDriveButton = Objects(drive), m_PurchaseButton = Objects(buy), m_PurchaseButtonTexture = JpEn, m_TestDriveTexture = JpEn,
			m_EquipTexture = JpEn, m_PlayerEquipTexture = JpEn, m_PurchaseButtonRawImage = buy, m_TestDriveRawImage = drive,
			m_EquipRawImage = equip, m_PlayerEquipRawImage = using_, m_Content = contents[1] });
		// The boat dialog and the boat list refer to each other, so the dialog's back reference is
		// set once the list exists; the face and clothes pairs below do the same.
		Set(s.boatDialog, "m_BoatPurchaseGUI", s.boats);

		// ルアー
		c = s.categories[2];
		GameObject lureEnd = Child("LureStrengtheningEndDialog", root, false);
		s.lureDialog = Add<LureStrengtheningDialogGUI>(Child("LureStrengtheningDialog", root, false), new { m_ShopInfoTbl = shop,
			m_LurePurchaseNum = Part<Text>("Price", root), m_LureLv = Part<Text>("Lv", root), m_LureName = Label("Name", root), m_LureIcon = Part<tk2dSprite>("Icon", root),
			m_AppealPowerBarMain = Child("Power", root), m_AppealRangeBarMain = Child("Range", root), m_AppealPowerBarRight = Child("PowerR", root),
			m_AppealRangeBarRight = Child("RangeR", root), m_AppealPowerNextBarMain = Child("NextPower", root), m_AppealRangeNextBarMain = Child("NextRange", root),
			m_AppealPowerNextBarRight = Child("NextPowerR", root), m_AppealRangeNextBarRight = Child("NextRangeR", root), m_LureStrengtheningEndDialogGUI = lureEnd,
			m_CoinShortageGUI = s.shortage, m_LureNameText = Label("EndName", lureEnd), m_EndDialogLureIcon = Part<tk2dSprite>("EndIcon", lureEnd),
			m_StrengthText = Part<Text>("EndText", lureEnd), m_LureInfoTbl = LureTable(root), m_StrengthFixText = Part<Text>("Fix", root),
			m_StrengthMaxFixText = Part<Text>("MaxFix", root), m_StrengthButton = Part<tk2dSprite>("StrengthButton", root), m_PurchaseText = Label("Buy", root),
			m_LevelUpSprite = Child("LevelUp", lureEnd), m_CancelButton = Part<tk2dSprite>("Cancel", root), m_NowCoinText = Part<Text>("NowCoin", root) });
		RawImage[] strength = Many<RawImage>("Strength", c, 10), done = Many<RawImage>("Max", c, 10);
		s.lures = Add<LureStrengtheningGUI>(c, new { m_ShopInfotbl = shop, m_LureLevelText = Many<Text>("Lv", c, 10), m_CoinNum = Many<Text>("Coin", c, 10),
			m_WhiteBack = Children("Back", c, 10), m_CoinIcon = Children("CoinIcon", c, 10), m_StrengthButton = strength, m_StrengthCompButton = done,
			m_LureStrengtheningEndDialogGUI = lureEnd, m_StrengthRawImage = strength, m_MaxStrengthRawImage = done, m_StrengthTexture = JpEn,
			m_MaxStrengthTexture = JpEn, m_BuyTexture = JpEn, m_Content = contents[2] });
		s.lureButtons = Rows<LureListGUI>("Lure", c, 10, "m_LureIndex", "m_StrengtheDialogGUI", s.lureDialog);

		// 顔
		c = s.categories[3];
		GameObject faceEnd = Child("FacePurchaseEndDialog", root, false);
		s.faceDialog = Add<FacePurchaseDialogGUI>(Child("FacePurchaseDialog", root, false), new { m_ShopInfoTbl = shop, m_FaceName = Label("Name", root),
			m_FaceDescription = Label("Description", root), m_FaceIcon = Part<tk2dSprite>("Icon", root), m_Price = Part<Text>("Price", root),
			m_CoinShortageGUI = s.shortage, m_FacePurchaseEndDialogGUI = faceEnd, m_FaceNameEndDialog = Label("EndName", faceEnd), m_FaceIconEndDialog = Part<tk2dSprite>("EndIcon", faceEnd) });
		s.faces = Add<FacePurchaseGUI>(c, new { m_ShopInfoTbl = shop, m_CoinNum = Many<Text>("Coin", c, 20), m_TryOnRawImgae = Many<RawImage>("TryOn", c, 20),
			m_UseRawImage = Many<RawImage>("Use", c, 20), m_PurchaseRawImgae = Many<RawImage>("Buy", c, 20), m_UsingRawImgae = Many<RawImage>("Using", c, 20),
			m_FacePurchaseDialogGUI = s.faceDialog, m_FacePurchaseEndDialog = faceEnd, m_CoinIcon = Children("CoinIcon", c, 20), m_PurchaseButtonTexture = JpEn,
			m_TryonButtonTexture = JpEn, m_UseTexture = JpEn, m_UsingTexture = JpEn, m_Content = contents[3] });
		Set(s.faceDialog, "m_FacePurchaseGUI", s.faces);
		// Face and clothes rows point at their list GUI rather than at a dialog; the list opens
		// the dialog.
		s.faceButtons = Rows<FacePurchaseButtonIndex>("Face", c, 20, "m_FaceIndex", "m_FacePurchaseGUI", s.faces);

		// 服
		c = s.categories[4];
		GameObject clothesEnd = Child("ClothesPurchaseEndDialog", root, false);
		s.clothesDialog = Add<ClothesPurchaseDialogGUI>(Child("ClothesPurchaseDialog", root, false), new { m_ShopInfoTbl = shop, m_ClothesName = Label("Name", root),
			m_ClothesDescription = Label("Description", root), m_ClothesIcon = Part<tk2dSprite>("Icon", root), m_Price = Part<Text>("Price", root),
			m_CoinShortageGUI = s.shortage, m_ClothesPurchaseEndDialogGUI = clothesEnd, m_ClothesNameEndDialog = Label("EndName", clothesEnd),
			m_ClothesIconEndDialog = Part<tk2dSprite>("EndIcon", clothesEnd) });
		s.clothes = Add<ClothesPurchaseGUI>(c, new { m_ShopInfoTbl = shop, m_CoinNum = Many<Text>("Coin", c, 20), m_TryOnRawImgae = Many<RawImage>("TryOn", c, 20),
			m_UseRawImage = Many<RawImage>("Use", c, 20), m_PurchaseRawImgae = Many<RawImage>("Buy", c, 20), m_UsingRawImgae = Many<RawImage>("Using", c, 20),
			m_ClothesPurchaseDialogGUI = s.clothesDialog, m_ClothesPurchaseEndDialog = clothesEnd, m_CoinIcon = Children("CoinIcon", c, 20), m_PurchaseButtonTexture = JpEn,
			m_TryonButtonTexture = JpEn, m_UseTexture = JpEn, m_UsingTexture = JpEn });
		Set(s.clothesDialog, "m_ClothesPurchaseGUI", s.clothes);
		// Only the clothes end dialog gets an OK button, which sends CloseClothesPurchaseEndDialog
		// to the clothes tab.
		CourseMissionEventTests.Button(Child("OK", clothesEnd), c, "CloseClothesPurchaseEndDialog");
		s.clothesButtons = Rows<ClothesPurchaseButtonIndex>("Clothes", c, 20, "m_ClothesIndex", "m_ClothesPurchaseGUI", s.clothes);

		// m_ScrollBar gets the five Content transforms in tab order.
		s.manager = Add<ShopGUIManager>(root, new { m_ShopCategory = s.categories, m_CoinShortageGUI = s.shortage, m_PurchaseWarningGUI = s.warning,
			m_MainCamera = Child("MainCamera", root), m_BoatCamera = Child("BoatCamera", root, false), m_CourseObject = new GameObject[0],
			m_Boat = boatModel, m_Player = Child("Player", root), m_SkyTexture = Part<MeshRenderer>("Sky", root), m_ScrollBar = contents,
			m_SettingMenuTransTbl = Add<SettingMenuTransTbl>(Child("SettingMenuTransTbl", root),
				new { m_SettingMenuTransTbl = new SettingMenuTransTbl.SettingMenuTrans[(int)GameManager.CourseType.Num] }) });
		GameObject header = Child("ShopMenuGUI", root);
		s.icons = Many<tk2dSprite>("CategoryIcon", header, 5);
		s.coins = Part<Text>("Coin", header);
		Add<ShopMenuGUI>(header, new { m_CategoryIcon = s.icons, m_CoinText = s.coins });
		// Only the lure tab is active, so the shop opens on it.
		s.categories[2].SetActive(true);
		// Everything wakes together, after every reference is in place.
		StandInEngine.ActivateScene(camera, debug, stage, boat, player, root);
		return s;
	}

	// The main menu of a returning player, as the program reaches it.
	static void OpenMenu(string save = "")
	{
		// The start program reads this save string; FirstStart=1 makes a returning player, and
		// each extra player line sets one more saved field.
		PlayerPrefs.SetString("SaveData", "player.FirstStart=1\n" + save);
		Program.Tap(Program.Start());
	}

	// A returning player with coins goes to the shop from the main menu (the Shop scene's objects are created when it loads).
	static ShopScene OpenShop(int coins, string save = "")
	{
		OpenMenu("player.Money=" + coins + "\n" + save);
		ShopScene shop = null;
		// The handler builds the shop when Shop loads, so its objects are created as part of that
		// scene.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Shop") shop = BuildShop(); };
		// moveShopScene starts the change; the wait ends once the shop is built and the fade
		// filter is off, within RunUntil's limit of 600.
		GameObject.Find("GameGUIManager/MainMenuGUI").SendMessage("moveShopScene");
		GameObject fade = (GameObject)Get(Singleton<Fade>.Instance, "filter");
		Assert.True(StandInEngine.RunUntil(() => shop != null && !fade.activeSelf, 600));
		return shop;
	}

	static GameManager Game { get { return Singleton<GameManager>.Instance; } }

	// What the save keeps, read back as the next start reads it.
	static SaveData.PlayerData Kept()
	{
		// A new SaveData reads from storage, so it shows only what was saved, not what GameManager
		// holds in memory.
		SaveData data = new SaveData();
		data.Load();
		return data.playerData;
	}

	// A tap on a list button in a scroll view; drag > 0 moves the finger between down and up (a scroll, not a tap).
	static void Touch(Component target, string message, float drag = 0f)
	{
		// The press happens at y = 0 and the release at y = drag, and the message is sent after
		// the release, so a nonzero drag reads as a scroll.
		Input.mousePosition = Vector3.zero;
		Input.SetMouseButton(0, true);
		StandInEngine.Frame();
		Input.SetMouseButton(0, false);
		Input.mousePosition = new Vector3(0f, drag, 0f);
		target.SendMessage(message);
		StandInEngine.Frame();
	}

	/// <summary>
	/// Checks activeInHierarchy, so an object hidden through a parent also counts as not shown.
	/// </summary>
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

	[Fact]
	public void TheShopShowsCoinsSwitchesTabsRefusesWhatCoinsCannotPayAndGoesBackToTheMainMenu()
	{
		ShopScene shop = OpenShop(1500);
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		Assert.Equal("1500", shop.coins.text);
		// The header icon of the active lure tab uses its _on sprite.
		Assert.Equal("button_shop_lure_on", shop.icons[2].CurrentSprite.name);

		// OpenShopCategory1 switches to boats: the boat tab and icon turn on, and the lure tab and
		// icon turn off.
		shop.manager.SendMessage("OpenShopCategory1");
		StandInEngine.Frame();
		Assert.True(shop.categories[1].activeSelf);
		Assert.False(shop.categories[2].activeSelf);
		Assert.Equal("button_shop_boat_on", shop.icons[1].CurrentSprite.name);
		Assert.Equal("button_shop_lure_off", shop.icons[2].CurrentSprite.name);

		// 15000 coins for the last boat: the coin-shortage window, nothing spent or owned.
		shop.boats.PressedPurchaseButton(5);
		// With 1500 coins the dialog opens the shortage window and closes itself.
		shop.boatDialog.SendMessage("PressPurchaseButton");
		Assert.True(shop.shortage.activeSelf);
		Assert.False(shop.boatDialog.gameObject.activeSelf);
		Assert.Equal(1500, Game.PlayerMoney);
		Assert.False(Game.PlayerData.getBoatPurchased(BoatManager.BoatType.Boat05));
		shop.manager.SendMessage("CloseCoinShortageGUI");
		Assert.False(shop.shortage.activeSelf);

		// Going back through the header reaches the main menu with GameStatus MainMenu and 1500
		// coins saved.
		shop.manager.GetComponentInChildren<ShopMenuGUI>().moveMainMenu();
		Assert.True(StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu" && GameObject.Find("GameGUIManager") != null, 600));
		Assert.Equal(GameManager.GameStatusNum.MainMenu, Game.GameStatus);
		Assert.Equal(1500, Kept().Money);
	}

	[Fact]
	public void BuyingAnItemTakesItsPriceAndAddsItsCountUpToTheLimit()
	{
		ShopScene shop = OpenShop(1000);
		shop.manager.SendMessage("OpenShopCategory0");
		StandInEngine.Frame();
		Text[] prices = (Text[])Get(shop.items, "m_CoinNumText"), have = (Text[])Get(shop.items, "m_PossessionNumText");
		// Item 2's price reads 300.
		Assert.Equal("300", prices[2].text);

		Touch(shop.itemButtons[2], "OpenItemPurchaseDialog", 40f);	// a scroll over the list opens nothing
		Assert.False(shop.itemDialog.gameObject.activeSelf);
		Touch(shop.itemButtons[2], "OpenItemPurchaseDialog");
		Assert.True(shop.itemDialog.gameObject.activeSelf);
		Assert.Equal("300", ((Text)Get(shop.itemDialog, "m_ItemPrice")).text);
		Assert.Equal("×5", ((Text)Get(shop.itemDialog, "m_PurchaseNum")).text);
		// Each OpenItemPurchaseEndDialogGUI buys the open item: 1000 − 300 − 100 leaves 600, with
		// five of each item owned and saved.
		shop.itemDialog.SendMessage("OpenItemPurchaseEndDialogGUI");
		Touch(shop.itemButtons[0], "OpenItemPurchaseDialog");
		shop.itemDialog.SendMessage("OpenItemPurchaseEndDialogGUI");
		StandInEngine.Frame();
		Assert.True(shop.itemEnd.activeSelf);
		Assert.Equal("600", shop.coins.text);
		Assert.Equal("5", have[2].text);
		Assert.Equal("5", have[0].text);
		SaveData.PlayerData kept = Kept();
		Assert.Equal(600, kept.Money);
		Assert.Equal(5, kept.getItemPossessionNum(2));
		Assert.Equal(5, kept.getItemPossessionNum(0));

		// 5 more would pass 9: the warning, nothing spent.
		Touch(shop.itemButtons[2], "OpenItemPurchaseDialog");
		shop.itemDialog.SendMessage("OpenItemPurchaseEndDialogGUI");
		Assert.True(shop.warning.activeSelf);
		Assert.Equal(600, Game.PlayerMoney);
		Assert.Equal(5, Game.PlayerData.getItemPossessionNum(2));
	}

	[Fact]
	public void ALuresLevelGoesUpForItsPriceUntilItsMaximum()
	{
		ShopScene shop = OpenShop(1900, "player.mLureLv=#10:1,0,9,0,1,0,1,0,1,0\n");	// lure 1 not bought, lure 2 at Lv9
		Text[] levels = (Text[])Get(shop.lures, "m_LureLevelText"), prices = (Text[])Get(shop.lures, "m_CoinNum");
		// Lv9 costs 100 × 9 = 900 to raise; the unbought lure 1 shows 1000.
		Assert.Equal("Lv9→Lv10", levels[2].text);
		Assert.Equal("900", prices[2].text);
		Assert.Equal("1000", prices[1].text);

		Touch(shop.lureButtons[2], "OpenStrengtheningDialog");
		Assert.True(shop.lureDialog.gameObject.activeSelf);
		Assert.Equal("900", ((Text)Get(shop.lureDialog, "m_LurePurchaseNum")).text);
		// The raise takes 900 of the 1900 coins, leaving 1000, and saves Lv10.
		shop.lureDialog.SendMessage("PressedLureStrengtheningButton");
		StandInEngine.Frame();
		Assert.Equal("Lv10になりました！", ((Text)Get(shop.lureDialog, "m_StrengthText")).text);
		Assert.Equal(1000, Game.PlayerMoney);
		Assert.Equal(10, Kept().getLureLv(2));

		// At its maximum the list shows it done and the dialog's button takes no tap.
		Assert.False(Shown(((RawImage[])Get(shop.lures, "m_StrengthButton"))[2]));
		Assert.True(Shown(((RawImage[])Get(shop.lures, "m_StrengthCompButton"))[2]));
		Touch(shop.lureButtons[2], "OpenStrengtheningDialogMax");
		// At the maximum the price reads ---- and the collider on the dialog's button is off.
		Assert.Equal("----", ((Text)Get(shop.lureDialog, "m_LurePurchaseNum")).text);
		Assert.False(((tk2dSprite)Get(shop.lureDialog, "m_StrengthButton")).boxCollider.enabled);
		shop.lureDialog.SendMessage("CloseStrengtheningDialogGUI");

		// A lure not bought yet: bought for 1000 at Lv1.
		Touch(shop.lureButtons[1], "OpenStrengtheningDialog");
		shop.lureDialog.SendMessage("PressedLureStrengtheningButton");
		StandInEngine.Frame();
		Assert.Equal("購入しました！", ((Text)Get(shop.lureDialog, "m_StrengthText")).text);
		Assert.Equal("Lv1→Lv2", levels[1].text);
		// The purchase spends the remaining 1000 coins and saves lure 1 at Lv1.
		Assert.Equal(0, Kept().Money);
		Assert.Equal(1, Kept().getLureLv(1));
	}

	[Fact]
	public void FacesAndClothesAreTriedOnBoughtAndEquippedAndKept()
	{
		ShopScene shop = OpenShop(1000);
		shop.manager.SendMessage("OpenShopCategory3");
		StandInEngine.Frame();
		RawImage[] tryOn = (RawImage[])Get(shop.faces, "m_TryOnRawImgae"), buy = (RawImage[])Get(shop.faces, "m_PurchaseRawImgae");
		RawImage[] use = (RawImage[])Get(shop.faces, "m_UseRawImage"), wearing = (RawImage[])Get(shop.faces, "m_UsingRawImgae");
		// Face 0 starts worn; face 5 can be tried on, but its buy button appears only after trying
		// it.
		Assert.True(Shown(wearing[0]));
		Assert.True(Shown(tryOn[5]));
		Assert.False(Shown(buy[5]));

		Touch(shop.faceButtons[5], "PressedTryonButton");
		Assert.Equal(5, shop.manager.TryonFace);
		Assert.True(Shown(buy[5]));
		Touch(shop.faceButtons[5], "PressedPurchaseButton");
		// Face 5 costs 600, the sixth step of Prices(20,100); buying it leaves 400 coins and wears
		// it.
		Assert.Equal("600", ((Text)Get(shop.faceDialog, "m_Price")).text);
		shop.faceDialog.SendMessage("PurchaseButtonPressed");
		Assert.Equal(400, Game.PlayerMoney);
		Assert.True(Shown(wearing[5]));
		Assert.True(Shown(use[0]));
		// Use on face 0 wears it again, so the save keeps face 5 owned and face 0 equipped.
		Touch(shop.faceButtons[0], "PressedUseButton");
		Assert.True(Shown(wearing[0]));

		shop.manager.SendMessage("OpenShopCategory4");
		StandInEngine.Frame();
		RawImage[] clothesBuy = (RawImage[])Get(shop.clothes, "m_PurchaseRawImgae"), clothesWearing = (RawImage[])Get(shop.clothes, "m_UsingRawImgae");
		Assert.True(Shown(clothesWearing[0]));
		Assert.False(Shown(clothesBuy[1]));
		Assert.False(Shown(clothesWearing[1]));
		Touch(shop.clothesButtons[1], "PressedTryonButton");
		Assert.Equal(1, shop.manager.TryonClothes);
		Assert.True(Shown(clothesBuy[1]));
		// Clothes 1 costs 400, the second step of 200, which spends the last 400 coins and wears
		// them.
		Touch(shop.clothesButtons[1], "PressedPurchaseButton");
		shop.clothesDialog.SendMessage("PurchaseButtonPressed");
		Assert.True(Shown(clothesWearing[1]));
		GameObject bought = GameObject.Find("ClothesPurchaseEndDialog");
		Assert.True(bought.activeSelf);
		// The OK button closes the end dialog.
		bought.transform.Find("OK").GetComponent<tk2dButton>().Press();
		Assert.False(bought.activeSelf);

		SaveData.PlayerData kept = Kept();
		Assert.Equal(0, kept.Money);
		Assert.True(kept.getFacePurchased(5));
		Assert.Equal(0, kept.getEquipFace());
		Assert.True(kept.getClothesPurchased(1));
		Assert.Equal(1, kept.getEquipClothes());
	}

	[Fact]
	public void ABoatIsTriedBoughtAndEquipped()
	{
		ShopScene shop = OpenShop(7000);
		shop.manager.SendMessage("OpenShopCategory1");
		StandInEngine.Frame();
		// The boat's material shows which boat is in use, since both test drive and equip change
		// its texture.
		Material boat = Singleton<BoatManager>.Instance.getBoat().GetComponent<MeshRenderer>().material;
		GameObject[] drive = (GameObject[])Get(shop.boats, "m_TestDriveButton"), buy = (GameObject[])Get(shop.boats, "m_PurchaseButton");
		GameObject[] equip = (GameObject[])Get(shop.boats, "m_EquipButton"), aboard = (GameObject[])Get(shop.boats, "m_PlayerEquip");
		Assert.Equal("6000", ((Text[])Get(shop.boats, "m_BoatPriceText"))[2].text);
		Assert.True(aboard[0].activeSelf);
		Assert.True(drive[2].activeSelf);

		shop.boats.PressedTestdriveButton(2);
		Assert.Equal("boat_02", boat.mainTexture.name);
		Assert.True(buy[2].activeSelf);
		// Boat 2 costs 6000 of the 7000 coins; once bought it is boarded, and boat 0's equip
		// button appears.
		shop.boats.PressedPurchaseButton(2);
		Assert.Equal("6000", ((Text)Get(shop.boatDialog, "m_Price")).text);
		shop.boatDialog.SendMessage("PressPurchaseButton");
		Assert.Equal(1000, Game.PlayerMoney);
		Assert.True(aboard[2].activeSelf);
		Assert.True(equip[0].activeSelf);

		shop.boats.PressedEquipButton(0);
		Assert.Equal("boat_00", boat.mainTexture.name);
		Assert.True(aboard[0].activeSelf);
		SaveData.PlayerData kept = Kept();
		Assert.Equal(1000, kept.Money);
		Assert.True(kept.getBoatPurchased(BoatManager.BoatType.Boat02));
		Assert.Equal(BoatManager.BoatType.Boat00, kept.getEquipBoat());
	}

	// The billing manager and the coin window, coin store menu, upgrade and restore windows of the main menu.
	class Store
	{
		public CoinWindowGUI window;
		public GameObject buyWindow, adsOff, upgradeWindow, done, upgradeIcon;
		public Text description;
		public PurchaseInfo coin5750;
		public UpgradeGUI upgrade;
		public RestorePurchasesWindow restore;
	}

	static Store BuildStore()
	{
		Store s = new Store();
		GameObject root = SceneSetup.Object("HomeGUI");
		GameObject coins = Child("CoinWindowGUI", root);
		s.buyWindow = Child("BuyWindowGUI", coins, false);
		s.description = Part<Text>("Description", s.buyWindow);
		tk2dSprite adsOff = Part<tk2dSprite>("AdvertisementOffText", coins);
		s.adsOff = adsOff.gameObject;
		s.window = Add<CoinWindowGUI>(coins, new { mGUI = Child("GUI", coins, false), mFilter = Child("Filter", coins, false), mlawButton = Part<tk2dSprite>("Law", coins),
			mAdvertisementOffText = adsOff, mBuyWindowFilter = Child("BuyWindowFilter", coins, false), mBuyWindowGUI = s.buyWindow, mDescriptionText = s.description,
			mBoxCollider = new BoxCollider[0], mBuyButtonBoxCollider = Part<BoxCollider>("BuyButton", coins) });
		GameObject menu = Child("CoinStoreMenu", root);
		// coinNums lists the coin count of each pack on sale.
		Add<CoinStoreMenu>(menu, new { coinNums = new[] { 1000, 3300, 5750, 12000, 39000, 84000 } });
		// The 5750 product reports back to the coin store menu through OnPurchasedCoin2, and that
		// callback adds the coins.
		s.coin5750 = Add<PurchaseInfo>(Child("Coin5750", menu), new { productID = "Coin5750", callbackTarget = menu, callbackMethodName = "OnPurchasedCoin2" });
		GameObject up = Child("UpgradeGUI", root);
		GameObject filter = Child("Filter", up, false);
		Add<MeshRenderer>(filter);
		s.upgradeWindow = Child("Upgrade", up, false);
		s.done = Child("DoneWindow", up, false);
		s.upgradeIcon = Child("UpgradeIcon", root);
		s.upgrade = Add<UpgradeGUI>(up, new { mFilter = filter, mUpgrade = s.upgradeWindow, mDoneWindow = s.done, mUpgradeIcon = s.upgradeIcon });
		GameObject restore = Child("RestorePurchasesWindow", root, false);
		s.restore = Add<RestorePurchasesWindow>(restore, new { textMesh = Part<tk2dTextMesh>("Text", restore), okButton = Child("OK", restore),
			cancelButton = Child("Cancel", restore), tapNextButton = Child("TapNext", restore), confirmText = Child("Confirm", restore), completeText = Child("Complete", restore) });
		GameObject billing = SceneSetup.Object("PurchaseManager");
		Add<PurchaseManager>(billing);
		StandInEngine.ActivateScene(root, billing);
		// A few frames let PurchaseManager finish starting before any purchase.
		StandInEngine.Frames(3);
		return s;
	}

	[Fact]
	public void CoinPurchasesAddNothingUnpaidAndOnlyWhatTheStoreApprovesIsAddedAndSaved()
	{
		OpenMenu();
		Store store = BuildStore();
		store.window.SendMessage("OpenCoinWindow");
		Assert.True(store.adsOff.activeSelf);

		// StandInStore has approved neither of these purchases, so no coins arrive and no buy
		// window opens.
		store.window.SendMessage("touchCoinButton1000");
		StandInEngine.RunSeconds(1f);
		store.coin5750.StartPurchase();
		StandInEngine.RunSeconds(1f);
		Assert.Equal(0, Game.PlayerMoney);
		Assert.False(store.buyWindow.activeSelf);

		// ApproveNextPurchase lets the next purchase of that product succeed.
		StandInStore.ApproveNextPurchase("Coin3300");
		store.window.SendMessage("touchCoinButton3300");
		StandInEngine.RunSeconds(1f);
		Assert.True(store.buyWindow.activeSelf);
		Assert.Equal("3300コインを購入しました。広告が表示されなくなります。", store.description.text);
		// After a coin purchase, the ads-off text is hidden.
		Assert.False(store.adsOff.activeSelf);

		StandInStore.ApproveNextPurchase("Coin5750");	// the coin store menu's product: its own callback adds the coins
		store.coin5750.StartPurchase();
		StandInEngine.RunSeconds(1f);
		SaveData kept = new SaveData();
		kept.Load();
		// 3300 + 5750 = 9050 coins are saved, the upgrade flag is set in system data, and one
		// purchase record is stored for each approved purchase.
		Assert.Equal(9050, kept.playerData.Money);
		Assert.True(kept.systemData.IsUpgrade);
		Assert.Equal(2, NCMB.NCMBStandIn.All("PurchaseData_Google").Count);
	}

	[Fact]
	public void TheFullUpgradeNeedsAnApprovedPurchaseAndARestoreGrantsNothing()
	{
		OpenMenu("player.Money=100\n");
		Store store = BuildStore();
		// The platform is switched to iPhone for the restore and put back in finally, because it
		// is global state that later tests see.
		RuntimePlatform platform = Application.platform;
		try
		{
			Application.platform = RuntimePlatform.IPhonePlayer;
			store.restore.Open();
			store.restore.OK();
			StandInEngine.RunSeconds(1f);
			// The restore closes its window without granting coins or the upgrade.
			Assert.False(store.restore.gameObject.activeSelf);
			Assert.Equal(100, Game.PlayerMoney);
			Assert.False(Game.PlayerData.BuyUpgrade);
		}
		finally { Application.platform = platform; }

		store.upgrade.SendMessage("TouchUpgradeButton");
		Assert.True(store.upgradeWindow.activeSelf);
		// Without an approval, Yes changes nothing and the done window stays closed.
		store.upgrade.SendMessage("TouchYesButton");
		StandInEngine.RunSeconds(1f);
		Assert.False(Game.PlayerData.BuyUpgrade);
		Assert.False(store.done.activeSelf);

		StandInStore.ApproveNextPurchase("Upgrade");
		store.upgrade.SendMessage("TouchYesButton");
		StandInEngine.RunSeconds(1f);
		Assert.True(store.done.activeSelf);
		Assert.False(store.upgradeIcon.activeSelf);
		Assert.True(Kept().BuyUpgrade);
		// The approved upgrade adds 5000 to the 100 coins.
		Assert.Equal(5100, Kept().Money);
	}

	// The settings screen before fishing, with its coin bonus (shell game) and reward item windows, set on the main menu's GUI manager.
	static GameObject BuildSettings(int[] coins, out CoinBonusGUI bonus, out RewardItemGUI reward)
	{
		GameObject setting = Child("SettingGUI", GameObject.Find("GameGUIManager"));
		GameObject go = Child("CoinBonusGUI", setting, false);
		// CoinBonusIcon is a private nested type, so each icon is created and filled by
		// reflection.
		Type iconType = typeof(CoinBonusGUI).GetNestedType("CoinBonusIcon", BindingFlags.NonPublic);
		Array icons = Array.CreateInstance(iconType, coins.Length);
		for (int i = 0; i < coins.Length; i++)
		{
			GameObject coin = Child("Coin" + i, go), fish = Child("Fish" + i, go, false);
			// Coin i and its fish share x = 100 × i; the fish starts hidden, with a button, a
			// collider and a one-step fall.
			coin.transform.position = fish.transform.position = new Vector3(i * 100f, 0f, 0f);
			Add<tk2dButton>(fish);
			Add<FallBouncingAnimation>(fish, new { targetPositions = new Vector2[1], moveTimes = new[] { 0.3f } });
			object icon = Activator.CreateInstance(iconType);
			Set(icon, "m_CoinIcon", Part<tk2dSprite>("Icon", coin));
			Set(icon, "m_CoinIconParent", coin);
			Set(icon, "m_FishIconParent", fish);
			Set(icon, "mFishIconCollider", Add<BoxCollider>(fish));
			Set(icon, "m_CoinNum", coins[i]);
			icons.SetValue(icon, i);
		}
		bonus = Add<CoinBonusGUI>(go, new { m_CoinBonusIcon = icons, m_MoveLookButton = Child("MovieButton", go), m_CancelButton = Child("Cancel", go),
			m_EndButton = Child("End", go), m_StartText = Child("StartText", go), m_EndText = Child("EndText", go, false), m_MaxShuffleNum = 2 });
		GameObject items = Child("ItemWindow", setting);
		reward = Add<RewardItemGUI>(items, new { m_RewardButton = Part<tk2dSprite>("RewardButton", items), m_RewardWindow = Child("RewardWindow", items, false),
			m_ItemIcon = Part<tk2dSprite>("Icon", items), m_ItemName = Part<Text>("Name", items), m_DisplayWindow = items });
		// The main menu's GameGUIManager gets the settings objects by reflection, in the fields
		// its scene would set.
		GameGUIManager gui = Singleton<GameGUIManager>.Instance;
		Set(gui, "m_SettingGUI", setting);
		Set(gui, "m_CoinBonusGUI", bonus);
		Set(gui, "m_RewardItemGUI", reward);
		Game.GameStatus = GameManager.GameStatusNum.FreeFishing;	// the settings come after the stage choice
		return setting;
	}

	[Fact]
	public void TheShellGameGivesTheChosenCoinsOnlyAfterAVideoCompleted()
	{
		OpenMenu();
		CoinBonusGUI bonus;
		RewardItemGUI reward;
		BuildSettings(new[] { 100, 300, 500 }, out bonus, out reward);
		GameObject movie = (GameObject)Get(bonus, "m_MoveLookButton"), endText = (GameObject)Get(bonus, "m_EndText");
		try
		{
			bonus.gameObject.SetActive(true);	// SettingGUI.CoinBonusOpen
			StandInEngine.Frame();
			Assert.False(movie.activeSelf);	// no video loaded
			// IsLode set to true marks a video as loaded, and on the next frame the movie button
			// appears.
			AdmobRewardManager.Instance.IsLode = true;
			StandInEngine.Frame();
			Assert.True(movie.activeSelf);
			// StartMove asks the reward manager to Show the video; two seconds later nothing has
			// been paid and the end text is still hidden.
			bonus.SendMessage("StartMove");
			Assert.Contains("Show()", AdmobRewardManager.Instance.calls);
			StandInEngine.RunSeconds(2f);
			Assert.Equal(0, Game.PlayerMoney);
			Assert.False(endText.activeSelf);

			Game.RewardSucces();	// what the ad plug-in calls when the video has been watched to the end
			StandInEngine.RunSeconds(2f);
			Assert.True(endText.activeSelf);
			Assert.False(movie.activeSelf);
			// After the reward, fish 1's collider is on; pressing it pays and saves its 300 coins,
			// then turns the collider off.
			GameObject fish = GameObject.Find("GameGUIManager/SettingGUI/CoinBonusGUI/Fish1");
			Assert.True(fish.GetComponent<BoxCollider>().enabled);
			fish.GetComponent<tk2dButton>().Press();
			Assert.Equal(300, Kept().Money);
			Assert.False(fish.GetComponent<BoxCollider>().enabled);
		}
		finally
		{
			// Reset so the next test starts with no video loaded and no recorded calls.
			AdmobRewardManager.Instance.IsLode = false;
			AdmobRewardManager.Instance.calls.Clear();
		}
	}

	[Fact]
	public void TheRewardItemIsGivenOnlyAfterAVideoCompleted()
	{
		OpenMenu();
		CoinBonusGUI bonus;
		RewardItemGUI reward;
		BuildSettings(new[] { 100 }, out bonus, out reward);
		GameObject button = ((tk2dSprite)Get(reward, "m_RewardButton")).gameObject, window = (GameObject)Get(reward, "m_RewardWindow");
		// The item names in index order, as they read in English.
		string[] names = { "Appeal Up", "Wide Appeal", "Target Camera", "Wide Sonar", "Fish Discrimination", "Big Fish Searcher", "High Grade Line",
			"High Power Reel", "Strong Hook", "Time Extension" };
		SystemLanguage language = Application.systemLanguage;
		try
		{
			Application.systemLanguage = SystemLanguage.English;
			StandInEngine.Frame();
			Assert.False(button.activeSelf);
			AdmobRewardManager.Instance.IsLode = true;
			StandInEngine.Frame();
			Assert.True(button.activeSelf);
			reward.SendMessage("OnRewardAdsMove");
			StandInEngine.RunSeconds(1f);
			Assert.Contains("Show()", AdmobRewardManager.Instance.calls);
			Assert.False(window.activeSelf);
			for (int i = 0; i < 10; i++) Assert.Equal(0, Game.PlayerData.getItemPossessionNum(i));

			// The reward opens the window at once, showing one item's icon and name.
			Game.RewardSucces();
			Assert.True(window.activeSelf);
			// The icon sprite's name is item_icon followed by the item index; that index selects
			// the expected name and the saved count of 1.
			int item = int.Parse(((tk2dSprite)Get(reward, "m_ItemIcon")).CurrentSprite.name.Substring("item_icon".Length));
			Assert.Equal(names[item], ((Text)Get(reward, "m_ItemName")).text);
			Assert.Equal(1, Kept().getItemPossessionNum(item));
		}
		finally
		{
			Application.systemLanguage = language;
			AdmobRewardManager.Instance.IsLode = false;
			AdmobRewardManager.Instance.calls.Clear();
		}
	}

	[Fact]
	public void ClosingTheCoinShortageWindowInAStageStartsTheClockAgain()
	{
		Program.Start();
		GameObject stage = SceneSetup.Object("StageFlow"), window = SceneSetup.Object("CoinShortageGUI");
		StageFlow flow = Add<StageFlow>(stage);
		Add<CoinShortage>(window);
		StandInEngine.ActivateScene(stage, window);
		StandInEngine.Frame();
		flow.IsTimeTimer = false;	// stopped while the in-game purchase window is open
		window.SendMessage("closeCoinShortageWindow");
		Assert.False(window.activeSelf);
		// Closing the window restarts the stage clock and sets NpcPauseFlag.
		Assert.True(flow.IsTimeTimer);
		Assert.True(Game.NpcPauseFlag);
	}
}
