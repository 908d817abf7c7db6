/*
 * Keeps an inspector-filled array of per-mission settings: target fish, time window, win
 * condition, lure and cast limits, opponents, goals, environment, start placement, star times,
 * event points, display values, assist tuning and first-clear coins. Callers read it whole or one
 * mission by index; nothing here checks or converts the values. A nested static class gives a
 * constant for the solo mission type.
 */
using UnityEngine;

public class MissionInfoTbl : MonoBehaviour {

    /// <summary>
    /// A const alias of GameManager.MissionType.Solo_Mission; because it is const, its value is
    /// compiled into the code that uses it.
    /// </summary>
    public static class MissionType { public const GameManager.MissionType Solo = GameManager.MissionType.Solo_Mission; }   // SoloMissionGUI: missionInfo.missionType と比較
    [System.Serializable]
    public struct MissionAssistInfo
    {
        public FishManager.FishType fishKind;
        public float AssistNoticedPoint;     //気付かせる範囲のポイント
        public float AssistAppealPoint;      //アピールさせる範囲のポイント
        public float AssistOverAppealPoint;  //しすぎたと思わせる範囲のポイント
    }
	/// <summary>
	/// All fields are public. Array fields such as npcDataNum and missionAssistInfo stay shared
	/// with the stored table even when the struct is copied.
	/// </summary>
	[System.Serializable]public struct MissionInfo{		// ミッション情報構造体
        [SerializeField, Tooltip("ソロミッションかＶＳミッションか")]
        public GameManager.MissionType missionType;					// ミッション条件

        [SerializeField, Tooltip("ターゲット魚番号")]
        public FishManager.FishType		targetFishName;				// ターゲットの魚

        /// <summary>
        /// Start and end times are stored as separate hour and minute ints, and nothing here
        /// rejects values such as hour 25 or minute 70.
        /// </summary>
        [SerializeField, Tooltip("開始時間 時")]
        public int			startTimeHour;				//開始時間 時
        [SerializeField, Tooltip("開始時間 分")]
        public int			startTimeMinute;			//開始時間 分
        [SerializeField, Tooltip("終了時間 時")]
		public int			endTimeHour;				//終了時間 時
        [SerializeField, Tooltip("終了時間 分")]
		public int			endTimeMinute;				//終了時間 分

        [SerializeField, Tooltip("競う条件  数釣りや総重量")]
		public GameManager.ConditionType	conditionType;			// ミッションの条件

        [SerializeField, Tooltip("ルアー制限\u3000トップとしゃろーのみなど")]
        public GameManager.LureConditionType	lureTypeRestriction;	// ルアーの制限　トップとか沈むとか
        [SerializeField, Tooltip("キャスティング回数制限 -1で無制限")]
        public int			castingRestriction;		// キャスティングの制限

		public GameManager.NPCInformation[] npcDataNum;				// 敵の情報

        [SerializeField, Tooltip("必要総数")]
        public int			necessaryFishNum;						// ミッションに必要な匹数
        [SerializeField, Tooltip("必要重量")]
        public int			necessaryFishWeight;					// ミッションに必要なの重さ

        [SerializeField, Tooltip("総重量")]
        public int 			fishGrossWeight;					// ミッションのゴール重量
        [SerializeField, Tooltip("必要長さ")]
        public int			necessaryFishLength;					// ミッションに必要な長さ

        [SerializeField, Tooltip("季節")]
        public GameManager.Season			season;				// 季節状態 
        [SerializeField, Tooltip("天候")]
        public GameManager.Weather			weather;				// 天気状態
        [SerializeField, Tooltip("時間帯")]
		public GameManager.TimeZone			time;					// 時間帯状態
        [SerializeField, Tooltip("水温")]
        public GameManager.WaterTemperatureType	 waterTemperature;		// 水温状態
        
		[SerializeField, Tooltip("プレイヤー初期位置のX")]
		public float  		postionX;					// Ｘ座標
        [SerializeField, Tooltip("プレイヤー初期位置のZ")]
        public float 		postionZ;					// Ｚ座標
        [SerializeField, Tooltip("プレイヤー初期向き")]
        public float 		rotationY;					// 向き

        /// <summary>
        /// checkStarTime0 is for three stars and checkStarTime1 for two; both are plain ints with
        /// no unit given here.
        /// </summary>
        [SerializeField, Tooltip("ミッション評価星3つ用時間")]
        public int			checkStarTime0;						// 星取得用のタイム(3)
        [SerializeField, Tooltip("ミッション評価星2つ用時間")]
		public int			checkStarTime1;						// 星取得用のタイム(2) 実行時にＯＬＤと現在の星を比較して。
                                                                // ＯＬＤの星数より多い、Or星の数が同じ ＆ＯＬＤのタイムより    
                                                                // 速い場合ＯＬＤの星を入れ替える。

		[SerializeField, Tooltip("イベント(VSミッションチャレンジ)の時に使用するVSポイント")]
        public int   vsPoint;                       //イベントだったらVS用のポイントが入ります。
        [SerializeField, Tooltip("イベント(ミッション評価チャレンジ)の時に使用するポイント")]
        public int   evaluationPoint;               //イベントだったら評価用のポイントが入ります
        /// <summary>
        /// drawLbs, like DrawKeeperSize_in below, holds only a rounded figure for display, kept
        /// beside the exact values.
        /// </summary>
        [SerializeField, Tooltip("ポンド表記用切りのいい数字")]
        public float  drawLbs;    // 必要重量などで表示される切りのいい数字です。
        [SerializeField, Tooltip("一匹に必要な重量 グラム表記でお願いします")]
        public float  necessaryFishWeightLbs;   // 一匹に必要な重量 グラムでたたき込んでください
        [SerializeField, Tooltip("総重量 グラム表記でお願いします")]
        public float  fishGrossWeightLbs;       // 総重量  グラムでたたき込んでください。


        [SerializeField, Tooltip("キーパーサイズ cm")]
        public float	KeeperSize_cm;				// キーパーサイズ
        [SerializeField, Tooltip("キーパーサイズ センチメートル表記でお願いします")]
        public float	KeeperSize_in;				// キーパーサイズ単位
        [SerializeField, Tooltip("インチ表記用切りのいい数字")]
        public float	DrawKeeperSize_in;          // キーパーサイズがインチだったときに切りのいい数字の表示用

        /// <summary>
        /// AssistFlag turns assists on or off, and missionAssistInfo holds their tuning.
        /// </summary>
        [SerializeField, Tooltip("ゲームを簡単にするアシストを使うかフラグ")]
		public bool			AssistFlag;							//ゲームを簡単にするアシストを使うかフラグ
		public MissionAssistInfo[]	missionAssistInfo;			//ミッションアシスト情報
		
        [SerializeField, Tooltip("初回クリア時の獲得コイン")]
        public int 			CoinNum;							//初回クリア時の獲得コイン
	}
	[SerializeField]
	private MissionInfo[]	 m_MissionInfo;            
	
	// getter
	public MissionInfo[] getFishInfo() {
		return m_MissionInfo;
	} 
	public MissionInfo getFishInfo(int index) {
		// Returns a copy of one mission; an out-of-range index throws IndexOutOfRangeException.
		return m_MissionInfo[index];
	}
}
