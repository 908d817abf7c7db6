/*
 * Lets the player choose season, weather, water temperature and a time slot for free fishing, then
 * start the stage. OnEnable resets the choices for the current course, the left and right handlers
 * step indices with wrap-around, and every Update redraws the labels and writes a fresh
 * FreeFishingInfo to GameManager. The start position is re-picked at random on every frame, so the
 * one used is whichever was written last before GoFishingPress loads the scene.
 */
using UnityEngine;

public class ConditionSelectGUI : MonoBehaviour {

	// 天気の数
	const int WeatherIndexMax = 2;
	// 水温の数
	const int WaterTempIndexMax = 2;
	// フリータイムの数
	const int TimeIndexMax = 3;
	// 季節Aの最大値
	const int SeasonMaxTypeA = 3;
	// 季節Aの最小値
	const int SeasonMinTypeA = 0;
	// 季節Bの最大値
	const int SeasonMaxTypeB = 2;
	// 季節Bの最小値
	const int SeasonMinTypeB = 0;
	// 季節Cの最大値
	const int SeasonMaxTypeC = 3;
	// 季節Cの最小値
	const int SeasonMinTypeC = 2;

	// 天気インデックス
	int mWeatherIndex;
	// 季節インデックス
	int mSeasonIndex = 0;
	// 水温インデックス
	int mWaterTempIndex;
	// 時間インデックス
	int	mTimeIndex;

    /// <summary>
    /// Shown again when this screen closes.
    /// </summary>
    [SerializeField]
    GameObject m_StageSelectGUI = null;// ステージ選択GUI
    [SerializeField]
    AutoTextSetter m_SeasonText = null;// 季節
    [SerializeField]
	AutoTextSetter m_WeatherText = null;// 天気
	[SerializeField]
	AutoTextSetter m_WaterTempText = null;// 水温
	[SerializeField]
	UnityEngine.UI.Text m_TimeText = null;// 時間
    /// <summary>
    /// Per-course start positions and rotations; each course needs at least nine of each, since
    /// indices 0 to 8 are drawn.
    /// </summary>
    [SerializeField]
    FreeFishingInitTransTbl m_FreeFishingTransInfoTbl = null;
	
	// 時間のテキストテーブル
	string[]  TimeTbl = {
		"6:00 ～ 9:00"  , "9:00 ～ 12:00",
		"12:00 ～ 15:00", "15:00 ～ 18:00"
	};
	
	// 時間の設定テーブル
	int[,] TimeSettingTbl = {
		{  6,  9}, {  9, 12},
		{ 12, 15}, { 15, 18},
	};
    /// <summary>
    /// Opened along with m_ItemPurchaseGUI when this screen hands off to settings.
    /// </summary>
    [SerializeField]
    GameObject m_SettingGUI = null;// 設定GUI
    [SerializeField]
    GameObject m_ItemPurchaseGUI = null;// アイテム購入GUI
    [SerializeField]
    GameObject m_SelectFishKindGUI = null;
    /// <summary>
    /// Title sprite named from mSelectStageFileName plus a language suffix.
    /// </summary>
    [SerializeField]
	tk2dSprite mSelectStageName = null;
	
	// 選択したステージの名前
	string[]	 mSelectStageFileName = {"menu_field_thunder_","menu_field_circle_","menu_field_north_","menu_field_lake_","menu_field_south_","menu_field_red_"};

	void Start ()
    {
	
	}

    /// <summary>
    /// Resets every choice each time the screen opens: RedRiver starts at season 2 because its
    /// range is 2 to 3, other courses at 0; weather starts at 0 and water temperature at 1.
    /// </summary>
    void OnEnable()
    {
        // 常に初期化
        if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.RedRiver )
        {
            mSeasonIndex = 2;
        }
        else
        {
            mSeasonIndex = 0;
        }
        mTimeIndex = 0;
        mWeatherIndex = 0;
        mWaterTempIndex = 1;

        // Labels are drawn now so they are right before the first Update.
        TextUpdate();

