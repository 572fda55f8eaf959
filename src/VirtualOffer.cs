// A one-time pack offer of ManagerOffer (starter, pack 1 to 3); paid, it gives the Offer's cars and cash.
[System.Serializable]
public class VirtualOffer : VirtualMarket
{
	public delegate void GiveVirtualOfferCallBack(string id);
	public static event GiveVirtualOfferCallBack OnGiveVirtualOffer;

	public VirtualOffer(string id, CreditStore creditStore, BillingGain gain, PurchaseTypeMarket purchaseType) : base(id, creditStore, gain, purchaseType)
	{
	}

	public override void Give()
	{
		Singleton<ManagerOffer>.instance.GetOfferById(id).Give();
		wasGiven = true;
		if (OnGiveVirtualOffer != null)
			OnGiveVirtualOffer(id);
	}
}
