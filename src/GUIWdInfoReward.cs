/*
 * Draws one challenge reward card. The card sprite and amount colour depend on the prize type. The
 * car sprite shows only for blueprints and the gold sprite only for hard currency.
 */
using UnityEngine;

public class GUIWdInfoReward : MonoBehaviour {

    public UISprite spCard;
    public UISprite spCar;
    public UISprite spGold;

    public UILabel lbAmount;

    public void UpdateItem(RoulettePrize roulettePrice)
    {
        // Uses N0 with the culture from GUIUtils, so the grouping separator depends on that
        // culture; for example, 1500 becomes "x1,500" under English rules.
        lbAmount.text = "x"+roulettePrice.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

        switch(roulettePrice.prizeType)
        {
            case RoulettePrizeType.BLUE_PRINT:
                spCard.spriteName = "SpCardBluePrint";
                lbAmount.color = Singleton<GUIUtils>.instance.AzulT1;
                spCar.spriteName = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(roulettePrice.currencyType);
                break;

            case RoulettePrizeType.HARD_CURRENCY:
                spCard.spriteName = "SpDailyCardBase";
                lbAmount.color = Singleton<GUIUtils>.instance.hardCurrencyIconL;
                break;


            case RoulettePrizeType.TICKETS_X:
                spCard.spriteName = "SpTicketsCardBase";
                lbAmount.color = Singleton<GUIUtils>.instance.PhotoNotCollected;
            break;

            case RoulettePrizeType.TICKETS_REFILL:
                spCard.spriteName = "SpTicketsCardBase";
                lbAmount.color = Singleton<GUIUtils>.instance.PhotoNotCollected;
                // Refill prizes replace the numeric amount with localized text.
                lbAmount.text = Localization.Get("tickets_refill");
                break;
        }


        // Prize types outside the switch keep the previous card sprite and colour, and both icons
        // are hidden for them.
        NGUITools.SetActive(spCar.gameObject,roulettePrice.prizeType == RoulettePrizeType.BLUE_PRINT);
        NGUITools.SetActive(spGold.gameObject, roulettePrice.prizeType == RoulettePrizeType.HARD_CURRENCY);
    }

   
}
