/*
 * Shows the ranking list for the current or previous event, plus a summary of the local player's
 * own rank and score. OpenEventRanking or OpenOldEventRanking asks NCMBEventManager for ranking
 * data and sets mLoading. Update waits until no sync requests are pending, then calls
 * EventRankingInstantiate. That method decodes each packed GameManager.EventRanking entry, creates
 * one row per matching entry and fills the player's rank digits and texts. Tapping a row sends a
 * TouchRankerN message that ends in OpenProfile. A tap on another player starts a profile fetch,
 * and Update opens ProfileGUI once the fetch finishes; CloseProfile restores the row highlight.
 */
using UnityEngine;
using NCMB;
using UnityEngine.UI;

public class EventRankingGUI : MonoBehaviour
{
	[SerializeField] GameObject m_EventGUI;
	[SerializeField] GameObject m_OldEventGUI;
	[SerializeField] ProfileGUI m_ProfileGUI;
	[SerializeField] GameObject m_ScrollViewContent;
	[SerializeField] RectTransform m_ContentRectTrans;
	/// <summary>
	/// Face textures indexed by a ranking entry's AvatarFace; index 0 is used when the value is out
	/// of range.
	/// </summary>
	[SerializeField] Texture[] m_PlayerFaceImage;
	/// <summary>
	/// Digit textures indexed 0 to 9, used for the tens and ones digits of each row's rank.
	/// </summary>
	[SerializeField] Texture[] m_RankNumImage;
	[SerializeField] GameObject m_BackButton;
	/// <summary>
	/// Four digit sprites for the player's own rank, from thousands (index 0) to ones (index 3),
	/// each set to a "num_b_" sprite.
	/// </summary>
	[SerializeField] GameObject[] m_PlayerRankNum;
	[SerializeField] Text m_PlayerName;
	[SerializeField] Text m_PlayerNum;
	[SerializeField] Text m_PlayerWeight;
	[SerializeField] GameObject mParent;
	[SerializeField] GameObject mEventRanking;
	[SerializeField] GameObject mContent;
	[SerializeField] Texture[] m_Line;
	/// <summary>
	/// Text setters whose text file names are chosen per event type: event title, first value label
	/// and second value label.
	/// </summary>
	[SerializeField] AutoTextSetter mTournamentName;
	[SerializeField] AutoTextSetter mTextData00;
	[SerializeField] AutoTextSetter mTextData01;

	[SerializeField] Texture[] m_PlayerClothesImage;

	// プレイヤーフェイス画像
	[SerializeField] tk2dSprite mPlayerFace;
	[SerializeField] tk2dSprite mPlayerClothes;



	public enum OpenType
	{
		PauseState,
		LandingState,
	};

	/// <summary>
	/// Maps a GameManager.EventRanking index to the row number of the GameObject built for it, so
	/// "EventRankingLog" + m_CountNum[index] finds that row. Entries stay -1 for entries that got
	/// no row.
	/// </summary>
	private int[] m_CountNum;
	private int m_IndexNum;
	/// <summary>
	/// Screen position at the last mouse-down; OpenProfile compares it with the release position to
	/// tell a tap from a scroll drag.
	/// </summary>
	private Vector3 pushPos;
	/// <summary>
	/// Set while another player's profile is being fetched; Update opens ProfileGUI once no sync
	/// request is pending.
	/// </summary>
	private bool mLoadProfileFlag;
	private int mEventCourseDay;
	/// <summary>
	/// 0 while the current event is shown, 1 for the previous event; it picks the data sources,
	/// shifts the day calculation back one holding period, and decides which event panel to hide
	/// and restore.
	/// </summary>
	private int mCheckNowEvent;
	private int mEventType;
	/// <summary>
	/// Scroll content Y saved each frame while no back-key popup is open, so the list can be pinned
	/// in place while one is shown.
	/// </summary>
	private float mSaveContentPosY;
	/// <summary>
	/// Up to this many rows fit without scrolling; the content then keeps FixHeight.
	/// </summary>
	private const int ViewMax = 5;
	/// <summary>
	/// Upper bound on rows counted for the content height, and on an in-list rank that may replace
	/// the stored own rank.
	/// </summary>
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const float ReferenceWidth = 480.0f;
	private const float ReferenceHeight = -30.0f;
	private const float FixHeight = 300.0f;
	/// <summary>
	/// RankMax caps the own rank for digit splitting; a rank above it is shown as a minus sign.
	/// </summary>
	private const int NunMax = 9999;
	private const float WeightMax = 99999.99f;
	private const int RankMax = 9999;
	/// <summary>
	/// True from an Open call until the ranking request has finished and the list is built.
	/// </summary>
	private bool mLoading;
	private readonly Color BlueColor = new Color(0.5686f, 0.6196f, 0.7647f);

