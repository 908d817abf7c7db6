/*
 * Sets up the shop scene and switches between its category panels, moving the cameras to match. On
 * start it places the stage, main camera, boat, player and sky using the table entry for the
 * player's course. Each category switch saves the scroll position of the panel being left, resets
 * the tried-on face and clothes to what is equipped, and then either shows the boat camera or
 * points the main camera at a normal or face view. Camera motion is a small state machine stepped
 * from Update: a switch sets Init, Init places the boat camera and goes to Move, and Move eases
 * the main camera toward its target for about half a second before reaching End.
 */
using UnityEngine;


using UnityEngine.UI;

public class ShopGUIManager : Singleton<ShopGUIManager> {

    public enum CameraMovePhase
    {
        Wait,
        Init,
        Move,
        End,
    }

    public enum CameraType
    {
        NormalCamera,
        FaceCamera,
    }

    /// <summary>
    /// Slot numbers of the five category panels, matching the indices of m_ShopCategory and
    /// m_ScrollBar.
    /// </summary>
    private const int ItemIndex = 0;
    private const int BoatIndex = 1;
    private const int LureIndex = 2;
    private const int StrengthIndex = 3;
    private const int ClothesIndex = 4;

    //カテゴリー一覧
    [SerializeField]
    GameObject[] m_ShopCategory = null;

    //コイン不足GUI
    [SerializeField]
    GameObject m_CoinShortageGUI = null;

    [SerializeField]
    GameObject m_PurchaseWarningGUI = null;

    [SerializeField]
    GameObject m_MainCamera = null;

    [SerializeField]
    GameObject m_BoatCamera = null;

    [SerializeField]
    GameObject[] m_CourseObject = null;

    [SerializeField]
    GameObject m_Boat = null;

    [SerializeField]
    GameObject m_Player = null;

    [SerializeField]
    SettingMenuTransTbl m_SettingMenuTransTbl = null;    // ショップメニュー移動テーブル

    [SerializeField]
    MeshRenderer m_SkyTexture;

    [SerializeField]
    RectTransform[]  m_ScrollBar = null;

    /// <summary>
    /// Wait until the first category switch, then Init, Move and End; End stays put until the next
    /// switch sets Init again.
    /// </summary>
    CameraMovePhase m_CameraMovePhase = CameraMovePhase.Wait;       //カメラ移動のフェーズ

    CameraType  m_CurrentCameraType = CameraType.NormalCamera;
    CameraType m_PreCameraType = CameraType.NormalCamera;

    /// <summary>
    /// Lerp factor for the Move phase, reset to 0 in Init and raised by 2 per second, so one move
    /// lasts about 0.5 s.
    /// </summary>
    float mCameraMoveDamping;

    int mTryonFace;

    int mTryonClothes;

    readonly Vector3 NormalCameraPos = new Vector3(-62.5f, 1.7f, -0.5f);

    readonly Vector3 FaceCameraPos = new Vector3(-60.7f, 2.2f, -0.9f);
    
    bool mIsCameraMoveCompleate      = true;
    

	/// <summary>
	/// Index of the category currently open; OpenShopCategory saves this slot's scroll bar position
	/// before replacing it.
	/// </summary>
	int mCurrentIndex = 0;
	/// <summary>
	/// Set to the newly opened index at the end of OpenShopCategory, so on the next call it holds
	/// the category being left, which is used to detect leaving the boat view.
	/// </summary>
	int mPreIndex = 0;
    // Use this for initialization
    void Start()
    {
        Singleton<StageParent>.Instance.StageChange(Singleton<GameManager>.Instance.PlayerData.CourseType);

        m_MainCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalPos; 
        m_MainCamera.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalAngle;

		float screenX = Singleton<AppInfo>.Instance.ResolutionScale.x;
		float screenY = Singleton<AppInfo>.Instance.ResolutionScale.y;

		// Picks the boat position by screen shape: wider than tall uses BoatPos, tall by more than
		// ChangeBoatIpadPos uses BoatPos_iPad, and any other tall or square screen falls back to
		// BoatPos.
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

        m_SkyTexture.material.mainTexture =  (Texture)Resources.Load("Texture/Sky/" + Bass3Define.StageNameTbl[(int)Singleton<GameManager>.Instance.PlayerData.CourseType] + "_sky_00");

        Singleton<PlayerManager>.Instance.ChangeDressTexture(false);

        Singleton<PlayerManager>.Instance.PlayMotion("DemoWaiting");

        Singleton<BoatManager>.Instance.setBoatTextureChange(Singleton<GameManager>.Instance.PlayerData.getEquipBoat());

        Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime);

