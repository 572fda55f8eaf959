/*
 * Subclasses that fill the base prize fields for each kind of prize; each constructor sets
 * prizeType, which decides what RoulettePrize.Give does.
 */
using UnityEngine;
using System;

[Serializable]
public class RouletteBluePrint : RoulettePrize{

	public BluePrint bluePrint;

	public RouletteBluePrint(BluePrint bluePrint, int amount, float weight, int id){
		this.id = id;
		this.weight = weight;
		this.amount = amount;
		this.bluePrint = bluePrint;
		// Every blueprint prize gets the same one-space name, so isEquals treats any two blueprint
		// prizes as equal; the blueprint's currency type also picks the sprite.
		this.name = " ";
        this.sprite = GUIUtils.instance.GetBluePrintFromCurrencyType(bluePrint.currencyType);
		this.prizeType = RoulettePrizeType.BLUE_PRINT;
		this.currencyType = bluePrint.currencyType;
	}

}

[Serializable]
public class RoulettePowerUp : RoulettePrize{

	public PowerUp powerUp;

	/// <summary>
	/// No id is assigned, so power-up prizes keep the default id 0.
	/// </summary>
	public RoulettePowerUp(PowerUp powerUp,int amount, int weight){
		this.weight = weight;
		this.amount = amount;
		this.powerUp = powerUp;
		this.name = powerUp.name;
		this.sprite = powerUp.sprite;
		this.prizeType = RoulettePrizeType.POWER_UP;
	}

}

[Serializable]
public class RouletteHardCurrency : RoulettePrize{

	public RouletteHardCurrency(int amount,int weight, int id){
		this.weight = weight;
		this.amount = amount;
		this.id = id;
		// Empty sprite strings and the fixed name "hc"; currencyType is set so that Give passes
		// hard currency to ManagerBilling.
		this.sprite = string.Empty;
		this.spriteFrame = string.Empty;
		this.name = "hc";
		this.prizeType = RoulettePrizeType.HARD_CURRENCY;
		this.currencyType = CurrencyType.HARD_CURRENCY;
	}

}

[Serializable]
public class RouletteTicket : RoulettePrize
{
    public RouletteTicket(int amount, int weight, int id)
    {
        this.id = id;
        this.weight = weight;
        this.amount = amount;
		// The name embeds the amount, e.g. 3 gives "_ticket x3", so tickets of different amounts
		// are not equal under isEquals; currencyType keeps its default.
		this.name = "_ticket x" + amount;
        this.sprite = "tiket";
        this.prizeType = RoulettePrizeType.TICKETS_X;
    }
}

[Serializable]
public class RouletteTicketByTime : RoulettePrize
{
	public float timeIlimited;

	public RouletteTicketByTime(float timeIlimited, int weight, int id)
	{
		this.id = id;
		this.weight = weight;
		this.timeIlimited = timeIlimited;
		// The amount is fixed at 1 and the type is TICKETS_REFILL, so Give refills all tickets
		// just as it does for RouletteTicketRefill.
		this.amount = 1;
		this.name = "_ticket all";
		this.sprite = "tiket_all";
		this.prizeType = RoulettePrizeType.TICKETS_REFILL;
	}
}

[Serializable]
public class RouletteTicketRefill : RoulettePrize
{
    public RouletteTicketRefill(int weight, int id)
    {
        this.id = id;
        this.weight = weight;
        this.amount = 1;
        this.name = "_ticket all";
        this.sprite = "tiket_all";
        this.prizeType = RoulettePrizeType.TICKETS_REFILL;
    }
}
