/// <summary>
/// 通信リクエストの状態 (NCMBEventManager.GetSyncConnectingCount と比べる)
/// </summary>
public enum REQUEST_STATE
{
	NO_CONNECTING = 0,		// 同期通信中のものがない
}
