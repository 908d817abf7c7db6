/*
 * Shows the experience ranking screen with a weekly tab and an all-time tab. OpenExpRanking fires
 * four NCMBEventManager requests and sets mLoading. Update then polls until the manager's sync
 * connecting count is zero, reveals the GUI, hides the leaderboard index and builds both scroll
 * views. CloseExpRanking destroys the views and either closes at once or first opens a rectangle
 * ad. In the ad case, closeRectangle is passed as the callback that finishes closing.
 */
using UnityEngine;

public class ExpRankingGUI : MonoBehaviour {
    [SerializeField]
    private GameObject m_WeeklyRanking;
    [SerializeField]
    private GameObject m_AllRanking;
    [SerializeField]
    private WeeklyExpRankingGUI m_ExpWeeklyRankingGUI;
    [SerializeField]
    private AllExpRankingGUI m_ExpAllRankingGUI;
    [SerializeField]
    private tk2dSprite m_WeeklyButtou;
    [SerializeField]
    private tk2dSprite m_AllButton;
    [SerializeField]
    private tk2dSprite mBackRectangle;
    [SerializeField]
    private GameObject mLeaderBoardIndexGUI;
    [SerializeField]
    private GameObject m_GUI;

    /// <summary>
    /// True from OpenExpRanking until the requests finish; clearing it in Update builds the scroll
    /// views only once per open.
    /// </summary>
    private bool mLoading = false;

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
        {
            m_GUI.SetActive(true);
            mLeaderBoardIndexGUI.SetActive(false);
            mLoading = false;

            CreateScrollView();
        }
    }
    public void OpenExpRanking()
    {
        gameObject.SetActive(true);
        mLoading = true;

        Singleton<NCMBEventManager>.Instance.GetExpRanking();
        Singleton<NCMBEventManager>.Instance.GetExpRankingWeekly();

        Singleton<NCMBEventManager>.Instance.GetExpOwnRank();
        Singleton<NCMBEventManager>.Instance.GetExpOwnRankWeekly();
    }

    public void CreateScrollView()
    {
        m_WeeklyRanking.SetActive(true);
        m_ExpWeeklyRankingGUI.ActiveRanking();
        m_WeeklyButtou.SetSprite("button_weekly_on");

        // The all-time panel is activated while its ranking is built and then hidden, so the
        // weekly tab is what shows first.
        m_AllRanking.SetActive(true);
        m_AllButton.SetSprite("button_all_off");
        m_ExpAllRankingGUI.ActiveRanking();
        m_AllRanking.SetActive(false);
        mBackRectangle.gameObject.SetActive(false);
    }

    public void CloseExpRanking()
    {
        // The ad path runs only when no rectangle is open, ads are not disabled and the
        // interstitial is not skipped. Every other case closes immediately.
        if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay)
        {
            if (!Singleton<GameGUIManager>.Instance.InterstitialSkip)
            {
                DestroyScrollView();
                Singleton<GameManager>.Instance.OpenRectangleFlag = true;
                Singleton<GameManager>.Instance.OpenRectangle();
                if (!TormeToRectangle.Instance.IsDisplay)
                {
                    mBackRectangle.gameObject.SetActive(true);
                }
                Singleton<SoundManager>.Instance.PlaySE("seCancel");
                // TormeToRectangle is given this object and the "closeRectangle" message to send
                // when the rectangle finishes.
                TormeToRectangle.Instance.SetSendObject(gameObject, "closeRectangle");
            }
            else
            {
                DestroyScrollView();
                closeRectangle();
            }
        }
        else
        {
            DestroyScrollView();
            closeRectangle();
        }
    }

    private void DestroyScrollView()
    {
        m_ExpWeeklyRankingGUI.DestroyScrollView();
        m_ExpAllRankingGUI.DestroyScrollView();
    }

    private void closeRectangle()
    {
        Singleton<GameManager>.Instance.CloseRectangle();
        mBackRectangle.gameObject.SetActive(false);
        m_GUI.SetActive(false);
        gameObject.SetActive(false);
        mLeaderBoardIndexGUI.SetActive(true);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    private void ActiveWeeklyRanking()
    {
        m_WeeklyButtou.SetSprite("button_weekly_on");
        m_WeeklyRanking.SetActive(true);
        m_AllButton.SetSprite("button_all_off");
        m_AllRanking.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void ActiveAllRanking()
    {
        m_WeeklyButtou.SetSprite("button_weekly_off");
        m_WeeklyRanking.SetActive(false);
        m_AllButton.SetSprite("button_all_on");
        m_AllRanking.SetActive(true);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
}
