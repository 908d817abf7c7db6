/*
 * Shows the field panel. It activates the first openIcon mission icons, never more than the array
 * holds, and marks the first missionClearNum icons cleared and the rest not. Both counts are
 * inspector values that default to 8 and 5.
 */
using UnityEngine;

public class FieldGUI : MonoBehaviour {

    [SerializeField]
    private MissionIcon[] missionIcon;

    [SerializeField]
    private int openIcon = 8;

    [SerializeField]
    private int missionClearNum = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenField(){
        gameObject.SetActive(true);
        for(int i = 0;i<openIcon && i < missionIcon.Length ;i++){
            missionIcon[i].gameObject.SetActive(true);
        }
        // Clear state is set on every icon, including icons this method does not activate.
        for (int i = 0; i < missionIcon.Length; i++)
        {
            if (i < missionClearNum)
            {
                missionIcon[i].SetClearInfo(true);
            }
            else
            {
                missionIcon[i].SetClearInfo(false);
            }
        }    
    }

    public void CloseField(){
        gameObject.SetActive(false);
    }

}
