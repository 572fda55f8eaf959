/*
 * The pop-up subscribes to bundle, offer and purchase events while enabled and redraws on each, so
 * it follows the managers' current state. Buy and Refresh choose their source the same way (the
 * bundle when there is one, otherwise the offer), so the price shown matches the item bought.
 * Closing destroys the object, which runs OnDisable and undoes every subscription.
 */
using UnityEngine;

/// <summary>
/// Offer pop-up (pnPopUpCurrentOffert of GUIPnOffer): shows the current bundle, or the current pack
/// offer while no bundle is loaded, and buys it through the store. It closes on the back key and
/// when a store purchase finishes.
/// </summary>
public class GUIPnPopUpOffer : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public UIWidget wdBundle;
	//-------------------------------------------------------------------------------------------
	public UISprite spBluePrint;
	//-------------------------------------------------------------------------------------------
	public UILabel lbBluePrintAmount;
	//-------------------------------------------------------------------------------------------
	public UILabel lbSoftAmount;
	//-------------------------------------------------------------------------------------------
	public UILabel lbDiscount;
	//-------------------------------------------------------------------------------------------
	public UIWidget wdOffer;
	//-------------------------------------------------------------------------------------------
	public UISprite spOffer;
	//-------------------------------------------------------------------------------------------
	public UILabel lbPrice;
	//-------------------------------------------------------------------------------------------
	void OnEnable()
	{
		// The typed handlers below ignore their argument and redraw from the managers, so the
		// bundle or offer carried by the event is not used.
		ManagerBundle.OnBundleChange += Refresh;
		ManagerBundle.OnBundleReload += Refresh;
		ManagerOffer.OnOfferChange += Refresh;
		BillingEvents.OnItemMarketPurchaseFinish += Close;
		// The action goes onto the back stack, where the newest entry runs first, so the back key
		// closes this pop-up unless something was pushed after it.
		Singleton<BackButton>.instance.AddAction(Close);

		// The panel is drawn once on enable so it is filled before any event arrives.
		Refresh();
	}

	void OnDisable()
	{
		ManagerBundle.OnBundleChange -= Refresh;
		ManagerBundle.OnBundleReload -= Refresh;
		ManagerOffer.OnOfferChange -= Refresh;
		BillingEvents.OnItemMarketPurchaseFinish -= Close;
		// Singletons may already be gone during scene teardown.
		if (Singleton<BackButton>.instance != null)
		{
			// RemoveAction takes out the newest matching entry, so if the back key already popped
			// Close there is nothing left to remove.
			Singleton<BackButton>.instance.RemoveAction(Close);
		}
	}
	//-------------------------------------------------------------------------------------------
	public void Buy()
	{
		Bundle bundle = Singleton<ManagerBundle>.instance.currentBundle;
		if (bundle != null)
		{
			bundle.Buy();
		}
		else
		{
			Singleton<ManagerOffer>.instance.datas.currentOffert.Buy();
		}
	}

	public void Close()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Matches the purchase-finished event signature; the id is ignored.
	/// </summary>
	void Close(string id)
	{
		Close();
	}
	//-------------------------------------------------------------------------------------------
	void Refresh(Bundle bundle)
	{
		Refresh();
	}

	void Refresh(Offer offer)
	{
		Refresh();
	}

	void Refresh()
	{
		Bundle bundle = Singleton<ManagerBundle>.instance.currentBundle;
		// Only one of the two widgets is active at a time.
		NGUITools.SetActive(wdBundle.gameObject, bundle != null);
		NGUITools.SetActive(wdOffer.gameObject, bundle == null);

		VirtualMarket item;
		if (bundle != null)
		{
			spBluePrint.spriteName = GUIUtils.instance.GetBluePrintFromCurrencyType(bundle.bluprintsCurrency);
			lbBluePrintAmount.text = bundle.bluprintsAmount.ToString();
			lbSoftAmount.text = bundle.softAmount.ToString();
			lbDiscount.text = bundle.discount.ToString();
			item = Singleton<ManagerBilling>.instance.GetVirtualItemById(bundle.id);
		}
		else
		{
			Offer offer = Singleton<ManagerOffer>.instance.datas.currentOffert;
			offer.DrawGUI(spOffer);
			item = Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(offer.creditStore);
		}
		// Both branches set item, so the price line always comes from a store entry: matched by id
		// for a bundle, and by its CreditStore value for an offer.
		lbPrice.text = item.purchaseType.amount + " " + item.purchaseType.currencyCode;
	}
}
