/*
 * Defines the billing catalog as data: product ID constants, two purchase flags, the virtual
 * currencies, the packs that tie each product ID to what the player gains, and two bundle arrays.
 * Being [Serializable], its public fields can be serialized, so stored values may replace the
 * initializers shown here.
 */
using System;
using UnityEngine.Purchasing;
using System.Security.Cryptography;
using UnityEngine;

[Serializable]
public class BillingStore
{
    /// <summary>
    /// Shared prefix of every product ID below; the IDs are written out in full rather than built
    /// from this constant.
    /// </summary>
    public const string BUILD_ID = "com.dratavio.cars."; 

	/// <summary>
	/// Each pack ID is used twice in its packs entry, as the pack's own ID and as the
	/// PurchaseTypeMarket ID, so changing a constant changes both together.
	/// </summary>
	public const string MINI_PACK_ID = "com.dratavio.cars.mini";
    public const string SMALL_PACK_ID = "com.dratavio.cars.small";
    public const string MEDIUM_PACK_ID = "com.dratavio.cars.medium";
    public const string BIG_PACK_ID = "com.dratavio.cars.big";
    public const string MEGA_PACK_ID = "com.dratavio.cars.mega";
    public const string DEFINITIVE_PACK_ID = "com.dratavio.cars.definitive";

    public const string TICKET_PACK_ID = "com.dratavio.cars.tickets";

    public const string OFERTA_INICIAL_ID = "com.dratavio.cars.starterpack.offer";
    public const string OFERTA_1_ID = "com.dratavio.cars.pack1";
    public const string OFERTA_2_ID = "com.dratavio.cars.pack2";
    public const string OFERTA_3_ID = "com.dratavio.cars.pack3";

    /// <summary>
    /// Private, so code outside this class cannot read this ID through BillingStore.
    /// </summary>
    private const string REMOVE_ADS_ID = "com.dratavio.cars.remove_ads";


    /// <summary>
    /// Plain public flags with no logic here; as serialized fields they keep whatever value was
    /// last stored.
    /// </summary>
    public bool HasBuyAnyMarketItem;
    public bool HasBuyAnyHardCurrency;

	/// <summary>
	/// One VirtualCurrency per listed CurrencyType: hard currency, tickets, and blueprint types 1
	/// to 12, giving 14 entries in that order.
	/// </summary>
	public VirtualCurrency[] currencys = new VirtualCurrency[]{
        new VirtualCurrency( CurrencyType.HARD_CURRENCY),
        new VirtualCurrency( CurrencyType.TICKET_CURRENCY),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_1),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_2),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_3),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_4),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_5),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_6),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_7),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_8),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_9),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_10),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_11),
        new VirtualCurrency( CurrencyType.BLUE_PRINT_12)
    };
	/// <summary>
	/// Each entry pairs a product ID, a CreditStore constant, a gain and a PurchaseTypeMarket. The
	/// six currency packs grant a Price in HARD_CURRENCY, e.g. the mini pack gives 65 with 1.99 as
	/// its PurchaseTypeMarket value and the definitive pack gives 5000 with 99.99. The ticket pack
	/// uses BillingGainTicketRefill and has no amount.
	/// </summary>
	public VirtualCurrencyPack[] packs = new VirtualCurrencyPack[]{
        new VirtualCurrencyPack(BillingStore.MINI_PACK_ID,CreditStore.MINI_PACK ,new BillingGainPack(new Price(65 ,CurrencyType.HARD_CURRENCY)),new PurchaseTypeMarket(BillingStore.MINI_PACK_ID,1.99)),
        new VirtualCurrencyPack(BillingStore.SMALL_PACK_ID,CreditStore.SMALL_PACK ,new BillingGainPack(new Price(180 ,CurrencyType.HARD_CURRENCY)),new PurchaseTypeMarket(BillingStore.SMALL_PACK_ID,4.99)),
        new VirtualCurrencyPack(BillingStore.MEDIUM_PACK_ID,CreditStore.MEDIUM_PACK ,new BillingGainPack(new Price(380  ,CurrencyType.HARD_CURRENCY)),new PurchaseTypeMarket(BillingStore.MEDIUM_PACK_ID,9.99)),
        new VirtualCurrencyPack(BillingStore.BIG_PACK_ID ,CreditStore.BIG_PACK ,new BillingGainPack(new Price(850  ,CurrencyType.HARD_CURRENCY)),new PurchaseTypeMarket(BillingStore.BIG_PACK_ID,19.99)),
        new VirtualCurrencyPack(BillingStore.MEGA_PACK_ID,CreditStore.MEGA_PACK ,new BillingGainPack(new Price(2300  ,CurrencyType.HARD_CURRENCY)),new PurchaseTypeMarket(BillingStore.MEGA_PACK_ID,49.99)),
        new VirtualCurrencyPack(BillingStore.DEFINITIVE_PACK_ID,CreditStore.DEFINITIVE_PACK ,new BillingGainPack(new Price(5000  ,CurrencyType.HARD_CURRENCY)),new PurchaseTypeMarket(BillingStore.DEFINITIVE_PACK_ID,99.99)),
        new VirtualCurrencyPack(BillingStore.TICKET_PACK_ID,CreditStore.TICKET ,new BillingGainTicketRefill(),new PurchaseTypeMarket(BillingStore.TICKET_PACK_ID,1.99)),
    };

    /// <summary>
    /// Both bundle arrays start empty, so any loop over them does nothing unless serialized data
    /// fills them.
    /// </summary>
    public VirtualBundle[] bundles = new VirtualBundle[]{
    };

    public VirtualBundle[] bundlesFake = new VirtualBundle[]{
    };

}
