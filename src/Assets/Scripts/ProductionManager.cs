/*
 * Singleton holding the result, tutorial and game-start animation objects. GameStartAnimation
 * shows and plays the game-start animation, and EndGameStartAnimation hides it one second later
 * while clearing isGameStartExist, which GameStartExist exposes. EndRetryStopTime waits 1.25
 * seconds, then unpauses the game and hides the retry animation.
 */
using UnityEngine;
using System.Collections;

public class ProductionManager : Singleton<ProductionManager>
{
    [SerializeField] private FallBouncingAnimation OBAnimation;
    [SerializeField] private FallBouncingAnimation OBAnimationGirl;
    [SerializeField] private FallBouncingAnimation FailedAnimation;
    [SerializeField] private FallBouncingAnimation FailedAnimationGirl;
    [SerializeField] private FallBouncingAnimation timeOverAnimation;
    [SerializeField] private FallBouncingAnimation timeOverAnimationGirl;
    [SerializeField] private ScaleBouncingAnimation courceClearedAnimation;
    [SerializeField] private ScaleBouncingAnimation holeInOneAnimation;
    [SerializeField] private FallBouncingAnimation retryAnimation;

    //チュートリアルの自分の産卵枚数が多い時のアニメーション
    [SerializeField] private FallBouncingAnimation      TutorialAnimation;
    [SerializeField] private ScaleBouncingAnimation     TutorialCompleted;

    //ゲーム開始のアニメーション
    [SerializeField] private ScaleBouncingAnimation gameStart;

    /// <summary>
    /// Cleared by EndGameStartStopTime; otherwise set only through GameStartExist.
    /// </summary>
    [SerializeField] private bool isGameStartExist  = false;

    // retryStopTime
    private IEnumerator EndRetryStopTime()
    {
        // The game stays paused for 1.25 seconds while the retry animation shows.
        yield return new WaitForSeconds(1.25f);
        Singleton<GameManager>.Instance.IsPause = false;
        retryAnimation.gameObject.SetActive(false);
    }

    // ゲームスタートアニメ
    public void GameStartAnimation()
    {
        gameStart.gameObject.SetActive(true);
        gameStart.StartAnimation();
    }

    // 終了
    public void EndGameStartAnimation()
    {
        // The coroutine is started by name, so renaming EndGameStartStopTime breaks this without a
        // compile error.
        StartCoroutine("EndGameStartStopTime");
    }
    
    private IEnumerator EndGameStartStopTime()
    {
        yield return new WaitForSeconds(1.0f);
        gameStart.gameObject.SetActive(false);
        isGameStartExist = false;
    }

    public bool GameStartExist
    {
        set
        {
            isGameStartExist = value;
        }
        get
        {
            return isGameStartExist;
        }
    }
}
