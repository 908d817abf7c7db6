/*
 * Shows or hides a serialized root object and runs overridable hooks only when its active state
 * actually changes. It can also hand itself to InGameGUIManager to become the current panel.
 */
using UnityEngine;

public class GUIBase : MonoBehaviour {

    [SerializeField]
    protected GameObject GUI;

    public void Open() {
        // Opening a panel that is already active does nothing, so OpenStart and the log run once
        // per real open.
        if (!GUI.activeSelf) {
            GUI.SetActive(true);
            OpenStart();
            DebugManager.Instance.DebugLog("OPEN " + this);

        }
    }

    public virtual void OpenStart() {
    }

    public void Close() {
        if (GUI.activeSelf) {
            GUI.SetActive(false);
            CloseStart();
            DebugManager.Instance.DebugLog("CLOSE " + this);
        }
    }


    public virtual void CloseStart() {
    }

    public virtual void ChangeGUIMySelf() {
        InGameGUIManager.Instance.CnageGUI(this);
    }

}
