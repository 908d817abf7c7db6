/// <summary>
/// アイテム情報 (ItemInfoTbl の値)
/// </summary>
[System.Serializable]
public class ItemInfo
{
	public float	time;			// 効果時間
	public float	coefficient;	// 効果の係数
	public int		price;			// 値段 (コイン)
	public int		purchaseNum;	// 一回で買える数
}
