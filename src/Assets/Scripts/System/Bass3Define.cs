using UnityEngine;

/// <summary>
/// ゲーム全体の定数定義
/// </summary>
public static class Bass3Define
{
	//==========================================================================
	// 画面
	//==========================================================================
	public const float OriginalWidth = 960.0f;		// 元画面の幅 (Screen.width / 960.0f と同じ基準: InGameGUIManager, DebugManager)
	/// <summary>
	/// With OriginalWidth this gives the 960x640 base layout. Positions in this file are scaled by
	/// native width / 960.
	/// </summary>
	public const float OriginalHeight = 640.0f;		// 元画面の高さ
	public const float ChangeBoatIpadPos = 0.1f;	// ResolutionScale の y - x がこれより大きければ iPad 配置 (1024x768 で 0.13)
	public const float MainCameraPerspective1 = 60.0f;	// 通常の視野角
	public const float MainCameraPerspective2 = 40.0f;	// 設定画面の視野角
	public const float FilterAlphaRate = 0.5f;		// 暗転フィルターのアルファ
	public const int Jp_Texture_Index = 0;			// ボタンテクスチャ配列 [日本語, 英語]
	public const int En_Texture_Index = 1;
	public const int AdjustNumber00 = 0;
	public const float MissionClearOkButtonPos = 120.0f;	// シェアボタンと並ぶOKボタンのX
	public const float MissionFailedOkButtonPos = 0.0f;		// OKボタンのみ (中央)
	// チュートリアルのスキップボタンY (1: 説明ウィンドウ表示中, 2: 操作説明フレーム表示中)
	public static readonly float[] SkipButtonPosY = new float[] { 280.0f, 280.0f, 180.0f };
	// 順位の数字の位置 (4桁表示時, 2桁表示時の [2][3])
	public static readonly float[] RankingNumPosX = new float[] { -54.0f, -18.0f, 18.0f, 54.0f };
	/// <summary>
	/// Both tables are multiplied by native.x / OriginalWidth in MissionRankingGUI.
	/// TopRankingNumPosX is used for slots [2] and [3] when the rank is below 100.
	/// </summary>
	public static readonly float[] TopRankingNumPosX = new float[] { -16.0f, 16.0f };
	// アイテムアイコンの位置 (DrawIconID の並び)
	public static readonly float[] ItemIconFightX = new float[] { -420.0f, -370.0f, -320.0f, -270.0f, -220.0f, -170.0f, -120.0f, -70.0f, -20.0f };
	/// <summary>
	/// The nine X positions are 50 apart, one for each DrawIconID entry (DrawItemCount = 9).
	/// </summary>
	public const float ItemIconFightY = 270.0f;
	/// <summary>
	/// The same spacing as the fight icons, mirrored to the right side.
	/// </summary>
	public static readonly float[] ItemIconBoatMoveX = new float[] { 420.0f, 370.0f, 320.0f, 270.0f, 220.0f, 170.0f, 120.0f, 70.0f, 20.0f };
	public const float ItemIconBoatMoveY = 200.0f;
	// ミニマップの縮尺補正 [コース, x/z]
	public static readonly float[,] MapAdjustRate = new float[,] {
		{ 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f },
	};

	//==========================================================================
	// 単位 (ゲーム内は g と cm: リプレイの重さ150000 = 1500.00g, 長さ2600 = 26.00cm)
	//==========================================================================
	public const float OneLbs = 453.59237f;		// 1ポンドのグラム数
	public const float OneInch = 2.54f;			// 1インチのセンチ数
	public const string WeightUnit_jp = "g";
	public const string WeightUnit_en = "lb";
	public const string LengthUnit_jp = "cm";
	public const string LengthUnit_en = "in";
	public const float FightEndDist_jp = 3.0f;					// ファイト終盤の距離 (m)
	/// <summary>
	/// Example: 3 m * 3.28084 ≈ 9.84 ft.
	/// </summary>
	public const float FightEndDist_en = 3.0f * 3.28084f;		// 同 (ft: CommonGUI.Ft)

