/// <summary>
/// ルアー・タックルの情報
/// </summary>
public class LureInfo
{
	// ロッドの種類 (リールの位置で変わる)
	public enum RodType
	{
		Spinning,		// スピニング (リールが下)
		Bait,			// ベイト (リールが上)
	}
}
