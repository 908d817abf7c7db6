/*
 * Plays the mission-failed screen. It darkens the screen, stops the stage timer and plays the fail
 * jingle, then runs a drop animation, a rotation and a timed display. After that it opens the fish
 * log or the battle mission log, depending on the mission type, and deactivates itself. Update
 * dispatches on mState every frame and logs the state number each time. It does nothing in
 * WaitRotation, so the sequence leaves that state only when mState is changed from outside Update.
 */
using UnityEngine;
using System.Collections;

public class MissionFailedGUIMove : MonoBehaviour {
    
    [SerializeField]
    private float  mInScreenWaitTime;//画面に表示しているウェイト時間(秒)

    [SerializeField]
    private StateType mState;

    private float mTime; //時間

    [SerializeField]
    private FallBouncingAnimation mFallBouncingAnimeStart;

    [SerializeField]
    private AutoScalePosition mAutoScalePosStart;

    [SerializeField]
    private RotationBouncingAnimation mFallBouncingAnimeRotation;

    [SerializeField]
    private GameObject filter;//黒いフィルター

    //フィシュLOGGUI
    [SerializeField]
    private FishLogGUI m_FishLogGUI;
    //バトルミッションログGUI
    [SerializeField]
    private BattleMissionLogGUI m_BattleMissionLogGUI;
    //進行状態
    public enum StateType
    {
        Init,//初期化
        InitStart,//アニメーション開始
        InitStartRotation,//アニメーション回転開始
        InitEndRotation,//アニメーション回転終了
        WaitRotation,//アニメーション回転中
        Wait,//画面表示中
        MoveMissionSelect,//魚追加ミッションセレクトへ移動
    };

    // Use this for initialization
    void Start () {

        //フェードアウト
        FadeOut();

        // Init runs on the first Update after the fade has started.
        mState = StateType.Init;
    }
	
	// Update is called once per frame
	void Update () {
        switch (mState)
        {

            case StateType.Init://初期化
                Init();
                break;
            case StateType.InitStart://アニメーション開始
                StartMove();
                break;
            case StateType.InitStartRotation://アニメーション回転開始
                StartRotation();
                break;
            case StateType.WaitRotation://アニメーション回転中
                break;
            case StateType.InitEndRotation://アニメーション回転終了
                EndRotation();
                break;
            case StateType.Wait://画面表示中
                Wait();
                break;
            case StateType.MoveMissionSelect:
                MoveMissionSelect();
                break;
        }

        // Logs the numeric state on every frame, e.g. 5 while in Wait.
        Singleton<DebugManager>.Instance.DebugLog("mState " + (int)mState);
    }

    //フエードアウト
    public void FadeOut()
    {
        Hashtable hash = new Hashtable();

        // Zero-length tween that drives UpdateFade straight to FilterAlphaRate, ignoring the time
        // scale.
        hash.Add("from", 0.0f);
        hash.Add("to", Bass3Define.FilterAlphaRate);
        hash.Add("time", 0.0f);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("onupdate", "UpdateFade");
        hash.Add("oncomplete", "CompleteFadeOut");

        iTween.ValueTo(gameObject, hash);

        filter.SetActive(true);
    }

    /// <summary>
    /// αブレンドを更新する
    /// </summary>
    /// <param name="alpha">アルファ</param>
    void UpdateFade(float alpha){
        // Only the alpha channel of the filter material is replaced.
        Color co = filter.GetComponent<Renderer>().material.color;
        co.a = alpha;
        filter.GetComponent<Renderer>().material.color = co;
    }

    //初期化
    void Init()
    {
        // Moves to InitStart before the other calls, so Init runs only once.
        mState = StateType.InitStart;

        Singleton<StageFlow>.Instance.IsTimeTimer = false;
        Singleton<GameManager>.Instance.NpcPauseFlag = false;

        Singleton<SoundManager>.Instance.PlaySE("jingFail");
    }

    //移動開始
    void StartMove()
    {
        // Called on every frame while the state is InitStart, passing the scale from
        // AutoScalePosition each time.
        mFallBouncingAnimeStart.StartAnimation(mAutoScalePosStart.Scale);
    }

    //回転開始
    void StartRotation()
    {
        if (mState == StateType.InitStart)
        {
            //回転アニメーション開始
            mTime = 0.0f;
            mFallBouncingAnimeRotation.StartAnimation();
            mState = StateType.WaitRotation;
        }
    }

    //回転終了
    void EndRotation()
    {
        // Resets the timer so that Wait counts mInScreenWaitTime from the end of the rotation.
        mTime = 0.0f;
        mState = StateType.Wait;
    }

    //待機
    void Wait()
    {
        mTime += Time.deltaTime;
        // When the display time is exceeded, the next frame opens the log screen.
        if (mTime > mInScreenWaitTime)
        {
            mState = StateType.MoveMissionSelect;
        }
    }

    //ミッションセレクト画面に移動
    void MoveMissionSelect()
    {
        // Any mission type other than Mission or VS_Mission opens no log; the object is
        // deactivated regardless.
        if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Mission)
        {
            //ミッションセレクト画面に移動
            m_FishLogGUI.OpenFishLog(FishLogGUI.OpenType.LandingState);
        }
        else if (Singleton<GameManager>.Instance.GetMissionInformation.missionType ==  GameManager.MissionType.VS_Mission)
        {
            m_BattleMissionLogGUI.OpenBattleMissionLog(BattleMissionLogGUI.OpenType.LandingState);
        }
        
        gameObject.SetActive(false);
    }
}
