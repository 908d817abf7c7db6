/*
 * Refreshes the mission course select screen on enable and then every frame, showing each course's
 * star and clear counts and locking courses the player cannot open yet. Display slots 0 and 1 show
 * courses 1 and 0, so each loop swaps those two indices before querying GameManager. A slot
 * unlocks when the player's level meets the needed level or the course's release flag is set; a
 * bought upgrade or a debug flag then unlocks every slot regardless. Locked slots hide their count
 * row and disable the parent's BoxCollider so they cannot be tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStageSelectGUI : MonoBehaviour
{
	[SerializeField] private GameObject[]	m_LockGUI;
	[SerializeField] private Text[]			mStarNum;
	[SerializeField] private Text[]			mTotalClearNum;
	[SerializeField] private Text[]			mMissionNum;
	[SerializeField] private Text[]			mTotalClear;
	[SerializeField] private tk2dSprite[]	mStar;
	[SerializeField] private tk2dSprite[]	mFream;
	[SerializeField] private Text[]			mSlash;
	[SerializeField] private Text[]			m_LookCoinNum;

	void Start ()
	{
	}


	void OnEnable()
	{
		SettingLockGUI();
	}

	void SettingLockGUI()
	{
		// ミッション総合クリア情報と、総合クリア数を表示.
		int num = 0;
		for (int i = 0; i < Bass3Define.CourseNum; i++)
		{
			num = i;
			// Example: slot 0 shows course 1, slot 1 shows course 0, and slot 2 shows course 2.
			if (num == 0)
			{
				num = 1;
			}
			else if (num == 1)
			{
				num = 0;
			}
			mStarNum[i].text = Singleton< GameManager>.Instance.getStarCourseNum((GameManager.CourseType)num).ToString();
			mTotalClearNum[i].text = Singleton< GameManager>.Instance.getMissionClearNum((GameManager.CourseType)num).ToString();
			// Every course shows the same maximum mission count.
			mMissionNum[i].text = Bass3Define.MissionMaxNum.ToString();
		}

		for (int i = 0; i < m_LockGUI.Length; i++)
		{
			// 表示順とコースの並びが入れ替わる為補正.
			int type = i;	// ミッションステージインデックス代入用.
			if (type == 0)
			{
				type = 1;
			}
			else if (type == 1)
			{
				type = 0;
			}

			// The needed level is indexed by display slot, while the release flag is indexed by
			// course type.
			if (Bass3Define.OpenNeedLv[i] <= Singleton< GameManager>.Instance.PlayerData.LV ||
				Singleton< GameManager>.Instance.CourseReleaseFlag[type])
			{
				m_LockGUI[i].SetActive(false);
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;

				// ミッションクリア数表示の行を表示.
				mStarNum[i].gameObject.SetActive(true);
				mTotalClearNum[i].gameObject.SetActive(true);
				mMissionNum[i].gameObject.SetActive(true);
				mTotalClear[i].gameObject.SetActive(true);
				mStar[i].gameObject.SetActive(true);
				mFream[i].gameObject.SetActive(true);
				mSlash[i].gameObject.SetActive(true);
			}
			else
			{
				m_LockGUI[i].SetActive(true);
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = false;

				// ミッションクリア数表示の行を非表示.
				mStarNum[i].gameObject.SetActive(false);
				mTotalClearNum[i].gameObject.SetActive(false);
				mMissionNum[i].gameObject.SetActive(false);
				mTotalClear[i].gameObject.SetActive(false);
				mStar[i].gameObject.SetActive(false);
				mFream[i].gameObject.SetActive(false);
				mSlash[i].gameObject.SetActive(false);
			}

			// uid03：全機能解放.
			if  (Singleton< GameManager>.Instance.PlayerData.BuyUpgrade)
			{
				// Applied after the normal check, so it overrides a locked result.
				m_LockGUI[i].SetActive(false);
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;

				// ミッションクリア数表示の行を表示.
				mStarNum[i].gameObject.SetActive(true);
				mTotalClearNum[i].gameObject.SetActive(true);
				mMissionNum[i].gameObject.SetActive(true);
				mTotalClear[i].gameObject.SetActive(true);
				mStar[i].gameObject.SetActive(true);
				mFream[i].gameObject.SetActive(true);
				mSlash[i].gameObject.SetActive(true);
			}

			// デバッグ：表示解除.
			if  (Singleton< DebugManager >.Instance.DebugParams.IsNotDrawLockIconFlag)
			{
				// Debug override that runs last and unlocks every slot.
				m_LockGUI[i].SetActive(false);
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;

				// ミッションクリア数表示の行を表示.
				mStarNum[i].gameObject.SetActive(true);
				mTotalClearNum[i].gameObject.SetActive(true);
				mMissionNum[i].gameObject.SetActive(true);
				mTotalClear[i].gameObject.SetActive(true);
				mStar[i].gameObject.SetActive(true);
				mFream[i].gameObject.SetActive(true);
				mSlash[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Reapplies the lock state every frame, so changes in level or flags show at once.
	/// </summary>
	void Update () 
	{
		SettingLockGUI();
	}
}
