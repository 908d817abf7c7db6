/*
 * Drives the options panel. On enable it loads the saved course and volumes into the course marker
 * and the sliders, and each frame it pushes the slider values into GameManager and SoundManager. A
 * course button starts a fade-out, and fadeOutComp then stores and saves the course, moves the
 * marker, swaps the stage and fades back in. Other handlers open legal pages chosen by platform
 * and language, the data takeover and restore windows, or a tutorial confirmation whose yes button
 * loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public class OptionGUI : MonoBehaviour
{
    /// <summary>
    /// Course picked by changeCourse, held across the fade until fadeOutComp applies it.
    /// </summary>
    private GameManager.CourseType mChangeCourseType;
    /// <summary>
    /// Indexed by the int value of GameManager.CourseType, so each slot must hold the marker parent
    /// for the course whose enum value equals its index; m_CourseCollider uses the same indexing.
    /// </summary>
    [SerializeField] private UnityEngine.Transform[] m_CourseTrans = new UnityEngine.Transform[6];
    [SerializeField] private UnityEngine.BoxCollider[] m_CourseCollider = new UnityEngine.BoxCollider[6];

    [SerializeField] private MainMenuGUI m_MainMenuGUI;

    /// <summary>
    /// Marker reparented under the selected course's transform to show which course is in use.
    /// </summary>
    [SerializeField] private GameObject m_UseMark;
    [SerializeField] private UnityEngine.UI.Slider m_SliderBGM;
    [SerializeField] private UnityEngine.UI.Slider m_SliderSE;
    [SerializeField] private GameObject m_SCTLGUI;
    [SerializeField] private GameObject m_DataTakeoverGUI;
    [SerializeField] private GameObject m_StartTutorialConfirmationGUI;

    [SerializeField] private GameObject m_RestoreButton;
    [SerializeField] private GameObject m_RestoreWindow;

    [SerializeField]
    [Header("バイブレーションGUI")]
    private GameObject m_VibrationGUI;

    /// <summary>
    /// Last slider values taken while no back-key window was open; Update writes them back while
    /// one is.
    /// </summary>
    private float mSaveBGMSliderValue;
    private float mSaveSESliderValue;

    private void OnEnable()
    {
        m_UseMark.transform.parent = m_CourseTrans[
            (int)Singleton<GameManager>.Instance.PlayerData.CourseType].transform;
        // Reparenting keeps the old local offset, so x and y are zeroed to centre the marker on
        // the course while its z is kept.
        m_UseMark.transform.localPosition = new Vector3(0f, 0f, m_UseMark.transform.localPosition.z);
        m_SliderBGM.value = Singleton<GameManager>.Instance.BGMVolume;
        m_SliderSE.value = Singleton<GameManager>.Instance.SEVolume;

        // The current course's collider is disabled so it cannot be picked again, and every other
        // course stays tappable.
        for (int i = 0; i < m_CourseCollider.Length; i++)
        {
            if (i != (int)Singleton<GameManager>.Instance.PlayerData.CourseType)
                m_CourseCollider[i].enabled = true;
            else
                m_CourseCollider[i].enabled = false;
        }

        if (LanguageManager.Instance.inLanguage == UnityEngine.SystemLanguage.Japanese)
        {
            m_SCTLGUI.SetActive(true);
        }
        else {
            m_SCTLGUI.SetActive(false);
        }

        // The restore button stays hidden unless debug mode is on.
        m_RestoreButton.SetActive(false);

        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            m_RestoreButton.SetActive(true);
        }

        // バイブレーションが利用可能で、かつデバグバイブレーション
        // メニューが非表示に設定されているならバイブレーションメニュー
        // を表示する。
        if (SystemInfo.supportsVibration && !Singleton<DebugManager>.Instance.DebugParams.IsNotVibration)
            m_VibrationGUI.SetActive(true);
        else
            m_VibrationGUI.SetActive(false);
    }

    private void Update()
    {
        // While the back-key window is open, slider moves are undone every frame by writing the
        // snapshot back; otherwise the snapshot follows the sliders.
        if (Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
        {
            m_SliderBGM.value = mSaveBGMSliderValue;
            m_SliderSE.value = mSaveSESliderValue;
        }
        else {
            mSaveBGMSliderValue = m_SliderBGM.value;
            mSaveSESliderValue = m_SliderSE.value;
        }
        // Volumes are pushed every frame, so slider changes are heard at once.
        Singleton<GameManager>.Instance.BGMVolume = m_SliderBGM.value;
        Singleton<GameManager>.Instance.SEVolume = m_SliderSE.value;
        Singleton<SoundManager>.Instance.BGMVolume = Singleton<GameManager>.Instance.BGMVolume;
        Singleton<SoundManager>.Instance.SEVolume = Singleton<GameManager>.Instance.SEVolume;
    }

    // ボタンのタップで
    private void closeOptionGUI()
    {
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
        // Volumes are copied again right before Save, so the saved state matches the sliders even
        // if Update has not run since the last change.
        Singleton<GameManager>.Instance.BGMVolume = m_SliderBGM.value;
        Singleton<GameManager>.Instance.SEVolume = m_SliderSE.value;
        gameObject.SetActive(false);
        m_MainMenuGUI.gameObject.SetActive(true);

        Singleton<GameManager>.Instance.Save();
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    public void buttonUp()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void changeCourseType00()
    {
        // Each changeCourseTypeNN handler passes one fixed course to changeCourse.
        changeCourse(GameManager.CourseType.ThunderLake);
    }

    private void changeCourseType01()
    {
        changeCourse(GameManager.CourseType.CircleLake);
    }

    private void changeCourseType02()
    {
        changeCourse(GameManager.CourseType.NorthWetland);
    }

    private void changeCourseType03()
    {
        changeCourse(GameManager.CourseType.LakeAcer);
    }

    private void changeCourseType04()
    {
        changeCourse(GameManager.CourseType.SouthWetland);
    }

    private void changeCourseType05()
    {
        changeCourse(GameManager.CourseType.RedRiver);
    }

    // コース変更
    private void changeCourse(GameManager.CourseType courseType)
    {
        // All colliders are disabled first so no course can be tapped while the fade runs;
        // fadeOutComp enables them again.
        for (int i = 0; i < m_CourseCollider.Length; i++)
        {
            m_CourseCollider[i].enabled = false;
        }

        mChangeCourseType = courseType;
        // The fade is given this gameObject and the name fadeOutComp, the method that applies
        // mChangeCourseType.
        Singleton<Fade>.Instance.FadeOut(Singleton<Fade>.Instance.DefaultFadeTime, gameObject, "fadeOutComp");
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void fadeOutComp()
    {
        // The course is written to PlayerData before the collider loop below, because that loop
        // reads PlayerData.CourseType to pick which collider stays off.
        Singleton<GameManager>.Instance.PlayerData.CourseType = mChangeCourseType;
        Singleton<GameManager>.Instance.Save();

        m_UseMark.transform.parent = m_CourseTrans[(int)mChangeCourseType].transform;
        m_UseMark.transform.localPosition = new Vector3(0f, 0f, m_UseMark.transform.localPosition.z);

        // The stage is swapped between the FadeOut started in changeCourse and the FadeIn below.
        Singleton<StageParent>.Instance.StageChange(mChangeCourseType);

        for (int i = 0; i < m_CourseCollider.Length; i++)
        {
            if (i != (int)Singleton<GameManager>.Instance.PlayerData.CourseType)
                m_CourseCollider[i].enabled = true;
            else
                m_CourseCollider[i].enabled = false;
        }

        Singleton<Fade>.Instance.FadeIn();
    }

    private void openSpecifiedCommercialTransactionLawURL()
    {
        string SpecifiedCommercialTransactionLawURL = string.Empty;
        // Only iPhone and Android are matched; any other platform, the editor included, falls to
        // the default constant, and unlike the two methods below no language suffix is added.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                SpecifiedCommercialTransactionLawURL = Bass3Define.Accounting_Ios;
                break;
            case RuntimePlatform.Android:
                SpecifiedCommercialTransactionLawURL = Bass3Define.Accounting_Google;
                break;
            default:
                SpecifiedCommercialTransactionLawURL = Bass3Define.Accounting_Amazon;
                break;
        }

        Application.OpenURL(SpecifiedCommercialTransactionLawURL);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void openTermsOfServiceURL()
    {
        string TermsOfServiceURL = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                TermsOfServiceURL = Bass3Define.TermsOfService_Ios;
                break;
            case RuntimePlatform.Android:
                // On Android, KindleCheck decides which of the two Android-side constants is used.
                if (Singleton<GameManager>.Instance.KindleCheck())
                {
                    TermsOfServiceURL = Bass3Define.TermsOfService_Amazon;
                }
                else
                {
                    TermsOfServiceURL = Bass3Define.TermsOfService_Google;
                }
                break;
            default:
                TermsOfServiceURL = Bass3Define.TermsOfService_Amazon;
                break;
        }

        // A language suffix is appended: Japanese gets Html_Jp and every other language Html_En,
        // so on iPhone in English the URL is TermsOfService_Ios followed by Html_En.
        switch (LanguageManager.Instance.inLanguage)
        {
            case SystemLanguage.Japanese:
                TermsOfServiceURL = TermsOfServiceURL + Bass3Define.Html_Jp;
                break;
            default:
                TermsOfServiceURL = TermsOfServiceURL + Bass3Define.Html_En;
                break;
        }

        Application.OpenURL(TermsOfServiceURL);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void OpenPrivacyPolicyURL()
    {
        string PrivacyPolicylURL = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                PrivacyPolicylURL = Bass3Define.PrivacyPolicy_Ios;
                break;
            case RuntimePlatform.Android:
                if (Singleton<GameManager>.Instance.KindleCheck())
                {
                    PrivacyPolicylURL = Bass3Define.PrivacyPolicy_Amazon;
                }
                else
                {
                    PrivacyPolicylURL = Bass3Define.PrivacyPolicy_Google;
                }
                break;
            default:
                PrivacyPolicylURL = Bass3Define.PrivacyPolicy_Amazon;
                break;
        }

        // Same platform and language rules as openTermsOfServiceURL, applied to the privacy policy
        // constants.
        switch (LanguageManager.Instance.inLanguage)
        {
            case SystemLanguage.Japanese:
                PrivacyPolicylURL = PrivacyPolicylURL + Bass3Define.Html_Jp;
                break;
            default:
                PrivacyPolicylURL = PrivacyPolicylURL + Bass3Define.Html_En;
                break;
        }
        Application.OpenURL(PrivacyPolicylURL);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void OpenDataTakeover()
    {
        // This panel is hidden while the takeover GUI is shown; nothing in this class shows it
        // again.
        gameObject.SetActive(false);
        m_DataTakeoverGUI.SetActive(true);
    }

    private void StartTutorial()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Only opens the confirmation; TouchYesButton or TouchNoButton acts on the answer.
        m_StartTutorialConfirmationGUI.SetActive(true);
    }

    public void TouchYesButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Tutorial flags, game status and a fixed CircleLake course are all set before the Game
        // scene is loaded.
        Singleton<GameManager>.Instance.IsTutorialStartFlag = true;
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tutorial;
        Singleton<GameManager>.Instance.setCourseType(GameManager.CourseType.CircleLake);
        Singleton<GameManager>.Instance.StartPlaceTutorialFlag = false;
        Singleton<GameManager>.Instance.LoadNextScene("Game");
    }

    public void TouchNoButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        m_StartTutorialConfirmationGUI.SetActive(false);
    }

    public void OpenRestore()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // The button that calls this is only shown in debug mode, as set in OnEnable.
        m_RestoreWindow.SetActive(true);
    }
}
