/*
 * Title screen handlers. Starting the game loads the MainMenu scene directly, while closing the
 * tutorial window also hides the start button before loading the same scene.
 */
using UnityEngine;

public class TitleGUIManager : MonoBehaviour {

    [SerializeField]
    private GameObject          tutorialWindow;
    [SerializeField]
    private GameObject          gameStartButton;

    // Use this for initialization
    void Start () {

    }

    private void TouchGameStart()
    {
        Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
    }

    private void OpenTutorial()
    {
        tutorialWindow.SetActive(true);
    }

    private void CloseTutorial()
    {
        tutorialWindow.SetActive(false);
        gameStartButton.SetActive(false);

        Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
    }
}
