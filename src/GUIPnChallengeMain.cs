/*
 * Runs the challenge list panel: it shows the ticket balance, refill price and countdowns, and
 * fills one row per active challenge. On enable it subscribes to currency, challenge-reload and
 * ticket events and looks up the ticket refill item. It then refreshes both the ticket display and
 * the challenge rows. Update redraws the two timers every frame, and RefillTickets buys through
 * the refill item and refreshes the display afterwards.
 */
using UnityEngine;

public class GUIPnChallengeMain : MonoBehaviour {    
    
    [Header("Tickets")]
    public UIWidget wdAllTickets;
    public UILabel lbTicketsCrono;
    public UILabel lbTicketsAmount;
    public UILabel lbTicketsPrice;
    public UIWidget wdTicketsCrono;    
    public UIWidget wdBuyTicketsButton;
    public UILabel lbFreeTicketsTitle;

    public GUIWdChallengeMain[] challengesArray;
    public ChallengeInfo[] elementos;
    public GUIWdChallengePanelInfo guiWdChallengePanelInfo;

    public UILabel lbChallengeResetCrono;
    private VirtualMarket virtualMarket;

    

    void OnEnable()
    {

        BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
        ManagerTickets.OnTicketsAvaliable += UpdateGUI;
        // The refill item must be fetched before UpdateGUI runs, because UpdateGUI reads its
        // price.
        virtualMarket = Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(CreditStore.TICKET);
        UpdateGUI();
        OnChallengesAvailableReload();
    }

    void OnDisable()
    {
        BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
        ManagerTickets.OnTicketsAvaliable -= UpdateGUI;
    }

    void OnCurrencyBalanceChanged(CurrencyType currencyType)
    {
        UpdateGUI();
    }
    void Update()
    {
        if (Singleton<ManagerTime>.instance.isInternetAvailable)
        {
            // Both timers are formatted as hours, minutes and seconds; without internet they show
            // placeholder dashes instead.
            lbChallengeResetCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerChallengeChronometer>.instance.chronoController.data.timeLeft);
            lbTicketsCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft);
        }
        else
        {
            lbChallengeResetCrono.text = lbTicketsCrono.text = "--:--:--";
        }
	}


    void OnChallengesAvailableReload()
    {
        
        int[] carIds = Singleton<ManagerChallengeChronometer>.instance.managerData.carIds;
        // Rows are built from the chronometer's challenge IDs. carIds and challengesArray are read
        // at the same positions, so both need at least as many entries as there are IDs.
        this.elementos= new ChallengeInfo[Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds.Length];
        for(int i =0;i<elementos.Length;i++)
        {
            this.elementos[i]= Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds[i]);
        }

        for (int i = 0; i < elementos.Length; i++)
        {
            GUIWdChallengeMain mainElement= challengesArray[i];
            // The row index is passed 1-based, so the row at position 0 receives index 1 and
            // selects itself.
            mainElement.UpdateElementInfo(i+1, elementos[i], carIds[i],this);
        }
        
    }



 
    public void RefillTickets()
    {
      virtualMarket.Buy(BuyRefillTickets);
    }

    void BuyRefillTickets()
    {
        Singleton<ManagerPopUps>.instance.LaunchTicketTimer();
        UpdateGUI();
    }

    

    void UpdateGUI()
    {
        int ticketsSC = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);

        // The amount is shown as the balance over five, for example "3/5".
        lbTicketsAmount.text = ticketsSC + "/" + 5;

        lbTicketsPrice.text = virtualMarket.purchaseType.amount + " " + virtualMarket.purchaseType.currencyCode;

        // Each ticket widget is optional and skipped when unassigned. The timer, the buy button
        // and the free-tickets title show while the balance is below MAX_ITEMS_SAVED; the
        // all-tickets widget shows only at or above it.
        if (wdTicketsCrono)
        {
            NGUITools.SetActive(wdTicketsCrono.gameObject, ticketsSC< Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED );
        }
        if (wdBuyTicketsButton)
        {
            NGUITools.SetActive(wdBuyTicketsButton.gameObject, ticketsSC < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }

        if(lbFreeTicketsTitle)
        {
            NGUITools.SetActive(lbFreeTicketsTitle.gameObject, ticketsSC < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }

        if(wdAllTickets)
        {
            NGUITools.SetActive(wdAllTickets.gameObject, ticketsSC >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }
    }

  
}
