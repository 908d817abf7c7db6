/*
 * Runs the data transfer screens opened from the options menu: issuing a transfer ID and password,
 * entering one to pull data in, and confirming the outcome. Button handlers switch panels and
 * start requests on NCMBEventManager, and each request sets one of three wait flags. Update polls
 * the manager's sync connection count and acts on a flag once that count reaches zero. The send
 * path creates codes in InitDataMigration, uploads them and then displays them, while the receive
 * path reads ReceiveDataTakeoverSendState, where 1 means success. The check path either closes out
 * the issued code or opens a yes/no confirmation, and OnEnable picks the starting panel from the
 * stored DataTakeoverFlag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// データ移行GUIスクリプト
/// </summary>
public class DataTakeoverGUI : Singleton<DataTakeoverGUI>{
    /// <summary>
    /// Codes produced by InitDataMigration and then copied into NiftyCloudData.
    /// </summary>
    string id;
    string password;
    [SerializeField]
    GameObject m_OptionGUI;
    [SerializeField]
    GameObject m_DataTakeoverBase;
    [SerializeField]
    GameObject m_DataTakeoverSave;
    [SerializeField]
    GameObject m_DataTakeoverSaveEnd;
    [SerializeField]
    GameObject m_DataTakeover;
    [SerializeField]
    GameObject m_DataTakeoverError;
    [SerializeField]
    GameObject m_DataTakeoverEnd;
    [SerializeField]
    GameObject m_DataTakeoverEndBase;
    [SerializeField]
    GameObject m_ConfirmationGUI;
    [SerializeField]
    GameObject m_MainMenuGUI;
    [SerializeField]
    GameObject mFilter;
    [SerializeField]
    AutoTextSetter m_ConfirmationText;
    [SerializeField]
    tk2dButton m_YesButton;
    [SerializeField]
    tk2dButton m_NoButton;
    [SerializeField]
    tk2dButton m_OkButton;
    [SerializeField]
    InputField mInputId;
    [SerializeField]
    InputField mInputPassword;
    
    [SerializeField]
    Text mDisplayId;
    [SerializeField]
    Text mDisplayPassword;
    [SerializeField]
    Text mDisplayUserId;

    /// <summary>
    /// Set while issued codes are being uploaded; Update shows the codes once the sync count
    /// reaches zero.
    /// </summary>
    bool m_SendWaitFlag;
    /// <summary>
    /// Set by CheckID while an entered code is being fetched.
    /// </summary>
    bool m_ReceiveWaitFlag;
    /// <summary>
    /// Set by OpenConfirmation while this device's own issued record is re-read.
    /// </summary>
    bool m_CheckDataTakeoverFlag;
    /// <summary>
    /// データ移行コードの作成
    /// </summary>
    void InitDataMigration()
    {
        //乱数のシード設定
        SaveData.RandomSeedChange(0);
        //ID作成
        id = SaveData.CreatePassword_Sub(8);
        //乱数のシード設定
        SaveData.RandomSeedChange(1);
        //パスワード作成
        password = SaveData.CreatePassword_Sub(4);
        //パスワードとIDが同一だったらもう一回パスワード作成
        if (id == password)
        {
            //乱数のシード設定
            SaveData.RandomSeedChange(2);
            password = SaveData.CreatePassword_Sub(4);
        }
        //GameManagerにパスワードとIDを設定
        Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword = password;
        // Both codes are stored and saved before the upload starts.
        Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId = id;
        //GameManagerを保存
        Singleton<GameManager>.Instance.Save();
    }

    private void Start() {
    }

    private void Update()
    {
        //データ引き継ぎ待機フラグが立っていたら
        if (m_SendWaitFlag)
        {
            //データ引き継ぎ用のデータの作成完了
            if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
            {
                //テキストとボタンのSETACTIVEを切る
                m_DataTakeoverSave.SetActive(false);
                // Upload finished: switch to the panel that shows the codes.
                m_DataTakeoverSaveEnd.SetActive(true);

                //データ引継ぎ申請しているか
                Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = true;
                //上記のデータ保存
                Singleton<GameManager>.Instance.Save();
                //テキストボックスにパスワードとID表示
                mDisplayId.text = Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId;
                mDisplayPassword.text = Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword;
                
                // Cleared before the follow-up read, so this block runs once per upload.
                m_SendWaitFlag = false;
                //自分が作成したデータ引き継ぎ情報を取得する　⇒ ObjectIdを保存する為
                Singleton<NCMBEventManager>.Instance.GetMYDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId, Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword);
            }
        }

        //データ引き継ぎ処理待機フラグが立っていたら
        if (m_ReceiveWaitFlag)
        {
            //データ引き継ぎ処理完了
            if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
            {
                //引継ぎ結果によってポップを切り替え
                if (Singleton<GameManager>.Instance.ReceiveDataTakeoverSendState == 1)
                {
                    // State 1 is success; any other value shows the error panel.
                    m_DataTakeover.SetActive(false);
                    m_DataTakeoverEnd.SetActive(true);

                    
                }
                else
                {
                    m_DataTakeover.SetActive(false);
                    m_DataTakeoverError.SetActive(true);
                }
                // Cleared in both branches so each result is handled once.
                m_ReceiveWaitFlag = false;
            }
        }

        if (m_CheckDataTakeoverFlag)
        {
            if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
            {
                // Cleared before acting, so the check runs once per OpenConfirmation.
                m_CheckDataTakeoverFlag = false;
                // The local flag and state 1 must both hold to close out the transfer; otherwise
                // the cancel confirmation opens.
                if (Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag && Singleton<GameManager>.Instance.ReceiveDataTakeoverSendState == 1)
                {
                    m_DataTakeoverSaveEnd.SetActive(false);
                    m_DataTakeoverEndBase.SetActive(true);
                    // Deletes the stored record by ObjectId and resets local data; ReturnMainMenu
                    // later reloads the title scene.
                    Singleton<NCMBEventManager>.Instance.DeleteDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId);
                    Singleton<GameManager>.Instance.DataTakeoverInitData();
                }
                else
                {
                    OpenFilter();

                    m_ConfirmationGUI.SetActive(true);
                    // The confirmation opens with the question text and Yes/No; TouchYesButton
                    // swaps to the second text and OK.
                    m_ConfirmationText.setTextFileName("data_takeover/data_takeover_confirmation00", 0);
                    m_YesButton.gameObject.SetActive(true);
                    m_NoButton.gameObject.SetActive(true);
                    m_OkButton.gameObject.SetActive(false);

                }

            }
        }


     
    }

    /// <summary>
    /// データ引継ぎ画面開いた時の処理
    /// </summary>
    private void OnEnable()
    {
        //データ引き継ぎ申請されていないか
        if (Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag)
        {
                    //セーブ終了された時の背景出力
            m_DataTakeoverSaveEnd.SetActive(true);
            // A code is already issued, so show the stored codes and re-read the own record
            // instead of showing the start panel.
            mDisplayId.text = Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId;
            mDisplayPassword.text = Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword;
            //データ引継ぎデータ取得
            Singleton<NCMBEventManager>.Instance.GetMYDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId, Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword);
            //引き継ぎ背景オフ
            m_DataTakeoverBase.SetActive(false);
        }
        else
        {
            m_DataTakeoverSaveEnd.SetActive(false);
            m_DataTakeoverBase.SetActive(true);
            // No code issued yet: show the start panel with the user id.
            mDisplayUserId.text = Singleton<GameManager>.Instance.NiftyCloudData.UserId;
        }
    }

    /// <summary>
    /// データ引き継ぎを閉じる処理
    /// </summary>
    private void CloseDataTakeover()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        //ポップを閉じる
        gameObject.SetActive(false);
        //オプションを開く
        m_OptionGUI.SetActive(true);
    }

    /// <summary>
    /// 引継セーブ画面を開く処理
    /// </summary>
    private void OpenDataTakeoverSave()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_DataTakeoverBase.SetActive(false);
        m_DataTakeoverSave.SetActive(true);
    }

    /// <summary>
    /// データ引き継ぎ背景に戻る処理
    /// </summary>
    private void BackDataTakeoverBase()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        m_DataTakeoverBase.SetActive(true);
        mDisplayUserId.text = Singleton<GameManager>.Instance.NiftyCloudData.UserId;
        m_DataTakeoverSave.SetActive(false);
    }


    /// <summary>
    /// 引継ロード画面を開く処理
    /// </summary>
    private void OpenDataTakeover()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_DataTakeoverBase.SetActive(false);
        m_DataTakeover.SetActive(true);
    }

    /// <summary>
    /// データ引き継ぎ背景に戻る処理
    /// </summary>
    private void BackDataTakeover()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        m_DataTakeoverBase.SetActive(true);
        mDisplayUserId.text = Singleton<GameManager>.Instance.NiftyCloudData.UserId;
        m_DataTakeover.SetActive(false);
    }

    /// <summary>
    /// 引継セーブ成功画面を開く処理
    /// </summary>
    private void OpenDataTakeoverSaveEnd()
    {
        // The flag is set before generating and uploading, so Update can finish the step when the
        // sync ends.
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        //帰ってきた時にデータ引き継ぎ情報作成チェック入れるの忘れないようにフラグをいれておく
        m_SendWaitFlag = true;
        //データ引き継ぎ用のキーを作成
        InitDataMigration();
        //データ引き継ぎ用のデータの作成
        Singleton<NCMBEventManager>.Instance.SetDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId, Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword);
    }

    /// <summary>
    /// フィルター表示
    /// </summary>

    public void OpenFilter() {
        
        // Tweens from FilterAlphaRate to the same value in zero time, so UpdateFade jumps the
        // filter straight to that alpha; ignoretimescale keeps it working while time is paused.
        Hashtable hash = new Hashtable();

        hash.Add("from", Bass3Define.FilterAlphaRate);
        hash.Add("to", Bass3Define.FilterAlphaRate);
        hash.Add("time", 0f);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "UpdateFade");
        hash.Add("oncomplete", "CompleteFadeOut");
        iTween.ValueTo(gameObject, hash);

        mFilter.SetActive(true);

    }

    /// <summary>
    /// Called by the tween on each update; changes only the alpha of the filter material's color.
    /// </summary>
    private void UpdateFade(float alpha) {
        Color color = mFilter.GetComponent<Renderer>().material.color;
        color.a = alpha;
        mFilter.GetComponent<Renderer>().material.color = color;
    }

    /// <summary>
    /// 確認画面への移行
    /// </summary>
    private void OpenConfirmation()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        //取得正常処理
        Singleton<NCMBEventManager>.Instance.GetMYDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId, Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword);
        // Update handles the result once the sync count drops to zero.
        m_CheckDataTakeoverFlag = true;
        
    }

    /// <summary>
    /// 確認画面ではいが押された処理
    /// </summary>
    private void TouchYesButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_ConfirmationText.setTextFileName("data_takeover/data_takeover_confirmation01", 0);
        m_YesButton.gameObject.SetActive(false);
        m_NoButton.gameObject.SetActive(false);
        m_OkButton.gameObject.SetActive(true);

        // Yes cancels the issued code by deleting its record and clearing the flag, so OnEnable
        // shows the start panel next time.
        Singleton<NCMBEventManager>.Instance.DeleteDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId);
        Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = false;
    }

    /// <summary>
    /// 確認画面でいいえがおされた処理
    /// </summary>
    private void TouchNoButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");

        mFilter.SetActive(false);
        m_ConfirmationGUI.SetActive(false);
    }

    private void TouchOkButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        mFilter.SetActive(false);
        m_ConfirmationGUI.SetActive(false);
        // OK returns to the save panel, where a new code can be issued.
        m_DataTakeoverSave.SetActive(true);
        m_DataTakeoverSaveEnd.SetActive(false);
    }

    private void OpenDataTakeoverHelpURL()
    {
        string url = string.Empty;

        
        // Picks the guide URL by platform: iOS, Android split by KindleCheck, and any other
        // platform falls back to the Amazon guide; a language suffix is then appended.
        switch (Application.platform) {
        case RuntimePlatform.IPhonePlayer:
            url = Bass3Define.DataInheritanceGuide_Ios;
            break;
        case RuntimePlatform.Android:
            if (Singleton<GameManager>.Instance.KindleCheck())
                url = Bass3Define.DataInheritanceGuide_Amazon;
            else
                url = Bass3Define.DataInheritanceGuide_Google;
            break;
        default:
            url = Bass3Define.DataInheritanceGuide_Amazon;
            break;
        }

        SystemLanguage lang = LanguageManager.Instance.inLanguage;

        switch ( lang ) {
            case SystemLanguage.Japanese:
                url += Bass3Define.Html_Jp;
                break;
            default:
                url += Bass3Define.Html_En;
                break;
        }


        Application.OpenURL( url );

        Singleton<SoundManager>.Instance.PlaySE("seButton");




    }




    /// <summary>
    /// メインメニューに戻るボタン処理
    /// </summary>
    void ReturnMainMenu()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        Wait();
        m_DataTakeoverEndBase.SetActive(false);
        gameObject.SetActive(false);
        // After a completed transfer, reloads the title scene, clears the flag and sets the status
        // back to main menu.
        Singleton<GameManager>.Instance.LoadNextScene("Title");
        Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = false;
        Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
    }

    /// <summary>
    /// 間レート合いを作る為の待ち時間設ける
    /// </summary>
    /// <returns></returns>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
    }

    

    /// <summary>
    /// 失敗時のメインメニュー
    /// </summary>
    private void ReturnMainmenu2()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_DataTakeoverEnd.SetActive(false);
        gameObject.SetActive(false);
        // Closes the receive-success panel, rebuilds the NPCs and shows the main menu without
        // loading a scene.
        Singleton<NPCManager>.Instance.DestroyNpc();
        Singleton<NPCManager>.Instance.createNpc();
        m_MainMenuGUI.SetActive(true);
    }


    /// <summary>
    /// 引継IDチェック処理
    /// </summary>
    private void CheckID()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // The flag is set before the request so Update picks up the result.
        m_ReceiveWaitFlag = true;
        Singleton<NCMBEventManager>.Instance.GetDataMigrationData(mInputId.text, mInputPassword.text);

    }

    /// <summary>
    /// データ引き継ぎエラーページからデータ引き継ぎページに移行
    /// </summary>
    private void BackDataTakeoverError()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_DataTakeover.SetActive(true);
        m_DataTakeoverError.SetActive(false);

    }

    /// <summary>
    /// データ引き継ぎIDの入力
    /// </summary>
    private void OpenEditID() {
        mInputId.ActivateInputField();
    }

    /// <summary>
    /// データ引き継ぎPASSの入力
    /// </summary>
    private void OpenEditPassword()
    {
        mInputPassword.ActivateInputField();
    }

    /// <summary>
    /// データ引き継ぎ情報作成処理テスト
    /// </summary>
    private void test()
    {
        // Issues and uploads codes without setting the wait flag, so no panel change follows.
        InitDataMigration();
        Singleton<NCMBEventManager>.Instance.SetDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId, Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword);
    }

    private void test2()
    {
        // Fetches using the codes this device issued.
        Singleton<NCMBEventManager>.Instance.GetDataMigrationData(Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId, Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword);
    }
}
