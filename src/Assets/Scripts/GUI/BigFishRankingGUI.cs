/*
 * Hosts the big-fish ranking screen with a weekly tab and an all-time tab. CreateScrollView builds
 * both lists up front and leaves the weekly tab showing, and ActiveWeeklyRanking and
 * ActiveAllRanking swap the tab sprites and the visible list. Closing destroys both lists, then
 * either closes at once or first shows the rectangle through TormeToRectangle, which later sends
 * closeRectangle back to this object to return to the fish-kind selection.
 */
using UnityEngine;

public class BigFishRankingGUI : MonoBehaviour {
	// Inspectorで設定する項目
	[SerializeField] private GameObject						m_SelectFishKindGUI 					= null;			// SelectFishKindGUIを受け取る
	[SerializeField] private GameObject						m_WeeklyRanking							= null;			// BigFishWeeklyRanking
	[SerializeField] private GameObject						m_AllRanking							= null;			// BigFishAllRanking
	[SerializeField] private BigFishWeeklyRankingGUI		m_BigFishWeeklyRankingGUI				= null;			// BigFishWeeklyRankingGUI
	[SerializeField] private BigFishAllRankingGUI			m_BigFishAllRankingGUI					= null;			// BigFishAllRankingGUI

	[SerializeField] private tk2dSprite						m_WeeklyButtou							= null;			// ボタン
	[SerializeField] private tk2dSprite						m_AllButton								= null;			// ボタン

	[SerializeField] private tk2dSprite							mBackRectangle							= null;			// 背景
	

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void CreateScrollView() {
		m_WeeklyRanking.SetActive( true );
		m_BigFishWeeklyRankingGUI.ActiveRanking();
		m_WeeklyButtou.SetSprite( "button_weekly_on" );
		// The all-time list is switched on only while it is built, then hidden so the weekly tab
		// is the one that shows.
		m_AllRanking.SetActive( true );
		m_AllButton.SetSprite( "button_all_off" );
		m_BigFishAllRankingGUI.ActiveRanking();
		m_AllRanking.SetActive( false );

		mBackRectangle.gameObject.SetActive( false );
	}

	// 自分自身を閉じる関数
	public void CloseBigFishRanking() {
		// The rectangle is shown only when it isn't already open, isn't disabled and isn't skipped
		// this time; each showing increments InterstitialCounter.
		if ( Singleton<GameManager>.Instance.OpenRectangleFlag == false && Singleton<GameManager>.Instance.IsAdNoDisplay == false ) {
			if ( Singleton<GameGUIManager>.Instance.InterstitialSkip == false ) {
				DestroyScrollView();

				Singleton<GameManager>.Instance.OpenRectangleFlag = true;
				Singleton<GameManager>.Instance.OpenRectangle();

				if ( TormeToRectangle.Instance.IsDisplay == false ) {
					mBackRectangle.gameObject.SetActive( true );
				}

				Singleton<SoundManager>.Instance.PlaySE( "seCancel" );

				// closeRectangle runs later, when TormeToRectangle sends that message back to this
				// object.
				TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeRectangle" );

				Singleton<GameGUIManager>.Instance.InterstitialCounter++;
			}
			else {
				DestroyScrollView();

				closeRectangle();
			}
		}
		else {
			DestroyScrollView();

			closeRectangle();
		}
	}

	private void DestroyScrollView() {
		m_BigFishWeeklyRankingGUI.DestroyScrollView();
		m_BigFishAllRankingGUI.DestroyScrollView();
	}

	private void closeRectangle() {
		Singleton<GameManager>.Instance.CloseRectangle();
		this.gameObject.SetActive( false );

		m_SelectFishKindGUI.SetActive( true );
		
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
	}

	private void ActiveWeeklyRanking() {
		m_WeeklyButtou.SetSprite( "button_weekly_on" );
		m_WeeklyRanking.SetActive( true );
		m_AllButton.SetSprite( "button_all_off" );
		m_AllRanking.SetActive( false );

		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}

	private void ActiveAllRanking() {
		m_WeeklyButtou.SetSprite( "button_weekly_off" );
		m_WeeklyRanking.SetActive( false );
		m_AllButton.SetSprite( "button_all_on" );
		m_AllRanking.SetActive( true );

		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}
}
