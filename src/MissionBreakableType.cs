// Kind of breakable prop; the value is the breakable mission's value_extra in the economy.
public enum MissionBreakableType
{
	LAMP_POST = 0,
	FENCE = 1,
	BIN = 2,
	BENCH = 3,
	CONE = 4,
	BARREL = 5,
	BOX = 6,
	SIGN = 7
}
