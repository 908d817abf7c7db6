using UnityEngine;

public class GuideWindowGUI : MonoBehaviour
{
    [SerializeField]
    tk2dSprite guideText;

    [SerializeField]
    tk2dSprite guideIcon;

    // Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
    
    }

    /// <summary>
    /// str must name a sprite in guideText's sprite collection.
    /// </summary>
    void SetGuideText(string str)
    {
        guideText.SetSprite(str);
    }
    void SetGuideText()
    {
        guideIcon.SetSprite("gude_veteran");
    }
}
