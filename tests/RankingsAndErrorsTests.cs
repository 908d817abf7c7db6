// Jobs of the online rankings (trophies, missions, tournaments, events), the connection errors and the
// debug data, through NCMBEventManager and the NCMB stand-in's datastore. Other players' rows go into the
// store the way their uploads write them; the player's own row goes up through the game's own send methods.
using System.Collections.Generic;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankingsAndErrorsTests : SceneTest
{
	/// <summary>
	/// Holds the text of each Exception-type log message, filled by the handler below. Other log
	/// types are never added, so errors and warnings logged by the game do not fail a test.
	/// </summary>
	static readonly List<string> s_Exceptions = new List<string>();

	/// <summary>
	/// The static constructor runs once for the class, so the handler is added to
	/// Application.logMessageReceived once and not once per test.
	/// </summary>
	static RankingsAndErrorsTests()
	{
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) s_Exceptions.Add(text); };
	}

	/// <summary>
	/// xUnit builds a new instance of the class for each test, so this constructor empties the
	/// shared list before each test body runs, and NothingThrew then sees only what that test
	/// caused.
	/// </summary>
	public RankingsAndErrorsTests() { s_Exceptions.Clear(); }

	// The game's code threw nothing during the test.
	static void NothingThrew() { Assert.Equal("", string.Join("\n", s_Exceptions)); }

	// The managers the Title scene creates (NCMBEventManager with its connecting sprites and error dialog).
	static GameManager Managers()
	{
		// Two frames pass after the Title scene is built and before NCMBEventManager's errorWindow
		// field and the GameManager singleton are read.
		SceneSetup.BuildTitle();
		StandInEngine.Frames(2);
		// the error dialog as its scene holds it: closed, its buttons sending their messages
		NetworkErrorDialog dialog = Dialog();
		// The dialog starts hidden, so ErrorWindow reads "" until the game's own code opens it.
		dialog.gameObject.SetActive(false);
		// Each button gets the message it sends when pressed. Later tests press okButton,
		// yesButton or noButton and expect the dialog to close and, for yes, the failed step to
		// run again.
		dialog.okButton.GetComponent<tk2dButton>().messageName = "closeDialog";
		dialog.yesButton.GetComponent<tk2dButton>().messageName = "closeYes";
		dialog.noButton.GetComponent<tk2dButton>().messageName = "closeNo";
		return Singleton<GameManager>.Instance;
	}

	/// <summary>
	/// Reads the private errorWindow field through reflection on every call, so it returns whatever
	/// dialog the manager holds at that moment.
	/// </summary>
	static NetworkErrorDialog Dialog() { return (NetworkErrorDialog)Get(Singleton<NCMBEventManager>.Instance, "errorWindow"); }

	// The error window as the player sees it: its message and the buttons it offers ("" when closed).
	static string ErrorWindow()
	{
		// The dialog is read again on each call, so a test can call this after every step.
		NetworkErrorDialog dialog = Dialog();
		if (!dialog.gameObject.activeSelf) return "";
		// The labels follow a fixed order (OK, then Yes, then No), whatever the layout. For
		// example, a send error with the yes and no buttons active reads as the message followed
		// by " [Yes] [No]".
		return dialog.m_MessageText.text + (dialog.okButton.activeSelf ? " [OK]" : "") + (dialog.yesButton.activeSelf ? " [Yes]" : "") + (dialog.noButton.activeSelf ? " [No]" : "");
	}

	// Another player's upload: a row of the class with the given fields.
	static string Upload(string className, params object[] fields)
	{
		NCMBObject row = new NCMBObject(className);
		// Fields come as name/value pairs: "PlayerName", "Ace" sets row["PlayerName"] to "Ace".
		// The loop test i + 1 < Length drops a trailing name that has no value.
		for (int i = 0; i + 1 < fields.Length; i += 2) row[(string)fields[i]] = fields[i + 1];
		row.SaveAsync();
		// One frame lets the save finish before ObjectId is read. The event test keeps the
		// returned id as the player's own EventDataId.
		StandInEngine.Frame();
		return row.ObjectId;
	}

	// The store's clock: the time manager row GetNiftyTime reads (written or changed), the event started `day` days ago (JST).
	static void Clock(int day, int eventState = 0, int version = 0)
	{
		// The start is the current JST time less one hour, moved back `day` days. For example, at
		// 00:00 UTC the start for day 12 is 08:00, twelve days earlier, in the form "yyyy/MM/dd
		// HH:mm". The same text goes into startDate, lastDate and releaseData.
		string start = System.DateTime.UtcNow.AddHours(9 - 1).AddDays(-day).ToString("yyyy/MM/dd HH:mm");
		List<NCMBObject> rows = NCMBStandIn.All("TimeManager_Google");
		// The first existing TimeManager_Google row is reused, so a second Clock call changes that
		// row and does not add another. The ErrorCheck test depends on this when it calls Clock
		// twice.
		NCMBObject row = rows.Count > 0 ? rows[0] : new NCMBObject("TimeManager_Google");
		// By default nothing asks for maintenance or an update (eventState 0, version 0). Callers
		// raise eventState or version to make ErrorCheck open its windows.
		object[] fields = { "version", version, "forcedVersion", 0, "eventState", eventState, "startDate", start, "lastDate", start, "releaseData", start, "purchaseEndFlag", false, "coinPresent", 0 };
		for (int i = 0; i < fields.Length; i += 2) row[(string)fields[i]] = fields[i + 1];
		row.SaveAsync();
		StandInEngine.Frame();
		// GetNiftyTime reads the row saved just above, so the save needs its frame first. The four
		// frames after it let the read finish before a test checks the events or tournaments.
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		StandInEngine.Frames(4);
	}

	// The tournament table on GameManager (condition per tournament number) and its ranking rows, as the scene holds them.
	static void Tournaments(GameManager game, params GameManager.TournamentConditionType[] conditions)
	{
		// There is one row per tournament number, and the given conditions repeat in turn. With
		// FishNum and MaxLength, even indices get FishNum and odd ones MaxLength, so tournament 2
		// counts fish and tournament 1 is the longest fish.
		TournamentDataTbl.TournamentData[] rows = new TournamentDataTbl.TournamentData[Bass3Define.TournamentNum];
		for (int i = 0; i < rows.Length; i++) rows[i].condition = conditions[i % conditions.Length];
		// The table goes into m_TournamentDataTbl as the only element of an array.
		Set(game, "m_TournamentDataTbl", new[] { Add<TournamentDataTbl>(Object("TournamentDataTbl"), new { m_TournamentData = rows }) });
		// A new TournamentRankingData fills each slot, so the ranking code has a row object for
		// every tournament.
		for (int i = 0; i < game.TournamentRanking.Length; i++) game.TournamentRanking[i] = new TournamentRankingData();
	}

	// Day 12 on the store's clock (tournament 2 of round 1, the second event week) with the tournament table.
	static GameManager Day12(params GameManager.TournamentConditionType[] conditions)
	{
		GameManager game = Managers();
		// Clock needs the NCMBEventManager that Managers builds, so the order of these calls
		// matters.
		Clock(12);
		Tournaments(game, conditions);
		return game;
	}

	static Texture[] Textures(int count)
	{
		Texture[] textures = new Texture[count];
		// Each texture is named by its index, so Shown can read a digit image back as its digit:
		// texture 3 reads as "3".
		for (int i = 0; i < count; i++) textures[i] = new Texture { name = i.ToString() };
		return textures;
	}

	// A row prefab under Resources/GUI: rank digits, face, clothes, frame and profile buttons, and the texts.
	static void RowPrefab(string name, params string[] texts)
	{
		GameObject row = new GameObject(name);
		// The child names are the ones the ranking code and Shown look up. Only Frame and
		// ProfileButton get a tk2dButton.
		foreach (string image in new[] { "Rank0", "Rank1", "Image", "ImageClothes", "Frame", "ProfileButton" })
		{
			GameObject child = Object(image, row);
			Add<RawImage>(child);
			if (image == "Frame" || image == "ProfileButton") Add<tk2dButton>(child);
		}
		// The text cells are named children as well, and Shown reads them by those names.
		foreach (string text in texts) Add<Text>(Object(text, row));
		// The row is registered under "GUI/" plus its name, for the windows to load with
		// Resources.
		Resources.Register("GUI/" + name, row);
	}

	static Text Label(string name, GameObject parent) { return Add<Text>(Object(name, parent)); }

	static GameObject OnScreen(string name)
	{
		// The window returned here is active. Tests then check that opening a ranking deactivates
		// it.
		GameObject window = Object(name);
		window.SetActive(true);
		return window;
	}

	// A ranking window as its scene holds it: the list (parent, content), the player's own row (name, rank digits,
	// face, clothes, the given texts), the textures, and the window it covers (back).
	static T Ranking<T>(GameObject back, params string[] ownTexts) where T : MonoBehaviour
	{
		GameObject root = Object(typeof(T).Name);
		GameObject parent = Object("Parent", root);
		// Parent starts inactive. Each test waits for it to turn active as the sign that the
		// ranking has loaded and been shown.
		parent.SetActive(false);
		GameObject content = Object("Content", parent);
		// The RectTransform is the one handed to m_ContentRectTrans below.
		Add<RectTransform>(content);
		GameObject[] digits = new GameObject[4];
		// There are four digit sprites for the player's own rank. Shown joins the names of the
		// active ones.
		for (int i = 0; i < 4; i++) { digits[i] = Object("RankNum" + i, parent); Add<tk2dSprite>(digits[i]); }
		// The same Content object goes under both mContent and m_ScrollViewContent. There are 20
		// face and 20 clothes textures, 10 rank-digit textures (one per digit) and 2 line
		// textures.
		T gui = Add<T>(root, new { mParent = parent, mContent = content, m_ScrollViewContent = content, m_ContentRectTrans = content.GetComponent<RectTransform>(),
			m_PlayerRankNum = digits, m_PlayerName = Label("PlayerName", parent), m_PlayerFaceImage = Textures(20), m_PlayerClothesImage = Textures(20),
			m_RankNumImage = Textures(10), m_Line = Textures(2), mPlayerFace = Add<tk2dSprite>(Object("Face", parent)), mPlayerClothes = Add<tk2dSprite>(Object("Clothes", parent)) });
		// Each own text gets its own label under Parent, set into the field of the same name.
		foreach (string text in ownTexts) Set(gui, text, Label(text, parent));
		// The window this ranking covers goes under whichever of the three field names the window
		// type has.
		foreach (string field in new[] { "m_LeaderBoardIndexGUI", "m_TournamentGUI", "m_EventGUI" }) SetIf(gui, field, back);
		// The ranking's own root goes under the field name its window type uses.
		foreach (string field in new[] { "mTrophyRanking", "mMissionRanking", "mEventRanking", "mTournamentRankingTotalWeight", "mTournamentRankingFishNum", "mTournamentRankingMaxLength" })
			SetIf(gui, field, root);	// the rows' buttons send to the window
		SetIf(gui, "mBackRectangle", Add<tk2dSprite>(Object("BackRectangle", root)));
		return gui;
	}

	// Sets a field the window has (the windows share most of their fields' names).
	static void SetIf(object target, string field, object value)
	{
		// Only private and other non-public instance fields are looked up. A public field of that
		// name is not found, and it stays unset.
		if (target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null) Set(target, field, value);
	}

	// What a ranking window shows: each listed row (rank as its digit images show it, then the cells), and last the
	// player's own row (rank as the digit sprites show it, "minus" for none, then the own texts).
	static string[] Shown(MonoBehaviour gui, string log, string[] cells, params string[] ownTexts)
	{
		List<string> shown = new List<string>();
		// The rows are read from mContent, the same object that Ranking put under
		// m_ScrollViewContent.
		Transform content = ((GameObject)Get(gui, "mContent")).transform;
		// Rows are looked up by name (log plus the count so far: "TrophyRankingLog0",
		// "TrophyRankingLog1" and so on). The loop stops at the first missing index.
		for (Transform row; (row = content.Find(log + shown.Count)) != null; )
		{
			RawImage tens = row.Find("Rank0").GetComponent<RawImage>();
			// The tens digit counts only while its image is visible. A rank of 12 reads "1" then
			// "2", giving "12". A rank of 2 has a transparent tens image and reads "2".
			string line = (tens.color.a > 0 ? tens.texture.name : "") + row.Find("Rank1").GetComponent<RawImage>().texture.name;
			foreach (string cell in cells) line += " " + row.Find(cell).GetComponent<Text>().text;
			shown.Add(line);
		}
		string own = "";
		foreach (GameObject digit in (GameObject[])Get(gui, "m_PlayerRankNum"))
			if (digit.activeSelf) own += digit.GetComponent<tk2dSprite>().CurrentSprite.name.Replace("num_b_", "");
		foreach (string text in ownTexts) own += " " + ((Text)Get(gui, text)).text;
		// The player's own row is always added last, so the player can appear twice: once in the
		// list and once here.
		shown.Add(own);
		return shown.ToArray();
	}

	/// <summary>
	/// The row is chosen by its child position under mContent, not by name.
	/// </summary>
	static Transform Row(MonoBehaviour gui, int index) { return ((GameObject)Get(gui, "mContent")).transform.GetChild(index); }

	[Fact]
	public void TrophyRankingShowsEachPlayersTrophiesOnTheirRowWithSharedRanksForTies()
	{
		GameManager game = Managers();
		game.PlayerName = "Me";
		game.addTrophyNum(GameManager.TrophyType.Gold, 0);
		game.addTrophyNum(GameManager.TrophyType.Gold, 3);
		game.addTrophyNum(GameManager.TrophyType.Silver, 3);
		// The trophy counts are packed into one number. Ace's value shows as 3 gold, 0 silver and
		// 4 bronze, and Bo's as 2 gold and 1 silver.
		Upload("ProfileData", "PlayerName", "Ace", "OnlineAchievement", 3 * Bass3Define.GOLDNUM + 4, "AvatarID", 2);
		Upload("ProfileData", "PlayerName", "Bo", "OnlineAchievement", 2 * Bass3Define.GOLDNUM + Bass3Define.SILVERNUM);
		Upload("ProfileData", "PlayerName", "NoTrophies", "OnlineAchievement", 0);
		// The player's own row goes up through the game's own send, with the gold and silver
		// counts added above. The three frames let it reach the store.
		Singleton<NCMBEventManager>.Instance.SetProfileData(true);	// the player's own row
		StandInEngine.Frames(3);
		RowPrefab("TrophyRankingLog", "GoldTrophyNum", "SilverTrophyNum", "BronzeTrophyNum", "Name");
		GameObject leaderBoard = OnScreen("LeaderBoardIndexGUI");
		TrophyRankingGUI trophy = Ranking<TrophyRankingGUI>(leaderBoard, "m_PlayerGoldNum", "m_PlayerSilverNum", "m_PlayerBronzeNum");
		// Only the trophy window gets an mCanvas here.
		Set(trophy, "mCanvas", Add<Canvas>(Object("Canvas", trophy.gameObject)));

		trophy.OpenTrophyRanking(TrophyRankingGUI.OpenType.PauseState);	// as GameGUIManager.OpenTrophyRanking
		// RunUntil keeps advancing frames and returns true once the condition holds within the
		// limit of 10. Here the condition is the list showing.
		Assert.True(StandInEngine.RunUntil(() => ((GameObject)Get(trophy, "mParent")).activeSelf, 10));

		Assert.False(leaderBoard.activeSelf);
		// Ace ranks 1, and Bo and the player tie on equal counts and share rank 2.
		Assert.Equal(new[] { "1 Ace 3 0 4", "2 Bo 2 1 0", "2 Me 2 1 0", "2 Me 2 1 0" },	// no trophies: not listed
			Shown(trophy, "TrophyRankingLog", new[] { "Name", "GoldTrophyNum", "SilverTrophyNum", "BronzeTrophyNum" }, "m_PlayerName", "m_PlayerGoldNum", "m_PlayerSilverNum", "m_PlayerBronzeNum"));
		NothingThrew();
	}

	[Fact]
	public void MissionRankingListsPointsAndClearsAndRanksAPlayerWhoseRowIsNotUpYet()
	{
		GameManager game = Managers();
		game.PlayerName = "Me";
		game.SetMissionTotalPoint(150);
		game.SetMissionTotalClear(8);
		// Each value packs points times MissionRankingSortNum plus clears, so Ace has 300 points
		// and 12 clears.
		Upload("ProfileData", "PlayerName", "Ace", "MissionRankingData", 300L * Bass3Define.MissionRankingSortNum + 12);
		Upload("ProfileData", "PlayerName", "Bo", "MissionRankingData", 120L * Bass3Define.MissionRankingSortNum + 5);
		Upload("ProfileData", "PlayerName", "Cy", "MissionRankingData", 120L * Bass3Define.MissionRankingSortNum + 5);
		Upload("ProfileData", "PlayerName", "NoClear", "MissionRankingData", 50L * Bass3Define.MissionRankingSortNum);
		RowPrefab("TotalMissionRankingLog", "TotalPoint", "TotalClear", "Name");
		GameObject leaderBoard = OnScreen("LeaderBoardIndexGUI");
		MissionRankingGUI mission = Ranking<MissionRankingGUI>(leaderBoard, "m_PlayerClearNum", "m_PlayerStarNum");

		mission.OpenMissionRanking(MissionRankingGUI.OpenType.PauseState);	// as GameGUIManager.OpenMissionRanking
		Assert.True(StandInEngine.RunUntil(() => ((GameObject)Get(mission, "mParent")).activeSelf, 10));

		Assert.False(leaderBoard.activeSelf);
		// The player ranks 2 without a row in the store: only Ace's 300 points are above the
		// player's 150. Bo and Cy tie at 120 points and also show rank 2.
		Assert.Equal(new[] { "1 Ace 300 12", "2 Bo 120 5", "2 Cy 120 5", "2 Me 150 8" },	// no clears: not listed
			Shown(mission, "TotalMissionRankingLog", new[] { "Name", "TotalPoint", "TotalClear" }, "m_PlayerName", "m_PlayerClearNum", "m_PlayerStarNum"));
		NothingThrew();
	}

	// The tournament window's three rankings, as its scene holds them; the window is on tournament `day`.
	static TournamentGUI TournamentWindow(GameManager game, int day)
	{
		GameObject window = Object("TournamentGUI");
		// The three row prefabs are registered again on each call, so the fish-number test can
		// build two windows.
		RowPrefab("TournamentRankingTotalWeightLog", "TotalWeight", "TotalWeightUnit", "Name");
		RowPrefab("TournamentRankingFishNumLog", "Num", "MaxWeight", "MaxWeightUnit", "Name");
		RowPrefab("TournamentRankingMaxLengthLog", "MaxLength", "MaxWeight", "MaxWeightUnit", "MaxLengthUnit", "Name");
		TournamentRankingTotalWeightGUI weight = Ranking<TournamentRankingTotalWeightGUI>(window, "m_PlayerWeight", "mWeightUnit");
		TournamentRankingFishNumGUI num = Ranking<TournamentRankingFishNumGUI>(window, "m_PlayerNum", "m_PlayerWeight", "mWeightUnit");
		TournamentRankingMaxLengthGUI length = Ranking<TournamentRankingMaxLengthGUI>(window, "m_PlayerLength", "m_PlayerWeight", "mWeightUnit", "mLengthUnit");
		// Each ranking gets its own tournament-name text setter.
		foreach (MonoBehaviour gui in new MonoBehaviour[] { weight, num, length }) Set(gui, "mTournamentName", Add<AutoTextSetter>(Object("TournamentName", gui.gameObject)));
		TournamentGUI tournament = Add<TournamentGUI>(window, new { m_TotalWeightRanking = weight, m_FishNumRanking = num, m_MaxLengthRanking = length,
			m_TournamentEndText = Add<AutoTextSetter>(Object("EndText", window)), m_KeeperSizeUnit = Add<AutoTextSetter>(Object("KeeperUnit", window)),
			m_PlayerRank = Label("PlayerRank", window), m_PlayerRankUnit = Label("RankUnit", window), m_PlayerRecord = Label("Record", window),
			m_KeeperSize = Label("KeeperSize", window), m_TopRankerName = new[] { Label("Top0", window), Label("Top1", window), Label("Top2", window) },
			mTopRankerNum = Sprites(window, "TopNum"), m_TopRankerFace = Sprites(window, "TopFace"), m_TopRankerClothes = Sprites(window, "TopClothes") });
		// The window is activated before the test presses its ranking button. A test then checks
		// whether opening the ranking deactivates it.
		window.SetActive(true);
		// as TournamentGUI.Update does for the tournament on that day
		Set(tournament, "mIndexNum", day);
		// The day chooses the tournament number. The existing comments give day 12 as tournament 2
		// and day 11 as tournament 1.
		game.GetTournamentNum = day % Bass3Define.TournamentNum;
		// SetTournamentData is called with 0 and the day, the same call the store-error test makes
		// for today's tournament.
		game.SetTournamentData(0, day);
		return tournament;
	}

	static tk2dSprite[] Sprites(GameObject parent, string name)
	{
		return new[] { Add<tk2dSprite>(Object(name + "0", parent)), Add<tk2dSprite>(Object(name + "1", parent)), Add<tk2dSprite>(Object(name + "2", parent)) };
	}

	// A press of the window's ranking button.
	static void PressRanking(TournamentGUI tournament)
	{
		// Each press adds a new button under the window.
		GameObject button = Object("RankingButton", tournament.gameObject);
		// Pressing sends "openRanking" to the tournament window's object.
		Add<tk2dButton>(button, new { targetObject = tournament.gameObject, messageName = "openRanking" });
		button.GetComponent<tk2dButton>().Press();
	}

	[Fact]
	public void TournamentTotalWeightRankingListsThisRoundsWeightsAndThePlayersRank()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.TotalWeight);
		game.PlayerName = "Me";
		game.NiftyCloudData.ProfileId = "MyProfile";
		// Rows of this round add the round's FishNumIndexSort offset to the record. The last-round
		// row below has no offset.
		long round = 1 * Bass3Define.FishNumIndexSort;	// day 12: tournament 2 of round 1
		// The total weight is stored times 100: 350000 shows as 3500.00 and 210050 as 2100.50.
		Upload("TournamentData2", "PlayerName", "Ace", "sort", round + 350000, "ProfileId", "AceProfile");
		// The empty ProfileId marks this row as an NPC's.
		Upload("TournamentData2", "PlayerName", "Npc", "sort", round + 210050, "ProfileId", "");
		Upload("TournamentData2", "PlayerName", "LastRound", "sort", 900000L, "ProfileId", "OldProfile");
		Upload("TournamentData2", "PlayerName", "Me", "sort", round + 210050, "ProfileId", "MyProfile");
		// The player's own score is kept on GameManager as well as in its row.
		game.setTournamentRankingScore(round + 210050);	// as PlayerManager.SetSendTournamentData and SetTournamentSub keep it
		// This records the player's taking part for tournament 2 of round 1, the tournament the
		// window is on.
		game.PlayerData.setTournamentParticipationIndex(2, 1);
		TournamentGUI tournament = TournamentWindow(game, 12);
		TournamentRankingTotalWeightGUI weight = (TournamentRankingTotalWeightGUI)Get(tournament, "m_TotalWeightRanking");

		PressRanking(tournament);
		Assert.True(StandInEngine.RunUntil(() => ((GameObject)Get(weight, "mParent")).activeSelf, 10));

		Assert.False(tournament.gameObject.activeSelf);
		// Npc and the player tie at 2100.50 and share rank 2. The own row lists no unit because
		// mWeightUnit is not among the texts read.
		Assert.Equal(new[] { "1 Ace 3500.00 g", "2 Npc 2100.50 g", "2 Me 2100.50 g", "2 Me 2100.50" },	// last round's record: not listed
			Shown(weight, "TournamentRankingTotalWeightLog", new[] { "Name", "TotalWeight", "TotalWeightUnit" }, "m_PlayerName", "m_PlayerWeight"));
		// Row 1 is Npc's row.
		Assert.False(Row(weight, 1).Find("ProfileButton").gameObject.activeSelf);	// an NPC's row has no profile to open
		NothingThrew();
	}

	[Fact]
	public void TournamentFishNumAndMaxLengthRankingsShowTheirOwnRecords()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.FishNum, GameManager.TournamentConditionType.MaxLength);
		game.PlayerName = "Me";
		long round = 1 * Bass3Define.FishNumIndexSort;
		// The number packs fish count times FishNum plus weight. Bo's 5 fish rank above Ace's 3,
		// although Bo's weight is smaller (900.00 against 1500.00).
		Upload("TournamentData2", "PlayerName", "Ace", "sort", round + 3 * Bass3Define.FishNum + 150000, "ProfileId", "AceProfile");
		Upload("TournamentData2", "PlayerName", "Bo", "sort", round + 5 * Bass3Define.FishNum + 90000, "ProfileId", "BoProfile");
		// For the longest-fish table the count slot holds the length times 100. Cy's 4512 shows as
		// 45.12 cm and weight 123400 as 1234.00 g.
		Upload("TournamentData1", "PlayerName", "Cy", "sort", round + 4512 * Bass3Define.FishNum + 123400, "ProfileId", "CyProfile");
		// A length of 100000 would show as 1000.00 cm, past what the ranking accepts, so this row
		// is dropped.
		Upload("TournamentData1", "PlayerName", "Bugged", "sort", round + 100000 * Bass3Define.FishNum + 100, "ProfileId", "BugProfile");
		Upload("TournamentData1", "PlayerName", "Dee", "sort", round + 3000 * Bass3Define.FishNum + 80000, "ProfileId", "DeeProfile");

		TournamentGUI today = TournamentWindow(game, 12);	// tournament 2: number of fish
		TournamentRankingFishNumGUI num = (TournamentRankingFishNumGUI)Get(today, "m_FishNumRanking");
		PressRanking(today);
		Assert.True(StandInEngine.RunUntil(() => ((GameObject)Get(num, "mParent")).activeSelf, 10));
		// The second window is on day 11, so its ranking reads the TournamentData1 rows.
		TournamentGUI yesterday = TournamentWindow(game, 11);	// tournament 1 (a past one): longest fish
		TournamentRankingMaxLengthGUI length = (TournamentRankingMaxLengthGUI)Get(yesterday, "m_MaxLengthRanking");
		PressRanking(yesterday);
		Assert.True(StandInEngine.RunUntil(() => ((GameObject)Get(length, "mParent")).activeSelf, 10));

		// Only two other players are listed. The player's own count shows as "   -  ".
		Assert.Equal(new[] { "1 Bo 5 900.00", "2 Ace 3 1500.00", "minus Me   -  " },	// the player did not take part
			Shown(num, "TournamentRankingFishNumLog", new[] { "Name", "Num", "MaxWeight" }, "m_PlayerName", "m_PlayerNum"));
		// No own texts are read here, so the own row is just its rank.
		Assert.Equal(new[] { "1 Cy 45.12 cm 1234.00 g", "2 Dee 30.00 cm 800.00 g", "minus" },	// a record past the longest a fish can be: not listed
			Shown(length, "TournamentRankingMaxLengthLog", new[] { "Name", "MaxLength", "MaxLengthUnit", "MaxWeight", "MaxWeightUnit" }));
		NothingThrew();
	}

	[Fact]
	public void TournamentWindowShowsTheTopThreeAndTheReplayRivalsLeaveOutThePlayer()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.TotalWeight);
		game.NiftyCloudData.ProfileId = "MyProfile";
		long round = 1 * Bass3Define.FishNumIndexSort;
		// Each replay array holds five entries, and the test checks entry 1 after the rivals are
		// fetched.
		Upload("TournamentData2", "PlayerName", "Ace", "sort", round + 500000, "ProfileId", "AceProfile", "playDataLvID", 14,
			"playDataTime", new[] { 30, 55, 0, 0, 0 }, "playDataWeight", new[] { 250000, 250000, 0, 0, 0 }, "playDataLength", new[] { 4000, 4100, 0, 0, 0 }, "playDataFishKind", new[] { 0, 1, 0, 0, 0 });
		// Bo's empty ProfileId marks an NPC, and it ties with Cy at 400000.
		Upload("TournamentData2", "PlayerName", "Bo", "sort", round + 400000, "ProfileId", "");
		Upload("TournamentData2", "PlayerName", "Cy", "sort", round + 400000, "ProfileId", "CyProfile");
		Upload("TournamentData2", "PlayerName", "LastRound", "sort", 900000L, "ProfileId", "OldProfile");
		Upload("TournamentData2", "PlayerName", "Me", "sort", round + 300000, "ProfileId", "MyProfile");
		game.setTournamentRankingScore(round + 300000);
		game.PlayerData.setTournamentParticipationIndex(2, 1);
		TournamentGUI tournament = TournamentWindow(game, 12);

		// the window's load step (TournamentGUI.Update): the top rankers and the player's rank, shown once the answers are in
		Singleton<NCMBEventManager>.Instance.GetTournamentTopRankerData(12);
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(12, 0);
		Set(tournament, "m_EventDay", 12);
		Set(tournament, "mIsTopRankerLoading", true);
		StandInEngine.Frames(3);

		string[] top = new string[3];
		for (int i = 0; i < 3; i++) top[i] = ((tk2dSprite[])Get(tournament, "mTopRankerNum"))[i].CurrentSprite.name + " " + ((Text[])Get(tournament, "m_TopRankerName"))[i].text;
		// Bo and Cy tie, so both show the rank-2 sprite.
		Assert.Equal(new[] { "num_b_1 Ace", "num_b_2 Bo", "num_b_2 Cy" }, top);
		// Three rows are above the player's 300000 (Ace, Bo and Cy), so the player ranks 4. The
		// record shows as 3000.00.
		Assert.Equal(new[] { "4", "3000.00" }, new[] { ((Text)Get(tournament, "m_PlayerRank")).text, ((Text)Get(tournament, "m_PlayerRecord")).text });

		Singleton<NCMBEventManager>.Instance.GetTournamentReplayDataNpc();	// as GoFishingPress
		StandInEngine.Frames(2);
		List<string> rivals = new List<string>();
		for (int i = 0; i < game.TournamentReplayDataNumNpc; i++) rivals.Add(game.TournamentReplayDataNpc[i].PlayerName);
		// The player's own row is left out by its ProfileId. LastRound's row from an earlier round
		// is still offered as a rival.
		Assert.Equal(new[] { "Ace", "Bo", "Cy", "LastRound" }, rivals);
		TournamentReplayData ace = game.TournamentReplayDataNpc[0];
		Assert.Equal(new[] { 14, 55, 250000, 4100, 1 }, new[] { ace.PlayDataLvID, ace.PlayDataTime[1], ace.PlayDataWeight[1], ace.PlayDataLength[1], ace.PlayDataFishKind[1] });
		NothingThrew();
	}

	[Fact]
	public void EventRankingListsTheCurrentAndThePreviousEventWithThePlayersRank()
	{
		GameManager game = Managers();
		Clock(12);	// week 1: monster fish party (number of fish, biggest weight); week 0 was the mission clear challenge
		Assert.Equal(new[] { GameManager.EventType.MonsterFishParty, GameManager.EventType.MissionClearChallenge }, new[] { game.CurrentEvent, game.CurrentEventOld });
		// A new EventRankingData fills each slot before the rankings are read.
		for (int i = 0; i < game.EventRanking.Length; i++) game.EventRanking[i] = new EventRankingData();	// the scene's serialized rows
		game.PlayerName = "Me";
		game.NiftyCloudData.ProfileId = "MyProfile";
		// In the current event the value packs fish count times 1e7 plus weight times 100. Ace's 6
		// * 1e7 + 200000 shows as 6 fish and 2000.00g.
		Upload("EventData3", "PlayerName", "Cheat", "RankingData", 200000 * 1e7, "ProfileId", "CheatProfile");
		Upload("EventData3", "PlayerName", "Ace", "RankingData", 6 * 1e7 + 200000, "ProfileId", "AceProfile");
		Upload("EventData3", "PlayerName", "Bo", "RankingData", 4 * 1e7 + 123456, "ProfileId", "BoProfile");
		// The player's row id is kept as EventDataId[3], the slot of this event's table.
		game.NiftyCloudData.EventDataId[3] = Upload("EventData3", "PlayerName", "Me", "RankingData", 4 * 1e7 + 123456, "ProfileId", "MyProfile");
		// The previous event packs by 1e6 and shows its second figure as it is. Cy's 3 * 1e6 + 500
		// reads as "3 500".
		Upload("EventData0", "PlayerName", "Cy", "RankingData", 3 * 1e6 + 500, "ProfileId", "CyProfile");
		game.NiftyCloudData.EventDataId[0] = Upload("EventData0", "PlayerName", "Me", "RankingData", 2 * 1e6 + 300, "ProfileId", "MyProfile");
		Upload("EventData0", "PlayerName", "Dee", "RankingData", 1 * 1e6 + 200, "ProfileId", "DeeProfile");
		// The player's own values are kept on GameManager for each event index.
		game.setEventIndexData(0, 2 * 1e6 + 300);	// the player's records, as the event sends keep them
		game.setEventIndexData(3, 4 * 1e7 + 123456);
		RowPrefab("EventRankingLog", "Data00", "Data01", "Name");
		GameObject eventWindow = OnScreen("EventGUI"), oldEventWindow = OnScreen("OldEventGUI");
		EventRankingGUI ranking = Ranking<EventRankingGUI>(eventWindow, "m_PlayerNum", "m_PlayerWeight");
		GameObject parent = (GameObject)Get(ranking, "mParent");
		Set(ranking, "m_OldEventGUI", oldEventWindow);
		foreach (string text in new[] { "mTournamentName", "mTextData00", "mTextData01" }) Set(ranking, text, Add<AutoTextSetter>(Object(text, parent)));
		// The player's rank in both events is fetched before either ranking opens, as when the
		// event window opens.
		Singleton<NCMBEventManager>.Instance.RecieveMyEventRank();	// as EventGUI.openEventGUI
		Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
		string[] cells = { "Name", "Data00", "Data01" };

		ranking.OpenEventRanking();	// as EventGUI.openRanking
		Assert.True(StandInEngine.RunUntil(() => parent.activeSelf, 10));
		// Bo and the player tie at 4 and 1234.56g and share rank 2.
		Assert.Equal(new[] { "1 Ace 6 2000.00g", "2 Bo 4 1234.56g", "2 Me 4 1234.56g", "2 Me 4 1234.56g" },	// the cheat's count is past the event's limit
			Shown(ranking, "EventRankingLog", cells, "m_PlayerName", "m_PlayerNum", "m_PlayerWeight"));
		Assert.False(eventWindow.activeSelf);
		// Both the window and its list are closed, and a frame passes, so the previous event's
		// ranking opens from a closed state.
		ranking.gameObject.SetActive(false);
		parent.SetActive(false);
		StandInEngine.Frame();
		ranking.OpenOldEventRanking();	// as OldEventGUI.openRanking
		Assert.True(StandInEngine.RunUntil(() => parent.activeSelf, 10));
		// In the previous event the player is listed in rank order between Cy and Dee, and also
		// shows as the own row.
		Assert.Equal(new[] { "1 Cy 3 500", "2 Me 2 300", "3 Dee 1 200", "2 Me 2 300" }, Shown(ranking, "EventRankingLog", cells, "m_PlayerName", "m_PlayerNum", "m_PlayerWeight"));
		Assert.False(oldEventWindow.activeSelf);
		NothingThrew();
	}

	[Fact]
	public void WithNoNetworkTheOfflineWindowOpensAndNothingIsSent()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.TotalWeight);
		TournamentGUI tournament = TournamentWindow(game, 12);
		// The network is set as unreachable for this test only. The finally block sets it back so
		// later tests have a network.
		Application.internetReachability = NetworkReachability.NotReachable;
		try
		{
			Singleton<NCMBEventManager>.Instance.SetProfileData(true);	// as GameManager.LoadGameToTitle after fishing
			PressRanking(tournament);
			StandInEngine.Frames(3);

			// The message and its OK button show after the profile send and the ranking press.
			Assert.Equal("ネットワークに接続されていません。通信環境を確認してください。 [OK]", ErrorWindow());
			// mFilter is the dialog's cover object. It shows with the window and hides again when
			// OK is pressed.
			Assert.True(((GameObject)Get(Dialog(), "mFilter")).activeSelf);
			Assert.False(((GameObject)Get(Get(tournament, "m_TotalWeightRanking"), "mParent")).activeSelf);
			// Nothing reached the store, and the player has no ProfileId, so the profile send did
			// not run.
			Assert.Empty(NCMBStandIn.All("ProfileData"));
			Assert.Null(game.NiftyCloudData.ProfileId);

			Dialog().okButton.GetComponent<tk2dButton>().Press();
			Assert.Equal("", ErrorWindow());
			Assert.False(((GameObject)Get(Dialog(), "mFilter")).activeSelf);
			// The tournament window stays open once the error window closes.
			Assert.True(tournament.gameObject.activeSelf);
		}
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
		NothingThrew();
	}

	[Fact]
	public void AStoreErrorOnTheTournamentSendShowsItsWindowAndYesSendsItAgain()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.TotalWeight);
		// Tournament 2 is today's tournament on day 12.
		game.GetTournamentNum = 2;	// as TournamentGUI for today's tournament
		game.SetTournamentData(0, 12);
		game.PlayerName = "Me";
		game.NiftyCloudData.ProfileId = "MyProfile";
		GameObject player = Object("PlayerManager");
		PlayerManager catches = Add<PlayerManager>(player);
		player.SetActive(true);
		// The two catches add to 2200.5 g. The send stores this as the round's offset plus 220050.
		catches.SetGetFish(new PlayerManager.PlayerGetFishList { weight = 1500f, length = 40f, smallOrMore = true, designationKind = true });
		catches.SetGetFish(new PlayerManager.PlayerGetFishList { weight = 700.5f, length = 30f, smallOrMore = true, designationKind = true });
		GameObject spinner = (GameObject)Get(Singleton<NCMBEventManager>.Instance, "connectingObj");
		// NCMBStandIn.offline makes the store's calls fail until the finally block turns it off.
		NCMBStandIn.offline = true;
		try
		{
			Singleton<NCMBEventManager>.Instance.SetTournamentData();	// as LogGUI once the tournament is over
			StandInEngine.Frames(2);
			Assert.Equal("データを送信できませんでした。もう一度送信しますか？ [Yes] [No]", ErrorWindow());
		}
		finally { NCMBStandIn.offline = false; }
		// The failed send left no row in the store.
		Assert.Empty(NCMBStandIn.All("TournamentData2"));

		// Yes runs the send again with the network back, and it stores one row with the player's
		// name, record and ProfileId.
		Dialog().yesButton.GetComponent<tk2dButton>().Press();
		StandInEngine.Frames(2);
		Assert.Equal("", ErrorWindow());
		List<NCMBObject> rows = NCMBStandIn.All("TournamentData2");
		Assert.Single(rows);
		Assert.Equal(new object[] { "Me", 1 * Bass3Define.FishNumIndexSort + 220050, "MyProfile" }, new[] { rows[0]["PlayerName"], rows[0]["sort"], rows[0]["ProfileId"] });
		// The new row's id is kept as TournamentDataId[2], the slot of tournament 2.
		Assert.Equal(rows[0].ObjectId, game.NiftyCloudData.TournamentDataId[2]);

		// the next send looks its row up first: the connecting sprite shows while a store answer is pending
		catches.SetGetFish(new PlayerManager.PlayerGetFishList { weight = 800f, length = 31f, smallOrMore = true, designationKind = true });
		Singleton<NCMBEventManager>.Instance.SetTournamentData();
		StandInEngine.Frame();
		Assert.True(spinner.activeSelf);
		StandInEngine.Frame();
		Assert.False(spinner.activeSelf);
		Assert.Equal(1 * Bass3Define.FishNumIndexSort + 300050, NCMBStandIn.All("TournamentData2")[0]["sort"]);
		// The second send changed the existing row, and no second row was added.
		Assert.Single(NCMBStandIn.All("TournamentData2"));
		NothingThrew();
	}

	[Fact]
	public void ARankingTheStoreCannotAnswerShowsItsWindowAndYesFetchesItAgain()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.TotalWeight);
		long round = 1 * Bass3Define.FishNumIndexSort;
		Upload("TournamentData2", "PlayerName", "Ace", "sort", round + 500000, "ProfileId", "AceProfile");
		TournamentGUI tournament = TournamentWindow(game, 12);
		Text[] top = (Text[])Get(tournament, "m_TopRankerName");
		NCMBStandIn.offline = true;
		try
		{
			PressRanking(tournament);
			StandInEngine.Frames(2);
			// The ranking fetch fails, so the window offers only OK and no retry.
			Assert.Equal("ランキングを取得できませんでした。 [OK]", ErrorWindow());
			Dialog().okButton.GetComponent<tk2dButton>().Press();
			Assert.Equal("", ErrorWindow());

			// back on the tournament window, its load step (TournamentGUI.Update) fails: the receive error offers a retry
			tournament.gameObject.SetActive(true);
			Singleton<NCMBEventManager>.Instance.GetTournamentTopRankerData(12);
			Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(12, 0);
			Set(tournament, "m_EventDay", 12);
			Set(tournament, "mIsTopRankerLoading", true);
			StandInEngine.Frames(2);
			Assert.Equal("データを受信できませんでした。もう一度受信しますか？ [Yes] [No]", ErrorWindow());
			// The top-ranker name is still the "   -   " placeholder because nothing was received.
			Assert.Equal("   -   ", top[0].text);
		}
		finally { NCMBStandIn.offline = false; }

		Dialog().yesButton.GetComponent<tk2dButton>().Press();
		StandInEngine.Frames(3);
		Assert.Equal("", ErrorWindow());
		// After the retry, only Ace's row exists, so the second top-ranker slot keeps its
		// placeholder.
		Assert.Equal(new[] { "Ace", "   -   " }, new[] { top[0].text, top[1].text });
		NothingThrew();
	}

	[Fact]
	public void ErrorCheckOpensTheMaintenanceAndUpdateWindowsTheStoreAsksFor()
	{
		GameManager game = Managers();
		// eventState 2 asks for maintenance, and ErrorCheck returns false while the window is up.
		Clock(12, eventState: 2);
		Assert.False(Singleton<NCMBEventManager>.Instance.ErrorCheck());	// as GameGUIManager once the fade is done
		Assert.Equal("ただいまメンテナンス中です。しばらくお待ちください。 [OK]", ErrorWindow());
		Dialog().okButton.GetComponent<tk2dButton>().Press();

		// This Clock call changes the same time row, setting eventState back to 0 and version to
		// 1.
		Clock(12, version: 1);	// a newer version: asked once a day
		Assert.False(Singleton<NCMBEventManager>.Instance.ErrorCheck());
		Assert.Equal("新しいバージョンがあります。アップデートしてください。 [Yes] [No]", ErrorWindow());
		Dialog().noButton.GetComponent<tk2dButton>().Press();
		// After No, the same-day check is passed: ErrorCheck returns true with no window, and
		// OpenUpgradeOneDayFlag is set.
		Assert.True(Singleton<NCMBEventManager>.Instance.ErrorCheck());
		Assert.Equal("", ErrorWindow());
		Assert.True(game.OpenUpgradeOneDayFlag);
		NothingThrew();
	}

	// A tap on one of the debug manager's on-screen buttons.
	static void DebugButton(string text)
	{
		// The tap is given by the button's text and is taken up within the three frames.
		GUI.hostPressedButton = text;
		StandInEngine.Frames(3);
	}

	static List<string> Names(string className)
	{
		List<string> names = new List<string>();
		foreach (NCMBObject row in NCMBStandIn.All(className)) names.Add((string)row["PlayerName"]);
		return names;
	}

	[Fact]
	public void DebugButtonsPutDummyProfilesTournamentRecordsAndNpcsInTheStore()
	{
		GameManager game = Day12(GameManager.TournamentConditionType.TotalWeight);
		DebugParams debug = Singleton<DebugManager>.Instance.DebugParams;	// the debug asset with the dummy data buttons on
		// These flags in the debug asset turn on debug mode and the dummy-data and NPC buttons.
		foreach (string flag in new[] { "isDebugMode", "debugSendTournamentDummyData", "debugSendProfileDummyData", "isTournamentNPCRegister" }) Set(debug, flag, true);
		game.PlayerName = "Me";
		TournamentNpcDataTbl.TournamentNpcData[] npcs = new TournamentNpcDataTbl.TournamentNpcData[10];
		for (int i = 0; i < npcs.Length; i++)
		{
			npcs[i] = new TournamentNpcDataTbl.TournamentNpcData { mPlayerName = "Npc" + i, mTournamentNpcFishData = new TournamentNpcDataTbl.TournamentNpcFishData[Bass3Define.ReplayDataNum] };
			// Each NPC has one fish entry per replay slot. Weights grow by 100000 per slot, plus
			// the NPC's index, with a length of 3000.
			for (int j = 0; j < Bass3Define.ReplayDataNum; j++) npcs[i].mTournamentNpcFishData[j] = new TournamentNpcDataTbl.TournamentNpcFishData { playDataWeight = 100000 * (j + 1) + i, playDataLength = 3000 };
		}
		TournamentNpcDataTbl[] npcTables = new TournamentNpcDataTbl[Bass3Define.TournamentNum];
		// Only tournament 3 gets an NPC table.
		npcTables[3] = Add<TournamentNpcDataTbl>(Object("TournamentNpcDataTbl"), new { m_TournamentNpcData = npcs });
		Set(game, "mTournamentNpcDataTbl", npcTables);

		// The "Debug" text is the first button to tap, before the data buttons below.
		DebugButton("Debug");
		DebugButton("プロフィール");	// no profile up yet: the player's own goes first
		Assert.Equal(new[] { "Me" }, Names("ProfileData").ToArray());
		DebugButton("プロフィール");
		DebugButton("トーナメント0");
		DebugButton("トーナメント1");
		DebugButton("トーナメント用NPCデータ送信");	// for tournament 3: the button before chose TournamentIndex 1

		List<string> profiles = Names("ProfileData");
		// There are 21 profiles: the player's own from the first tap and 20 dummies from the
		// second.
		Assert.Equal(21, profiles.Count);
		Assert.All(profiles.GetRange(1, 20), name => Assert.StartsWith("PDummy", name));
		// Each dummy profile carries a TournamentRank list of 10 entries.
		Assert.All(NCMBStandIn.All("ProfileData").GetRange(1, 20), row => Assert.Equal(10, ((System.Collections.ArrayList)row["TournamentRank"]).Count));
		foreach (string className in new[] { "TournamentData2", "TournamentData3" })
		{
			List<NCMBObject> rows = NCMBStandIn.All(className);
			// Both tournaments get 20 dummy records. Tournament 3 also holds the 10 NPC rows sent
			// last, so it has 30.
			Assert.Equal(className == "TournamentData2" ? 20 : 30, rows.Count);
			// The dummy records carry the player's ProfileId and the same sort value.
			Assert.All(rows.GetRange(0, 20), row => Assert.Equal(new object[] { game.NiftyCloudData.ProfileId, Bass3Define.FishNumIndexSort + 3 * 150000L }, new[] { row["ProfileId"], row["sort"] }));
		}
		List<NCMBObject> npcRows = NCMBStandIn.All("TournamentData3").GetRange(20, 10);
		// Npc4's row has its name, an NPCNum of 5, an empty ProfileId and its sort value.
		Assert.Equal(new object[] { "Npc4", 5L, "", Bass3Define.FishNumIndexSort + 1200012L }, new[] { npcRows[4]["PlayerName"], npcRows[4]["NPCNum"], npcRows[4]["ProfileId"], npcRows[4]["sort"] });
		NothingThrew();
	}
}
