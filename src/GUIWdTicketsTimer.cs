/*
 * Ticket refill popup. While it is open, it disables the back button, marks the map GUI as opened
 * and follows currency balance changes; OnDisable undoes all three. UpdateGUI shows the ticket
 * count, the refill price and whether the player is short of tickets. Update redraws the refill
 * countdown every frame, and a purchase through the ticket market refills all tickets.
 */
using UnityEngine;
using CalsaNix.Shopping;
using UnityEngine.Purchasing;


public class GUIWdTicketsTimer : MonoBehaviour {
	// timer displayed in the GUIWdTicketTimer
	public UILabel lbCrono;
	public UILabel lbTicketsAmount;

	public UILabel lbTicketsPrice;
	public UIWidget wdCrono;
	public UILabel lbCount;

	public UIWidget wdRefillButton;

	public UIWidget wdNotEnoughtTickets;
	public UIWidget wdTicketsPurchased;

	/// <summary>
	/// Fetched on each enable from ManagerBilling for the TICKET credit store; UpdateGUI and
	/// RefillTickets both read it.
	/// </summary>
	private VirtualMarket virtualMarket;

	public GUIControllerGame guiControllerGame;

	/// <summary>
	/// Undoes OnEnable. The null check allows for the BackButton singleton no longer existing.
	/// </summary>
	private void OnDisable() {
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.enabled = true;
		}
		GUIPnMapController.guiOpened = false;
	}

	private void OnEnable()
	{   
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		// Plays the popup sound and turns the back button off, so the device back key cannot close
		// this popup while it is shown.
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.buyAlter);
		// we disable backbutton
		Singleton<BackButton>.instance.enabled = false;
		
		virtualMarket = Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(CreditStore.TICKET);

		UpdateGUI();
		GUIPnMapController.guiOpened = true;
	}

	private void UpdateGUI()
	{
		int ticketsAmount = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
		lbTicketsAmount.text = ticketsAmount + "/5";
		lbTicketsPrice.text = virtualMarket.purchaseType.amount + " " + virtualMarket.purchaseType.currencyCode;

		// Exactly one notice is shown. For example, with MAX_ITEMS_SAVED of 5, a count of 3 shows
		// the not-enough notice and a count of 5 shows the purchased one.
		NGUITools.SetActive(wdNotEnoughtTickets.gameObject, ticketsAmount < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
		NGUITools.SetActive(wdTicketsPurchased.gameObject, ticketsAmount >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
	}
    
	// click on the continue button
    // close the goNotEnoughtTicket and open the pause
	public void Continue() {
        guiControllerGame.OnClosePause();
	}

	void Update () {
		lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft, false);
	}

	/// <summary>
	/// Both overloads only redraw; the event's delegate type decides which one is subscribed.
	/// </summary>
	void OnCurrencyBalanceChanged() {
		UpdateGUI();
	}

	void OnCurrencyBalanceChanged(CurrencyType currencyType) {
		UpdateGUI();
	}

	#region  BUY
	/// <summary>
	/// Tickets are granted only when Buy invokes the BuyRefillTickets callback.
	/// </summary>
	public void RefillTickets() {
		virtualMarket.Buy(BuyRefillTickets);
	}

	void BuyRefillTickets() {
		// Fills the tickets through ManagerTickets, then redraws the count and notices.
		Singleton<ManagerTickets> .instance.GiveAll();
		UpdateGUI();
	}

	#endregion


}
