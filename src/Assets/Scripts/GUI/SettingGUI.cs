/*
 * Runs the pre-fishing setup screen, showing the coin count and three equipment categories while a
 * boat and the player model are posed in front of the camera. OnEnable clears the saved scroll
 * positions, shows the boat, hides NPCs, picks a title sprite from GameManager.GameStatus and
 * moves the cameras, boat and player to the current course's row of the transform table. Update
 * then refreshes the coin text, the category icons and two buttons every frame. Switching
 * categories saves the scroll position of the category being left in GameManager and swaps between
 * the main and boat cameras. Leaving restores the stage camera, the boat and the player pose and
 * resets the field of view, while PressFishingGo starts the session for the current game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingGUI : MonoBehaviour
{
    [SerializeField]
    Text                m_CoinNumText = null;

    [SerializeField]
    GameObject[]        m_CategoryGUI = null;

    [SerializeField]
    GameObject          m_3DRotationGUI = null;

    [SerializeField]
    GameObject          m_MissionGUI = null;

    [SerializeField]
    GameObject          m_ConditionSelectGUI = null;

	[SerializeField]
	TournamentGUI		m_TournamentGUI = null;

	[SerializeField]
	GameObject			m_MissionTitleSprite = null;

	[SerializeField]
	GameObject			m_FreeTitleSprite = null;

	[SerializeField]
	GameObject			m_TournamentTitleSprite = null;

    [SerializeField]
    tk2dSprite[]        m_CategoryIcon = null;

    [SerializeField]
    SettingMenuTransTbl m_SettingMenuTransTbl = null;    // ショップメニュー移動テーブル

    [SerializeField]
    GameObject          m_MainCamera = null;

    [SerializeField]
    Camera 				m_Main3DCamera = null;

    [SerializeField]
    Camera 				m_Boat3DCamera = null;

    [SerializeField]
    GameObject          m_BoatCamera = null;    // ボート視点のカメラ

    [SerializeField]
    GameObject          m_Boat = null;

    [SerializeField]
    GameObject          m_Player = null;

    /// <summary>
    /// Player pose restored by CloseSettingGUI's camera reset; while this screen is open,
    /// per-course values from m_SettingMenuTransTbl are used instead.
    /// </summary>
    readonly Vector3    PlayerLocalPosition = new Vector3(-0.7f, 0, -1.8f);

    readonly Vector3    PlayerLocalEulerAngles = new Vector3(0, 180, 0);

    [SerializeField]
    Transform[]         m_StageBoatTrans = null;  // ボートの位置格納用

    /// <summary>
    /// Indexed by the course type cast to int, so the array order must follow the CourseType enum
    /// order.
    /// </summary>
    [SerializeField]
    Transform[]         m_StageCameraTrans = null;  // カメラの位置用

    [SerializeField]
    GameObject[]        m_SettingCategory = null;

    /// <summary>
    /// Open category index, in IconName order: 0 item, 1 boat, 2 lure. Starting at 2 highlights the
    /// lure icon, and CloseSettingGUI resets it to 2.
    /// </summary>
    int                 mSettingCategoryCurrentIndex = 2;

    int                 mSettingCategoryPreIndex;

    CameraType          m_CurrentCameraType;

    [SerializeField]
    BoxCollider         m_LoadeSceneHideBoxCollider = null;

	[SerializeField]
	tk2dSprite			m_PurchaseIcon = null;

	/// <summary>
	/// One scroll bar per category index; OpenShopCategory reads its local Y position to save it.
	/// </summary>
	[SerializeField]
	RectTransform[]	m_ScrollBar = null;

	[Header("コインボーナス")]
	[SerializeField]
	GameObject			m_CoinBonusGUI = null;

	[Header("コインボーナスのボタン")]
	[SerializeField]
	GameObject			m_CoinBonusButton = null;

	[Header("アップグレードのボタン")]
	[SerializeField]
	GameObject			m_UPGradeButton = null;

	int mCurrentIndex = 0;
	int mPreIndex = 0;

	private const int ItemIndex = 0;
	private const int BoatIndex = 1;
	private const int LureIndex = 2;
    
    /// <summary>
    /// Prefixes for the icon sprite names; CategoryIconUpdate appends "on" or "off", so with index
    /// 1 selected icon 1 becomes "button_shop_boat_on". The array needs at least as many entries as
    /// m_CategoryIcon.
    /// </summary>
    readonly string[] IconName =
    {
        "button_shop_item_", 
        "button_shop_boat_",
        "button_shop_lure_"
    };


    //===========================================
    // 初期化
    //===========================================
    void OnEnable()
    {
		// Overwrites the saved scroll Y of each of the three categories with -1, discarding
		// positions that OpenShopCategory saved on an earlier visit.
		for (int i = 0;i < 3;i++)
		{
			Singleton<GameManager>.Instance.SetSettingScrollBarPosY(i,-1);
		}

		// The boat object is shown here and hidden again in OnDisable, so these two calls stay
		// paired.
		Singleton<GameGUIManager>.Instance.getBoatObject().SetActive(true);

		Singleton<NPCManager>.Instance.setNpcVisibleObject(false);

        Singleton<PlayerManager>.Instance.PlayMotion("DemoWaiting");

        SettingGUIUpdate();

        CategoryIconUpdate();

		// All three titles are hidden first, so at most one is visible; a status other than the
		// three listed leaves them all hidden.
		HideTitleSprite();
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			m_MissionTitleSprite.SetActive(true);
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			m_FreeTitleSprite.SetActive(true);
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			m_TournamentTitleSprite.SetActive(true);
		}

        OpenSettingCameraTrans();

        Singleton<BoatManager>.Instance.setBoatTextureChange(Singleton<GameManager>.Instance.PlayerData.getEquipBoat());

		// The purchase icon shows only while GameManager.PurchaseEndFlag is false.
		if (Singleton<GameManager>.Instance.PurchaseEndFlag == false)
		{
			m_PurchaseIcon.gameObject.SetActive(true);
		}
		else
		{
			m_PurchaseIcon.gameObject.SetActive(false);
		}


    }

    // 非表示
    void OnDisable()
    {
        m_MainCamera.SetActive(true);
        m_BoatCamera.SetActive(false);

		Singleton<GameGUIManager>.Instance.getBoatObject().SetActive(false);

		// OnDisable also runs when the object is destroyed, as on scene unload, so NPCManager is
		// used only while IsAlive reports it exists.
		if (Singleton<NPCManager>.IsAlive == true)
		Singleton<NPCManager>.Instance.setNpcVisibleObject(true);
    }


    //===========================================
    // 更新
    //===========================================
    void Update()
    {
        SettingGUIUpdate();

        CategoryIconUpdate();

		// The coin bonus button follows AdmobRewardManager.IsLode every frame, and the upgrade
		// button hides once BuyUpgrade is true.
		m_CoinBonusButton.SetActive(AdmobRewardManager.Instance.IsLode);

		m_UPGradeButton.SetActive(!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade);
    }

    void SettingGUIUpdate()
    {
        m_CoinNumText.text = Singleton<GameManager>.Instance.PlayerData.Money.ToString();
    }


    //===========================================
    // コインを陰って購入ボタンをおした時
    //===========================================
    public void PressCoinPurchaseButton()
    {
    }

    /// <summary>
    /// 釣りに行くボタンを押した時
    /// </summary>
    void PressFishingGo()
    {
        int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;

        int course = day / Bass3Define.EventsMaxNumDays;

        // The remaining whole periods (EventHoldingPeriodCul - period) are turned into hours
        // through OneDay and added to the remaining hours. If period equals EventHoldingPeriodCul,
        // nothing is added and eventHour stays RemainTimeHour.
        int period = day % Bass3Define.EventHoldingPeriod;

        int eventHour = Singleton<NCMBEventManager>.Instance.RemainTimeHour;

        int eventMinute = Singleton<NCMBEventManager>.Instance.RemainTimeMinute;

        int periodoSa = Bass3Define.EventHoldingPeriodCul - period;

        periodoSa *= Bass3Define.OneDay;

        eventHour += periodoSa;

        // True only when the total is exactly 0 hours with at most 30 minutes: 0 h 30 min sets the
        // flag, while 0 h 31 min or 1 h 5 min clears it.
        if (eventHour == 0 && eventMinute <= 30)
        {
            Singleton<GameManager>.Instance.IsGetNiftyTimeFlag = true;
        }
        else
        {
            Singleton<GameManager>.Instance.IsGetNiftyTimeFlag = false;
        }

		// Stays true unless the tournament network check fails, and in that case the hide collider
		// below stays enabled.
		bool isLoadComp = true;

		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			// Mission start records the play, saves, remembers the course as the previous one and
			// resets the ranking, all before LoadDemoScene.
			Singleton<GameManager>.Instance.ClearMissionNum = -1;
			Singleton<GameManager>.Instance.setOncePlay(Singleton<GameManager>.Instance.getCourseType(), Singleton<GameManager>.Instance.MissionNum);
			Singleton<GameManager>.Instance.Save();
			Singleton<GameManager>.Instance.setPreCourseType(Singleton<GameManager>.Instance.getCourseType());
            Singleton<GameManager>.Instance.InitRanking();

            // The analytics label is a course code, " Lv" and the 1-based mission number:
            // CircleLake with MissionNum 2 gives "CL Lv3". A course missing from the switch gives
            // just " Lv3".
            string gaName = string.Empty;

            //--ゲーム開始(MISSION)--
            switch (Singleton<GameManager>.Instance.getCourseType())
            {
                case GameManager.CourseType.ThunderLake:
                    gaName += "TL";

                    break;
                case GameManager.CourseType.CircleLake:
                    gaName += "CL";

                    break;
                case GameManager.CourseType.NorthWetland:
                    gaName += "NW";
                    
                    break;
                case GameManager.CourseType.LakeAcer:
                    gaName += "LA";

                    break;
                case GameManager.CourseType.SouthWetland:
                    gaName += "SW";

                    break;
                case GameManager.CourseType.RedRiver:
                    gaName += "RR";
                    
                    break;
            }
            gaName += " Lv";

            gaName += (Singleton<GameManager>.Instance.MissionNum + 1).ToString();
            GoogleAnalyticsV3.instance.LogEvent("MISSION", gaName, "Label", 0);
            Singleton<GameManager>.Instance.LoadDemoScene();
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			switch (Singleton<GameManager>.Instance.getCourseType())
			{
			case GameManager.CourseType.ThunderLake:
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", "Thunder Lake", "Label", 0);
				break;
			case GameManager.CourseType.CircleLake:
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", "Circle Lake", "Label", 0);
				break;
			case GameManager.CourseType.NorthWetland:
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", "North Wetland", "Label", 0);
				break;
			case GameManager.CourseType.LakeAcer:
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", "Lake Acer", "Label", 0);
				break;
			case GameManager.CourseType.SouthWetland:
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", "South Wetland", "Label", 0);
				break;
			case GameManager.CourseType.RedRiver:
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", "Red River", "Label", 0);
				break;
			}
			Singleton<GameManager>.Instance.LoadDemoScene();
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			// The join flag is written before the network check, so it is set even when the check
			// fails and no load follows.
			Singleton<GameManager>.Instance.setTournamentJoinFlag(Singleton<GameManager>.Instance.GetTournamentNum,1);

			if (Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() == false)
			{
				Singleton<NCMBEventManager>.Instance.ErrorCheck();
				isLoadComp = false;
			}
			else
			m_TournamentGUI.GoFishingPress();
		}

		Singleton<SoundManager>.Instance.PlaySE("seButton");

		// The hide collider is disabled only when a load was started.
		if (isLoadComp)
		m_LoadeSceneHideBoxCollider.enabled = false;
    }

    /// <summary>
    /// 設定ボタンを押した時
    /// </summary>
    void CloseSettingGUI()
    {
        // Deactivating here calls OnDisable at once, which reactivates the main camera, hides the
        // boat and shows NPCs before the lines below run.
        gameObject.SetActive(false);


        // Hides every category panel so the next visit opens with none left over.
        for (int i = 0; i < m_CategoryGUI.Length; i++)
        {
            m_CategoryGUI[i].SetActive(false);
        }

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission) // ミッション釣り
        {
            m_3DRotationGUI.SetActive(true);
            m_MissionGUI.SetActive(true);
        }
        else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) // フリーフィッシング
        {
            m_ConditionSelectGUI.SetActive(true);
        }
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) // トーナメント
		{
			m_TournamentGUI.gameObject.SetActive(true);
		}

        // SettingViewNum is kept in step with the reset index, as OpenShopCategory also does.
        mSettingCategoryCurrentIndex = 2; // 釣り具セレクトが一番最初に開く

        Singleton<GameManager>.Instance.SettingViewNum = mSettingCategoryCurrentIndex; ;

        // Puts the camera, boat and player back before StageChangeCamera applies the camera for
        // the course.
        CloseSettingCameraTrans();
        Singleton<StageParent>.Instance.StageChangeCamera(Singleton<GameManager>.Instance.PlayerData.CourseType);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    /// <summary>
    /// カメラ位置をshopに合わせる
    /// </summary>
    void OpenSettingCameraTrans()
    {
        m_MainCamera.SetActive(true);
        m_BoatCamera.SetActive(false);

        // Every lookup in the table uses the player's course type cast to int as its row.
        m_MainCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalPos; 
        m_MainCamera.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalAngle;

		float screenX = Singleton<AppInfo>.Instance.ResolutionScale.x;
		float screenY = Singleton<AppInfo>.Instance.ResolutionScale.y;

		// Landscape (x > y) uses BoatPos. Portrait uses BoatPos_iPad only when y exceeds x by more
		// than ChangeBoatIpadPos, and smaller differences fall back to BoatPos.
		if (screenX > screenY)
		{
		m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).BoatPos;
		}
		else if (screenY - screenX > Bass3Define.ChangeBoatIpadPos)
		{
		m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).BoatPos_iPad;
		}
		else
		{
		m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).BoatPos;
		}

        m_Boat.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).BoatAngle;

        m_Player.transform.localPosition = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).PlayerLocalPos;
		m_Player.transform.localEulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).PlayerLocalAngle;

        Singleton<PlayerManager>.Instance.Player.startAnimation("DemoWaiting");

		// This field of view stays in effect until CloseSettingCameraTrans sets
		// MainCameraPerspective1 on both cameras.
		m_Main3DCamera.fieldOfView = Bass3Define.MainCameraPerspective2;

		m_Boat3DCamera.fieldOfView = Bass3Define.MainCameraPerspective2;
    }

    /// <summary>
    /// カメラを戻す
    /// </summary>
    void CloseSettingCameraTrans()
    {
        // The stage camera pose comes from m_StageCameraTrans, while the boat goes back to the
        // world origin with zero rotation.
        m_MainCamera.transform.position = m_StageCameraTrans[(int)Singleton<GameManager>.Instance.PlayerData.CourseType].position;
        m_MainCamera.transform.eulerAngles = m_StageCameraTrans[(int)Singleton<GameManager>.Instance.PlayerData.CourseType].eulerAngles;

        // Boat returns to the world origin with no rotation, undoing the table pose set in
        // OpenSettingCameraTrans.
        m_Boat.transform.position = new Vector3(0, 0, 0);
        m_Boat.transform.eulerAngles = new Vector3(0, 0, 0);

        m_Player.transform.localPosition = PlayerLocalPosition;
		m_Player.transform.localEulerAngles = PlayerLocalEulerAngles;

        // Switches the player back from the "DemoWaiting" animation used on this screen to
        // sitting.
        Singleton<PlayerManager>.Instance.Player.startAnimation("boat_sitting");

		m_Main3DCamera.fieldOfView = Bass3Define.MainCameraPerspective1;

		m_Boat3DCamera.fieldOfView = Bass3Define.MainCameraPerspective1;
    }

    void CategoryIconUpdate()
    {
        for (int i = 0; i < m_CategoryIcon.Length; i++)
        {
            // Only the icon whose index equals mSettingCategoryCurrentIndex gets the "on" sprite.
            if (mSettingCategoryCurrentIndex == i)
            {
                m_CategoryIcon[i].SetSprite(IconName[i] + "on");
            }
            else
            {
                m_CategoryIcon[i].SetSprite(IconName[i] + "off");
            }
        }
    }


    //===========================================
    // カテゴリー移動
    //===========================================
	void OpenShopCategory(int openIndex)
	{
		// Saves the scroll Y under the old index before it is overwritten, so each category keeps
		// its own position.
		Singleton<GameManager>.Instance.SetSettingScrollBarPosY(mSettingCategoryCurrentIndex, m_ScrollBar[mSettingCategoryCurrentIndex].transform.localPosition.y);
		
		mSettingCategoryCurrentIndex = openIndex;

        Singleton<GameManager>.Instance.SettingViewNum = mSettingCategoryCurrentIndex;

        // Hides all panels and then shows only openIndex, which must be a valid index into
        // m_SettingCategory and m_ScrollBar.
        for (int i = 0; i < m_SettingCategory.Length; i++)
        {
            m_SettingCategory[i].SetActive(false);
        }

        m_SettingCategory[openIndex].SetActive(true);

        if (openIndex == 0 || openIndex == 2) // ルアーとアイテムは通常カメラ
        {
            // The main camera moves back to CameraNormalPos only when mPreIndex is 1; otherwise it
            // keeps its current position.
            if (mPreIndex == 1) // ひとつ前がボートなら
            {
                m_MainCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalPos;
            }

            m_MainCamera.SetActive(true);
            m_BoatCamera.SetActive(false);
        }
        else if (openIndex == 1) // ボートはボートカメラ
        {
            m_MainCamera.SetActive(false);
            m_BoatCamera.SetActive(true);

			// The boat camera pose is reapplied from the table every time the boat category opens.
			m_BoatCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraBoatPos;
			m_BoatCamera.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraBoatAngle;
        }

        mSettingCategoryPreIndex = mSettingCategoryCurrentIndex;

        // Reapplies the equipped boat's texture after the switch.
        Singleton<BoatManager>.Instance.setBoatTextureChange(Singleton<GameManager>.Instance.PlayerData.getEquipBoat());

		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	void CoinBonusOpen()
	{
		m_CoinBonusGUI.SetActive(true);
	}

	void HideTitleSprite()
	{
		m_MissionTitleSprite.SetActive(false);
		m_FreeTitleSprite.SetActive(false);
		m_TournamentTitleSprite.SetActive(false);
	}

	/// <summary>
	/// These parameterless methods open categories 0, 1 and 2 through OpenShopCategory.
	/// </summary>
	void OpenShopCategory0()
	{
		OpenShopCategory(0);
	}
	
	void OpenShopCategory1()
	{
		OpenShopCategory(1);
	}
	
	void OpenShopCategory2()
	{
		OpenShopCategory(2);
	}
}
