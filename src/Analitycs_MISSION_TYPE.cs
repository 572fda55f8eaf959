// How a mission left its slot; the name is sent to analytics.
public enum Analitycs_MISSION_TYPE
{
	CLAIMED,
	SKIP,
	TIME_OUT
}
