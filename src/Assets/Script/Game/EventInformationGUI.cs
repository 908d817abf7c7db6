/*
 * Shows a notice window over a dimming filter and lets the player accept or decline it. Opening
 * the window clears the game manager's reward-display flag and requests the player's old-event
 * rank. Yes opens the old-event reward window and hides the main menu; No only closes the notice.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0108 // C#なのにnewの所有権が放棄されていません

public class EventInformationGUI : MonoBehaviour {
    //1-----親GUIの設定------------------------------------------------------------
    //フィルター
    [SerializeField] private GameObject mFilter;
    //親GUI
    [SerializeField] private GameObject mParent;
	//旧イベントGUIへのコンポーネント
	[SerializeField] private OldEventGUI mOldEventGUI;
    //メインメニューGUI
    [SerializeField] private GameObject m_MainMenuGUI;

    //---------------------------------------------------------------------
    void Start () {

    }
    void Update () {

    }

    //フィルター調整
    private void  UpdateFade(float alpha) {
        // Color is a struct, so the alpha is changed on a copy and then written back to the
        // material.
        Color tempColor = mFilter.GetComponent<Renderer>().material.color;
        tempColor.a = alpha;
        mFilter.GetComponent<Renderer>().material.color = tempColor;

    } 
    public void  OpenFilter() {
        Hashtable ht = new Hashtable();
        ht.Add("from", 0.0f);
        // The tween goes from 0 to FilterAlphaRate, feeding each value to UpdateFade; a time of 0
        // gives the end alpha at once, and ignoretimescale keeps it running when the time scale is
        // 0.
        ht.Add ("to", Bass3Define.FilterAlphaRate);
        ht.Add("time", 0.0f);
        ht.Add("ignoretimescale", true);
        ht.Add("oncompletetarget", gameObject);
        ht.Add("onupdate", "UpdateFade");
        ht.Add("oncomplete", "CompleteFadeOut");
        iTween.ValueTo (gameObject, ht);
        mFilter.SetActive(true);
    } 

    //------------------------------
    //新イベント報酬獲得の通知を行うウィンドウを表示する
    //------------------------------
    public void  OpenWindow() {
		// The filter is shown before the notice so the window appears over the dimmed background.
		OpenFilter();
        mParent.SetActive(true);

		//イベント報酬獲得フラグをリセットして、演出表示されなくする
		Singleton<GameManager>.Instance.DrawEventRewardFlag = false;

		//旧イベント報酬受け取りの為ランキングを取得する
		Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
    } 

    //------------------------------
    //はい
    //------------------------------
    public void  TouchYesButton() {
        //旧イベント報酬受け取りウィンドウを開く
        mOldEventGUI.openEventRewardWindow();

        //メニューGUIを非表示
        m_MainMenuGUI.SetActive(false);

        //選択ウィンドウを消す。
        mFilter.SetActive(false);
        // The main menu stays hidden after the notice closes, leaving the reward window on its
        // own.
        mParent.SetActive(false);
    }


    //------------------------------
    //いいえ
    //------------------------------
    public void  TouchNoButton() {
        //選択ウィンドウを消す。
        mFilter.SetActive(false);
        // Unlike Yes, this leaves the main menu visible and opens no reward window, but the reward
        // flag cleared in OpenWindow stays false.
        mParent.SetActive(false);
    } 
}

#pragma warning restore 0108 // C#なのにnewの所有権が放棄されていません
