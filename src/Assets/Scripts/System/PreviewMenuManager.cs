using UnityEngine;

/// <summary>
/// プレビューメニュー
/// </summary>
public class PreviewMenuManager : MonoBehaviour
{
	// プレビューから選んだモード (GameManager.PreviewIsSelectMode)
	public enum SelectModePreview
	{
		None,
		Mission,
		Freefishing
	}
}
