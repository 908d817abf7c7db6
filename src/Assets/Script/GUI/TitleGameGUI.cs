/*
 * Drives the title screen. Awake sets the game status to Title. Start fades in, starts the menu
 * music and picks the stage course from saved data, and it shows the privacy policy when
 * FirstStart is still false. Update pulses the alpha of the touch-to-start text every frame.
 * TouchDisplay hides this title object and shows the game GUI in place when FirstStart is false,
 * and otherwise loads the MainMenu scene. In debug mode OnGUI draws a status label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleGameGUI : MonoBehaviour {

    [SerializeField]
    private GameObject      mTextWindow;            //!< テキストウィンドウ
    [SerializeField]
    private tk2dButton      mFilter;                //!< フィルタ
    [SerializeField]
    private GameObject      mGameGUI;               //!< ゲームGUI
    [SerializeField]
    private GameObject      mShopMenuGUI;           //!< ショップメニューGUI
    [SerializeField]
    private GameObject      mFacePurchaseGUI;       //!< 顔と購入
    [SerializeField]
    private tk2dSprite      mSubTitle;              //!< サブタイトル
    [SerializeField]
    private Text mTouchStartText;           //!< タッチ開始テキスト
    [SerializeField]
    private float           mAddTextAlpha;          //!< 加算アルファ値
    private float           mTextAlpha = 1.0f;            //!< 現在のアルファ値

    [SerializeField]
    [Header("プライバシーポリシー")]
    private GameObject m_PrivacyPolicy;

    void OnGUI()
    {
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode == true)
        {
            // Label positions are laid out for a 960x640 reference screen and then scaled. On a
            // 1920x1280 screen sx = sy = 2, so the label sits at y = 1120.
            float sx = (float)Screen.width / 960f;
            float sy = (float)Screen.height / 640f;
            GUIStyleState state = new GUIStyleState();
            state.textColor = Color.cyan;
            GUIStyle style = new GUIStyle();
            style.normal = state;

            bool isCreateNCMB = Singleton<DebugManager>.Instance.IsCreateNCMBEventManagerFlag;
            GUI.Label(new Rect(0.0f * sx, 560.0f * sy, 500.0f * sx, 100.0f * sy), "インスタンス作成" + isCreateNCMB, style);

        }

    }


    // Use this for initialization
    void Awake () {
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Title;
	}

    // Use this for initialization
    void Start () {

        Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime);
        
        Singleton<SoundManager>.Instance.PlayBGM("bgmMenu", SoundManager.BGMType.Primary, Singleton<GameManager>.Instance.BGMVolume);
        Singleton<SoundManager>.Instance.SEVolume = Singleton<GameManager>.Instance.SEVolume;

        // CircleLake is the course unless FirstStart is true, in which case the course saved in
        // PlayerData replaces it.
        int course_num = (int)GameManager.CourseType.CircleLake;
        if (Singleton<GameManager>.Instance.PlayerData.FirstStart == true) {
            course_num = (int)Singleton<GameManager>.Instance.PlayerData.CourseType;
        }

        if (Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag == true)
        {
            Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
        }

        Singleton<StageParent>.Instance.StageChange((GameManager.CourseType)course_num);

        mSubTitle.gameObject.SetActive(false);
        if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) {
            mSubTitle.gameObject.SetActive(true);
        }


        // Sets the title-shop scroll-bar Y value for indices 0 and 1 to -1.
        for (int i = 0; i < 2; i++)
        {
            Singleton<GameManager>.Instance.SetTitleShopScrollBarPosY(i, -1.0f);
        }

        // Makes the text fully opaque at start, but Update overwrites this alpha from mTextAlpha
        // on the next frame.
        mTouchStartText.color = new Color(mTouchStartText.color.r, mTouchStartText.color.g, mTouchStartText.color.b, 1.0f);
        mTextAlpha = 1.0f;

        if ( Singleton<GameManager>.Instance.PlayerData.FirstStart == false )
        {
            m_PrivacyPolicy.SetActive(true);
        }
	}

	// Update is called once per frame
	void Update () {

        // The phase grows by mAddTextAlpha each frame and the alpha is |sin(phase)|, so it stays
        // within 0..1 and repeats every pi of phase. With mAddTextAlpha at 0.05, one pulse takes
        // about 63 frames, so the speed depends on frame rate rather than time.
        mTextAlpha += mAddTextAlpha;

        Color new_alpha = mTouchStartText.color;
        new_alpha.a = Mathf.Sin(mTextAlpha);
        new_alpha.a = Mathf.Abs(new_alpha.a);
        mTouchStartText.color = new_alpha;
	}

    private void TouchDisplay()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        // Raises the NPC check flag, then resets and shuffles the NPC fishing time order before
        // leaving the title.
        Singleton<GameManager>.Instance.IsCheckNPCUpdataFlag = true;        //!< 判定開始

        Singleton<GameManager>.Instance.InitNpcFishingTimeIndex();
        Singleton<GameManager>.Instance.ShuffleNpcFishingTimeIndex();

        if ( Singleton<GameManager>.Instance.PlayerData.FirstStart == false )
        {
            TouchDisplayClose();
        }
        else
        {
            Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
        }
    }

    private void TouchDisplayClose()
    {
        this.gameObject.SetActive(false);
        mGameGUI.SetActive(true);
        mShopMenuGUI.SetActive(false);
        mFacePurchaseGUI.SetActive(false);
        GoogleAnalyticsV3.instance.LogEvent("First", "FirstTitle", "Label", 0);
    }
}
