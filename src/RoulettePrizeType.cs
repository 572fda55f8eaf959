// Kind of prize given by the roulette, the gacha and the thimblerig.
public enum RoulettePrizeType
{
	BLUE_PRINT,
	HARD_CURRENCY,
	POWER_UP,
	TICKETS_X,
	TICKETS_REFILL
}