		// The scene opens with slot 2 as the current category, so the first switch stores its
		// scroll position under index 2.
		mCurrentIndex = 2;
    }

    // Update is called once per frame
    void Update()
    {
        MainCameraMoveUpdate();
    }

    void MainCameraMoveUpdate()
    {
        switch (m_CameraMovePhase)
        {
            case CameraMovePhase.Wait:
                break;

            case CameraMovePhase.Init:
                mCameraMoveDamping = 0;

                // The boat camera is snapped into place rather than eased; only the main camera is
                // animated in Move.
                m_BoatCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraBoatPos;
                m_BoatCamera.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraBoatAngle;

                m_CameraMovePhase = CameraMovePhase.Move;
                break;

            case CameraMovePhase.Move:
                if (m_CurrentCameraType == CameraType.NormalCamera)
                {
                    // Each frame lerps from the camera's current position with a growing factor,
                    // so it closes in faster than a straight line; for example at t = 0.5 half the
                    // remaining gap is covered that frame.
                    m_MainCamera.transform.position = Vector3.Lerp(m_MainCamera.transform.position, m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalPos, mCameraMoveDamping);
                }
                else if (m_CurrentCameraType == CameraType.FaceCamera)
                {
                    m_MainCamera.transform.position = Vector3.Lerp(m_MainCamera.transform.position, m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraFacePos, mCameraMoveDamping);
                }

                // Checked before the increment, so the frame where the factor has reached 1 still
                // lerps fully onto the target, and End begins on that frame.
                if (mCameraMoveDamping >= 1.0f)
                {
                    m_CameraMovePhase = CameraMovePhase.End;
                }

                mCameraMoveDamping += 2.0f * Time.deltaTime;
                break;

            case CameraMovePhase.End:
                break;
        }
    }

    /// <summary>
    /// カテゴリーを切り替える
    /// </summary>
    void OpenShopCategory(int openIndex)
    {
		// Discards any try-on from the panel being left, and the dress texture is reset to match.
		ResetTryon();

		Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
		// Must run before mCurrentIndex changes, so the saved Y position belongs to the panel
		// being closed.
		Singleton<GameManager>.Instance.SetShopScrollBarPosY(mCurrentIndex,m_ScrollBar[mCurrentIndex].transform.localPosition.y);
			
        mCurrentIndex = openIndex;

        // Hides every panel and then shows only the chosen one, so only one category is visible at
        // a time.
        for (int i = 0; i < m_ShopCategory.Length; i++)
        {
            m_ShopCategory[i].SetActive(false);
        }

        m_ShopCategory[openIndex].SetActive(true);

        if (openIndex == 0 || openIndex == 2 || openIndex == 4) // アイテム・ルアー・服は通常カメラ
        {
            // The main camera was hidden while the boat panel was open, so it is placed directly
            // at the target instead of sliding back from wherever it last was.
            if (mPreIndex == 1) // ひとつ前がボートなら
            {
                m_MainCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraNormalPos;
            }

            m_MainCamera.SetActive(true);
            m_BoatCamera.SetActive(false);

            m_CurrentCameraType = CameraType.NormalCamera;
        }
        else if (openIndex == 3)//顔は顔カメラ
        {
            if (mPreIndex == 1) // ひとつ前がボートなら
            {
                m_MainCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl((int)Singleton<GameManager>.Instance.PlayerData.CourseType).CameraFacePos;
            }

            m_MainCamera.SetActive(true);
            m_BoatCamera.SetActive(false);

            m_CurrentCameraType = CameraType.FaceCamera;
        }
        else if (openIndex == 1) // ボートはボートカメラ
        {
            // m_CurrentCameraType is left unchanged here, so the Move phase still eases the hidden
            // main camera toward the view of the last non-boat category.
            m_MainCamera.SetActive(false);
            m_BoatCamera.SetActive(true);
        }
        mPreIndex = mCurrentIndex;

        // Starts a new camera move on the next Update, even if one is already running.
        m_CameraMovePhase = CameraMovePhase.Init;

        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    /// <summary>
    /// コイン不足GUIを閉じる
    /// </summary>
    void CloseCoinShortageGUI()
    {
        m_CoinShortageGUI.SetActive(false);

        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    void ClosePurchaseWarningGUI()
    {
        m_PurchaseWarningGUI.SetActive(false);

        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    /// <summary>
    /// 現在のショップカテゴリ取得
    /// </summary>
    public int CurrentShopIndex
    {
        get
        {
            return mCurrentIndex;
        }
    }

    /// <summary>
    /// 試着中の顔と服を装備中のものに戻す
    /// </summary>
    public void ResetTryon()
    {
        mTryonFace = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
        mTryonClothes = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
    }

    /// <summary>
    /// Each of these five wrappers opens a fixed slot by forwarding its number to OpenShopCategory.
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

    void OpenShopCategory3()
    {
        OpenShopCategory(3);
    }

    void OpenShopCategory4()
    {
        OpenShopCategory(4);
    }

    /// <summary>
    /// Face being tried on; ResetTryon sets it back to the equipped face whenever the category
    /// changes.
    /// </summary>
    public int TryonFace
    {
        get
        {
            return mTryonFace;
        }

        set
        {
            mTryonFace = value;
        }
    }

    /// <summary>
    /// Clothes being tried on; like TryonFace, reset to the equipped value on every category
    /// switch.
    /// </summary>
    public int TryonClothes
    {
        get
        {
            return mTryonClothes;
        }

        set
        {
            mTryonClothes = value;
        }
    }
}
