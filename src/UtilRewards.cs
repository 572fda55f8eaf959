/*
 * Maps a roulette prize to a string key by its type: blueprints use their currency type name, hard
 * currency joins a prefix with the prize id, and every other type uses its enum name.
 */
using UnityEngine;

public class UtilRewards
{
    public static string GetStringByRoulettePrize( RoulettePrize prize )
    {
        switch ( prize.prizeType )
        {
            case RoulettePrizeType.BLUE_PRINT:
                return prize.currencyType.ToString();
            case RoulettePrizeType.HARD_CURRENCY:
                return "sc_" + prize.id;
            case RoulettePrizeType.TICKETS_REFILL:
                return RoulettePrizeType.TICKETS_REFILL.ToString();
            case RoulettePrizeType.TICKETS_X:
                return RoulettePrizeType.TICKETS_X.ToString();
            default:
                return prize.prizeType.ToString();
        }
    }
}
