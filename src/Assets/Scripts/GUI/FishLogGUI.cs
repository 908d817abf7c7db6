/*
 * Shows the list of caught fish as a panel opened either from pause or after landing a fish.
 * OnEnable reads the open type to choose the buttons and which HUD parts to hide. It also hides
 * either the boat-move or the casting GUI and remembers which, loads the description text for the
 * current mode, and builds one row per caught fish from a prefab. OnDisable destroys those rows,
 * and CloseFishLog restores the hidden GUI and resumes time. Leaving for the title may wait for an
 * interstitial ad, polled in Update, or for a rectangle ad's callback.
 */
using UnityEngine;
using UnityEngine.UI;

//======================================
// 説明 : バトル中に表示される
//======================================
public class FishLogGUI : MonoBehaviour {

	public enum OpenType{
		PauseState = 0,
		LandingState,
	}
	
	/// <summary>
	/// Values index m_HideGameObject, so the inspector order must follow this enum; Num is the
	/// count.
	/// </summary>
	public enum HideGUI{
		Button = 0,
		VirtualPad,
		EquipWindow,
		TimeParent,
		CameraFrame,
		MissionGUI,
		NpcGetFishIconGUI,
		SoloMissionGUI,
		Num,

	};

	[SerializeField]
	private GameObject m_BoatMoveGUI = null;
	[SerializeField]
	private GameObject m_CastingGUI = null;
	[SerializeField]
	private GameObject m_AnotherWindowCamera = null;
	[SerializeField]
	private GameObject m_CastingCamera = null;
	[SerializeField]
	private GameObject[] m_HideGameObject = null;
	[SerializeField]
	private GameObject[] m_ResultHideGameObject = null;
	[SerializeField]
	private AutoTextSetter m_DescriptionText = null;
	[SerializeField]
	private GameObject m_ScrollViewContent = null;
	[SerializeField]
	private RectTransform m_ContentRectTrans = null;
	[SerializeField]
	private Texture[] m_FishIconImage = null;
	[SerializeField]
	private GameObject m_OkButton = null;
	[SerializeField]
	private GameObject m_QuitButton = null;
	[SerializeField]
	private GameObject m_BackButton = null;
	[SerializeField]
	private GameObject m_CameraFream = null;
	[SerializeField]
	GameObject m_TargetCameraFream = null;
	[SerializeField]
	GameObject m_TargetCameraText = null;
	[SerializeField]
	GameObject m_TargetIcon = null;
	

	bool mIsActiveBoatMoveGUI;

	OpenType mOpenType = OpenType.PauseState;

	readonly Color BlueColor = new Color(  0.5686f,  0.6196f,  0.7647f  );

	/// <summary>
	/// Layout constants for FishListInstantiate: up to ViewMax rows fit the fixed content height,
	/// and each further row adds AddHeightValue.
	/// </summary>
	const int ViewMax = 5;
	const float AddHeightValue = 60.0f;
	const float ReferenceWidth = 480.0f;
	const float ReferenceHeight = -30.0f;
	const float FixHeight = 300.0f;

	/// <summary>
	/// Set while waiting for the interstitial ad to close; Update then requests the next ad and
	/// loads the title.
	/// </summary>
	bool mCloseInterstitialFlag = false;

