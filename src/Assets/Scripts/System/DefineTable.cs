/*
 * Holds tuning values that are set on the scene object: the vibration lengths and waits in
 * GameParameter and a fish-settings reference, both exposed read-only through GameParame and
 * FishParame.
 */
using UnityEngine;

/// <summary>
/// ゲームの調整用パラメータテーブル
/// </summary>
public class DefineTable : Singleton<DefineTable>
{
	/// <summary>
	/// ゲーム全体のパラメータ(バイブレーションの長さ)
	/// </summary>
	[System.Serializable]
	public class GameParameter
	{
		// 既定値はアセットで設定していない時のもの
		[Header("キャスト後ルアー着水時のバイブレーション(ミリ秒)")]
		public long Vibration_SplashDown = 50;

		[Header("フィッシュオン時のバイブレーション(ミリ秒)")]
		public long Vibration_FishOn = 300;

		[Header("フックアウト時のバイブレーション(ミリ秒)")]
		public long Vibration_HookOff = 200;

		[Header("魚のジャンプで飛び出た時のバイブレーション(ミリ秒)")]
		public long Vibration_JumpFirst = 100;

		[Header("魚のジャンプの着水時のバイブレーション(ミリ秒)")]
		public long Vibration_JumpEnd = 100;

		/// <summary>
		/// Unlike the other entries, which are long milliseconds of the type HandheldUtil.Vibrate
		/// takes, this wait is a float in seconds.
		/// </summary>
		[Header("ジャンプの飛び出しから着水のバイブレーションまでの待ち時間(秒)")]
		public float Vibration_JumpEndWaitTime = 0.5f;

		[Header("アクション評価時のバイブレーション(ミリ秒)")]
		public long Vibration_Evaluationn = 50;

		[Header("アクションのパーフェクト評価時のバイブレーション(ミリ秒)")]
		public long Vibration_PerfectEvaluationn = 100;
	}

	[SerializeField]
	private GameParameter m_GameParame = new GameParameter();

	[SerializeField]
	private FishSettingParameter m_FishParame;

	public GameParameter GameParame {
		get {
			return m_GameParame;
		}
	}

	public FishSettingParameter FishParame {
		get {
			return m_FishParame;
		}
	}
}
