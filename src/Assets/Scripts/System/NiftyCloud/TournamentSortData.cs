/// <summary>
/// トーナメント結果ソート用 (NCMBEventManager.SetNpcTournamentData)
/// </summary>
public struct TournamentSortData
{
	public int		sortFishKind;		// 魚の種類
	public int		sortLength;			// 長さ
	public int		sortWeight;			// 重さ
}
