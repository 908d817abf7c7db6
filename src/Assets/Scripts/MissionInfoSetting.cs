/*
 * Shows the status of one mission, chosen by m_MissionIndex, on the current course. OnEnable sets
 * the lock icon, the language of the mission-weight sprite and the state icon once. Update redraws
 * the star icons and the first-clear coin count every frame from GameManager's star count. The
 * state icon reads the lock icon's active state, so the lock must be set first.
 */
using UnityEngine;

public class MissionInfoSetting : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite m_StateIcon;
	[SerializeField]
	private tk2dSprite m_LockIcon;
	[SerializeField]
	private tk2dSprite[] m_StarIcon;
	/// <summary>
	/// Mission index within the current course, passed to every GameManager query here.
	/// </summary>
	[SerializeField]
	private int m_MissionIndex;
	[SerializeField]
	private tk2dSprite m_MissionWeight;

	public const string JAPANESE_SUFFIX = "_jp";
	public const string ENGLISH_SUFFIX = "_en";

	[SerializeField]
	private GameObject m_CoinIcon;
	[SerializeField]
	private UnityEngine.UI.Text m_CoinNum;

	/// <summary>
	/// Lock and state icons refresh only when the object is enabled, not while it stays active.
	/// </summary>
	void OnEnable()
	{
		MissionIconSetting();
	}

	void MissionIconSetting()
	{
		if(m_LockIcon)
		{
			// The lock, debug override and weight sprite are handled only when m_LockIcon is
			// assigned.
			if( Singleton<GameManager>.Instance.isCourseRelease(Singleton<GameManager>.Instance.getCourseType(), m_MissionIndex) == true )
			{
				m_LockIcon.gameObject.SetActive(false);
			}
			else
			{
				m_LockIcon.gameObject.SetActive(true);
			}


			if( Singleton<DebugManager>.Instance.DebugParams.IsNotDrawLockIconFlag )
			{
				m_LockIcon.gameObject.SetActive(false);
			}

			if(m_MissionWeight != null)
			{
				// When CheckLanguage is false and the name matches a listed weight sprite, its
				// last three characters become "_jp": a 10-character name keeps its first 7
				// characters. A name with no match is set back unchanged.
				string weightFileName = m_MissionWeight.CurrentSprite.name;

				for(int i = 0; i < Bass3Define.MissionWeightFileName.Length; i++)
				{
					if(Singleton<GameManager>.Instance.CheckLanguage() == false)
					{
						if(weightFileName == Bass3Define.MissionWeightFileName[i])
						{
							string Suffix = weightFileName.Remove(weightFileName.Length - JAPANESE_SUFFIX.Length );
							Suffix += JAPANESE_SUFFIX;
							weightFileName = Suffix;
						}
					}
				}

				m_MissionWeight.SetSprite(weightFileName);
			}
		}

		

		int starNum = Singleton<GameManager>.Instance.getStarNum(
			Singleton<GameManager>.Instance.getCourseType(),
			m_MissionIndex);

		// Order of precedence: a visible lock hides the state icon, any star shows the clear icon,
		// a mission never played shows the new icon, and anything else hides it.
		if(m_LockIcon && m_LockIcon.gameObject.activeSelf)
		{
			m_StateIcon.gameObject.SetActive(false);
		}
		else if(starNum > 0)
		{
			m_StateIcon.gameObject.SetActive(true);
			m_StateIcon.SetSprite("icon_crear");
		}
		else if( Singleton<GameManager>.Instance.getOncePlay(
			Singleton<GameManager>.Instance.getCourseType(),
			m_MissionIndex) == false)
		{
			m_StateIcon.gameObject.SetActive(true);
			m_StateIcon.SetSprite("icon_new");
		}

		else
		{
			m_StateIcon.gameObject.SetActive(false);
		}
	} 

	// Update is called once per frame
	void Update()
	{
		int starNum = Singleton<GameManager>.Instance.getStarNum(
			Singleton<GameManager>.Instance.getCourseType(),
			m_MissionIndex);
		
		// The first starNum icons are on and the rest off: with starNum 2 and three icons, the
		// third is off. starNum 0 hides every icon.
		for(int i = 0; i < m_StarIcon.Length; i++)
		{
			if(starNum > i)
			{
				m_StarIcon[i].SetSprite("e_star_on");
			}
			else
			{
				m_StarIcon[i].SetSprite("e_star_off");
			}

			if(starNum == 0)
			{
				m_StarIcon[i].gameObject.SetActive(false);
			}
			else
			{
				m_StarIcon[i].gameObject.SetActive(true);
			}
		}

		// An uncleared mission shows the coin icon and its first-clear coin count. A cleared
		// mission hides the icon but leaves the text as it was.
		if(starNum == 0)
		{
			int clearNum = Singleton<GameManager>.Instance.getMissionFastClearCoinNum(m_MissionIndex);
			if(m_CoinIcon)
			{
			m_CoinIcon.SetActive(true);
			}
			if(m_CoinNum)
			{
			m_CoinNum.text = clearNum.ToString();
			}
		}
		else
		{
			if(m_CoinIcon)
			{
			m_CoinIcon.SetActive(false);
			}
		}
	}
}
