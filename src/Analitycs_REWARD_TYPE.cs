// Kind of reward reported to analytics (see ManagerAnalitycs.typeByCurrency).
public enum Analitycs_REWARD_TYPE
{
	HARD_CURRENCY,
	TICKETS,
	BLUE_PRINTS,
	NOT_FOUND
}