	//==========================================================================
	// 数
	//==========================================================================
	public const int CourseNum = 6;				// GameManager.CourseType.Num
	public const int CourcepNum = 6;
	// 解放レベル (表示順: ブルーサークル, サンダー, 北, 北本湖, 南, レッド; LandingGUI の 3/5/7/9/10)
	public static readonly int[] OpenNeedLv = new int[] { 1, 3, 5, 7, 9, 10 };
	public static readonly string[] StageNameTbl = new string[] { "thunder", "circle", "north", "lake", "south", "red" };	// CourseReleaseGUI.CourseTitleName
	/// <summary>
	/// Example: 6 courses * 20 missions = 120 clears, and 120 * 3 stars = 360. These are the
	/// ClearMax and StarMax in MissionRankingGUI.
	/// </summary>
	public const int MissionMaxNum = 20;		// 1コースのミッション数 (ClearStarMaxNum = 120360: 6コース*20, 星3*120)
	public const int FishMax = 5;				// コース毎の魚種 (GameManager.GetFishFlagNum)
	public const int BigFishNum = 11;			// ランキングの最後の魚 (FishManager.FishType.Snakehead)
	public const int NpcMaxNum = 2;				// プレイヤー + NPC2人 (GameManager.m_missionCharacterNum)
	public const int NpcFishingTimeIndexMax = 10;	// NPC釣り時間テーブルの数
	public const int ItemKindMax = 10;			// ItemManager.ItemName.Num
	public const int LureNum = 10;				// BassLure.LureType.Num
	public const int LureLvMax = 10;			// LureStrengtheningGUI: level < 10 で強化可
	public const int LureFastSelectRandomNum = 10;	// 最初のランダム装備の候補 (全ルアー)
	public const int AvatarFaceArrayLength = 20;	// 顔/服の数 (FacePurchaseGUI.MaxFaceNum, NameEditGUI.MaxAvatarNum)
	/// <summary>
	/// This is the largest face index, not a count. Valid ids are 0 to 19, which is
	/// AvatarFaceArrayLength 20 entries.
	/// </summary>
	public const int FaceTypeNum = 19;			// 顔番号の最大
	/// <summary>
	/// This is the largest clothes index. Valid ids are 0 to 19.
	/// </summary>
	public const int ClothesTypeNum = 19;		// 服番号の最大
	public const int Weekly = 7;				// 1週間の日数 (EventCourseDay % 7)
	/// <summary>
	/// This stays below offsetWeeklyExp (1e8), so experience never carries into the week part of
	/// the weekly key.
	/// </summary>
	public const int ExpMax = 9999999;
	public const int BaseExpNum = 100;			// レベル毎の必要経験値の増分
	public static readonly int[] PlayerRankLV = new int[] { 10, 20, 40, 60, 80, 99 };	// GameManager.PlayerRankNum の上限レベル
	public static readonly int[] TimesOfDay = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };	// 釣りの時刻 (6～18時 + 延長)

	public enum FishType { LMB = 0, SMB = 1 }			// FishManager.FishType と同じ番号
	public enum BoatType { MAX = 6 }					// ボート数 (BoatManager.BoatType Boat00～05)
	public enum FaceType { Blank = 0 }					// 既定の顔
	public enum ClothesType { Blank = 0 }				// 既定の服
	public enum RankinLineColorType { WhiteColor, PurpleColor }	// ランキング枠 (通常, 自分)

	//==========================================================================
	// アイテム
	//==========================================================================
	// アイテムの状態フラグ (ItemManager.ItemFlag00～09)
	public enum addStatusFlag
	{
		/// <summary>
		/// Each item has its own bit, so flags combine with |. Example: AppealBooster | WideSonar =
		/// 1 | 8 = 9.
		/// </summary>
		AppealBooster = 1 << 0, RangeUpBooster = 1 << 1, TargetCamera = 1 << 2, WideSonar = 1 << 3, FishDiscrimination = 1 << 4,
		BigFishSearcher = 1 << 5, ProfessionalRod = 1 << 6, HighPowerReel = 1 << 7, StrongHook = 1 << 8, TimeExtension = 1 << 9,
	}
	/// <summary>
	/// Entry i equals 1 &lt;&lt; i, so the index order must match addStatusFlag.
	/// </summary>
	public static readonly int[] ItemFlags = new int[] {
		(int)addStatusFlag.AppealBooster, (int)addStatusFlag.RangeUpBooster, (int)addStatusFlag.TargetCamera, (int)addStatusFlag.WideSonar, (int)addStatusFlag.FishDiscrimination,
		(int)addStatusFlag.BigFishSearcher, (int)addStatusFlag.ProfessionalRod, (int)addStatusFlag.HighPowerReel, (int)addStatusFlag.StrongHook, (int)addStatusFlag.TimeExtension,
	};
	public enum ItemNo { Length = 6 }			// プロフェッショナルロッド (HitBoxFrameGUI: FlagCheckNum(6))
	// 効果時間のあるアイテム (0～8、9 は時間延長)
	public const int DrawItemCount = 9;
	public static readonly int[] DrawIconID = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
	// GA用 (UseItemWindowGUI の "USED ITEM" の名前)
	public static readonly string[] Analytics_ItemName = new string[] {
		"AppealUp", "WideAppeal", "Target", "WideSonar", "HiSpecSonar", "HiSpecMap", "ProfessionalRod", "PowerReel", "StrongHook", "TimeExtend",
	};
	public const string Analytics_RewardSucces = "Succes_";
	public const string Analytics_RewardFailure = "Failure_";
	// 時間延長 (フリーは60分、それ以外は30分)
	public const string ExtensionTime_60 = "button_movie_60";
	public const string ExtensionTime_30 = "button_movie_30";
	public const string FileName_jp = "_jp";
	public const string FileName_en = "_en";
	public const string TextFileName_60 = "_60";	// common/item_description_09_60
	public const string TextFileName_30 = "_30";

	//==========================================================================
	// コイン
	//==========================================================================
	public static readonly int[] BayCoinList = new int[] { 1000, 3300, 5750, 12000, 39000, 84000 };	// PurchaseManager.ItemListIndex Coin1000～Coin84000
	public const int FastStartCoin = 1000;		// 初回起動時
	public const int UpgradeCoin = 5000;		// アップグレード購入時
	/// <summary>
	/// Example: message 2 with 3300 coins gives 2 * 1000 + 33 = 2033. Coins / 100 must stay below
	/// 1000, and the largest BayCoinList value gives 840.
	/// </summary>
	public const int CoinPresentMessage = 1000;	// プレゼント値 = 文章番号 * 1000 + コイン / 100
	public const int CoinPresentNum = 1000;
	public const string BuyCoinText_Jp = "コインを購入しました。";
	public const string BuyCoinText_En_00 = "You bought ";
	public const string BuyCoinText_En_01 = " coins.";

	//==========================================================================
	// テキスト
	//==========================================================================
	public const string ChangeText = "_change";			// 英語版で差し替える説明文の接尾
	public const string InstructionTextPass = "tutorial/instruction_";
	public const string MissionOpenText_Jp_00 = "ミッション";
	public const string MissionOpenText_Jp_01 = "が解放されました！";
	public const string MissionOpenText_En_00 = "Mission ";
	public const string MissionOpenText_En_01 = " is now open!";
	// 日本語表記に差し替える重さアイコン (名前の "_en" を "_jp" にする)
	public static readonly string[] MissionWeightFileName = new string[] { "mission_weight_00_en", "mission_weight_01_en", "mission_weight_02_en" };

	//==========================================================================
	// URL (開発元サイト: OwnCompanyAdsCirculation の http://www.raldatia.jp/; ページ名は不明)
	//==========================================================================
	public const string Accounting_Ios = "http://www.raldatia.jp/bass3/accounting_ios.html";
	public const string Accounting_Google = "http://www.raldatia.jp/bass3/accounting_google.html";
	public const string Accounting_Amazon = "http://www.raldatia.jp/bass3/accounting_amazon.html";
	public const string TermsOfService_Ios = "http://www.raldatia.jp/bass3/terms_ios";
	public const string TermsOfService_Google = "http://www.raldatia.jp/bass3/terms_google";
	public const string TermsOfService_Amazon = "http://www.raldatia.jp/bass3/terms_amazon";
	public const string PrivacyPolicy_Ios = "http://www.raldatia.jp/bass3/privacy_ios";
	public const string PrivacyPolicy_Google = "http://www.raldatia.jp/bass3/privacy_google";
	public const string PrivacyPolicy_Amazon = "http://www.raldatia.jp/bass3/privacy_amazon";
	public const string DataInheritanceGuide_Ios = "http://www.raldatia.jp/bass3/datatakeover_ios";
	public const string DataInheritanceGuide_Google = "http://www.raldatia.jp/bass3/datatakeover_google";
	public const string DataInheritanceGuide_Amazon = "http://www.raldatia.jp/bass3/datatakeover_amazon";
	public const string Html_Jp = "_jp.html";
	public const string Html_En = "_en.html";

	//==========================================================================
	// ランキング
	//==========================================================================
	public const int GOLDNUM = 1000000;			// トロフィー = 金 * 1000000 + 銀 * 1000 + 銅 (TrophyRanking.TrophyMax = 999)
	public const int SILVERNUM = 1000;
	/// <summary>
	/// Example: week 3 with 12345 exp gives 300012345. This needs long because week * 1e8 passes
	/// the int range from week 22.
	/// </summary>
	public const long offsetWeeklyExp = 100000000L;	// 週間経験値 = 週 * offset + 経験値 (ExpMax 未満)
	/// <summary>
	/// Example: 250 points and 12 clears gives 2500012. MaxMissionTotalClear 9999 stays below
	/// 10000, so clears never carry into points.
	/// </summary>
	public const int MissionRankingSortNum = 10000;	// ミッション = ポイント * 10000 + クリア数
	public const int MaxMissionTotalPoint = 99999;
	public const int MaxMissionTotalClear = 9999;
	/// <summary>
	/// Points per clear for 1 to 3 stars.
	/// </summary>
	public static readonly int[] MissionClearPointBase = new int[] { 10, 20, 30 };	// 星1～3のクリアポイント
	public const int RankingMaxFishNum = 999;
	public const float RankingMaxWeight = 99999.99f;	// g
	public const float RankingMaxLength = 999.99f;		// cm

	//==========================================================================
	// トーナメント
	//==========================================================================
	public const int TournamentNum = 10;		// 大会の数 (GameManager.TournamentMaxNum, "1~10のトーナメント番号")
	public const int PastTournamentNum = 8;		// TournamentPastIndexGUI.OpenPastRanking0～7
	public const int ReplayDataNum = 5;			// 1大会で記録する魚 ("最大5段入れる")
	public const int SelectReplayData = 10;		// NPCのリプレイ (TournamentGUI: NpcAId 0～4, NpcBId 5～9)
	public const int TopRankerNum = 3;			// 表示する上位ランカー
	public const int TopRankerDataNum = 10;		// 上位ランカーの取得数
	// 成績 = 開催月 * FishNumIndexSort + 匹数(長さ*100) * FishNum + 重さ*100 (RankingMax* が収まる桁)
	public const long FishNum = 10000000L;
	public const long FishNumIndexSort = 10000000000000L;
	/// <summary>
	/// These four thresholds pair with the first four TournamentRewardCoin entries, and the last
	/// entry covers every rank beyond 100.
	/// </summary>
	public const int TournamentRank1 = 1;
	public const int TournamentRank5 = 5;
	public const int TournamentRank20 = 20;
	public const int TournamentRank100 = 100;
	public static readonly int[] TournamentRewardCoin = new int[] { 1000, 500, 300, 100, 50 };	// 1位, 5位, 20位, 100位まで, それ以下
	public static readonly string[] TournamentNameJp = new string[] {
		"トーナメント1", "トーナメント2", "トーナメント3", "トーナメント4", "トーナメント5",
		"トーナメント6", "トーナメント7", "トーナメント8", "トーナメント9", "トーナメント10",
	};
	public static readonly string[] TournamentNameEn = new string[] {
		"Tournament 1", "Tournament 2", "Tournament 3", "Tournament 4", "Tournament 5",
		"Tournament 6", "Tournament 7", "Tournament 8", "Tournament 9", "Tournament 10",
	};
	public const string TournamentTextJp00 = "おめでとうございます！";
	public const string TournamentTextJp01 = "で優勝しました！";
	public const string TournamentTextJp02 = "で上位入賞しました！";
	public const string TournamentTextJp03 = "で入賞しました！";
	public const string TournamentTextJp04 = "で健闘しました！";
	public const string TournamentTextJp05 = "参加ありがとうございました！";
	public const string TournamentTextTrophyJp00 = "金トロフィーを獲得しました！";
	public const string TournamentTextTrophyJp01 = "銀トロフィーを獲得しました！";
	public const string TournamentTextTrophyJp02 = "銅トロフィーを獲得しました！";
	public const string TournamentTextEn00 = "Congratulations!";
	public const string TournamentTextEn01 = "You won the ";
	public const string TournamentTextEn02 = "You placed in the ";
	public const string TournamentTextEn03 = "Thank you for participating!";
	public const string TournamentTrophyTextEn00 = "You got a gold trophy!";
	public const string TournamentTrophyTextEn01 = "You got a silver trophy!";
	public const string TournamentTrophyTextEn02 = "You got a bronze trophy!";

	//==========================================================================
	// イベント (1週7日で1イベント、7グループを回って49日で1周)
	//==========================================================================
	public const int EventNum = 17;				// GameManager.EventType の数
	public const int EventHoldingPeriod = 7;	// 1イベントの日数
	public const int EventHoldingPeriodCul = EventHoldingPeriod - 1;	// 今日を除く残り日数
	public const int EventGroupMax = 7;			// グループ数 (event_description_06 まで)
	/// <summary>
	/// Example: 7 days * 7 groups = 49 days per cycle.
	/// </summary>
	public const int EventsMaxNumDays = EventHoldingPeriod * EventGroupMax;	// 1周の日数 ("イベント周回数")
	public const int OneDay = 24;				// 時間
	// グループ毎のイベント数と最初の EventType (ミッション, パーティー, 累計/ハンター, コイン, ハンター, ビンゴ, コンテスト(15,16))
	public static readonly int[] EventGroupMaxNum = new int[] { 3, 2, 4, 1, 4, 1, 2 };
	/// <summary>
	/// Each entry is the sum of the group counts before it, for example 3 + 2 + 4 = 9. The last
	/// group gives 15 + 2 = 17 = EventNum.
	/// </summary>
	public static readonly int[] EventGroupMaxTbl = new int[] { 0, 3, 5, 9, 10, 14, 15 };
	// 記録の上限 (パーティーは /1e7 と %1e7、それ以外は /1e6 と %1e6 で分けた値)
	public static readonly int[] MaxEventData00Tbl = new int[] { 1000000, 1000000, 1000000, 100000, 100000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000 };
	/// <summary>
	/// Only entries 3 and 4 use the 1e5/1e7 split. Every other event uses 1e6/1e6.
	/// </summary>
	public static readonly int[] MaxEventData01Tbl = new int[] { 1000000, 1000000, 1000000, 10000000, 10000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000, 1000000 };
	// NCMBのクラス名 ("TournamentData" + 番号 と同じ付け方)
	public static readonly string[] NiftyEventClassName = new string[] {
		"EventData0", "EventData1", "EventData2", "EventData3", "EventData4", "EventData5", "EventData6", "EventData7", "EventData8",
		"EventData9", "EventData10", "EventData11", "EventData12", "EventData13", "EventData14", "EventData15", "EventData16",
	};
	// ビンゴ 3x3
	public const int BingoMax = 9;
	/// <summary>
	/// Cells are numbered row by row from 0 to 8. The eight lines are 3 rows, 3 columns and 2
	/// diagonals.
	/// </summary>
	public const int BingoLineMax = 8;
	public static readonly int[,] BingoLineIndex = new int[,] {
		{ 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 },
		{ 0, 3, 6 }, { 1, 4, 7 }, { 2, 5, 8 },
		{ 0, 4, 8 }, { 2, 4, 6 },
	};

	//==========================================================================
	// チュートリアル
	//==========================================================================
	// InGameGUIManager.TutorialMainState 毎: true なら上のウィンドウ、false なら下
	public static readonly bool[] IsTutorialActiveWindow = new bool[] {
		false, true, false, true, true, false, true, true,		// Start, HandleActive, SonarActive, MoveStart, TouchFishing, UnderwaterCamera, LureSelect, CastingPointSelect
		true, true, true, true, true, true, true, true,			// CastingPoint ～ LureActionStandby2
		true, true, true, true, true, true, true, true,			// LureActionStart2 ～ Rod
		true, true, true, true, true, false, false,				// Janp ～ Fishing, Landing, End
	};
	public const int TutorialTextNumMax = 24;		// tutorial/tutorial00～23
	public static readonly int[] TutorialLureChangeNum = new int[] { 0, 1, 2, 3, 4 };	// ルアー選択の演出 ([1] に決定)

	//==========================================================================
	// ルアー (BassLure.LureType の並び)
	//==========================================================================
	// 潜ってからアクションするルアー (トップウォーター以外)
	public static readonly bool[] IsActionDivingLure = new bool[] { false, false, true, true, true, true, true, true, true, true };
	// 沈下型 (スピナーベイト, ジギングスプーン, ラバージグ, カーリーテイル)
	public static readonly bool[] IsFallLure = new bool[] { false, false, false, false, false, true, false, true, true, true };
	// 巻きでリーリングモーションの速さを変えるルアー
	public static readonly bool[] AmountMovementReeling = new bool[] { false, false, false, false, false, true, false, true, false, true };
	// アクション前に潜る深さ (y)
	public static readonly float[] MinActionDivingDepth = new float[] { 0.0f, 0.0f, -0.2f, -0.3f, -0.5f, -0.5f, -0.8f, -0.8f, -0.8f, -0.8f };
	// 水深の上限 (y: LureAction.mLureDepthData に合わせる)
	public static readonly float[] LureMaxDepth = new float[] { -1.0f, -1.0f, -1.0f, -1.0f, -2.0f, -3.0f, -3.5f, -3.5f, -4.0f, -4.0f };
	// 水深に対する深さの割合 (速巻き, ゆっくり/沈下)
	public static readonly float[] FastReelingFallLureDepthRate = new float[] { 0.1f, 0.1f, 0.3f, 0.4f, 0.5f, 0.4f, 0.8f, 0.5f, 0.5f, 0.5f };
	/// <summary>
	/// Every lure table here has LureNum (10) entries in BassLure.LureType order.
	/// </summary>
	public static readonly float[] SlowReelingFallLureDepthRate = new float[] { 0.1f, 0.1f, 0.3f, 0.4f, 0.5f, 0.8f, 0.8f, 1.0f, 1.0f, 1.0f };
	public const float RayHitDirection = 0.1f;			// 地面判定の距離
	public const float ActionRayHitDirection = 0.2f;	// アクション中
	public static readonly Vector3[] LureShadowOffsetScale = new Vector3[] {
		new Vector3(0.1f, 0.1f, 0.1f), new Vector3(0.1f, 0.1f, 0.1f), new Vector3(0.1f, 0.1f, 0.1f), new Vector3(0.1f, 0.1f, 0.1f), new Vector3(0.1f, 0.1f, 0.1f),
		new Vector3(0.12f, 0.12f, 0.12f), new Vector3(0.12f, 0.12f, 0.12f), new Vector3(0.08f, 0.08f, 0.08f), new Vector3(0.1f, 0.1f, 0.1f), new Vector3(0.08f, 0.08f, 0.08f),
	};
	public static readonly float[] LureShadowOffsetPosZ = new float[] { 0.03f, 0.03f, 0.03f, 0.03f, 0.03f, 0.03f, 0.03f, 0.02f, 0.02f, 0.02f };
	// アピールの距離補正 [ルアー, 近/中/遠]
	public static readonly float[,] DistanceCoefficient = new float[,] {
		{ 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f },
		{ 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f }, { 1.0f, 0.6f, 0.3f },
	};

	//==========================================================================
	// 魚
	//==========================================================================
	public const float FishActiveDistance = 40.0f;	// ボートからこの距離の魚だけ動かす
	public const float MinTargetRange = 5.0f;
	public const float MaxTargetRange = 60.0f;		// ターゲットカメラを解除する距離
	public const string InitPosChildName = "InitPos_";
	public static readonly string[] InitPosFishName = new string[] {	// FishManager.FishType の名前
		"LargeMouthBass", "SmallMouthBass", "BlueGill", "Catfish", "Crappie", "StripedBass", "RainbowTrout",
		"Carp", "Pike", "Tilapia", "Walleye", "Snakehead", "SmallFish",
	};
	// モンスターのアタリ (重さの範囲の割合で 小/中/大)
	public const float SelectionMonsterMinRate = 0.33f;
	/// <summary>
	/// Below 0.33 of the weight range is small, up to 0.66 is medium, and above that is large.
	/// These map to MonsterS, MonsterM and MonsterL.
	/// </summary>
	public const float SelectionMonsterMaxRate = 0.66f;
	public const int MonsterS = 0;
	public const int MonsterM = 1;
	public const int MonsterL = 2;
	/// <summary>
	/// Rows are MonsterS to MonsterL and columns are lure level % 3.
	/// </summary>
	public static readonly float[,] MonsterByteProbability = new float[,] {	// % [小/中/大, ルアーLv%3]
		{ 50.0f, 60.0f, 70.0f }, { 30.0f, 40.0f, 50.0f }, { 10.0f, 20.0f, 30.0f },
	};

	//==========================================================================
	// ファイト (ReelRotation.Evaluation: perfect, great, good, bad)
	//==========================================================================
	public static readonly float[] EvaluationTbl = new float[] { 1.5f, 1.2f, 1.0f, 0.5f };		// 巻き取り量の倍率
	public static readonly float[] PhysicalReel = new float[] { 3.0f, 2.0f, 1.0f, 10.0f };		// テンション (bad は加算)
	public static readonly float[] ReelOfHookDecreaseNum = new float[] { 3.0f, 2.0f, 1.0f, 10.0f };
	public static readonly float[] PhysicalFitnessSub = new float[] { 1.5f, 1.0f, 0.5f, 0.0f };	// 魚の体力を減らす量
	// RodButtonGUI.Evaluation: perfect, great, good, bad, miss
	public static readonly float[] JumpSubHookGauge = new float[] { 20.0f, 15.0f, 10.0f, 20.0f, 30.0f };
	// 評価の範囲 (水中カメラのビューポート) [perfect/great/good, 最小/最大]
	public static readonly float[,] WidthRange = new float[,] { { 0.4f, 0.6f }, { 0.3f, 0.7f }, { 0.2f, 0.8f } };
	/// <summary>
	/// Every range is centered on 0.5, the middle of the viewport.
	/// </summary>
	public static readonly float[,] HeightRange = new float[,] { { 0.4f, 0.6f }, { 0.3f, 0.7f }, { 0.2f, 0.8f } };
	// プロフェッショナルロッド使用時 (幅を ProfessionalRodCoefficient 倍)
	public static readonly float[,] ProWidthRange = new float[,] { { 0.375f, 0.625f }, { 0.25f, 0.75f }, { 0.125f, 0.875f } };
	/// <summary>
	/// The width half-spans are 1.25 times the normal ones. Example: perfect 0.1 becomes 0.125,
	/// giving 0.375 to 0.625. Height is unchanged.
	/// </summary>
	public static readonly float[,] ProHeightRange = new float[,] { { 0.4f, 0.6f }, { 0.3f, 0.7f }, { 0.2f, 0.8f } };
	// 判定枠の角 (good の範囲: (0.2 - 0.5) * 960, (0.8 - 0.5) * 640)
	public static readonly float[] NormalRodFreamX = new float[] { -288.0f, 288.0f };
	/// <summary>
	/// Example: X = (0.2 - 0.5) * 960 = -288 and Y = (0.8 - 0.5) * 640 = 192.
	/// </summary>
	public static readonly float[] NormalRodFreamY = new float[] { 192.0f, -192.0f };
	public const float NormalRodCoefficient = 1.0f;
	public const float ProfessionalRodCoefficient = 1.25f;
	public const float RodHeightCoefficient = 1.0f;
	// 重さ(g)と体力の割合による巻き取り補正 (範囲は要素数+1)
	public static readonly float[] WeightRangeTbl = new float[] { 0.0f, 500.0f, 1000.0f, 2000.0f, 4000.0f, 100000.0f };
	/// <summary>
	/// Five factors sit between the six weight bounds. Example: 1500 g lies between 1000 and 2000,
	/// giving 0.9.
	/// </summary>
	public static readonly float[] WeightTbl = new float[] { 1.2f, 1.0f, 0.9f, 0.8f, 0.7f };
	public static readonly float[] StaminaRangeTbl = new float[] { 0.0f, 0.25f, 0.5f, 0.75f, 1.0f };
	/// <summary>
	/// Four factors sit between the five stamina bounds.
	/// </summary>
	public static readonly float[] StaminaTbl = new float[] { 1.3f, 1.2f, 1.1f, 1.0f };
	// ランク補正 [GameManager.PlayerRankNum, SchoolChild.SizeType]
	public static readonly float[,] PlayerRankDamageRate = new float[,] {
		{ 1.5f, 1.5f, 1.5f, 1.5f, 1.5f }, { 1.4f, 1.4f, 1.4f, 1.4f, 1.4f }, { 1.3f, 1.3f, 1.3f, 1.3f, 1.3f },
		{ 1.2f, 1.2f, 1.2f, 1.2f, 1.2f }, { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f }, { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f },
	};
	/// <summary>
	/// Example: 5 frames at 30 fps is about 0.17 s.
	/// </summary>
	public const float RepeatedWaitTimeMax = 5.0f;		// 連打の待ち (30fps のフレーム数)
	public const float RetrieveSpeed = 0.5f;			// 近くでの巻き取り速度の倍率
	public const float AutoReelSpeedRate = 2.0f;		// 魚の体力0での自動巻き
	public const float AutoReelAnimationRate = 2.0f;
}
