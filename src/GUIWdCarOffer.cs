using UnityEngine;

/// <summary>
/// Offer overlay of a locked car: the normal price, the offer price and the discount.
/// </summary>
public class GUIWdCarOffer : MonoBehaviour {
	public UILabel lbOriginalPrice;
	public UILabel lbOfferPrice;
	public UILabel lbPercentage;

	public void UpdateGUI(CarDiscountOffer offer, Price originalPrice)
	{
		lbOriginalPrice.text = originalPrice.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
		lbOfferPrice.text = offer.offerPrize.ToString("N0", Singleton<GUIUtils>.instance.ci);
		lbPercentage.text = "-" + offer.percentage + "%";
	}
}
