// Whether a gacha was free or paid; the name is sent to analytics.
public enum Analitycs_GACHA_TYPE
{
	FREE,
	PAID
}
