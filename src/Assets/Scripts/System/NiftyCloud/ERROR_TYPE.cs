/// <summary>
/// 通信エラーの種類 (NCMBEventManager.OpenErrorWindow に渡す NetworkErrorDialog.openDialog の windowType)
/// </summary>
public enum ERROR_TYPE
{
	NETWORK_ERROR = 0,					// サーバーがおかしい通信不可エラー (IsNetworkErrorNum == 2 のとき)
	NOT_FORCED_UPDATE = 5,				// 新しいバージョンアップデートできるよ (はい、いいえ)
	FORCED_UPDATE = 6,					// 新しいバージョン 強制アップデート
	MAINTENANCE = 10,					// メンテナンス中 (GetState() == 2)
	UNREACHABLE_NETWORK_ERROR = 18,		// ネットワークにつながっていない (IsNetworkErrorNum == 1 のとき, MainMenuGUI/CoinWindowGUI と同じ)
}
