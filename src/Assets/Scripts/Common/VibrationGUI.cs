/*
 * Shows the vibration setting on a button and flips it when pressed. The sprite is rebuilt from
 * the GameManager's IsVibration flag each time the object is enabled and after each press, and a
 * press also saves the new setting.
 */
using UnityEngine;

public class VibrationGUI : MonoBehaviour {
	[SerializeField, Header("Onボタン")]
	private tk2dSprite m_OnButton;
	[SerializeField, Header("バイブレーション時間")]
	private long		m_VibrationTime;

	// ボタン名
	private const string	buttonNameOn = 	"op_button00_vibration";
	/// <summary>
	/// Index 0 is used when vibration is on and 1 when it is off, so "on" gives
	/// "op_button00_vibration_on_jp".
	/// </summary>
	private readonly string[] buttonNameSwitch = new string[]{ "_on_jp", "_off_jp"};

	/// <summary>
	/// バイブレーションがオンオフを切り替え
	/// </summary>
	void	OnEnable() {
		// Each enable brings the button back in line with the stored setting.
		ChangeSwitch (Singleton<GameManager>.Instance.IsVibration);
	}

	/// <summary>
	/// ボタン画像切り替え
	/// </summary>
	/// <param name="isActive">バイブレーションがオンオフ</param>
	void	ChangeSwitch( bool isActive ) {
		// ボタンの切り替え
		m_OnButton.SetSprite(buttonNameOn + buttonNameSwitch[isActive ? 0 : 1]);
		// 埋め込みテキストを変更する
		SpriteLocalization.OnSpriteAwake(m_OnButton);
	}

	/// <summary>
	/// ボタンが押された
	/// </summary>
	void PushButton() {
		
		// バイブレーションのオンオフを切り替える
		Singleton<GameManager>.Instance.IsVibration = !Singleton<GameManager>.Instance.IsVibration;
		// フラグがオンの場合バイブレーションさせる
		if (Singleton<GameManager>.Instance.IsVibration) {
			// The device vibrates for m_VibrationTime only when the setting has just been turned
			// on.
			HandheldUtil.Instance.Vibrate (m_VibrationTime);
		}
		
		// ボタンを切り替える
		ChangeSwitch (Singleton<GameManager>.Instance.IsVibration);
		
		// セーブ
		Singleton<GameManager>.Instance.Save ();
	}

}
