/*
 * Shows a prompt over a semi-transparent filter and handles its yes and no buttons. On yes it
 * finds the most recent past tournament day whose participation flag is set for the matching
 * round. It clears that flag, hands the day and list position to TournamentPastIndexGUI, and opens
 * TournamentGUI's past view. On no it closes and opens the event information window if an event
 * reward is waiting. OpenWindow shows the filter and window, and both buttons hide them again.
 */
using UnityEngine;
using System.Collections;

//==========================================
// 説明	: トーナメントオープンウィンドウクラス
// メモ	: 未受け取りトーナメント報酬有りならトーナメントオープン
//==========================================
public class TournamentInformationWindowGUI : MonoBehaviour 
{
	/// <summary>
	/// フィルターのオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject mFilter;
	[SerializeField]
	private GameObject mParent;

	[SerializeField]
	private TournamentGUI mTournamentGUI;

	[SerializeField]
	private TournamentPastIndexGUI mTournamentPastIndexGUI;

	[SerializeField]
	private EventInformationGUI mEventInformationGUI;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// フィルターの透明度
	/// </summary>
	private void UpdateFade( float alpha )
	{
		// Color is a struct, so the changed copy must be assigned back to the material for the new
		// alpha to show.
		Color color = mFilter.GetComponent<Renderer>().material.color;
		color.a = alpha;
		mFilter.GetComponent<Renderer>().material.color = color;
	}

	/// <summary>
	/// フィルター起動メソッド
	/// </summary>
	public void OpenFilter()
	{
		// The zero duration makes the filter jump straight to FilterAlphaRate, and ignoretimescale
		// lets the tween run even while the time scale is zero.
		Hashtable Args = new Hashtable();
		
		Args.Add( "from", 0.0f );
		Args.Add( "to", Bass3Define.FilterAlphaRate );
		Args.Add( "time", 0.0f );
		Args.Add( "ignoretimescale", true );
		Args.Add( "oncompletetarget", gameObject );
		// iTween calls UpdateFade on this gameObject by name, so renaming that method silently
		// stops the fade.
		Args.Add( "onupdate", "UpdateFade"  );
		Args.Add( "oncomplete", "CompleteFadeOut" );
		
		// アニメーション
		iTween.ValueTo( gameObject, Args );
	
		mFilter.SetActive( true );
	}

	public void OpenWindow()
	{
		OpenFilter();
		mParent.SetActive( true );
	}

	/// <summary>
	/// はいを押す
	/// </summary>
	public void TouchYesButton()
	{		
		int callIndex = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		bool flag = false;
		bool participation = false;

		int trueIndex = 0;

		for( int i = 0; i < Bass3Define.PastTournamentNum; i ++ )
		{
			// The double modulo keeps the slot in 0..TournamentNum-1 when the difference is
			// negative. For example, with TournamentNum 4, callIndex 1 and i 1: (-1 % 4 + 4) % 4 =
			// 3.
			int tournamentEventDay = ((callIndex - (i + 1)) % Bass3Define.TournamentNum + Bass3Define.TournamentNum) % Bass3Define.TournamentNum;
			participation = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag( tournamentEventDay );
			// This is the round the past day belongs to; a flag stored for an older round of the
			// same slot does not count.
			int num = (callIndex - (i + 1)) / Bass3Define.TournamentNum;
			int index = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex( tournamentEventDay );
			if( num == index && participation )
			{
				// The flag is cleared as soon as yes is pressed, before the reward view opens.
				Singleton<GameManager>.Instance.PlayerData.setTournamentParticipationFlag( tournamentEventDay, false );
				mTournamentPastIndexGUI.RewardIconActiveOff( i, tournamentEventDay );

				flag = true;
				// Breaking here picks the nearest past day (smallest i) when several qualify.
				trueIndex = i;
				break;
			}
		}

		// If nothing qualified, position 0 is opened with flag false.
		mTournamentGUI.openPastTournamentGUI( trueIndex, flag );

		mFilter.SetActive( false );
		mParent.SetActive ( false );

		Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag = false;
	}

	/// <summary>
	/// いいえを押す
	/// </summary>
	public void TouchNoButton()
	{
		mFilter.SetActive( false );
		mParent.SetActive ( false );

		//イベントリワードがあればそちらを開く
		if( Singleton<GameManager>.Instance.CheckEventReward() )
		{
			mEventInformationGUI.OpenWindow();
		}
	}

} // class TournamentInformationWindowGUI
