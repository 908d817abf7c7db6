/*
 * Shows one course's icon and name, chosen by mIndex, each time the object is enabled. The Index
 * setter takes effect only at the next OnEnable. mIndex must stay within 0 to 5 to index
 * stageType.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldOpenGUI : MonoBehaviour {
    [SerializeField]
    private tk2dSprite mFieldIcon;
    [SerializeField]
    private AutoTextSetter mFieldName;
    [SerializeField]
    private int mIndex;

    private string[] stageType = {
        "tournaments_stage_thunder_s"
     ,  "tournaments_stage_circle_s"
     , "tournaments_stage_north_s"
     , "tournaments_stage_lake_s"
     ,"tournaments_stage_south_s",
     "tournaments_stage_red_s",
     };

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        mFieldIcon.SetSprite(stageType[mIndex]);
        // D2 pads the index, so index 3 loads "common/course_name_03".
        mFieldName.setTextFileName("common/course_name_" + mIndex.ToString ("D2"), 0);
    }

    public int Index
    {
        get
        {
            return mIndex;
        }
        set
        {
            mIndex = value;
        }
    }
}
