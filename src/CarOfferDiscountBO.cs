/// <summary>
/// Serializable row of car_prices_offers, holding two offer prices, two blueprint amounts and two
/// discounts for one car.
/// </summary>
[System.Serializable]
public class CarOfferDiscountBO {
	public int car_id;
	public int price_offer_1;
	public int price_offer_2;
	public int blueprint_offer_1;
	public int blueprint_offer_2;
	public int discount_1;
	public int discount_2;
}
