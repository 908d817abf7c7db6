/// <summary>
/// 魚ID番号 (大物ランキングの魚種: NCMBEventManager の fishType, "fish_name_XX" と同じ並び)
/// </summary>
public enum FISH_ID
{
	LARGE_MOUTH_BASS,
	SMALL_MOUTH_BASS,
	BLUE_GIRL,
	CATFISH,
	CRAPPIE,
	STRIPED_BASS,
	RAINBOW_TROUT,
	CARP,
	PIKE,
	TILAPIA,
	WALLEYE,
	SNAKE_HEAD,
}
