/*
 * A serializable bundle record that pairs two currency grants with a store id and a discount. Give
 * credits each grant through ManagerBilling only when its amount is positive. Buy looks up the
 * virtual item by id and starts its purchase.
 */
using UnityEngine;


[System.Serializable]
public class Bundle 
{
	public string id;
	public string idBillingStore;
	public CurrencyType bluprintsCurrency;
	public int bluprintsAmount;
	public CurrencyType softCurrenty;
	public int softAmount;
	public int discount;

	public Bundle(string id, string idBillingStore, CurrencyType bluprintsCurrency, int bluprintsAmount, CurrencyType softCurrenty, int softAmount, int discount)
	{
		this.id = id;
		this.idBillingStore = idBillingStore;
		this.bluprintsCurrency = bluprintsCurrency;
		this.bluprintsAmount = bluprintsAmount;
		this.softCurrenty = softCurrenty;
		this.softAmount = softAmount;
		this.discount = discount;
	}

	public void Give()
	{
		if(bluprintsAmount>0) ManagerBilling.instance.Give(bluprintsCurrency, bluprintsAmount);
		if(softAmount>0)ManagerBilling.instance.Give(softCurrenty, softAmount);
	}

	public void Buy()
	{
		ManagerBilling.instance.GetVirtualItemById(id).Buy();
	}
}
