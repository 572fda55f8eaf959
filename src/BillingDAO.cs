/*
 * Looks up in-app pack prices: GetPackAmountByCreditStore returns the price of the first iap row
 * whose pack equals the CreditStore value, or 0 when no row matches.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BillingDAO : GenericDAO {

	[SerializeField]
	private BillingPackBO[] datasBO;

	public BillingDAO (EconomyBO economyData) : base (economyData) {
		datasBO = economyData.iap;
	}

	public int GetPackAmountByCreditStore (CreditStore creditStore) {
		BillingPackBO result = Array.Find (datasBO, x => x.pack == (int)creditStore);

		if (result != null)
			return result.price;
		else
			return 0;
	}
}
