/*
 * Shows a modal dialog for connection, server, event and update problems, and acts on the button
 * the player presses. openDialog stores the window type and shows the touch filter. It attaches
 * the canvas to the GUICamera, picks a text file and either an OK button or a Yes/No pair for that
 * type, sets a language-suffixed title sprite and activates itself. closeDialog, closeYes and
 * closeNo hide the dialog and run follow-up actions keyed on the stored type. Every frame, Update
 * also gives the three buttons the GUICamera once none of them has a view camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkErrorDialog : MonoBehaviour
{
	public tk2dSprite m_SpriteTitle;
	public Text m_MessageText;
	public AutoTextSetter m_AutoTextSetter;

	public GameObject okButton;
	public GameObject yesButton;
	public GameObject noButton;

	/// <summary>
	/// Written by openDialog and read by the close handlers. A type with no branch (21, 22 or above
	/// 24) still opens, keeping the text and buttons from the last call.
	/// </summary>
	int					m_windowType;
	GameObject			m_callObject;

	[SerializeField] GameObject mFilter;						//タッチを防ぐフィルター

	[SerializeField]
	GameObject mWindow00;
	[SerializeField]
	GameObject mWindow01;

	/// <summary>
	/// Set only through setIsFishLogFlag. When it is true, pressing Yes on type 13 does not switch
	/// to the main menu.
	/// </summary>
	bool mIsFishLogFlag;				//ログから来た場合はtrue

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		findCameraUpdate ();
	}

	string SetDefaultText()
	{
		string messageText = "C#あ\n";

		return messageText;
	}

	void UpdateFade( float alpha )
	{
	}
	public void OpenFilter()
	{
		// Shown by openDialog and hidden only on closeDialog's non-type-6 path. closeYes and
		// closeNo leave it as it is.
		mFilter.SetActive( true );
	}
	public void closeFilter()
	{
		mFilter.SetActive( false );
	}

	/// <summary>
	/// OpenDialog
	/// ※windowTypeは
	///		0.サーバーがおかしい通信不可エラーダイアログ（戻る1択）
	///		1.日付が変わったけど通信できてないダイアログ（戻る1択）
	///		2.大会終了です。精算しますか？ダイアログ（はい、いいえ）
	///		3.サーバーと通信できないダイアログ（再試行、いいえ）
	///		4.通信できなくなったよダイアログ（戻る1択）
	///		5.新しいバージョンアップデートできるよダイアログ（はい、いいえ）
	///		6.新しいバージョンアップデートできるよダイアログ（アップデートのために閉じるボタンをならす必要あり、強制アップデート）
	/// </summary>
	public void openDialog( int windowType = 0, GameObject callObject = null )
	{
		m_windowType = windowType;
		m_callObject = callObject;

		// mWindow00 is the default frame. Types 16 and 17 swap to mWindow01 inside their branches.
		mWindow00.SetActive (true);
		mWindow01.SetActive (false);

		OpenFilter();

		//---
		GameObject o = gameObject.transform.Find("Canvas").gameObject;
		
		// Binds the canvas to the GUICamera object so the UI renders through it. If the canvas,
		// object or camera is missing, the canvas keeps whatever camera it already had.
		Canvas canvas = o.gameObject.GetComponent<Canvas>();
		if ( canvas)
		{
			GameObject tempObj = GameObject.Find("GUICamera");
			if ( tempObj )
			{
				Camera camera = tempObj.GetComponent<Camera>();
				if ( camera )
				{
					canvas.worldCamera = camera;
				}
			}
		}

		// Every branch resets this to the base name, and the language suffix is added afterwards.
		// A Japanese setting therefore gives "moji_window_newfield_jp" and any other language
		// gives "moji_window_newfield_en" for every type.
		string titleName = "moji_window_newfield";
		if( windowType == 0 )
		{
			m_AutoTextSetter.setTextFileName("connect/server_error",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			// Single-button types show only OK and call ResetCamera on its tk2dButton. closeDialog
			// handles the press.
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);

			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 1 )
		{
			m_AutoTextSetter.setTextFileName("connect/days_update",0);
			titleName += "updatetour_";
			titleName = "moji_window_newfield";

			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 2 )
		{
			m_AutoTextSetter.setTextFileName("connect/tour_end",0);
			titleName += "endtour_";
			titleName = "moji_window_newfield";

			// Yes/No types (2, 3, 5, 7, 8, 11, 12, 13, 20 and 24) hide OK and reset both buttons'
			// cameras. closeYes and closeNo handle the press.
			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 3 )
		{
			m_AutoTextSetter.setTextFileName("connect/connect_error",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";

			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 4 )
		{	
			m_AutoTextSetter.setTextFileName("connect/commu_offline",0);
			titleName += "commu_";
			titleName = "moji_window_newfield";

			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 5 )
		{
			m_AutoTextSetter.setTextFileName("connect/commu_version",0);
			titleName += "update_";
			titleName = "moji_window_newfield";

			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 6 )
		{
			// Uses the same text as type 5 but offers only OK. closeDialog opens a store page for
			// type 6 without hiding the dialog, so it stays on screen.
			m_AutoTextSetter.setTextFileName("connect/commu_version",0);
			titleName += "update_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}

		}
		else if( (windowType == 7) || (windowType == 8) || (windowType == 11))
		{
			m_AutoTextSetter.setTextFileName("connect/connect_error",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";

			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first ){
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second ){
				second.ResetCamera();
			}
		}
		else if( windowType == 9 )
		{
			m_AutoTextSetter.setTextFileName("connect/tour_end_finish",0);
			titleName += "endtour_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 10 )
		{
			m_AutoTextSetter.setTextFileName("connect/commu_maintenance",0);
			titleName += "maintenance_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 12 )
		{	
			m_AutoTextSetter.setTextFileName("connect/send_error",0);
			titleName += "maintenance_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 13 )
		{	
			m_AutoTextSetter.setTextFileName("connect/send_error_reconfirmation",0);
			titleName += "maintenance_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 14 )
		{
			m_AutoTextSetter.setTextFileName("connect/event_end_finish",0);
			titleName += "endtour_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 15 )
		{
			m_AutoTextSetter.setTextFileName("connect/ranking_error",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		//ここから先すぐ閉じるダイアログ
		else if( windowType == 16 )
		{	//　オフライン時ログインできない
			// Types 16 and 17 use the alternate frame, undoing the mWindow00 default set above.
			mWindow00.SetActive(false);
			mWindow01.SetActive(true);
			m_AutoTextSetter.setTextFileName("connect/offline_upgrade",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}

		}
		else if( windowType == 17 )
		{	//オフラインだった場合のデータ受信失敗時のダイアログ
			mWindow00.SetActive(false);
			mWindow01.SetActive(true);
			m_AutoTextSetter.setTextFileName("connect/offline_upgread_no_network",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 18 )
		{	
			m_AutoTextSetter.setTextFileName("connect/offline_network_error",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 19 )
		{
			m_AutoTextSetter.setTextFileName("connect/absent_profile",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 20)
		{	
			m_AutoTextSetter.setTextFileName("connect/receive_error",0);
			titleName += "maintenance_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}
		else if( windowType == 23 )
		{
			m_AutoTextSetter.setTextFileName("connect/commu_endservice",0);
			titleName += "servererror_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(true);
			yesButton.SetActive(false);
			noButton.SetActive(false);
			
			tk2dButton tudo = okButton.gameObject.GetComponent<tk2dButton> ();
			if( tudo ){
				tudo.ResetCamera();
			}
		}
		else if( windowType == 24)
		{	
			// Same text and layout as type 20. The two types differ only in what closeYes does.
			m_AutoTextSetter.setTextFileName("connect/receive_error",0);
			titleName += "maintenance_";
			titleName = "moji_window_newfield";
			
			okButton.SetActive(false);
			yesButton.SetActive(true);
			noButton.SetActive(true);
			tk2dButton first = yesButton.gameObject.GetComponent<tk2dButton>();
			if ( first )
			{
				first.ResetCamera();
			}
			tk2dButton second = noButton.gameObject.GetComponent<tk2dButton>();
			if ( second )
			{
				second.ResetCamera();
			}
		}

		// Any language other than Japanese gets the "_en" sprite.
		if ( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
		{
			titleName += "_en";
		}
		else
		{
			titleName += "_jp";
		}

		// ダイアログを開きます
		m_SpriteTitle.SetSprite( titleName );
		// Activation comes last, after the text, buttons and sprite are set.
		gameObject.SetActive( true );
	}
	/// <summary>
	/// OK handler. Type 6 opens a store page and leaves the dialog and filter up. Every other type
	/// hides both, and type 9 also hides the log GUI and loads the title scene.
	/// </summary>
	private void closeDialog()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		if(m_windowType == 6)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fishinggame");
		}
		else
		{
			closeFilter();
			// ダイアログを閉じます
			gameObject.SetActive( false );
			if(m_windowType == 9)
			{
				// メインメニューに移行します
				Singleton<InGameGUIManager>.Instance.LogGUI.SetActive(false);
				Singleton<GameManager>.Instance.LoadGameToTitle();
			}
		}
		
	}

	/// <summary>
	/// Yes handler. It hides only the dialog. The 12/13 chain and the later single checks are
	/// independent, and at most one of them matches a type.
	/// </summary>
	private void closeYes()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// ダイアログを閉じます
		gameObject.SetActive( false );

		//トーナメント終了後に出すダイアログで、はいを選択するとトーナメントを入手しに行く
		if( m_windowType == 12 )
		{
			// Yes after the type 12 send error asks NCMBEventManager to fetch tournament data
			// again.
			Singleton<NCMBEventManager>.Instance.SetTournamentData();
		}
		else if( m_windowType == 13 )
		{
			// Leaves for the main menu only when the dialog was not opened from the log.
			if (mIsFishLogFlag == false) {
					// メインメニューに移行します
					Singleton<GameManager>.Instance.LoadNextScene ("MainMenu");
					Singleton<InGameGUIManager>.Instance.LogGUI.SetActive (false);
			}
		}
		if(m_windowType == 5)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fishinggame");
		}
		if(m_windowType==20)
		{
			// Yes on the receive-error dialog (type 20) sets the re-receive flag, and No on it
			// clears the flag. The GameManager reads the flag.
			Singleton<GameManager>.Instance.IsReReceiveFlag = true;
		}
		if(m_windowType==24)
		{
			// Type 24 sets the event-data flag and immediately asks for the old event rank again.
			Singleton<GameManager>.Instance.IsReReceiveEventDataFlag = true;
			Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
		}

	}

	/// <summary>
	/// No handler, with a cancel sound. No on type 12 asks NCMBEventManager to open window 13, and
	/// No on type 13 asks for window 12. Declining keeps moving between the two dialogs until Yes
	/// is chosen.
	/// </summary>
	private void closeNo()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		// ダイアログを閉じます
		gameObject.SetActive( false );

		if( m_windowType == 12 )
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow(13);
		}
		else if( m_windowType == 13 )
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow(12);
		}
		if(m_windowType==20)
		{
			Singleton<GameManager>.Instance.IsReReceiveFlag = false;
		}	
		if(m_windowType==24)
		{
			Singleton<GameManager>.Instance.IsReReceiveEventDataFlag = false;
		}
	}

	/// <summary>
	/// Write-only property. It is the only way mIsFishLogFlag changes.
	/// </summary>
	public bool setIsFishLogFlag
	{
		set{ mIsFishLogFlag = value; }
	}

	/// <summary>
	/// Called each frame from Update. It assigns the camera only when all three tk2dButtons exist
	/// and none has a view camera. Once assigned, the check fails and the GUICamera search stops.
	/// If only some buttons have a camera, none are changed.
	/// </summary>
	void findCameraUpdate()
	{
		tk2dButton first = okButton.gameObject.GetComponent<tk2dButton>();
		tk2dButton second = yesButton.gameObject.GetComponent<tk2dButton>();
		tk2dButton third = noButton.gameObject.GetComponent<tk2dButton>();

		if ((first) && (second) && (third) && (first.viewCamera == null) && (second.viewCamera == null) && (third.viewCamera == null))
		{
			GameObject cameraUpdate = GameObject.Find("GUICamera");
			if ( cameraUpdate)
			{
				Camera camera = cameraUpdate.GetComponent<Camera>();
				if (camera)
				{
					first.viewCamera = camera;
					second.viewCamera = camera;
					third.viewCamera = camera;
				}
			}
		}
	}
}
