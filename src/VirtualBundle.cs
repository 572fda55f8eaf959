// A store bundle of blueprints and hard currency (BundleDAO).
[System.Serializable]
public class VirtualBundle : VirtualMarket
{
	public VirtualBundle(string id, CreditStore creditStore, BillingGain gain, PurchaseTypeMarket purchaseType) : base(id, creditStore, gain, purchaseType)
	{
	}
}
