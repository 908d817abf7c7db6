/*
 * Forwards demo animation events to the demo, game and sound singletons. Sound effects are skipped
 * once the demo has ended, while stopping a sound always goes through.
 */
using UnityEngine;

public class AnimationKeyFrameDemo : MonoBehaviour {

	[SerializeField]
	GameObject[] m_waveObject;

	//デモ終了
	void callDemoEnd(){
        if (Singleton<DemoManager>.Instance.DemoEnd == false)
        {
            Singleton<DemoManager>.Instance.DemoEnd = true;
        }
    }
	//デモ終了(メニュー用)
	void callDemoEnd_Menu(){
		// Setting DemoEnd_Single latches the end flag without DemoEnd's game-scene load, so the
		// menu load below is the only scene change.
		Singleton<DemoManager>.Instance.DemoEnd_Single = true;
		Singleton<GameManager>.Instance.LoadNextScene ("MainMenu");
	}
	
	public void callPlaySe(string seName)
	{
		if(Singleton<DemoManager>.Instance.DemoEnd == false)
		{
			Singleton<SoundManager>.Instance.PlaySE(seName);
		}
	}

	public void callStopSe(string seName)
	{
		Singleton<SoundManager>.Instance.StopSE(seName);
	}
}
