/*
 * Handles the Android back key by opening one of two menus, depending on whether a game is in
 * progress, along with a dimming filter and, when allowed and loaded, a rectangle ad; it also sets
 * GameManager.IsOpenBackKeyWindowFlag. The button handlers close that menu or swap it for a
 * confirm window, whose Yes either quits the app or ends the current session. mtouchBackKeyFlag
 * blocks reopening until a return handler clears it. mOpenWindowFlag records which menu was
 * opened, mQuitButtonFlag records what Yes confirms, and mCloseInterstitialFlag makes Update wait
 * for an interstitial ad to close before changing scene.
 */
using UnityEngine;

public class BackKeyWindowGUI : MonoBehaviour {

    [SerializeField]
    private GameObject mFilter;					        // フィルターのゲームオブジェクトFIlter
    [SerializeField]
    private GameObject mGUI;
    [SerializeField]
    private GameObject mGameNowGUI;
    [SerializeField]
    private GameObject mQuitWindowGUI;
    [SerializeField]
    private AutoTextSetter mText;
    [SerializeField]
    private tk2dSprite m_QuitButton;

    /// <summary>
    /// Set after tournament data is sent; Update then waits until the sync connection count is zero
    /// again before loading the title.
    /// </summary>
    private bool mSendEndFlag;
    private bool mErrorSendEndFlag;
    /// <summary>
    /// When true in tournament mode, Update sends the tournament data once no sync connection is
    /// pending, then clears this flag so the send happens once.
    /// </summary>
    private bool mCheckTournamentProfileId;

    // Use this for initialization
    void Start() {
        // 初期化
        mGUI.SetActive(false);
        // Starting false lets the first Escape press open a window.
        mtouchBackKeyFlag = false;
        mSendEndFlag = false;
        mErrorSendEndFlag = false;

        // In tournament mode the quit button gets a language-specific sprite: the suffix is "jp"
        // for Japanese and "en" for every other language.
        if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
            string fileName = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
            m_QuitButton.SetSprite("addon_botton_weighin_" + fileName);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Reacts only on Android and only while no back-key window is open; the flag stays true
        // until a return handler clears it, so repeated presses never stack windows.
        if( !mtouchBackKeyFlag && Application.platform == RuntimePlatform.Android && Input.GetKeyDown( KeyCode.Escape ) ) {
            // mOpenWindowFlag remembers which window was shown so the return, quit and No handlers
            // hide or restore that same one.
            if ( Singleton<GameManager>.Instance.IsInGameFlag ) {
                mOpenWindowFlag = true;
                mGameNowGUI.SetActive( true );
            }else {
                mOpenWindowFlag = false;
                mGUI.SetActive( true );
            }
                    
            OpenFilter();
            mtouchBackKeyFlag = true;
            if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) {
                AdmobRectangleManager.Instance.show();
            }
            Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = true;
        }

