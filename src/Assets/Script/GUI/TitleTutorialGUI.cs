/*
 * Handles the two answers to the tutorial prompt. Both answers play the button sound, hide the
 * prompt, set FirstStart, save, load the next scene and then request a cloud save. Yes sets the
 * tutorial state and the CircleLake course and loads Game. Skip loads MainMenu and logs an
 * analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleTutorialGUI : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonTouchYes()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        // The tutorial flags and the course are set before the Game scene load is requested.
        Singleton<GameManager>.Instance.IsTutorialStartFlag = true;
        this.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tutorial;
        Singleton<GameManager>.Instance.setCourseType(GameManager.CourseType.CircleLake);
        Singleton<GameManager>.Instance.StartPlaceTutorialFlag = true;

        // FirstStart is read here before it is set to true below, so the first-start items are
        // initialised only on the first answer given.
        if( Singleton<GameManager>.Instance.PlayerData.FirstStart == false )
        {
            Singleton<GameManager>.Instance.PlayerData.InitFastStartItemNum();
        }
        
        Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
        Singleton<GameManager>.Instance.Save();

        Singleton<GameManager>.Instance.LoadNextScene("Game");

        Singleton<GameManager>.Instance.SetCloudData_SaveConnect();

    }

    public void ButtonTouchSkip()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        this.gameObject.SetActive(false);

        if( Singleton<GameManager>.Instance.PlayerData.FirstStart == false )
        {
            Singleton<GameManager>.Instance.PlayerData.InitFastStartItemNum();
        }

        Singleton<GameManager>.Instance.PlayerData.FirstStart = true;

        Singleton<GameManager>.Instance.Save();
        Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
        GoogleAnalyticsV3.instance.LogEvent("First", "TutorialCancel", "Label", 0);

        Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
    }
}
