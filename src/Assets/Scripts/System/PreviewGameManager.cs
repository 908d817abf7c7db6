/*
 * Ends a preview session once by stopping all sound effects and loading the MainMenu scene.
 */
using UnityEngine;

/// <summary>
/// プレビューのゲーム
/// </summary>
public class PreviewGameManager : Singleton<PreviewGameManager>
{
	private bool mIsEndPreview = false;

	// プレビューを終了してメインメニューへ戻る (GameGUIManager がプレビューの選択画面を開く)
	public void EndPreview()
	{
		// Repeated calls return here, so the scene load is requested only once.
		if( mIsEndPreview )
		{
			return;
		}
		mIsEndPreview = true;

		Singleton<SoundManager>.Instance.StopAllSE();
		Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
	}
}
