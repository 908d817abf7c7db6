/*
 * Fades the fishing-end panel in when it is enabled, then uses EndAnime as a two-step switch. On
 * the first call outside a tournament and without the DIRECT flag, it may show a movie button
 * instead of moving on. Otherwise the first call starts a fade-out and sets mEndAnimeFlag. The
 * next call clears the flag, opens the fish log in LandingState and hides this object.
 */
using UnityEngine;

public class FishingEndGUI : MonoBehaviour {

    [SerializeField] private SpriteAlphaBouncingAnimation m_FishingEndAlphaAnim = null;
    [SerializeField] private FishLogGUI m_FishLogGUI = null;
    [SerializeField, Header("延長ボタン無しでのアニメーション時間")]
    private float m_SecondTime;
    /// <summary>
    /// Set once the fade-out has started. While it is false, EndAnime checks the movie button; once
    /// it is true, the next EndAnime closes the panel.
    /// </summary>
    private bool mEndAnimeFlag;

    private void Start() {
    }

    private void OnEnable() {

        // In a tournament or with the DIRECT flag set, the animation is given the shorter
        // m_SecondTime.
        if((GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tournament) || ItemManager.Instance.FlagCheckNum(ItemManager.EffectFlagNum.DIRECT) == true) m_FishingEndAlphaAnim.SetTime(m_SecondTime);

        if (ItemManager.Instance.FlagCheckNum(ItemManager.EffectFlagNum.DIRECT) == true)
        {
            // With DIRECT set, the animation starts from 0 and its last alpha is set to 1. The
            // other branch leaves the last alpha as an earlier call left it, for example 0 from
            // EndAnimationInit or ReStartInit.
            m_FishingEndAlphaAnim.OnAnimationUpdate(0f);
            m_FishingEndAlphaAnim.SetlastAlpha(1f);
            m_FishingEndAlphaAnim.StartAnimation();
        }
        else {
            m_FishingEndAlphaAnim.OnAnimationUpdate(0f);
            m_FishingEndAlphaAnim.StartAnimation();
        }
    }


    private void EndAnime() {
        if(mEndAnimeFlag == false) {
            // 動画ボタンを出すかどうか
            if (GameManager.Instance.GameStatus != GameManager.GameStatusNum.Tournament)
            {
                // 一定間隔終わって、宝箱まで放置した状態。宝箱に動画ボタンが表示されてないなら表示してもらう
                if (ItemManager.Instance.FlagCheckNum(ItemManager.EffectFlagNum.DIRECT) == false)
                {
                    // When a reward is ready, only the movie button is drawn and the flag stays
                    // false, so the next EndAnime call runs this check again.
                    if (InGameGUIManager.Instance.RewardIsReady == true)
                    {
                        InGameGUIManager.Instance.DrawTimeUpMovieButton();
                    }
                    else
                    {
                        EndAnimationInit();
                        mEndAnimeFlag = true;
                    }
                }
                else
                {
                    EndAnimationInit();
                    mEndAnimeFlag = true;
                }
            }
            else {
                EndAnimationInit();
                mEndAnimeFlag = true;
            }
        }
        else {
            // This is the second call after the fade-out, so the flag is reset for the next time
            // the panel is used.
            mEndAnimeFlag = false;
            // 図鑑に自動でいくよう変更
            m_FishLogGUI.OpenFishLog(FishLogGUI.OpenType.LandingState);
            this.gameObject.SetActive(false);                                                       // エンドGUI非表示
        }
    }


    /// <summary>
    /// 終了GUIの表示を変更する
    /// </summary>
    public void EndAnimationInit() {
        // The flag is set here as well, so calling this method from outside also makes the next
        // EndAnime close the panel.
        mEndAnimeFlag = true;
        m_FishingEndAlphaAnim.OnAnimationUpdate(1f);
        m_FishingEndAlphaAnim.SetlastAlpha(0f);
        m_FishingEndAlphaAnim.StartAnimation();

    }

    /// <summary>
    /// リスタートするときに初期化する
    /// </summary>
    public void ReStartInit() {
        // Resets both ends of the fade to 0 without starting it.
        m_FishingEndAlphaAnim.OnAnimationUpdate(0f);
        m_FishingEndAlphaAnim.SetlastAlpha(0f);
    }
}
