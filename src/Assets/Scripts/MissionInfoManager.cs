using UnityEngine;

/// <summary>
/// Start and Update are empty; any behaviour comes from the Singleton base.
/// </summary>
public class MissionInfoManager : Singleton<MissionInfoManager>
{

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