	private void Start()
	{
		// 25 slots, one per GameManager.EventRanking entry read by EventRankingInstantiate, which
		// stops after 25 entries.
		m_CountNum = new int[25];
		for (int ii = 0; ii < 25; ii++)
		{
			m_CountNum[ii] = -1;
		}

		if (mParent.activeSelf)
		{
			mContent.transform.SetPositionY(0.0f);
		}
	}

	/// <summary>
	/// Runs each frame: finishes pending loads by polling the sync request count, records the press
	/// position, and holds the list still while a back-key popup is open.
	/// </summary>
	private void Update()
	{
		// A count of zero means the ranking request started in OpenEventRanking or
		// OpenOldEventRanking has finished, so the data can be read.
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			// ロード終了.
			mLoading = false;

			mParent.SetActive(true);

			// イベントランキング
			EventRankingInstantiate();

			// Hides the event panel this ranking was opened from; CloseEventRanking shows the same
			// panel again.
			if (mCheckNowEvent == 0)
			{
				m_EventGUI.SetActive(false);
			}
			else
			{
				m_OldEventGUI.SetActive(false);
			}
		}

		// Runs after OpenProfile has asked for another player's profile; m_IndexNum still holds
		// that player's entry index.
		if (mLoadProfileFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(m_IndexNum,ProfileGUI.OpenProfileNum.EventRanking);
			mLoadProfileFlag = false;
		}

		// マウスを押した時の座標を取ってくる
		if (Input.GetMouseButtonDown(0))
		{
			pushPos = Input.mousePosition;
		}

		// ポップアップが表示されていないなら、今のコンテンツのポジションを記憶
		if (!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
		{
			// Saving every frame while no popup is open means the value restored below is the
			// position from just before the popup appeared.
			mSaveContentPosY = mContent.transform.position.y;
		}
		// ポップアップが表示されているのなら、記憶しているポジションを使用
		else
		{
			if (mParent.activeSelf)
			{
				mContent.transform.SetPositionY(mSaveContentPosY);
			}
		}
	}

	// イベントランキングパネル起動
	public void OpenEventRanking()
	{
		// Setting mLoading makes Update build the list once the request finishes; the second
		// argument 0 selects the current event.
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetEventRankingData((int)Singleton<GameManager>.Instance.CurrentEvent,0);
		base.gameObject.SetActive(true);

		mCheckNowEvent = 0;
	}

	public void OpenOldEventRanking()
	{
		mLoading = true;
		// Same flow as OpenEventRanking, but for CurrentEventOld with argument 1; mCheckNowEvent =
		// 1 makes the build read the old own data and old rank.
		Singleton<NCMBEventManager>.Instance.GetEventRankingData((int)Singleton<GameManager>.Instance.CurrentEventOld,1);
		base.gameObject.SetActive(true);

		mCheckNowEvent = 1;
	}

	void OnEnable()
	{

	}

	/// <summary>
	/// Removes every row so the next opening rebuilds the list from fresh data instead of stacking
	/// new rows on old ones.
	/// </summary>
	void OnDisable()
	{
		foreach (Transform child in m_ScrollViewContent.transform)
		{
			Destroy(child.gameObject);
		}
	}

