// Whether a roulette prize was claimed free or doubled by a video; the name is sent to analytics.
public enum Analitycs_ROULETTE_TYPE
{
	FREE,
	VIDEO
}
