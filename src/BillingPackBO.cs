// Row of the iap table: a store pack and its amount.
[System.Serializable]
public class BillingPackBO
{
	public int pack;
	public int price;
}