    /// <summary>
    /// Builds the list in two passes. The first counts matching entries to size the scroll content,
    /// and the second creates the rows. It then fills the own-rank digits, value texts, event title
    /// and avatar sprites. Each EventRanking RankingData packs a tournament number above 1e12 and
    /// two values below it. For example, a party-event 3,000,150,123,456 gives tournament 3, data00
    /// 15 and data01 123456, which is shown as 1234.56 before unit conversion.
    /// </summary>
    void EventRankingInstantiate()
    {
		int EventLogNum = Singleton<GameManager>.Instance.EventRank;

		// Derives the event type from the event day count. The old event uses a day count one
		// holding period earlier. The holding-period count picks a group, and day /
		// EventsMaxNumDays modulo the group size is added to that group's base index in
		// EventGroupMaxTbl.
		int day = Singleton<NCMBEventManager>.Instance.EventCourseDay - (mCheckNowEvent * Bass3Define.EventHoldingPeriod);
		int eventLogCntMax = day / Bass3Define.EventsMaxNumDays;
		int groupDay = day % Bass3Define.EventHoldingPeriod;
		int eventIndex = day / Bass3Define.EventHoldingPeriod;
		int groupIndex = eventIndex % Bass3Define.EventGroupMax;
		int groupIndexDay = eventLogCntMax % Bass3Define.EventGroupMaxNum[groupIndex];
		int eventTableIndex = Bass3Define.EventGroupMaxTbl[groupIndex];
		int index = eventTableIndex + groupIndexDay;

		mEventType = index;

		// Scrolls the list back to the top before new rows are added.
		if (mParent.activeSelf)
		{
			mContent.transform.SetLocalPositionY(0.0f);
		}

		// イベントが５つ以下なら
		if (EventLogNum <= ViewMax)
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0.0f, FixHeight);
		}
		// イベントが６つ以上なら
		else
		{
			// Counts only entries that would pass the same range and tournament checks as the
			// build loop, so the content height matches the rows actually created.
			int Offset = 0;
			for (int i = 0; i < EventLogNum; i++)
			{
				mEventType = index;

				double RankingData = Singleton<GameManager>.Instance.EventRanking[i].RankingData;
				int TourNamentDate = (int)(Singleton<GameManager>.Instance.EventRanking[i].RankingData / 1e12);


				int eventLogCnt = day / Bass3Define.EventsMaxNumDays;
				double pram = RankingData % 1e12;
				int data00 = 0;
				int data01 = 0;
				switch ((GameManager.EventType)mEventType)
				{
					case GameManager.EventType.MonsterFishParty:
					case GameManager.EventType.BigFishParty:
						// Party events keep data00 above 1e7 and data01 below it; all other listed
						// events split at 1e6, e.g. pram 15,123,456 gives 15 and 123456.
						data00 = (int)(pram / 1e7);
						data01 = (int)(pram % 1e7);
						break;
					case GameManager.EventType.MissionClearChallenge:
					case GameManager.EventType.VSMissionChallenge:
					case GameManager.EventType.MissionEvaluationChallenge:
					case GameManager.EventType.CumulativeNumAnimals:
						// 魚総数
					case GameManager.EventType.BassHunter:
					case GameManager.EventType.LargeMouthBassHunter:
					case GameManager.EventType.PikeHunter:
					case GameManager.EventType.AcquisitionCoinRace:
					case GameManager.EventType.BluegillHunter:
					case GameManager.EventType.CrappieHunter:
					case GameManager.EventType.TilapiaHunter:
					case GameManager.EventType.HereticalDoctrineHunter:
					case GameManager.EventType.BingoSheet:
					case GameManager.EventType.BigFishContest:	// 一匹
					case GameManager.EventType.HeavyFishContest:// 一匹
						data00 = (int)(pram / 1e6);
						data01 = (int)(pram % 1e6);
						break;
				}

				// Entries whose decoded values fall outside the per-event tables are left out of
				// the count.
				if (data00 < 0 || data00 >= Bass3Define.MaxEventData00Tbl[mEventType])
				{
					continue;
				}

				if (data01 < 0 || data01 >= Bass3Define.MaxEventData01Tbl[mEventType])
				{
					continue;
				}

				// 違うならスルー
				if (TourNamentDate != eventLogCnt)
				{
					continue;
				}
				else
				{
					// Only entries from the same tournament cycle as the shown event, day /
					// EventsMaxNumDays, are counted.
					Offset++;
					continue;
				}
			}

			EventLogNum = Offset;

			// 最大で２０行
			if (EventLogNum >= ViewScrollMax)
			{
				EventLogNum = ViewScrollMax;
			}
			// Height grows by 60 scaled units per row beyond five. At scale 1, 12 rows give 300 +
			// 7 × 60 = 720, and the 20-row cap gives 1200.
			m_ContentRectTrans.sizeDelta = new Vector2(
				0.0f,
				FixHeight * Utility.GetResolutionScale().y + (EventLogNum - 5) * (AddHeightValue * Utility.GetResolutionScale().y)
			);
		}

		// Resets the content to the top after its size has changed.
		m_ContentRectTrans.SetLocalPositionY(0.0f);

		int oldData00 = -1;
		int oldData01 = -1;
		int oldRank = -1;

		int days = 0;

		// The player's own packed score for this event type; the old-data accessor is used for the
		// previous event. A value of 0 later marks the player as unrecorded.
		double myEventData = Singleton<GameManager>.Instance.getEventIndexData(mEventType);
		if (mCheckNowEvent == 1)
		{
			myEventData = Singleton<GameManager>.Instance.getEventIndexOldData(mEventType);
		}

		int myRank = -1;

		// i counts rows created, while days walks through the EventRanking entries. Skipped
		// entries advance only days, so one row number can belong to a later entry index.
		for (int i = 0; i < EventLogNum; )
		{

			// No more than 25 entries are read, matching the size of m_CountNum and the
			// TouchRanker0 to TouchRanker24 handlers.
			if (days >= 25)
			{
				break;
			}

			double RankingData = Singleton<GameManager>.Instance.EventRanking[days].RankingData;
			int TourNamentDate = (int)(Singleton<GameManager>.Instance.EventRanking[days].RankingData / 1e12);


			int eventLogCnt = day / Bass3Define.EventsMaxNumDays;
			double pram = RankingData % 1e12;
			int data00 = 0;
			int data01 = 0;
			switch ((GameManager.EventType)mEventType)
			{
				case GameManager.EventType.MonsterFishParty:
				case GameManager.EventType.BigFishParty:
					data00 = (int)(pram / 1e7);
					data01 = (int)(pram % 1e7);
					break;
				case GameManager.EventType.MissionClearChallenge:
				case GameManager.EventType.VSMissionChallenge:
				case GameManager.EventType.MissionEvaluationChallenge:
				case GameManager.EventType.CumulativeNumAnimals:
				// 魚総数
				case GameManager.EventType.BassHunter:
				case GameManager.EventType.LargeMouthBassHunter:
				case GameManager.EventType.PikeHunter:
				case GameManager.EventType.AcquisitionCoinRace:
				case GameManager.EventType.BluegillHunter:
				case GameManager.EventType.CrappieHunter:
				case GameManager.EventType.TilapiaHunter:
				case GameManager.EventType.HereticalDoctrineHunter:
				case GameManager.EventType.BingoSheet:
				case GameManager.EventType.BigFishContest:	// 一匹
				case GameManager.EventType.HeavyFishContest:// 一匹
					data00 = (int)(pram / 1e6);
					data01 = (int)(pram % 1e6);
					break;
			}

			if (data00 < 0 || data00 >= Bass3Define.MaxEventData00Tbl[mEventType])
			{
				days++;
				continue;
			}

			if (data01 < 0 || data01 >= Bass3Define.MaxEventData01Tbl[mEventType])
			{
				days++;
				continue;
			}

			// 違うならスルー
			if (TourNamentDate != eventLogCnt)
			{
				days++;
				continue;
			}
			else
			{
				// Rank is row number + 1, except that an entry with the same two values as the
				// previous row takes that row's rank. Scores (5,100), (5,100), (4,90) give ranks
				// 1, 1, 3.
				int calcCount = i + 1;

				// 同じ値なら場所固定
				if (oldData00 == data00 && oldData01 == data01)
				{
					calcCount = oldRank;
				}

				// Each row is a fresh instance of the EventRankingLog prefab, named by row number
				// so OpenProfile and CloseProfile can find it through m_CountNum.
				GameObject log = (GameObject)Instantiate(Resources.Load("GUI/EventRankingLog"), Vector3.zero, Quaternion.Euler(0, 0, 0));
				log.name = "EventRankingLog" + i.ToString();
				log.transform.parent = m_ScrollViewContent.transform;

				Vector2 Resolution = Utility.GetResolutionScale();

				// Rows sit 60 units apart starting at y = -30, then are scaled by resolution; row
				// 3 at scale 1 is at y = -210.
				Vector3 LogPos = new Vector3(ReferenceWidth, ReferenceHeight + (-60.0f * i), 0.0f);
				LogPos.x *= Resolution.x;
				LogPos.y *= Resolution.y;
				log.transform.localPosition = LogPos;
				log.transform.localRotation = Quaternion.Euler(0, 0, 0);

				///////////////////////////////////////////////////////////////
				int firstCal = 10;                        // 桁前
				// Splits the rank into a tens texture and a ones texture; rank 12 uses images 1
				// and 2.
				int firstPram = calcCount / firstCal;     // 桁前数値
				int nextPram = calcCount % firstCal;      // 桁後数値

				// ２桁以上あるなら
				if (firstPram != 0)
				{
					Color c = new Color();
					c.r = 1.0f;
					c.g = 1.0f;
					c.b = 1.0f;
					c.a = 1.0f;
					log.transform.Find("Rank0").GetComponent<RawImage>().color = c;
					log.transform.Find("Rank0").GetComponent<RawImage>().texture = m_RankNumImage[firstPram];
				}
				else
				{
					Color c = new Color();
					c.r = 0.0f;
					c.g = 0.0f;
					c.b = 0.0f;
					c.a = 0.0f;
					log.transform.Find("Rank0").GetComponent<RawImage>().color = c;
				}

				// For one-digit ranks the tens image is made fully transparent and the ones digit
				// moves 30% of the gap toward it, so the lone digit sits nearer the centre.
				if (firstPram == 0)
				{
					// 最初の桁の座標を取得
					float pram1 = log.transform.Find("Rank0").transform.localPosition.x;
					// 後ろの桁の座標を取得
					float pram2 = log.transform.Find("Rank1").transform.localPosition.x;

					// 前だけ表示されているなら
					float difference = pram1 - pram2;

					// 寄せる
					log.transform.Find("Rank1").transform.SetLocalPositionX(pram2 + (difference * 0.3f));
				}

				log.transform.Find("Rank1").GetComponent<RawImage>().texture = m_RankNumImage[nextPram];

				Text text00 = log.transform.Find("Data00").GetComponent<Text>();
				Text text01 = log.transform.Find("Data01").GetComponent<Text>();
				Text textName = log.transform.Find("Name").GetComponent<Text>();

				text00.text = data00.ToString();
				float data01Temp = (float)data01;

				string weightUnit = string.Empty;
				switch ((GameManager.EventType)mEventType)
				{
					case GameManager.EventType.MonsterFishParty:
					case GameManager.EventType.BigFishParty:
						// Party weights are stored in hundredths, so 123456 becomes 1234.56. When
						// CheckLanguage is true this is divided by OneLbs and the English unit is
						// appended.
						data01Temp = (float)data01 * 0.01f;
						if (Singleton<GameManager>.Instance.CheckLanguage())
						{
							data01Temp /= Bass3Define.OneLbs;
							weightUnit = Bass3Define.WeightUnit_en;
						}
						else
						{
							weightUnit = Bass3Define.WeightUnit_jp;
						}
						text01.text = data01Temp.ToString("f2") + weightUnit;
						break;
					case GameManager.EventType.MissionClearChallenge:
					case GameManager.EventType.VSMissionChallenge:
					case GameManager.EventType.MissionEvaluationChallenge:
					case GameManager.EventType.CumulativeNumAnimals:
					case GameManager.EventType.BassHunter:
					case GameManager.EventType.LargeMouthBassHunter:
					case GameManager.EventType.PikeHunter:
					case GameManager.EventType.AcquisitionCoinRace:
					case GameManager.EventType.BluegillHunter:
					case GameManager.EventType.CrappieHunter:
					case GameManager.EventType.TilapiaHunter:
					case GameManager.EventType.HereticalDoctrineHunter:
					case GameManager.EventType.BingoSheet:
					case GameManager.EventType.BigFishContest:	// 一匹
					case GameManager.EventType.HeavyFishContest:// 一匹
						data01Temp = (float)data01;
						text01.text = data01Temp.ToString();
						break;
				}
				textName.text = Singleton<GameManager>.Instance.EventRanking[days].PlayerName;

				int face = Singleton<GameManager>.Instance.EventRanking[days].AvatarFace;
				// Out-of-range avatar indices fall back to the first face or clothes texture.
				if (face < 0 || face > Bass3Define.FaceTypeNum)
				{
					log.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[0];
				}
				else
				{
					log.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[face];
				}

				int Clothes = Singleton<GameManager>.Instance.EventRanking[days].AvatarClothes;
				if (Clothes < 0 || Clothes > Bass3Define.ClothesTypeNum)
				{
					log.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[0];
				}
				else
				{
					log.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[Clothes];
				}

				// Matching the player's own ProfileId records the rank shown in the list, so the
				// summary can use it.
				if(Singleton<GameManager>.Instance.EventRanking[days].ProfileId	!= null &&
				   Singleton<GameManager>.Instance.EventRanking[days].ProfileId != string.Empty &&
				   Singleton<GameManager>.Instance.EventRanking[days].ProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
				{
					myRank = calcCount;
				}

				log.transform.Find("Frame").gameObject.GetComponent<RawImage>().texture = m_Line[0];
				log.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mEventRanking;
				// The message name carries the entry index (days), not the row number, so the
				// TouchRanker handler reads the matching EventRanking entry.
				log.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + days.ToString();

				log.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mEventRanking;
				log.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + days.ToString();

				// Stored so that the next row can detect a tie with this one.
				oldData00 = data00;
				oldData01 = data01;
				oldRank = calcCount;

				// Links the entry index to its row number for the later profile lookups.
				m_CountNum[days] = i;

				i++;
				days++;
			}
		}

		///////////////////////////////////////////////////////
		// 自分の順位数値を取得
		int MyRank = Singleton<GameManager>.Instance.EventMyRank;
		// Starts from the server-side own rank, the old one for the previous event, then overrides
		// it below.
		if (mCheckNowEvent == 1)
		{
			MyRank = Singleton<GameManager>.Instance.EventMyOldRank;
		}

		// 自分がランキング表示内にいるなら、その順位を使用
		if (myRank != -1 && myRank <= ViewScrollMax)
		{
			// A rank found among the shown rows wins, keeping the summary in line with tie
			// handling in the list.
			MyRank = myRank;
		}

		// 未記録
		if (myEventData == 0)
		{
			// No own score for this event means no rank, whatever the stored rank says.
			MyRank = -1;
		}

		int MyRankTemp = MyRank;

		// Clamping keeps the thousands-to-ones digit split within four digit sprites.
		if(MyRankTemp >= RankMax)
		{
			MyRankTemp = RankMax;
		}

		// Divisor for the current digit: 1000, 100, 10, 1 across the four slots.
		int Keta = 1000;

		int RankNum = 0;

		bool RankSet = false;

		Vector2 NativeSize = Singleton<AppInfo>.Instance.NativeResolution;
		// Scales design-space X positions to the device's native width.
		float ratioX = NativeSize.x / Bass3Define.OriginalWidth;

		if (MyRankTemp > 0 && MyRank <= RankMax)
		{
			for (int i = 0; i < 4; i++)
			{
				// Ranks of 100 or more shrink all four digits to 0.8 and use the RankingNumPosX
				// positions so three or four digits fit.
				if (MyRank >= 100)
				{
					Vector3 Scale = new Vector3(0.8f, 0.8f, 0.8f);
					m_PlayerRankNum[i].transform.SetLocalScaleX(Scale.x);
					m_PlayerRankNum[i].transform.SetLocalScaleY(Scale.y);
					m_PlayerRankNum[i].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[i] * ratioX);
				}

				RankNum = MyRankTemp / Keta;
				MyRankTemp %= Keta;
				Keta = (int)(Keta * 0.1f);

				// The ones slot is always shown, so rank 7 hides slots 0 to 2 and shows only "7".
				if (i == 3 && RankSet == false)
				{
					RankSet = true;
				}

				// Leading zeros are hidden, but once a non-zero digit appears every later digit is
				// shown. Rank 305 shows 3, 0, 5 in slots 1 to 3.
				if (RankNum != 0 || RankSet == true)
				{
					RankSet = true;
					m_PlayerRankNum[i].SetActive(true);
					m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + RankNum.ToString());
				}
				else
				{
					m_PlayerRankNum[i].SetActive(false);
				}
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
		}

		// The player's own value is decoded from the packed data with the same split as the list
		// rows, and each event type gets its own label texts.
		double pramData = myEventData % 1e12;

		int data00Temp = 0;
		float data01TempFloat = 0;
		float myData01Temp = 0;
		string weightUnitTemp = string.Empty;
		switch ((GameManager.EventType)mEventType)
		{
			case GameManager.EventType.MonsterFishParty:
			case GameManager.EventType.BigFishParty:
				// The party weight goes through the same hundredths and pound conversion as the
				// list rows; other event types show data01 as an integer.
				data00Temp = (int)(pramData / 1e7);
				data01TempFloat = (int)(pramData % 1e7) * 0.01f;

				myData01Temp = data01TempFloat;

				weightUnitTemp = Bass3Define.WeightUnit_jp;
				if (Singleton<GameManager>.Instance.CheckLanguage())
				{
					myData01Temp /= Bass3Define.OneLbs;
					weightUnitTemp = Bass3Define.WeightUnit_en;
				}

				m_PlayerWeight.text = myData01Temp.ToString("f2");
				m_PlayerWeight.text += weightUnitTemp;

				mTextData00.setTextFileName("common/num", 0);
				mTextData01.setTextFileName("common/max_weight", 0);
				break;
			case GameManager.EventType.MissionClearChallenge:
				data00Temp = (int)(pramData / 1e6);
				data01TempFloat = (int)(pramData % 1e6);
				m_PlayerWeight.text = data01TempFloat.ToString();

				mTextData00.setTextFileName("event/event_ranking_mission_clear_num", 0);
				mTextData01.setTextFileName("event/event_ranking_fishing_point", 0);
				break;
			case GameManager.EventType.VSMissionChallenge:
				data00Temp = (int)(pramData / 1e6);
				data01TempFloat = (int)(pramData % 1e6);
				m_PlayerWeight.text = data01TempFloat.ToString();

				mTextData00.setTextFileName("event/event_ranking_vs_mission_clear", 0);
				mTextData01.setTextFileName("event/event_ranking_fishing_point", 0);
				break;
			case GameManager.EventType.MissionEvaluationChallenge:
				data00Temp = (int)(pramData / 1e6);
				data01TempFloat = (int)(pramData % 1e6);
				m_PlayerWeight.text = data01TempFloat.ToString();

				mTextData00.setTextFileName("event/event_ranking_mission_value", 0);
				mTextData01.setTextFileName("event/event_ranking_fishing_point", 0);
				break;
			case GameManager.EventType.AcquisitionCoinRace:
				data00Temp = (int)(pramData / 1e6);
				data01TempFloat = (int)(pramData % 1e6);
				m_PlayerWeight.text = data01TempFloat.ToString();

				mTextData00.setTextFileName("event/event_ranking_coin", 0);
				mTextData01.setTextFileName("event/event_ranking_fishing_point", 0);
				break;
			case GameManager.EventType.BingoSheet:
				data00Temp = (int)(pramData / 1e6);
				data01TempFloat = (int)(pramData % 1e6);
				m_PlayerWeight.text = data01TempFloat.ToString();

				mTextData00.setTextFileName("event/event_ranking_bingo_num", 0);
				mTextData01.setTextFileName("event/event_ranking_fishing_point", 0);
				break;
			// 魚総数
			case GameManager.EventType.CumulativeNumAnimals:
			case GameManager.EventType.BassHunter:
			case GameManager.EventType.LargeMouthBassHunter:
			case GameManager.EventType.PikeHunter:
			case GameManager.EventType.BluegillHunter:
			case GameManager.EventType.CrappieHunter:
			case GameManager.EventType.TilapiaHunter:
			case GameManager.EventType.HereticalDoctrineHunter:
			case GameManager.EventType.BigFishContest:	// 一匹
			case GameManager.EventType.HeavyFishContest:// 一匹
				data00Temp = (int)(pramData / 1e6);
				data01TempFloat = (int)(pramData % 1e6);
				m_PlayerWeight.text = data01TempFloat.ToString();

				mTextData00.setTextFileName("common/num", 0);
				mTextData01.setTextFileName("event/event_ranking_fishing_point", 0);
				break;
		}

		// Ranks under 100 put slots 2 and 3 back at full scale on the two-digit TopRankingNumPosX
		// positions; -1 also passes here and is reset by the unrecorded branch below.
		if (MyRank < 100)
		{
			Vector3 Scale = new Vector3(1.0f, 1.0f, 1.0f);
			m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * ratioX);
			m_PlayerRankNum[2].transform.SetLocalScaleX(Scale.x);
			m_PlayerRankNum[2].transform.SetLocalScaleY(Scale.y);

			m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * ratioX);
			m_PlayerRankNum[3].transform.SetLocalScaleX(Scale.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(Scale.y);

			// A single digit is moved 30% of the gap toward slot 2, measured in world positions.
			if (MyRank < 10)
			{
				// 最初の桁の座標を取得
				float pram1 = m_PlayerRankNum[2].transform.position.x;
				// 後ろの桁の座標を取得
				float pram2 = m_PlayerRankNum[3].transform.position.x;

				// 前だけ表示されているなら
				float difference = pram1 - pram2;

				// 寄せる
				m_PlayerRankNum[3].transform.SetLocalPositionX(pram2 + (difference * 0.3f));
			}
		}

		// 未記録
		int rewardFlag = Singleton<GameManager>.Instance.getEventRewardFlag(mEventType);
		// An unrecorded player, or a zero second value, hides every digit and shows one minus
		// sprite in slot 3 at a fixed scaled X.
		if (MyRank == -1 || data01TempFloat == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
			m_PlayerRankNum[3].SetActive(true);

			float pram1 = m_PlayerRankNum[2].transform.position.x;
			// 後ろの桁の座標を取得
			float pram2 = m_PlayerRankNum[3].transform.position.x;

			// 前だけ表示されているなら
			float difference = pram1 - pram2;

			// 寄せる
			ratioX = NativeSize.x / Bass3Define.OriginalWidth;
			// The one-digit branch below places slot 3 at this same X, so a one-digit rank and the
			// minus sign share a position.
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * ratioX);
			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(1.0f);
			m_PlayerRankNum[3].transform.SetLocalScaleY(1.0f);
		}
		else if (MyRank < 10)
		{
			ratioX = NativeSize.x / Bass3Define.OriginalWidth;
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * ratioX);
			m_PlayerRankNum[3].transform.SetLocalScaleX(1.0f);
			m_PlayerRankNum[3].transform.SetLocalScaleY(1.0f);
		}

		// Ranks beyond RankMax also display as a single minus sign.
		if (MyRank > RankMax)
		{
			Vector3 Scale = new Vector3(1.0f, 1.0f, 1.0f);
			for (int i = 0; i < 4; i++)
			{
				m_PlayerRankNum[i].SetActive(false);
			}
			m_PlayerRankNum[3].SetActive(true);
			
			// 最初の桁の座標を取得
			float pram1 = m_PlayerRankNum[2].transform.position.x;
			// 後ろの桁の座標を取得
			float pram2 = m_PlayerRankNum[3].transform.position.x;

			// 前だけ表示されているなら
			float difference = pram1 - pram2;

			// 寄せる
			ratioX = NativeSize.x / Bass3Define.OriginalWidth;
			m_PlayerRankNum[3].transform.SetLocalPositionX(-352.0f * ratioX);
			m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			m_PlayerRankNum[3].transform.SetLocalScaleX(Scale.x);
			m_PlayerRankNum[3].transform.SetLocalScaleY(Scale.y);
		}

		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;

		// Number and value texts read "-" in the same unrecorded cases that show the minus rank.
		if (MyRank == -1 || data01TempFloat == 0)
		{
			m_PlayerNum.text = "-";
		}
		else
		{
			m_PlayerNum.text = data00Temp.ToString();
		}

		if (MyRank == -1 || data01TempFloat == 0)
		{
			m_PlayerWeight.text = "-";
		}

		// Event title file names use the event type as two digits, e.g. type 7 gives
		// "event/event_name_07".
		mTournamentName.setTextFileName("event/event_name_" + mEventType.ToString("D2"), 0);
		mPlayerFace.SetSprite("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
	}

	/// <summary>
	/// Message targets for the row buttons; each passes its EventRanking entry index on to
	/// OpenProfile.
	/// </summary>
	public void TouchRanker0()
	{
		OpenProfile(0);
	}

	public void TouchRanker1()
	{
		OpenProfile(1);
	}

	public void TouchRanker2()
	{
		OpenProfile(2);
	}

	public void TouchRanker3()
	{
		OpenProfile(3);
	}

	public void TouchRanker4()
	{
		OpenProfile(4);
	}

	public void TouchRanker5()
	{
		OpenProfile(5);
	}

	public void TouchRanker6()
	{
		OpenProfile(6);
	}

	public void TouchRanker7()
	{
		OpenProfile(7);
	}

	public void TouchRanker8()
	{
		OpenProfile(8);
	}

	public void TouchRanker9()
	{
		OpenProfile(9);
	}

	public void TouchRanker10()
	{
		OpenProfile(10);
	}

	public void TouchRanker11()
	{
		OpenProfile(11);
	}

	public void TouchRanker12()
	{
		OpenProfile(12);
	}

	public void TouchRanker13()
	{
		OpenProfile(13);
	}

	public void TouchRanker14()
	{
		OpenProfile(14);
	}

	public void TouchRanker15()
	{
		OpenProfile(15);
	}

	public void TouchRanker16()
	{
		OpenProfile(16);
	}

	public void TouchRanker17()
	{
		OpenProfile(17);
	}

	public void TouchRanker18()
	{
		OpenProfile(18);
	}

	public void TouchRanker19()
	{
		OpenProfile(19);
	}

	public void TouchRanker20()
	{
		OpenProfile(20);
	}

	public void TouchRanker21()
	{
		OpenProfile(21);
	}

	public void TouchRanker22()
	{
		OpenProfile(22);
	}

	public void TouchRanker23()
	{
		OpenProfile(23);
	}

	public void TouchRanker24()
	{
		OpenProfile(24);
	}

	/// <summary>
	/// Index 25 stands for the player's own profile rather than a ranking entry, and OpenProfile
	/// handles it separately.
	/// </summary>
	public void TouchRanker25()
	{
		OpenProfile(25);
	}

	/// <summary>
	/// プロフィールのウィンドウを開く
	/// </summary>
	/// <param name="index">Index.</param>
	public void OpenProfile(int index)
	{
		// A release more than 5 pixels vertically from the press counts as a scroll, not a tap,
		// and opens nothing.
		if(Mathf.Abs(Input.mousePosition.y - pushPos.y) >= 5.0f)
		{
			return;
		}

		// Indices below 25 refer to ranking entries; an entry carrying the player's own ProfileId
		// opens the own profile directly with 25.
		if (index != 25)
		{
			if (Singleton<GameManager>.Instance.EventRanking[index].ProfileId != null &&
				Singleton<GameManager>.Instance.EventRanking[index].ProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
			{
				// 自分
				m_IndexNum = index;
				mParent.SetActive(false);
				m_ProfileGUI.openOwnProfileGUI(25, ProfileGUI.OpenProfileNum.EventRanking);
			}
			else
			{
				// 他人
				m_IndexNum = index;
				// Highlights the tapped row with the second line texture; CloseProfile switches it
				// back.
				GameObject log = (GameObject)mContent.transform.Find("EventRankingLog" + m_CountNum[index].ToString()).gameObject;
				log.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[1];
				// The profile is fetched asynchronously; Update waits for it through
				// mLoadProfileFlag before hiding the list and opening ProfileGUI.
				Singleton<NCMBEventManager>.Instance.GetOwnProfileData(Singleton<GameManager>.Instance.EventRanking[index].ProfileId);
				mLoadProfileFlag = true;
			}
		}
		else
		{
			// 自分
			m_IndexNum = index;
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(index, ProfileGUI.OpenProfileNum.EventRanking);
		}

		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	public void CloseProfile()
	{
		// Shows the list again and removes the highlight from the row that opened another player's
		// profile.
		mParent.SetActive(true);
		// 自分じゃないなら
		if (m_IndexNum != 25)
		{
			GameObject log = (GameObject)mContent.transform.Find("EventRankingLog" + m_CountNum[m_IndexNum].ToString()).gameObject;
			log.transform.Find("Frame").transform.GetComponent<RawImage>().texture = m_Line[0];
		}
	}

	/// <summary>
	/// イベントランキングパネルを閉めます
	/// </summary>
	private void CloseEventRanking()
	{
		// Hides this panel and its list, then shows again whichever event panel Update hid when
		// the list was built.
		base.gameObject.SetActive(false);
		mParent.SetActive(false);

		if (mCheckNowEvent == 0)
		{
			m_EventGUI.SetActive(true);
		}
		else
		{
			m_OldEventGUI.SetActive(true);
		}
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
	}

	/// <summary>
	/// メインメニューに戻る
	/// </summary>
	private void LoadMainMenu()
	{
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
