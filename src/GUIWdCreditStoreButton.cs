/*
 * Shows one virtual-currency pack on a store button and buys it when pressed. Refresh looks up the
 * pack for creditStore in ManagerBilling and fills the icon, amount and price labels. It runs at
 * Start and again whenever UpdateInfo supplies a new pack type and purchase callback.
 */
using UnityEngine;

public class GUIWdCreditStoreButton : MonoBehaviour 
{
	public CreditStore creditStore;
	public UISprite spIcon;
	public UILabel lbAmount;
	public UILabel lbPrice;

	public bool fromRecomendedPanel;
	public bool isPauseWidget;

	private VirtualCurrencyPack pack;
	private DoPurchase doPurchase;

	void Start()
	{
		Refresh ();
	}

	public void UpdateInfo(CreditStore creditStore,DoPurchase doPurchase)
	{
		this.creditStore = creditStore;
		this.doPurchase = doPurchase;
		Refresh ();
	}

	private void Refresh()
	{

		// Pause widgets re-pick their pack on every refresh: result 0 gives MEDIUM_PACK, 1 gives
		// BIG_PACK, and any other result keeps the current value.
		if (isPauseWidget) {
			switch (VelriTro.Range (0, 2)) {
			case 0:
				creditStore = CreditStore.MEDIUM_PACK;
				break;
			case 1:
				creditStore = CreditStore.BIG_PACK;
				break;
			}
		}

		// With NONE the labels stay as they are and pack stays unset.
		if (creditStore == CreditStore.NONE)
			return;

		pack = (VirtualCurrencyPack)Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(creditStore);
		if (spIcon) 
				spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey (creditStore);
		
		var amount = pack.gainPack().amount;
		var price = pack.purchaseType.amount;

		lbAmount.text = pack.gainPack().amount.ToString("N0",Singleton<GUIUtils>.instance.ci);
		// Price text is the raw purchase amount followed by the currency code, for example an
		// amount of 4.99 with code USD shows "4.99 USD".
		lbPrice.text = pack.purchaseType.amount +" "+pack.purchaseType.currencyCode;
	}

	public void Buy()
	{
		pack.Buy(doPurchase);
		// When the button sits in the recommended-pack panel, that parent panel is cancelled after
		// the purchase is started.
		if (fromRecomendedPanel) {
			GetComponentInParent<GUIWdNotifyHC>().Cancel();
		}
	}
}
