// How a challenge ended; the name (spelling included) is sent to analytics.
public enum Analitycs_CHALLENGE_EXIT_STATUS
{
	SUCESS,
	FAIL,
	QUIT,
	RETRY
}
