/// <summary>
/// ランキング種類 (NCMBEventManager.rankingType の型。値はスクリプトから参照されない)
/// </summary>
public enum RANKING_TYPE
{
}
