/*
 * Lists the PastTournamentNum most recent tournament days, each drawn as a language-specific icon.
 * Each day's slot is kept in mTournamentIndex, and a reward icon is shown where the participation
 * flag is set and its stored round matches. Picking an entry hides the list and opens
 * TournamentGUI's past view with the same reward check. OpenPastRanking and RewardIconActiveOff
 * store a day slot and list position, which EndReward later uses to clear the flag and hide that
 * reward icon. OpenTournamentPastIndex must run before the OpenPastRanking0..7 handlers, because
 * they read mTournamentIndex, which that method allocates.
 */
using UnityEngine;
//==========================================
// 説明	: 過去のトーナメントリスト
//==========================================
public class TournamentPastIndexGUI : MonoBehaviour 
{
	#region 数値定義

	/// <summary>
	/// 親オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject	mParent;

	/// <summary>
	/// Both arrays are indexed by list position 0..PastTournamentNum-1, so each needs at least that
	/// many elements.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] mTournamentIcon;

	[SerializeField]
	private tk2dSprite[] mRewardIcon;

	
	/// <summary>
	/// トーナメントのインデックス配列
	/// </summary>
	private int[]	mTournamentIndex;
	#endregion
	
	// 参照クラス
	[SerializeField]
	private TournamentGUI mTournamentGUI;

	/// <summary>
	/// mSaveIndex holds a tournament day slot and mSaveFlagIndex a list position; EndReward reads
	/// both.
	/// </summary>
	private int mSaveIndex = 0;
	private int mSaveFlagIndex = 0;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	/// <summary>
	/// 過去のトーナメントリストを開く
	/// </summary>
	public void OpenTournamentPastIndex()
	{
		mParent.SetActive( true );

		if( mTournamentIndex == null )
		{
			// The array is allocated once, then refilled on every opening.
			mTournamentIndex = new int[Bass3Define.PastTournamentNum];
		}
		
		int callEventDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;

		//多分回数
		int num = callEventDay / Bass3Define.TournamentNum;

		for( int i = 0; i < Bass3Define.PastTournamentNum; i ++ )
		{
			// In C#, % keeps the sign of the dividend, so the result can be negative; the check
			// below wraps it. For example, callEventDay 0 and i 0 give -1, which becomes
			// TournamentNum - 1.
			int day = (callEventDay - (i + 1)) % Bass3Define.TournamentNum;

			if( day <= -1 )
			{
				day += Bass3Define.TournamentNum;
			}

			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				// This builds a sprite name from a two-digit day plus a language suffix. For
				// example, day 3 becomes "tournaments_main_img03_en".
				mTournamentIcon[i].SetSprite( "tournaments_main_img" + day.ToString( "D2" ) + "_en" );
			}
			else
			{
				mTournamentIcon[i].SetSprite( "tournaments_main_img" + day.ToString( "D2" ) + "_jp" );
			}
			mTournamentIndex[i] = day;
		}

		//報酬もらえるならアイコンを有効にしておく
		for( int i = 0; i < Bass3Define.PastTournamentNum; i ++ )
		{
			 // This is the round of the day i+1 steps back; it must equal the stored participation
			 // index for the reward to count.
			 num = (callEventDay - (i + 1)) / Bass3Define.TournamentNum;
			int index = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex( mTournamentIndex[i] );
			bool participation = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag( mTournamentIndex[i] );
			if( num == index && participation )
			{
				mRewardIcon[i].gameObject.SetActive( true );
			}
			else
			{
				mRewardIcon[i].gameObject.SetActive( false );
			}
		}	
	}

	/// <summary>
	/// 過去のトーナメントリストを閉じる
	/// </summary>
	public void CloseTournamentPastIndex()
	{
		mParent.SetActive( false );
	}

	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking0()
	{
		OpenPastRanking( mTournamentIndex[0], 0 );
	}

	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking1()
	{
		OpenPastRanking( mTournamentIndex[1], 1 );
	}

	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking2()
	{
		OpenPastRanking( mTournamentIndex[2], 2 );
	}
	
	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking3()
	{
		OpenPastRanking( mTournamentIndex[3], 3 );
	}

	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking4()
	{
		OpenPastRanking( mTournamentIndex[4], 4 );
	}

	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking5()
	{
		OpenPastRanking( mTournamentIndex[5], 5 );
	}
	
	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking6()
	{
		OpenPastRanking( mTournamentIndex[6], 6 );
	}
	
	/// <summary>
	/// 過去のランキングを開く
	/// </summary>
	private void OpenPastRanking7()
	{
		OpenPastRanking( mTournamentIndex[7], 7 );
	}

	/// <summary>
	/// This repeats the list's reward check for a single entry; flagIndex is the list position, so
	/// the day lies flagIndex+1 steps before the current course day.
	/// </summary>
	public void OpenPastRanking( int index, int flagIndex )
	{
		mSaveIndex = index;
		mSaveFlagIndex = flagIndex;

		//報酬がもらえるかどうかチェック
		int callIndex = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		bool flag = false;
		bool participation = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag( index );
		int num = (callIndex - (flagIndex + 1)) / Bass3Define.TournamentNum;
		int getNum = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex( index );
		if( num == getNum && participation)
		{
			flag = true;
		}
		
		mTournamentGUI.openPastTournamentGUI( flagIndex, flag );
		// The list is hidden here; ClosePastRanking reopens and rebuilds it.
		mParent.SetActive( false );

		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}

	/// <summary>
	/// 過去のランキングを閉じる
	/// </summary>
	public void ClosePastRanking()
	{
		// If the list was hidden, it is rebuilt through OpenTournamentPastIndex, so the reward
		// icons reflect any flag cleared in the meantime.
		if( mParent.active == false )
		{
			mParent.SetActive( true );
			OpenTournamentPastIndex();
		}

		gameObject.SetActive( true );			
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
	}

	/// <summary>
	/// 報酬を受け取るトーナメントを保存
	/// </summary>
	public void RewardIconActiveOff( int index, int tournamentIndex )
	{
		// The argument order is the reverse of OpenPastRanking: list position first, then day
		// slot.
		mSaveFlagIndex = index;
		mSaveIndex = tournamentIndex;
	}

	public void EndReward()
	{
		// This uses whichever slot and position were stored most recently.
		Singleton<GameManager>.Instance.PlayerData.setTournamentParticipationFlag( mSaveIndex, false );
		mRewardIcon[mSaveFlagIndex].gameObject.SetActive( false );
	}

}// class TournamentPastIndexGUI
