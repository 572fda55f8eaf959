/*
 * Shows and buys requirements priced in both a soft currency and HARD_CURRENCY. UpdateInfo passes
 * LoadPriceRequirement either the car's prices while it is locked or the next level's prices while
 * it can be upgraded, but only when exactly two are listed. In every other case it hides the
 * widget. LoadPriceRequirement splits the pair by currency, shows balance/cost for the soft part
 * and the bare cost for the hard part, and switches a separate enabled or hover widget for each.
 * Purchase bills pricesInOffers for an unlock or carProgress.progress.prices for an upgrade, and
 * _unlock reports both amounts to analytics.
 */
using UnityEngine;
using System;

public class GUIWdCarLockedRequirementBoth : GUIWdCarLockedRequirement
{
    [Header("Icono del coche")]
    public UISprite spIcon;

    [Header("HardCurrency Elements")]
    public UIWidget wdRequirementEnableHardCurrency;
    public UIWidget wdRequirementHoverHardCurrency;
    public UILabel amountHardCurrency;

    GUIAudioClip guiAudioClip;

    public override void UpdateInfo(CarInfo carInfo)
    {
        currentCarInfo = carInfo;

        if (!currentCarInfo.IsUnlock())
        {

            Price[] prices = currentCarInfo.prices;

            if (prices.Length == 2) //Coche destinado a comprar con HardCurrency y currency
            {
                LoadPriceRequirement(prices);
            }
            else
            {
                gameObject.SetActive(false);
            }



        }
        else if (!currentCarInfo.carProgress.isHighLevel())
        {
            Price[] carProgress = currentCarInfo.carProgress.GetNextLevel().prices;
            if (carProgress.Length == 2) //Destinado a que la mejora sea con HardCurrency y currency
            {
                LoadPriceRequirement(carProgress);
            }
            else
            {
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
        // A null array, or any count other than two, hides the widget.
        if (price != null && price.Length == 2)
        {
            //Obtenemos lop que necesitamos cada requirement
            Price priceCurrency = Array.Find<Price>(price,delegate(Price x) { return x.currency != CurrencyType.HARD_CURRENCY; });
            Price priceHardCurrency = Array.Find<Price>(price, delegate(Price x) { return x.currency == CurrencyType.HARD_CURRENCY; });

            //Primero cargamos los textos de los requirements. El coste en hardcurrency siempre será solo el cost de compra (no con la actualización del coche)
            amount.text = Singleton<ManagerBilling>.instance.GetBalance(priceCurrency.currency).ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + priceCurrency.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
            // The hard cost is shown on its own, without the player's balance, unlike the soft
            // label.
            amountHardCurrency.text = priceHardCurrency.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

            //Desbloqueamos el icono del coche
            spIcon.spriteName = "CarIconAlpha_" + currentCarInfo.ID;

            gameObject.SetActive(true);

            //Cargamos la parte de normal currency del coste de compra y actualización
            if (priceCurrency.amount <= Singleton<ManagerBilling>.instance.GetBalance(priceCurrency.currency))
            {
                guiAudioClip = GUIAudioClip.driveClic;
                NGUITools.SetActive(wdRequirementEnable.gameObject, true);
                NGUITools.SetActive(wdRequirementHover.gameObject, false);
            }
            else
            {
                // For example, a balance of 800 against a soft cost of 1000 lands here: the hover
                // widget shows and the disabled click sound is chosen.
                guiAudioClip = GUIAudioClip.disabledClic;
                NGUITools.SetActive(wdRequirementEnable.gameObject, false);
                NGUITools.SetActive(wdRequirementHover.gameObject, true);
            }

            //Cargamos la parte de hard currency del coste de compra y actualización
            if (priceHardCurrency.amount <= Singleton<ManagerBilling>.instance.GetBalance(priceHardCurrency.currency))
            {
                // The hard side is judged separately, so the two sides can show different states.
                // The click sound depends only on the soft side.
                NGUITools.SetActive(wdRequirementEnableHardCurrency.gameObject, true);
                NGUITools.SetActive(wdRequirementHoverHardCurrency.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(wdRequirementEnableHardCurrency.gameObject, false);
                NGUITools.SetActive(wdRequirementHoverHardCurrency.gameObject, true);
            }

            // Each label is resized only when it has a UILabelResizable component.
            if (amount.GetComponent<UILabelResizable>())
            {
                amount.GetComponent<UILabelResizable>().Resize();
            }
            if (amountHardCurrency.GetComponent<UILabelResizable>())
            {
                amountHardCurrency.GetComponent<UILabelResizable>().Resize();
            }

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
            Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);

            // Stored for _unlock, which reads the hard and soft amounts from it after billing.
            pricesUnlock = currentCarInfo.pricesInOffers;

            // Charges pricesInOffers, a different field from the prices that UpdateInfo displays.
            Singleton<ManagerBilling>.instance.Buy(_unlock, currentCarInfo.pricesInOffers);

        }
        else if (!currentCarInfo.carProgress.isHighLevel())
        {
            Singleton<ManagerBilling>.instance.Buy(_upgrade, currentCarInfo.carProgress.progress.prices);
        }

    }

    Price[] pricesUnlock;

    public override void _unlock()
    {
        currentCarInfo.Unlock();
        Price priceHardCurrency = Array.Find<Price>(pricesUnlock, delegate(Price x) { return x.currency == CurrencyType.HARD_CURRENCY; });
        Price priceCurrency = Array.Find<Price>(pricesUnlock, delegate(Price x) { return x.currency != CurrencyType.HARD_CURRENCY; });
        // For example, pricesInOffers of 200 HARD_CURRENCY and 10000 soft report as (ID, 200,
        // 10000, 0).
        Singleton<ManagerAnalitycs>.instance.UnlockCar(currentCarInfo.ID, priceHardCurrency.amount, priceCurrency.amount, 0);
    }
}
