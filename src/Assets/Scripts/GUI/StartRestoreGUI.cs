/*
 * Drives the title screen's restore confirmation dialog. Enabling it shows Yes/No with a prompt.
 * Yes starts a network check, and a coroutine polls each frame until the sync ends, then either
 * opens an error window and clears the restore flag or switches to the Ok-only result state and
 * calls CloudDataConnect. No and Ok just hide the dialog.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// タイトル　→　リストア確認GUI
/// </summary>
public class StartRestoreGUI : Singleton<StartRestoreGUI> {
	
	//リストアGUI説明文
	[SerializeField]
	private AutoTextSetter mRestoreText;
	
	//リストアGUIYesボタン
	[SerializeField]
	private GameObject mYesButton;
	
	//リストアGUIfNoボタン
	[SerializeField]
	private GameObject mNoButton;
	
	//リストアGUIOkボタン
	[SerializeField]
	private GameObject mOkButton;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable()
	{
		// Resetting here matters because the result methods leave Yes/No hidden, so reopening the
		// dialog would otherwise show only Ok.
		mYesButton.SetActive(true);
		mNoButton.SetActive(true);
		mOkButton.SetActive(false);
		mRestoreText.setTextFileName("common/start_restore", 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// リストアGUIのYesボタン
	/// </summary>
	/// <returns>なし</returns>
	public void TouchRestoreYesButton()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
		
		// Started by name, so the string must match the coroutine method below.
		StartCoroutine("CheckConnectNifty_RestoreYesButton");

		Singleton<GameManager>.Instance.isRestore = true;
	}
	
	//通信の終了待ち
	IEnumerator CheckConnectNifty_RestoreYesButton()
	{
		while(Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
		{
			// Yielding null resumes the loop once per frame until the sync stops.
			yield return null;
		}
		
		//通信できなかったらエラー表示
		if( ! Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && ! Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() )
		{
			//オフラインの時は、オフラインのエラーウィンドウを表示
			if(Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == (int)NCMBEventManager.NetworkState.NCMBException)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ErrorGUI._eErrorType.Offline, null);					
			}else
				//メンテナンス中の時は、メンテナンスのエラーウィンドウを表示
				if(Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == (int)NCMBEventManager.NetworkState.OutOfService)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ErrorGUI._eErrorType.Maintenance, null);		
			}
			
			// This runs even when the error number matches neither case, so the restore is
			// cancelled with no window shown.
			Singleton<GameManager>.Instance.isRestore = false;
			yield break;
		}
		
		RestoreSuccess();
	}
	
	/// <summary>
	/// リストアのNoボタン
	/// </summary>
	/// <returns>なし</returns>
	public void TouchRestoreNoButton()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// リストアのOkボタン
	/// </summary>
	/// <returns>なし</returns>
	public void TouchRestoreOkButton()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// リストア成功時のメソッド
	/// </summary>
	/// <returns>なし</returns>
	public void RestoreSuccess()
	{
		mYesButton.SetActive(false);
		mNoButton.SetActive(false);
		mOkButton.SetActive(true);
		mRestoreText.setTextFileName("common/restore_success", 0);
		
		Singleton<GameManager>.Instance.CloudDataConnect();
	}
	
	/// <summary>
	/// リストア不成功時のメソッド
	/// </summary>
	/// <returns>なし</returns>
	public void RestoreFailure()
	{
		mYesButton.SetActive(false);
		mNoButton.SetActive(false);
		mOkButton.SetActive(true);
		
		Singleton<GameManager>.Instance.CloudDataConnect();
		
		// Unlike RestoreSuccess, the text is set after CloudDataConnect is called.
		mRestoreText.setTextFileName("common/restore_failure", 0);
	}
}
