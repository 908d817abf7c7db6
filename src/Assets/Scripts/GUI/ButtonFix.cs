using UnityEngine;

/*--------------------------------------
 * ButtonFix
 * 画面固定ボタン
 */

public class ButtonFix : MonoBehaviour
{
    tk2dButton mFixButton;      //自身へのポインタ

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		mFixButton = GetComponent<tk2dButton>();
	}
	/// <summary>
	/// 画面関係の更新処理
	/// </summary>
	void Update()
	{
		//GUICameraでボタンを表示する。
		if(mFixButton.viewCamera != Singleton<GameManager>.Instance.GUICamera)
		{
			// Checked every frame, so the button follows GameManager whenever its GUICamera is
			// replaced.
			mFixButton.viewCamera = Singleton<GameManager>.Instance.GUICamera;
		}
	}
}
