/*
 * Runs the first-start shop screen as a phase machine that advances once per frame from Update. It
 * fades out, grants the starting coins, opens the strength category and shows the intro popup. It
 * then places the camera, boat and player from entry 1 of the setting table, slides the camera
 * toward the face or normal position, and fades back in. Fade completion comes through the
 * CompleteFadeOut callback, which sets a flag that checkFadeEnd reads and clears. Opening a
 * category picks the camera type and restarts the sequence at Init.
 */
using UnityEngine;

public class FirstStartShopGUIManager : Singleton<FirstStartShopGUIManager> {
	/// <summary>
	/// Phases advance in declaration order; End stays put until OpenShopCategory sets Init again.
	/// </summary>
	public enum CameraMovePhase{
		Wait = 0,
		FadeOutWait,
		Init,
		Move,
		FadeIn,
		FadeInWait,
		End
	}
	public enum CameraType{
		NormalCamera = 0,
		FaceCamera,
	}
	private const int StrengthIndex = 0;//筋力強化のindex
	private const int ClothesIndex = 1;//服のindex
	[SerializeField]
	private GameObject[] m_ShopCategory = null;
	[SerializeField]
	private GameObject m_CoinShortageGUI = null;
	[SerializeField]
	private GameObject m_PurchaseWarningGUI = null;
	[SerializeField]
	private GameObject m_MainCamera = null;
	[SerializeField]
	private Camera m_Main3DCamera = null;
	[SerializeField]
	private GameObject m_BoatCamera = null;
	[SerializeField]
	private GameObject[] m_CourseObject = null;
	[SerializeField]
	private GameObject m_Boat = null;
	[SerializeField]
	private GameObject m_Player = null;
	[SerializeField]
	private SettingMenuTransTbl m_SettingMenuTransTbl = null;
	[SerializeField]
	private MeshRenderer m_SkyTexture = null;
	[SerializeField]
	private GameObject mShopMenuGUI = null;
	[SerializeField]
	private GameObject mFacePurchaseGUI = null;
	[SerializeField]
	private RectTransform[] m_ScrollBar = null;

	[SerializeField]
	private GameObject m_FastText = null; // ファーストスタート用のポップアップGUI

	CameraMovePhase m_CameraMovePhase = CameraMovePhase.Wait;
	CameraType m_CurrentCameraType = CameraType.NormalCamera;
	CameraType m_PreCameraType = CameraType.NormalCamera;

	bool mIsCameraMoveCompleate = true;

	private readonly Vector3 NormalCameraPos = new Vector3 (-62.5f,1.7f,-0.5f);
	private readonly Vector3 FaceCameraPos = new Vector3(-60.7f,2.2f,-0.9f);



	/// <summary>
	/// Interpolation factor for the Move phase; Init resets it to 0 and Move raises it by 2 per
	/// second, so the move lasts about half a second.
	/// </summary>
	private float mCameraMoveDamping = 0.0f;

	/// <summary>
	/// Set by CompleteFadeOut and cleared by the checkFadeEnd getter.
	/// </summary>
	private bool mFadeEndFlag = false;

	private int mCurrentIndex = 0;
	private int mPreIndex = 0;

	public int CurrentShopIndex{
		get{return mCurrentIndex;}
	}


	// Use this for initialization
	void Start () {
		;
	}
	
	// Update is called once per frame
	void Update () {
		MainCameraMoveUpdate();
	}


	/// <summary>
	/// カメラ移動
	/// </summary>
	void MainCameraMoveUpdate(){
		switch(m_CameraMovePhase){
		case CameraMovePhase.Wait:
			// Wait runs only once because the phase changes in the same frame, so the coins are
			// added a single time.
			Singleton<Fade>.Instance.FadeOut(Singleton<Fade>.Instance.DefaultFadeTime,gameObject,"CompleteFadeOut");

			// お金付与
			Singleton<GameManager>.Instance.PlayerData.Money += Bass3Define.FastStartCoin;
			m_CameraMovePhase = CameraMovePhase.FadeOutWait;
			break;
		case CameraMovePhase.FadeOutWait:
			// Reading checkFadeEnd clears the flag, so this fade end is used up here and cannot
			// also end FadeInWait.
			if(  checkFadeEnd == true ){
				// ショップカテゴリー初期化
				OpenShopCategory(StrengthIndex);
				m_FastText.SetActive( true );
				mFacePurchaseGUI.SetActive(false);
				m_CameraMovePhase = CameraMovePhase.Init;

				Singleton<GameManager>.Instance.IsTutorialAd = true;
			}
			break;
		case CameraMovePhase.Init:
			mCameraMoveDamping = 0.0f;
			
			// Init always starts the camera at the normal position, even when the face camera is
			// selected; Move then slides it to the chosen target.
			m_MainCamera.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).CameraNormalPos;
			m_MainCamera.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).CameraNormalAngle;

			float _screenscale_x = Singleton<AppInfo>.Instance.ResolutionScale.x;
			float _screenscale_y = Singleton<AppInfo>.Instance.ResolutionScale.y;

