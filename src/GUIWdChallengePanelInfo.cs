/*
 * A detail panel for the selected challenge shows its icon, name, score, required car and rewards,
 * and starts the challenge by paying tickets. Play picks which car to send, or shows a deny pop-up
 * instead. Each paid path buys at the ticket price from the challenge DAO, with _FastTravel as the
 * callback that loads the game scene at the challenge's map position. The start buttons follow the
 * ticket balance through the currency event.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdChallengePanelInfo : MonoBehaviour {



    private int carId;
    private ChallengeInfo chInfo;
    public UILabel icChallenge;
    public UILabel lbChallengeName;
    public UILabel lbScore;

    public UISprite spCar;

    public UIWidget wdStartOn;
    public UIWidget wdStartOff;

    public GUIWdInfoReward[] guiWdInfoReward;

    public void UpdateInfo(int carId, ChallengeInfo chInfo, List<RoulettePrize> prizes)
    {
        this.carId = carId;
        this.chInfo = chInfo;
        this.icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);
        this.lbChallengeName.text = Localization.Get(chInfo.challengeAuxName);
        this.lbScore.text = chInfo.GetChallengeScore();

        // A carId of 0 or below means no required car: the icon is hidden, and Play falls through
        // to the selected-car branch.
        if (carId > 0)
        {
            spCar.spriteName = "CarIconAlpha_" + carId;
            NGUITools.SetActive(spCar.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(spCar.gameObject, false);
        }
        int i = 0;
        // Reward widgets take prizes by position, so prizes needs at least as many entries as
        // there are widgets.
        foreach (GUIWdInfoReward gui in guiWdInfoReward)
        {
            gui.UpdateItem(prizes[i]);
            i++;
        }

    }

    public void Play()
    {
        // The required car differs from the selected one: the selection switches to it if it is
        // unlocked, and otherwise a deny pop-up is shown.
        if (carId > 0 && carId != Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID)
        {
            if (Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false).IsUnlock())
            {
                Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false);
                Singleton<ManagerBilling>.instance.Buy(new DoPurchase(this._FastTravel), new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
                // The start button is hidden straight after the purchase request, whatever its
                // outcome.
                NGUITools.SetActive(wdStartOn.gameObject, false);
            }
            else
            {
                Singleton<ManagerPopUps>.instance.LaunchCarDeny(carId);
            }
        }
        else if (carId > 0 && carId == Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID && !Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false).IsUnlock())
        {
            // The required car is already selected but is locked.
            Singleton<ManagerPopUps>.instance.LaunchCarDeny(carId);
        }
        else
        {
            if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.IsUnlock())
            {                
                Singleton<ManagerBilling>.instance.Buy(new DoPurchase(this._FastTravel), new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
                NGUITools.SetActive(wdStartOn.gameObject, false);
            }
            else
            {
              
                // The selected car is locked, so the last entry returned by GetCars(true) is used
                // instead.
                CarInfo[] carInfo = Singleton<ManagerCarInfo>.instance.GetCars(true);
                Singleton<ManagerCarLoader>.instance.selectedCarInfo = carInfo[carInfo.Length - 1];

                Singleton<ManagerBilling>.instance.Buy(new DoPurchase(this._FastTravel), new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
                NGUITools.SetActive(wdStartOn.gameObject, false);
            }

        }

    }

    void _FastTravel()
    {
        // The enterAChallenge flag lets the scene load happen once, even if the callback runs
        // again. The back button is turned off for the transition.
        if (Singleton<ManagerChallenge>.instance.enterAChallenge == false)
        {
            Singleton<BackButton>.instance.enabled = false;
            Singleton<ManagerChallenge>.instance.enterAChallenge = true;

            Singleton<ManagerScenes>.instance.goToChallenge = true;

            Singleton<ManagerScenes>.instance.challengeInfo = chInfo;
            //Me guardo la posición del circuito a la cual voy a ir.  
            //Posición para coger el mapa
            Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.GetBlipChallenge(chInfo).position;
            // The arrival rotation is reset to identity; only the blip position is kept.
            Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Quaternion.identity;

            Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
        }
    }
    void OnEnable ()
    {
        BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
        // Passes the ticket currency so the buttons are set right away on enable.
        UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);
    }

    void OnDisable ()
    {
        BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
    }

    void UpdateRetryStatus(CurrencyType currency)
    {
        if (currency == CurrencyType.TICKET_CURRENCY)
        {
            // Exactly one of the two widgets is active: start-off when the balance is below 1,
            // start-on when it is above 0. Other currency changes are ignored.
            NGUITools.SetActive(wdStartOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) < 1);
            NGUITools.SetActive(wdStartOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0);
        }
    }
}
