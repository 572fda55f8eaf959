/*
 * Expands each car_prices_offers row into as many as four CarDiscountOffer objects. Blueprint
 * offers use the car id cast to CurrencyType as their currency. Price offers use hard currency.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class CarDiscountOfferDAO: GenericDAO
{
	[SerializeField]
	private CarOfferDiscountBO[] dataBO;

	public CarDiscountOfferDAO (EconomyBO economyData): base(economyData)
	{
		dataBO = economyData.car_prices_offers;
	}

	/// <summary>
	/// Offer 1 of each kind pairs with discount_1 and offer 2 with discount_2. Offers whose amount
	/// is zero or negative are skipped. For example, blueprint_offer_1 = 5 and price_offer_2 = 300,
	/// with the other two amounts 0, give two offers: a blueprint offer with discount_1 and a
	/// hard-currency offer with discount_2.
	/// </summary>
	public List<CarDiscountOffer> GetCarOffers()
	{
		List<CarDiscountOffer> listToReturn = new List<CarDiscountOffer>();

		// Starts at index 0, so every row of car_prices_offers can produce offers.
		for(int i = 0, max = dataBO.Length;i < max;i++)
		{
			CarOfferDiscountBO carOffer = dataBO[i];
			if (carOffer.blueprint_offer_1 > 0)
				listToReturn.Add (new CarDiscountOffer (carOffer.car_id, (CurrencyType)carOffer.car_id, carOffer.blueprint_offer_1, carOffer.discount_1));
			if(carOffer.blueprint_offer_2 > 0)
				listToReturn.Add(new CarDiscountOffer(carOffer.car_id, (CurrencyType)carOffer.car_id, carOffer.blueprint_offer_2, carOffer.discount_2));
			if (carOffer.price_offer_1 > 0)
				listToReturn.Add (new CarDiscountOffer (carOffer.car_id, CurrencyType.HARD_CURRENCY, carOffer.price_offer_1, carOffer.discount_1));
			if(carOffer.price_offer_2 > 0)
				listToReturn.Add(new CarDiscountOffer(carOffer.car_id, CurrencyType.HARD_CURRENCY, carOffer.price_offer_2, carOffer.discount_2));
			
		}
		
		return listToReturn;
	}
}