	// Use this for initialization
	void Start () {
		// In tournaments, the quit button shows the weigh-in sprite in Japanese or English.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
			string langStr = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)? "jp" : "en";
			m_QuitButton.GetComponent<tk2dSprite>().SetSprite("button_weighin_" + langStr);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial){
			mCloseInterstitialFlag = false;
			Singleton<GameManager>.Instance.RequestInterstitial();
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}

	public void OpenFishLog(OpenType openType){
		// Must be set before SetActive, because activation runs OnEnable, which reads mOpenType.
		mOpenType = openType;
		gameObject.SetActive(true);
	}


	void OnEnable(){
		if( mOpenType == OpenType.PauseState ){
			m_OkButton.SetActive(false);
			m_BackButton.SetActive(true);
			m_QuitButton.SetActive(true);
		}else{
			m_OkButton.SetActive(true);
			m_BackButton.SetActive(false);
			m_QuitButton.SetActive(false);
		}

		
		// Only one of the boat-move and casting GUIs is hidden; mIsActiveBoatMoveGUI records which
		// one so CloseFishLog can restore it.
		if(m_BoatMoveGUI.activeSelf){
			mIsActiveBoatMoveGUI = true;
			m_BoatMoveGUI.SetActive(false);
			m_AnotherWindowCamera.SetActive(false);
		}else{
			mIsActiveBoatMoveGUI = false;
			m_CastingGUI.SetActive(false);
			m_CastingCamera.SetActive(false);
		}
		
		if( mOpenType == OpenType.PauseState ){
			for(int i = 0;i < m_HideGameObject.Length;i++){
				m_HideGameObject[i].SetActive(false);
			}
			m_CameraFream.SetActive(false);

			m_TargetCameraFream.SetActive(false);
			m_TargetCameraText.SetActive(false);
			m_TargetIcon.SetActive(false);

		}else{
			for(int i = 0;i < m_ResultHideGameObject.Length;i++){
				// Null entries in this array are skipped.
				if(m_ResultHideGameObject[i]){
					m_ResultHideGameObject[i].SetActive(false);
				}
			}
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;
		}

		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission){
			string stageName = Bass3Define.StageNameTbl[(int)Singleton<GameManager>.Instance.getCourseType()];
			// Mission 3 gives "03", so the file is mission/ + stage + _mission_03; ChangeText is
			// appended only when CheckLanguage is false and the language is not Japanese.
			string missionNum = Singleton<GameManager>.Instance.MissionNum.ToString("D2");
			if( Singleton<GameManager>.Instance.CheckLanguage() == false ){
				if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
					m_DescriptionText.setTextFileName("mission/" + stageName + "_mission_" + missionNum , 0);
				}else{
					m_DescriptionText.setTextFileName("mission/" + stageName + "_mission_" + missionNum + Bass3Define.ChangeText , 0);
				}
			}
			else{
				m_DescriptionText.setTextFileName("mission/" + stageName + "_mission_" + missionNum , 0);
			}
		}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			m_DescriptionText.setTextFileName("common/free_fishing", 0);
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
			
			int tournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
			
			m_DescriptionText.setTextFileName("tournament/tournament_description_" + tournamentNum.ToString("D2") , 0);
		}

		// 魚リスト表示
		FishListInstantiate();
	}

	void OnDisable(){
		// 魚リスト破棄
		foreach(Transform trans in m_ScrollViewContent.transform)
		{
			// Destroy takes effect at the end of the frame, so children can be removed while the
			// transform is being iterated.
			Destroy(trans.gameObject);
		}
	}
	/// <summary>
	/// 魚図鑑一覧の生成
	/// </summary>
	void FishListInstantiate()
	{
		System.Collections.Generic.List<PlayerManager.PlayerGetFishList> list = Singleton<PlayerManager>.Instance.getFishList();
		
		int fishListNum = list.Count;
		
		// Up to five fish use the fixed height unscaled; beyond that the height scales with
		// resolution, so seven fish at scale 1 give 300 + 2 × 60 = 420.
		if(fishListNum <= ViewMax)
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0, FixHeight);
		}
		else
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0, FixHeight * Utility.GetResolutionScale().y + (fishListNum - ViewMax) * ( AddHeightValue * Utility.GetResolutionScale().y ));
		}
		
		for(int i = 0; i < fishListNum; ++i)
		{
			GameObject obj;
			
			// シーン上にInstantiate
			obj = (GameObject)Instantiate( Resources.Load("GUI/FishListLog") , Vector3.zero, Quaternion.Euler(0, 0, 0) );
			
			// 親オブジェクトの設定
			obj.transform.parent = m_ScrollViewContent.transform;
			
			Vector2 scale = Utility.GetResolutionScale();
			// Before scaling, rows step down 60 units from y = -30, so row 2 sits at (480, -150).
			Vector3 pos = new Vector3(ReferenceWidth, ReferenceHeight + (AddHeightValue * -i), 0);
			pos.x *= scale.x;
			pos.y *= scale.y;
			
			obj.transform.localPosition =  pos;
			
			obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
			
			
			float length = list[i].length;
			float weight = list[i].weight;
			// When CheckLanguage is true, weight and length are divided by OneLbs and OneInch, and
			// the English unit labels are used below.
			if( Singleton<GameManager>.Instance.CheckLanguage() )
			{
				weight /= Bass3Define.OneLbs;
				length /= Bass3Define.OneInch;
			}
			
			Text LengthKind =  obj.transform.Find("Length").GetComponent<UnityEngine.UI.Text>();
			Text WeightKind =  obj.transform.Find("Weight").GetComponent<UnityEngine.UI.Text>();
			Text Time =  obj.transform.Find("Time").GetComponent<UnityEngine.UI.Text>();
			Text FishName =  obj.transform.Find("FishType").GetComponent<UnityEngine.UI.Text>();
			Text WeightUnit =  obj.transform.Find("WeightUnit").GetComponent<UnityEngine.UI.Text>();
			Text LengthUnit =  obj.transform.Find("LengthUnit").GetComponent<UnityEngine.UI.Text>();
			
			LengthKind.text = length.ToString("f2");
			WeightKind.text = weight.ToString("f2");
			Time.text = list[i].hourTime.ToString("D2") + ":" + list[i].minuteTime.ToString("D2");
			
			// 大物でない場合は色を変更
			if( !(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing))
			{
				if(!list[i].smallOrMore || !list[i].designationKind)
				{
					Time.color = BlueColor;
					LengthKind.color = BlueColor;
					WeightKind.color = BlueColor;
					FishName.color = BlueColor;
					WeightUnit.color = BlueColor;
					LengthUnit.color = BlueColor;
				}
				else
				{
					Time.color = Color.white;
					LengthKind.color = Color.white;
					WeightKind.color = Color.white;
					FishName.color = Color.white;
					WeightUnit.color = Color.white;
					LengthUnit.color = Color.white;
				}
			}
			
			obj.transform.Find("FishType").GetComponent<AutoTextSetter>().setTextFileName("common/fish_name_" + ((int)list[i].fishType).ToString("D2"), 0);	
			// The icon array is indexed by the fish type value, so it needs an entry for each
			// type.
			obj.transform.Find("Image").GetComponent<RawImage>().texture = m_FishIconImage[(int)list[i].fishType];
			
			// 単位を変更
			if( Singleton<GameManager>.Instance.CheckLanguage() )
			{
				obj.transform.Find("WeightUnit").GetComponent<UnityEngine.UI.Text>().text = Bass3Define.WeightUnit_en;
				obj.transform.Find("LengthUnit").GetComponent<UnityEngine.UI.Text>().text = Bass3Define.LengthUnit_en;
			}
			else
			{
				obj.transform.Find("WeightUnit").GetComponent<UnityEngine.UI.Text>().text = Bass3Define.WeightUnit_jp;
				obj.transform.Find("LengthUnit").GetComponent<UnityEngine.UI.Text>().text = Bass3Define.LengthUnit_jp;
			}
		}
	}

	void CloseFishLog(){
		
		gameObject.SetActive(false);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		if(mIsActiveBoatMoveGUI){
			m_BoatMoveGUI.SetActive(true);
			m_AnotherWindowCamera.SetActive(true);
		}else{
			m_CastingGUI.SetActive(true);
			m_CastingCamera.SetActive(true);
		}
		
		for(int i = 0;i < m_HideGameObject.Length;i++){
			// While the boat camera is active, the camera frame and the equip window stay hidden
			// and the other parts are shown.
			if(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera)){// ボートカメラ
				if( (i == (int)HideGUI.CameraFrame) || (i == (int)HideGUI.EquipWindow) ){
					m_HideGameObject[i].SetActive(false);
				}else{
					m_HideGameObject[i].SetActive(true);
				}
			}else{
				m_HideGameObject[i].SetActive(true);
			}
		}
		
		// カメラ用のパーツの表示
		if( Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag && (Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1) )
		{
			
			m_CameraFream.SetActive(false);
			
			m_TargetCameraFream.SetActive(true);
			m_TargetCameraText.SetActive(true);
			m_TargetIcon.SetActive(true);
			
		}else{
			
			m_TargetCameraFream.SetActive(false);
			m_TargetCameraText.SetActive(false);
			m_TargetIcon.SetActive(false);
		}
		

		// Resumes play by restoring the NPC flag, restarting the stage timer and setting the time
		// scale back to 1.
		Singleton<GameManager>.Instance.NpcPauseFlag = true;//魚のフラグもとにもどす
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Callback sent by the rectangle ad when it closes; it requests the next interstitial and
	/// returns to the title.
	/// </summary>
	void closeRectangle(){
		mCloseInterstitialFlag = false;
		Singleton<GameManager>.Instance.RequestInterstitial();
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
	
	// ロード画面へ
	void LoadMainMenu(){
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// If the interstitial does not show, a rectangle ad is displayed and its close is routed
		// to closeRectangle; otherwise Update waits for the interstitial to close. With ads turned
		// off, the title loads at once.
		if(Singleton<GameManager>.Instance.IsAdNoDisplay == false )
		{
			mCloseInterstitialFlag = true;
			AdMobInterstitialManager.Instance.show(false);
			if( !AdMobInterstitialManager.Instance.ShowInterstitial ){
				
				TormeToRectangle.Instance.Display();
				mCloseInterstitialFlag = false;
				TormeToRectangle.Instance.SetSendObject(this.gameObject , "closeRectangle");
				
			}else{
				mCloseInterstitialFlag = true;	
			}
		}
		else{
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}

	
}
