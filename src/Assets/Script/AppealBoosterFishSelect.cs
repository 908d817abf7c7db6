/*
 * Pauses NPCs, sets the stage timer flag, then passes this button's serialized fish index to the
 * appeal booster window, which spends the item.
 */
using UnityEngine;

public class AppealBoosterFishSelect : MonoBehaviour {

    [SerializeField]
    private int mAppealBoosterFishSelectIndex;
    [SerializeField]
    private AppealBoosterGUI m_AppealBoosterGUI;

    private void SelectAppealBoosterFish()
    {
        Singleton<GameManager>.Instance.NpcPauseFlag = true;
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        m_AppealBoosterGUI.SelectAppealBoosterFish(mAppealBoosterFishSelectIndex);
    }
}
