/*
 * Shows and buys the HARD_CURRENCY requirement of a car, built the same way as the blueprint
 * widget. UpdateInfo picks either the car's hard-currency unlock price or the next level's only
 * price, looks up a discount offer for it and passes it to LoadPriceRequirement. That method shows
 * only the cost or the offer price, compares it with the hard-currency balance, and tints the icon
 * labels when the player can afford it. Purchase is guarded by flagPurchase and bills the hard
 * price from pricesInOffers with _unlock, or the progress prices with _upgrade. While enabled,
 * offer change and reload events run UpdateInfo again on the loader's selected car.
 */
using UnityEngine;
using System;

public class GUIWdCarLockedRequirementHardCurrency : GUIWdCarLockedRequirement
{
    [Header("Icono del coche")]
    public UILabel spIconHCS;
    public UILabel spIconHCL;

    [Header("Widget Oferta Compra")]
    public UIWidget wdOffer;

    CarDiscountOffer offer;
    GUIAudioClip guiAudioClip;
    /// <summary>
    /// Purchase resets this to true at the end of the same call, so it only blocks calls made again
    /// while Buy is still running.
    /// </summary>
    bool flagPurchase = true;

	#region Component implementation

	void OnEnable()
	{
		ManagerCarDiscountOffer.OnCarDiscountOfferChange += OfferReload;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload += OfferReload;
	}
	
	void OnDisable()
	{
		ManagerCarDiscountOffer.OnCarDiscountOfferChange -= OfferReload;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload -= OfferReload;
	}
	
	void OfferReload()
	{
        UpdateInfo(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
	}

	#endregion
    
    Price priceUnlock;

    public override void UpdateInfo(CarInfo carInfo)
    {
        currentCarInfo = carInfo;

        if (!currentCarInfo.IsUnlock())
        {
            
            // First HARD_CURRENCY price. It is null when there is none, and LoadPriceRequirement
            // then hides the widget.
            Price price = Array.Find<Price>(currentCarInfo.prices,delegate(Price x) { return x.currency == CurrencyType.HARD_CURRENCY; });
            

            if (price != null && wdOffer != null)
            {
                offer = Singleton<ManagerCarDiscountOffer>.instance.GetOfferByCurrencyType(price.currency, currentCarInfo.ID);
                if(offer!= null){
                    
                    wdOffer.GetComponent<GUIWdCarOffer>().UpdateGUI(offer,price);
                    NGUITools.SetActive(wdOffer.gameObject,true);
                    // With an offer, this widget's own collider is disabled while the offer widget
                    // shows. Without one, the collider is enabled again.
                    GetComponent<BoxCollider2D>().enabled = false;
                }else{
                    NGUITools.SetActive(wdOffer.gameObject,false);
                    GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            

            LoadPriceRequirement(new Price[] { price });
        }
        else if(!currentCarInfo.carProgress.isHighLevel())
        {
            Price[] carProgress = currentCarInfo.carProgress.GetNextLevel().prices;
            if(carProgress.Length== 1 ) //Si solo hay 1 requirement, es de HC. Mostramos dinero normal en hover
            {
                Price priceHardCurrency = Array.Find<Price>(
                    carProgress,delegate(Price x) { return x.currency == CurrencyType.HARD_CURRENCY; });
                // If the single price is not hard currency, Find returns null and the widget
                // hides.
                LoadPriceRequirement(new Price[] { priceHardCurrency });
            }else{
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
        
    }

    public override void LoadPriceRequirement(params Price[] price)
    {
        if (price[0] != null)
        {
            if (offer != null)
            {
                // The offer price is shown alone and the hover state is forced, while guiAudioClip
                // keeps its previous value.
                amount.text = offer.offerPrize.ToString("N0", Singleton<GUIUtils>.instance.ci);
                NGUITools.SetActive(wdRequirementHover.gameObject, true);
                NGUITools.SetActive(wdRequirementEnable.gameObject, false);
            }
            else
            {
                amount.text = price[0].amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

                // For example, a cost of 120 with a balance of 150 shows the enabled state and
                // tints the icon labels. A balance of 100 shows the hover state and leaves their
                // colours unchanged.
                if (price[0].amount <= Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY))
                {
                    guiAudioClip = GUIAudioClip.driveClic;
                    NGUITools.SetActive(wdRequirementEnable.gameObject, true);
                    NGUITools.SetActive(wdRequirementHover.gameObject, false);
                    // The icon labels are optional, and each one is tinted only if it is assigned.
                    if (spIconHCS != null) spIconHCS.color = Singleton<GUIUtils>.instance.hardCurrencyAmount;
                    if (spIconHCL != null) spIconHCL.color = Singleton<GUIUtils>.instance.hardCurrencyIconL;
                }
                else
                {
                    guiAudioClip = GUIAudioClip.disabledClic;
                    NGUITools.SetActive(wdRequirementEnable.gameObject, false);
                    NGUITools.SetActive(wdRequirementHover.gameObject, true);
                }
            }
            gameObject.SetActive(true);
            if (amount.GetComponent<UILabelResizable>())
            {
                amount.GetComponent<UILabelResizable>().Resize();
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public override void Purchase()
    {
        if (flagPurchase)
        {
            flagPurchase = false;
            if (!currentCarInfo.IsUnlock())
            {
                Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);

                // The unlock charge is the hard price taken from pricesInOffers, not from the
                // prices that UpdateInfo displays.
                priceUnlock = Array.Find<Price>(currentCarInfo.pricesInOffers, delegate(Price x) { return x.currency == CurrencyType.HARD_CURRENCY; });

                Singleton<ManagerBilling>.instance.Buy(_unlock, new Price[] { priceUnlock });

            }
            else if (!currentCarInfo.carProgress.isHighLevel())
            {
                Singleton<ManagerBilling>.instance.Buy(_upgrade, currentCarInfo.carProgress.progress.prices);
            }
            flagPurchase = true;
        }
    }

    public void OfferPurchase(){
        Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
        // Uses the offer found by the last UpdateInfo and the loader's selected car, not
        // currentCarInfo.
        offer.BuyCarWithDiscount(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }

    public override void _unlock()
    {
        currentCarInfo.Unlock();
        // Here priceUnlock is HARD_CURRENCY, so a price of 150 reports as (ID, 150, 0, 0).
        Singleton<ManagerAnalitycs>.instance.UnlockCar(currentCarInfo.ID, priceUnlock.currency != CurrencyType.HARD_CURRENCY ? 0 : priceUnlock.amount, priceUnlock.currency != CurrencyType.HARD_CURRENCY ? priceUnlock.amount : 0, 0);
    }
}
