// An item sold for real money through the app store.
[System.Serializable]
public class VirtualMarket
{
	public string id;
	public CreditStore creditStore;
	public BillingGain gain;
	public PurchaseTypeMarket purchaseType;
	public bool isAvaliable;
	public bool wasGiven;

	public VirtualMarket(string id, CreditStore creditStore, BillingGain gain, PurchaseTypeMarket purchaseType)
	{
		this.id = id;
		this.creditStore = creditStore;
		this.gain = gain;
		this.purchaseType = purchaseType;
	}

	// Asks the store; the gain and onDone come only once the store answers paid.
	public void Buy(DoPurchase onDone = null)
	{
		Singleton<ManagerBilling>.instance.BuyMarket(this, onDone);
	}

	public virtual void Give()
	{
		gain.Give();
	}
}
