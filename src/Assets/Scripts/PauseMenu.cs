/*
 * Shows and hides the retry and retire confirmation windows by toggling their GameObjects, with
 * one open and one close method for each window.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject retryWindow;
    [SerializeField] private GameObject retireWindow;

    public void OpenRetryWindow()
    {
        retryWindow.SetActive(true);
    }

    public void CloseRetryWindow()
    {
        retryWindow.SetActive(false);
    }

    public void OpenRetireWindow()
    {
        retireWindow.SetActive(true);
    }

    public void CloseRetireWindow()
    {
        retireWindow.SetActive(false);
    }

}
