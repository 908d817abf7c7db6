/*
 * Recomputes, on enable and then every frame, whether each stage button is unlocked, and shows the
 * lock overlay or the fish icon to match. A stage opens when the player's level reaches its
 * Bass3Define.OpenNeedLv entry or its course has been released. BuyUpgrade or the debug flag then
 * forces it open.
 */
using UnityEngine;

public class StageSelctGUI : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] m_LockGUI;
	
	[SerializeField]
	private UnityEngine.UI.Text[] m_LookCoinNum;
	
	[SerializeField]
	private GameObject[] m_FishIcon;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnEnable()
	{
		SettingLockGUI();
	}
	
	private void SettingLockGUI()
	{
		// m_FishIcon and Bass3Define.OpenNeedLv must have at least as many entries as m_LockGUI,
		// since all of them are indexed by i.
		for(int i = 0; i < m_LockGUI.Length; ++i)
		{
			int addLevel = 0; 
			
			//深町はレベルが３追加
			if( i == 2 || i == 3 )
			{
				addLevel = 3;
			}
		
			//養生はレベルが６追加
			if( i == 4 || i == 5 )
			{
				addLevel = 6 ;
			}
		
			// Slots 0 and 1 map to the TinyLay and FattyLay course values, and other slots use
			// their own index as the course number.
			int courseType = 0;
			if( i == 0 )
			{
				courseType = (int)GameManager.CourseType.TinyLay;
			}
			else if( i == 1 )
			{
				courseType = (int)GameManager.CourseType.FattyLay;
			}else
			{
				courseType = i;				
			}
			
			//プレイヤーのレベルで開放判定
			if( Bass3Define.OpenNeedLv[i] <= Singleton<GameManager>.Instance.PlayerData.LV || Singleton<GameManager>.Instance.CourseReleaseFlag[ courseType ])
			{
				m_FishIcon[i].SetActive(true);
				
				m_LockGUI[i].SetActive(false);
				
				// The collider sits on the overlay's parent, so disabling it stops a locked stage
				// button from taking input.
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;
			}else
			{
				m_FishIcon[i].SetActive(false);
				
				m_LockGUI[i].SetActive(true);
				
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = false;
			}
			
			//すべてのステージ解放アイテムを購入していれば
			if( Singleton<GameManager>.Instance.PlayerData.BuyUpgrade )
			{
				// This block and the debug block below only ever unlock, so a stage opened by
				// level or release stays open.
				m_FishIcon[i].SetActive(true);
				
				m_LockGUI[i].SetActive(false);
				
				m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;
			}
			
			//デバッグフラグがTRUEならロックしないで開放する
			if(Singleton<DebugManager>.Instance.DebugParams.IsNotDrawLockIconFlag)
			{
					m_FishIcon[i].SetActive(true);
					
					m_LockGUI[i].SetActive(false);
					
					m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;	
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		SettingLockGUI();
	}
}
