/*
 * Drives the five lure action buttons of the stage controller. Each frame it reads the equipped
 * lure, looks up that lure's per-slot action types in the lure table, and sets each button's
 * sprite, collider and lock overlay. These settings follow the player's lure level and the lock
 * state held by LureAction. On enable it also shows the lure level with number sprites. A press
 * maps its slot to the table's action type, flips the reel-in flag when that type is the reeling
 * one, and passes the type to LureAction.
 */
using UnityEngine;

public class ActionButtonGUI : MonoBehaviour {

	/// <summary>
	/// Slot indices for the press handlers; each value's integer is the index into m_ActionButton
	/// and into the lure's m_ActionType array.
	/// </summary>
	public enum LureButton
	{
		LureButton1,
		LureButton2,
		LureButton3,
		LureButton4,
		LureButton5,
	};

	[SerializeField]
		private tk2dSprite[]					m_ActionButton			= null;

	[SerializeField]
		private tk2dSprite[]					m_ActionButtonLock		= null;		//! ボタンのルアー解禁前.

	[SerializeField]
		private UnityEngine.UI.Text[]			m_ActionLvText			= null;		//! ボタンのルアー解禁Lv.

	[SerializeField]
	private tk2dSprite[]					m_ActionLureLv			= null;		//! ルアーのレベル表示.

	[SerializeField]
		private LureInfoTbl				m_LureInfoTbl			= null;		//! 設定テーブル.

	[SerializeField]
	private LureAction				m_LureAction			= null;

	/// <summary>
	/// Indexed by the integer value of BassLure.ActionType, so every action type used in the table
	/// must fall inside these 23 entries; only the "none" entry is compared, to switch a button's
	/// collider off.
	/// </summary>
	string[] ButtonTexName = new string[] { 
		"none",
		"reeling",
		"stop_go",
		"slow",
		"fast",
		"dog_walk",
		"skating",
		"twitch",
		"jerk",
		"lift_fall",
		"bottombumping",
		"dancing",
		"diving",
		"hopping",
		"search",
		"wave",
		"step",
		"snake",
		"slalom",
		"flash",
		"jigging",
		"dive",
		"tornado"
	};

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
		// Refreshing the buttons here as well as in Update makes them correct on the first frame
		// the panel is shown.
		setActionButtonType();

		// ルアーのレベル表示.
		BassLure.LureType	type	= Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		int level = Singleton<GameManager>.Instance.PlayerData.getLureLv( (int)type );

		// All three digit sprites are hidden first, so only the branch below decides which ones
		// show.
		m_ActionLureLv[0].gameObject.SetActive( false );	// 10位.
		m_ActionLureLv[1].gameObject.SetActive( false );	// 1位.
		m_ActionLureLv[2].gameObject.SetActive( false );	// マックスLv.

