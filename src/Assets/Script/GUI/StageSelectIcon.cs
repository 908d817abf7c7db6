/*
 * Handles a press on one stage button. It works out the button's course number and opens the
 * course-release screen if the stage is still locked. Otherwise it records the course in
 * GameManager and swaps the stage-select screen for the mission screen or the free-fishing
 * condition screen, depending on game status.
 */
using UnityEngine;

public class StageSelectIcon : MonoBehaviour {
	
	//コース番号
	[SerializeField]
	private int   mStageSelectIndex;
	
	//先に表示しているステージ選択
	[SerializeField]
	private GameObject m_CurrentStageSelectGUI;

	//ミッション？ミッションを遊ぶかどうか
	[SerializeField]
	private MissionGUI m_MissionGUI;
	
	//フリーフィッシングのコースを選ぶ画面
	[SerializeField]
	private GameObject m_ConditionSelectGUI;
	
	//回転率を表示
	[SerializeField]
	private GameObject m_RotationMissionGUI;
	
	//コース解放画面
	[SerializeField]
	private CourseReleaseGUI m_CourseReleaseGUI;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//UIのメソッド
	void PressedStageSelectIcon()
	{
		// Uses the same slot-to-course mapping as the stage list: 0 and 1 become TinyLay and
		// FattyLay, and other indexes pass through unchanged.
		int courseType = 0;
		if( mStageSelectIndex == 0 )
		{
			courseType = (int)GameManager.CourseType.TinyLay;
		}
		else if( mStageSelectIndex == 1 )
		{
			courseType = (int)GameManager.CourseType.FattyLay;
		}else
		{
			courseType = mStageSelectIndex;				
		}
		
			Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		//プレイヤーのレベルがそのコースの解放条件よりも低い場合は、解放画面を出す
		if ( Bass3Define.OpenNeedLv[courseType] > Singleton<GameManager>.Instance.PlayerData.LV && ! Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && ! Singleton<GameManager>.Instance.CourseReleaseFlag[(int)mStageSelectIndex]	)
		{
			// Returning here leaves GameManager's course type unchanged while the release screen
			// is open.
			m_CourseReleaseGUI.Open(courseType);
			return;
		}
		//ゲームマネージャーに選ばれたコースのstageindexをいれる
		Singleton<GameManager>.Instance.setCourseType((GameManager.CourseType)mStageSelectIndex);

		//ミッション中のときはミッションの画面に移行
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			PressMissionStageSelectIcon();
		}else
		//フリーフィッシング中ならフリーフィッシングのコース選択画面に移行
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			// In any status other than Mission or FreeFishing, the course is recorded but no
			// screen changes.
			PressFreeFishingSelectIcon();
		}
		
	}
	
	//ミッションの場合
	void PressMissionStageSelectIcon()
	{
		//いま表示しているステージ選択画面を非表示
		if( m_CurrentStageSelectGUI )
		{
			m_CurrentStageSelectGUI.SetActive(false);
		}
		
		//ミッション画面を表示
		if( m_MissionGUI )
		{
			//ミッションの情報の更新
			m_MissionGUI.MissionInfoUpdate();
			
			// The panel is activated only after MissionInfoUpdate, so it first appears with the
			// chosen course's mission information.
			m_MissionGUI.gameObject.SetActive(true);
		}
		//回転率表示を表示
		if( m_RotationMissionGUI )
		{
			m_RotationMissionGUI.SetActive(true);
			
			// Hands the rotation display to the mission screen through CurrentRotationGUI; this
			// line needs m_MissionGUI to be assigned.
			m_MissionGUI.CurrentRotationGUI = m_RotationMissionGUI;
		}
		
	}
	
	//フリーフィッシングの場合
	void PressFreeFishingSelectIcon()
	{
		//フリーフィッシングのコースを選ぶ画面を出す

		m_ConditionSelectGUI.SetActive(true);
		
		//ステージ選択画面を非表示にする
		m_CurrentStageSelectGUI.SetActive(false);
	}
}
