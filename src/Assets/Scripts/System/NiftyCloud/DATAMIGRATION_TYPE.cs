/// <summary>
/// データ引き継ぎの受信結果 (DataMigrationData の ReceiveParameter, 0 は未受信)
/// </summary>
public enum DATAMIGRATION_TYPE
{
	SUCCESS = 1,			// 受信成功 (DataTakeoverGUI: ReceiveDataTakeoverSendState == 1)
	ID_ERROR,				// IDが存在しない
	PASSWORD_ERROR,			// パスワードが違う
	CONNECT_ERROR,			// 通信失敗
}
