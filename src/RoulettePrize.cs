/*
 * Base data for a roulette prize, serialized to JSON by ManagerRoulette. Give routes the prize to
 * the ticket or billing manager according to prizeType.
 */
using UnityEngine;
using System;

[Serializable]
public class RoulettePrize
{
    public int id;
    public float weight;
    public string name;
    public string sprite;
    public string spriteFrame;
    public int amount;
    public RoulettePrizeType prizeType;
    public CurrencyType currencyType;

    public void Give()
    {
        switch ( prizeType )
        {
            case RoulettePrizeType.BLUE_PRINT:

                Singleton<ManagerBilling>.instance.Give( currencyType, amount );

            break;

            case RoulettePrizeType.POWER_UP:

            break;
            case RoulettePrizeType.TICKETS_X:

                Singleton<ManagerTickets>.instance.Give( amount );

            break;
            case RoulettePrizeType.TICKETS_REFILL:

                Singleton<ManagerTickets>.instance.GiveAll();

            break;
            case RoulettePrizeType.HARD_CURRENCY:
                Singleton<ManagerBilling>.instance.Give( currencyType, amount );
            break;
        }
    }

    /// <summary>
    /// Compares names only, so RouletteTicketByTime and RouletteTicketRefill, both named "_ticket
    /// all", match each other; a null argument throws.
    /// </summary>
    public bool isEquals( RoulettePrize prize )
    {
        return name == prize.name;
    }
}
