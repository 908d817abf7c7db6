using UnityEngine;

/// <summary>
/// One shared instance, reached through Singleton&lt;GuideManager&gt;.
/// </summary>
public class GuideManager : Singleton<GuideManager>
{
    [SerializeField]
    public tk2dSprite guideText;
    [SerializeField]
    public tk2dSprite guideIcon;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void SetGuideText(string str)
    {
        // str must name a sprite in guideText's sprite collection.
        guideText.SetSprite(str);
    }
    public void SetGuideIcon(string str)
    {
        guideIcon.SetSprite("gude_veteran");
    }
}