		// For levels 10 to 19 the ones digit goes to sprite 1 and the tens digit to sprite 2;
		// level 12 gives num_a_2 and num_a_1. Any other level is drawn as one sprite named from
		// the whole number, e.g. num_a_7 on sprite 0.
		if( level / 10  == 1 )
		{
			int lv  = level % 10;
			int mlv = level / 10;
			m_ActionLureLv[1].SetSprite( "num_a_" + lv.ToString() );
			m_ActionLureLv[2].SetSprite( "num_a_" + mlv.ToString() );

			m_ActionLureLv[1].gameObject.SetActive( true );
			m_ActionLureLv[2].gameObject.SetActive( true );
		}
		else
		{
			m_ActionLureLv[0].SetSprite( "num_a_" + level.ToString() );
			m_ActionLureLv[0].gameObject.SetActive( true );
		}
	}

	// Update is called once per frame
	void Update () {

		// Runs every frame, so the buttons follow a lure change or a change in the LureAction lock
		// on the next frame.
		setActionButtonType();
	}

	/// <summary>
	/// Rebuilds every slot from the equipped lure's table entry. The collider first follows the
	/// lock state and later branches override it; in every branch, a locked button ends with its
	/// collider off.
	/// </summary>
	void setActionButtonType()
	{
		//! ルアー情報取得
		BassLure.LureType	type	= Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		LureInfoTbl.LureInfo	info	= m_LureInfoTbl.getLureInfo( (int)type );

		for( int i = 0; m_ActionButton.Length > i; i++ )
		{

			( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = m_LureAction.getIsActiongButtonLock() ? false : true;

			// A slot whose action maps to "none" starts with its collider off.
			if( ButtonTexName[(int)info.m_ActionType[i]] == "none" )
			{
				( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = false;
			}

			// The reeling slot skips the level check: its sprite depends on whether the player is
			// reeling in with this action already selected, on IsFallLure for the lure, and on the
			// lock, which picks the "_n" variant.
			if( info.m_ActionType[i] == BassLure.ActionType.LeeRingAndPause )	// 巻きのみ時の処理.
			{
				string	action = string.Empty;	

				if( Singleton<PlayerManager>.Instance.Player.ReelIn && m_LureAction.getCurrentLureAction() == BassLure.ActionType.LeeRingAndPause )
				{
					if( m_LureAction.getIsActiongButtonLock() )
					{
						action = Bass3Define.IsFallLure[(int)type] ? "slow_n"   : "fast_n"; //! ルアーが沈下型は Slow　表記.
						m_ActionButton[i].SetSprite("button_action_" + action );

						( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = false;
					}
					else
					{
						action = Bass3Define.IsFallLure[(int)type] ? "slow"   : "pose"; //! ルアーが沈下型は Slow　表記.
						m_ActionButton[i].SetSprite("button_action_" + action );

						int actionLv = Singleton<GameManager>.Instance.PlayerData.getLureLv( (int)type );

						( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = true;
						m_ActionButtonLock[i].gameObject.SetActive( false );
						m_ActionLvText[i].gameObject.SetActive( false );
					}
				}
				else
				{
					if( m_LureAction.getIsActiongButtonLock() )
					{
						action = Bass3Define.IsFallLure[(int)type] ? "fast_n" : "fast_n";
						m_ActionButton[i].SetSprite("button_action_" + action );

						( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = false;
					}
					else
					{
						action = Bass3Define.IsFallLure[(int)type] ? "fast" : "fast";
						m_ActionButton[i].SetSprite("button_action_" + action );

						int actionLv = Singleton<GameManager>.Instance.PlayerData.getLureLv( (int)type );

						( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = true;
						m_ActionButtonLock[i].gameObject.SetActive( false );
						m_ActionLvText[i].gameObject.SetActive( false );
					}
				}
			}
			else
			{
				// Sprite names are "button_action_" plus the table's texture name, with "_n" added
				// for the darker locked look.
				string texurName = "button_action_";
				texurName += info.ActionTexture[i];
				bool isDarkName = false;

				if( m_LureAction.getIsActiongButtonLock() )
				{
					if( texurName != "button_action_none" )
					{
						texurName += "_n";	//! 暗い方のボタン.
						isDarkName = true;
					}

					( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = false;
				}

				//! ボタンの状態を取得.
				int					actionLv	= Singleton<GameManager>.Instance.PlayerData.getLureLv( (int)type );

				// The table decides from lure type, current lure level and action type whether the
				// slot is usable; if it is, the lock overlay and level text are hidden.
				if( m_LureInfoTbl.isLureActionCommand( (int)type, actionLv, info.m_ActionType[i] ) )
				{
					//! ボタンが表示可能な場合.

					m_ActionButton[i].SetSprite(texurName);

					( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = true;
					m_ActionButtonLock[i].gameObject.SetActive( false );
					m_ActionLvText[i].gameObject.SetActive( false );

					if( m_LureAction.getIsActiongButtonLock() )
					{
						( m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = false;
					}
				}
				else
				{
					//! なんらかの制限でボタンを隠す場合.
					if( !isDarkName )
					{
						texurName += "_n";	//! 暗い方のボタン.
					}

					// The table's action level plus one is shown as the level to reach; a table
					// value of 4 shows "Lv.5".
					int needlv	= m_LureInfoTbl.getLureActionLv( (int)type, info.m_ActionType[i] ) +1;

					m_ActionLvText[i].text = "Lv." + needlv.ToString();

					m_ActionButtonLock[i].SetSprite("button_action_lock");

					m_ActionLvText[i].gameObject.SetActive( true );	//! 文字表示.
					m_ActionButtonLock[i].gameObject.SetActive( true );

					m_ActionButton[i].SetSprite("button_action_exclamation");

					(m_ActionButton[i].GetComponent<BoxCollider>() as Collider ).enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Returns the pressed slot's action type; pressing the reeling slot also flips LureAction's
	/// reel-in flag, so repeated presses alternate it.
	/// </summary>
	BassLure.ActionType getSeleceButtonLureAction( int index )
	{
		//! ルアー情報取得
		BassLure.LureType	type	= Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;		//! 現在の設定ルアー.
		LureInfoTbl.LureInfo	info	= m_LureInfoTbl.getLureInfo( (int)type );

		//! 巻きのボタンの場合はルアータイプを変えにいく.
		if( info.m_ActionType[index] == BassLure.ActionType.LeeRingAndPause )
		{
			m_LureAction.setIsReelInButton( !m_LureAction.getIsReelInButton() );	//! ドリル、ダウンショット.
		}

		return info.m_ActionType[index];
	}

	/// <summary>
	/// Public press handlers, one per slot, each resolving its index through LureButton.
	/// </summary>
	public void pressActionButton1()
	{
		callLureAction( getSeleceButtonLureAction( (int)LureButton.LureButton1 ) );
	}
	public void pressActionButton2()
	{
		callLureAction( getSeleceButtonLureAction( (int)LureButton.LureButton2 ) );
	}
	public void pressActionButton3()
	{
		callLureAction( getSeleceButtonLureAction( (int)LureButton.LureButton3 ) );
	}
	public void pressActionButton4()
	{
		callLureAction( getSeleceButtonLureAction( (int)LureButton.LureButton4 ) );
	}
	public void pressActionButton5()
	{
		callLureAction( getSeleceButtonLureAction( (int)LureButton.LureButton5 ) );
	}

	/// <summary>
	/// 使用ルアーのアクションボタン.
	/// </summary>
	/// <param name="actionType">Action type.</param>
	void callLureAction( BassLure.ActionType actionType )
	{
		m_LureAction.setLureActionType( actionType );

		// チュートリアルシーンの全力のボタン押した時の処理
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial  && !Singleton<InGameGUIManager>.Instance.IsActionStart1)
		{
			// In the tutorial only the first action press sets this flag; later presses find it
			// already true.
			Singleton<InGameGUIManager>.Instance.IsActionStart1 = true;
		}
	}
}
