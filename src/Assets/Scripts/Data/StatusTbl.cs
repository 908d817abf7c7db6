/// <summary>
/// ステータス(効果)テーブルの番号
/// </summary>
public static class StatusTbl
{
	public enum ITEM_ID
	{
		ITEM_ID_9 = ItemManager.ItemFlag03,	// ワイドレンジ(ワイドソナー)の効果フラグ (SonarIcon: ItemManager.FlagCheck に渡す)
	}
}
