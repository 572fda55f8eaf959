// What a rewarded video was watched for; the name is sent to analytics.
public enum Analitycs_INCENTIVE_VIDEO_TYPE
{
	CURRENCY_X2,
	ROULETTE_X2,
	SKIP,
	CREDIT_STORE
}
