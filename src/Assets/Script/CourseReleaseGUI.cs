/*
 * Drives a purchase window that lets the player unlock a course with coins. Open takes a course
 * index from the course-select screen, prices it from the level gap, and fills in the title, fish
 * names and map for that course. PushBuy then either spends the coins, records the unlock, saves
 * and shows the completion panel, or hides the window and shows the not-enough-coins panel.
 * PushClose hides everything and picks its sound from isBuy, which Open resets and a successful
 * PushBuy sets. Update keeps the displayed coin total in step with the player's money every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 開催予定画面のGUI
/// </summary>
public class CourseReleaseGUI : MonoBehaviour {

    [SerializeField,Header("確認画面")]
    private GameObject m_ComfirmWindow;

    [SerializeField,Header("コンプリート画面")]
    private GameObject m_CompleteWindow;

    [SerializeField,Header("コインが足りない時の画面")]
    private GameObject m_CoinErrorWindow;

    [SerializeField,Header("セレクト全体のGUI")]
    private GameObject m_StageSelectGUI;

    /// <summary>
    /// 買えるコインの数
    /// </summary>
    [SerializeField,Header("買えるコインの数")]
    private Text m_CoinNum;

    /// <summary>
    /// 所持コインの数
    /// </summary>
    [SerializeField, Header("コインの総数")]
    private Text m_CoinTotalNum;

    /// <summary>
    /// コース名表示
    /// </summary>
    [SerializeField, Header("コース名表示")]
    private tk2dSprite m_CourseTitle;

    /// <summary>
    /// 魚名表示
    /// </summary>
    [SerializeField, Header("魚名表示")]
    private AutoTextSetter[] m_FishName;

    [SerializeField, Header("コースマップ画像")]
    private tk2dSprite m_Map;

    /// <summary>
    /// Price set by Open for the current course and deducted in PushBuy.
    /// </summary>
    private int mReleaseCoin;
    /// <summary>
    /// Course index after Open's remapping, used as the CourseType for the unlock flag and as the
    /// index for title, fish and map lookups.
    /// </summary>
    private int mStageNum;
    /// <summary>
    /// True once a purchase has gone through since the last Open; PushClose plays the button sound
    /// when true and the cancel sound when false.
    /// </summary>
    private bool isBuy;

    /// <summary>
    /// Upper bound of the price; Open clamps the level-gap cost into 0..MaxBuyCoin.
    /// </summary>
    public const int MaxBuyCoin = 3000;
    /// <summary>
    /// Cost per missing player level.
    /// </summary>
    public const int DefaultBuyCoin = 500;

    /// <summary>
    /// Sprite name fragments indexed by the remapped course number, 0..5.
    /// </summary>
    private readonly string[] CourseTitleName = new string[] {
        "thunder",          //!< サンダーバラ場
        "circle",           //!< ブルーサークルパス
        "north",            //!< ノースビーチ
        "lake",         //!< 北本湖
        "south",     //!< 南本湖
        "red"             //!< レッドプール
    };

	private void Start () {
	}
	
	private void Update () {
        m_CoinTotalNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
	}

    private void PushClose() {
        m_ComfirmWindow.SetActive(false);
        m_CompleteWindow.SetActive(false);

        gameObject.SetActive(false);
        if ( isBuy )
            Singleton<SoundManager>.Instance.PlaySE("seButton");
        else
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    private void PushBuy() {
        // Affordable when the price is at most the current money; exactly equal money buys and
        // leaves 0.
        if (mReleaseCoin <= Singleton<GameManager>.Instance.PlayerMoney) {
            Singleton<SoundManager>.Instance.PlaySE("seButton");

            //解禁フラグ
            Singleton<GameManager>.Instance.AddCourseReleaseFlag((GameManager.CourseType)mStageNum);

            //ステージセレクトのGUIをロック画面なしで再度設定値しなおし
            m_StageSelectGUI.SendMessage("SettingLockGUI");

            //解禁費用減らす
            Singleton<GameManager>.Instance.AddPlayerMoney(-mReleaseCoin);

            // Saved after the unlock flag and the money change, so both persist together; the
            // cloud save follows at the end.
            Singleton<GameManager>.Instance.Save();

            //ステージ解放
            m_ComfirmWindow.SetActive(false);
            m_CompleteWindow.SetActive(true);
            isBuy = true;

            //コインの使用状況報告
            GoogleAnalyticsV3.instance.LogEvent ("BuyItem" , "ReleaseField_" + ((GameManager.CourseType)mStageNum).ToString(), "Label", 0);

            //クラウドデータの保存
            Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
        }else {
            // Hides the purchase window before showing the error panel, and isBuy stays false.
            gameObject.SetActive(false);
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
            m_CoinErrorWindow.SetActive(true);
        }
    }

    /// <summary>
    /// コース選択画面からコース毎の解禁費用情報を取得し表示
    /// statusからCoinの残りを計算して取得
    /// </summary>
    public void Open(int num) {
        gameObject.SetActive(true);
        m_ComfirmWindow.SetActive(true);
        m_CompleteWindow.SetActive(false);
        m_CoinTotalNum.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
        // Index 0 is read as 1 for the price lookup, so courses 0 and 1 share OpenNeedLv[1].
        num = (num == 0) ? 1 : num;
        // Price = (required level − player level) × 500, clamped to 0..3000. Example: need 10 and
        // player 6 gives 4 × 500 = 2000; player 12 gives a negative value and so 0; a gap of 8
        // gives 4000, capped to 3000.
        mReleaseCoin = Mathf.Clamp((Bass3Define.OpenNeedLv[num] - Singleton<GameManager>.Instance.PlayerLV) * DefaultBuyCoin, 0, MaxBuyCoin);
        m_CoinNum.text = mReleaseCoin.ToString();
        // Maps 1 back to 0, so both 0 and 1 end up as stage 0 for the title, fish and map lookups.
        num = (num == 1) ? 0 : num;
        mStageNum = num;
        // Reset so closing without buying plays the cancel sound.
        isBuy = false;

        // Title, fish names and map are refreshed only when a title sprite is assigned.
        if (m_CourseTitle) {
            string lan = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "_jp" : "_en";
            // Sprite name is prefix + fragment + language suffix; for example, course 2 in
            // Japanese gives moji_fieldopen_north_jp.
            m_CourseTitle.SetSprite("moji_fieldopen_" + CourseTitleName[num] + lan);

            //釣れていない魚を表示
            for (int i = 0; i < m_FishName.Length; ++i) {
                // Reads row num of the fish flag table, one column per name slot, so
                // m_FishName.Length must not exceed that table's column count.
                m_FishName[i].LoadText(Singleton<GameManager>.Instance.GetFishFlgData[num, i]);
            }

            //マップ画像変更
            m_Map.SetSprite("g_map" + num.ToString("D2"));
        }
    }
}
