/*
 * Turns the bundle and starter_pack rows of the parsed economy data into Bundle objects for the
 * game and VirtualBundle entries for billing. Every method that reads the starter pack uses only
 * its first row, so an empty starter_pack array throws. Regular bundle rows are skipped unless
 * both value_1 and value_2 are positive. Product ids are built by appending a row id to a fixed
 * prefix, except in the fake-billing list, which uses console_id directly.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class BundleDAO : GenericDAO
{
	[SerializeField]
	private BundleBO[] dataBO;
	[SerializeField]
	private BundleStarterBO[] bundlesStarterPack;

	public BundleDAO(EconomyBO economyData): base(economyData)
	{
		dataBO = economyData.bundles;
		bundlesStarterPack = economyData.starter_pack;
	}

	/// <summary>
	/// Keeps rows in source order. item_1 is parsed by name into CurrencyType, so a name that is
	/// not an enum member makes Enum.Parse throw. The second currency of every bundle is always
	/// hard currency.
	/// </summary>
	public List<Bundle> GetBundles()
	{
		List<Bundle> listToReturn = new List<Bundle>();
		for(int i = 0, max = dataBO.Length;i < max;i++)
		{
			BundleBO bundle = dataBO[i];
			if(bundle.value_1 > 0 && bundle.value_2 > 0)
				listToReturn.Add(new Bundle("com.dratavio.cars." + bundle.bundle_id, bundle.console_id, (CurrencyType)(int)System.Enum.Parse(typeof(CurrencyType), bundle.item_1), bundle.value_1, CurrencyType.HARD_CURRENCY, bundle.value_2, bundle.discount));
		}
		return listToReturn;
	}

	public Bundle GetStarterBundle()
	{
		BundleStarterBO bundle = this.bundlesStarterPack[0];
		return new Bundle ("com.dratavio.cars." + bundle.id, bundle.console_id, (CurrencyType)(int)System.Enum.Parse (typeof(CurrencyType), bundle.item_1), bundle.value_1, CurrencyType.HARD_CURRENCY, bundle.value_2, bundle.discount);
	}

	/// <summary>
	/// The starter bundle is always first, at a fixed market price of 1.99. Each valid regular row
	/// follows at a fixed 4.99.
	/// </summary>
	public VirtualBundle[] GetBundlestToBillingManager ()
	{
		List<VirtualBundle> listToReturn = new List<VirtualBundle> ();
		BundleStarterBO bundle = this.bundlesStarterPack [0];
		listToReturn.Add (new VirtualBundle ("com.dratavio.cars." + bundle.id, CreditStore.BUNDLE, new BillingGainBundle (bundle.id), new PurchaseTypeMarket (bundle.console_id, 1.99)));
		for (int i = 0, max = dataBO.Length; i < max; i++)
		{
			BundleBO billing = dataBO [i];
			if(billing.value_1 > 0 && billing.value_2 > 0)
				listToReturn.Add(new VirtualBundle("com.dratavio.cars." + billing.bundle_id, CreditStore.BUNDLE, new BillingGainBundle(billing.bundle_id), new PurchaseTypeMarket(billing.console_id, 4.99)));
		}
		return listToReturn.ToArray();
	}

	/// <summary>
	/// Regular rows are deduplicated by console_id, keeping the first. For example, console ids A,
	/// A, B give A, B. The starter's console_id is not added to productStored, so a regular row
	/// that shares it is still added.
	/// </summary>
	public VirtualBundle[] GetBundlestFakeToBillingManager ()
	{
		List<string> productStored = new List<string> ();
		List<VirtualBundle> listToReturn = new List<VirtualBundle> ();
		BundleStarterBO bundle = this.bundlesStarterPack [0];
		listToReturn.Add (new VirtualBundle (bundle.console_id, CreditStore.BUNDLE, new BillingGainBundle (bundle.console_id), new PurchaseTypeMarket (bundle.console_id, 1.99)));
		for (int i = 0, max = dataBO.Length; i < max; i++)
		{
			BundleBO billing = dataBO [i];
			if (billing.value_1 > 0 && billing.value_2 > 0 && !productStored.Contains (billing.console_id)) {
				listToReturn.Add (new VirtualBundle (billing.console_id, CreditStore.BUNDLE, new BillingGainBundle (billing.console_id), new PurchaseTypeMarket (billing.console_id, 4.99)));
				productStored.Add (billing.console_id);
			}
		}
		return listToReturn.ToArray();
	}

	/// <summary>
	/// Returns the timer of the first starter_pack row.
	/// </summary>
	public int GetStarterBundleTimer()
	{
		return bundlesStarterPack[0].timer;
	}
}
