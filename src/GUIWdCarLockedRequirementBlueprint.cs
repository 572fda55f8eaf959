/*
 * Shows and buys the part of a car's requirement paid in a currency other than HARD_CURRENCY.
 * UpdateInfo picks a price, either the unlock price while the car is locked or the next level's
 * only price while it can still be upgraded. It also looks up a discount offer, then hands the
 * price to LoadPriceRequirement. That method writes the balance/cost text, switches between the
 * enabled and hover widgets and chooses the click sound. Purchase sends the unlock price from
 * pricesInOffers, or carProgress.progress.prices, to the billing manager with _unlock or _upgrade
 * as the callback. While enabled, offer events from the discount manager run UpdateInfo again on
 * the loader's selected car.
 */
using UnityEngine;
using System;

public class GUIWdCarLockedRequirementBlueprint : GUIWdCarLockedRequirement
{
	[Header("Icono del coche")]
	public UISprite spIcon;

	[Header("Widget Oferta Compra")]
	public UIWidget wdOffer;

	CarDiscountOffer offer;
	GUIAudioClip guiAudioClip;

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

    /// <summary>
    /// Set by Purchase and read by _unlock for analytics.
    /// </summary>
    Price priceUnlock;

    public override void UpdateInfo(CarInfo carInfo)
    {
        currentCarInfo = carInfo;

        if (!currentCarInfo.IsUnlock())
        {
            // First price not in HARD_CURRENCY. It is null when every price is hard currency, and
            // LoadPriceRequirement then hides the widget.
            Price price = Array.Find<Price>(currentCarInfo.prices, delegate(Price x) { return x.currency != CurrencyType.HARD_CURRENCY; });
            
            if (price != null && wdOffer != null)
            {
                offer = Singleton<ManagerCarDiscountOffer>.instance.GetOfferByCurrencyType(price.currency, currentCarInfo.ID);
                // With an offer, the offer widget is shown and this widget's own collider is
                // disabled. Without one, the offer widget is hidden and the collider is enabled
                // again.
                if (offer != null)
                {
                    wdOffer.GetComponent<GUIWdCarOffer>().UpdateGUI(offer, price);
                    NGUITools.SetActive(wdOffer.gameObject, true);
                    GetComponent<BoxCollider2D>().enabled = false;
                }
                else
                {
                    NGUITools.SetActive(wdOffer.gameObject, false);
                    GetComponent<BoxCollider2D>().enabled = true;
                }
            }
      
            LoadPriceRequirement(new Price[] { price });
        }
        else if (!currentCarInfo.carProgress.isHighLevel())
        {
            Price[] carProgress = currentCarInfo.carProgress.GetNextLevel().prices;
            if (carProgress.Length == 1) //Si solo hay 1 requirement, no tiene que tener requirement de dinero real. Lo mostramos no mostramos texto o piktogramas de dinero real
            {
                Price priceCurrency = Array.Find<Price>(
                carProgress, delegate(Price x) { return x.currency != CurrencyType.HARD_CURRENCY; });
                LoadPriceRequirement(new Price[] { priceCurrency });
            }
            else
            {
                // An upgrade with more than one price hides this widget.
                // GUIWdCarLockedRequirementBoth shows upgrades with exactly two prices.
                gameObject.SetActive(false);
            }
        }
        else
        {
            // A car at its highest level has no requirement left to show.
            gameObject.SetActive(false);
        }

    }

    public override void LoadPriceRequirement(params Price[] price)
    {
        // Only the first element is read, and a null first price hides the widget.
        if (price[0] != null)
        {
            if (offer != null)
            {
                // With an offer, the text is balance/offer price and the hover state is forced.
                // Affordability is not checked, and guiAudioClip keeps whatever value it had
                // before.
                amount.text = Singleton<ManagerBilling>.instance.GetBalance(price[0].currency).ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + offer.offerPrize.ToString("N0", Singleton<GUIUtils>.instance.ci);

                NGUITools.SetActive(wdRequirementHover.gameObject, true);
                NGUITools.SetActive(wdRequirementEnable.gameObject, false);
            }
            else
            {
                // For example, a balance of 1500 and a price of 2000 read "1,500/2,000" in an
                // English culture and fall to the hover branch, since 2000 is more than 1500.
                amount.text = Singleton<ManagerBilling>.instance.GetBalance(price[0].currency).ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + price[0].amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

                if (price[0].amount <= Singleton<ManagerBilling>.instance.GetBalance(price[0].currency))
                {
                    guiAudioClip = GUIAudioClip.driveClic;
                    NGUITools.SetActive(wdRequirementEnable.gameObject, true);
                    NGUITools.SetActive(wdRequirementHover.gameObject, false);
                    amount.color = Singleton<GUIUtils>.instance.blueprintAmount;
                }
                else
                {
                    guiAudioClip = GUIAudioClip.disabledClic;
                    NGUITools.SetActive(wdRequirementEnable.gameObject, false);
                    NGUITools.SetActive(wdRequirementHover.gameObject, true);
                }

            }
          
            // The sprite name is built from the car ID.
            spIcon.spriteName = "CarIconAlpha_" + currentCarInfo.ID;

            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

    

    }

    public override void Purchase()
    {
        if (!currentCarInfo.IsUnlock())
        {
            // Plays the sound chosen by the last LoadPriceRequirement call.
            Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);

            // The unlock charge comes from pricesInOffers, not from the prices array that
            // UpdateInfo displays.
            priceUnlock = Array.Find<Price>(currentCarInfo.pricesInOffers, delegate(Price x) { return x.currency != CurrencyType.HARD_CURRENCY; });

            Singleton<ManagerBilling>.instance.Buy(_unlock, new Price[] { priceUnlock });

        }
        else if (!currentCarInfo.carProgress.isHighLevel())
        {
            // Bills the progress prices and raises the car's level through _upgrade once billing
            // succeeds.
            Singleton<ManagerBilling>.instance.Buy(_upgrade, currentCarInfo.carProgress.progress.prices);
        }

    }

    public void OfferPurchase()
    {
        Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
        // Uses the offer found by the last UpdateInfo and the loader's selected car, not
        // currentCarInfo.
        offer.BuyCarWithDiscount(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }
    public override void _unlock()
    {
        currentCarInfo.Unlock();
        // Analytics gets the amount in the hard or the soft slot according to its currency. Here
        // priceUnlock is never HARD_CURRENCY, so a price of 5000 reports as (ID, 0, 5000, 0).
        Singleton<ManagerAnalitycs>.instance.UnlockCar(currentCarInfo.ID, priceUnlock.currency != CurrencyType.HARD_CURRENCY ? 0 : priceUnlock.amount, priceUnlock.currency != CurrencyType.HARD_CURRENCY ? priceUnlock.amount : 0, 0);
    }
}
