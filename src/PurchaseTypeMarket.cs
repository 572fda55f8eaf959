// How an item is sold in the app store: its product id and local price.
[System.Serializable]
public class PurchaseTypeMarket
{
	public string productId;
	public double amount;
	public string currencyCode = "USD";

	public PurchaseTypeMarket(string productId, double price)
	{
		this.productId = productId;
		this.amount = price;
	}
}
