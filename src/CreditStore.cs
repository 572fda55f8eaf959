// Store items; the numbers match the pack column of the iap table (BillingDAO).
public enum CreditStore
{
	NONE = 0,
	MINI_PACK = 1,
	SMALL_PACK = 2,
	MEDIUM_PACK = 3,
	BIG_PACK = 4,
	MEGA_PACK = 5,
	DEFINITIVE_PACK = 6,
	TICKET = 7,
	BUNDLE = 8,
	PACK_STARTER = 9,
	PACK_1 = 10,
	PACK_2 = 11,
	PACK_3 = 12
}
