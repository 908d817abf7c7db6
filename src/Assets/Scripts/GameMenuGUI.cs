/*
 * When opening starts, reparents the main info under GUI's transform and nests limit info inside
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuGUI : GUIBase
{
    [SerializeField]
    GameObject mainInfo = null;

    [SerializeField]
    GameObject limitInfo = null;
    public override void OpenStart()
    {
        //親の設定変更
        mainInfo.transform.parent = GUI.transform;
        // Moving limitInfo keeps it attached to mainInfo.
        limitInfo.transform.parent = mainInfo.transform;
        Singleton<DebugManager>.Instance.DebugLog("MainMenu");
    }

    public override void CloseStart()
    {

    }
}
