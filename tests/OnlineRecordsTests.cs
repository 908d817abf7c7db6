// Jobs of the online records (NCMB): the player's own uploads, the server time and the recovery, and the
// exp, big-fish and monster rankings built from other players' rows in the store.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The cases run against the store that NCMBStandIn exposes. Rows are written either with Put or by
/// the game's own jobs, then read back with Rows. Each case starts from Program.Start, either
/// directly or through MainMenu.
/// </summary>
public class OnlineRecordsTests : SceneTest
{
	/// <summary>
	/// Both accessors look the singletons up on every use, so they follow whichever instances
	/// Program.Start or a scene load has made.
	/// </summary>
	static GameManager Game { get { return Singleton<GameManager>.Instance; } }
	static NCMBEventManager Ncmb { get { return Singleton<NCMBEventManager>.Instance; } }

	/// <summary>
	/// The list reflects the class's rows at the moment of the call, so checks such as
	/// Assert.Single on it count how many rows the game has made.
	/// </summary>
	static List<NCMBObject> Rows(string className) { return NCMBStandIn.All(className); }

	// A row put into the store as another player's upload (or the operator's) would put it.
	static NCMBObject Put(string className, params object[] fields)
	{
		NCMBObject obj = new NCMBObject(className);
		// Fields come in name/value pairs. The loop stops before a trailing name that has no
		// value, so an odd count drops the last element.
		for (int i = 0; i + 1 < fields.Length; i += 2) obj[(string)fields[i]] = fields[i + 1];
		obj.SaveAsync();
		// One frame runs before the row is returned, because callers read its ObjectId straight
		// away, as the big-fish case does for Ken's and Aki's profile ids.
		StandInEngine.Frame();
		return obj;
	}

	// A player with the records given, who uploaded them before, goes to the main menu as the start loads it.
	static GameGUIManager MainMenu(int day, System.Action records)
	{
		// The order matters. The server time comes first so the day count is set, then the profile
		// row is made, then records() sets local values. After that, the fish data and the profile
		// are sent again so the store holds the player's own records, and only then is MainMenu
		// loaded.
		Program.Start();
		// The Title scene's GameManager holds its ranking rows serialized (25 each); SceneSetup does not set them.
		Set(Game, "mWeeklyRanking", Enumerable.Range(0, 25).Select(i => new RankingParams()).ToArray());
		Set(Game, "mAllRanking", Enumerable.Range(0, 25).Select(i => new RankingParams()).ToArray());
		ServerDay(day);
		Game.PlayerData.Name = "Me";
		Ncmb.SetProfileData(false);
		StandInEngine.Frames(3);
		records();
		Game.SendWeeklyFishData();
		Ncmb.SetProfileData(false);
		StandInEngine.Frames(3);
		Game.LoadNextScene("MainMenu");
		// RunUntil gives the scene load up to 300 frames. The 30 frames after it let the menu's
		// start-up jobs run before any windows are wired in.
		StandInEngine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu", 300);
		StandInEngine.Frames(30);
		return Singleton<GameGUIManager>.Instance;
	}

	// The leaderboard icon tapped (GameGUIManager gets the server time again), with the windows the job opens set on
	// GameGUIManager as the scene sets them.
	static void OpenLeaderBoard(GameGUIManager menu, GameObject windows, params object[] refs)
	{
		// With worldPositionStays false, the windows keep their local layout under the menu.
		windows.transform.SetParent(menu.transform, false);
		GameObject index = Object("LeaderBoardIndexGUI", menu.gameObject);
		index.SetActive(false);
		Set(menu, "m_LeaderBoardIndexGUI", index);
		Set(menu, "m_LeaderBoardBackRectangle", Object("LeaderBoardBackRectangle", menu.gameObject));
		// refs are name/value pairs, like Put's fields, and are set on GameGUIManager's own
		// private fields.
		for (int i = 0; i + 1 < refs.Length; i += 2) Set(menu, (string)refs[i], refs[i + 1]);
		// Any window component that declares a private field under either spelling is given the
		// same index object made here. Fields under other names are left alone.
		foreach (MonoBehaviour gui in windows.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (string field in new[] { "m_LeaderBoardIndexGUI", "mLeaderBoardIndexGUI" })
				if (gui.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) != null) Set(gui, field, index);
		windows.SetActive(true);
		// The tap goes through a real tk2dButton, so the message reaches GameGUIManager as the
		// scene delivers it. The four frames leave room for the server-time fetch the tap starts.
		Tap(menu.gameObject, "TouchLeaderBoardIcon");
		StandInEngine.Frames(4);
	}

	static void Tap(GameObject target, string message)
	{
		// Each call adds a new child named after the message and presses it once, so repeated taps
		// leave one such child per call.
		Add<tk2dButton>(Object(message, target), new { targetObject = target, messageName = message }).Press();
	}

	static Texture[] Textures(string name, int count)
	{
		// Each texture is named with the given name followed by its index, so a texture read back
		// from a row shows which slot of the array it came from.
		return Enumerable.Range(0, count).Select(i => (Texture)new Texture2D(1, 1) { name = name + i }).ToArray();
	}

