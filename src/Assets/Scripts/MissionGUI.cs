/*
 * Fills the mission detail panel from GameManager's current mission data. Each frame, Update
 * rebuilds the condition texts and sprites, then sets the go-fishing lock overlay. Most labels are
 * AutoTextSetters that take resource names built from mission enum values padded to two digits.
 * MissionInfoUpdate runs the same two passes at once, after refreshing the current course's
 * RotationGUI. OpenMissionOpenWindow and CloseWindow switch the filter, frame and text as one
 * group, together with GameManager.OpenMissionWindowFlag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionGUI : MonoBehaviour
{
	/// <summary>
	/// Assigned from outside through CurrentRotationGUI; ReturnStageSelect hides it if it is set.
	/// </summary>
	private GameObject m_CurrentRotationGUI;

	private bool mIsPressStartButton;
	public GameObject CurrentRotationGUI
	{
		get { return m_CurrentRotationGUI; }
		set { m_CurrentRotationGUI = value; }
	}

	public bool IsPressStartButton
	{
		get { return mIsPressStartButton; }
	}

	[SerializeField]
	private GameObject m_MissionStageSelectGUI;

	[SerializeField]
	private AutoTextSetter m_TimeZoneText;

	[SerializeField]
	private AutoTextSetter m_SeasonText;

	[SerializeField]
	private AutoTextSetter m_WeatherText;

	[SerializeField]
	private AutoTextSetter m_WaterTemperatureText;

	[SerializeField]
	private AutoTextSetter m_MissionContents;

	[SerializeField]
	private AutoTextSetter m_LimitLureText;

	[SerializeField]
	private Text m_StartTimeText;

	[SerializeField]
	private Text m_EndTimeText;

	[SerializeField]
	private Text m_CastingLimitText;

	[SerializeField]
	private GameObject m_LockGoFishingGUI;

	[SerializeField]
	private GameObject m_SettingGUI;

	[SerializeField]
	private GameObject m_ItemPurchaseGUI;

	[SerializeField]
	private GameObject m_3DRotationGUI;

	[SerializeField]
	private tk2dSprite mLureTypeFrame;

	[SerializeField]
	private tk2dSprite mCastNumFrame;

	[SerializeField]
	private Text mKeeperSizeText;

	[SerializeField]
	private tk2dSprite mSelectStageName;

	[SerializeField]
	private GameObject mMissionOpenFrame = null;
	[SerializeField]
	private Text mMissionOpenText = null;
	[SerializeField]
	private GameObject mFilter  = null;

	[SerializeField]
	private RotationGUI[] m_RotationGUI = new RotationGUI[Bass3Define.CourseNum];

	/// <summary>
	/// Sprite name prefixes indexed by course type, so their order must match the course enum;
	/// MissionTextUpdate appends "jp" or "en" to them.
	/// </summary>
	private string[] mSelectStageFileName = new string[] {
		"menu_field_thunder_",
		"menu_field_circle_",
		"menu_field_north_",
		"menu_field_lake_",
		"menu_field_south_",
		"menu_field_red_"
		
	};

	/// <summary>
	/// Both passes run every frame, so the panel follows changes in GameManager without being told
	/// about them.
	/// </summary>
	void Update()
	{
		MissionTextUpdate();

		MissionGUIUpdate();
	}

	void MissionGUIUpdate()
	{
		// Mission 0 never shows the lock. Other missions show it unless isCourseRelease returns
		// true for the current course and mission.
		if( Singleton<GameManager>.Instance.MissionNum != 0 )
		{
			if( Singleton<GameManager>.Instance.isCourseRelease(
				Singleton<GameManager>.Instance.getCourseType(),
				Singleton<GameManager>.Instance.MissionNum) == true )
			{
				m_LockGoFishingGUI.gameObject.SetActive(false);
			}
			else
			{
				m_LockGoFishingGUI.gameObject.SetActive(true);
			}
		}
		else
		{
			m_LockGoFishingGUI.gameObject.SetActive(false);
		}

		// Runs after the release check, so this debug flag hides the lock whatever that check
		// decided.
		if( Singleton<DebugManager>.Instance.DebugParams.IsNotDrawLockIconFlag )
		{
			m_LockGoFishingGUI.gameObject.SetActive(false);
		}
	}

	void MissionTextUpdate()
	{
		// Each resource name ends with the enum value as two digits, e.g. a season value of 3
		// gives "mission/season_03".
		m_TimeZoneText.setTextFileName(
			"mission/time_zone_" +
			((int)Singleton<GameManager>.Instance.GetMissionInformation.time).ToString("D2"));

		m_SeasonText.setTextFileName(
			"mission/season_" +
			((int)Singleton<GameManager>.Instance.GetMissionInformation.season).ToString("D2"));
		
		m_WeatherText.setTextFileName(
			"mission/weather_" +
			((int)Singleton<GameManager>.Instance.GetMissionInformation.weather).ToString("D2"));

		m_WaterTemperatureText.setTextFileName(
			"mission/water_temperature_" +
			((int)Singleton<GameManager>.Instance.GetMissionInformation.waterTemperature).ToString("D2"));

		int startTimeHour = Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour;
		int startTimeMinute = Singleton<GameManager>.Instance.GetMissionInformation.startTimeMinute;
		int endTimeHour = Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
		int endTimeMinute = Singleton<GameManager>.Instance.GetMissionInformation.endTimeMinute;

		// Hours have no padding and minutes have two digits, so 7 and 5 show as "7:05".
		m_StartTimeText.text = startTimeHour.ToString("D") + ":" + startTimeMinute.ToString("D2");
		m_EndTimeText.text = endTimeHour.ToString("D") + ":" + endTimeMinute.ToString("D2");

		string stageName = Bass3Define.StageNameTbl[(int)Singleton<GameManager>.Instance.getCourseType()];
		int missionNum = Singleton<GameManager>.Instance.MissionNum;
		
		// ChangeText is appended only when CheckLanguage is false and the language is not
		// Japanese. Every other case uses the base name, e.g. mission 2 gives stageName +
		// "_mission_02".
		if(Singleton<GameManager>.Instance.CheckLanguage() == false)
		{
			if(LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
			{
				m_MissionContents.setTextFileName(
					"mission/" +
					stageName + "_mission_" +
					missionNum.ToString("D2") +
					Bass3Define.ChangeText);
			}
			else
			{
				m_MissionContents.setTextFileName(
					"mission/" +
					stageName + "_mission_" +
					missionNum.ToString("D2"));
			}
		}
		else
		{
			m_MissionContents.setTextFileName(
				"mission/" +
				stageName + "_mission_" +
				missionNum.ToString("D2"));
		}
		
		m_LimitLureText.setTextFileName(
			"mission/lure_limit_" +
			((int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction).ToString("D2"));

		// With no lure restriction (ALL), both the lure label and its frame are hidden.
		if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL )
		{
			m_LimitLureText.gameObject.SetActive(false);
			mLureTypeFrame.gameObject.SetActive(false);
		}
		else
		{
			m_LimitLureText.gameObject.SetActive(true);
			mLureTypeFrame.gameObject.SetActive(true);
		}

		// The casting count is shown only when castingRestriction is zero or more and the lure
		// restriction is ALL. A negative value hides it, even though "Unlimited" is still
		// assigned. The two language branches differ only in the suffix, e.g. 10 gives "10 cast"
		// in English.
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction < 0 )
			{
				m_CastingLimitText.text = "Unlimited";
				m_CastingLimitText.gameObject.SetActive(false);
				mCastNumFrame.gameObject.SetActive(false);
			}
			else if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL )
			{
				m_CastingLimitText.text = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction.ToString() +　"回まで";
				m_CastingLimitText.gameObject.SetActive(true);
				mCastNumFrame.gameObject.SetActive(true);
			}
			else
			{
				m_CastingLimitText.gameObject.SetActive(false);
				mCastNumFrame.gameObject.SetActive(false);
			}
		}
		else
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction < 0 )
			{
				m_CastingLimitText.text = "Unlimited";
				m_CastingLimitText.gameObject.SetActive(false);
				mCastNumFrame.gameObject.SetActive(false);
			}
			else if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL )
			{
				m_CastingLimitText.text = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction.ToString() +　" cast";
				m_CastingLimitText.gameObject.SetActive(true);
				mCastNumFrame.gameObject.SetActive(true);
			}
			else
			{
				m_CastingLimitText.gameObject.SetActive(false);
				mCastNumFrame.gameObject.SetActive(false);
			}
		}

			// When CheckLanguage is false, the size comes from KeeperSize_cm with a cm suffix, and
			// Japanese adds extra wording. Otherwise DrawKeeperSize_in is used with "in.". A size
			// of zero or less shows "All", or its Japanese text.
			if(Singleton<GameManager>.Instance.CheckLanguage() == false)
			{
				float size = Singleton<GameManager>.Instance.GetMissionInformation.KeeperSize_cm;
				
				if( size > 0.0f )
				{
					if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
					{
						mKeeperSizeText.text = size.ToString() + "cm";
					}
					else
					{
						mKeeperSizeText.text = size.ToString() + "cm以上";
					}
				}
				else
				{
					if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
					{
						mKeeperSizeText.text = "All";
					}
					else
					{
						mKeeperSizeText.text = "全て";
					}
				}
			}
			else
			{
				float size = Singleton<GameManager>.Instance.GetMissionInformation.DrawKeeperSize_in;
				
				if( size > 0.0f )
				{
					mKeeperSizeText.text = size.ToString() + "in.";
				}
				else
				{
					mKeeperSizeText.text = "All";
				}
			}

		// e.g. course index 1 in English selects the sprite "menu_field_circle_en".
		int index = (int)Singleton<GameManager>.Instance.getCourseType();

		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
			mSelectStageName.SetSprite(mSelectStageFileName[index] + "jp");
		}
		else
		{
			mSelectStageName.SetSprite(mSelectStageFileName[index] + "en");
		}

		//手前に出したミッションウィンドウに使用（クリアした際にセット）
		if(Singleton<GameManager>.Instance.ClearMissionNum != -1 && Singleton<GameManager>.Instance.IsUpgradeWindowFlag == false)
		{
			// Waits while IsUpgradeWindowFlag is set. Resetting ClearMissionNum to -1 straight
			// after means each clear opens the window only once, even though this runs every
			// frame.
			OpenMissionOpenWindow( Singleton<GameManager>.Instance.ClearMissionNum );
			Singleton<GameManager>.Instance.ClearMissionNum = -1;
		}
	}

	/// <summary>
	/// Hides this panel and the current rotation view, then shows stage select. The null checks let
	/// either reference be unassigned.
	/// </summary>
	void ReturnStageSelect()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");

		this.gameObject.SetActive(false);
		if(m_CurrentRotationGUI)
		{
		m_CurrentRotationGUI.SetActive(false);
		}

		if(m_MissionStageSelectGUI)
		{
		m_MissionStageSelectGUI.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the settings and item purchase panels together, and hides both this panel and the 3D
	/// rotation view.
	/// </summary>
	void OpenSettingGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");

		m_SettingGUI.SetActive(true);
		m_ItemPurchaseGUI.SetActive(true);
		this.gameObject.SetActive(false);
		m_3DRotationGUI.SetActive(false);
	}

	void LoadGameScene()
	{
		
	}

	/// <summary>
	/// Refreshes the current course's RotationGUI first, then runs the two passes Update uses, so
	/// changes appear now rather than next frame.
	/// </summary>
	public void MissionInfoUpdate()
	{
		m_RotationGUI[(int)Singleton<GameManager>.Instance.getCourseType()].MissionInfoUpdate();
		MissionTextUpdate();
		MissionGUIUpdate();
	}

	/// <summary>
	/// The message is a language-specific prefix, then the mission number, then a suffix.
	/// CloseWindow turns the same three objects and the flag back off.
	/// </summary>
	public void OpenMissionOpenWindow( int missionIndex )
	{
		Singleton<GameManager>.Instance.OpenMissionWindowFlag = true;
		mFilter.SetActive( true );
		mMissionOpenFrame.SetActive( true );
		mMissionOpenText.gameObject.SetActive(true);

		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
			mMissionOpenText.text = Bass3Define.MissionOpenText_Jp_00 + missionIndex.ToString() + Bass3Define.MissionOpenText_Jp_01;
		}
		else
		{
			mMissionOpenText.text = Bass3Define.MissionOpenText_En_00 + missionIndex.ToString() + Bass3Define.MissionOpenText_En_01;
		}
	}

	public void CloseWindow()
	{
		Singleton<GameManager>.Instance.OpenMissionWindowFlag = false;
		mFilter.SetActive( false );
		mMissionOpenFrame.SetActive( false );
		mMissionOpenText.gameObject.SetActive(false);
	}
}
