/*
 * Shows the end-of-event result window: the player's rank with a language-specific suffix, the
 * rank reward and the personal-goal reward. It credits both nonzero rewards to the player's money
 * and logs the outcome to analytics. openRewardWindow first fades in a background filter through
 * iTween, which calls UpdateFade each step, and then fills the texts from its arguments and from
 * the two description tables. The description rows are indexed by event number, so eventNum must
 * be below 17. TouchShareButton runs the share action, waits two seconds and then hides
 * everything, the same way closeRewardWindow does.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventRewardWindowGUI : MonoBehaviour {

    private const int TextTopIndex = 0;
    private const int TextUnderIndex = 1;

    [SerializeField]
    private GameObject mFilter;
    [SerializeField]
    private GameObject mParent;
    [SerializeField]
    private Text mRank;
    [SerializeField]
    private Text mReward;
    [SerializeField]
    private EventInfoTable m_EventInfoTable;
    [SerializeField]
    private Text mOneReward;
    [SerializeField]
    private EventInfoTable m_EventInfoTbl;
    [SerializeField]
    private Text m_PersonalGoalText;
    [SerializeField]
    private GameObject mShareButton;
    [SerializeField]
    private GameObject mShareLogo;
    [SerializeField]
    private GameObject mOkButton;

    /// <summary>
    /// Each row is [text before the goal count, text after it], indexed by event number. The goal
    /// count from personalGoalNum is placed between the two parts.
    /// </summary>
    readonly string[,] PersonalRewardDescriptionJapan =
    {
        {"ミッションを","クリアしよう！"},
        {"VSポイントを","集めよう！"},
        {"評価ポイントを","集めよう！"},
        {"モンスターサイズの魚を","匹釣ろう！"},
        {"ビッグサイズ以上の魚を","匹釣ろう！"},
        {"魚を","匹釣ろう！"},
        {"バスを","匹釣ろう！"},
        {"ラージマウスバスを","匹釣ろう！"},
        {"パイクを","匹釣ろう！"},
        {"コインを","集めよう！"},
        {"ブルーギルを","匹釣ろう！"},
        {"クラッピーを","匹釣ろう！"},
        {"ティラピアを","匹釣ろう！"},
        {"小魚を","匹釣ろう！"},
        {"","ビンゴを完成させよう！"},
        {"30cm以上の魚を", "匹釣ろう！"},
        {"1000g以上の魚を", "匹釣ろう！"},
    };

    /// <summary>
    /// The rows line up with the Japanese table. For example, row 5 with a goal of 30 gives "Catch
    /// " + 30 + " fish!" = "Catch 30 fish!". This table also supplies the analytics label whatever
    /// the display language is.
    /// </summary>
    readonly string[,] PersonalRewardDescriptionEnglish =
    {
        {"Clear the "," missions!"},
        {"Collect "," VS Points!"},
        {"Collect "," Value Point"},
        {"Catch "," monster size fish"},
        {"Catch "," big size fish!"},
        {"Catch "," fish!"},
        {"Catch "," Bass!"},
        {"Catch "," Large Mouth Bass!"},
        {"Catch "," Pike"},
        {"Collecct "," coins!"},
        {"Catch "," Bluegill!"},
        {"Catch "," Crappie!"},
        {"Catch "," Tilapia!"},
        {"Catch "," small fish!"},
        {"Complete the ","bingo!"},
        {"Catch ", " fishes over 10 in!"},
        {"Catch ", " fishes over 2 lbs.!"},
    };

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void openRewardWindow(int rank,int fishingData,int eventNum,int rankReward,int oneReward,int oneRewardCount)
    {
        gameObject.SetActive(true);
        OpenFilter();
        mParent.SetActive(true);

        //ここで順位とランキング額を表示する。
        if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
        {
            // The suffix is chosen only for exact ranks 1, 2 and 3; any other value, including 0,
            // gets "th".
            if (rank == 1)
            {
                mRank.text = rank.ToString() + "st";
            }
            else if (rank == 2)
            {
                mRank.text = rank.ToString() + "nd";
            }
            else if (rank == 3)
            {
                mRank.text = rank.ToString() + "rd";
            }
            else
            {
                mRank.text = rank.ToString() + "th";
            }
        }
        else
        {
            mRank.text = rank.ToString() + "位";
        }

        // A zero reward shows a dash and adds no money. A nonzero reward is credited as soon as
        // the window opens, so each call to this method credits it again.
        if (rankReward != 0)
        {
            string prefix = "×";
            mReward.text = prefix + rankReward.ToString();
            Singleton<GameManager>.Instance.AddPlayerMoney(rankReward);
        }
        else
        {
            mReward.text = "  -  ";
        }

        if (oneReward != 0)
        {
            string prefix = "×";
            mOneReward.text = prefix + oneReward.ToString();
            Singleton<GameManager>.Instance.AddPlayerMoney(oneReward);
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                // oneRewardCount selects which entry of personalGoalNum the player reached, and
                // that value is shown in the goal text.
                m_PersonalGoalText.text = PersonalRewardDescriptionJapan[eventNum, 0] + m_EventInfoTbl.getEventInfo(eventNum).personalGoalNum[oneRewardCount] + PersonalRewardDescriptionJapan[eventNum, 1];
            }
            else
            {
                m_PersonalGoalText.text = PersonalRewardDescriptionEnglish[eventNum, 0] + m_EventInfoTbl.getEventInfo(eventNum).personalGoalNum[oneRewardCount] + PersonalRewardDescriptionEnglish[eventNum, 1];
            }
        }
        else
        {
            mOneReward.text = "  -  ";
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                m_PersonalGoalText.text = "目標を達成できませんでした。";
            }
            else
            {
                m_PersonalGoalText.text = "Didn't accomplished the goal.";
            }
        }

        mOkButton.SetActive(true);
        mShareButton.SetActive(true);
        mShareLogo.SetActive(false);

        // The analytics label is always built from the English table and indexes personalGoalNum
        // with oneRewardCount, even when no personal reward was earned.
        GoogleAnalyticsV3.instance.LogEvent("EventReward", PersonalRewardDescriptionEnglish[eventNum, 0] + m_EventInfoTbl.getEventInfo(eventNum).personalGoalNum[oneRewardCount] + PersonalRewardDescriptionEnglish[eventNum, 1], "Label", 0);
    }

    public void closeRewardWindow()
    {
        mFilter.SetActive(false);
        mParent.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// iTween calls this through "onupdate" with the interpolated value, and it writes that value
    /// into the alpha of the filter's material color.
    /// </summary>
    void UpdateFade(float alpha)
    {
        Color newAlpha = mFilter.GetComponent<Renderer>().material.color;
        newAlpha.a = alpha;
        mFilter.GetComponent<Renderer>().material.color = newAlpha;
    }

    //---------------
    //ここからが演出用関数
    //---------------

    public void OpenFilter()
    {        
        // A time of 0 makes the tween go straight from 0 to FilterAlphaRate. "ignoretimescale"
        // lets it run even when Time.timeScale is 0.
        Hashtable ht = new Hashtable();
        ht.Add("from",0f);
        ht.Add("to", Bass3Define.FilterAlphaRate);
        ht.Add("time",0f);
        ht.Add("ignoretimescale",true);
        ht.Add("oncompletetarget",gameObject);
        ht.Add("onupdate","UpdateFade");
        ht.Add("oncomplete","CompleteFadeOut");
        iTween.ValueTo(gameObject,ht);                     
        mFilter.SetActive(true);
    }

    /// <summary>
    /// Coroutine for the share button. The share and OK buttons are hidden during the wait so
    /// neither can be pressed again while the share is in progress.
    /// </summary>
    IEnumerator TouchShareButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        mShareButton.SetActive(false);
        mShareLogo.SetActive(true);
        mOkButton.SetActive(false);

        Singleton<GameManager>.Instance.ShareAction();
        // Uses WaitForSeconds, which follows the game's time scale, unlike the filter tween.
        yield return new WaitForSeconds(2.0f);

        mShareButton.SetActive(false);
        mShareLogo.SetActive(false);
        mOkButton.SetActive(true);

        mFilter.SetActive(false);
        mParent.SetActive(false);
        gameObject.SetActive(false);
    }
}
