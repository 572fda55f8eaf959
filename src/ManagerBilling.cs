/*
 * Start fills the bundles from the economy data, builds the four real-money offers and then loads
 * balances, purchase flags and each offer's given flag from player prefs. Every balance change
 * goes through ChangeBalance, which saves and raises onCurrencyBalanceChanged. Buy checks every
 * price before charging any. BuyMarket hands the product id to UnityPurchasing.InitiatePurchase
 * and finishes in OnMarketPurchasePaid or OnMarketPurchaseFailed. Save writes nothing while
 * ManagerPlayerPrefs has signalled a stop through OnStopSave.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;

// Holds the player's currencies and the store catalogue: game-currency purchases, and real-money purchases through the app store.
public class ManagerBilling : Singleton<ManagerBilling>
{
	private const string TAG = "ManagerBilling";
	public static Color DEFAULT_LOG_COLOR = Color.cyan;

	public delegate void GiveCurrencyCallBack(CurrencyType currency);
	/// <summary>
	/// This is raised only from Give, never by Buy's deductions, so listeners hear of gains only.
	/// </summary>
	public static event GiveCurrencyCallBack OnGiveCurrency;

	/// <summary>
	/// Only currencies listed in storeAssets.currencys exist: GetBalance and ChangeBalance search
	/// that array and nothing else.
	/// </summary>
	public BillingStore storeAssets = new BillingStore();

	[Header("POPUPS A INSTANCIAR")]
	public GameObject pnNotifyHC;
	public GameObject pnNotifyCC;
	public GameObject pnPurchaseFinish;
	public GameObject pnPurchaseFailed;

	[HideInInspector]
	public bool OpenFromNeedHard;

	/// <summary>
	/// The array stays empty until Start. A Load from AutoLoad before then reads no offer flags.
	/// </summary>
	private VirtualOffer[] offers = new VirtualOffer[0];
	private bool mustStopToSave;

	public bool HasBuyAnyMarketItem
	{
		get { return storeAssets.HasBuyAnyMarketItem; }
	}

	private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_ManagerBilling"; } }

	#region INIT
	void OnEnable()
	{
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
	}

	void OnDisable()
	{
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
	}

	void Start()
	{
		storeAssets.bundles = Singleton<EconomyManager>.instance.bundleDAO.GetBundlestToBillingManager();
		storeAssets.bundlesFake = Singleton<EconomyManager>.instance.bundleDAO.GetBundlestFakeToBillingManager();
		// The offers are built before Load so that their given flags are read from prefs.
		offers = new VirtualOffer[] {
			new VirtualOffer(BillingStore.OFERTA_INICIAL_ID, CreditStore.PACK_STARTER, null, new PurchaseTypeMarket(BillingStore.OFERTA_INICIAL_ID, 1.99)),
			new VirtualOffer(BillingStore.OFERTA_1_ID, CreditStore.PACK_1, null, new PurchaseTypeMarket(BillingStore.OFERTA_1_ID, 4.99)),
			new VirtualOffer(BillingStore.OFERTA_2_ID, CreditStore.PACK_2, null, new PurchaseTypeMarket(BillingStore.OFERTA_2_ID, 4.99)),
			new VirtualOffer(BillingStore.OFERTA_3_ID, CreditStore.PACK_3, null, new PurchaseTypeMarket(BillingStore.OFERTA_3_ID, 4.99))
		};
		Load();
		StartCoroutine(InitializeStore());
	}

	// The store answers a frame later, once every manager has loaded.
	IEnumerator InitializeStore()
	{
		yield return null;
		foreach (VirtualMarket item in AllItems())
			item.isAvaliable = true;
		// The count covers packs, the four offers, bundles and fake bundles, taken from a fresh
		// list.
		BillingEvents.onStoreInitialized(AllItems().Count + " products");
	}

	void OnStopSave(bool mustStopToSave)
	{
		this.mustStopToSave = mustStopToSave;
	}

	// A new player starts with a full ticket holder.
	void Load()
	{
		ManagerPlayerPrefs prefs = Singleton<ManagerPlayerPrefs>.instance;
		foreach (VirtualCurrency currency in storeAssets.currencys)
		{
			// The initial value is used only when no key is stored. Keys join the prefix and the
			// currency name, such as "_HARD_CURRENCY".
			int initial = currency.currencyType == CurrencyType.TICKET_CURRENCY ? Singleton<EconomyManager>.instance.ticketsDAO.GetMaxTicketsHold() : 0;
			currency.balance = prefs.GetInt(KEY_PLAYER_PREFS + "_" + currency.currencyType, initial);
		}
		storeAssets.HasBuyAnyMarketItem = prefs.GetBool(KEY_PLAYER_PREFS + "_HasBuyAnyMarketItem", false);
		storeAssets.HasBuyAnyHardCurrency = prefs.GetBool(KEY_PLAYER_PREFS + "_HasBuyAnyHardCurrency", false);
		foreach (VirtualOffer offer in offers)
			offer.wasGiven = prefs.GetBool(KEY_PLAYER_PREFS + "_" + offer.id + "_GIVEN", false);
		// Events are raised after every balance is read, so a listener that reads another currency
		// sees the loaded value.
		foreach (VirtualCurrency currency in storeAssets.currencys)
			BillingEvents.onCurrencyBalanceChanged("Load", currency.currencyType);
	}

	void Save()
	{
		// While stopped, changes stay in memory only.
		if (mustStopToSave)
			return;
		ManagerPlayerPrefs prefs = Singleton<ManagerPlayerPrefs>.instance;
		foreach (VirtualCurrency currency in storeAssets.currencys)
			prefs.SetInt(KEY_PLAYER_PREFS + "_" + currency.currencyType, currency.balance);
		prefs.SetBool(KEY_PLAYER_PREFS + "_HasBuyAnyMarketItem", storeAssets.HasBuyAnyMarketItem);
		prefs.SetBool(KEY_PLAYER_PREFS + "_HasBuyAnyHardCurrency", storeAssets.HasBuyAnyHardCurrency);
		foreach (VirtualOffer offer in offers)
			prefs.SetBool(KEY_PLAYER_PREFS + "_" + offer.id + "_GIVEN", offer.wasGiven);
	}
	#endregion

	#region BALANCES
	public int GetBalance(CurrencyType currencyType)
	{
		VirtualCurrency currency = System.Array.Find(storeAssets.currencys, x => x.currencyType == currencyType);
		// An unknown currency reads as 0.
		return currency != null ? currency.balance : 0;
	}

	void ChangeBalance(CurrencyType currencyType, int amount, string reason)
	{
		VirtualCurrency currency = System.Array.Find(storeAssets.currencys, x => x.currencyType == currencyType);
		// An unknown currency changes nothing, saves nothing and raises no event.
		if (currency == null)
		{
			Logger.LogWarning(TAG, "Unknown currency " + currencyType);
			return;
		}
		// Negative amounts subtract; Buy passes -price.amount only after finding the balance
		// covers it.
		currency.balance += amount;
		Save();
		BillingEvents.onCurrencyBalanceChanged(reason + " " + amount, currencyType);
	}

	public void Give(CurrencyType currencyType, int amount)
	{
		ChangeBalance(currencyType, amount, "Give");
		if (OnGiveCurrency != null)
			OnGiveCurrency(currencyType);
	}

	public void Give(Price price)
	{
		Give(price.currency, price.amount);
	}

	public bool CheckBalances(Price[] prices)
	{
		// For prices of 100 hard and 50 soft with balances of 120 and 20, this gives false while
		// CheckAnyBalances gives true. An empty array gives true here and false there.
		return System.Array.TrueForAll(prices, x => x.amount <= GetBalance(x.currency));
	}

	public bool CheckAnyBalances(Price[] prices)
	{
		return System.Array.Exists(prices, x => x.amount <= GetBalance(x.currency));
	}

	// Pays every price with game currency and runs onDone; short of any, it shows the not-enough popup instead.
	public void Buy(DoPurchase onDone, params Price[] prices)
	{
		// The id is the callback's method name; the locked upgrade button passes IncreaseLevel, so
		// that is its id.
		string id = onDone.Method.Name;
		BillingEvents.onItemPurchaseStarted(id);
		// Only the first short price is reported. A cost of 300 hard against a balance of 120
		// opens the popup with 180.
		Price missing = System.Array.Find(prices, x => x.amount > GetBalance(x.currency));
		if (missing != null)
		{
			BillingEvents.onItemInsufficientFundsException(id, missing);
			if (missing.currency == CurrencyType.HARD_CURRENCY)
				NGUITools.AddChild(UIRootController.currentUIRoot, pnNotifyHC).GetComponent<GUIWdNotifyHC>().Init(missing.amount - GetBalance(missing.currency));
			else
				NGUITools.AddChild(UIRootController.currentUIRoot, pnNotifyCC);
			return;
		}
		// Each deduction saves and raises its own balance event.
		foreach (Price price in prices)
			ChangeBalance(price.currency, -price.amount, "Buy " + id);
		BillingEvents.onItemPurchaseFinish(id);
		onDone();
	}
	#endregion

	#region STORE
	List<VirtualMarket> AllItems()
	{
		// The order is packs, offers, bundles, then fake bundles. Find returns the first match, so
		// a repeated id or credit store resolves to the earlier list.
		List<VirtualMarket> items = new List<VirtualMarket>(storeAssets.packs);
		items.AddRange(offers);
		items.AddRange(storeAssets.bundles);
		items.AddRange(storeAssets.bundlesFake);
		return items;
	}

	public VirtualMarket GetVirtualItemByCreditStore(CreditStore creditStore)
	{
		return AllItems().Find(x => x.creditStore == creditStore);
	}

	public VirtualMarket GetVirtualItemById(string id)
	{
		return AllItems().Find(x => x.id == id);
	}

	public static CreditStore GetCreditTypeByPackId(string productId)
	{
		// Only the four offer ids map to a credit store; any other id gives NONE.
		switch (productId)
		{
			case BillingStore.OFERTA_INICIAL_ID: return CreditStore.PACK_STARTER;
			case BillingStore.OFERTA_1_ID: return CreditStore.PACK_1;
			case BillingStore.OFERTA_2_ID: return CreditStore.PACK_2;
			case BillingStore.OFERTA_3_ID: return CreditStore.PACK_3;
			default: return CreditStore.NONE;
		}
	}

	// Real-money purchase: the item is given only when the store answers paid.
	public void BuyMarket(VirtualMarket item, DoPurchase onDone)
	{
		BillingEvents.onItemMarketPurchaseStarted("Buying " + item.purchaseType.productId, item.id);
		UnityPurchasing.InitiatePurchase(item.purchaseType.productId,
			productId => OnMarketPurchasePaid(item, onDone),
			(productId, reason) => OnMarketPurchaseFailed(item, reason));
	}

	void OnMarketPurchasePaid(VirtualMarket item, DoPurchase onDone)
	{
		// The item is given before the purchase flags are set and saved.
		item.Give();
		storeAssets.HasBuyAnyMarketItem = true;
		if (item.gain is BillingGainPack && ((BillingGainPack)item.gain).gain.currency == CurrencyType.HARD_CURRENCY)
			storeAssets.HasBuyAnyHardCurrency = true;
		ManagerPlayerPrefs prefs = Singleton<ManagerPlayerPrefs>.instance;
		// The spend total accumulates across purchases, for example 1.99 then 4.99 gives 6.98. It
		// is written straight to prefs, outside Save, so the stop-save flag does not hold it back.
		float globalSpend = prefs.GetFloat(KEY_PLAYER_PREFS + "_GlobalSpend", 0) + (float)item.purchaseType.amount;
		prefs.SetFloat(KEY_PLAYER_PREFS + "_GlobalSpend", globalSpend);
		Save();
		// The type is tested in this order: offer, bundle, ticket-refill gain, then pack for
		// anything else.
		Analitycs_IAP_TYPE iapType = item is VirtualOffer ? Analitycs_IAP_TYPE.OFFER : item is VirtualBundle ? Analitycs_IAP_TYPE.BUNDLE
			: item.gain is BillingGainTicketRefill ? Analitycs_IAP_TYPE.TICKET_REFILL : Analitycs_IAP_TYPE.PACK;
		Singleton<ManagerAnalitycs>.instance.PurchaseMarket(item.id, iapType, (float)item.purchaseType.amount);
		Singleton<ManagerAnalitycs>.instance.GlobalSpend(globalSpend);
		BillingEvents.onItemMarketPurchaseFinish("Paid " + item.purchaseType.productId, item.id);
		// onDone may be null, and the purchase still completes and shows its popup.
		if (onDone != null)
			onDone();
		NGUITools.AddChild(UIRootController.currentUIRoot, pnPurchaseFinish).GetComponent<GUIWdPurchaseFinishController>().Init(item, false);
	}

	void OnMarketPurchaseFailed(VirtualMarket item, PurchaseFailureReason reason)
	{
		// Cancelling and failing raise different events but open the same popup, with true marking
		// failure.
		if (reason == PurchaseFailureReason.UserCancelled)
			BillingEvents.onItemMarketPurchaseUserCancelled("Cancelled " + item.purchaseType.productId, item.id);
		else
			BillingEvents.onItemMarketPurchaseFailed("Failed " + item.purchaseType.productId + ": " + reason, item.id);
		NGUITools.AddChild(UIRootController.currentUIRoot, pnPurchaseFailed).GetComponent<GUIWdPurchaseFinishController>().Init(item, true);
	}
	#endregion
}
