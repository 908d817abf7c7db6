/*
 * Switches one tk2d sprite between a cleared image and an uncleared image, with both sprite names
 * set in the Inspector.
 */
using UnityEngine;

public class MissionIcon : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }

    [SerializeField]
    private tk2dSprite missionPoint;
    [SerializeField]
    private string clearName = "f_point_00";
    [SerializeField]
    private string normalName = "f_point_01";

    /// <summary>
    /// Does nothing when no sprite is assigned; otherwise the flag picks clearName or normalName.
    /// </summary>
    public void SetClearInfo( bool clear_flg )
    {
        if( missionPoint != null )
        {
            if( clear_flg == true )
            {
                missionPoint.SetSprite( clearName );
            }
            else
            {
                missionPoint.SetSprite( normalName );
            }
        }
    }
}
