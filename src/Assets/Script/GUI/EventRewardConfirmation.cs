/*
 * Shows a panel listing one event's rank rewards and personal-goal rewards, with two tab buttons
 * that switch between the lists. OpenEventRewardConfirmation activates the object, stores the
 * event index, resets the view to the rank tab and fills every reward text from the event info
 * table. PressRankButton and PressPersonalButton then swap the tab sprites, the visible panel, the
 * heading sprite and the description text file, choosing Japanese or English assets by the current
 * language. mCurrentEvent is the shared state that each method reads, so it must be set before
 * OnEnableGUI or RankRewardGUIUpdate run.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventRewardConfirmation : MonoBehaviour {

    /// <summary>
    /// Height of one personal-reward row before resolution scaling; OnEnableGUI multiplies it by
    /// the personal reward count to size the scroll content.
    /// </summary>
    private const float PersonalRewardHeight = 72f;

    [SerializeField] private EventInfoTable m_EventInfoTable;
    [SerializeField] private GameObject m_RankReward;
    [SerializeField] private GameObject m_PersonalReward;
    [SerializeField] private Text[] m_RankRewardNum;
    [SerializeField] private Text[] m_PersonalRewardNum;
    [SerializeField] private Text[] m_PersonalGoalNum;
    [SerializeField] private tk2dSprite m_RankButton;
    [SerializeField] private tk2dSprite m_PersonalButton;
    [SerializeField] private RectTransform m_ContentRectTrans;
    [SerializeField] private AutoTextSetter m_RewardDescription;
    [SerializeField] private tk2dSprite m_RankPersonalReward;

    /// <summary>
    /// Event index passed to OpenEventRewardConfirmation; every lookup in m_EventInfoTable uses it.
    /// </summary>
    private int mCurrentEvent;

    public void OpenEventRewardConfirmation(int currentEvent)
    {
        gameObject.SetActive(true);
        mCurrentEvent = currentEvent;

        // Runs only after mCurrentEvent is assigned, because the content height depends on the
        // current event's personal reward count.
        OnEnableGUI();

        RankRewardGUIUpdate();

    }

    private void CloseEventRewardConfirmation()
    {
        gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }

    private void RankRewardGUIUpdate()
    {
        // This loop is bounded by the Text array, so the event's rankReward array needs at least
        // as many entries as there are rank texts.
        for (int i = 0; i < m_RankRewardNum.Length; i++)
        {
            m_RankRewardNum[i].text = "×" + m_EventInfoTable.getEventInfo(mCurrentEvent).rankReward[i].ToString();
        }
        // This loop is bounded by the data instead, so m_PersonalRewardNum needs at least as many
        // Text slots as the event has personal rewards.
        for (int i = 0; i < m_EventInfoTable.getEventInfo(mCurrentEvent).personalReward.Length; i++)
        {
            m_PersonalRewardNum[i].text = "×" + m_EventInfoTable.getEventInfo(mCurrentEvent).personalReward[i].ToString();
        }
        // Skips personalGoalNum[0]: goal i+1 goes into text i. For example, goals {0, 10, 20, 30}
        // fill three texts with 10, 20 and 30, each followed by the unit text.
        for (int i = 0; i < m_EventInfoTable.getEventInfo(mCurrentEvent).personalGoalNum.Length - 1; i++)
        {
            int index = 0;
            // unitText[0] is the Japanese unit and unitText[1] is used for every other language.
            if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese) index = 1;
            m_PersonalGoalNum[i].text = m_EventInfoTable.getEventInfo(mCurrentEvent).personalGoalNum[i + 1].ToString() + m_EventInfoTable.getEventInfo(mCurrentEvent).unitText[index];
        }
    }

    private void OnEnableGUI()
    {
        string lang = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "jp" : "en";
        m_RankButton.SetSprite("button_rank_on_" + lang);
        m_PersonalButton.SetSprite("button_personal_off_" + lang);
        m_RankReward.SetActive(true);
        m_PersonalReward.SetActive(false);
        // Scrolls the content back to the top each time the window opens.
        m_ContentRectTrans.SetLocalPositionY(0f);
        // For example, 5 personal rewards at a vertical resolution scale of 1 give a height of 5 ×
        // 72 = 360.
        m_ContentRectTrans.sizeDelta = new Vector2(0f, m_EventInfoTable.getEventInfo(mCurrentEvent).personalReward.Length * PersonalRewardHeight * Utility.GetResolutionScale().y);
        m_RewardDescription.setTextFileName("common/event_description", 0);
        m_RankPersonalReward.SetSprite("moji_rankreward_" + lang);
    }

    private void PressRankButton()
    {
        string lang = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "jp" : "en";
        m_RankButton.SetSprite("button_rank_on_" + lang);
        m_PersonalButton.SetSprite("button_personal_off_" + lang);
        m_RankReward.SetActive(true);
        m_PersonalReward.SetActive(false);
        m_RewardDescription.setTextFileName("common/event_description", 0);
        m_RankPersonalReward.SetSprite("moji_rankreward_" + lang);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    private void PressPersonalButton()
    {
        string lang = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "jp" : "en";
        m_RankButton.SetSprite("button_rank_off_" + lang);
        m_PersonalButton.SetSprite("button_personal_on_" + lang);
        m_RankReward.SetActive(false);
        m_PersonalReward.SetActive(true);
        // When CheckLanguage is false and the language is not Japanese, events 15 and 16 load a
        // variant file with Bass3Define.ChangeText appended. Every other case loads the plain
        // per-event file.
        if (!Singleton<GameManager>.Instance.CheckLanguage())
        {
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
            {
                // D2 pads the event number to two digits, so event 7 loads
                // "event/event_personal_goal_description_07".
                m_RewardDescription.setTextFileName("event/event_personal_goal_description_" + mCurrentEvent.ToString("D2"), 0);
            }
            else
            {
                string file = "event/event_personal_goal_description_" + mCurrentEvent.ToString("D2");
                if (mCurrentEvent == 15)
                {
                    file += Bass3Define.ChangeText;
                }
                else if (mCurrentEvent == 16)
                {
                    file += Bass3Define.ChangeText;
                }
                m_RewardDescription.setTextFileName(file, 0);
            }
        }
        else
        {
            m_RewardDescription.setTextFileName("event/event_personal_goal_description_" + mCurrentEvent.ToString("D2"), 0);
        }
        m_RankPersonalReward.SetSprite("moji_personalreward_" + lang);

        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
}
