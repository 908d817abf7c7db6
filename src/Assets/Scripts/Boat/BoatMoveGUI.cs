using UnityEngine;

/// <summary>
/// :BoatMoveGUI
/// 　ボートで移動中に表示されるGUI（ハンドルと釣りボタン）
/// </summary>
public class BoatMoveGUI : GUIBase
{
}