        // The course type is used as an index into the six stage file names, so course values must
        // stay within 0 to 5.
        int stageNum = (int)Singleton<GameManager>.Instance.getCourseType();

        // When CheckLanguage() is false the "jp" sprite is used, otherwise "en", e.g. course 1
        // gives "menu_field_circle_en".
        if( !Singleton<GameManager>.Instance.CheckLanguage() )
	    {
            // フリーフィッシングステージ選択画面の文字差し替え
		    mSelectStageName.SetSprite( mSelectStageFileName[ stageNum ] + "jp" );
	    }
	    else
	    {
            // フリーフィッシングステージ選択画面の文字差し替え
		    mSelectStageName.SetSprite( mSelectStageFileName[ stageNum ] + "en" );
	    }
    }

	/// <summary>
	/// Rebuilt every frame, so GameManager always holds the current choices.
	/// </summary>
	void Update ()
    {
        // テキスト更新
        TextUpdate();

        FreeFishingInfoUpdate();
    }

    // 情報の更新
    void FreeFishingInfoUpdate()
    {
        GameManager.FreeFishingInfo FreeFishingInfo = new GameManager.FreeFishingInfo();
        // Hours come from the chosen row, e.g. index 2 gives start 12 and end 15; minutes are
        // always 0.
        FreeFishingInfo.startTimeHour = TimeSettingTbl[mTimeIndex, 0];
        FreeFishingInfo.endTimeHour = TimeSettingTbl[mTimeIndex, 1];
        FreeFishingInfo.startTimeMinute = 0;
        FreeFishingInfo.endTimeMinute = 0;
        FreeFishingInfo.season = (GameManager.Season)mSeasonIndex;
        FreeFishingInfo.weather = (GameManager.Weather)mWeatherIndex;
        FreeFishingInfo.waterTemperature = (GameManager.WaterTemperatureType)mWaterTempIndex;

        int courceType = (int)Singleton<GameManager>.Instance.getCourseType();
        // The int overload of Random.Range excludes its upper bound, so this yields 0 to 8.
        int RandNum = UnityEngine.Random.Range( 0 , 9 );
        // ランダムで開始位置を初期化
        FreeFishingInfo.initPosition = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo( courceType ).initPosition[ RandNum ];
        // The same random index is used for position and rotation, so the pair stays matched.
        FreeFishingInfo.initRotation = m_FreeFishingTransInfoTbl.getFreeFishingTransInfo( courceType ).initRotation[ RandNum ];
        Singleton<GameManager>.Instance.SetFreeFishingInfo( FreeFishingInfo );
    }

	// テキスト更新
	void TextUpdate()
	{
		// 季節
        m_SeasonText.setTextFileName( "mission/season_" + mSeasonIndex.ToString( "D2" ) );
		// 天気
        m_WeatherText.setTextFileName( "mission/weather_" + mWeatherIndex.ToString( "D2" ) );
		// 時間
		m_TimeText.text = TimeTbl[mTimeIndex];
		// 水温
        m_WaterTempText.setTextFileName( "mission/water_temperature_" + mWaterTempIndex.ToString( "D2" ) );
	}
	
	// ランダム処理
	void RandomButtonPress()
	{
		// Int ranges exclude the upper bound: RedRiver gets season 2 or 3, the wetlands 0 to 2,
		// other courses 0 to 3, matching the left and right wrap limits.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		// レッドリバーは季節CからDのrandom
		if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.RedRiver )
		{
			 mSeasonIndex = Random.Range( 2 ,4 );
		}
		// 南北湿原は季節Aは選択できないようにしたので
		else if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.NorthWetland
			  || Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.SouthWetland )
		{
			 // Each time draw covers all four TimeTbl rows; weather and water temperature draw 0
			 // to 2.
			 mSeasonIndex = Random.Range( 0 ,3 );
		}
		else
		{
			// 季節
			 mSeasonIndex = Random.Range( 0 ,4 );
		}

		// 時間
		 mTimeIndex = Random.Range( 0 ,4 );
		// 天気
		 mWeatherIndex = Random.Range( 0 ,3 );
		// 水温
		 mWaterTempIndex = Random.Range( 0 ,3 );
	}
	
	// フリーで始めるボタン処理
	void GoFishingPress()
	{
		// ここで取得した値でステージのロード

		Singleton<GameManager>.Instance.LoadDemoScene();
	}
	
	// 設定GUI開く
	void OpenSettingGUI()
	{
		// Opens the settings and item purchase screens and hides this one.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		m_SettingGUI.SetActive( true );
        m_ItemPurchaseGUI.SetActive( true );
		gameObject.SetActive( false );
	}

	// 左を押すと動く
	#region 各左右ボタン処理

	// 季節
	void SeasonLeftPress()
	{
		// Steps the season down and wraps below the course minimum to its maximum, e.g. RedRiver
		// at 2 goes to 3, a wetland at 0 goes to 2.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mSeasonIndex--;
		if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.RedRiver )
        {
			if( mSeasonIndex < SeasonMinTypeC )
			{
				mSeasonIndex = SeasonMaxTypeC;
			}
		}
		else if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.NorthWetland
			  || Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.SouthWetland )
		{
			if( mSeasonIndex < SeasonMinTypeB )
			{
				mSeasonIndex = SeasonMaxTypeB;
			}
		}
		else
		{
			// 季節
			if( mSeasonIndex < SeasonMinTypeA )
			{
				mSeasonIndex = SeasonMaxTypeA;
			}
		}
	}

	// 天気
	void WeatherLeftPress()
	{
		// Wraps from 0 to WeatherIndexMax (2).
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mWeatherIndex--;
		if( mWeatherIndex < 0 )
		{
			mWeatherIndex = WeatherIndexMax;
		}
	}

	// 時間
	void TimeLeftPress()
	{
		// Wraps from 0 to 3, the last row of TimeTbl.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mTimeIndex--;
		if( mTimeIndex < 0 )
		{
			 mTimeIndex = TimeIndexMax;
		}
	}

	// 水温
	void WaterTempRightPress()
	{
		// This handler decrements water temperature, wrapping from 0 to 2.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mWaterTempIndex--;
		if( mWaterTempIndex < 0 )
		{
			mWaterTempIndex = WaterTempIndexMax;
		}
	}
	#endregion

	// 右を押すと動く
	#region 各右左ボタン処理

	// 季節
	void SeasonRightPress()
	{
		// Steps the season up and wraps above the course maximum to its minimum, e.g. RedRiver at
		// 3 goes to 2, other courses at 3 go to 0.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mSeasonIndex++;
		if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.RedRiver )
		{
			if( mSeasonIndex > SeasonMaxTypeC )
			{
				mSeasonIndex = SeasonMinTypeC;
			}
		}
		else if( Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.NorthWetland
			  || Singleton<GameManager>.Instance.getCourseType() == GameManager.CourseType.SouthWetland )
		{
			if( mSeasonIndex > SeasonMaxTypeB )
			{
				mSeasonIndex = SeasonMinTypeB;
			}
		}
		else
		{
			// 季節
			if( mSeasonIndex > SeasonMaxTypeA )
			{
				mSeasonIndex = SeasonMinTypeA;
			}
		}
	}

	// 天気
	void WeatherRightPress()
	{
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mWeatherIndex++;
		if( mWeatherIndex > WeatherIndexMax )
		{
			mWeatherIndex = 0;
		}
	}

	// 時間
	void TimeRightPress()
	{
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mTimeIndex++;
		if( mTimeIndex > TimeIndexMax )
		{
			mTimeIndex = 0;
		}
	}

	// 水温
	void WaterTempLeftPress()
	{
		// This handler increments water temperature, wrapping from 2 to 0.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mWaterTempIndex++;
		if( mWaterTempIndex > WaterTempIndexMax )
		{
			mWaterTempIndex = 0;
		}
	}
	#endregion

	// フリーシーン終了
	void ClosseConditionSelectGUI()
	{
		// Plays the cancel sound, hides this screen and returns to stage selection.
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		gameObject.SetActive( false );
        m_StageSelectGUI.SetActive( true );
	}
}
