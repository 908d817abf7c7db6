/// <summary>
/// エラーウィンドウの種類 (NCMBEventManager.OpenErrorWindow に渡す NetworkErrorDialog.openDialog の windowType)
/// </summary>
public static class ErrorGUI
{
	public enum _eErrorType
	{
		Maintenance = 10,					// メンテナンス中
		Offline = 18,						// ネットワークにつながっていない
	}

	// 購入前の通信確認 (Upgrade): CoinWindowGUI の同じ確認と同じウィンドウ
	public enum ErrorNum
	{
		LANDING_BOAT_RANKING_ERROR_NUM = 0,	// サーバーと通信できない (IsNetworkErrorNum == 2)
		UPDATERIVALQUIT = 18,				// ネットワークにつながっていない (IsNetworkErrorNum == 1)
	}
}
