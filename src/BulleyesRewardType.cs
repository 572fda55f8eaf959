// Reward tier of a bull's-eye; BRONZE..GOLD read rows 0..2 of "dianas_sc_reward" (value minus one).
public enum BulleyesRewardType
{
	NONE = 0,
	BRONZE = 1,
	SILVER = 2,
	GOLD = 3
}
