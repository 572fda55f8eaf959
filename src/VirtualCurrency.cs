// The player's balance of one currency.
[System.Serializable]
public class VirtualCurrency
{
	public CurrencyType currencyType;
	public int balance;

	public VirtualCurrency(CurrencyType currencyType)
	{
		this.currencyType = currencyType;
	}
}
