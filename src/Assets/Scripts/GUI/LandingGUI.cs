/*
 * Shows the result screen for a landed fish and records the catch in the shared game state.
 * SettingText fills in the weight, length, coin, size and name displays. It then credits coins and
 * experience, feeds the active event's counters, builds a catch record for PlayerManager, tests
 * mission clear, updates personal and weekly records and, in tournaments, writes replay data and a
 * rank ID. The flags it leaves (mLevelUpFlag, mFieldOpenFlag, mOpenMissionClear) are read by
 * startMissionClear, which the two window-close methods call, so the level-up, field-open and
 * mission-clear windows appear one after another. CastingReturn leaves the screen, either at once
 * or through an ad, and closeRectangle restores the casting GUI, camera and timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LandingGUI : GUIBase 
{
	/// <summary>
	/// Number of fish slots per course that the FreeFishing loop in SettingText scans in
	/// GetFishFlgData.
	/// </summary>
	private const int stageFishKind = 5;

	[SerializeField]
	private Text		m_NameText;						// 魚名
	[SerializeField]
	private Text		m_WeightNumText;		// 重量文字列		
	[SerializeField]
	private Text		m_LengthText;				// 長さ文字列
	[SerializeField]
	private Text		m_CoinNumText;			// コイン枚数
	[SerializeField]
	GameObject			m_NewRecordIcon;		// ニューレコードアイコン
	[SerializeField]
	private tk2dSprite mSizeSprite; //サイズ表示スプライト
	[SerializeField]
	private AutoTextSetter mFishNameAutoText; //魚名AutoText
	[SerializeField]
	private FishInfoTbl m_FishInfoTbl;
	[SerializeField]
	private SpriteAlphaBouncingAnimation m_NewRecordEmission;					//ニューレコードアイコンの光演出
	[SerializeField]
	private GameObject[]	m_ReleaseFrame;
	[SerializeField]
	private Text[] m_ReleaseText;
	/// <summary>
	/// Set by SettingText from checkMissionClear. startMissionClear shows mMissionClearGUI once and
	/// clears it, and while it is true the close methods keep the next button hidden.
	/// </summary>
	private bool mOpenMissionClear;
	[SerializeField]
	private GameObject mMissionClearGUI; //ミッションクリアGUI
	[SerializeField]
	private Text mExp; //経験値テキスト
	/// <summary>
	/// Result of AddPlayerExp for the latest catch. While it is true, startMissionClear only starts
	/// the level-up delay and defers the other windows. CloseLevelUpWindow clears it.
	/// </summary>
	[SerializeField]
	private bool mLevelUpFlag;
	[SerializeField]
	private GameObject mLevelUpGUI; //レベルアップGUI
	/// <summary>
	/// Set when a level-up releases a course for the first time. startMissionClear shows the
	/// field-open window only while this is set and no level-up is pending.
	/// </summary>
	[SerializeField]
	private bool mFieldOpenFlag; //フィールド開放フラグ
	[SerializeField]
	private FieldOpenGUI mFieldOpenGUI; //フィールド開放GUI
	/// <summary>
	/// Added to the per-level base index to form FieldOpenGUI.Index. It is reset to 0 when a course
	/// opens and incremented per window shown; reaching 1 clears mFieldOpenFlag, so each course
	/// gets one window.
	/// </summary>
	[SerializeField]
	private int mFieldOpenCount;
	[SerializeField]
	private tk2dSprite mNextButton; //次へボタン
	[SerializeField]
	private tk2dSprite mBackRectangle;

	/// <summary>
	/// Update counts mWindowWaitTime up while this is set, then shows the level-up window.
	/// </summary>
	private bool mWindowWaitFlag;
	private float mWindowWaitTime;

	[SerializeField]
	private Light m_LightUnder;
	[SerializeField]
	private Light m_LightLanding;

	[SerializeField]
	private UnityEngine.UI.Text mWeightUnit;
	[SerializeField]
	private UnityEngine.UI.Text mLengthUnit;
	[SerializeField]
	private GameObject			mShareButton;
	[SerializeField]
	private GameObject			mShareLogo;
	[SerializeField]
	private GameObject mTimeParent;
	/// <summary>
	/// Whether the share button may appear once the pending windows are done. It is true for Big
	/// fish and for size 0, and it is forced false when a mission clears.
	/// </summary>
	private bool mIsShareDrawButton=false;

	/// <summary>
	/// These three counters and mLvCheck accumulate over every tournament catch handled by this
	/// component, and nothing in this class resets them. mReplayFishNum also indexes the replay
	/// data arrays.
	/// </summary>
	private int mReplayTargetFishNum;//賞金魚数(魚数大会用)
	private int mReplayFishNum;//総魚数(釣果大会用)
	private float mReplayWeight;//総重量(合計重量大会用)
	/// <summary>
	/// Five rank conditions. Once a flag is set it stays set, and the number of set flags becomes
	/// the last digit of PlayDataLvID.
	/// </summary>
	private bool[] mLvCheck=new bool[5];//達成条件

	/// <summary>
	/// 釣果画面の演出可を入れるEnum
	/// </summary>
	public enum ReleaseTextType
	{
		/// <summary>
		/// Small and NotTarget index m_ReleaseFrame and m_ReleaseText, and Num (2) is their count,
		/// used as a loop bound.
		/// </summary>
		Small,
		NotTarget,
		Num,
	}

	/// <summary>
	/// True while an interstitial ad is shown, so that closeRectangle skips its sound effect.
	/// closeRectangle resets it.
	/// </summary>
	private bool isinterstitial;

	/// <summary>
	/// 初期化
	/// </summary>
	public override void OpenStart()
	{
		// SE 再生
		Singleton<SoundManager>.Instance.PlaySE( "jingLanding" );

		// CheckLanguage also selects pound and inch conversion in SettingText, so the unit labels
		// set here match the numbers shown.
		if( Singleton<GameManager>.Instance.CheckLanguage() )
		{
			mWeightUnit.text = Bass3Define.WeightUnit_en;
			mLengthUnit.text = Bass3Define.LengthUnit_en;
		}
		else
		{	
			mWeightUnit.text = Bass3Define.WeightUnit_jp;
			mLengthUnit.text = Bass3Define.LengthUnit_jp;
		}

		Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
	}



	/// <summary>
	/// キャスティングへ戻る
	/// </summary>
	public void CastingReturn()
	{
		// Hidden first so the share button cannot be pressed while the screen is being left.
		mShareButton.SetActive(false);

		Singleton<InGameGUIManager>.Instance.FightEndTouchFlag = true;
		// With ads enabled (IsAdNoDisplay false) an interstitial is attempted. Otherwise
		// closeRectangle runs at once.
		if (!Singleton<GameManager>.Instance.IsAdNoDisplay)
		{
			isinterstitial = false;
			// Passes this object and the method name closeRectangle to the interstitial manager.
			AdMobInterstitialManager.Instance.show_Action(gameObject, "closeRectangle", false);
			// When no interstitial is shown, the rectangle fallback is displayed and a new
			// interstitial is requested, and isinterstitial stays false so closeRectangle plays
			// seCancel. When one is shown, the next request is scheduled and closeRectangle stays
			// silent.
			if(!AdMobInterstitialManager.Instance.ShowInterstitial)
			{
				// 補欠広告?
				OnesCompanyRectangle.Instance.Display();
				AdMobInterstitialManager.Instance.requestInterstitial();
				isinterstitial = false;
				
			}
			else
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				isinterstitial = true;
			}


			// Stops the stage timer while the ad is up; closeRectangle turns it back on.
			Singleton<StageFlow>.Instance.IsTimeTimer = false;
			Singleton<SoundManager>.Instance.PlaySE( "seButton" );
			// Registers this object and closeRectangle with the rectangle display as well,
			// whichever ad path was taken.
			OnesCompanyRectangle.Instance.SetSendObject(gameObject, "closeRectangle");
		}
		else
		{
			closeRectangle();
		}


	}


	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public void closeRectangle()
	{

		// Sound only when no interstitial was shown: seButton when ads are off, seCancel
		// otherwise.
		if (!isinterstitial)
		{
			// NORMAが表示されている時は簡単なSEにしておく
			if(Singleton<GameManager>.Instance.IsAdNoDisplay)
			{
				Singleton<SoundManager>.Instance.PlaySE( "seButton" );
			}
			else
			{
				Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
			}
		}
		// Reset so the next landing starts without a stale interstitial state.
		isinterstitial =false;
		Singleton<GameManager>.Instance.CloseRectangle();
		mBackRectangle.gameObject.SetActive( false );

		Singleton<StageFlow>.Instance.IsTimeTimer = true;


		// GUIを戻す
		Singleton<InGameGUIManager>.Instance.CloseGUI();

		// 画面遷移用のカメラを戻しておく
		Singleton<InGameGUIManager>.Instance.ChangeCastingGUI();
		Singleton<InGameGUIManager>.Instance.changeButton( CommonGUI.ButtonType.VirtualPad );
		Singleton<StageCameraManager>.Instance.ChangeCamera( StageCameraManager.CameraType.CastingCamera );

		// 魚を破棄
		if( Singleton<FishManager>.Instance.FightFish )
		{
			Destroy( Singleton<FishManager>.Instance.FightFish );
			Singleton<FishManager>.Instance.FightFish = null;
		}

		Singleton<StageFlow>.Instance.IsTimeTimer = true;

		Singleton<InGameGUIManager>.Instance.setPauseButtonActive(true);

		//ゲームモード(Mission or Tournament)に応じてGUIを戻す
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission )
			{
				Singleton<MissionMoveGUI>.Instance.SetForcingRanking();
				Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
				Singleton<NpcGetFishIconGUI>.Instance.HideSprite( true );
			}else
			{
				Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
			}
		}else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			Singleton<MissionMoveGUI>.Instance.SetForcingRanking();
			Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
			Singleton<NpcGetFishIconGUI>.Instance.HideSprite( true );
		}


		//スポットライト消す
		closeLandinglight();
		Singleton<GameManager>.Instance.NpcPauseFlag=true;
		// Invoke calls by method name, so renaming NoneFishClear breaks this delayed call without
		// a compile error. The 0.1 second delay lets the rest of the close finish first.
		Invoke ("NoneFishClear", 0.1f);
	}


	private void NoneFishClear ()
	{
		Singleton<FishManager>.Instance.BigBassSearcherHideIcon();
	}

	private void displayReleaseText(PlayerManager.PlayerGetFishList list)
	{
		// All frames and texts are hidden first, so a message from the previous catch does not
		// remain.
		for (int i=0; i<(int)ReleaseTextType.Num; i++) {
			m_ReleaseFrame[i].SetActive (false);
			m_ReleaseText[i].gameObject.SetActive (false);
		}

		// FreeFishing never shows a release message. NotTarget wins over Small, so an undersized
		// non-target fish shows only NotTarget.
		if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.FreeFishing) {
			if (!list.designationKind) {
				m_ReleaseFrame [(int)ReleaseTextType.NotTarget].SetActive (true);
				m_ReleaseText [(int)ReleaseTextType.NotTarget].gameObject.SetActive (true);
			} else if (!list.smallOrMore) {
				m_ReleaseFrame [(int)ReleaseTextType.Small].SetActive (true);
				m_ReleaseText [(int)ReleaseTextType.Small].gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// テキストを設定する
	/// </summary>
	/// <param name="fish">Fish the fish.</param>
	public void SettingText( Fish fish )
	{
		// coinNum and fishExp in this entry are indexed by (int)fish.SizeType throughout this
		// method.
		FishInfoTbl.FishInfo fishInfo = m_FishInfoTbl.getFishInfo( (int)fish.getFishType() );

		if( fish )
		{

			//スポットライト表示
			startLandinglight();
			// 自動送信する時を判断するフラグ
			Singleton<GameManager>.Instance.IsFishingSendProfileData = true;


			// 重量数値
			float weight = fish.Weight;
			float centimtersize = fish.CentimeterSize;
			// When CheckLanguage is true, the weight is divided by Bass3Define.OneLbs and the
			// length by OneInch before display. The stored record further down keeps the raw
			// values.
			if(Singleton<GameManager>.Instance.CheckLanguage())
			{
				
				weight = fish.Weight / Bass3Define.OneLbs;
				centimtersize = fish.CentimeterSize / Bass3Define.OneInch;
			}
			// 小数点第二位までで切り捨てる処理
			int centimeterNum = ( int )( weight * 100.0f );
			float weightText = centimeterNum / 100.0f;
			m_WeightNumText.text = weightText.ToString( "f2" );

			// 長さ文字列設定する処理 ここから ------------------------

			// 小数点第二位で切り捨てる
			int centimeter = ( int )( centimtersize * 100.0f );

			// テキストをセットする
			float text = centimeter  / 100.0f;
			m_LengthText.text = text.ToString( "f2" );
			// 長さ文字列設定する処理 ここまで ------------------------


			// コイン枚数を設定する
			m_CoinNumText.text = fishInfo.coinNum[ ( int )fish.SizeType ].ToString();

			// サイズ表示を設定する
			string[] textFile = new string[ 4 ] { "monster", "big", "middle", "small" };
			mSizeSprite.SetSprite( "g_fishsize_" + textFile[ ( int )fish.SizeType ] );


			// D2 pads the fish type, so type 7 loads common/fish_name_07.
			mFishNameAutoText.setTextFileName("common/fish_name_" + ((int)fish.getFishType()).ToString("D2"));

			// The share button is hidden now. The flag records whether it should appear later,
			// which is true for Big or size 0 (monster).
			mIsShareDrawButton = false;
			mShareButton.SetActive(mIsShareDrawButton);
			if(fish.SizeType == SchoolChild.SizeType.Big || (int)fish.SizeType == 0)
			{
				mIsShareDrawButton = true;
			}

			// Tutorial catches earn no coins or experience and skip this save. The experience is
			// also added to the weekly total.
			if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial )
			{
				// プレイヤーの経験値とコイン枚数を増やす
				Singleton<GameManager>.Instance.AddPlayerMoney( ( int )fishInfo.coinNum[ ( int )fish.SizeType ] );
				mLevelUpFlag = Singleton<GameManager>.Instance.AddPlayerExp( fishInfo.fishExp[ ( int )fish.SizeType ] );
				Singleton<GameManager>.Instance.PlayerData.setWeeklyExp(fishInfo.fishExp[ ( int )fish.SizeType ]);

				// レベルアップ処理
				//レベルに応じてフィールド解放GUIを出します。
				//3がエレキ
				//5が北
				//7がバック
				//9が南
				//10がレッド
				if( mLevelUpFlag )
				{

					// ネクストボタンをけしておく
					mNextButton.gameObject.SetActive( false );

					// 0から数え始める
					mWindowWaitTime = 0.0f;
					// A course can open only at levels 3, 5, 7, 9 or 10, and only when BuyUpgrade
					// is false. Each level checks its own CourseReleaseFlag index (0, 2, 3, 4, 5),
					// so a course already released shows no window and the share button is shown
					// at once instead.
					if((Singleton<GameManager>.Instance.PlayerLV == 3||
						Singleton<GameManager>.Instance.PlayerLV == 5||
						Singleton<GameManager>.Instance.PlayerLV == 7||
						Singleton<GameManager>.Instance.PlayerLV == 9||
						Singleton<GameManager>.Instance.PlayerLV == 10) && !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
					{
						//===========//
						// 初回解放グループ

						
						if(Singleton<GameManager>.Instance.PlayerLV == 3 && !Singleton<GameManager>.Instance.CourseReleaseFlag[0]){
							// レベルが3 つまり、エレキ湖がひらかれる場合
							Singleton<GameManager>.Instance.AddCourseReleaseFlag(GameManager.CourseType.ThunderLake);
							// Setting the flag and resetting the count makes startMissionClear
							// show exactly one field-open window for this course.
							mFieldOpenFlag = true;
							mFieldOpenCount = 0;
						}else if(Singleton<GameManager>.Instance.PlayerLV == 5 && !Singleton<GameManager>.Instance.CourseReleaseFlag[2])
						{
							Singleton<GameManager>.Instance.AddCourseReleaseFlag(GameManager.CourseType.NorthWetland);
							mFieldOpenFlag = true;
							mFieldOpenCount = 0;
						}else if(Singleton<GameManager>.Instance.PlayerLV == 7 && !Singleton<GameManager>.Instance.CourseReleaseFlag[3])
						{
							Singleton<GameManager>.Instance.AddCourseReleaseFlag(GameManager.CourseType.LakeAcer);
							mFieldOpenFlag = true;
							mFieldOpenCount = 0;
						}else if(Singleton<GameManager>.Instance.PlayerLV == 9 && !Singleton<GameManager>.Instance.CourseReleaseFlag[4])
						{
							Singleton<GameManager>.Instance.AddCourseReleaseFlag(GameManager.CourseType.SouthWetland);
							mFieldOpenFlag = true;
							mFieldOpenCount = 0;
						}else if(Singleton<GameManager>.Instance.PlayerLV == 10 && !Singleton<GameManager>.Instance.CourseReleaseFlag[5])
							
						{
							Singleton<GameManager>.Instance.AddCourseReleaseFlag(GameManager.CourseType.RedRiver);
							mFieldOpenFlag = true;
							mFieldOpenCount = 0;
						}else{
							mShareButton.SetActive(mIsShareDrawButton);
						}

						//=======================//

					}



				}
				else
				{
					// With no level-up, no window is pending from experience, so the share button
					// can be shown now.
					mShareButton.SetActive(mIsShareDrawButton);
				}

				// 経験値文字設定する
				mExp.text = fishInfo.fishExp[ ( int )fish.SizeType ].ToString();

				Singleton<GameManager>.Instance.Save();
			}

			// 釣り大会シートなら
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
			{
				if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MeanRouletteChallenge ) // チャレンジルーレット
				{
					Singleton<GameManager>.Instance.AddEventData01( fishInfo.fishExp[ ( int )fish.SizeType ] );
				}

				if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.VSMissionChallenge ) // まき餌チャレンジ
				{
					if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission )
					{
						Singleton<GameManager>.Instance.AddEventData01( fishInfo.fishExp[ ( int )fish.SizeType ] );
					}
				}
				
				if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionEvaluationChallenge ) // ミッション評価チャレンジ
				{
					Singleton<GameManager>.Instance.AddEventData01( fishInfo.fishExp[ ( int )fish.SizeType ] );
				}
			}// end if


			// ビンゴの釣果報告処理
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BingoSheet)
			{
				// 穴場の魚を釣ったかどうか、フラグをフィールドオープン状態に応じて再設定する。
				// そして、「MonsterSize以上」以下の5体の釣果ビンゴにその結果を報告していく
				Singleton<GameManager>.Instance.setHoleBingo(fish);

				// 報告
				// ビンゴ状況(0~3)の判定を行う。
				int openBingoCell = 0;
				// Counts lines whose three cells, taken from BingoLineIndex row i, are all set. If
				// two lines are complete, EventData00 becomes 2. It is overwritten, not added to.
				for(int i = 0;i < Bass3Define.BingoLineMax;i++ )
				{
					if( Singleton<GameManager>.Instance.getTempHoleBingo(Bass3Define.BingoLineIndex[i, 0]) &&
						Singleton<GameManager>.Instance.getTempHoleBingo(Bass3Define.BingoLineIndex[i, 1]) &&
						Singleton<GameManager>.Instance.getTempHoleBingo(Bass3Define.BingoLineIndex[i, 2]))
					{
						openBingoCell++;
					}
				}
				//処理結果
				Singleton<GameManager>.Instance.setEventData00(openBingoCell);
				Singleton<GameManager>.Instance.AddEventData01( fishInfo.fishExp[ ( int )fish.SizeType ] );
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++



			// モンスターフィッシュフェスティバルの釣果報告処理
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MonsterFishParty
				&& fish.SizeType == SchoolChild.SizeType.Monster)
			{
				// Counts monster catches and keeps the heaviest weight in hundredths. A 2.5 fish
				// stores 250, and later fish are compared against 250 / 100 = 2.5.
				Singleton<GameManager>.Instance.AddEventData00(1);
				if(fish.Weight > (Singleton<GameManager>.Instance.getEventData01()/100.0f) )
				{
					Singleton<GameManager>.Instance.setEventData01((int)(fish.Weight*100.0f) );
				}
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// BIGフィッシュフェスティバル
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BigFishParty
				&& (fish.SizeType == SchoolChild.SizeType.Big || (int)fish.SizeType== 0))
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				if(fish.Weight > (Singleton<GameManager>.Instance.getEventData01()/100.0f) )
				{
					Singleton<GameManager>.Instance.setEventData01((int)(fish.Weight*100.0f) );
				}
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// フィッシングバラエティー
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.CumulativeNumAnimals)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// バスハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BassHunter)
			{
				if((int)fish.getFishType() == (int)FishManager.FishType.BigMouthBass 
					|| fish.getFishType() == FishManager.FishType.SmallMouthBass
					|| fish.getFishType() == FishManager.FishType.StripedBass)
				{
					Singleton<GameManager>.Instance.AddEventData00(1);
					Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
				}
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// ビッグバスハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.LargeMouthBassHunter
				&& (int)fish.getFishType()==(int)FishManager.FishType.BigMouthBass)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// パイクハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.PikeHunter
				&& fish.getFishType() == FishManager.FishType.Pike)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// 獲得コイン枚数チャレンジ
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.AcquisitionCoinRace)
			{
				// Adds the coins earned, not 1, to the race counter.
				Singleton<GameManager>.Instance.AddEventData00((int)fishInfo.coinNum[ ( int )fish.SizeType ]);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
		
			// ギルハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BluegillHunter
				&& fish.getFishType() == FishManager.FishType.BlueGill)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// クラッピーハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.CrappieHunter
				&& fish.getFishType() == FishManager.FishType.Crappie)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// テラピアハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.TilapiaHunter
				&& fish.getFishType() == FishManager.FishType.Tilapia)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++


			// 異端魚ハンター
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.HereticalDoctrineHunter
				&& (fish.getFishType() == FishManager.FishType.BlueGill 
					|| fish.getFishType() == FishManager.FishType.Crappie
					|| fish.getFishType() == FishManager.FishType.Tilapia))
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// 大物フィッシングコンテスト
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BigFishContest
				&& fish.CentimeterSize >= 30.0f)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

			// 重量級フィッシングコンテスト
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
			if(Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.HeavyFishContest
				&& fish.Weight >= 1000.0f)
			{
				Singleton<GameManager>.Instance.AddEventData00(1);
				Singleton<GameManager>.Instance.AddEventData01(fishInfo.fishExp[ ( int )fish.SizeType ]);
			}
			//++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++


			PlayerManager.PlayerGetFishList playerFishlist = new PlayerManager.PlayerGetFishList();
			playerFishlist.fishType = fish.getFishType();
			playerFishlist.scale = (int)fish.SizeType;
			playerFishlist.weight = fish.Weight;
			playerFishlist.length = fish.CentimeterSize;
			// The hour comes from the TimesOfDay table at the current time index. The minute is
			// the truncated timer count.
			playerFishlist.hourTime = Bass3Define.TimesOfDay[Singleton<StageFlow>.Instance.getTimeIndex()];
			playerFishlist.minuteTime=(int)Singleton<StageFlow>.Instance.getTimesCountTimer();
			playerFishlist.gameTime = Singleton<StageFlow>.Instance.getGameTime();

			// Default keeper test on the raw length. In missions it is replaced below by a test
			// that also needs the language-specific mission weight.
			if( playerFishlist.length >= Singleton<GameManager>.Instance.KeeperSize )
			{
				playerFishlist.smallOrMore = true;
			}
			else
			{
				playerFishlist.smallOrMore = false;
			}
			
			// 対象魚の設定をしているかどうか
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			{
				// ミッションの場合は、ミッションの条件を確認する。
				MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
				if(missionInfo.targetFishName != FishManager.FishType.Any )
				{	// 指定魚だったら
					if(fish.getFishType() == missionInfo.targetFishName)
					{	// 指定魚だったらターゲットに生かす
						playerFishlist.designationKind = true;
					}
					else
					{	// 違ったら
						playerFishlist.designationKind = false;
					}
				}else{
					playerFishlist.designationKind = true;
				}

				float necessaryFishWeight = 0.0f;
				if(!Singleton<GameManager>.Instance.CheckLanguage())
				{
					necessaryFishWeight = missionInfo.necessaryFishWeight;
				}else
				{
					necessaryFishWeight = missionInfo.necessaryFishWeightLbs;
				}

				//リリース可能サイズに判定修正
				if(playerFishlist.weight >= necessaryFishWeight && 
					playerFishlist.length >= Singleton<GameManager>.Instance.KeeperSize )
				{
					playerFishlist.smallOrMore = true;
				}
				else
				{
					playerFishlist.smallOrMore = false;
				}
			}
			else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				//トーナメントのリリース可能判定修正
				if(Singleton<GameManager>.Instance.GetTournamentData.target != FishManager.FishType.Any)
				{	// 指定魚だったら
					if(Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.BigMouthBass |
					   Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.SmallMouthBass)
					{
						if(fish.getFishType() == FishManager.FishType.BigMouthBass)
						{	// 指定魚だったらターゲットに生かす
							playerFishlist.designationKind = true;
						}else if(fish.getFishType() == FishManager.FishType.SmallMouthBass)
						{
							playerFishlist.designationKind = true;
						}else{
							playerFishlist.designationKind = false;
						}
					}else
					{
						if(fish.getFishType() == Singleton<GameManager>.Instance.GetTournamentData.target)
						{	// 指定魚だったらターゲットに生かす
							playerFishlist.designationKind = true;
						}else{
							playerFishlist.designationKind = false;
						}
					}
				}else{
					playerFishlist.designationKind = true;
				}
			}else{
				// ミッション以外
				playerFishlist.designationKind = true;
			}

			// 表示が終わったらここに来る
			displayReleaseText(playerFishlist);
			// 獲得した情報を加える処理
			Singleton<PlayerManager>.Instance.SetGetFish( playerFishlist );

			// ミッションシートクリアチェック
			mOpenMissionClear = checkMissionClear(fish);

			// A cleared mission hides the next and share buttons, because the mission-clear window
			// follows.
			if(mOpenMissionClear){
				mIsShareDrawButton = false;
				mNextButton.gameObject.SetActive(false);
				mIsShareDrawButton = false;
				//シェアボタンは非表示
				mShareButton.SetActive(mIsShareDrawButton);
			}

			Singleton<SoloMissionGUI>.Instance.UpdateScore();

			if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial &&
				(int)fish.SizeType == 0 )
			{
				// 釣ったモンスターのタイプを保存
				Singleton<GameManager>.Instance.addMonsterSizeFishing( (int)fish.getFishType() );
			}
		}


		// Strict comparison: a fish equal to the record does not count. A new weight record also
		// overwrites the length record, so the stored length is that of the heaviest fish.
		if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial )
		{
			// 魚の最大重量を獲得しているかのチェック
			float max = Singleton<GameManager>.Instance.getMaxWeight( (int)fish.getFishType() );
			float maxLength = Singleton<GameManager>.Instance.getMaxLength( (int)fish.getFishType() );
			int type = (int)fish.getFishType();

			// アイコンの非表示
			m_NewRecordIcon.SetActive( false );

			if( fish.Weight > max )
			{
				// 最大重量の記録しているかどうか
				Singleton<GameManager>.Instance.setMaxWeight( ( int )fish.getFishType(), fish.Weight );
				Singleton<GameManager>.Instance.setMaxLength( ( int )fish.getFishType(), fish.CentimeterSize );
				m_NewRecordIcon.SetActive( true );
			}
			bool isWeeklyRecord = Singleton<GameManager>.Instance.setWeeklyFishData( (int)fish.getFishType() ,fish.Weight ,fish.CentimeterSize);

			if(isWeeklyRecord)
			{
				// メニュー画面で、ウィークリーレコード更新したかチェック
				Singleton<GameManager>.Instance.SetWeeklyFishDataUpdateFlag( (int)fish.getFishType(),isWeeklyRecord );
			}
			
			// データを保存
			Singleton<GameManager>.Instance.Save();

			// Marks the first slot of the current course whose fish ID equals this type, then
			// stops.
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing )
			{
				for(int i = 0;i < stageFishKind;i++)
				{
					if(type == Singleton<GameManager>.Instance.GetFishFlgData[(int)Singleton<GameManager>.Instance.getCourseType(),i])
					{
						// そのコースで釣った魚のフラグを立てる
						Singleton<GameManager>.Instance.setFishFlag((int)Singleton<GameManager>.Instance.getCourseType(),i,true);
						break;
					}// end if
				}// end for
			}// end if
		}//tutorial if

		//トーナメントモードでの進捗値の記録
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			if(Singleton<GameManager>.Instance.GetTournamentData.target != FishManager.FishType.Any)
			{	// 指定魚だったら
				if(Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.BigMouthBass |
				   Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.SmallMouthBass)
				{
					if(fish.getFishType() == FishManager.FishType.BigMouthBass ||
						fish.getFishType() == FishManager.FishType.SmallMouthBass)
					{
						mReplayTargetFishNum++;
					}else{
					}
				}else
				{
					if(Singleton<GameManager>.Instance.GetTournamentData.target == fish.getFishType())
					{	// 指定魚だったらターゲットに生かす
						mReplayTargetFishNum++;
					}else{
					}
				}
			}else{
				mReplayTargetFishNum++;
			}

			//トーナメントリプレイデータの記録
			Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataTime[mReplayFishNum] = (int)Singleton<StageFlow>.Instance.getGameTime();
			Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataFishKind[mReplayFishNum] = (int)fish.getFishType();
			Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataWeight[mReplayFishNum] = (int)(fish.Weight*100);
			Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataLength[mReplayFishNum] = (int)(fish.CentimeterSize*100);

			mReplayWeight += fish.Weight;
			mReplayFishNum++;

			// TotalWeight sets flags 0 to 2 at 1, 2 and 3 target fish, flag 3 for a target fish of
			// SizeType Big or smaller (Monster or Big), and flag 4 at a raw total weight of 15000.
			switch(Singleton<GameManager>.Instance.GetTournamentData.condition)
			{
			case GameManager.TournamentConditionType.TotalWeight:
				if(mReplayTargetFishNum >= 1)mLvCheck[0]=true;
				if(mReplayTargetFishNum >= 2)mLvCheck[1]=true;
				if(mReplayTargetFishNum >= 3)mLvCheck[2]=true;

				if(Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.BigMouthBass |
				   Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.SmallMouthBass)
				{
					if(fish.getFishType() == FishManager.FishType.BigMouthBass ||
						fish.getFishType() == FishManager.FishType.SmallMouthBass)
					{
						if(fish.SizeType <= SchoolChild.SizeType.Big)mLvCheck[3]=true;
					}
				}else
				{
					if(Singleton<GameManager>.Instance.GetTournamentData.target == fish.getFishType() &&
						fish.SizeType <= SchoolChild.SizeType.Big)mLvCheck[3]=true;
				}
						
				if(mReplayWeight >= 15000)mLvCheck[4]=true;
				break;
			// FishNum sets flags 0 to 3 at 1 to 4 target fish, and flag 4 at 5 fish of any kind.
			case GameManager.TournamentConditionType.FishNum:
				if(mReplayTargetFishNum >= 1)mLvCheck[0]=true;
				if(mReplayTargetFishNum >= 2)mLvCheck[1]=true;
				if(mReplayTargetFishNum >= 3)mLvCheck[2]=true;
				if(mReplayTargetFishNum >= 4)mLvCheck[3]=true;
				if(mReplayFishNum >= 5)mLvCheck[4]=true;
				break;
			// MaxLength is like TotalWeight for flags 0 to 3, but flag 4 needs a Monster-size
			// target fish.
			case GameManager.TournamentConditionType.MaxLength:
				if(mReplayTargetFishNum >= 1)mLvCheck[0]=true;
				if(mReplayTargetFishNum >= 2)mLvCheck[1]=true;
				if(mReplayTargetFishNum >= 3)mLvCheck[2]=true;

				if(Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.BigMouthBass |
				   Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.SmallMouthBass)
				{
					if(fish.getFishType() == FishManager.FishType.BigMouthBass ||
						fish.getFishType() == FishManager.FishType.SmallMouthBass)
					{
						if(fish.SizeType <= SchoolChild.SizeType.Big)mLvCheck[3]=true;
					}
				}else
				{
					if(Singleton<GameManager>.Instance.GetTournamentData.target == fish.getFishType() &&
						fish.SizeType <= SchoolChild.SizeType.Big)mLvCheck[3]=true;
				}

				if(Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.BigMouthBass |
				   Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.SmallMouthBass)
				{
					if(fish.getFishType() == FishManager.FishType.BigMouthBass ||
						fish.getFishType() == FishManager.FishType.SmallMouthBass)
					{
						if(fish.SizeType <= SchoolChild.SizeType.Monster)mLvCheck[4]=true;
					}
				}else
				{
					if(Singleton<GameManager>.Instance.GetTournamentData.target == fish.getFishType() &&
						fish.SizeType <= SchoolChild.SizeType.Monster)mLvCheck[4]=true;
				}
				break;
			}

			//ランクの更新
			int LvObjNum = 0;
			for(int i=0;i<5;i++)
			{
				if(mLvCheck[i])
				{
					LvObjNum++;
				}
			}
			// The decade is the tournament number and the units digit is the count of set flags.
			// For example, a quotient of 1 with three flags set gives LvID 13.
			int tournamentNum = (Singleton<NCMBEventManager>.Instance.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) / Bass3Define.TournamentNum;
			int LvID = tournamentNum *10 + LvObjNum;
			Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataLvID = LvID;
		}

		// Saves again so the tournament replay data is stored for every mode that reaches here.
		Singleton<GameManager> .Instance.Save();

	}

	// 更新処理
	private void Update()
	{
		if( mWindowWaitFlag )
		{
			// 時間計測
			mWindowWaitTime += 30.0f * Time.deltaTime;

			// 所定の時間になったら
			if( mWindowWaitTime >= 30.0f )
			{
				mWindowWaitFlag = false;
				mWindowWaitTime = 0.0f;
				// Shows the level-up window and keeps the next button hidden. CloseLevelUpWindow
				// later clears mLevelUpFlag.
				mLevelUpGUI.SetActive( true );
				Singleton<SoundManager>.Instance.PlaySE( "seLevelup" );
				mNextButton.gameObject.SetActive( false );
			}
		}
	}

	// ミッションクリアしているかを判定する処理
	private bool checkMissionClear( Fish fish )
	{
		
		// ゲームモードがミッションだったら処理を開始する
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
		{
			// Outside Mission mode the method falls through to false.
			MissionInfoTbl.MissionInfo missInfo = Singleton<GameManager>.Instance.GetMissionInformation;

			// ソロミッションだったら
			if( missInfo.missionType == GameManager.MissionType.Solo_Mission )
			{
				float necessaryFishWeight = 0.0f;
				
				// A fish below the mission weight (the pound value when CheckLanguage is true)
				// fails immediately. Otherwise that threshold is passed on to the weight-filtered
				// counts.
				if(Singleton<GameManager>.Instance.CheckLanguage())
				{
					if(fish.Weight >= missInfo.necessaryFishWeightLbs )
					{
						necessaryFishWeight = missInfo.necessaryFishWeightLbs;
					}else
					{
						return false;
					}
				}else{
					if(fish.Weight >= missInfo.necessaryFishWeight )
					{
						necessaryFishWeight = missInfo.necessaryFishWeight;
					}else
					{
						return false;
					}
				}

				// 指定の魚だったら
				if( missInfo.targetFishName == FishManager.FishType.Any )
				{
					// With no target, a fish of keeper length registers its kind for the
					// Solo_FishNumKide count.
					if(fish.CentimeterSize >= Singleton<GameManager>.Instance.KeeperSize)
					{
						Singleton<PlayerManager>.Instance.setFishKind( fish.getFishType() );
					}
					switch( missInfo.conditionType )
					{
						case GameManager.ConditionType.Solo_FishNum:
							if( Singleton<PlayerManager>.Instance.getFishNum() >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
						case GameManager.ConditionType.Solo_FishTotalWeigtht:
							if(Singleton<GameManager>.Instance.CheckLanguage())
							{
								if( Singleton<PlayerManager>.Instance.getTotalWeight() >= missInfo.fishGrossWeightLbs )
								{
									return true;
								}
							}else{
								if( Singleton<PlayerManager>.Instance.getTotalWeight() >= missInfo.fishGrossWeight )
								{
									return true;
								}
							}
							break;
						case GameManager.ConditionType.Solo_FishNumKide:
							if( Singleton<PlayerManager>.Instance.getFishKindNum() >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
						case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
							if( Singleton<PlayerManager>.Instance.getFishNum( necessaryFishWeight) >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
					}
				}
				else
				if( fish.getFishType() == missInfo.targetFishName )
				{
					switch( missInfo.conditionType )
					{
						// With a target, both count conditions test the number of fish of the
						// target type.
						case GameManager.ConditionType.Solo_FishNum:
						case GameManager.ConditionType.Solo_FishNumKide:
							if( Singleton<PlayerManager>.Instance.getFishNum( fish.getFishType() ) >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
						case GameManager.ConditionType.Solo_FishTotalWeigtht:
							if(Singleton<GameManager>.Instance.CheckLanguage())
							{
								if( Singleton<PlayerManager>.Instance.getTotalWeight( fish.getFishType() ) >= missInfo.fishGrossWeightLbs )
								{
									return true;
								}
							}else{
								if( Singleton<PlayerManager>.Instance.getTotalWeight( fish.getFishType() ) >= missInfo.fishGrossWeight )
								{
									return true;
								}
							}
							break;
						case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
							if( Singleton<PlayerManager>.Instance.getFishNum( fish.getFishType() ,necessaryFishWeight) >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
					}
				}else
				{
					// A solo mission with a target fails for any other fish type.
					return false;
				}
			}
			else
			{
				// VSのミッションでの処理
				float necessaryFishWeight = 0.0f;
				// VS missions use the same weight gate as solo missions.
				if(Singleton<GameManager>.Instance.CheckLanguage())
				{
					if(fish.Weight >= missInfo.necessaryFishWeightLbs )
					{
						necessaryFishWeight = missInfo.necessaryFishWeightLbs;
					}else
					{
						return false;
					}
				}else{
					if(fish.Weight >= missInfo.necessaryFishWeight )
					{
						necessaryFishWeight = missInfo.necessaryFishWeight;
					}else
					{
						return false;
					}
				}

				if(missInfo.targetFishName == FishManager.FishType.Any)
				{
					// 指定魚じゃなかったら
					switch( missInfo.conditionType )
					{
						// Both speed conditions count only the fish at or above the necessary
						// weight.
						case GameManager.ConditionType.VS_SpeedFishingNum:
						case GameManager.ConditionType.VS_SpeedFishingLength:
							if( Singleton<PlayerManager>.Instance.getFishNum(necessaryFishWeight ) >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
						case GameManager.ConditionType.VS_SpeedFishingWeight:
							if(Singleton<GameManager>.Instance.CheckLanguage())
							{
								if( Singleton<PlayerManager>.Instance.getTotalWeight() >= missInfo.fishGrossWeightLbs )
								{
									return true;
								}
							}else{
								if( Singleton<PlayerManager>.Instance.getTotalWeight() >= missInfo.fishGrossWeight )
								{
									return true;
								}
							}
							break;
					}
				}else
				if(fish.getFishType() == missInfo.targetFishName )
				{
					// 指定魚を確認したら
					switch( missInfo.conditionType )
					{
						case GameManager.ConditionType.VS_SpeedFishingNum:
							if( Singleton<PlayerManager>.Instance.getFishNum(fish.getFishType(),necessaryFishWeight ) >= missInfo.necessaryFishNum )
							{
								return true;
							}
							break;
						case GameManager.ConditionType.VS_SpeedFishingWeight:
							if(Singleton<GameManager>.Instance.CheckLanguage())
							{
								if( Singleton<PlayerManager>.Instance.getTotalWeight( fish.getFishType() ) >= missInfo.fishGrossWeightLbs )
								{
									return true;
								}
							}else{
								if( Singleton<PlayerManager>.Instance.getTotalWeight( fish.getFishType() ) >= missInfo.fishGrossWeight )
								{
									return true;
								}
							}
							break;
					}
				}else{
					// 指定魚じゃなかったら
					return false;
				}
			}
		}

		// Reached by every non-mission mode and every condition not yet met.
		return false;
	}

	/// <summary>
	/// ミッションクリアを開始する
	/// </summary>
	private void startMissionClear()
	{
		// Order: a pending level-up starts the delay first, then a field-open window, then mission
		// clear. For example, a level-up to 5 with a new course and a cleared mission shows the
		// level-up window, then field-open index 2, then the mission-clear window.
		if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial )
		{
			if( !mLevelUpFlag && !mFieldOpenFlag)
			{
				mShareButton.SetActive(mIsShareDrawButton);

				// 表示していいことにする
				if( mOpenMissionClear )
				{
					mMissionClearGUI.SetActive( true );
					mOpenMissionClear = false;
				}
			}

			if( mLevelUpFlag )
			{
				if( !mWindowWaitFlag )
				{
					mWindowWaitFlag = true;
				}
			}

			if( !mLevelUpFlag )
			{
				if( mFieldOpenFlag  && !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
				{

					// フィールド開放演出に移る フラグがたったら
					int num = 0;

					// The index bases 0, 2, 3, 4 and 5 match the CourseReleaseFlag indexes checked
					// in SettingText. Other levels leave num at 0.
					if(Singleton<GameManager>.Instance.PlayerLV == 3){
						//「エレキ湖」		
						num = mFieldOpenCount;
						
					}else if(Singleton<GameManager>.Instance.PlayerLV == 5){
						//「北ウエットランド」		
						num = 2 + mFieldOpenCount;
						
					}else if(Singleton<GameManager>.Instance.PlayerLV == 7){
						//「バックウォーター」		
						num = 3 + mFieldOpenCount;
						
					}else if(Singleton<GameManager>.Instance.PlayerLV == 9){
						//「南ウエットランド」		
						num = 4 + mFieldOpenCount;

					}else if(Singleton<GameManager>.Instance.PlayerLV == 10){
						//「レッドリバー」		
						num = 5 + mFieldOpenCount;
						
					}

					mFieldOpenGUI.Index = num;
					mFieldOpenGUI.gameObject.SetActive( true );
					mFieldOpenCount++;
					mNextButton.gameObject.SetActive( false );
					
					// After one window the flag is cleared, so the next call moves on to mission
					// clear.
					if( mFieldOpenCount == 1 )
					{
						// 描画おわり
						mFieldOpenFlag = false;
					}
				}
				else
				{
					mShareButton.SetActive(mIsShareDrawButton);
				}
			}

		}else
		{
			// まだミッションチュートリアル終えてなかったら
			if( !Singleton<InGameGUIManager>.Instance.TutorialLanding )
			{
				// チュートリアル終了
				Singleton<InGameGUIManager>.Instance.TutorialLanding = true;
			}
		}
	}

	/// <summary>
	/// レベルアップウィンドウを閉じる
	/// </summary>
	private void CloseLevelUpWindow()
	{
		// ウィンドウ閉じる
		if( mLevelUpGUI.activeSelf )
		{
			mLevelUpGUI.SetActive( false );
		}

		// Cleared before startMissionClear so that it moves on to the field-open or mission-clear
		// window.
		mLevelUpFlag = false;

		// When a mission clear is pending, the next button stays hidden because the mission-clear
		// window follows.
		if(mOpenMissionClear)
		{
			//ネクストボタンは非表示
			mNextButton.gameObject.SetActive(false);
		}else
		{
			// ネクストボタンを表示する
			mNextButton.gameObject.SetActive( true );
		}

		//ミッションクリア演出開始処理
		startMissionClear();

		// SE 再生
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}

	/// <summary>
	/// フィールド解放ウィンドウを閉じる
	/// </summary>
	private void CloseFieldOpenWindow()
	{
		// ウィンドウ閉じる
		if( mFieldOpenGUI.gameObject.activeSelf )
		{
			mFieldOpenGUI.gameObject.SetActive( false );
		}

		// Same next-button rule as in CloseLevelUpWindow. startMissionClear then shows mission
		// clear, because mFieldOpenFlag was already cleared.
		if(mOpenMissionClear)
		{
			//ネクストボタンは非表示
			mNextButton.gameObject.SetActive(false);
		}else
		{
			// ネクストボタンを表示する
			mNextButton.gameObject.SetActive( true );
		}
		
		//ミッションクリア演出開始処理
		startMissionClear();
		
		// SE 再生
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}

	/// <summary>
	/// Coroutine: hides the buttons and timer and shows the logo during ShareAction, then restores
	/// them after 2 seconds. The share button stays hidden afterwards, so each catch can be shared
	/// once.
	/// </summary>
	IEnumerator TouchShareButton()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mShareButton.SetActive(false);
		mShareLogo.SetActive(true);
		mTimeParent.SetActive(false);
		mNextButton.gameObject.SetActive( false );
		Singleton<GameManager>.Instance.ShareAction();
		yield return new WaitForSeconds(2);
		mShareButton.SetActive(false);
		mShareLogo.SetActive(false);
		mTimeParent.SetActive(true);
		mNextButton.gameObject.SetActive( true );
	}

	/// <summary>
	/// スポットライトを当てる
	/// </summary>
	public void startLandinglight()
	{
		// The two lights swap, so exactly one is active. SettingText turns the landing light on
		// and closeRectangle turns it off.
		m_LightUnder.gameObject.SetActive( false );
		m_LightLanding.gameObject.SetActive( true );
	}

	/// <summary>
	/// スポットライトを切る
	/// </summary>
	public void closeLandinglight()
	{
		m_LightUnder.gameObject.SetActive( true );
		m_LightLanding.gameObject.SetActive( false );
	}
}
