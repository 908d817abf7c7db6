/*
 * Menu shown over the demo. In Preview status, Awake swaps the skip text for an end button and
 * TouchSkipDemo ignores taps; otherwise a skip marks the demo as ended, hides the menu and stops
 * sound effects.
 */
using UnityEngine;

public class DemoMenu : MonoBehaviour {
    [SerializeField,Header("スキップテキスト")]
    GameObject m_SkipText;
    [SerializeField]
    GameObject m_EndButton;
    [SerializeField]
    AnimationKeyFrameDemo mAnimationKeyFrameDemo;

	// Use this for initialization
    void Awake () {
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview) {
            m_SkipText.SetActive(false);
            m_EndButton.SetActive(true);
        }
 
		
	}

	private void Start () {
		
	}

	// Update is called once per frame
	void Update () {
        
        
	}

    /// <summary>
    /// デモをスキップする処理
    /// </summary>
    public void TouchSkipDemo()
    {
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
            return;
        
        Singleton<DemoManager>.Instance.DemoEnd = true;

        gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.StopAllSE();
        // The boat sound is also stopped by name after stopping all effects.
        Singleton<SoundManager>.Instance.StopSE("seBoatmove");
    }
}
