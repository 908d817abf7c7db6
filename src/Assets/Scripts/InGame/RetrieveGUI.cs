/*
 * Retrieve-phase GUI that reports the analog pad direction and cancels a cast. TouchCastingCancel
 * either shows a rectangle ad, pausing the timer and registering this object with the name
 * closeRectangle on TormeToRectangle, or calls closeRectangle directly when ads are off.
 * closeRectangle puts the lure, player, cameras, GUI and fish search back into the casting state
 * and restarts the stage timer.
 */
using UnityEngine;

public class RetrieveGUI : GUIBase {
	[SerializeField]
	private GameObject analogKey;
	[SerializeField]
	private GameObject limitInfo;
    [SerializeField]
		private NumberCounter lineNumber;
	[SerializeField]
	private GameObject guideWindow;
	[SerializeField]
	private tk2dUIProgressBar tentionBar;
	[SerializeField]
	private tk2dSprite tentionColor;
	[SerializeField]
	private string[] tentionColorName;
	[SerializeField]
	private PlayerCamera playerCamera;
	[SerializeField]
	private Transform Obj;
	
	[SerializeField]
	private GameObject m_FightGUI;
	[SerializeField]
	private GameObject m_CastingGUI;
	[SerializeField]
	private GameObject m_CastPoint;
	[SerializeField]
	private GameObject m_Lure;
	[SerializeField]
	private GameObject m_PauseButton;
    [SerializeField]
	private tk2dSprite mBackRectangle;
	
	/**
	 * 開始ようの設定をする場所
	 */
	public override void OpenStart () {
	}
		
	private void SetBarParcent(float parcent)
	{
		tentionBar.Value = parcent;
	}
	
	public Vector3 GetPadPos()
	{
		// Dropping z before normalising keeps the direction flat: a local position of (3, 4, 7)
		// gives (0.6, 0.8, 0), and a pad at the origin gives the zero vector.
		Vector3 pos = analogKey.transform.localPosition;
		pos.z = 0.0f;
		return pos.normalized;
	}

	//ゲーム内からの送信。MonoBehaviorにインストールしパブリックで送る場所を指定
    public void castingCancel()
    {
		closeRectangle();
    }
	
	public void TouchCastingCancel() 
	{
		// This runs before the ad check, so the fish manager's time-up reset happens on both
		// paths.
		Singleton<FishManager>.Instance.timeUpInit(false);
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay)
		{
			Singleton<GameManager>.Instance.OpenRectangle();
			if(!TormeToRectangle.Instance.IsDisplay)
			{
				// The backing rectangle is shown only when TormeToRectangle is not already
				// displaying.
				mBackRectangle.gameObject.SetActive(true);
			}
			Singleton<StageFlow>.Instance.IsTimeTimer = false;
			Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
			// The method is named by string, so renaming closeRectangle breaks this link.
			TormeToRectangle.Instance.SetSendObject(this.gameObject, "closeRectangle");
		}
		else
		{
			closeRectangle();
		}
	}
	
	private void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		// Everything inside is skipped when no PlayerManager exists, but the fight-flag reset and
		// timer restart at the end still run.
		if (Singleton<PlayerManager>.Instance) 
		{
			GameObject _currentLure = Singleton<PlayerManager>.Instance.CurrentEquipLure;
			
			if (_currentLure) 
			{
				// Puts the equipped lure back at its parent's origin.
				_currentLure.transform.localPosition = new Vector3(0,0,0);
			}
			
			Player _player = Singleton<PlayerManager>.Instance.Player;

			if (_player) 
			{
				_player.ReceiveRetrieveCancel();
				_player.startAnimation("Wait");
				_player.CheckCastingNum();
				// -1 clears the targeted fish.
				_player.TargetFishNum = -1;
			}
			
			m_Lure.GetComponent<LureAction>().resetLureAction();
			
			m_CastPoint.SetActive(true);
			
			Singleton<InGameGUIManager>.Instance.ChangeCastingGUI();
			
			Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastingCamera);
			
			Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.VirtualPad);
			
			Singleton<InGameGUIManager>.Instance.setActiveLineLengthGUI(false);
			
			m_PauseButton.SetActive(true);
			
			LureAnimController _lureAnim = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
			
			if (_lureAnim) 
			{
				_lureAnim.AnimatorEnabled(true);
				_lureAnim.Play(LureAction.MotionFlag.wait);
				_lureAnim.TimerReset();
			}
			
			Singleton<FishManager>.Instance.IsFishSearch = true;
			
			Singleton<FishManager>.Instance.resetAppealPoint();
			// Both the fish manager's and the player's appeal points are reset so the next cast
			// starts from zero.
			Singleton<PlayerManager>.Instance.Player.AppealPoint = 0.0f;
			
			Singleton<ItemManager>.Instance.TemporaryEffectOff();
		}
		//次の投擲、アピールポイントの加算と初期化、魚が反応するしないの判断をするフラグが戻る
		Singleton<FishManager>.Instance.StartFightFlagDownHitBox();

		//魚を探すタイミングと時間を減らすタイミングが戻る
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
	}
}
