/*
 * Shows a tournament's total-weight ranking as a scrolling list, followed by the player's own rank
 * and weight. Opening requests the ranking and the player's own rank for a course day. Update then
 * waits until the sync connection count is zero before building the rows. Each RankingData value
 * packs a tournament index and a weight in hundredths, split apart with division and modulo by
 * Bass3Define.FishNumIndexSort. Rows are named by build order, and m_CountNum maps ranking index
 * to that name, so OpenProfile and CloseProfile can find a tapped row again. Closing may show a
 * rectangle ad and return through closeRectangle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TournamentRankingTotalWeightGUI : MonoBehaviour
{
	public enum OpenType
	{
		PauseState,
		LandingState
	}

	private bool mIsActiveBoatMoveGUI;

	private TournamentRankingTotalWeightGUI.OpenType mOpenType;

	/// <summary>
	/// Maps a ranking index to the row number in that row's object name. Start fills all 25 slots
	/// with -1, meaning no row was built for that index.
	/// </summary>
	private int[] m_CountNum;

	/// <summary>
	/// Ranking index of the last tapped entry; 25 stands for the player's own profile. Update and
	/// CloseProfile read it after OpenProfile sets it.
	/// </summary>
	private int m_IndexNum;

	[SerializeField]
	private GameObject m_TournamentGUI;

	[SerializeField]
	private ProfileGUI m_ProfileGUI;

	[SerializeField]
	private GameObject m_ScrollViewContent;

	[SerializeField]
	private RectTransform m_ContentRectTrans;

	[SerializeField]
	private Texture[] m_PlayerFaceImage;

	[SerializeField]
	private Texture[] m_RankNumImage;

	[SerializeField]
	private GameObject m_BackButton;

	[SerializeField]
	private GameObject[] m_PlayerRankNum;

	[SerializeField]
	private UnityEngine.UI.Text m_PlayerName;

	[SerializeField]
	private UnityEngine.UI.Text m_PlayerWeight;

	[SerializeField]
	private GameObject mParent;

	[SerializeField]
	private GameObject mTournamentRankingTotalWeight;

	[SerializeField]
	private GameObject mContent;

	[SerializeField]
	private Texture[] m_Line;

	[SerializeField]
	private AutoTextSetter mTournamentName;

	[SerializeField]
	private tk2dSprite mBackRectangle;

	/// <summary>
	/// Pointer position at the last press. OpenProfile compares it with the release position so
	/// that scroll drags do not open profiles.
	/// </summary>
	private Vector3 pushPos;

	/// <summary>
	/// Set once a profile fetch is requested; Update opens the ProfileGUI when no sync connection
	/// remains and then clears it.
	/// </summary>
	private bool mLoadProfileFlag;

	/// <summary>
	/// Course day being shown; dividing it by Bass3Define.TournamentNum gives the tournament index
	/// that rows must match.
	/// </summary>
	private int mEventCourseDay;

	/// <summary>
	/// Content y saved each frame while no back-key window is open, and restored while one is, so
	/// the list does not move under that window.
	/// </summary>
	private float mSaveContentPosY;

	[SerializeField]
	private Texture[] m_PlayerClothesImage;

	[SerializeField]
	private tk2dSprite mPlayerFace;

	[SerializeField]
	private tk2dSprite mPlayerClothes;

	[SerializeField]
	private UnityEngine.UI.Text mWeightUnit;

	/// <summary>
	/// Up to this many ranks, the content keeps the fixed FixHeight; each row beyond five adds
	/// AddHeightValue, which also matches the 60-unit row spacing.
	/// </summary>
	private const int ViewMax = 5;

	private const int ViewScrollMax = 20;

	private const float AddHeightValue = 60f;

	private const float ReferenceWidth = 480f;

	/// <summary>
	/// The first row sits at (ReferenceWidth, ReferenceHeight) before resolution scaling.
	/// </summary>
	private const float ReferenceHeight = -30f;

	private const float FixHeight = 300f;

	/// <summary>
	/// Entries whose decoded weight exceeds WeightMax are skipped; RankMax caps the player's own
	/// rank display.
	/// </summary>
	private const float WeightMax = 99999.99f;

	private const int RankMax = 9999;

	/// <summary>
	/// Set by OpenTournamentRankingTotalWeight; cleared by Update once the ranking requests have
	/// finished.
	/// </summary>
	private bool mLoading;

	private readonly Color BlueColor = new Color(0.5686f, 0.6196f, 0.7647f);

	private void Start()
	{
		this.m_CountNum = new int[25];
		for (int i = 0; i < 25; i++)
		{
			this.m_CountNum[i] = -1;
		}
	}

	private void Update()
	{
		// Both ranking requests from OpenTournamentRankingTotalWeight must finish first. mParent
		// is activated before building because the builder resets the content position only when
		// mParent is active.
		if (this.mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			this.mLoading = false;
			this.mParent.SetActive(true);
			this.TournamentRankingTotalWeightInstantiate();
			this.m_TournamentGUI.SetActive(false);
		}
		if (this.mLoadProfileFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			this.mParent.SetActive(false);
			this.m_ProfileGUI.openOwnProfileGUI(this.m_IndexNum, ProfileGUI.OpenProfileNum.TournamentRankingTotalWeight);
			this.mLoadProfileFlag = false;
		}
		if (Input.GetMouseButtonDown(0))
		{
			this.pushPos = Input.mousePosition;
		}
		if (!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
		{
			// Records the position only while no back-key window is open; while one is open and
			// the list is visible, the saved y is pinned back each frame.
			this.mSaveContentPosY = this.mContent.transform.position.y;
		}
		else if (this.mParent.activeSelf)
		{
			this.mContent.transform.SetPositionY(this.mSaveContentPosY);
		}
	}

	public void OpenTournamentRankingTotalWeight(TournamentRankingTotalWeightGUI.OpenType openType)
	{
		// Only sets up the loading state; the list itself is built later in Update, once the
		// network count reaches zero.
		this.mOpenType = openType;
		this.mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(Singleton<NCMBEventManager>.Instance.EventCourseDay);
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(Singleton<NCMBEventManager>.Instance.EventCourseDay, 2);
		base.gameObject.SetActive(true);
		this.mEventCourseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
	}

	public void OpenTournamentRankingTotalWeight(TournamentRankingTotalWeightGUI.OpenType openType, int day)
	{
		// Same as the other overload, but for an explicit course day instead of the manager's
		// current EventCourseDay.
		this.mOpenType = openType;
		this.mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(day);
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingDataOwnRank(day, 2);
		base.gameObject.SetActive(true);
		this.mEventCourseDay = day;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		// Destroys every row so the next open rebuilds the list from fresh ranking data.
		foreach (object obj in this.m_ScrollViewContent.transform)
		{
			Transform transform = (Transform)obj;
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	private void TournamentRankingTotalWeightInstantiate()
	{
		// Starts as the manager's entry count; it is filtered only when above ViewMax. In the
		// other branch the row loop still skips invalid entries.
		int tournamentRank = Singleton<GameManager>.Instance.TournamentRank;
		if (this.mParent.activeSelf)
		{
			this.mContent.transform.SetLocalPositionY(0f);
		}
		if (tournamentRank <= ViewMax)
		{
			this.m_ContentRectTrans.sizeDelta = new Vector2(0f, FixHeight);
		}
		else
		{
			// Counts entries of the shown tournament whose weight is within WeightMax, then caps
			// the count at 20. At scale 1, 12 valid rows give a height of 300 + 7*60 = 720, and 3
			// valid rows give 300 - 2*60 = 180.
			int validCount = 0;
			for (int i = 0; i < tournamentRank; i++)
			{
				long rankingData = Singleton<GameManager>.Instance.TournamentRanking[i].RankingData;
				// RankingData / FishNumIndexSort gives the tournament index and the remainder
				// gives the weight in hundredths, so a remainder of 12345 reads as 123.45.
				int tournamentIndex = (int)(Singleton<GameManager>.Instance.TournamentRanking[i].RankingData / Bass3Define.FishNumIndexSort);
				int currentTournamentIndex = this.mEventCourseDay / Bass3Define.TournamentNum;
				long weightData = rankingData % Bass3Define.FishNumIndexSort;
				float weight = 0f;
				if (weightData > 0L)
				{
					weight = (float)weightData / 100f;
				}
				if (weight > WeightMax)
				{
					continue;
				}
				if (tournamentIndex != currentTournamentIndex)
				{
					continue;
				}
				validCount++;
			}
			tournamentRank = validCount;
			if (tournamentRank >= ViewScrollMax)
			{
				tournamentRank = ViewScrollMax;
			}
			this.m_ContentRectTrans.sizeDelta = new Vector2(0f, FixHeight * Utility.GetResolutionScale().y + (float)(tournamentRank - 5) * (AddHeightValue * Utility.GetResolutionScale().y));
		}
		float prevWeight = -1f;
		int prevRank = -1;
		int j = 0;
		Vector2 nativeResolution = Singleton<AppInfo>.Instance.NativeResolution;
		int ownRank = -1;
		int rowCount = 0;
		// j walks ranking entries (at most 25) and rowCount counts rows placed; skipped entries
		// advance only j.
		while (rowCount < tournamentRank && j < 25)
		{
			long rowRankingData = Singleton<GameManager>.Instance.TournamentRanking[j].RankingData;
			int rowTournamentIndex = (int)(Singleton<GameManager>.Instance.TournamentRanking[j].RankingData / Bass3Define.FishNumIndexSort);
			int currentIndex = this.mEventCourseDay / Bass3Define.TournamentNum;
			long rowWeightData = rowRankingData % Bass3Define.FishNumIndexSort;
			float rowWeight = 0f;
			if (rowWeightData > 0L)
			{
				rowWeight = (float)rowWeightData / 100f;
			}
			if (rowWeight > WeightMax)
			{
				j++;
			}
			else if (rowTournamentIndex != currentIndex)
			{
				j++;
			}
			else
			{
				int rank = rowCount + 1;
				// A weight equal to the previous row's shares that row's rank, so weights 10.0,
				// 10.0, 8.5 give ranks 1, 1, 3.
				if (prevWeight == rowWeight)
				{
					rank = prevRank;
				}
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/TournamentRankingTotalWeightLog"), Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
				gameObject.name = "TournamentRankingTotalWeightLog" + rowCount.ToString();
				gameObject.transform.parent = this.m_ScrollViewContent.transform;
				Vector2 resolutionScale = Utility.GetResolutionScale();
				// Rows step down 60 units each before scaling; at scale 1, row 2 sits at (480,
				// -150).
				Vector3 localPosition = new Vector3(ReferenceWidth, ReferenceHeight + -60f * (float)rowCount, 0f);
				localPosition.x *= resolutionScale.x;
				localPosition.y *= resolutionScale.y;
				gameObject.transform.localPosition = localPosition;
				gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				// Splits the rank into tens and ones digit textures: 13 gives 1 and 3. For rank 7
				// the tens image is made fully transparent instead.
				int digitBase = 10;
				int tens = rank / digitBase;
				int ones = rank % digitBase;
				if (tens != 0)
				{
					Color color;
					color.r = 1f;
					color.g = 1f;
					color.b = 1f;
					color.a = 1f;
					gameObject.transform.Find("Rank0").GetComponent<RawImage>().color = color;
					gameObject.transform.Find("Rank0").GetComponent<RawImage>().texture = this.m_RankNumImage[tens];
				}
				else
				{
					Color color2;
					color2.r = 0f;
					color2.g = 0f;
					color2.b = 0f;
					color2.a = 0f;
					gameObject.transform.Find("Rank0").GetComponent<RawImage>().color = color2;
				}
				if (tens == 0)
				{
					float x = gameObject.transform.Find("Rank0").transform.localPosition.x;
					float x2 = gameObject.transform.Find("Rank1").transform.localPosition.x;
					// With no tens digit, the ones digit moves 30% of the way toward the tens slot
					// to sit nearer the centre.
					float rankOffset = x - x2;
					gameObject.transform.Find("Rank1").transform.SetLocalPositionX(x2 + rankOffset * 0.3f);
				}
				gameObject.transform.Find("Rank1").GetComponent<RawImage>().texture = this.m_RankNumImage[ones];
				UnityEngine.UI.Text weightText = gameObject.transform.Find("TotalWeight").GetComponent<UnityEngine.UI.Text>();
				UnityEngine.UI.Text nameText = gameObject.transform.Find("Name").GetComponent<UnityEngine.UI.Text>();
				float displayWeight = rowWeight;
				// When CheckLanguage is true, the weight is divided by Bass3Define.OneLbs and the
				// English unit label is used.
				if (Singleton<GameManager>.Instance.CheckLanguage())
				{
					displayWeight /= Bass3Define.OneLbs;
				}
				weightText.text = displayWeight.ToString("f2");
				nameText.text = Singleton<GameManager>.Instance.TournamentRanking[j].PlayerName;
				int avatarFace = Singleton<GameManager>.Instance.TournamentRanking[j].AvatarFace;
				// A face or clothes id outside 0..FaceTypeNum (or ClothesTypeNum) falls back to
				// image 0.
				if (avatarFace < 0 || avatarFace > Bass3Define.FaceTypeNum)
				{
					gameObject.transform.Find("Image").GetComponent<RawImage>().texture = this.m_PlayerFaceImage[0];
				}
				else
				{
					gameObject.transform.Find("Image").GetComponent<RawImage>().texture = this.m_PlayerFaceImage[avatarFace];
				}
				RawImage profileButton = gameObject.transform.Find("ProfileButton").GetComponent<RawImage>();
				// The profile button is shown only for entries that have a profile id.
				if (Singleton<GameManager>.Instance.TournamentRanking[j].ProfileId == null || Singleton<GameManager>.Instance.TournamentRanking[j].ProfileId == string.Empty)
				{
					profileButton.gameObject.SetActive(false);
				}
				else
				{
					profileButton.gameObject.SetActive(true);
				}
				int avatarBody = Singleton<GameManager>.Instance.TournamentRanking[j].AvatarBody;
				if (avatarBody < 0 || avatarBody > Bass3Define.ClothesTypeNum)
				{
					gameObject.transform.Find("ImageClothes").GetComponent<RawImage>().texture = this.m_PlayerClothesImage[0];
				}
				else
				{
					gameObject.transform.Find("ImageClothes").GetComponent<RawImage>().texture = this.m_PlayerClothesImage[avatarBody];
				}
				// The player's entry is found by profile id; its rank, including a shared tie
				// rank, later overrides TournamentPlayerRank.
				if (Singleton<GameManager>.Instance.TournamentRanking[j].ProfileId != null && Singleton<GameManager>.Instance.TournamentRanking[j].ProfileId != string.Empty && Singleton<GameManager>.Instance.TournamentRanking[j].ProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
				{
					ownRank = rank;
				}
				if (Singleton<GameManager>.Instance.CheckLanguage())
				{
					gameObject.transform.Find("TotalWeightUnit").gameObject.GetComponent<UnityEngine.UI.Text>().text = Bass3Define.WeightUnit_en;
				}
				else
				{
					gameObject.transform.Find("TotalWeightUnit").gameObject.GetComponent<UnityEngine.UI.Text>().text = Bass3Define.WeightUnit_jp;
				}
				gameObject.transform.Find("Frame").gameObject.GetComponent<RawImage>().texture = this.m_Line[0];
				gameObject.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = this.mTournamentRankingTotalWeight;
				// Both the frame and the profile button send TouchRanker plus the ranking index j,
				// not the row number; OpenProfile translates that back through m_CountNum.
				gameObject.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + j.ToString();
				gameObject.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = this.mTournamentRankingTotalWeight;
				gameObject.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + j.ToString();
				prevWeight = rowWeight;
				prevRank = rank;
				this.m_CountNum[j] = rowCount;
				rowCount++;
				j++;
			}
		}
		// The player's own score is decoded the same way as the rows.
		long tournamentRankingScore = Singleton<GameManager>.Instance.getTournamentRankingScore(this.mEventCourseDay);
		long ownWeightData = tournamentRankingScore % Bass3Define.FishNumIndexSort;
		float ownWeight = 0f;
		if (ownWeightData > 0L)
		{
			ownWeight = (float)ownWeightData / 100f;
		}
		int playerRank = -1;
		playerRank = Singleton<GameManager>.Instance.TournamentPlayerRank;
		if (ownRank != -1)
		{
			playerRank = ownRank;
		}
		// The unclamped rank is kept so ranks above 9999 can still be detected after clamping.
		int rawPlayerRank = playerRank;
		if (playerRank >= RankMax)
		{
			playerRank = RankMax;
		}
		int remainRank = playerRank;
		// Fills four digit sprites using divisors 1000, 100, 10 and 1, hiding leading zeros; the
		// last digit is always shown. Rank 305 hides slot 0 and shows 3, 0, 5, with all slots at
		// 0.8 scale because the rank is at least 100.
		int divisor = 1000;
		int digit = 0;
		bool showDigit = false;
		float widthScale = nativeResolution.x / Bass3Define.OriginalWidth;
		if (remainRank > 0 && rawPlayerRank <= RankMax)
		{
			for (int k = 0; k < 4; k++)
			{
				if (playerRank >= 100)
				{
					Vector3 vector = new Vector3(0.8f, 0.8f, 0.8f);
					this.m_PlayerRankNum[k].transform.SetLocalScaleX(vector.x);
					this.m_PlayerRankNum[k].transform.SetLocalScaleY(vector.y);
					this.m_PlayerRankNum[k].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[k] * widthScale);
				}
				digit = remainRank / divisor;
				remainRank %= divisor;
				divisor = (int)((float)divisor * 0.1f);
				if (k == 3 && !showDigit)
				{
					showDigit = true;
				}
				if (digit != 0 || showDigit)
				{
					showDigit = true;
					this.m_PlayerRankNum[k].SetActive(true);
					this.m_PlayerRankNum[k].GetComponent<tk2dSprite>().SetSprite("num_b_" + digit.ToString());
				}
				else
				{
					this.m_PlayerRankNum[k].SetActive(false);
				}
			}
		}
		else
		{
			// A rank of zero or less, or one above 9999, hides every digit.
			for (int l = 0; l < 4; l++)
			{
				this.m_PlayerRankNum[l].SetActive(false);
			}
		}
		// Below 100, the two rightmost slots return to full size at the top-rank positions; below
		// 10, the single digit moves to x = -352 scaled.
		if (playerRank < 100)
		{
			Vector3 vector2 = new Vector3(1f, 1f, 1f);
			this.m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * widthScale);
			this.m_PlayerRankNum[2].transform.SetLocalScaleX(vector2.x);
			this.m_PlayerRankNum[2].transform.SetLocalScaleY(vector2.y);
			this.m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * widthScale);
			this.m_PlayerRankNum[3].transform.SetLocalScaleX(vector2.x);
			this.m_PlayerRankNum[3].transform.SetLocalScaleY(vector2.y);
			if (playerRank < 10)
			{
				widthScale = nativeResolution.x / Bass3Define.OriginalWidth;
				this.m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * widthScale);
			}
		}
		int tournamentParticipationIndex = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(Singleton<GameManager>.Instance.GetTournamentNum);
		// If the player did not take part in this tournament, a single minus sign is shown, and
		// playerRank is set to -1 so the weight shows as a dash.
		if (tournamentParticipationIndex != this.mEventCourseDay / Bass3Define.TournamentNum)
		{
			for (int m = 0; m < 4; m++)
			{
				this.m_PlayerRankNum[m].SetActive(false);
			}
			this.m_PlayerRankNum[3].SetActive(true);
			widthScale = nativeResolution.x / Bass3Define.OriginalWidth;
			this.m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * widthScale);
			this.m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			this.m_PlayerRankNum[3].transform.SetLocalScaleX(1f);
			this.m_PlayerRankNum[3].transform.SetLocalScaleY(1f);
			playerRank = -1;
		}
		// Ranks beyond 9999 also show a minus sign, but playerRank stays set, so the weight is
		// still printed.
		if (rawPlayerRank > RankMax)
		{
			Vector3 vector3 = new Vector3(1f, 1f, 1f);
			for (int n = 0; n < 4; n++)
			{
				this.m_PlayerRankNum[n].SetActive(false);
			}
			this.m_PlayerRankNum[3].SetActive(true);
			widthScale = nativeResolution.x / Bass3Define.OriginalWidth;
			this.m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * widthScale);
			this.m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
			this.m_PlayerRankNum[3].transform.SetLocalScaleX(vector3.x);
			this.m_PlayerRankNum[3].transform.SetLocalScaleY(vector3.y);
		}
		this.m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;
		float displayOwnWeight = ownWeight;
		if (Singleton<GameManager>.Instance.CheckLanguage())
		{
			displayOwnWeight /= Bass3Define.OneLbs;
		}
		if (playerRank == -1)
		{
			this.m_PlayerWeight.text = "  -  ";
		}
		else
		{
			this.m_PlayerWeight.text = displayOwnWeight.ToString("f2");
		}
		// Ids are zero-padded, so tournament 7 loads tournament_name_07 and face 5 loads
		// icon_character005.
		this.mTournamentName.setTextFileName("tournament/tournament_name_" + Singleton<GameManager>.Instance.GetTournamentNum.ToString("D2"), 0);
		this.mPlayerFace.SetSprite("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));
		this.mPlayerClothes.SetSprite("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
		if (Singleton<GameManager>.Instance.CheckLanguage())
		{
			this.mWeightUnit.text = Bass3Define.WeightUnit_en;
		}
		else
		{
			this.mWeightUnit.text = Bass3Define.WeightUnit_jp;
		}
	}

	/// <summary>
	/// tk2dButton messages call these by name; indexes 0 to 24 match the messages set on the rows,
	/// and OpenProfile treats 25 as the player's own profile.
	/// </summary>
	public void TouchRanker0()
	{
		this.OpenProfile(0);
	}

	public void TouchRanker1()
	{
		this.OpenProfile(1);
	}

	public void TouchRanker2()
	{
		this.OpenProfile(2);
	}

	public void TouchRanker3()
	{
		this.OpenProfile(3);
	}

	public void TouchRanker4()
	{
		this.OpenProfile(4);
	}

	public void TouchRanker5()
	{
		this.OpenProfile(5);
	}

	public void TouchRanker6()
	{
		this.OpenProfile(6);
	}

	public void TouchRanker7()
	{
		this.OpenProfile(7);
	}

	public void TouchRanker8()
	{
		this.OpenProfile(8);
	}

	public void TouchRanker9()
	{
		this.OpenProfile(9);
	}

	public void TouchRanker10()
	{
		this.OpenProfile(10);
	}

	public void TouchRanker11()
	{
		this.OpenProfile(11);
	}

	public void TouchRanker12()
	{
		this.OpenProfile(12);
	}

	public void TouchRanker13()
	{
		this.OpenProfile(13);
	}

	public void TouchRanker14()
	{
		this.OpenProfile(14);
	}

	public void TouchRanker15()
	{
		this.OpenProfile(15);
	}

	public void TouchRanker16()
	{
		this.OpenProfile(16);
	}

	public void TouchRanker17()
	{
		this.OpenProfile(17);
	}

	public void TouchRanker18()
	{
		this.OpenProfile(18);
	}

	public void TouchRanker19()
	{
		this.OpenProfile(19);
	}

	public void TouchRanker20()
	{
		this.OpenProfile(20);
	}

	public void TouchRanker21()
	{
		this.OpenProfile(21);
	}

	public void TouchRanker22()
	{
		this.OpenProfile(22);
	}

	public void TouchRanker23()
	{
		this.OpenProfile(23);
	}

	public void TouchRanker24()
	{
		this.OpenProfile(24);
	}

	public void TouchRanker25()
	{
		this.OpenProfile(25);
	}

	public void OpenProfile(int index)
	{
		// A vertical drift of 5 pixels or more since the press counts as a scroll, and the tap is
		// ignored.
		if (Mathf.Abs(Input.mousePosition.y - this.pushPos.y) >= 5f)
		{
			return;
		}
		if (index != 25)
		{
			// m_IndexNum is set before the profile check, so an entry without a profile id still
			// changes it, yet returns with no sound and no request.
			this.m_IndexNum = index;
			if (Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId == null || Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId == string.Empty)
			{
				return;
			}
			GameObject gameObject = this.mContent.transform.Find("TournamentRankingTotalWeightLog" + this.m_CountNum[index].ToString()).gameObject;
			// Highlights the tapped row's frame; CloseProfile restores m_Line[0]. The profile
			// opens in Update once the fetch completes.
			gameObject.transform.Find("Frame").transform.GetComponent<RawImage>().texture = this.m_Line[1];
			Singleton<NCMBEventManager>.Instance.GetOwnProfileData(Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId);
			this.mLoadProfileFlag = true;
		}
		else
		{
			// The player's own profile opens at once, with no fetch.
			this.m_IndexNum = index;
			this.mParent.SetActive(false);
			this.m_ProfileGUI.openOwnProfileGUI(index, ProfileGUI.OpenProfileNum.TournamentRankingTotalWeight);
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	public void CloseProfile()
	{
		this.mParent.SetActive(true);
		// Only ranking rows have a frame to restore; index 25 has none.
		if (this.m_IndexNum != 25)
		{
			GameObject gameObject = this.mContent.transform.Find("TournamentRankingTotalWeightLog" + this.m_CountNum[this.m_IndexNum].ToString()).gameObject;
			gameObject.transform.Find("Frame").transform.GetComponent<RawImage>().texture = this.m_Line[0];
		}
	}

	private void CloseTournamentRankingTotalWeight()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		// The ad path runs only when no rectangle is already open, ads are not disabled and the
		// interstitial is not skipped. It then opens the rectangle and asks TormeToRectangle to
		// call closeRectangle by name afterwards. Every other path closes straight away.
		if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay)
		{
			if (!Singleton<GameGUIManager>.Instance.InterstitialSkip)
			{
				Singleton<GameManager>.Instance.OpenRectangleFlag = true;
				Singleton<GameManager>.Instance.OpenRectangle();
				if (!TormeToRectangle.Instance.IsDisplay)
				{
					this.mBackRectangle.gameObject.SetActive(true);
				}
				this.mParent.SetActive(false);
				Singleton<SoundManager>.Instance.PlaySE("seCancel");
				TormeToRectangle.Instance.SetSendObject(base.gameObject, "closeRectangle");
				Singleton<GameGUIManager>.Instance.InterstitialCounter++;
			}
			else
			{
				this.mParent.SetActive(false);
				this.closeRectangle();
			}
		}
		else
		{
			this.mParent.SetActive(false);
			this.closeRectangle();
		}
	}

	private void closeRectangle()
	{
		// Deactivating this object triggers OnDisable, which clears the rows, and the tournament
		// GUI is shown again.
		this.mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		base.gameObject.SetActive(false);
		this.m_TournamentGUI.SetActive(true);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
	}

	private void LoadMainMenu()
	{
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
