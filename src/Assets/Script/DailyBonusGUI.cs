/*
 * Shows the daily login bonus as a seven-slot reward calendar plus a window for today's item.
 * Start sets each calendar slot to a coin or item icon from m_ItemType and hides its got frame.
 * Update waits for the main menu, asks the event manager for the bonus time once, and starts
 * WaitConnectionBonus. That coroutine waits for the sync, gives up if the network is not ready or
 * no day has passed, and otherwise grants the reward for slot EventBonusNum % 7, marks the slots
 * up to it as got, saves and opens the item log. OKPush1 moves from the item log to the login
 * bonus panel, and OKPush2 closes both along with the filter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.ObjectModel;
/// <summary>
/// デイリーボーナスGUII
/// </summary>
public class DailyBonusGUI : MonoBehaviour {
    /// <summary>
    /// Today's reward icon; its parent must contain Canvas/ItemText, and it must have ItemIcon,
    /// ItemNum, CoinIcon and the frame child, all looked up by name.
    /// </summary>
    [SerializeField, Header("=================/警告※動かすとハングする可能性あり/==================")]
    private GameObject m_TodayItemIcon;
    /// <summary>
    /// Calendar slots; at most seven, because m_ItemGetLogo and m_ItemType have seven entries and
    /// Start indexes both per slot.
    /// </summary>
    [SerializeField]
    private GameObject[] m_DailyItemIcons;
    [SerializeField]
    private GameObject m_ItemLog;
    [SerializeField]
    private GameObject m_LogInBonus;
    [SerializeField]
    private GameObject m_Filter;
    [SerializeField]
    private ItemInfoTbl m_ItemInfoTbl;
    /// <summary>
    /// Amount granted per bonus. It indexes the five-entry label tables at m_ItemGetNum - 1, so it
    /// must be 1..5; a coin reward adds m_ItemGetNum × 100.
    /// </summary>
    [SerializeField, Header("=======================================================================", order = 0)]
    [Header("=================/もらえるアイテムのステータス/==================", order = 1)]
    [Header("もらえる数", order = 2)]
    private int m_ItemGetNum;

    /// <summary>
    /// Got frame of each slot, filled in Start; WaitConnectionBonus shows frames 0..bonusNum.
    /// </summary>
    private GameObject[] m_ItemGetLogo = new GameObject[7];

    /// <summary>
    /// Item quantity labels indexed by m_ItemGetNum - 1.
    /// </summary>
    private readonly ReadOnlyCollection<string> ItemNumNameArray = Array.AsReadOnly( new string[]{
            //!<あと数
            "×1",
            "×2",
            "×3",
            "×4",
            "×5",
    });
    /// <summary>
    /// Coin labels; index k reads (k+1)×100, matching the money actually added.
    /// </summary>
    private readonly ReadOnlyCollection<string> coinNumName = Array.AsReadOnly(new string[]{
            //!<あと数
            "100",
            "200",
            "300",
            "400",
            "500",
    });
    /// <summary>
    /// Index 0 for Japanese, 1 for any other language.
    /// </summary>
    private readonly ReadOnlyCollection<string> LanguageCoinName = Array.AsReadOnly(new string[]{
			//!<言語のコイン名
			"コイン",
			"Coin",
	});
    /// <summary>
    /// Resource path prefixes; the two-digit item type is appended.
    /// </summary>
    private readonly ReadOnlyCollection<string> LanguageName = Array.AsReadOnly(new string[]{
	        //!<言語のパス
	        "Text/jp/common/item_name_",
	        "Text/en/common/item_name_",
	});

    /// <summary>
    /// Reward per calendar day. A value below the item table's key count is an item id, and any
    /// value at or above it means coins.
    /// </summary>
    public int[] m_ItemType = new int[7];


    public ItemInfoTbl ItemInfoTbl {
        get {
            return this.m_ItemInfoTbl;
        }
    }

    string textName;
    TextAsset Ttext;


    private const string ItemIconName = "ItemIcon";
    private const string ItemFrameName = "ItemFrame";
    private const string CoinIconName = "CoinIcon";
    private const string ItemNumName = "ItemNum";
    private const string ItemIconSpriteName = "item_icon";
    private const string GetFrameName = "GetFrame";

    /// <summary>
    /// Makes Update start the bonus check only once; set in Start and cleared when the check
    /// begins.
    /// </summary>
    private bool mIsConnectNiftyBonusTime;

#region //生成削除//

    private void Start () {
        // Raised here and lowered on each early exit of the check and by OKPush2.
        Singleton<GameManager>.Instance.DrawLogInBonusFlag = true;

        mIsConnectNiftyBonusTime = true;

        for (int i = 0; i < m_DailyItemIcons.Length; ++i) {
            //コインかどうか
            if (m_ItemType[i] >= ItemInfoTbl.m_ItemInfoExtend.GetTable().Keys.Count) {
                //void状態にする
                m_DailyItemIcons[i].transform.Find(ItemIconName).gameObject.SetActive(false);
                m_DailyItemIcons[i].transform.Find(ItemFrameName).gameObject.SetActive(false);
                m_DailyItemIcons[i].transform.Find(ItemNumName).gameObject.SetActive(false);

            } else {
                m_DailyItemIcons[i].transform.Find(CoinIconName).gameObject.SetActive(false);
                // Item slot sprite is item_icon plus the two-digit type; for example, type 7 gives
                // item_icon07.
                m_DailyItemIcons[i].transform.Find(ItemIconName).GetComponent<tk2dBaseSprite>().SetSprite(ItemIconSpriteName + m_ItemType[i].ToString("D2"));
            }

            m_ItemGetLogo[i] = m_DailyItemIcons[i].transform.Find(GetFrameName).gameObject;
            m_ItemGetLogo[i].SetActive(false);
        }
    }

    private void OKPush1() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_ItemLog.SetActive(false);
        m_LogInBonus.SetActive(true);
    }

    private void OKPush2() {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Singleton<GameManager>.Instance.DrawLogInBonusFlag = false;
        m_LogInBonus.SetActive(false);
        m_Filter.SetActive(false);

    }

    void Update() {

        // Runs only on the main menu and only once per component lifetime.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.MainMenu && mIsConnectNiftyBonusTime) {
            mIsConnectNiftyBonusTime = false;
            Singleton<NCMBEventManager>.Instance.GetNiftyBonusTime();
            StartCoroutine("WaitConnectionBonus");
        }
    }

    /// <summary>
    /// niftycloudから通信中止まりデータを取得するまで待つ
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitConnectionBonus() {

        //一覧取得完了待ち
        while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
            yield return null;

        //通信不良ならボーナス取得できない
        if (!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork()) {
            // Not connected: clear the flag so nothing waits on the bonus window.
            Singleton<GameManager>.Instance.DrawLogInBonusFlag = false;
            yield break;
        }

        //前回入った日から当日までの経過日数
        int dayNum = Singleton<NCMBEventManager>.Instance.BonusPassTime(Singleton<GameManager>.Instance.NowDayTime);

        //デバッグ用　デイリーボーナスの受諾回数(AllTime)
        bool DebugFlag = (Singleton<DebugManager>.Instance.DebugParams.IsDebugInfinityBonus && Debug.isDebugBuild) ? true : false;

        //ログインボーナス取得できなかったら帰る
        if (dayNum <= 0 && !DebugFlag) {
            // No day has passed since the last bonus and there is no debug override, so nothing is
            // granted.
            Singleton<GameManager>.Instance.DrawLogInBonusFlag = false;
            yield break;
        }

        //日程更新
        Singleton<GameManager>.Instance.BonusDayTime = Singleton<GameManager>.Instance.NowDayTime;

        //ループ分配
        int bonusNum = Singleton<GameManager>.Instance.EventBonusNum % 7;

        //取得アイテム描画
        for (int i = 0; i < bonusNum + 1; ++i) {
            // Marks every slot up to today as got; for example, EventBonusNum 9 gives bonusNum 2,
            // which lights slots 0, 1 and 2.
            m_ItemGetLogo[i].SetActive(true);
        }

        //コインかどうかでアイテム名称変更
        if (m_ItemType[bonusNum] >= ItemInfoTbl.m_ItemInfoExtend.GetTable().Keys.Count) {
            // Coin reward text is the coin name plus the coin label; for example, m_ItemGetNum 3
            // shows 300.
            m_TodayItemIcon.transform.parent.Find("Canvas/ItemText").GetComponent<Text>().text = LanguageCoinName[(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? 0 : 1] + "       " + coinNumName[m_ItemGetNum - 1];
            m_TodayItemIcon.transform.Find(ItemIconName).gameObject.SetActive(false);
            m_TodayItemIcon.transform.Find(ItemNumName).gameObject.SetActive(false);
            m_TodayItemIcon.transform.Find("IteｍIconFrame").GetComponent<Renderer>().enabled = false;

            // Adds m_ItemGetNum × 100 straight to player money; for example, 3 adds 300.
            Singleton<GameManager>.Instance.PlayerData.Money += m_ItemGetNum * 100;
        } else {

            // For example, English and type 5 give Text/en/common/item_name_05.
            textName = LanguageName[(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? 0 : 1] + m_ItemType[bonusNum].ToString("D2");
            Ttext = Resources.Load(textName) as TextAsset;

            //バッグ格納
            m_ItemLog.transform.Find("Canvas/ItemText").GetComponent<Text>().text = Ttext.text + "       " + ItemNumNameArray[m_ItemGetNum - 1];
            m_TodayItemIcon.transform.Find(CoinIconName).gameObject.SetActive(false);
            m_TodayItemIcon.transform.Find(ItemIconName).GetComponent<tk2dSprite>().SetSprite(ItemIconSpriteName + m_ItemType[bonusNum].ToString("D2"));
            // Adds m_ItemGetNum of that item to the player's possessions.
            Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(m_ItemType[bonusNum], m_ItemGetNum);
        }

        //ボーナス受諾回数加算
        Singleton<GameManager>.Instance.BonusDayTime = Singleton<GameManager>.Instance.NowDayTime;
        // The counter advances after granting, so the next day takes the next slot and wraps after
        // seven.
        Singleton<GameManager>.Instance.EventBonusNum++;
        // Saves the new date, count and reward together.
        Singleton<GameManager>.Instance.Save();

        //ボーナスログインゲットウィンドウ描画
        m_ItemLog.SetActive(true);
        m_Filter.SetActive(true);

        //GoogleAnalytics
        string bonusStr = string.Empty;
        // Event label is " bonus" followed by the slot index.
        bonusStr += " bonus";
        bonusStr += bonusNum.ToString();
        GoogleAnalyticsV3.instance.LogEvent("BONUS", bonusStr, "Label", 0);

    }

#endregion
}
