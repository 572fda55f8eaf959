/// <summary>
/// Static factories for roulette prizes. Each passes weight and id straight through. A blueprint
/// prize is always quantity 1, the hard-currency prize takes a quantity, and the unlimited-ticket
/// prize always gets a fixed duration argument of 600.
/// </summary>
public class EconomyUtil
{
    public static RoulettePrize GetBluePrint (CurrencyType currency, int weight, int id)
	{
        return new RouletteBluePrint (new BluePrint (currency), 1, weight, id);
    }
    public static RoulettePrize GetSc (int quantity, int weight, int id)
	{
        return new RouletteHardCurrency (quantity, weight, id);
    }
    public static RoulettePrize GetTicket (int amount, int weight, int id)
	{
        return new RouletteTicket (amount, weight, id);
    }
    public static RoulettePrize GetTicketRefill (int weight, int id)
	{
        return new RouletteTicketRefill (weight, id);
    }
    public static RoulettePrize GetTicketIlimited (int weight, int id)
	{
        return new RouletteTicketByTime (600f, weight, id);
    }
}
