/*
 * Drives the tournament screen. An open method sets flags and the offset fields, and Update does
 * the rest in two phases. In the first phase, once the event manager reports a course day of zero
 * or more, Update derives the event day, stores tournament info in GameManager, requests the
 * top-ranker and own-rank data, and fills in the condition, stage and unit texts. In the second
 * phase, once the sync connecting count returns to the adjust constant, it lays out the top
 * rankers and the player's record and rank; until then it pulses the alpha of the rank texts. The
 * remaining handlers start a tournament game, open settings or rankings, or close the screen. The
 * fields mIsLoading, mIsTopRankerLoading, mIndex, mIndexNum, mIsPastTournamentFlag and mRewardFlag
 * carry state between the open methods and Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 大会GUIクラス
/// </summary>
public class TournamentGUI : MonoBehaviour
{
	/// <summary>
	/// 乱数最小
	/// </summary>
	const int randomMin = 0;
	/// <summary>
	/// 乱数最大
	/// </summary>
	const int randomMax = 5;
	/// <summary>
	/// 乱数最小下位
	/// </summary>
	const int randomMinUnder = 5;
	/// <summary>
	/// 乱数最大下位
	/// </summary>
	const int randomMaxUnder = 10;

	/// <summary>
	/// 大会GUI
	/// </summary>
	[SerializeField]
	GameObject m_TournamentGUI;
	/// <summary>
	/// メインメニューGUI
	/// </summary>
	[SerializeField]
	GameObject m_MainMenuGUI;
	/// <summary>
	/// 大会確認GUI
	/// </summary>
	[SerializeField]
	GameObject m_RewardConfirmationGUI;

	/// <summary>
	/// 大会終了時間
	/// </summary>
	[SerializeField]
	Text m_TournamentEndTime;

	/// <summary>
	/// イベント日数
	/// </summary>
	[SerializeField]
	int m_EventDay;

	/// <summary>
	/// 大会アイコン
	/// </summary>
	[SerializeField]
	tk2dSprite m_TournamentIcon;
	/// <summary>
	/// 大会開始時間
	/// </summary>
	[SerializeField]
	Text m_TournamentGameStartTime;
	/// <summary>
	/// 大会終了時間
	/// </summary>
	[SerializeField]
	Text m_TournamentGameEndTime;
	/// <summary>
	/// 大会条件時間帯
	/// </summary>
	[SerializeField]
	AutoTextSetter m_TimeZoneText;
	/// <summary>
	/// 大会条件季節
	/// </summary>
	[SerializeField]
	AutoTextSetter m_SeasonText;
	/// <summary>
	/// 大会条件天気
	/// </summary>
	[SerializeField]
	AutoTextSetter m_WeatherText;
	/// <summary>
	/// 大会条件水温
	/// </summary>
	[SerializeField]
	AutoTextSetter m_WaterTemperatureText;
	/// <summary>
	/// 大会条件
	/// </summary>
	[SerializeField]
	AutoTextSetter m_Description00;
	/// <summary>
	/// 大会条件
	/// </summary>
	[SerializeField]
	AutoTextSetter m_Description01;
	/// <summary>
	/// 大会ステージアイコン
	/// </summary>
	[SerializeField]
	tk2dSprite m_StageIcon;
	/// <summary>
	/// 大会ステージ名
	/// </summary>
	[SerializeField]
	AutoTextSetter m_StageName;

	/// <summary>
	/// 大会ランキング総重量GUI
	/// </summary>
	[SerializeField]
	TournamentRankingTotalWeightGUI m_TotalWeightRanking;
	/// <summary>
	/// 大会ランキング匹数GUI
	/// </summary>
	[SerializeField]
	TournamentRankingFishNumGUI m_FishNumRanking;
	/// <summary>
	/// 大会ランキング最大魚長GUI
	/// </summary>
	[SerializeField]
	TournamentRankingMaxLengthGUI m_MaxLengthRanking;

	/// <summary>
	/// 上位スプライト配列
	/// </summary>
	[SerializeField]
	tk2dSprite[] m_TopRankerFace;
	/// <summary>
	/// 上位テキスト配列
	/// </summary>
	[SerializeField]
	Text[] m_TopRankerName;

	/// <summary>
	/// プレイヤーの順位
	/// </summary>
	[SerializeField]
	Text m_PlayerRank;
	/// <summary>
	/// プレイヤーの記録
	/// </summary>
	[SerializeField]
	Text m_PlayerRecord;
	/// <summary>
	/// プレイヤーの記録の単位種類
	/// </summary>
	[SerializeField]
	AutoTextSetter m_PlayerRecordKind;
	/// <summary>
	/// プレイヤーの記録の単位
	/// </summary>
	[SerializeField]
	AutoTextSetter m_PlayerRecordUnit;
	/// <summary>
	/// 大会の周期テキスト
	/// </summary>
	[SerializeField]
	AutoTextSetter m_TournamentEndText;

	/// <summary>
	/// ロードフラグ
	/// </summary>
	bool mIsLoading;

	/// <summary>
	/// 上位ランカーロードフラグ
	/// </summary>
	bool mIsTopRankerLoading;

	/// <summary>
	/// 大会の番号
	/// </summary>
	int mIndex;
	/// <summary>
	/// 1日計算
	/// </summary>
	const int OneDay = 24;
	/// <summary>
	/// 0日前
	/// </summary>
	const int index0 = 0;
	/// <summary>
	/// 1日前
	/// </summary>
	const int index1 = 1;

	/// <summary>
	/// 開始座標ナンバー
	/// </summary>
	[SerializeField]
	FreeFishingInitTransTbl m_FreeFishingTransInfoTbl;

	/// <summary>
	///過去大会表示フラグ
	/// </summary>
	bool mIsPastTournamentFlag;

	/// <summary>
	///番号
	/// </summary>
	int mIndexNum;

	/// <summary>
	///下位
	/// </summary>
	int mPastIndex;

	/// <summary>
	/// 下位GUI
	/// </summary>
	[SerializeField]
	TournamentPastIndexGUI mTournamentPastIndexGUI;

	/// <summary>
	/// メニュー等に戻るボタン
	/// </summary>
	[SerializeField]
	tk2dButton mBackButton;

	/// <summary>
	/// 釣りに行くボタン
	/// </summary>
	[SerializeField]
	tk2dSprite mGoFishingButton;

	/// <summary>
	/// 設定GUI
	/// </summary>
	[SerializeField]
	GameObject m_SettingGUI;

	/// <summary>
	/// アイテム購入GUI
	/// </summary>
	[SerializeField]
	GameObject m_ItemPurchaseGUI;

	/// <summary>
	/// 報酬ウィンドウ
	/// </summary>
	[SerializeField]
	RewardWindowGUI mRewardWindowGUI;
	/// <summary>
	/// 報酬フラグ
	/// </summary>
	bool mRewardFlag;

	#region original
	/// <summary>
	/// 上位順位番号
	/// </summary>
	[SerializeField]
	tk2dSprite [] mTopRankerNum;
	/// <summary>
	/// 上位服スプライト配列
	/// </summary>
	[SerializeField]
	tk2dSprite[] m_TopRankerClothes;
	/// <summary>
	/// プレイヤーの順位の単位
	/// </summary>
	[SerializeField]
	Text m_PlayerRankUnit;

	/// <summary>
	/// キーパーサイズ
	/// </summary>
	[SerializeField]
	Text m_KeeperSize;

	/// <summary>
	///透明度
	/// </summary>
	float alpha;
	/// <summary>
	/// プレイヤーの記録の総重量
	/// </summary>
	[SerializeField]
	AutoTextSetter m_PlayerRecordTotalWeight;
	/// <summary>
	/// キーパーサイズの単位
	/// </summary>
	[SerializeField]
	AutoTextSetter m_KeeperSizeUnit;
	#endregion original



	/// <summary>
	/// Unityが自動的に呼び出す初期化処理
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// Unityが自動的に呼び出す毎フレームの更新処理
	/// </summary>
	void Update()
	{

		// The first phase waits until an open method has set mIsLoading and the event manager's
		// course day is zero or more, so the open call and the time fetch may finish frames before
		// this block runs.
		if (mIsLoading && Singleton<NCMBEventManager>.Instance.EventCourseDay >= 0)
		{
			// Clearing mIsLoading makes this block run once per open. Setting mIsTopRankerLoading
			// hands control to the second phase further down.
			mIsLoading = false;
			mIsTopRankerLoading = true;

			int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;

			if (mIsPastTournamentFlag)
			{
				// The open methods that set this flag add mIndex to the day: 0 from
				// openTournamentGUI and 1 from openTournamentUnderGUI. For example, day 10 with
				// mIndex 1 shows day 11.
				int num = day + mIndex;
				mIndexNum = num;

				// The back button sends its message by name, so closeTournamentGUI must keep that
				// exact name even though it is private.
				mBackButton.targetObject = gameObject;
				mBackButton.messageName = "closeTournamentGUI";

				//釣りに行くボタン表示
				mGoFishingButton.gameObject.SetActive(true);
			}
			else
			{
				// In the past view, the day steps back mPastIndex + 1 days and wraps by adding
				// randomMaxUnder (10) when it goes negative. For example, day 2 with mPastIndex 4
				// gives 2 - 5 = -3, which becomes 7.
				int num = day - (mPastIndex + 1);

				if (num < 0)
				{
					num =  randomMaxUnder + num;
				}

				mIndexNum = num;

				// The past view closes back to the past-index list instead of the main menu.
				mBackButton.targetObject = gameObject;
				mBackButton.messageName = "closePastTournamentGUI";

				//釣りに行くボタン非表示
				mGoFishingButton.gameObject.SetActive(false);
			}

			// m_EventDay drives all the week and cycle arithmetic below. Its quotient by
			// TournamentNum is the week and its remainder is the position in the cycle.
			m_EventDay = mIndexNum;

			//1週間ごとにループ
			int tournamentNum = m_EventDay % Bass3Define.TournamentNum;
			// tournamentNum is the position in the cycle. With a cycle length of N, day N + 2
			// gives 2. It selects the icon, the description texts and the data table entry.
			Singleton<GameManager>.Instance.GetTournamentNum = tournamentNum;


			//大会開始イベントデータ日数を格納
			Singleton<GameManager>.Instance.GetStartTournamentDayNum = Singleton<NCMBEventManager>.Instance.EventCourseDay;



			//名簿データを参照する 
			Singleton<NCMBEventManager>.Instance.GetTournamentTopRankerData(mIndexNum);




			// Both requests are answered asynchronously. Their results are read only in the second
			// phase, once the connecting count has returned to the adjust constant.
			Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(mIndexNum, index0);

			// openTournamentGUI can start a direction effect. The panel is activated here only
			// when no direction is running.
			if (!Singleton<GameGUIManager>.Instance.GetDirectionActive())
			{
				m_TournamentGUI.SetActive(true);
			}
			Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tournament;

			//大会データ格納
			Singleton<GameManager>.Instance.SetTournamentInfo(mIndex,m_EventDay);
			// GetTournamentData and GetTournamentConditionInformation, which are read throughout
			// the rest of this block, depend on these two calls, so they must stay ahead of those
			// reads.
			Singleton<GameManager>.Instance.SetTournamentData(mIndex,m_EventDay);

			int remainHour = Singleton<NCMBEventManager>.Instance.RemainTimeHour;
			int remainMin = Singleton<NCMBEventManager>.Instance.RemainTimeMinute;

			Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
			// width scales design-space X offsets to the current native resolution. The end text
			// sits at 70 units in the current view and at 160 units in the past view.
			float width = vec.x / Bass3Define.OriginalWidth;

			//先週文字
			if (mIsPastTournamentFlag)
			{

				// The view opened with mIndex 1 shows the next day's tournament, so one more day
				// is added to the remaining time. For example, 5 hours 30 minutes becomes 29 hours
				// 30 minutes.
				if (mIndex == index1)
				{
					//先週時間
					remainHour += OneDay;
				}

				//時間表示
				m_TournamentEndTime.gameObject.SetActive(true);
				if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
				{
					// The non-Japanese text has no spaces. For example, 29 hours 30 minutes reads
					// "29Hour30Minute".
					m_TournamentEndTime.text = remainHour.ToString() + "Hour" + remainMin.ToString() + "Minute";
				}
				else
				{
					m_TournamentEndTime.text = remainHour.ToString() + "時間" + remainMin.ToString() + "分";
				}
				//先週文字の座標変更
				m_TournamentEndText.gameObject.transform.SetLocalPositionX (70.0f * width);
				// The end text is given its X position here for the first frame. Update also
				// resets it every frame further down.
				m_TournamentEndText.setTextFileName("tournament/tournament_end", index0);
			}
			//週末文字
			else
			{
				//時間非表示
				m_TournamentEndTime.gameObject.SetActive(false);
				
				//先週文字の座標変更
				m_TournamentEndText.gameObject.transform.SetLocalPositionX (160.0f * width);

				//言語でテクスチャ変更
				m_TournamentEndText.setTextFileName("tournament/tournament_finish", index0);
			}

			//大会アイコン表示
			if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
			{
				// The icon name combines the two-digit cycle position and a language suffix. For
				// example, tournamentNum 3 gives "tournaments_img03_en".
				m_TournamentIcon.SetSprite("tournaments_img" + tournamentNum.ToString("D2") + "_en");
			}
			else
			{
				m_TournamentIcon.SetSprite("tournaments_img" + tournamentNum.ToString("D2") + "_jp");
			}





			int timeHour = Singleton<GameManager>.Instance.GetTournamentConditionInformation.startTimeHour;
			int timeMin = Singleton<GameManager>.Instance.GetTournamentConditionInformation.startTimeMinute;

			// Hours and minutes are zero-padded to two digits. For example, 7 and 5 give "07:05".
			// The end time below is built the same way.
			m_TournamentGameStartTime.text = timeHour.ToString("D2") + ":" + timeMin.ToString ("D2");

			timeHour = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeHour;
			timeMin = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeMinute;

			m_TournamentGameEndTime.text = timeHour.ToString("D2") + ":" + timeMin.ToString ("D2");


			// The season value chosen here only affects which text is shown. The three branches
			// below replace it for particular course and season pairs.
			int season = (int)Singleton<GameManager>.Instance.GetTournamentConditionInformation.season;

			//湿地北冬省略
			if (Singleton<GameManager>.Instance.GetTournamentData.course == GameManager.CourseType.NorthWetland &&
			    Singleton<GameManager>.Instance.GetTournamentConditionInformation.season == GameManager.Season.Winter)
			{
				// Either wetland course in winter shows season text 0 instead of the winter text.
				season = index0;
			}
			//湿地南冬省略
			else if (Singleton<GameManager>.Instance.GetTournamentData.course == GameManager.CourseType.SouthWetland &&
			         Singleton<GameManager>.Instance.GetTournamentConditionInformation.season == GameManager.Season.Winter)
			{
				season = index0;
			}
			//赤川夏表示
			else if (Singleton<GameManager>.Instance.GetTournamentData.course == GameManager.CourseType.RedRiver &&
			         ((int)Singleton<GameManager>.Instance.GetTournamentConditionInformation.season == index0 || Singleton<GameManager>.Instance.GetTournamentConditionInformation.season == GameManager.Season.Summer))
			{
				// On RedRiver, season value 0 and summer both show season text 2.
				season = 2;
			}


			// The season index is padded to two digits, so season 2 loads "mission/season_02". The
			// weather and water temperature texts follow the same pattern.
			m_SeasonText.setTextFileName ("mission/season_" + season.ToString("D2"), index0);

			m_WeatherText.setTextFileName ("mission/weather_" + ((int)Singleton<GameManager>.Instance.GetTournamentConditionInformation.weather).ToString("D2"), index0);

			m_WaterTemperatureText.setTextFileName ("mission/water_temperature_" + ((int)Singleton<GameManager>.Instance.GetTournamentConditionInformation.waterTemperature).ToString("D2"), index0);


			m_Description00.setTextFileName("tournament/tournament_description_" + tournamentNum.ToString("D2"), index0);
			m_Description01.setTextFileName("tournament/tournament_detail_description_" + tournamentNum.ToString("D2"), index0);




			//大会開催場所
			string[] name = {"tournaments_stage_thunder",
							"tournaments_stage_circle",
							"tournaments_stage_north",
							"tournaments_stage_lake",
							"tournaments_stage_south",
							"tournaments_stage_red"};

			// The weather value indexes this two-element suffix array, and the course value
			// indexes the six-element name array. Weather must therefore be 0 or 1, and the course
			// 0 to 5.
			string[] word = {"_s","_c"};

			// The course is read from the data table by cycle position, while the weather comes
			// from the current condition info.
			int crs = (int)Singleton<GameManager>.Instance.GetTournamentDataTbl(tournamentNum).course;
			int wth = (int)Singleton<GameManager>.Instance.GetTournamentConditionInformation.weather;

			int change = m_EventDay % Bass3Define.TournamentNum;
			// sub is the week number. Its parity decides whether courses 2 and 4 are swapped
			// below.
			int sub = m_EventDay / Bass3Define.TournamentNum;

			//週ごとに南北の湿地を入れ替え
			if (crs == 4)
			{
				// In even weeks the course is kept. In odd weeks courses 4 and 2 trade places. For
				// example, week 3 with course 4 shows course 2, and week 4 shows course 4.
				if (sub % 2 == 0)
				{
					crs = 4;
				}
				else
				{
					crs = 2;
				}
			}
			else if (crs == 2)
			{
				if (sub % 2 == 0)
				{
					crs = 2;
				}
				else
				{
					crs = 4;
				}
			}

			// The sprite name is the course name plus the weather suffix. For example, course 2
			// with weather 1 gives "tournaments_stage_north_c". The stage name text below uses the
			// swapped course as well.
			m_StageIcon.SetSprite(name[crs] + word[wth]);


			//地域名
			m_StageName.setTextFileName("common/course_name_" + crs.ToString("D2"), index0);




			// Each condition type sets the label and unit for the player's record. The record
			// value itself is filled in during the second phase.
			switch (Singleton<GameManager>.Instance.GetTournamentData.condition)
			{
				//総重量の場合
				case GameManager.TournamentConditionType.TotalWeight:

				//種類名
				m_PlayerRecordKind.setTextFileName("common/total_weight2", index0);

				// Total weight uses two label objects with different variants of the same text
				// file. The branches below decide which one is visible.
				m_PlayerRecordTotalWeight.setTextFileName("common/total_weight2", index1);

				//単位
				if (Singleton<GameManager>.Instance.CheckLanguage())
				{
					// When CheckLanguage() is true, the plain weight unit is used and the second
					// label is always shown. Otherwise the Japanese unit file is used and the
					// shown label depends on the system language.
					m_PlayerRecordUnit.setTextFileName("common/weight_unit", index0);

					m_PlayerRecordKind.gameObject.SetActive(false);
					m_PlayerRecordTotalWeight.gameObject.SetActive(true);
				}
				else
				{
					m_PlayerRecordUnit.setTextFileName("common/weight_unit_jp", index0);

					//言語でテクスチャ変更
					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRecordKind.gameObject.SetActive(false);
						m_PlayerRecordTotalWeight.gameObject.SetActive(true);
					}
					else
					{
						m_PlayerRecordKind.gameObject.SetActive(true);
						m_PlayerRecordTotalWeight.gameObject.SetActive(false);
					}

				}

				break;





				//総匹数の場合
				case GameManager.TournamentConditionType.FishNum:

				//種類名
				m_PlayerRecordKind.setTextFileName("common/num", index0);

				//単位
				m_PlayerRecordUnit.setTextFileName("common/fish_num_unit", index0);

				// Only the total-weight case can show the second label, so the other cases hide
				// it.
				m_PlayerRecordTotalWeight.gameObject.SetActive(false);

				break;





				//最大魚長の場合
				case GameManager.TournamentConditionType.MaxLength:

				//種類名
				m_PlayerRecordKind.setTextFileName("common/length", index0);

				//単位
				m_PlayerRecordUnit.setTextFileName("common/length_unit", index0);

				m_PlayerRecordTotalWeight.gameObject.SetActive(false);

				//単位
				if (Singleton<GameManager>.Instance.CheckLanguage())
				{
					// This replaces the unit set just above with a language-dependent file, using
					// the same CheckLanguage() test as the total-weight case.
					m_PlayerRecordUnit.setTextFileName("common/length_unit", index0);
				}
				else
				{
					m_PlayerRecordUnit.setTextFileName("common/length_unit_jp", index0);
				}

				break;

	
			}



			//初期化
			for (int i = 0; i < Bass3Define.TopRankerNum; i++)
			{
				// All top-ranker slots are reset to a placeholder with the face and clothes hidden
				// until the second phase fills them. The loop assumes each array holds at least
				// TopRankerNum entries.
				m_TopRankerName[i].text = "   -   ";
				m_TopRankerFace[i].gameObject.SetActive(false);
				m_TopRankerClothes[i].gameObject.SetActive(false);
			}
		}

		//接続が終わった場合
		if (mIsTopRankerLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == Bass3Define.AdjustNumber00)
		{
			// The second phase runs once the connecting count has returned to the adjust constant.
			// Clearing the flag makes it run once per request. Alpha is set back to 1 to end the
			// pulse from the waiting branch below.
			mIsTopRankerLoading = false;

			//色
			Color col = m_PlayerRank.color;
			col.a = 1.0f;
			m_PlayerRank.color = col;

			// The first name slot's color is copied to every slot so that all names share that
			// color with full alpha.
			Color col2 = m_TopRankerName [0].color;
			col2.a = 1.0f;

			for (int i = 0; i < Bass3Define.TopRankerNum; i++)
			{
				m_TopRankerName [i].color = col2;
			}

			//参照中ランキング（Queue）と表示中ランキング（King）
			int mirrorQueue = index0;
			// ranking is the rank number shown, and rankingLongKing is the previous value it was
			// based on. Seeding that value from entry 0 means the first filled slot always shows
			// rank 1.
			int ranking = index1;
			long rankingLongKing = Singleton<GameManager>.Instance.setTournamentTopRankerData[index0].RankingData;
			int mirrorKing = index0;

			// mirrorQueue walks the source entries, and mirrorKing counts the filled display
			// slots. The loop ends when every slot is filled or the entries run out.
			while (mirrorKing < Bass3Define.TopRankerNum)
			{
				// Once the entries run out, each remaining slot shows the placeholder and its
				// plain position number, for example "num_b_4" for the fourth slot.
				if (mirrorQueue >= Singleton<GameManager>.Instance.TournamentTopRankerDataNum)
				{
					//残りの枠は空欄表示
					if (mirrorKing < Bass3Define.TopRankerNum)
					{
						for (int i = mirrorKing; i < Bass3Define.TopRankerNum; i++)
						{
							m_TopRankerName[i].text = "   -   ";
							m_TopRankerFace[i].gameObject.SetActive(false);
							m_TopRankerClothes[i].gameObject.SetActive(false);
							mTopRankerNum[i].SetSprite("num_b_" + (i + 1).ToString());
						}
					}
					break;
				}

				//ランキングの記録
				long rankingLongQueue = Singleton<GameManager>.Instance.setTournamentTopRankerData [mirrorQueue].RankingData;

				//同じ週のイベントかどうか
				int nowScoreWeek = (int)(Singleton<GameManager>.Instance.setTournamentTopRankerData[mirrorQueue].RankingData / Bass3Define.FishNumIndexSort);
				// RankingData packs the week above FishNumIndexSort and the score below it. With
				// divisor D, a value of w*D + s gives week w and score s. Entries from another
				// week are skipped without using a slot.
				int newInfoWeek = m_EventDay / Bass3Define.TournamentNum;

				//違う場合は処理を無視
				if (nowScoreWeek != newInfoWeek)
				{
					mirrorQueue++;
				}
				//名前がない場合は表示しない
				else if (Singleton<GameManager>.Instance.setTournamentTopRankerData [mirrorQueue].PlayerName == null) 
				{
					// Entries with no player name are skipped, so a slot is never filled with an
					// empty name.
					mirrorQueue++;
				}
				//名前がある場合は参照に入る
				else
				{
					int scoreFishNum = index0;
					float scoreWeight = index0;
					float scoreLength = index0;

					long player;

					// player is the score part below FishNumIndexSort. The condition switch
					// decodes it.
					player = rankingLongQueue % Bass3Define.FishNumIndexSort;

					int judgeValue = index0;

					switch (Singleton<GameManager>.Instance.GetTournamentData.condition) 
					{
					case GameManager.TournamentConditionType.TotalWeight:

						// Total weight is stored in hundredths, so 1234 reads as 12.34. An entry
						// above RankingMaxWeight is skipped, and continue re-runs the loop without
						// filling a slot.
						judgeValue = (int)(rankingLongQueue % Bass3Define.FishNumIndexSort);

						scoreWeight = judgeValue *0.01f;

						if (scoreWeight > Bass3Define.RankingMaxWeight) 
						{
							//次のindexへの移行
							mirrorQueue++;

							continue;
						}
						break;

					case GameManager.TournamentConditionType.FishNum:


						// For the fish count, the score splits on FishNum: the quotient is the
						// count and the remainder is the weight in hundredths. With divisor F, 3*F
						// + 250 gives 3 fish and 2.50.
						scoreFishNum = (int)(player / Bass3Define.FishNum);

						scoreWeight = player % Bass3Define.FishNum *0.01f;

						if ((scoreFishNum > Bass3Define.RankingMaxFishNum) || (scoreWeight > Bass3Define.RankingMaxWeight)) 
						{
							//次のindexへの移行
							mirrorQueue++;

							continue;
						}
						break;


					case GameManager.TournamentConditionType.MaxLength:

						// For max length, the quotient is the length in hundredths and the
						// remainder is the weight. Either value above its maximum skips the entry.
						scoreLength = player / Bass3Define.FishNum *0.01f;

						scoreWeight = player % Bass3Define.FishNum *0.01f;

						if ((scoreLength > Bass3Define.RankingMaxLength) || (scoreWeight > Bass3Define.RankingMaxWeight)) 
						{
							//次のindexへの移行
							mirrorQueue++;

							continue;
						}
						break;
					}

					//名前
					if (Singleton<GameManager>.Instance.setTournamentTopRankerData [mirrorQueue].PlayerName != null) 
					{
						m_TopRankerName [mirrorKing].text = Singleton<GameManager>.Instance.setTournamentTopRankerData [mirrorQueue].PlayerName;
					} 
					else 
					{
						m_TopRankerName [mirrorKing].text = "   -   ";
					}

					//顔
					int faceType = Singleton<GameManager>.Instance.setTournamentTopRankerData [mirrorQueue].AvatarFace;

					// A face index below the adjust constant or above FaceTypeNum falls back to
					// the adjust constant. The sprite name is padded to three digits, so 7 gives
					// "icon_character007".
					if (faceType < Bass3Define.AdjustNumber00 || faceType > Bass3Define.FaceTypeNum) 
					{
						faceType = Bass3Define.AdjustNumber00;
					}

					m_TopRankerFace [mirrorKing].gameObject.SetActive (true);
					m_TopRankerFace [mirrorKing].SetSprite ("icon_character" + faceType.ToString ("D3"));

					//体
					int bodyType = Singleton<GameManager>.Instance.setTournamentTopRankerData [mirrorQueue].AvatarClothes;

					// The clothes index is clamped the same way against ClothesTypeNum before
					// building "icon_character_body" plus three digits.
					if (bodyType < Bass3Define.AdjustNumber00 || bodyType > Bass3Define.ClothesTypeNum) 
					{
						bodyType = Bass3Define.AdjustNumber00;
					}

					m_TopRankerClothes [mirrorKing].gameObject.SetActive (true);
					m_TopRankerClothes [mirrorKing].SetSprite ("icon_character_body" + bodyType.ToString ("D3"));


					//同じランキング値が出た場合は同じ順位を表示する
					if (rankingLongKing != rankingLongQueue) 
					{
						//ランクの記録
						ranking = mirrorKing + index1;

						// The previous value is updated only when it changes, so tied entries
						// share a rank and the next distinct value takes its slot position. For
						// example, values 900, 900 and 800 show ranks 1, 1 and 3.
						rankingLongKing = rankingLongQueue;
					}

					mTopRankerNum[mirrorKing].SetSprite("num_b_" + ranking.ToString());

					// Both counters advance only here. Every skip path above advances mirrorQueue
					// alone.
					mirrorQueue++;
					mirrorKing++;
				}
			}


			//プレイヤー順位記録

			//自分のランキング値
			long setTournamentRanking = Singleton<GameManager>.Instance.getTournamentRankingScore (m_EventDay);

			//ランキング値のRankingDataには記録としての値が入力されていないのでRankingDataの%を参照して、fishNumとして扱い記録を参照する
			long rnk = setTournamentRanking % Bass3Define.FishNumIndexSort;
			// plr is the player's own rank from the own-rank request. A value of zero or less
			// means no rank is shown, and no reward is given.
			int plr = Singleton<GameManager>.Instance.TournamentPlayerRank;

			// The Japanese unit is the default. Other languages choose a suffix by exact value:
			// only ranks 1, 2 and 3 get st, nd and rd, and every other rank gets th.
			m_PlayerRankUnit.text = "位";

			if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
			{
				if (plr == 1)
				{
					m_PlayerRankUnit.text = "st";
				}
				else if (plr == 2)
				{
					m_PlayerRankUnit.text = "nd";
				}
				else if (plr == 3)
				{
					m_PlayerRankUnit.text = "rd";
				}
				else
				{
					m_PlayerRankUnit.text = "th";
				}
			}

			//	キープ可能最大魚長/キープ可能最大魚長（換算)		
			if (!Singleton<GameManager>.Instance.CheckLanguage())
			{
				// When CheckLanguage() is false, the keeper size is shown in centimeters with the
				// Japanese unit. Any value of zero or less is shown as " - ".
				float keeperSizeCM = Singleton<GameManager>.Instance.GetTournamentData.KeeperSize_cm;

				//0cmは存在しないので0cm以下は無いものとして扱う
				if (keeperSizeCM > index0)
				{
					m_KeeperSize.text = keeperSizeCM.ToString();
				}
				else
				{
					m_KeeperSize.text = " - ";
				}

				m_KeeperSizeUnit.setTextFileName("common/length_unit_jp", index0);
			}
			else
			{
				// The other branch shows the inch value with the plain length unit, under the same
				// rule for zero or less.
				float keeperSizeIN = Singleton<GameManager>.Instance.GetTournamentData.DrawKeeperSize_in;

				//0inは存在しないので0in以下は無いものとして扱う
				if (keeperSizeIN > index0)
				{
					m_KeeperSize.text = keeperSizeIN.ToString();
				}
				else
				{
					m_KeeperSize.text = " - ";
				}

				m_KeeperSizeUnit.setTextFileName("common/length_unit", index0);
			}



			// In the switch below, the record is shown only when the displayed week matches the
			// participation week stored in PlayerData. A week of zero together with a join flag of
			// zero is treated as no participation.
			int fish = index0;
			float weight = index0;
			float length = index0;
			float maxLongInt = index0;

			//同じ週のイベントかどうか
			int nowScoreWeekTime = (int)(m_EventDay / Bass3Define.TournamentNum);

			//同じランキングの日付を参照する場合
			int newInfoWeekTime = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(Singleton<GameManager>.Instance.GetTournamentNum);


			//過去のランキングに参加したか
			int joinInfoWeekTime = Singleton<GameManager>.Instance.getTournamentJoinFlag (Singleton<GameManager>.Instance.GetTournamentNum);


			switch (Singleton<GameManager>.Instance.GetTournamentData.condition)
			{
			case GameManager.TournamentConditionType.TotalWeight:

				// The weight in hundredths is checked against the cap first. A value over
				// RankingMaxWeight shows the maximum even when the weeks differ.
				maxLongInt = (int)(setTournamentRanking % Bass3Define.FishNumIndexSort);
				weight = maxLongInt *0.01f;

				if (weight > Bass3Define.RankingMaxWeight) 
				{
					m_PlayerRecord.text = Bass3Define.RankingMaxWeight.ToString("f2");
				}
				else if (nowScoreWeekTime != newInfoWeekTime || (nowScoreWeekTime == Bass3Define.AdjustNumber00 && joinInfoWeekTime == Bass3Define.AdjustNumber00))
				{
					m_PlayerRecord.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
					m_PlayerRankUnit.text = "th";
					}
				}
				else
				{
					//重量をkgからlbsに変更する
					if (Singleton<GameManager>.Instance.CheckLanguage())
					{
						// When CheckLanguage() is true, the weight is divided by OneLbs before
						// formatting to two decimals.
						weight /= Bass3Define.OneLbs;
					}

					m_PlayerRecord.text = weight.ToString("f2");
				}

				// The rank shows only for a matching week with a positive plr. No participation or
				// a week mismatch shows the placeholder with the "th" suffix in other languages.
				if (nowScoreWeekTime == Bass3Define.AdjustNumber00 && joinInfoWeekTime == Bass3Define.AdjustNumber00)
				{
					m_PlayerRank.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				else if (nowScoreWeekTime == newInfoWeekTime && plr > Bass3Define.AdjustNumber00)
				{
					m_PlayerRank.text = plr.ToString();
				}
				else
				{
					m_PlayerRank.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				break;

			case GameManager.TournamentConditionType.FishNum:

				// The fish count is the quotient of the score part by FishNum, as in the
				// top-ranker decoding. It is capped at RankingMaxFishNum.
				fish = (int)(rnk / Bass3Define.FishNum);

				if (fish > Bass3Define.RankingMaxFishNum) 
				{
					m_PlayerRecord.text = Bass3Define.RankingMaxFishNum.ToString();
				}
				else if (nowScoreWeekTime != newInfoWeekTime || (nowScoreWeekTime == Bass3Define.AdjustNumber00 && joinInfoWeekTime == Bass3Define.AdjustNumber00)) 
				{
					m_PlayerRecord.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				else
				{
					m_PlayerRecord.text = fish.ToString();
				}

				//過去のランキングに参加していない場合
				if (nowScoreWeekTime == Bass3Define.AdjustNumber00 && joinInfoWeekTime == Bass3Define.AdjustNumber00)
				{
					m_PlayerRank.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				//参加週のプレイヤーランキングが出ている場合
				else if (nowScoreWeekTime == newInfoWeekTime && plr > Bass3Define.AdjustNumber00)
				{
					m_PlayerRank.text = plr.ToString();
				}
				//ランキングを出さない
				else 
				{
					m_PlayerRank.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				break;

			case GameManager.TournamentConditionType.MaxLength:

				// The length is the quotient times 0.01. When CheckLanguage() is true, it is
				// divided by OneInch before being formatted to two decimals.
				length = rnk / Bass3Define.FishNum *0.01f;

				if (length > Bass3Define.RankingMaxLength) 
				{
					m_PlayerRecord.text = Bass3Define.RankingMaxLength.ToString("f2");
				}
				else if (nowScoreWeekTime != newInfoWeekTime || (nowScoreWeekTime == Bass3Define.AdjustNumber00 && joinInfoWeekTime == Bass3Define.AdjustNumber00))
				{
					m_PlayerRecord.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				else
				{
					//長さをcmからinに変更する
					if (Singleton<GameManager>.Instance.CheckLanguage())
					{
						length /= Bass3Define.OneInch;
					}

					m_PlayerRecord.text = length.ToString("f2");
				}

				if (nowScoreWeekTime == Bass3Define.AdjustNumber00 && joinInfoWeekTime == Bass3Define.AdjustNumber00)
				{
					m_PlayerRank.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				else if (nowScoreWeekTime == newInfoWeekTime && plr > Bass3Define.AdjustNumber00)
				{
					m_PlayerRank.text = plr.ToString();
				}
				else
				{
					m_PlayerRank.text = "   -   ";

					if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_PlayerRankUnit.text = "th";
					}
				}
				break;

			}


			//景品獲得処理
			if (mRewardFlag && plr > index0)
			{
				// A reward opens only in the past view when it was opened with rewardFlag and the
				// player has a positive rank. The reward is chosen by plr and by the cycle
				// position of mIndexNum.
				mTournamentPastIndexGUI.EndReward();
				mRewardWindowGUI.OpenFilter();
				mRewardWindowGUI.openRewardWindow(plr, mIndexNum % Bass3Define.TournamentNum);
			}

		}
		#region original
		//接続されるまで
		else if (mIsTopRankerLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() != Bass3Define.AdjustNumber00)
		{
			// While requests are pending, alpha rises by 0.1 each frame and the rank texts pulse
			// through Mathf.Sin, completing a cycle about every 63 frames (2π / 0.1).
			alpha += 0.1f;

			//色
			Color col = m_PlayerRank.color;
			col.a = Mathf.Sin (alpha);
			m_PlayerRank.color = col;

			Color col2 = m_TopRankerName [0].color;
			col2.a = Mathf.Sin (alpha);

			for (int i = 0; i < Bass3Define.TopRankerNum; i++)
			{
				m_TopRankerName [i].color = col2;
			}

		}
		#endregion original


		// The end text's X position is set again every frame, so it follows any change in the
		// native resolution after the first phase.
		if (mIsPastTournamentFlag)
		{
			//画面変更しているため計算
			Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
			float width = vec.x / Bass3Define.OriginalWidth;

			//先週文字の座標変更
			m_TournamentEndText.gameObject.transform.SetLocalPositionX (70.0f * width);
		}
		else
		{
			//画面変更しているため計算
			Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
			float width = vec.x / Bass3Define.OriginalWidth;

			//先週文字の座標変更
			m_TournamentEndText.gameObject.transform.SetLocalPositionX (160.0f * width);
		}

		//再取得フラグが立った場合は再送信する
		if(!mIsTopRankerLoading && Singleton<GameManager>.Instance.IsReReceiveFlag)
		{
			// If GameManager raises IsReReceiveFlag while no load is pending, both requests are
			// sent again once. Clearing the flag prevents a repeat, and the second phase then runs
			// again.
			mIsTopRankerLoading = true;
			Singleton<GameManager>.Instance.IsReReceiveFlag = false;

			//名簿データを参照する 再送信
			Singleton<NCMBEventManager>.Instance.GetTournamentTopRankerData(mIndexNum);

			Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(mIndexNum, index0);
		}

	}

	/// <summary>
	/// 大会GUIを開くメソッド
	/// </summary>
	public void openTournamentGUI(bool DirectionDisp)
	{
		// Opens the current view with offset 0. Update does the actual loading once the course day
		// is available.
		mIsLoading = true;
		Singleton<GameManager>.Instance.IsReReceiveFlag = false;
		mIndex = 0;
		Singleton<GameManager>.Instance.TournamentIndex = mIndex;

		// A course day of zero or less triggers a server time fetch. Update accepts any day of
		// zero or more.
		if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0)
		{
			Singleton<NCMBEventManager>.Instance.GetNiftyTime ();
		}

		// A missing ProfileId triggers a profile call before the screen is shown.
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null)
		{
			Singleton<NCMBEventManager>.Instance.SetProfileData (false);
		}

		gameObject.SetActive(true);
		m_MainMenuGUI.SetActive(false);
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tournament;

		//今週文字
		mIsPastTournamentFlag = true;

		// The reward flag is cleared because rewards are given only through openPastTournamentGUI.
		mRewardFlag = false;

		if (DirectionDisp)
		{
			// While the direction effect is running, Update leaves m_TournamentGUI inactive.
			Singleton<GameGUIManager>.Instance.startDirection(DirectionGUI.DirectionType.Tournament);
		}
	}

	/// <summary>
	/// Same as openTournamentGUI, except mIndex is 1. Update therefore shows the tournament for the
	/// next day and adds 24 hours to the remaining time.
	/// </summary>
	public void openTournamentUnderGUI(bool DirectionDisp)
	{
		mIsLoading = true;
		Singleton<GameManager>.Instance.IsReReceiveFlag = false;
		//週末のみ
		mIndex = 1;
		Singleton<GameManager>.Instance.TournamentIndex = mIndex;

		if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0)
		{
			Singleton<NCMBEventManager>.Instance.GetNiftyTime ();
		}

		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null)
		{
			Singleton<NCMBEventManager>.Instance.SetProfileData (false);
		}

		gameObject.SetActive(true);
		m_MainMenuGUI.SetActive(false);
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tournament;

		//今週文字
		mIsPastTournamentFlag = true;

		mRewardFlag = false;

		if (DirectionDisp)
		{
			Singleton<GameGUIManager>.Instance.startDirection(DirectionGUI.DirectionType.Tournament);
		}
	}

	/// <summary>
	/// The back button in the past view calls this by name. It hides the panel and hands control
	/// back to the past-ranking list.
	/// </summary>
	public void closePastTournamentGUI()
	{
		m_TournamentGUI.SetActive(false);
		mTournamentPastIndexGUI.ClosePastRanking ();
	}

	/// <summary>
	/// 過去の大会GUIを開くメソッド
	/// </summary>
	public void openPastTournamentGUI(int index, bool rewardFlag)
	{
		// Opens the past view. mPastIndex sets how many days Update steps back, with mIndex fixed
		// at 0.
		mIsLoading = true;
		Singleton<GameManager>.Instance.IsReReceiveFlag = false;
		mIsPastTournamentFlag = false;
		mPastIndex = index;
		mIndex = 0;

		if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0)
		{
			Singleton<NCMBEventManager>.Instance.GetNiftyTime ();
		}

		Singleton<GameManager>.Instance.TournamentIndex = mIndex;

		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null)
		{
			Singleton<NCMBEventManager>.Instance.SetProfileData (false);
		}

		m_MainMenuGUI.SetActive(false);
		gameObject.SetActive(true);
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tournament;
		// rewardFlag is only read after the ranking data has loaded in Update, so the reward
		// window opens then and not here.
		mRewardFlag = rewardFlag;
	}

	/// <summary>
	/// いってくるボタンが押されたときの処理
	/// </summary>
	public void GoFishingPress()
	{
		// Random.Range with int bounds excludes the maximum, so No1 falls in 0 to 4 and No2 in 5
		// to 9. Each value is used as both a level and an NPC id.
		Singleton<GameManager>.Instance.TournamentReplayDataNumNpc = 0;

		int No1 = Random.Range (randomMin, randomMax);
		int No2 = Random.Range (randomMinUnder, randomMaxUnder);

		#region original

		//NPCのリプレイデータ取得
		Singleton<NCMBEventManager>.Instance.GetTournamentReplayDataNpc();

		//レベル
		Singleton<GameManager>.Instance.LevelA = No1;
		Singleton<GameManager>.Instance.LevelB = No2;


		//NPC
		Singleton<GameManager>.Instance.NpcAId = No1;
		Singleton<GameManager>.Instance.NpcBId = No2;
		#endregion original



		//プレイヤーの開始場所
		int crs = (int)Singleton<GameManager>.Instance.GetTournamentData.course;

		// rand falls between the adjust constant and 8. The same index picks both the position and
		// the rotation, so the start pose stays matched.
		int rand = Random.Range (Bass3Define.AdjustNumber00, 9);

		//プレイヤー
		Singleton<GameManager>.Instance.TournamentInitPos = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo (crs).initPosition[rand];
		Singleton<GameManager>.Instance.TournamentInitRotation = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo (crs).initRotation [rand];



		//日数
		int times = Singleton<NCMBEventManager>.Instance.EventCourseDay;

		// The day is offset by mIndex in the same way as in the first phase. Its cycle position
		// becomes the analytics action, for example "Tournament 3".
		int breakDay = times + mIndex;

		//曜日
		int week = breakDay % Bass3Define.TournamentNum;

		//週
		int everyWeek = breakDay / Bass3Define.TournamentNum;

		string GAC;

		GAC = "Tournament " + week.ToString ();

		GoogleAnalyticsV3.instance.LogEvent("TOURNAMENT", GAC, "Label", Bass3Define.AdjustNumber00);


		//次ゲームシーンに移行
		Singleton<GameManager>.Instance.LoadGameTournamentScene();

		// The profile call follows the scene load request.
		Singleton<NCMBEventManager>.Instance.SetProfileData (false);
	}

	/// <summary>
	/// The network is checked first. If it fails, only the error window appears and neither the
	/// settings nor the purchase GUI opens.
	/// </summary>
	private void OpenSettingGUI()
	{
		//ネットワーク接続エラーチェック
		if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
		{
			//接続エラーの可能性が高いため、接続エラーウィンドウ
			Singleton<NCMBEventManager>.Instance.ErrorCheck();

			return;
		}


		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_SettingGUI.SetActive(true);
		m_ItemPurchaseGUI.SetActive(true);
		// This screen is hidden while settings are open.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 大会GUIを閉じるメソッド
	/// </summary>
	private void closeTournamentGUI()
	{
		// Restores the main menu. Then, unless the skip flag or the no-ad flag is set, it shows an
		// interstitial if one is loaded, or otherwise a rectangle ad.
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		m_MainMenuGUI.SetActive(true);
		m_TournamentGUI.SetActive(false);
		gameObject.SetActive(false);

		if (!Singleton<GameGUIManager>.Instance.InterstitialSkip)
		{
			if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
				if(AdMobInterstitialManager.Instance.IsLoaded)
				{
					// Either path requests the next ad and increments InterstitialCounter, so the
					// counter counts every attempt, not just shown interstitials.
					AdMobInterstitialManager.Instance.SetNextRequest ();
					AdMobInterstitialManager.Instance.show (false);
					Singleton<GameGUIManager>.Instance.InterstitialCounter++;
				}
				else
				{
					AdMobInterstitialManager.Instance.SetNextRequest ();
					TormeToRectangle.Instance.Display ();
					Singleton<GameGUIManager>.Instance.InterstitialCounter++;
				}
			}
		}
	}

	/// <summary>
	/// 大会チャレンジ確認画面
	/// </summary>
	private void openRewardConfirmationGUI()
	{
		// Only shows the confirmation object. Whatever happens next is handled by that object.
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_RewardConfirmationGUI.SetActive(true);
	}

	/// <summary>
	/// ランキングを開くメソッド
	/// </summary>
	private void openRanking()
	{
		//SE再生
		Singleton<SoundManager>.Instance.PlaySE("seButton");

		//ネットワーク接続エラーチェック
		if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
		{
			//接続エラーウィンドウ
			Singleton<NCMBEventManager>.Instance.ErrorCheck();

			return;
		}

		// The sound plays before the network check, so it still plays when the error window
		// appears. The ranking GUI is chosen by condition type and opened for mIndexNum.
		switch(Singleton<GameManager>.Instance.GetTournamentData.condition)
		{
			//総匹数条件の場合
			case GameManager.TournamentConditionType.FishNum:

			m_FishNumRanking.OpenTournamentRankingFishNum(TournamentRankingFishNumGUI.OpenType.PauseState,mIndexNum);

			break;




			//総重量条件の場合
			case GameManager.TournamentConditionType.TotalWeight:

			m_TotalWeightRanking.OpenTournamentRankingTotalWeight(TournamentRankingTotalWeightGUI.OpenType.PauseState,mIndexNum);

			break;





			//最大魚長条件の場合
			case GameManager.TournamentConditionType.MaxLength:

			m_MaxLengthRanking.OpenTournamentRankingMaxLength(TournamentRankingMaxLengthGUI.OpenType.PauseState, mIndexNum);

			break;

		}


		// OpenRectangleFlag is cleared only after a ranking opens, because the network error path
		// returns earlier.
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
	}
}