        // トーナメントなら
        if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {

            // 記録を送信し終わったら
            if( mCheckTournamentProfileId && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 ) {
                Singleton<NCMBEventManager>.Instance.setIsFishLogFlag( false );
                // 記録データをサーバーに送信
                Singleton<NCMBEventManager>.Instance.SetTournamentData();
                mSendEndFlag = true;
                mCheckTournamentProfileId = false;

            } else if(mSendEndFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 ) {
                Singleton<GameManager>.Instance.LoadGameToTitle();
                mSendEndFlag = false;
            }
        }
        // インタースティシャル広告が閉じたら
        if ( mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial ) {
            mCloseInterstitialFlag = false;
            // 再度インタースティシャル広告をロード
            Singleton<GameManager>.Instance.RequestInterstitial();
            if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
                GameObject obj = Singleton<InGameGUIManager>.Instance.LogGUI;
                // ログのGUIコンポーネントを取得
                LogGUI logGUI = obj.GetComponent<LogGUI>();
                // ログをメインメニューに戻す
                logGUI.MainMenuReturn();
                Singleton<InGameGUIManager>.Instance.DeleteGUI();
            } else if( Singleton<InGameGUIManager>.IsCreateAlive ) {
                Singleton<GameManager>.Instance.LoadGameToTitle();
            } else {
                Singleton<DemoManager>.Instance.DemoEnd_Single = true;
                Singleton<GameManager>.Instance.LoadNextScene( "MainMenu" );
            }
        }
    }

    // フィルターを閉じる
    public void closeFilter() {
        mFilter.SetActive( false );
    }

    // フィルターの透明度変更
    private void UpdateFade( float alpha ) {
        Color self_color = mFilter.GetComponent<Renderer>().material.color;
        self_color.a = alpha;
        mFilter.GetComponent<Renderer>().material.color = self_color;
    }

    // フィルターを開く
    public void OpenFilter() {
        mFilter.SetActive(true);
    }

    /// <summary>
    /// Closes whichever window the back key opened, hides the filter and ad, and clears both open
    /// flags so the next Escape press works again.
    /// </summary>
    private void touchReturnButton() {
        if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) {
            AdmobRectangleManager.Instance.hide();
        }
        mtouchBackKeyFlag = false;
        closeFilter();

        if ( mOpenWindowFlag ) {
            mGameNowGUI.SetActive( false );
        } else {
            mGUI.SetActive( false );
        }

        Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = false;
    }

    /// <summary>
    /// Opens the confirm window for quitting the app; setting mQuitButtonFlag makes touchYesButton
    /// call Application.Quit. The filter stays on.
    /// </summary>
    private void touchQuitAppButton() {
        mQuitButtonFlag = true;
        // Admobのレクタングル広告ロードしてたら非表示
        if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) {
            AdmobRectangleManager.Instance.hide();
        }

        if ( mOpenWindowFlag ) {
            mGameNowGUI.SetActive( false );
        } else {
            mGUI.SetActive( false );
        }
        mQuitWindowGUI.SetActive( true );
        // メッセージテキストを取得して表示
        mText.setTextFileName( "common/app_end_dialog", 1 );
    }

    /// <summary>
    /// Opens the confirm window for ending the session from the in-game window; clearing
    /// mQuitButtonFlag routes Yes to the session-end path, and the message differs in tournament
    /// mode.
    /// </summary>
    private void touchQuitButton() {
        // Admobのレクタングル広告ロードしてたら非表示
        if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) {
            AdmobRectangleManager.Instance.hide();
        }
        mQuitButtonFlag = false;

        mGameNowGUI.SetActive( false );
        mQuitWindowGUI.SetActive( true );
        // メッセージテキストを取得して表示
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
            mText.setTextFileName("tournament/tournament_weight_in", 1);
        } else {
            mText.setTextFileName("common/fish_end_dialog", 1);
        }
    }
    /// <summary>
    /// Goes back from the confirm window to the window recorded by mOpenWindowFlag and shows the
    /// rectangle ad again.
    /// </summary>
    private void touchNoButton() {
        mQuitWindowGUI.SetActive( false );
        if ( mOpenWindowFlag ) {
            mGameNowGUI.SetActive( true );
        } else {
            mGUI.SetActive( true );
        }
        // Admobのレクタングル広告を表示
        if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) {
            AdmobRectangleManager.Instance.show();
        }
    }

    /// <summary>
    /// Either quits the app or ends the session; the session path unpauses time, closes every
    /// window and the filter, then routes by game status.
    /// </summary>
    private void touchYesButton() {
        if( mQuitButtonFlag ) {
            Application.Quit();
        } else {
            if ( Time.timeScale == 0 ) {
                Time.timeScale = 1;
            }
            // Admobのレクタングル広告を非表示
            if( !Singleton<GameManager>.Instance.IsAdNoDisplay ) {
                AdmobRectangleManager.Instance.hide();
            }

            mQuitWindowGUI.SetActive( false );
            mGameNowGUI.SetActive( false );
            closeFilter();
            // Preview sessions end here, either by ending the preview or by going to MainMenu when
            // no PreviewGameManager is alive, and skip the rest of the method.
            if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview ) {
                if ( !Singleton<PreviewGameManager>.IsCreateAlive ) {
                    Singleton<DemoManager>.Instance.DemoEnd_Single = true;
                    Singleton<GameManager>.Instance.LoadNextScene( "MainMenu" );
                }else {
                    Singleton<PreviewGameManager>.Instance.EndPreview();
                }
                return;
            }

            // トーナメントなら
            if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
                if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded) {
                    // インタースティシャル広告が閉じたフラグをオンにする
                    mCloseInterstitialFlag = true;
                    // インタースティシャル広告を表示
                    AdMobInterstitialManager.Instance.show(false);
                } else {
                    GameObject obj = Singleton<InGameGUIManager>.Instance.LogGUI;
                    // ログのGUIコンポーネントを取得
                    LogGUI logGUI = obj.GetComponent<LogGUI>();
                    // ログをメインメニューに戻す
                    logGUI.MainMenuReturn();
                    Singleton<InGameGUIManager>.Instance.DeleteGUI();
                }
            }

            // Runs for every non-preview session, tournament included, after the tournament branch
            // above.
            Singleton<GameManager>.Instance.SendWeeklyFishData();

            if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tournament ) {
                // インタースティシャル広告がロードされていたら
                if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded ) {
                    // インタースティシャル広告が閉じたフラグをオンにする
                    mCloseInterstitialFlag = true;
                    // インタースティシャル広告を表示
                    AdMobInterstitialManager.Instance.show( false );

                } else if ( Singleton<InGameGUIManager>.IsCreateAlive ) {
                    Singleton<GameManager>.Instance.LoadGameToTitle();
                } else {
                    Singleton<DemoManager>.Instance.DemoEnd_Single = true;
                    Singleton<GameManager>.Instance.LoadNextScene( "MainMenu" );
                }
            }

            Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = false;
        }
    }

    /// <summary>
    /// Like touchReturnButton, but always hides the in-game window regardless of mOpenWindowFlag.
    /// </summary>
    private void touchReturnButtonGameNow() {
        // Admobのレクタングル広告ロードしてたら非表示
        if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdmobRectangleManager.Instance.IsRectangleReady() ) {
            AdmobRectangleManager.Instance.hide();
        }
        mtouchBackKeyFlag = false;
        closeFilter();

        mGameNowGUI.SetActive( false );
        Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = false;
    }

    private bool mtouchBackKeyFlag;
    private bool mOpenWindowFlag;
    /// <summary>
    /// True when the confirm window asks about quitting the app, false when it asks about ending
    /// the session.
    /// </summary>
    private bool mQuitButtonFlag;
    private bool mCloseInterstitialFlag;
}
