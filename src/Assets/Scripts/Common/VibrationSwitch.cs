/*
 * Hides the vibration button on devices without vibration support or when a debug parameter turns
 * it off. Otherwise it flips the GameManager's vibration flag on each press, matching the sprite
 * to the flag and giving a short vibration when the flag turns on.
 */
using UnityEngine;

/// <summary>
/// バイブレーションのオン・オフ切替
/// </summary>
public class VibrationSwitch : MonoBehaviour {
	tk2dSprite mButton;				// ボタン
	readonly string[] ButtonName = new string[]{"button_vibration_on_jp","button_vibration_off_jp"};		// ボタンスプライト名

	/// <summary>
	/// アクティブになった際に呼ばれる
	/// </summary>
	void OnEnable()
	{
		// Either condition hides the object, so no sprite is set and mButton is not fetched.
		if (!SystemInfo.supportsVibration || Singleton<DebugManager>.Instance.DebugParams.IsNotVibration) {
			// バイブレーションを対応していない場合、非表示
			this.gameObject.SetActive(false);
		} else {
			mButton = this.GetComponent<tk2dSprite> ();
			// If the object has no tk2dSprite, no sprite is set.
			if (mButton) {
				mButton.SetSprite (ButtonName [(Singleton<GameManager>.Instance.IsVibration) ? 0 : 1]);
				// 埋め込みテキストを変更する
				SpriteLocalization.OnSpriteAwake (mButton);
			}
		}
	}
	
	// ボタンが押された際に呼ばれる(tk2dButtonから呼び出し)
	void	SwitchVibration()
	{
		Singleton<GameManager>.Instance.IsVibration = !Singleton<GameManager>.Instance.IsVibration;
		// SwitchVibration uses the mButton fetched in OnEnable.
		mButton.SetSprite (ButtonName [(Singleton<GameManager>.Instance.IsVibration) ? 0 : 1]);
		// 埋め込みテキストを変更する
		SpriteLocalization.OnSpriteAwake (mButton);
		if (Singleton<GameManager>.Instance.IsVibration) {
			HandheldUtil.Instance.Vibrate(500);		// 0.5秒バイブさせる
		}
	}
}
