// A store pack of currency (hard currency packs and the ticket refill).
[System.Serializable]
public class VirtualCurrencyPack : VirtualMarket
{
	public VirtualCurrencyPack(string id, CreditStore creditStore, BillingGain gain, PurchaseTypeMarket purchaseType) : base(id, creditStore, gain, purchaseType)
	{
	}

	public Price gainPack()
	{
		return ((BillingGainPack)gain).gain;
	}
}