			// When the x scale is larger, the phone boat position is used; otherwise the iPad
			// position is used only when y exceeds x by more than ChangeBoatIpadPos.
			if(_screenscale_x > _screenscale_y)
			{
				// スマホ
				m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatPos;
			}
			else
			{
				if( (_screenscale_y - _screenscale_x) > Bass3Define.ChangeBoatIpadPos )
				{
					// ipad
					m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatPos_iPad;
				}
				else
				{
					// スマホ
					m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatPos;

				}
			}

			m_Boat.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatAngle;

			m_Player.transform.localPosition = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).PlayerLocalPos;
			m_Player.transform.localEulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).PlayerLocalAngle;


			Singleton<PlayerManager>.Instance.PlayMotion("DemoWaiting");


			

			m_CameraMovePhase = CameraMovePhase.Move;
			break;
		case CameraMovePhase.Move:
			
			m_Main3DCamera.fieldOfView = Bass3Define.MainCameraPerspective2;
			
			if(m_CurrentCameraType == CameraType.NormalCamera){
				// Lerps from the current position with a growing factor, so each frame covers a
				// larger share of the remaining distance; once the factor reaches 1, Vector3.Lerp
				// clamps and lands exactly on the target.
				m_MainCamera.transform.position = Vector3.Lerp(
					m_MainCamera.transform.position,
					m_SettingMenuTransTbl.getSettingMenuTransTbl(1).CameraNormalPos,
					mCameraMoveDamping);
			}else if(m_CurrentCameraType == CameraType.FaceCamera){
				m_MainCamera.transform.position = Vector3.Lerp(
					m_MainCamera.transform.position,
					m_SettingMenuTransTbl.getSettingMenuTransTbl(1).CameraFacePos,
					mCameraMoveDamping);
			}
			
			// Checked before the increment, so one more frame runs with a factor of at least 1 and
			// snaps the camera onto the target; at 60 fps the factor rises about 0.033 per frame,
			// about 30 frames in all.
			if( mCameraMoveDamping >= 1.0f ){
				m_CameraMovePhase = CameraMovePhase.FadeIn;
			}

			mCameraMoveDamping += 2.0f * Time.deltaTime;
			
			
			break;
		case CameraMovePhase.FadeIn:
			Singleton<Fade>.Instance.InitFade(0.0f);
			// The fade-in also reports completion through CompleteFadeOut, which FadeInWait
			// detects through checkFadeEnd.
			Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime,gameObject,"CompleteFadeOut");
			
			m_CameraMovePhase = CameraMovePhase.FadeInWait;
			break;
		case CameraMovePhase.FadeInWait:
			if( checkFadeEnd == true ){
				m_CameraMovePhase = CameraMovePhase.End;
			}
			break;
		case CameraMovePhase.End:
			break;
		}
	}
	/// <summary>
	/// ショップのカテゴリーを開く
	/// </summary>
	/// <param name="openIndex">Open index.</param>
	void OpenShopCategory(int openIndex){

		// Saves the scroll position of the category being left, so m_ScrollBar needs an entry for
		// each category index.
		Singleton<GameManager>.Instance.SetTitleShopScrollBarPosY( mCurrentIndex, m_ScrollBar[mCurrentIndex].transform.localPosition.y );
		

		mCurrentIndex = openIndex;
		for(int i = 0; i < m_ShopCategory.Length; i++){
			m_ShopCategory[i].SetActive(false);
		}
		m_ShopCategory[openIndex].SetActive(true);
		
	
		// Strength uses the face camera and clothes uses the normal camera; any other index keeps
		// the current camera type.
		if(openIndex == ClothesIndex){
			m_MainCamera.SetActive(true);
			m_BoatCamera.SetActive(false);
			m_CurrentCameraType = CameraType.NormalCamera;
		}else if(openIndex == StrengthIndex){
			m_MainCamera.SetActive(true);
			m_BoatCamera.SetActive(false);
			m_CurrentCameraType = CameraType.FaceCamera;
		}
		
		mPreIndex = mCurrentIndex;
		// Restarting at Init replays the camera move and the fade-in for the newly opened
		// category.
		m_CameraMovePhase = CameraMovePhase.Init;
	}
	/// <summary>
	/// ファーストスタート用のポップアップGUIをタッチ判定
	/// </summary>
	void FastTextFilterTouch(){

		Singleton<SoundManager>.Instance.PlaySE("seButton");

		m_FastText.SetActive( false );
		mShopMenuGUI.SetActive(true);
		mFacePurchaseGUI.SetActive(true);

	}

	/// <summary>
	/// コインが所持金不足時
	/// </summary>
	void CloseCoinShortageGUI(){
		m_CoinShortageGUI.SetActive(false);
	}
	
	
	/// <summary>
	/// 購入確認時
	/// </summary>
	void ClosePurchaseWarningGUI(){
		m_PurchaseWarningGUI.SetActive(false);
	}
	
	/// <summary>
	/// フェードから戻ったかどうか
	/// </summary>
	/// <value><c>true</c> if check fade end; otherwise, <c>false</c>.</value>
	public bool checkFadeEnd{
		get{
			bool result = mFadeEndFlag;
			if(mFadeEndFlag)mFadeEndFlag = false;
			return result;
		}
	}
	void CompleteFadeOut(){
		mFadeEndFlag = true;
	}
	void OpenShopCategory0(){
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(StrengthIndex);
	}
	
	void OpenShopCategory1(){
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(ClothesIndex);
	}

}
