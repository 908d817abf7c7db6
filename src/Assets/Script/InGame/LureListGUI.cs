/*
 * Opens the buy, upgrade or max-level dialog for one lure in a scrolling list, but only on a tap
 * and not on a drag. Update records where each press starts, and the open handlers compare that
 * point with the pointer's current position.
 */
using UnityEngine;

public class LureListGUI : MonoBehaviour {

	[SerializeField]
	private LureStrengtheningDialogGUI m_StrengtheDialogGUI; // ルアー強化ダイアログ

	[SerializeField]
	private int m_LureIndex; // ルアーインデックス

	private Vector3 m_InitPushPos; // 初期タッチ位置

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if(Input.GetMouseButtonDown(0))
		{
			m_InitPushPos = Input.mousePosition;
		}
	}

	/// <summary>
	/// A vertical move at or above the scroll margin counts as a drag and opens nothing. For
	/// example, a press at y 300 with the pointer now at y 340 and a margin of 30 gives 40, so the
	/// method returns. Level 0 means the lure isn't owned yet, so the buy dialog opens instead of
	/// the upgrade one.
	/// </summary>
	void OpenStrengtheningDialog()
	{

        int level;

            float movePosY = Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y);

            if (movePosY >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
            {
                return;
            }

            level = Singleton<GameManager>.Instance.PlayerData.getLureLv(m_LureIndex);

            if(level == 0)
            {
                m_StrengtheDialogGUI.OpenLureBuyDialogGUI(m_LureIndex);
            }
            else
            {
                m_StrengtheDialogGUI.OpenLureStrengtheningDialogGUI(m_LureIndex);
            }
            
            //SE再生
            Singleton<SoundManager>.Instance.PlaySE("seButton");
        
	}

	void OpenStrengtheningDialogMax()
	{


            float movePosY = Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y);

            if (movePosY >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
            {
                return;
            }

            m_StrengtheDialogGUI.OpenLureStrengtheningDialogMaxGUI(m_LureIndex);

            //SE再生
            Singleton<SoundManager>.Instance.PlaySE("seButton");
        
    }
}