	// A window of the scene under parent, inactive; the references given are set, every other reference it has to a
	// text, sprite, object, image list or rank digit (4 sprites) gets an object of its own, as the scene file has them.
	static T Window<T>(string name, GameObject parent, object fields = null) where T : MonoBehaviour
	{
		// The object is made inactive before the component is added, so Unity holds back Awake and
		// OnEnable until the references below are set and the window is shown.
		GameObject go = Object(name, parent);
		go.SetActive(false);
		T gui = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// A given value is matched to a field by its property name on the anonymous object;
			// properties that match no field are ignored.
			PropertyInfo given = fields == null ? null : fields.GetType().GetProperty(f.Name);
			if (given != null) f.SetValue(gui, given.GetValue(fields));
			// A field that already holds a value, whether given or set by the component's own
			// initializer, is left as it is.
			if (f.GetValue(gui) != null) continue;
			// Array fields get no holder object; their elements get objects of their own instead.
			GameObject child = f.FieldType.IsArray ? null : Object(f.Name, go);
			// Text arrays get 10 texts, Texture arrays get 26 textures, GameObject arrays get 4
			// digit objects with sprites, and RawImage arrays stay empty. A child made for any
			// other type is destroyed again.
			if (f.FieldType == typeof(Text)) f.SetValue(gui, Add<Text>(child));
			else if (f.FieldType == typeof(AutoTextSetter)) f.SetValue(gui, Add<AutoTextSetter>(child, new { m_Text = Add<Text>(child) }));
			else if (f.FieldType == typeof(tk2dSprite)) f.SetValue(gui, Add<tk2dSprite>(child));
			else if (f.FieldType == typeof(RectTransform)) f.SetValue(gui, Add<RectTransform>(child));
			else if (f.FieldType == typeof(GameObject)) f.SetValue(gui, child);
			else if (f.FieldType == typeof(Texture[])) f.SetValue(gui, Textures(f.Name, 26));
			else if (f.FieldType == typeof(Text[])) f.SetValue(gui, Enumerable.Range(0, 10).Select(i => Add<Text>(Object(f.Name + i, go))).ToArray());
			else if (f.FieldType == typeof(GameObject[])) f.SetValue(gui, Enumerable.Range(0, 4).Select(i => { GameObject d = Object(f.Name + i, go); Add<tk2dSprite>(d); return d; }).ToArray());
			else if (f.FieldType == typeof(RawImage[])) f.SetValue(gui, new RawImage[0]);
			else if (child != null) UnityEngine.Object.DestroyImmediate(child);
		}
		return gui;
	}

	// A list window of a ranking: its rows go under Parent/Content (Parent is hidden while a profile is open); the
	// window is the rows' button target.
	static T RankingList<T>(string name, GameObject parent, ProfileGUI profile, string self) where T : MonoBehaviour
	{
		// The list and its content are made under parent first, because the window does not exist
		// yet. Window then sets whichever of mParent, m_ScrollViewContent and mContent the type
		// declares, and the list is moved under the window so Row can find it at Parent/Content.
		GameObject list = Object("Parent", parent);
		GameObject content = Object("Content", list);
		T gui = Window<T>(name, parent, new { mParent = list, m_ScrollViewContent = content, mContent = content, m_ProfileGUI = profile });
		list.transform.SetParent(gui.transform, false);
		// self names a field that points at the window's own GameObject. A null skips it, as for
		// the weekly big-fish list, which has no such field to fill.
		if (self != null) Set(gui, self, gui.gameObject);
		return gui;
	}

	static ProfileGUI Profile(GameObject parent)
	{
		// The name-edit button starts hidden and carries the TextInput given to ProfileGUI, so
		// Window does not fill either reference with a bare object.
		GameObject nameEdit = Object("ButtonNameEdit", parent);
		nameEdit.SetActive(false);
		return Window<ProfileGUI>("ProfileGUI", parent, new { m_ButtonNameEdit = nameEdit, m_TextInput = Add<TextInput>(nameEdit) });
	}

	// The row prefab the rankings load from Resources ("GUI/<name>"): rank digits, texts, avatar images, frame and profile buttons.
	static void RowPrefab(params string[] names)
	{
		foreach (string name in names)
		{
			GameObject row = Object(name);
			// Rank0 and Rank1 are the two rank-digit images Listed reads. Frame is also a
			// RawImage, and it gets the button the cases press to open a profile.
			foreach (string image in new[] { "Rank0", "Rank1", "Image", "ImageClothes", "Frame" }) Add<RawImage>(Object(image, row));
			foreach (string text in new[] { "Lv", "Exp", "Name", "Num", "MaxWeight", "MaxWeightUnit", "WeeklyWeight", "WeeklyLength", "WeeklyWeightUnit",
				"WeeklyLengthUnit", "AllWeight", "AllLength", "AllWeightUnit", "AllLengthUnit" }) Add<Text>(Object(text, row));
			GameObject rank = Object("Class", row);
			Add<AutoTextSetter>(rank, new { m_Text = Add<Text>(rank) });
			Add<tk2dButton>(row.transform.Find("Frame").gameObject);
			Add<tk2dButton>(Object("ProfileButton", row));
			row.SetActive(true);
			// After MakeAsset and Register, the row can be loaded as "GUI/" + name. It is left
			// active, as prefabs are kept.
			StandInEngine.MakeAsset(row);
			Resources.Register("GUI/" + name, row);
		}
	}

	/// <summary>
	/// Transform.Find returns null for a row that was never made, which the cases use to check a
	/// list's length.
	/// </summary>
	static Transform Row(Component list, string row) { return list.transform.Find("Parent/Content/" + row); }

	// The rows of a list as "name rank text text...".
	static string[] Listed(Component list, string prefix, int count, params string[] texts)
	{
		// Rank0 counts only while its alpha is above zero, so a rank shown with a hidden tens
		// image reads as one digit. Each texture name is cut after its first 14 characters. For
		// example, Ken's weekly exp row reads "Ken 1 900".
		return Enumerable.Range(0, count).Select(i => Row(list, prefix + i)).Select(r => string.Join(" ", new[] { r.Find("Name").GetComponent<Text>().text,
			(r.Find("Rank0").GetComponent<RawImage>().color.a > 0f ? r.Find("Rank0").GetComponent<RawImage>().texture.name.Substring(14) : "")
			+ r.Find("Rank1").GetComponent<RawImage>().texture.name.Substring(14) }.Concat(texts.Select(t => r.Find(t).GetComponent<Text>().text)))).ToArray();
	}

	// The own rank as the 4 digit sprites show it ("-" for none).
	static string OwnRank(object gui)
	{
		// Only active digit objects count. "num_b_minus" is replaced before the "num_b_" prefix is
		// stripped; the other way round would leave "minus". A rank shown on one active "num_b_3"
		// digit reads "3".
		return string.Concat(((GameObject[])Get(gui, "m_PlayerRankNum")).Where(d => d.activeSelf)
			.Select(d => d.GetComponent<tk2dSprite>().CurrentSprite.name.Replace("num_b_minus", "-").Replace("num_b_", "")));
	}

	// The operator's time manager row (the event started `days` days and an hour ago, JST), then the game's GetNiftyTime.
	static void ServerDay(int days, int coinPresent = 0)
	{
		// UTC plus nine hours is JST. Going one further hour back, and days days back, puts the
		// start that far in the past, so ServerDay(10) leads to EventCourseDay 10.
		System.DateTime start = System.DateTime.UtcNow.AddHours(9 - 1).AddDays(-days);
		Put("TimeManager_Google", "version", 0, "forcedVersion", 0, "eventState", 1, "startDate", start.ToString("yyyy/MM/dd HH:mm"),
			"lastDate", start.AddDays(30).ToString("yyyy/MM/dd"), "releaseData", start.ToString("yyyy/MM/dd"), "purchaseEndFlag", false,
			"coinPresent", coinPresent);
		// GetNiftyTime reads the row just saved, and the four frames let its reply arrive.
		Ncmb.GetNiftyTime();
		StandInEngine.Frames(4);
	}

	[Fact]
	public void OwnRowsAreCreatedOnceAndThenUpdated()
	{
		Program.Start();
		ServerDay(3);
		Game.PlayerData.Name = "Taro";
		Game.PlayerLV = 3;
		Game.SendWeeklyFishData();	// as LoadGameToTitle: no profile yet, so the profile goes first
		Ncmb.SetProfileData(false);	// a second send while the first is on its way is dropped
		StandInEngine.Frames(3);
		// Two sends still give one profile row, and its ObjectId is the id the game keeps.
		Assert.Single(Rows("ProfileData"));
		string profileId = Game.NiftyCloudData.ProfileId;
		Assert.Equal(Rows("ProfileData")[0].ObjectId, profileId);

		// setWeeklyFishData's result is passed on as the update flag. Slot 0 goes to the
		// largemouth row and slot 8 to the pike row.
		Game.SetWeeklyFishDataUpdateFlag(0, Game.setWeeklyFishData(0, 2.5f, 45.2f));	// as LandingGUI
		Game.SetWeeklyFishDataUpdateFlag(8, Game.setWeeklyFishData(8, 4.1f, 80f));
		Game.SendWeeklyFishData();
		StandInEngine.Frames(3);
		// A better pike (5.3 kg, 85 cm) after the 4.1 kg one must update the same row, not add
		// another.
		Game.SetWeeklyFishDataUpdateFlag(8, Game.setWeeklyFishData(8, 5.3f, 85f));
		Game.SendWeeklyFishData();
		Game.PlayerLV = 4;
		Ncmb.SetProfileData(false);
		// The event type is set before the data so SendEventData writes to that event's class.
		Game.setEventType((int)Game.CurrentEvent);	// the event the player takes part in
		Game.setEventData00(7);
		Ncmb.SendEventData();	// as GameGUIManager.ReturnMainMenuSendEventData
		StandInEngine.Frames(3);
		Game.setEventData00(9);
		Ncmb.SendEventData();
		StandInEngine.Frames(3);

		// Each fish kind ends with one row after several sends: it is created on the first send
		// and updated on later ones.
		Assert.Single(Rows("FishRanking_LargeMouthBass"));
		NCMBObject pike = Assert.Single(Rows("FishRanking_Pike"));
		Assert.Equal(profileId, pike["ProfileId"]);
		// Worked example: 5.3 kg and 85 cm give 530 × WEEKLYWEIGHTSORT + 8500, the values of the
		// second pike.
		Assert.Equal(530L * NCMBEventManager.WEEKLYWEIGHTSORT + 8500L, pike["WeeklySort03"]);
		NCMBObject profile = Assert.Single(Rows("ProfileData"));
		Assert.Equal(profileId, profile.ObjectId);
		Assert.Equal("Taro", profile["PlayerName"]);
		Assert.Equal(4L, profile["Lv"]);
		NCMBObject eventRow = Assert.Single(Rows(Bass3Define.NiftyEventClassName[(int)Game.CurrentEvent]));
		Assert.Equal(profileId, eventRow["ProfileId"]);
		// The second event send (9) replaced the first (7), so the single row holds 9000000.
		Assert.Equal(9000000L, eventRow["RankingData"]);
		Assert.Equal(eventRow.ObjectId, Game.NiftyCloudData.EventDataId[(int)Game.CurrentEvent]);
	}

	// The end of a tournament as LogGUI does it: the result goes up once, a better one replaces it, a worse one stays home.
	[Fact]
	public void ATournamentResultIsUploadedOnceAndReplacedOnlyByABetterOne()
	{
		Program.Start();
		ServerDay(13);
		// A profile row exists before any result goes up, and the results carry its id.
		Ncmb.SetProfileData(false);
		StandInEngine.Frames(3);
		GameObject players = Object("PlayerManager");
		PlayerManager player = Add<PlayerManager>(players);
		players.SetActive(true);
		// 13 % TournamentNum matches the thirteen days ServerDay gave the event.
		Game.GetTournamentNum = 13 % Bass3Define.TournamentNum;	// as TournamentGUI when the tournament starts (by fish count)
		string className = "TournamentData" + Game.GetTournamentNum;
		// Three results are uploaded in turn: 2 fish, then a worse 1, then a better 3.
		foreach (int count in new[] { 2, 1, 3 })
		{
			player.getFishList().Clear();
			for (int i = 0; i < count; i++)
				player.SetGetFish(new PlayerManager.PlayerGetFishList { fishType = FishManager.FishType.LargeMouthBass, weight = 1.5f, length = 40f, smallOrMore = true, designationKind = true });
			Ncmb.CheckTournamentProfileIdSame();
			StandInEngine.Frames(2);
			Ncmb.SetTournamentData();
			StandInEngine.Frames(3);
			Assert.Single(Rows(className));
			// Every fish is the same, so only the count term changes. The expected sort follows
			// the best count so far: 2, still 2 after the worse result, then 3. The row count
			// stays one throughout.
			Assert.Equal(Bass3Define.FishNumIndexSort + System.Math.Max(count, 2) * Bass3Define.FishNum + 150, Rows(className)[0]["sort"]);
		}
		Assert.Equal(Game.NiftyCloudData.ProfileId, Rows(className)[0]["ProfileId"]);
		Assert.Equal(Rows(className)[0].ObjectId, Game.NiftyCloudData.TournamentDataId[Game.GetTournamentNum]);
	}

	// Sends that failed offline (the profile, a new fish kind) go again when the main menu opens; a fish row whose
	// id the device lost is found again by the player's profile id instead of being made twice.
	[Fact]
	public void SendsThatFailedOfflineGoAgainWhenTheMainMenuOpens()
	{
		Program.Start();
		ServerDay(3);
		Game.SetWeeklyFishDataUpdateFlag(0, Game.setWeeklyFishData(0, 2f, 40f));
		Game.SendWeeklyFishData();
		StandInEngine.Frames(3);
		Game.SendWeeklyFishData();
		StandInEngine.Frames(3);
		// offline is reset in finally, so a failing step cannot leave the later cases offline.
		NCMBStandIn.offline = true;
		try
		{
			Game.PlayerLV = 5;
			Ncmb.SetProfileData(false);
			Game.SetWeeklyFishDataUpdateFlag(0, Game.setWeeklyFishData(0, 2.5f, 44f));
			Game.SetWeeklyFishDataUpdateFlag(8, Game.setWeeklyFishData(8, 3f, 70f));
			Game.SendWeeklyFishData();
			StandInEngine.Frames(3);
		}
		finally { NCMBStandIn.offline = false; }
		// The level 5 profile send failed while offline, so the store still holds level 1 and no
		// pike row exists.
		Assert.Equal(1L, Rows("ProfileData")[0]["Lv"]);
		Assert.Empty(Rows("FishRanking_Pike"));
		// Forgetting the bass row's id makes the retry look the row up by profile id. The checks
		// below expect a single bass row and its id back on the device.
		Game.NiftyCloudData.WeeklyFishDataId[0] = null;

		Game.LoadNextScene("MainMenu");	// GameGUIManager.Start calls OneMoreSendCheck
		Assert.True(StandInEngine.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu", 300));
		StandInEngine.Frames(5);
		Assert.Equal(5L, Assert.Single(Rows("ProfileData"))["Lv"]);
		NCMBObject bass = Assert.Single(Rows("FishRanking_LargeMouthBass"));
		// The offline record of 2.5 kg and 44 cm gives 250 × WEEKLYWEIGHTSORT + 4400.
		Assert.Equal(250L * NCMBEventManager.WEEKLYWEIGHTSORT + 4400, bass["WeeklySort03"]);
		Assert.Equal(bass.ObjectId, Game.NiftyCloudData.WeeklyFishDataId[0]);
		Assert.Equal(Game.NiftyCloudData.ProfileId, Assert.Single(Rows("FishRanking_Pike"))["ProfileId"]);
	}

	[Fact]
	public void APaidPurchaseIsRecordedAndADeclinedOneIsNot()
	{
		Program.Start();
		// The profile id is set directly because the purchase row is expected to carry it.
		Game.NiftyCloudData.ProfileId = "Prof1";
		GameObject store = Object("PurchaseManager");
		PurchaseManager purchase = Add<PurchaseManager>(store);
		store.SetActive(true);
		StandInEngine.Frames(2);
		// No approval was queued with ApproveNextPurchase, so this buy is declined.
		purchase.BuyCoin1000();	// declined: nothing is kept
		StandInEngine.Frames(3);
		Assert.Empty(Rows("PurchaseData_Google"));

		UnityEngine.Purchasing.StandInStore.ApproveNextPurchase("Coin3300");
		purchase.BuyCoin3300();	// as CoinWindowGUI
		StandInEngine.Frames(3);
		NCMBObject record = Assert.Single(Rows("PurchaseData_Google"));
		// The coin amount is stored as the string "3300", not as a number.
		Assert.Equal("3300", record["Coin"]);
		Assert.Equal("Prof1", record["ProfileId"]);
		Assert.Equal(record.ObjectId, Game.NiftyCloudData.AccountingObjectId);
		Assert.Equal(3300, Game.PlayerMoney);
		// The sync-connecting count is back at zero once the purchase job ends.
		Assert.Equal(0, Ncmb.GetSyncConnectingCount());
	}

	[Fact]
	public void TheDayCounterAndTheBonusTimeComeFromTheStoresClock()
	{
		Program.Start();
		// With no network, GetNiftyTime ends in NOT_CONNECTED_NETWORK. Reachability is restored in
		// finally.
		Application.internetReachability = NetworkReachability.NotReachable;
		try { Ncmb.GetNiftyTime(); }
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
		Assert.Equal(NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK, Ncmb.IsGetNiftyTimeState);

		// The day count becomes 10, and the coin present 2003 is copied to
		// PlayerData.AllCoinPresent with AllCoinPresentFlag set.
		ServerDay(10, 2003);
		NCMBObject time = Assert.Single(Rows("TimeManager_Google"));
		Assert.Equal(NCMBEventManager.GET_NIFTY_STATE.SUCCESS_TIME, Ncmb.IsGetNiftyTimeState);
		Assert.Equal(10, Ncmb.EventCourseDay);
		Assert.Equal("commonUpdate", time["checkName"]);
		// NowDayTime is taken from the time row's UpdateDate, the store's clock.
		Assert.Equal(time.UpdateDate.Value, Game.NowDayTime);
		Assert.True(Game.AllCoinPresentFlag);
		Assert.Equal(2003, Game.PlayerData.AllCoinPresent);

		// A bonus dated one day before NowDayTime makes BonusPassTime return 1.
		Game.BonusDayTime = Game.NowDayTime.AddDays(-1);	// yesterday's bonus
		Ncmb.GetNiftyBonusTime();	// as DailyBonusGUI in the main menu; no profile yet, so one is made first
		StandInEngine.Frames(4);
		NCMBObject profile = Assert.Single(Rows("ProfileData"));
		Assert.Equal(profile.ObjectId, Game.NiftyCloudData.ProfileId);
		// The profile row gets a TimeUpdate field, and its UpdateDate becomes the new NowDayTime.
		Assert.True(profile.ContainsKey("TimeUpdate"));
		Assert.Equal(profile.UpdateDate.Value, Game.NowDayTime);
		Assert.Equal(1, Ncmb.BonusPassTime(Game.NowDayTime));
	}

	[Fact]
	public void ARecoveryRowOverwritesTheSaveAndItsCoinGiftComesOnce()
	{
		Program.Start();
		// The expected values come from this row: FishDataLMB 3 × 10000000 + 523 comes back as 3
		// monsters and a 5.23 max weight, and the first TournamentRank entry 2001003 as 2 gold, 1
		// silver and 3 bronze trophies.
		NCMBObject own = Put("ProfileData", "PlayerName", "Hanako", "Rank", 2, "Lv", 12, "Exp", 3400, "AvatarID", 4,
			"FishDataLMB", 3 * 10000000L + 523, "TournamentRank", new int[] { 2001003, 5, 0, 0, 0, 0, 0, 0, 0, 0 });
		Game.NiftyCloudData.ProfileId = own.ObjectId;
		// A recovery row with recoveryFlag 1, pointing at the player's profile, asks the next
		// resume to load that profile into the save.
		Put("ProfileRecovery", "profileId", own.ObjectId, "recoveryFlag", 1, "coinPresent", 2005);
		GameObject window = Object("CoinPresentGUI");
		GameObject close = Object("CloseButton", window);
		Add<tk2dButton>(close, new { targetObject = window, messageName = "CloseCoinPresentWindow" });
		GameObject filter = Object("Filter", window);
		Add<MeshRenderer>(filter);
		Text coinText = Add<Text>(Object("CoinText", window));
		// The close button sends CloseCoinPresentWindow to this window, which is how the present
		// is taken.
		Add<CoinPresentGUI>(window, new { mCoinText = coinText, mDescription = Add<AutoTextSetter>(Object("Description", window)), mFilter = filter });

		StandInEngine.Broadcast("OnApplicationPause", false);	// the player comes back to the game
		StandInEngine.Frames(6);
		Assert.Equal("Hanako", Game.PlayerData.Name);
		Assert.Equal(12, Game.PlayerLV);
		Assert.Equal(3400, Game.PlayerEXP);
		Assert.Equal(5.23f, Game.getMaxWeight(0), 3);
		Assert.Equal(3, Game.monsterSizeFishing(0));
		Assert.Equal(2, Game.getGoldTrophyNum(0));
		Assert.Equal(1, Game.getSilverTrophyNum(0));
		Assert.Equal(3, Game.getBronzeTrophyNum(0));
		// Recovery sets the flag to 0, so the next resume does not overwrite the save again; the
		// rename to "Hana" below checks this.
		Assert.Equal(0L, Assert.Single(Rows("ProfileRecovery"))["recoveryFlag"]);
		Assert.True(Game.PersonCoinPresentFlag);

		window.SetActive(true);	// as GameGUIManager when a present is waiting
		// The window shows "500coin", and closing it adds 500 to the money.
		Assert.Equal("500coin", coinText.text);
		close.GetComponent<tk2dButton>().Press();
		Assert.Equal(500, Game.PlayerMoney);

		Game.PlayerData.Name = "Hana";
		StandInEngine.Broadcast("OnApplicationPause", false);
		StandInEngine.Frames(6);
		Assert.False(Game.PersonCoinPresentFlag);
		Assert.Equal("Hana", Game.PlayerData.Name);
		window.SetActive(true);
		// With no present waiting, the window hides itself as soon as it is shown, and the money
		// stays 500.
		Assert.False(window.activeSelf);
		Assert.Equal(500, Game.PlayerMoney);

		// Asked again while the profile row is not there to fetch: nothing is overwritten and the recovery stays asked for.
		NCMBObject recovery = Assert.Single(Rows("ProfileRecovery"));
		recovery["recoveryFlag"] = 1;
		recovery.SaveAsync();
		// DeleteAsync with an empty callback removes the profile row, and the frame lets both the
		// delete and the flag save land.
		own.DeleteAsync(e => { });
		StandInEngine.Frame();
		StandInEngine.Broadcast("OnApplicationPause", false);
		StandInEngine.Frames(6);
		Assert.Equal("Hana", Game.PlayerData.Name);
		Assert.Equal(1L, Assert.Single(Rows("ProfileRecovery"))["recoveryFlag"]);
	}

	[Fact]
	public void ExpRankingsListPlayersInOrderWithSharedRanksAndTheOwnRank()
	{
		GameGUIManager menu = MainMenu(9, () =>
		{
			Game.PlayerLV = 9;
			Game.PlayerEXP = 20000;
			Game.PlayerData.setWeeklyExp(500);
		});
		RowPrefab("ExpWeeklyRankingLog", "AllExpRankingLog");
		// WeeklySort02 holds 100000000 plus the week's exp. Aki's 800 lacks the 100000000 term, so
		// Aki is left out of the weekly list but still appears in the all-time one.
		Put("ProfileData", "PlayerName", "Ken", "Rank", 3, "Lv", 30, "Exp", 52000, "WeeklySort02", 100000000L + 900, "OnlineAchievement", 0);
		Put("ProfileData", "PlayerName", "Aki", "Rank", 2, "Lv", 22, "Exp", 30000, "WeeklySort02", 800L, "OnlineAchievement", 0);	// last week's
		Put("ProfileData", "PlayerName", "Mei", "Rank", 2, "Lv", 21, "Exp", 30000, "WeeklySort02", 100000000L + 900, "OnlineAchievement", 0);
		GameObject root = Object("ExpRoot");
		ProfileGUI profile = Profile(root);
		WeeklyExpRankingGUI weekly = RankingList<WeeklyExpRankingGUI>("WeeklyRanking", root, profile, "mExpWeeklyRanking");
		AllExpRankingGUI all = RankingList<AllExpRankingGUI>("AllRanking", root, profile, "mAllExpRanking");
		ExpRankingGUI ranking = Window<ExpRankingGUI>("ExpRankingGUI", root, new { m_WeeklyRanking = weekly.gameObject, m_AllRanking = all.gameObject,
			m_ExpWeeklyRankingGUI = weekly, m_ExpAllRankingGUI = all });
		OpenLeaderBoard(menu, root, "m_ExpRankingGUI", ranking);

		Tap(menu.gameObject, "OpenExpRanking");
		StandInEngine.Frames(3);
		Assert.True(weekly.gameObject.activeSelf);
		Assert.False(all.gameObject.activeSelf);
		// Ken and Mei tie at 900 and share rank 1. The player follows at 3, not 2, because the
		// rank after a tie skips.
		Assert.Equal(new[] { "Ken 1 900", "Mei 1 900", "Me 3 500" }, Listed(weekly, "ExpWeeklyRankingLog", 3, "Exp"));
		Assert.Equal("3", OwnRank(weekly));
		Assert.Equal("500", ((Text)Get(weekly, "m_PlayerExpNum")).text);
		// All-time, Aki and Mei tie at 30000 exp and share rank 2 although their levels differ, so
		// the player is 4th.
		Assert.Equal(new[] { "Ken 1 52000", "Aki 2 30000", "Mei 2 30000", "Me 4 20000" }, Listed(all, "AllExpRankingLog", 4, "Exp"));
		Assert.Equal("4", OwnRank(all));
		Assert.Equal("9", ((Text)Get(all, "m_PlayerLvNum")).text);

		// Row 1 is Mei's, as listed above. Pressing its frame hides the list's Parent and shows
		// Mei's profile.
		Row(weekly, "ExpWeeklyRankingLog1/Frame").GetComponent<tk2dButton>().Press();	// Mei's row
		Assert.False(((GameObject)Get(weekly, "mParent")).activeSelf);
		Assert.True(profile.gameObject.activeSelf);
		Assert.Equal("Mei", ((Text)Get(profile, "m_PlayerName")).text);
		Assert.Equal("Lv 21", ((Text)Get(profile, "m_RankLv")).text);
	}

	static long FishSort(int week, float weight, float length)
	{
		// Worked example: FishSort(0, 8f, 95f) = 800 × WEEKLYWEIGHTSORT + 9500, and week 1 adds
		// one WEEKLYSORT. Aki's week-0 row is left out of the weekly list below.
		return week * NCMBEventManager.WEEKLYSORT + (long)(weight * 100) * NCMBEventManager.WEEKLYWEIGHTSORT + (long)(length * 100);
	}

	[Fact]
	public void BigFishRankingsOfAKindListWeightAndLengthWithTheOwnRecordAndRank()
	{
		GameGUIManager menu = MainMenu(9, () =>
		{
			// Slot 8 is the pike, whose rows go to FishRanking_Pike.
			Game.setMaxWeight(8, 5.3f);	// as LandingGUI for a pike
			Game.setMaxLength(8, 85f);
			Game.SetWeeklyFishDataUpdateFlag(8, Game.setWeeklyFishData(8, 5.3f, 85f));
		});
		RowPrefab("WeeklyRankingLog", "AllRankingLog");
		string ken = Put("ProfileData", "PlayerName", "Ken", "Lv", 30, "OnlineAchievement", 0).ObjectId;
		string aki = Put("ProfileData", "PlayerName", "Aki", "Lv", 22, "OnlineAchievement", 0).ObjectId;
		Put("FishRanking_Pike", "PlayerName", "Ken", "ProfileId", ken, "WeeklySort02", FishSort(1, 6.2f, 90f), "AllSort", FishSort(0, 8f, 95f));
		Put("FishRanking_Pike", "PlayerName", "Aki", "ProfileId", aki, "WeeklySort02", FishSort(0, 7f, 92f), "AllSort", FishSort(0, 9f, 98f));
		// "Gone" has a ProfileId that matches no ProfileData row. It ranks like Ken, but opening
		// its profile fails.
		Put("FishRanking_Pike", "PlayerName", "Gone", "ProfileId", "Removed01", "WeeklySort02", FishSort(1, 6.2f, 90f), "AllSort", FishSort(0, 8f, 95f));
		// The carp row must not show up in the pike lists.
		Put("FishRanking_Carp", "PlayerName", "Ken", "ProfileId", ken, "WeeklySort02", FishSort(1, 12f, 99f), "AllSort", FishSort(0, 12f, 99f));
		GameObject root = Object("BigFishRoot");
		ProfileGUI profile = Profile(root);
		BigFishWeeklyRankingGUI weekly = RankingList<BigFishWeeklyRankingGUI>("WeeklyRanking", root, profile, null);
		BigFishAllRankingGUI all = RankingList<BigFishAllRankingGUI>("AllRanking", root, profile, "mAllRanking");
		BigFishRankingGUI ranking = Window<BigFishRankingGUI>("BigFishRanking", root, new { m_WeeklyRanking = weekly.gameObject, m_AllRanking = all.gameObject,
			m_BigFishWeeklyRankingGUI = weekly, m_BigFishAllRankingGUI = all });
		SelectFishKindGUI select = Window<SelectFishKindGUI>("SelectFishKindGUI", root, new { m_BigFishRanking = ranking.gameObject, m_BigFishRankingGUI = ranking });
		Set(ranking, "m_SelectFishKindGUI", select.gameObject);
		OpenLeaderBoard(menu, root, "m_SelectFishKindGUI", select.gameObject);

		Tap(menu.gameObject, "OpenSelectFishKindGUI");
		Tap(select.gameObject, "OpenBigFishRanking_Pike");
		StandInEngine.Frames(3);
		Assert.False(select.gameObject.activeSelf);
		Assert.True(weekly.gameObject.activeSelf);
		Assert.Equal("パイク", ((AutoTextSetter)Get(select, "m_FishName")).GetComponent<Text>().text);
		// Ken and Gone tie and share rank 1, and the player is 3rd. Aki's week-0 row is absent, so
		// only three rows are made.
		Assert.Equal(new[] { "Ken 1 6.20 90.00", "Gone 1 6.20 90.00", "Me 3 5.30 85.00" }, Listed(weekly, "WeeklyRankingLog", 3, "WeeklyWeight", "WeeklyLength"));
		Assert.Null(Row(weekly, "WeeklyRankingLog3"));
		Assert.Equal("3", OwnRank(weekly));
		Assert.Equal("5.30", ((Text)Get(weekly, "m_PlayerWeeklyWeight")).text);
		Assert.Equal(new[] { "Aki 1 9.00 98.00", "Ken 2 8.00 95.00", "Gone 2 8.00 95.00", "Me 4 5.30 85.00" }, Listed(all, "AllRankingLog", 4, "AllWeight", "AllLength"));
		Assert.Equal("4", OwnRank(all));
		Assert.Equal("85.00", ((Text)Get(all, "m_PlayerAllLength")).text);

		Tap(ranking.gameObject, "ActiveAllRanking");
		Assert.True(all.gameObject.activeSelf);
		// Row 2 of the all-time list is Gone's, after Aki and Ken. The error window appears and
		// the list stays visible.
		Row(all, "AllRankingLog2/Frame").GetComponent<tk2dButton>().Press();	// a player whose profile is gone
		StandInEngine.Frames(3);
		Assert.True(((GameObject)Get(Get(Ncmb, "errorWindow"), "mWindow00")).activeSelf);
		Assert.Equal("このプレイヤーのプロフィールは見つかりませんでした。", ((Text)Get(Get(Ncmb, "errorWindow"), "m_MessageText")).text);
		Assert.True(((GameObject)Get(all, "mParent")).activeSelf);
		Row(all, "AllRankingLog0/Frame").GetComponent<tk2dButton>().Press();	// Aki's
		StandInEngine.Frames(3);
		Assert.False(((GameObject)Get(all, "mParent")).activeSelf);
		Assert.Equal("Aki", ((Text)Get(profile, "m_PlayerName")).text);
		Assert.Equal("Lv 22", ((Text)Get(profile, "m_RankLv")).text);
	}

	[Fact]
	public void MonsterRankingsListMonsterCountAndWeightWithTheOwnRank()
	{
		GameGUIManager menu = MainMenu(9, () =>
		{
			Game.addMonsterSizeFishing(0);	// as LandingGUI: two largemouth monsters, one smallmouth
			Game.addMonsterSizeFishing(0);
			Game.setMaxWeight(0, 5.23f);
			Game.addMonsterSizeFishing(1);
			Game.setMaxWeight(1, 2.5f);
		});
		RowPrefab("LMBMonsterRankingLog", "SMBMonsterRankingLog");
		// FishDataLMB 30000652 is expected to read as 3 monsters and a 6.52 max weight. Ken and
		// Aki tie at rank 1, above the player's 2 monsters.
		Put("ProfileData", "PlayerName", "Ken", "Lv", 30, "FishDataLMB", 30000652L, "FishDataSMB", 10000300L, "OnlineAchievement", 0);
		// Aki's FishDataSMB of 420 carries no monster count, so Aki is missing from the smallmouth
		// list, which has just two rows.
		Put("ProfileData", "PlayerName", "Aki", "Lv", 22, "FishDataLMB", 30000652L, "FishDataSMB", 420L, "OnlineAchievement", 0);	// no smallmouth monster
		GameObject root = Object("MonsterRoot");
		ProfileGUI profile = Profile(root);
		LMBMonsterRankingGUI lmb = RankingList<LMBMonsterRankingGUI>("LMBMonsterRanking", root, profile, "mLMBMonsterRanking");
		SMBMonsterRankingGUI smb = RankingList<SMBMonsterRankingGUI>("SMBMonsterRanking", root, profile, "mSMBMonsterRanking");
		OpenLeaderBoard(menu, root, "m_LMBMonsterRankingGUI", lmb, "m_SMBMonsterRankingGUI", smb);

		Tap(menu.gameObject, "OpenLMBMonsterRanking");
		StandInEngine.Frames(3);
		Assert.Equal(new[] { "Ken 1 3 6.52", "Aki 1 3 6.52", "Me 3 2 5.23" }, Listed(lmb, "LMBMonsterRankingLog", 3, "Num", "MaxWeight"));
		Assert.Equal("3", OwnRank(lmb));
		Assert.Equal("2", ((Text)Get(lmb, "m_PlayerLMBNum")).text);
		Assert.Equal("5.23", ((Text)Get(lmb, "m_PlayerLMBWeight")).text);
		Row(lmb, "LMBMonsterRankingLog1/Frame").GetComponent<tk2dButton>().Press();	// Aki's
		Assert.Equal("Aki", ((Text)Get(profile, "m_PlayerName")).text);
		// Aki's profile shows the same 3 largemouth monsters that Aki's row gives.
		Assert.Equal("3", ((Text)Get(profile, "m_LargeBassMonsterSizeNumText")).text);

		Tap(menu.gameObject, "OpenSMBMonsterRanking");
		StandInEngine.Frames(3);
		Assert.Equal(new[] { "Ken 1 1 3.00", "Me 2 1 2.50" }, Listed(smb, "SMBMonsterRankingLog", 2, "Num", "MaxWeight"));
		Assert.Null(Row(smb, "SMBMonsterRankingLog2"));
		Assert.Equal("2", OwnRank(smb));
		Assert.Equal("2.50", ((Text)Get(smb, "m_PlayerSMBWeight")).text);
	}
}
