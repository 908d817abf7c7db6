/*
 * Shows the mission start banner: on enable it loads the mission description text for the current
 * stage and mission number. A two-second delayed call starts the alpha bouncing animations, and
 * AlphaBouncingComp then hides the filter and this object.
 */
using UnityEngine;

public class MissionStartGUI : MonoBehaviour {
	[SerializeField] private AutoTextSetter	 				m_DescriptionText;					// 説明文の切り替え.
	[SerializeField] private SpriteAlphaBouncingAnimation[] m_MissionStartAlphaBouncing;
	[SerializeField] private SpriteAlphaBouncingAnimationUnityText	m_MissionStartAlphaBouncingText;

	[SerializeField] private GameObject	m_MissionFilter;

	void Start ()
	{

	}
	
	void Update ()
	{
	}

	// 有効化.
	void OnEnable()
	{
		// 各ステージのミッションの例文を表示する.
		string stageName = Bass3Define.StageNameTbl[(int)Singleton< GameManager>.Instance.getCourseType()];
		// Padded to two digits, so mission 3 becomes "03".
		string missionNum = Singleton< GameManager>.Instance.MissionNum.ToString("D2");
        if (!Singleton<GameManager>.Instance.CheckLanguage())
		{
			if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				m_DescriptionText.setTextFileName("mission/" + stageName + "_mission_" + missionNum, 0);
			}
			else
			{
				// Non-Japanese text files carry the ChangeText suffix on the same base name.
				m_DescriptionText.setTextFileName("mission/" + stageName + "_mission_" + missionNum + Bass3Define.ChangeText, 0);
			}
		}
		else
		{
			m_DescriptionText.setTextFileName("mission/" + stageName + "_mission_" + missionNum, 0);
		}
	}

	void MissionStartScaleBouncingComp()
	{
		// Unity's Invoke calls InvokeScaleBouncingComp two seconds later.
		Invoke("InvokeScaleBouncingComp", 2.0f);
	}

	void InvokeScaleBouncingComp()
	{
		for (int i = 0; i < m_MissionStartAlphaBouncing.Length; i++)
		{
			m_MissionStartAlphaBouncing[i].StartAnimation();
		}
		m_MissionStartAlphaBouncingText.StartAnimation();
	}

	void AlphaBouncingComp()
	{
		// Hides the filter along with the banner.
		m_MissionFilter.SetActive(false);
		this.gameObject.SetActive(false);
	}




	
}
