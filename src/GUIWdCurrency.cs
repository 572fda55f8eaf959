/*
 * Keeps a label in sync with one currency's balance and refreshes on each BillingEvents balance
 * change while enabled. Tickets show as the balance over the ticket cap, with an optional fill
 * bar. Other currencies animate increases and jump straight to the new value on decreases.
 */
using UnityEngine;

public class GUIWdCurrency : MonoBehaviour {

	public CurrencyType currencyType;
	
	[Header("GUI References")]
	public UILabel lbAmount;
	public UISprite spFill;
	
	public GUIAudioClip guiAudioClip;
	/// <summary>
	/// The balance last shown; UpdateGUI compares it with the new balance to choose between an
	/// instant update and an animated count.
	/// </summary>
	private int lastAmount;
		
	void OnEnable () {
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		
		if (this.currencyType == CurrencyType.TICKET_CURRENCY){
			UpdateTickets();
		}else{
			lastAmount = Singleton<ManagerBilling>.instance.GetBalance(currencyType);
			lbAmount.text = lastAmount.ToString(
				"N0", 
				Singleton<GUIUtils>.instance.ci);
		}
	}
	
	void OnDisable () {
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}
	
	public void UpdateGUI(){
		if (this.currencyType == CurrencyType.TICKET_CURRENCY){
			UpdateTickets();
		}else{
			// For example, with a last value of 500 and a new balance of 300, the text is set to
			// 300 directly. With 500 and 800, the effect starts at 500 with a change of +300.
			if (lastAmount > Singleton<ManagerBilling>.instance.GetBalance(currencyType)){
				lbAmount.text = Singleton<ManagerBilling>.instance.GetBalance(currencyType).ToString(
					"N0",
					Singleton<GUIUtils>.instance.ci);
			}else{
				Singleton<GUIUtils>.instance.ChangeCurrencyEffect(
					lbAmount,
					lastAmount, 
					Singleton<ManagerBilling>.instance.GetBalance(currencyType) - lastAmount,
					"", 
					"",
					1F);
			}
			lastAmount = Singleton<ManagerBilling>.instance.GetBalance(currencyType);
		}
	}
	
	private void OnCurrencyBalanceChanged(CurrencyType currencyType){
        // The parameter shadows the field: the sound plays only for hard currency changes that did
        // not lower the shown balance, and only when a clip is set. UpdateGUI still runs for any
        // currency change.
        if (currencyType == CurrencyType.HARD_CURRENCY && lastAmount <= Singleton<ManagerBilling>.instance.GetBalance(currencyType)){
			if ( guiAudioClip != GUIAudioClip.None){
				Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
			}
		}
		UpdateGUI();
	}
	
	private void UpdateTickets(){
		// For example, 3 tickets with a cap of 5 shows 3/5 and a fill of 0.6; the float casts
		// prevent integer division from giving 0.
		lbAmount.text = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) + "/" + Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;		
		if (spFill){
			spFill.fillAmount = (float)Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) / (float)Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
		}
	}
}
