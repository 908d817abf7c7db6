/*
 * Holds all persistent game state and stores it as text. Each section object's instance fields are
 * written by reflection as "section.field=value" lines and kept in PlayerPrefs under three keys:
 * device-wide settings, player progress and cloud IDs. The player-progress text also goes to a
 * field of the cloud profile row, and CloudDataConnect and CloudDataLode read it back from there.
 * Reading starts from freshly constructed sections and overwrites only the fields it finds, so
 * missing fields keep their constructor defaults and fixed-size arrays are filled only where the
 * saved and current sizes overlap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// セーブデータ
/// 端末には PlayerPrefs に文字列で保存し、クラウドにはプロフィール(ProfileData)の行に同じ文字列を保存する
/// </summary>
[Serializable]
public class SaveData
{
	//==========================================================================
	//定数定義
	//==========================================================================
	private const string SaveKey = "SaveData";				// プレイヤーのセーブ
	private const string NiftyKey = "NiftyCloudData";		// ニフティ上のID
	private const string CommonKey = "CommonSaveData";		// 端末共通(バージョン・振動) データ移行で消さない
	private const string CloudClassName = "ProfileData";	// クラウドセーブの行(NCMBEventManager のプロフィールと同じ行)
	private const string CloudSaveField = "SaveData";		// クラウドセーブを入れる列
	/// <summary>
	/// 32 characters, so every character of an ID or password is picked by sRandom.Next(32).
	/// </summary>
	private const string PasswordChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";	// 見間違えやすい 0/O 1/I を除く
	private const int UserIdLength = 10;
	private const string NullText = "%";					// null の文字列 (エスケープ後の文字列に % 単独は現れない)
	/// <summary>
	/// Only instance fields, public and private, are saved. Constants and other static fields are
	/// never written.
	/// </summary>
	private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public CommonSaveData		commonSaveData	= new CommonSaveData();
	public SystemData			systemData		= new SystemData();
	public PlayerData			playerData		= new PlayerData();
	public FishSaveData			fishData		= new FishSaveData();
	public MissionSaveData		missionData		= new MissionSaveData();
	public TournamentSaveData	tournamentData	= new TournamentSaveData();
	public EventSaveData		eventData		= new EventSaveData();
	public CourseReleaseData	courseRelease	= new CourseReleaseData();
	public NiftyCloudData		m_NiftyCloud	= new NiftyCloudData();

	/// <summary>
	/// These two fields are working state for the cloud calls and are not part of any section, so
	/// they never reach PlayerPrefs.
	/// </summary>
	[NonSerialized]
	private NCMB.NCMBObject		mCloudObject;		// クラウドへ送るセーブ
	[NonSerialized]
	private string				mCloudSaveText;		// クラウドから取得したセーブ

	/// <summary>
	/// Shared by all ID and password generation. RandomSeedChange replaces it.
	/// </summary>
	private static System.Random sRandom = new System.Random();

	//==========================================================================
	// 端末への保存
	//==========================================================================
	public void Save()
	{
		// Each key holds its own text, so the common and cloud-ID data can be written or deleted
		// without touching the player data.
		PlayerPrefs.SetString(CommonKey, ToText(CommonSections()));
		PlayerPrefs.SetString(SaveKey, ToText(PlayerSections()));
		PlayerPrefs.SetString(NiftyKey, ToText(NiftySections()));
		// Flushes the three writes to storage together.
		PlayerPrefs.Save();
	}

	public void Load()
	{
		// Common data is read before the first-start check, so device settings are kept even when
		// player data is created anew.
		commonSaveData = new CommonSaveData();
		if (PlayerPrefs.HasKey(CommonKey)) {
			ReadText(PlayerPrefs.GetString(CommonKey), CommonSections());
		}
		// 初回起動(セーブなし)は新しいプレイヤーのデータを作る
		if (!PlayerPrefs.HasKey(SaveKey)) {
			// SaveCreate writes all three keys, so the next Load takes the normal path.
			SaveCreate();
			return;
		}
		// Sections are rebuilt before reading, so a field missing from the text keeps its
		// constructor value and not one left from an earlier load.
		ResetPlayerSections();
		m_NiftyCloud = new NiftyCloudData();
		ReadText(PlayerPrefs.GetString(SaveKey), PlayerSections());
		// A missing cloud-ID key reads as empty text, which ReadText ignores, leaving a fresh
		// NiftyCloudData.
		ReadText(PlayerPrefs.GetString(NiftyKey, string.Empty), NiftySections());
	}

	/// <summary>新しいプレイヤーのデータを作って保存する</summary>
	public void SaveCreate()
	{
		ResetPlayerSections();
		m_NiftyCloud = new NiftyCloudData();
		// A new player gets a random user ID of UserIdLength characters from the password
		// alphabet.
		m_NiftyCloud.UserId = CreatePassword_Sub(UserIdLength);
		Save();
	}

	/// <summary>プレイヤーのセーブを消す(端末共通のデータは残す)</summary>
	public void DeleteData()
	{
		// CommonKey is left in place, so device-wide settings survive the deletion.
		PlayerPrefs.DeleteKey(SaveKey);
		PlayerPrefs.DeleteKey(NiftyKey);
		PlayerPrefs.Save();
	}

	/// <summary>ニフティ上のIDだけを保存する</summary>
	public void SaveNiftyCloudData()
	{
		PlayerPrefs.SetString(NiftyKey, ToText(NiftySections()));
		PlayerPrefs.Save();
	}

	//==========================================================================
	// データ移行用のID・パスワード
	//==========================================================================
	/// <summary>乱数のシード設定 (時刻と番号から作るので、続けて呼んでも番号ごとに違う並びになる)</summary>
	public static void RandomSeedChange(int seed)
	{
		// unchecked lets the sum wrap instead of throwing. Two calls in the same tick with seeds 0
		// and 1 get seeds 10007 apart.
		sRandom = new System.Random(unchecked(Environment.TickCount + seed * 10007));
	}

	/// <summary>指定文字数のパスワード(英大文字と数字)を作る</summary>
	public static string CreatePassword_Sub(int length)
	{
		StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++) {
			// Example: a length of 10 draws 10 independent characters from the 32, giving 32^10
			// possible IDs.
			sb.Append(PasswordChars[sRandom.Next(PasswordChars.Length)]);
		}
		return sb.ToString();
	}

	//==========================================================================
	// クラウド (プロフィールの行にセーブを置く)
	//==========================================================================
	/// <summary>クラウドデータの送り先を設定する</summary>
	public void SetCloudData()
	{
		// Creates a new object on each call, so anything set earlier on mCloudObject is dropped.
		mCloudObject = new NCMB.NCMBObject(CloudClassName);
		// Without a valid profile ID the object gets no objectId, and SendCloudData then refuses
		// to send it.
		if (IsValidId(m_NiftyCloud.ProfileId)) {
			mCloudObject.ObjectId = m_NiftyCloud.ProfileId;
		}
	}

	/// <summary>セーブデータをクラウドにセットする(送信はしない)</summary>
	public void CloudDataSaveSet()
	{
		if (mCloudObject == null) {
			SetCloudData();
		}
		// Only player progress goes to the cloud. Common and cloud-ID data stay on the device.
		mCloudObject[CloudSaveField] = ToText(PlayerSections());
	}

	/// <summary>セットしたセーブデータをクラウドへ送る</summary>
	public void SendCloudData()
	{
		// プロフィールの行がまだない時は送らない(プロフィール作成時に作られる)
		if (mCloudObject == null || !IsValidId(mCloudObject.ObjectId) || !Singleton<NCMBEventManager>.IsCreateAlive) {
			return;
		}
		// The connection counter is raised before the async save. The callback reports to
		// GameManager.CloudSaveEnd whether or not an error came back.
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(1);
		mCloudObject.SaveAsync((NCMB.NCMBException e) => {
			if (e != null) {
				Debug.LogWarning("SaveData: クラウド保存失敗 " + e.ErrorMessage);
			}
			Singleton<GameManager>.Instance.CloudSaveEnd();
		});
	}

	/// <summary>セーブデータをクラウドから取得する(反映は CloudDataLode)</summary>
	public void CloudDataConnect()
	{
		if (!IsValidId(m_NiftyCloud.ProfileId) || !Singleton<NCMBEventManager>.IsCreateAlive) {
			return;
		}
		// A bare object with only objectId set, which FetchAsync fills from the profile row.
		NCMB.NCMBObject obj = new NCMB.NCMBObject(CloudClassName);
		obj.ObjectId = m_NiftyCloud.ProfileId;
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(1);
		obj.FetchAsync((NCMB.NCMBException e) => {
			if (e != null) {
				// On failure mCloudSaveText keeps whatever it held before.
				Singleton<GameManager>.Instance.CloudLodeFailure();
				return;
			}
			// A row without the save field leaves null, which CloudDataLode treats as nothing to
			// load.
			mCloudSaveText = obj.ContainsKey(CloudSaveField) ? Convert.ToString(obj[CloudSaveField]) : null;
			Singleton<GameManager>.Instance.CloudLodeSucces();
		});
	}

	/// <summary>クラウドから取得したセーブデータを反映して保存する</summary>
	public void CloudDataLode()
	{
		// When nothing was fetched, or the save is empty, the current data is left untouched
		// instead of being reset.
		if (string.IsNullOrEmpty(mCloudSaveText)) {
			return;
		}
		// Resets and reads as Load does. Save then writes the cloud progress to PlayerPrefs
		// together with the local common and cloud-ID data.
		ResetPlayerSections();
		ReadText(mCloudSaveText, PlayerSections());
		Save();
	}

	//==========================================================================
	// 内部処理
	//==========================================================================
	// "0" と空はIDなし(NCMBEventManager と同じ扱い)
	private static bool IsValidId(string id)
	{
		// Example: null, "" and "0" are all rejected, while any other text counts as an ID.
		return !string.IsNullOrEmpty(id) && id != "0";
	}

	// サーバーから取得した経過日数 (通信管理がない時は0日目)
	private static int EventCourseDay()
	{
		// With no NCMBEventManager, every day-based calculation below uses day 0, which is week 0
		// and weekday 0.
		if (!Singleton<NCMBEventManager>.IsCreateAlive) {
			return 0;
		}
		return Singleton<NCMBEventManager>.Instance.EventCourseDay;
	}

	// 配列の大きさ: 呼び出し側がループに使う定数のうち大きい方
	private static int CourseMax {
		// Takes the largest of several constants, so the arrays are big enough for whichever of
		// these bounds a caller loops to.
		get { return Math.Max((int)GameManager.CourseType.NUM, Math.Max(Bass3Define.CourcepNum, Bass3Define.CourseNum)); }
	}
	private static int FishTypeMax {
		get { return Math.Max(Bass3Define.BigFishNum + 1, (int)FishManager.FishType.Num); }
	}
	private static int FishFlagMax {
		get { return Math.Max(Bass3Define.FishMax, GameManager.GetFishFlagNum); }
	}
	private static int EventMax {
		get { return Math.Max(Bass3Define.EventNum, (int)GameManager.EventType.HeavyFishContest + 1); }
	}

	/// <summary>
	/// commonSaveData and m_NiftyCloud are not reset here; callers recreate them separately when
	/// needed.
	/// </summary>
	private void ResetPlayerSections()
	{
		systemData = new SystemData();
		playerData = new PlayerData();
		fishData = new FishSaveData();
		missionData = new MissionSaveData();
		tournamentData = new TournamentSaveData();
		eventData = new EventSaveData();
		courseRelease = new CourseReleaseData();
	}

	private Dictionary<string, object> CommonSections()
	{
		Dictionary<string, object> sections = new Dictionary<string, object>();
		sections["common"] = commonSaveData;
		return sections;
	}

	private Dictionary<string, object> PlayerSections()
	{
		// The keys become the line prefixes in the saved text, so renaming a key or a field makes
		// existing saves skip that value.
		Dictionary<string, object> sections = new Dictionary<string, object>();
		sections["system"] = systemData;
		sections["player"] = playerData;
		sections["fish"] = fishData;
		sections["mission"] = missionData;
		sections["tournament"] = tournamentData;
		sections["event"] = eventData;
		sections["courseRelease"] = courseRelease;
		return sections;
	}

	private Dictionary<string, object> NiftySections()
	{
		Dictionary<string, object> sections = new Dictionary<string, object>();
		sections["nifty"] = m_NiftyCloud;
		return sections;
	}

	// 「区分.変数名=値」を1行ずつ並べた文字列にする
	private static string ToText(Dictionary<string, object> sections)
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, object> section in sections) {
			// Each line names its own field, so reading does not depend on the order in which
			// GetFields returns them.
			foreach (FieldInfo field in section.Value.GetType().GetFields(FieldFlags)) {
				if (!IsSaveField(field)) {
					continue;
				}
				// Example: playerData.Money holding 500 becomes the line "player.Money=500".
				sb.Append(section.Key).Append('.').Append(field.Name).Append('=');
				sb.Append(EncodeValue(field.GetValue(section.Value))).Append('\n');
			}
		}
		return sb.ToString();
	}

	// 保存する変数 ([NonSerialized] と readonly は除く)
	private static bool IsSaveField(FieldInfo field)
	{
		// ReadText cannot set readonly fields back, so they are left out when writing and when
		// reading.
		return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false);
	}

	// ToText の文字列を読み込む。無い値・読めない値は今の値(初期値)のまま
	private static void ReadText(string text, Dictionary<string, object> sections)
	{
		if (string.IsNullOrEmpty(text)) {
			return;
		}
		// Each line is handled on its own, so an unreadable line is skipped without affecting the
		// rest. The empty piece after the last newline fails the check below.
		foreach (string line in text.Split('\n')) {
			int dot = line.IndexOf('.');
			int equal = line.IndexOf('=');
			// Example: "player.Money=500" gives dot 6 and equal 12, so the section is "player",
			// the field "Money" and the value "500". A line with no dot, with the dot first, or
			// with "=" before the dot is skipped.
			if (dot <= 0 || equal <= dot) {
				continue;
			}
			object data;
			// Lines naming a section or field that these classes do not have are skipped.
			if (!sections.TryGetValue(line.Substring(0, dot), out data)) {
				continue;
			}
			FieldInfo field = data.GetType().GetField(line.Substring(dot + 1, equal - dot - 1), FieldFlags);
			if (field == null || !IsSaveField(field)) {
				continue;
			}
			try {
				// The current value is passed in so that arrays are filled in place at their
				// present size.
				field.SetValue(data, DecodeValue(line.Substring(equal + 1), field.FieldType, field.GetValue(data)));
			}
			catch (Exception e) {
				// Any parse or size error keeps the field's current value and only logs a warning.
				Debug.LogWarning("SaveData: " + line.Substring(0, equal) + " を読めません " + e.Message);
			}
		}
	}

	// 配列は "#縦x横:値,値,..."、文字列はエスケープ、null は NullText
	private static string EncodeValue(object value)
	{
		if (value == null) {
			return NullText;
		}
		Array array = value as Array;
		if (array != null) {
			// Example: a 2x3 int array holding 1 to 6 becomes "#2x3:1,2,3,4,5,6", with elements in
			// row-major order as foreach walks them.
			StringBuilder sb = new StringBuilder("#");
			for (int r = 0; r < array.Rank; r++) {
				if (r > 0) {
					sb.Append('x');
				}
				sb.Append(array.GetLength(r).ToString(CultureInfo.InvariantCulture));
			}
			sb.Append(':');
			bool first = true;
			foreach (object element in array) {
				if (!first) {
					sb.Append(',');
				}
				sb.Append(EncodeValue(element));
				first = false;
			}
			return sb.ToString();
		}
		if (value is string) {
			// Escaping turns ",", "=", "%" and newlines into %xx sequences, so a string can never
			// break the line or array format or equal NullText.
			return Uri.EscapeDataString((string)value);
		}
		if (value is bool) {
			// bool is written as 1 or 0.
			return (bool)value ? "1" : "0";
		}
		if (value is float) {
			// The "R" round-trip format with the invariant culture keeps the exact value and a "."
			// decimal point whatever the device locale.
			return ((float)value).ToString("R", CultureInfo.InvariantCulture);
		}
		if (value is double) {
			return ((double)value).ToString("R", CultureInfo.InvariantCulture);
		}
		if (value is DateTime) {
			// ToBinary keeps the DateTime's Kind along with its ticks, and FromBinary restores
			// both.
			return ((DateTime)value).ToBinary().ToString(CultureInfo.InvariantCulture);
		}
		if (value is Enum) {
			// Enums are stored by number, so reordering an enum's members changes the meaning of
			// existing saves.
			return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
		}
		// Other types, such as int and long, use invariant formatting. A type that DecodeValue
		// does not handle fails on load, and that field keeps its default.
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// 配列は今の配列(今の定数の大きさ)に、重なる範囲だけ読み込む
	private static object DecodeValue(string text, Type type, object current)
	{
		if (type.IsArray) {
			// A saved null array sets the field to null.
			if (text == NullText) {
				return null;
			}
			int colon = text.IndexOf(':');
			// The dimensions sit between "#" and ":". Text without ":" makes Substring throw,
			// which ReadText catches.
			string[] dimText = text.Substring(1, colon - 1).Split('x');
			int[] dims = new int[dimText.Length];
			int total = 1;
			for (int r = 0; r < dims.Length; r++) {
				dims[r] = int.Parse(dimText[r], CultureInfo.InvariantCulture);
				total *= dims[r];
			}
			Type elementType = type.GetElementType();
			Array result = current as Array;
			// A null current array is created at the saved size.
			if (result == null) {
				result = Array.CreateInstance(elementType, dims);
			}
			string body = text.Substring(colon + 1);
			// Splitting an empty body would give one empty item, so a zero-length array uses an
			// empty list instead.
			string[] items = (total == 0) ? new string[0] : body.Split(',');
			// A rank or element-count mismatch rejects the whole array and keeps the current one.
			if (result.Rank != dims.Length || items.Length != total) {
				throw new FormatException("配列の大きさが合いません");
			}
			int[] index = new int[dims.Length];
			for (int n = 0; n < items.Length; n++) {
				int rest = n;
				bool inside = true;
				// Turns flat position n into a row-major index, with the last dimension changing
				// fastest. Example: saved 3x4 into a current 2x5 array: n=7 gives [1,3], which
				// fits and is written, while n=9 gives [2,1], which is outside the two rows and is
				// skipped.
				for (int r = dims.Length - 1; r >= 0; r--) {
					index[r] = rest % dims[r];
					rest /= dims[r];
					if (index[r] >= result.GetLength(r)) {
						inside = false;
					}
				}
				if (inside) {
					// Elements are decoded without a current value, so nested arrays are created
					// at their saved size.
					result.SetValue(DecodeValue(items[n], elementType, null), index);
				}
			}
			return result;
		}
		if (type == typeof(string)) {
			return (text == NullText) ? null : Uri.UnescapeDataString(text);
		}
		if (type == typeof(bool)) {
			// Any text other than "1" reads as false.
			return text == "1";
		}
		if (type == typeof(int)) {
			return int.Parse(text, CultureInfo.InvariantCulture);
		}
		if (type == typeof(long)) {
			return long.Parse(text, CultureInfo.InvariantCulture);
		}
		if (type == typeof(float)) {
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
		if (type == typeof(double)) {
			return double.Parse(text, CultureInfo.InvariantCulture);
		}
		if (type == typeof(DateTime)) {
			return DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
		}
		if (type.IsEnum) {
			return Enum.ToObject(type, long.Parse(text, CultureInfo.InvariantCulture));
		}
		// Unsupported field types throw here. ReadText logs the error and the field keeps its
		// default.
		throw new FormatException(type.Name + " は保存できません");
	}

	//==========================================================================
	// 端末共通データ
	//==========================================================================
	[Serializable]
	public class CommonSaveData
	{
		/// <summary>
		/// Example: 1.2.3 gives 1*100000 + 2*100 + 3 = 100203.
		/// </summary>
		public int		Version;					// アプリのバージョン (メジャー*100000 + マイナー*100 + パッチ)
		public bool		IsVibration = true;			// 振動 追加 17/2/16
	}

	//==========================================================================
	// システムデータ
	//==========================================================================
	[Serializable]
	public class SystemData
	{
		public int		BGMVolume = 100;			// 0-100
		public int		SEVolume = 100;				// 0-100
		public bool		IsUpgrade;					// コイン購入済み
		public int		EventNum;
		public int		EventBonusNum;				// ログインボーナスの日数
		public DateTime	NowDayTime;					// サーバーの現在時刻
		public DateTime	BonusDayTime;				// ログインボーナスを受け取った時刻
		public int		NextDisplayOwnCompanyAdIndex;
		public bool		OpenUpgradeOneDayFlag;
		public bool		OpenTournamentOneDayFlag;
		public bool		OpenEventOneDayFlag;
	}

	//==========================================================================
	// プレイヤーデータ
	//==========================================================================
	[Serializable]
	public class PlayerData
	{
		private const int ItemPossessionMax = 9;	// アイテム所持数の上限 (購入画面が9を超える購入を止めている)
		private const int FastStartItemNum = 1;		// 初回起動時に配るアイテム数

		public string						Name = string.Empty;
		public int							LV = 1;
		public int							EXP;
		public int							Money;
		public int							CoinGetCount;		// 累計獲得コイン
		public GameManager.PlayerRankNum	PlayerRank = GameManager.PlayerRankNum.Beginner;
		public GameManager.CourseType		CourseType = GameManager.CourseType.CircleLake;	// 最後に選んだコース
		public bool							FirstStart;			// チュートリアル(初回起動)を終えた
		public bool							BuyUpgrade;			// アップグレード購入済み
		public bool							ReleaseMemorialFlag;
		public bool							IsProfileUpdateConnect = true;	// プロフィールの送信待ち (新しいプレイヤーは未送信)
		public int							AllCoinPresent;		// 受け取った全員プレゼント
		public int							PersonCoinPresent;	// 受け取った個人プレゼント
		public int							MissionTotalPoint;
		public int							MissionTotalClear;

		/// <summary>
		/// These private arrays are still saved, because ToText reads private instance fields.
		/// Their sizes come from the constructor.
		/// </summary>
		private int[]						mItemPossessionNum;
		private int[]						mLureLv;			// 0 は未購入
		private bool[]						mFacePurchased;
		private bool[]						mClothesPurchased;
		private bool[]						mBoatPurchased;
		private int							mEquipFace;
		private int							mEquipClothes;
		private BoatManager.BoatType		mEquipBoat;
		private long[]						mWeeklyExp;			// 曜日ごと 週番号*offsetWeeklyExp + その週の獲得経験値
		private bool[]						mTournamentParticipationFlag;
		private int[]						mTournamentParticipationIndex;	// 参加した回 (開催日/TournamentNum) -1は未参加

		public PlayerData()
		{
			mItemPossessionNum = new int[Bass3Define.ItemKindMax];
			mLureLv = new int[Bass3Define.LureNum];
			// 各ルアー種の1つ目は最初から持っている (チュートリアル・ランダム装備が偶数番を使う)
			for (int i = 0; i < mLureLv.Length; i += 2) {
				// Example: with 6 lures, indices 0, 2 and 4 start at level 1 and indices 1, 3 and
				// 5 at 0.
				mLureLv[i] = 1;
			}
			mFacePurchased = new bool[Math.Max(Bass3Define.AvatarFaceArrayLength, (int)Bass3Define.FaceTypeNum + 1)];
			mClothesPurchased = new bool[Math.Max(Bass3Define.AvatarFaceArrayLength, (int)Bass3Define.ClothesTypeNum + 1)];
			mBoatPurchased = new bool[(int)Bass3Define.BoatType.MAX];
			// 最初の顔・服・ボートは持っていて装備している
			mEquipFace = 0;
			mEquipClothes = 0;
			mEquipBoat = (BoatManager.BoatType)0;
			mFacePurchased[0] = true;
			mClothesPurchased[0] = true;
			mBoatPurchased[0] = true;
			mWeeklyExp = new long[Bass3Define.Weekly];
			mTournamentParticipationFlag = new bool[Bass3Define.TournamentNum];
			mTournamentParticipationIndex = new int[Bass3Define.TournamentNum];
			for (int i = 0; i < mTournamentParticipationIndex.Length; i++) {
				// -1 marks no participation. Saves without this field keep this default on load.
				mTournamentParticipationIndex[i] = -1;
			}
		}

		// アイテム
		public int getItemPossessionNum(int index) {
			return mItemPossessionNum[index];
		}
		public void setItemPossessionNum(int index, int num) {
			// Example: adding 3 to 8 stores 9, and a negative result stores 0.
			mItemPossessionNum[index] = Mathf.Clamp(num, 0, ItemPossessionMax);
		}
		public void addItemPossessionNum(int index, int num) {
			setItemPossessionNum(index, mItemPossessionNum[index] + num);
		}
		/// <summary>初回起動時のアイテム所持数にする</summary>
		public void InitFastStartItemNum() {
			for (int i = 0; i < mItemPossessionNum.Length; i++) {
				mItemPossessionNum[i] = FastStartItemNum;
			}
		}

		// ルアー
		public int getLureLv(int index) {
			return mLureLv[index];
		}
		public void setLureLv(int index, int lv) {
			// Levels are clamped to 0..LureLvMax, so addLureLv at the maximum leaves the level
			// unchanged.
			mLureLv[index] = Mathf.Clamp(lv, 0, Bass3Define.LureLvMax);
		}
		/// <summary>購入(0→1)・強化</summary>
		public void addLureLv(int index) {
			setLureLv(index, mLureLv[index] + 1);
		}

		// 顔
		public int getEquipFace() {
			return mEquipFace;
		}
		public void setEquipFace(int index) {
			mEquipFace = index;
		}
		public bool getFacePurchased(int index) {
			return mFacePurchased[index];
		}
		public void setFacePurchased(int index) {
			mFacePurchased[index] = true;
		}
		public void setFacePurchasedFlag(int index, bool flag) {
			mFacePurchased[index] = flag;
		}

		// 服
		public int getEquipClothes() {
			return mEquipClothes;
		}
		public void setEquipClothes(int index) {
			mEquipClothes = index;
		}
		public bool getClothesPurchased(int index) {
			return mClothesPurchased[index];
		}
		public void setClothesPurchased(int index) {
			mClothesPurchased[index] = true;
		}
		public void setClothesPurchasedFlag(int index, bool flag) {
			mClothesPurchased[index] = flag;
		}

		// ボート
		public BoatManager.BoatType getEquipBoat() {
			return mEquipBoat;
		}
		public void setEquipBoat(BoatManager.BoatType type) {
			mEquipBoat = type;
		}
		public bool getBoatPurchased(BoatManager.BoatType type) {
			return mBoatPurchased[(int)type];
		}
		public void setBoatPurchased(BoatManager.BoatType type) {
			mBoatPurchased[(int)type] = true;
		}
		public void setBoatPurchasedFlag(BoatManager.BoatType type, bool flag) {
			mBoatPurchased[(int)type] = flag;
		}

		// 週間経験値 (曜日 = 経過日数%7)
		public long getWeeklyExp(int day) {
			return mWeeklyExp[day];
		}
		public void setWeeklyExpIndex(int day, long data) {
			mWeeklyExp[day] = data;
		}
		/// <summary>今日の欄に今週の合計経験値を加算して入れる</summary>
		public void setWeeklyExp(int exp) {
			int courseDay = EventCourseDay();
			int day = courseDay % Bass3Define.Weekly;
			long week = courseDay / Bass3Define.Weekly;
			long offset = Bass3Define.offsetWeeklyExp;
			// 今週のこれまでの合計 (今週の日の欄の最大)
			long total = 0;
			// Each day's entry holds the running weekly total, so the largest remainder among this
			// week's days up to today is the total so far. Entries whose quotient names another
			// week are ignored.
			for (int i = 0; i <= day; i++) {
				if (mWeeklyExp[i] / offset == week && mWeeklyExp[i] % offset > total) {
					total = mWeeklyExp[i] % offset;
				}
			}
			// Example with Weekly 7: course day 10 gives day 3 and week 1. If day 1 holds
			// 1*offset+120 and 50 is added, day 3 becomes 1*offset+170.
			mWeeklyExp[day] = week * offset + total + exp;
		}

		// 大会の参加 (報酬受け取り前は true)
		public bool getTournamentParticipationFlag(int tournamentNum) {
			return mTournamentParticipationFlag[tournamentNum];
		}
		public void setTournamentParticipationFlag(int tournamentNum, bool flag) {
			mTournamentParticipationFlag[tournamentNum] = flag;
		}
		public int getTournamentParticipationIndex(int tournamentNum) {
			return mTournamentParticipationIndex[tournamentNum];
		}
		public void setTournamentParticipationIndex(int tournamentNum, int index) {
			mTournamentParticipationIndex[tournamentNum] = index;
		}
	}

	//==========================================================================
	// 釣果データ
	//==========================================================================
	[Serializable]
	public class FishSaveData
	{
		private float[]		mMaxWeight;				// 魚種ごとの最大重量
		private float[]		mMaxLength;				// 最大重量の魚の長さ
		private int[]		mMonsterSizeFishing;	// モンスターサイズを釣った数
		private bool[,]		mFishFlag;				// コースごとの見つけた魚
		private long[,]		mWeeklyFishData;		// [曜日, 魚種] 週番号*WEEKLYSORT + 重さ*100*WEEKLYWEIGHTSORT + 長さ*100

		public FishSaveData()
		{
			mMaxWeight = new float[FishTypeMax];
			mMaxLength = new float[FishTypeMax];
			mMonsterSizeFishing = new int[FishTypeMax];
			mFishFlag = new bool[CourseMax, FishFlagMax];
			mWeeklyFishData = new long[Bass3Define.Weekly, FishTypeMax];
		}

		public float getMaxWeight(int index) {
			return mMaxWeight[index];
		}
		public void setMaxWeight(int index, float size) {
			mMaxWeight[index] = size;
		}
		public float getMaxLength(int index) {
			return mMaxLength[index];
		}
		public void setMaxLength(int index, float size) {
			mMaxLength[index] = size;
		}

		public int getMonsterSizeFishing(int index) {
			return mMonsterSizeFishing[index];
		}
		public void setMonsterSizeFishing(int index, int num) {
			mMonsterSizeFishing[index] = num;
		}
		/// <summary>
		/// Example: -1 becomes 1 and 4 becomes 5.
		/// </summary>
		public void addMonsterSizeFishing(int index) {
			// -1 はデータなし
			mMonsterSizeFishing[index] = Math.Max(mMonsterSizeFishing[index], 0) + 1;
		}

		public bool getFishFlag(int stageNum, int fishNum) {
			return mFishFlag[stageNum, fishNum];
		}
		public void setFishFlag(int stageNum, int fishNum, bool flag) {
			mFishFlag[stageNum, fishNum] = flag;
		}

		public long getWeeklyFishData(int fishNum, int day) {
			return mWeeklyFishData[day, fishNum];
		}
		public void setWeeklyFishDataIndex(int day, int fishNum, long data) {
			mWeeklyFishData[day, fishNum] = data;
		}
		public void InitWeeklyFishData(int fishNum) {
			for (int day = 0; day < mWeeklyFishData.GetLength(0); day++) {
				mWeeklyFishData[day, fishNum] = 0;
			}
		}
		/// <summary>今日の記録を更新したら true</summary>
		public bool setWeeklyFishData(int fishNum, float weight, float length) {
			int courseDay = EventCourseDay();
			int day = courseDay % Bass3Define.Weekly;
			long week = courseDay / Bass3Define.Weekly;
			// Example: weight 1.25 and length 40.5 give 125*WEEKLYWEIGHTSORT + 4050, so weight
			// decides first and length breaks ties. Digits below 0.01 are truncated.
			long sort = (long)(weight * 100f) * NCMBEventManager.WEEKLYWEIGHTSORT + (long)(length * 100f);
			// Within the same week only a strictly larger value replaces the stored one; an equal
			// or smaller one returns false.
			long data = mWeeklyFishData[day, fishNum];
			// 先週以前の記録は置き換える
			if (data / NCMBEventManager.WEEKLYSORT == week && data % NCMBEventManager.WEEKLYSORT >= sort) {
				return false;
			}
			mWeeklyFishData[day, fishNum] = week * NCMBEventManager.WEEKLYSORT + sort;
			return true;
		}
	}

	//==========================================================================
	// ミッションデータ
	//==========================================================================
	[Serializable]
	public class MissionSaveData
	{
		private const int StarMax = 3;			// 1ミッションの星の数

		private int[,]		mStarNum;			// [コース, ミッション] 獲得した星 (0は未クリア)
		private bool[,]		mCourseRelease;		// ミッション解放
		private bool[,]		mOncePlay;			// 1度遊んだ

		public MissionSaveData()
		{
			mStarNum = new int[CourseMax, Bass3Define.MissionMaxNum];
			mCourseRelease = new bool[CourseMax, Bass3Define.MissionMaxNum];
			mOncePlay = new bool[CourseMax, Bass3Define.MissionMaxNum];
		}

		public int getStarNum(GameManager.CourseType courseType, int missionIndex) {
			return mStarNum[(int)courseType, missionIndex];
		}
		/// <summary>良い方の記録を残す (星0のクリアで前の記録を消さない)</summary>
		public void setStarNum(GameManager.CourseType courseType, int missionIndex, int starNum) {
			// Example: a 2-star result after 3 stars keeps 3, and a result of 5 is stored as 3.
			int num = Mathf.Clamp(starNum, 0, StarMax);
			if (num > mStarNum[(int)courseType, missionIndex]) {
				mStarNum[(int)courseType, missionIndex] = num;
			}
		}

		public bool getCourseRelease(GameManager.CourseType courseType, int missionIndex) {
			return mCourseRelease[(int)courseType, missionIndex];
		}
		public void setCourseRelease(GameManager.CourseType courseType, int missionIndex) {
			mCourseRelease[(int)courseType, missionIndex] = true;
		}
		public int getCourseReleaseNum(GameManager.CourseType courseType) {
			int num = 0;
			for (int i = 0; i < mCourseRelease.GetLength(1); i++) {
				if (mCourseRelease[(int)courseType, i]) {
					num++;
				}
			}
			return num;
		}

		public bool getOncePlay(GameManager.CourseType courseType, int missionIndex) {
			return mOncePlay[(int)courseType, missionIndex];
		}
		public void setOncePlay(GameManager.CourseType courseType, int missionIndex) {
			mOncePlay[(int)courseType, missionIndex] = true;
		}
		public void setOncePlayFlag(GameManager.CourseType courseType, int missionIndex, bool flag) {
			mOncePlay[(int)courseType, missionIndex] = flag;
		}

		// 全コースでクリアした(星1以上)ミッションの数
		public int getMissionClearNum() {
			int num = 0;
			for (int c = 0; c < mStarNum.GetLength(0); c++) {
				num += getMissionCourseClearNum((GameManager.CourseType)c);
			}
			return num;
		}
		// コースでクリアしたミッションの数
		public int getMissionCourseClearNum(GameManager.CourseType course) {
			int num = 0;
			for (int i = 0; i < mStarNum.GetLength(1); i++) {
				if (mStarNum[(int)course, i] > 0) {
					num++;
				}
			}
			return num;
		}
		// コースで獲得した星の数
		public int getStarCourseNum(GameManager.CourseType course) {
			int num = 0;
			for (int i = 0; i < mStarNum.GetLength(1); i++) {
				num += mStarNum[(int)course, i];
			}
			return num;
		}
		// 全コースで獲得した星の数
		public int getSumStarNum() {
			int num = 0;
			for (int c = 0; c < mStarNum.GetLength(0); c++) {
				num += getStarCourseNum((GameManager.CourseType)c);
			}
			return num;
		}
		/// <summary>エラーデータ回復用: 範囲外の星を直し、クリア済みは遊んだ・解放済みにする</summary>
		public void checkErrorMissionData() {
			for (int c = 0; c < mStarNum.GetLength(0); c++) {
				for (int i = 0; i < mStarNum.GetLength(1); i++) {
					// Out-of-range counts are clamped first, so 7 becomes 3 and -1 becomes 0,
					// which is not treated as cleared.
					mStarNum[c, i] = Mathf.Clamp(mStarNum[c, i], 0, StarMax);
					if (mStarNum[c, i] > 0) {
						mOncePlay[c, i] = true;
						mCourseRelease[c, i] = true;
					}
				}
			}
		}
	}

	//==========================================================================
	// 大会データ
	//==========================================================================
	[Serializable]
	public class TournamentSaveData
	{
		private int[]		mGoldTrophyNum;
		private int[]		mSilverTrophyNum;
		private int[]		mBronzeTrophyNum;
		private long[]		mTournamentRankingScore;	// 開催日%TournamentNum ごと (開催日/TournamentNum)*FishNumIndexSort + スコア
		private long[]		mTournamentRankingScore2;	// 最後に送ったスコア(期限付ランキング)
		private int[]		mPlayDataLvID;
		private int[]		mTournamentJoinFlag;

		public TournamentSaveData()
		{
			mGoldTrophyNum = new int[Bass3Define.TournamentNum];
			mSilverTrophyNum = new int[Bass3Define.TournamentNum];
			mBronzeTrophyNum = new int[Bass3Define.TournamentNum];
			mTournamentRankingScore = new long[Bass3Define.TournamentNum];
			mTournamentRankingScore2 = new long[Bass3Define.TournamentNum];
			mPlayDataLvID = new int[Bass3Define.TournamentNum];
			mTournamentJoinFlag = new int[Bass3Define.TournamentNum];
		}

		public int getGoldTrophyNum(int tournamentIndex) {
			return mGoldTrophyNum[tournamentIndex];
		}
		public int getSilverTrophyNum(int tournamentIndex) {
			return mSilverTrophyNum[tournamentIndex];
		}
		public int getBronzeTrophyNum(int tournamentIndex) {
			return mBronzeTrophyNum[tournamentIndex];
		}
		// -1 はデータなしで0個
		public void setGoldTrophyNum(int tournamentIndex, int num) {
			mGoldTrophyNum[tournamentIndex] = Math.Max(num, 0);
		}
		public void setSilverTrophyNum(int tournamentIndex, int num) {
			mSilverTrophyNum[tournamentIndex] = Math.Max(num, 0);
		}
		public void setBronzeTrophyNum(int tournamentIndex, int num) {
			mBronzeTrophyNum[tournamentIndex] = Math.Max(num, 0);
		}
		public void addTrophyNum(GameManager.TrophyType trophyType, int tournamentIndex) {
			// Any other trophy type changes nothing.
			switch (trophyType) {
			case GameManager.TrophyType.Gold:
				mGoldTrophyNum[tournamentIndex]++;
				break;
			case GameManager.TrophyType.Silver:
				mSilverTrophyNum[tournamentIndex]++;
				break;
			case GameManager.TrophyType.Boronze:
				mBronzeTrophyNum[tournamentIndex]++;
				break;
			}
		}
		public int getSumGoldTrophy() {
			return Sum(mGoldTrophyNum);
		}
		public int getSumSilverTrophy() {
			return Sum(mSilverTrophyNum);
		}
		public int getSumBronzeTrophy() {
			return Sum(mBronzeTrophyNum);
		}
		private static int Sum(int[] nums) {
			int sum = 0;
			for (int i = 0; i < nums.Length; i++) {
				sum += nums[i];
			}
			return sum;
		}

		// 週ランキング: 開催日のスコア
		public long getTournamentRankingScore(int day) {
			// day is reduced modulo TournamentNum, so days TournamentNum apart share one slot.
			return mTournamentRankingScore[day % Bass3Define.TournamentNum];
		}
		/// <summary>今日の大会のスコア (良い方を残す。新しい回ほど値が大きい)</summary>
		public void setTournamentRankingScore(long score) {
			int index = EventCourseDay() % Bass3Define.TournamentNum;
			// A later round adds a larger multiple of FishNumIndexSort, so any score from a newer
			// round replaces an older round's score in the same slot.
			if (score > mTournamentRankingScore[index]) {
				mTournamentRankingScore[index] = score;
			}
		}
		public long getTournamentRankingScoreIndex(int index) {
			return mTournamentRankingScore[index];
		}
		public void setTournamentRanfkingScoreIndex(int index, long data) {
			mTournamentRankingScore[index] = data;
		}

		// 期限付ランキング
		public long getTournamentRankingScore2(int tournamentNum) {
			return mTournamentRankingScore2[tournamentNum];
		}
		public void setTournamentRankingScore2(int tournamentNum, long score) {
			mTournamentRankingScore2[tournamentNum] = score;
		}

		public int GetPlayDataLvID(int index) {
			return mPlayDataLvID[index];
		}
		public void SetPlayDataLvID(int index, int indexID) {
			mPlayDataLvID[index] = indexID;
		}

		public int getTournamentJoinFlag(int tournamentNum) {
			return mTournamentJoinFlag[tournamentNum];
		}
		public void setTournamentJoinFlag(int tournamentNum, int flag) {
			mTournamentJoinFlag[tournamentNum] = flag;
		}
	}

	//==========================================================================
	// イベントデータ
	//==========================================================================
	[Serializable]
	public class EventSaveData
	{
		/// <summary>
		/// A double holds integers exactly only up to 2^53, so the period*10^12 + record value
		/// stays exact only while it is below about 9*10^15.
		/// </summary>
		private const double EventPeriodSort = 1000000000000;	// イベント記録の 開催回*1兆 + 記録

		private int			mEventType = -1;		// 記録中のイベント (-1 はまだなし)
		private int			mStartEventDay;
		private int			mEventData00;			// 開催中イベントの記録0
		private int			mEventData01;			// 開催中イベントの記録1
		private double[]	mEventIndexData;		// イベントごとの記録 開催回*1兆 + 記録
		private double[]	mEventIndexOldData;		// 開催回が変わる前の記録
		private int[]		mEventRewardFlag;		// イベントごとの報酬フラグ 開催回*10 + 状態(0未参加 1参加中 2未受取 3受取済)
		private int[]		mOldEventRewardFlag;	// 開催回が変わる前のフラグ
		private EventBingoCardGUI.BingoType[]	mBingoType;
		private bool[]		mIsBingoHole;			// ビンゴカードの穴(表示)
		private bool[]		mTempIsBingoHole;		// 送る記録に数える穴

		public EventSaveData()
		{
			mEventIndexData = new double[EventMax];
			mEventIndexOldData = new double[EventMax];
			mEventRewardFlag = new int[EventMax];
			mOldEventRewardFlag = new int[EventMax];
			mBingoType = new EventBingoCardGUI.BingoType[Bass3Define.BingoMax];
			mIsBingoHole = new bool[Bass3Define.BingoMax];
			mTempIsBingoHole = new bool[Bass3Define.BingoMax];
		}

		// 今の開催回
		private static int NowEventPeriod() {
			return EventCourseDay() / Bass3Define.EventsMaxNumDays;
		}

		public int getEventType() {
			return mEventType;
		}
		public void setEventType(int eventNum) {
			mEventType = eventNum;
		}
		public int getStartEventDay() {
			return mStartEventDay;
		}
		public void setStartEventDay(int day) {
			mStartEventDay = day;
		}

		public int getEventData00() {
			return mEventData00;
		}
		public int getEventData01() {
			return mEventData01;
		}
		public void setEventData00(int value) {
			mEventData00 = value;
		}
		public void setEventData01(int value) {
			mEventData01 = value;
		}
		public void AddEventData00(int add) {
			mEventData00 += add;
		}
		public void AddEventData01(int add) {
			mEventData01 += add;
		}
		/// <summary>新しいイベントの記録を0から始める</summary>
		public void EventDataReset() {
			mEventData00 = 0;
			mEventData01 = 0;
		}

		public double getEventIndexData(int eventType) {
			return mEventIndexData[eventType];
		}
		public void setEventIndexData(int eventType, double data) {
			// 開催回が変わったら前の記録を残す
			if (Math.Floor(mEventIndexData[eventType] / EventPeriodSort) != Math.Floor(data / EventPeriodSort)) {
				// Example: stored 3*10^12+50 (period 3) and new 4*10^12+10 (period 4) copy the old
				// value to the backup. Later updates within period 4 leave the backup alone.
				mEventIndexOldData[eventType] = mEventIndexData[eventType];
			}
			mEventIndexData[eventType] = data;
		}
		/// <summary>前回(1週前)のイベントの開催回までの記録 (それより後の開催回で記録済みなら、その前の記録)</summary>
		public double getEventIndexOldData(int eventType) {
			// The reference period is that of the day EventHoldingPeriod days ago, floored at day
			// 0. Example with both constants 7 on course day 30: (30-7)/7 = 3, so a current value
			// from period 4 returns the backup, and one from period 3 or earlier is returned
			// itself.
			if (mEventIndexData[eventType] != 0 && Math.Floor(mEventIndexData[eventType] / EventPeriodSort) > Math.Max(EventCourseDay() - Bass3Define.EventHoldingPeriod, 0) / Bass3Define.EventsMaxNumDays) {
				return mEventIndexOldData[eventType];
			}
			return mEventIndexData[eventType];
		}
		public double getEventIndexDataIndex(int index) {
			return mEventIndexData[index];
		}

		public int getEventRewardFlag(int eventType) {
			return mEventRewardFlag[eventType];
		}
		public void setEventRewardFlag(int eventType, int rewardFlag) {
			// 開催回が変わったら前のフラグを残す
			if (mEventRewardFlag[eventType] / 10 != rewardFlag / 10) {
				// Example: 32 (period 3, state 2) followed by 41 (period 4, state 1) copies 32
				// into the old flag.
				mOldEventRewardFlag[eventType] = mEventRewardFlag[eventType];
			}
			mEventRewardFlag[eventType] = rewardFlag;
		}
		/// <summary>前回(1週前)のイベントの開催回までの報酬フラグ (それより後の開催回のフラグなら、その前のフラグ)</summary>
		public int getOldEventRewardFlag(int eventType) {
			// Uses the same rule as getEventIndexOldData, with the period taken as flag/10. A flag
			// of 0 is returned as it is.
			if (mEventRewardFlag[eventType] != 0 && mEventRewardFlag[eventType] / 10 > Math.Max(EventCourseDay() - Bass3Define.EventHoldingPeriod, 0) / Bass3Define.EventsMaxNumDays) {
				return mOldEventRewardFlag[eventType];
			}
			return mEventRewardFlag[eventType];
		}
		public int getEventRewardFlagIndex(int index) {
			return mEventRewardFlag[index];
		}
		/// <summary>報酬受け取りの状態 (フラグの1の位)</summary>
		public int getEventReward(int eventType) {
			// Example: a flag of 42 gives state 2.
			return mEventRewardFlag[eventType] % 10;
		}

		// ビンゴ
		public EventBingoCardGUI.BingoType getBingoType(int index) {
			return mBingoType[index];
		}
		public void setBingoType(int index, EventBingoCardGUI.BingoType bingoType) {
			mBingoType[index] = bingoType;
		}
		public bool getHoleBingo(int index) {
			return mIsBingoHole[index];
		}
		public void setHoleBingo(int index, bool flag) {
			mIsBingoHole[index] = flag;
		}
		public bool getTempIsBingoHole(int index) {
			return mTempIsBingoHole[index];
		}
		public void setTempIsBingoHole(int index, bool flag) {
			mTempIsBingoHole[index] = flag;
		}
		/// <summary>送った記録に合わせて、数える穴を表示の穴で上書きする</summary>
		public void setTempIsBingoHole() {
			for (int i = 0; i < mIsBingoHole.Length; i++) {
				mTempIsBingoHole[i] = mIsBingoHole[i];
			}
		}
		/// <summary>釣った魚に合うマスに穴を開ける (種類%3: 0魚種だけ 1中サイズ以上 2大サイズ以上)</summary>
		public void setHoleBingo(Fish fish) {
			int fishType = (int)fish.getFishType();
			// A size not listed in SizeRank ranks -1, so only cells that need no size (bingo%3 ==
			// 0) open.
			int size = SizeRank(fish.SizeType);
			for (int i = 0; i < mBingoType.Length; i++) {
				int bingo = (int)mBingoType[i];
				// Example: bingo type 7 belongs to fish type 2 and needs rank 1 or more, so a
				// middle, big, monster or giant-big fish of type 2 opens it.
				if (bingo / 3 != fishType) {
					continue;
				}
				if (bingo % 3 == 0 || size >= bingo % 3) {
					// Both arrays are set, so a new hole is shown and also counted.
					mIsBingoHole[i] = true;
					mTempIsBingoHole[i] = true;
				}
			}
		}
		// 大きさの順位 (小0 中1 大2 それ以上3)
		private static int SizeRank(SchoolChild.SizeType sizeType) {
			switch (sizeType) {
			case SchoolChild.SizeType.Small:
				return 0;
			case SchoolChild.SizeType.Middle:
				return 1;
			case SchoolChild.SizeType.Big:
				return 2;
			case SchoolChild.SizeType.Monster:
			case SchoolChild.SizeType.GiantBig:
				return 3;
			}
			return -1;
		}
	}

	//==========================================================================
	// コース解放データ
	//==========================================================================
	[Serializable]
	public class CourseReleaseData
	{
		public bool[]		CourseReleaseFlag;	// 解放用コースフラグ (レベルに関係なく行ける)

		public CourseReleaseData()
		{
			CourseReleaseFlag = new bool[CourseMax];
		}

		public void AddCourseReleaseFlag(GameManager.CourseType type) {
			CourseReleaseFlag[(int)type] = true;
		}
	}

	//==========================================================================
	// ニフティクラウド(NCMB)上のID
	//==========================================================================
	[Serializable]
	public class NiftyCloudData
	{
		public string		UserId;					// 端末のユーザーID (データ移行画面に表示・課金情報に送る)
		public string		ProfileId;				// ProfileData の objectId
		public string		EventManagerId;
		public string		AccountingObjectId;		// PurchaseData の objectId
		public string		DataTakeoverObjectId;	// DataMigrationData の objectId
		public string		DataMigrationId;		// データ移行ID
		public string		DataMigrationPassword;	// データ移行パスワード
		public bool			DataTakeoverFlag;		// データ移行を申請中
		public string[]		EventDataId;			// イベントごとのランキングの objectId
		public string[]		TournamentDataId;		// 大会ごとのランキングの objectId
		public string[]		WeeklyFishDataId;		// 魚種ごとの FishRanking の objectId

		public NiftyCloudData()
		{
			// Sized like the matching event, tournament and fish-type arrays, so each index has
			// its own object ID slot. Slots start null and are saved as NullText.
			EventDataId = new string[EventMax];
			TournamentDataId = new string[Bass3Define.TournamentNum];
			WeeklyFishDataId = new string[FishTypeMax];
		}
	}
}
