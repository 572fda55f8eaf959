// Area B's jobs as the player runs them: economy tables, balances, credit store, tickets, daily roulette, gacha, offers, thimblerig, player progress.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Checks the economy tables and each currency flow through the same GameSetup commands, reading
/// balances from ManagerBilling and labels from the log that a show command returns.
/// </summary>
public class BTests
{
    static string Do(string command) => GameSetup.Do(command);
    static int Balance(CurrencyType c) => ManagerBilling.instance.GetBalance(c);
    /// <summary>
    /// Runs a show command, trims each line, takes the first line containing "path: " and returns
    /// what follows the first ": ". For example, "  wdTickets/lbAmount: 5/5" gives "5/5". It gives
    /// null when no line matches.
    /// </summary>
    static string Label(string show, string path) => Do("show " + show).Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains(path + ": "))?.Split(": ", 2)[1];
    /// <summary>
    /// True while any active object of the type is loaded.
    /// </summary>
    static bool Open<T>() where T : Component => Object.FindObjectOfType<T>() != null;

    [Fact]
    public void EconomyDaosAnswerFromTheTables()
    {
        GameSetup.Menu();
        var e = EconomyManager.instance;
        // A holder of 5 tickets, with 1200 seconds between them.
        Assert.Equal((5, 1200), (e.ticketsDAO.GetMaxTicketsHold(), e.ticketsDAO.GetTimeBetweenTickets()));
        Assert.Equal((50, 14400f), (e.gachaDAO.GetPrice().amount, e.gachaDAO.GetTimeBetweenItems()));
        Assert.Equal(15, e.gachaDAO.GetGachaPosiblePrizes().Count);
        Assert.Equal(6, e.gachaDAO.GetGachaPrizes().Count); // rolls 3 + 2 + 1
        Assert.Equal(new[] { 5, 10, 20, 35, 50, 100 }, e.rouletteDAO.GetPrizes().Select(p => p.amount));
        Assert.Equal(14400f, e.rouletteDAO.GetTimeBetweenItems());
        Assert.Equal(0, e.hardCurrencyDAO.GetQuantity(7));
        Assert.Equal(("com.dratavio.cars.starterpack", 86400), (e.bundleDAO.GetStarterBundle().id, e.bundleDAO.GetStarterBundleTimer()));
        // Every bundle is priced in HARD_CURRENCY.
        Assert.All(e.bundleDAO.GetBundles(), b => Assert.Equal(CurrencyType.HARD_CURRENCY, b.softCurrenty));
        Assert.DoesNotContain(e.carDiscountOfferDAO.GetCarOffers(), o => o.carID == 0);
        Assert.InRange(e.bundleOfferParamsDAO.GetRandomTime(), 3600, 7200);
        Assert.Equal(65, e.billingDAO.GetPackAmountByCreditStore(CreditStore.MINI_PACK));
        // The first six store packs, in order, give the amounts that the billing table holds for
        // CreditStore values 1 to 6, so those enum values line up with the pack order.
        Assert.Equal(ManagerBilling.instance.storeAssets.packs.Take(6).Select(p => p.gainPack().amount),
            Enumerable.Range(1, 6).Select(i => e.billingDAO.GetPackAmountByCreditStore((CreditStore)i)));
    }

    [Fact]
    public void BalancesAreChargedOnlyWhenCoveredSavedAndShown()
    {
        GameSetup.Menu();
        // A fresh player starts with no hard currency and a full holder of 5 tickets.
        Assert.Equal(("0", "5/5"), (Label("GUIWdCurrency", "wdHardCurrency/lbAmount"), Label("GUIWdCurrency", "wdTickets/lbAmount")));
        ManagerBilling.instance.Give(CurrencyType.HARD_CURRENCY, 60);
        ManagerBilling.instance.Give(CurrencyType.BLUE_PRINT_2, 3);
        // The wait lets the top bar's label catch up with the new balance.
        Do("wait 2");
        Assert.Equal("60", Label("GUIWdCurrency", "wdHardCurrency/lbAmount"));
        Do("tap GUIWdTopBar.ShowGacha");
        Do("tap GachaController.GachaFromMainButton"); // the box is not free yet: 50 hard currency
        // Opening the box charged 50 of the 60, leaving 10.
        Assert.Equal(10, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal("10", Label("GUIWdCurrency", "wdHardCurrency/lbAmount"));
        Do("tap GachaController.OpenAgainButton"); // 40 short: the two smallest packs that cover it
        // The purchase that falls short charges nothing. The two offered packs are 65 and 180.
        Assert.Equal(10, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(("65", "180"), (Label("GUIWdNotifyHC", "guiWdCreditStoreButton1/lbAmount"), Label("GUIWdNotifyHC", "guiWdCreditStoreButton2/lbAmount")));
        Do("tap GUIWdNotifyHC.Cancel");
        Do("wait 15"); // the paid box's cards open and give their prizes
        int bp2 = Balance(CurrencyType.BLUE_PRINT_2);
        // Asks for one more blueprint than the player holds, so the price cannot be covered and
        // the balance must stay the same.
        ManagerBilling.instance.Buy(() => { }, new Price(bp2 + 1, CurrencyType.BLUE_PRINT_2)); // blueprints short: the roulette offer
        Assert.Equal(bp2, Balance(CurrencyType.BLUE_PRINT_2));
        Do("tap GUIWdNotifyCC.GoToRoulette");
        Do("wait 1");
        // Going to the roulette closes the not-enough window and opens the roulette.
        Assert.False(Open<GUIWdNotifyCC>());
        Assert.True(Open<GUIWdRoulette>());

        GameSetup.NextStart();
        Do("wait 10");
        // After a restart, both balances are read back exactly as they were left.
        Assert.Equal((10, bp2), (Balance(CurrencyType.HARD_CURRENCY), Balance(CurrencyType.BLUE_PRINT_2)));
        Assert.Equal("10", Label("GUIWdCurrency", "wdHardCurrency/lbAmount"));
    }

    [Fact]
    public void CreditStoreListsPacksStoreAnswersUnpaidVideoGivesGold()
    {
        GameSetup.Menu();
        Do("tap GUIWdTopBar.OpenCreditStore");
        Do("wait 1");
        Assert.Equal(("65", "1.99 USD"), (Label("GUIWdCreditStoreController", "btnMINI_PACK/lbAmount"), Label("GUIWdCreditStoreController", "btnMINI_PACK/lbPrice")));
        Assert.Equal(("5,000", "99.99 USD"), (Label("GUIWdCreditStoreController", "btnDEFINITIVE_PACK/lbAmount"), Label("GUIWdCreditStoreController", "btnDEFINITIVE_PACK/lbPrice")));
        // Without a payment, the store logs the mini pack as cancelled. The finish window is
        // flagged wrong but still shows the pack's 65, and no currency is given.
        Assert.Contains("com.dratavio.cars.mini -> cancelled", Do("tap GUIWdCreditStoreButton.Buy"));
        var window = Object.FindObjectOfType<GUIWdPurchaseFinishController>();
        Assert.True(window.wrong);
        Assert.Equal("65", window.lbAmount.text);
        Assert.Equal(0, Balance(CurrencyType.HARD_CURRENCY));
        Do("tap GUIWdPurchaseFinishController.Cancel");
        Do("tap GUIWdCreditStoreController.GiveCreditsByAds");
        // The unpaid video gives 5 hard currency.
        Assert.Equal(5, Balance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void PaidPackIsGivenAndRecorded()
    {
        GameSetup.Menu();
        Do("tap GUIWdTopBar.OpenCreditStore");
        Do("wait 1");
        // The no-ads label shows before any purchase is made.
        Assert.True(Object.FindObjectOfType<GUIWdCreditStoreController>().lbNoAds.gameObject.activeSelf);
        UnityPurchasing.TestPays = true;
        // The finally resets TestPays even if the tap throws, so later purchases are cancelled
        // again.
        try { Do("tap GUIWdCreditStoreButton.Buy"); } finally { UnityPurchasing.TestPays = false; }
        // The mini pack's 65 is given, and the purchase is recorded as a market buy that survives
        // a restart.
        Assert.Equal(65, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Object.FindObjectOfType<GUIWdPurchaseFinishController>().wrong);
        Assert.True(ManagerBilling.instance.HasBuyAnyMarketItem);
        GameSetup.NextStart();
        Do("wait 10");
        Assert.Equal(65, Balance(CurrencyType.HARD_CURRENCY));
        Assert.True(ManagerBilling.instance.HasBuyAnyMarketItem);
    }

    [Fact]
    public void TicketsRegenerateUpToTheCapAndNoneLeftOffersTheRefill()
    {
        GameSetup.Menu();
        // Five uses empty the five-ticket holder.
        for (int i = 0; i < 5; i++) ManagerTickets.instance.UseTicket(() => { });
        Assert.Equal("0/5", Label("GUIWdCurrency", "wdTickets/lbAmount"));
        // The callback throws, so passing this line shows that no game was started without a
        // ticket.
        ManagerTickets.instance.UseTicket(() => throw new Exception("started without a ticket")); // none left: the not-enough window
        Assert.True(Open<GUIWdNotifyCC>());
        Do("tap GUIWdNotifyCC.Cancel");
        Do("tap GUIWdTopBar.ShowChallenges"); // the challenge board offers the refill
        var board = Object.FindObjectOfType<GUIPnChallengeMain>();
        // The challenge board shows the empty holder and the refill's price. Its purchase is
        // cancelled without a payment, so no ticket is given.
        Assert.Equal(("0/5", "1.99 USD"), (board.lbTicketsAmount.text, board.lbTicketsPrice.text));
        Assert.True(board.wdBuyTicketsButton.gameObject.activeSelf);
        Assert.Contains("com.dratavio.cars.tickets -> cancelled", Do("tap GUIPnChallengeMain.RefillTickets"));
        Assert.Equal(0, Balance(CurrencyType.TICKET_CURRENCY));
        Do("wait 2");
        Assert.Equal(0, Balance(CurrencyType.TICKET_CURRENCY)); // a ticket spent from a full holder comes back after a period, not at once
        // The regeneration timer has started on its 1200-second period and has 1190 to 1200
        // seconds left.
        Assert.InRange(ManagerTickets.instance.chronoTickets.data.timeLeft, 1190, 1200);

        // 2500 seconds covers two full 1200-second periods (2400) with 100 left over, so exactly 2
        // tickets come back.
        GameSetup.AwayFor(2500); // two periods away
        Assert.Equal(2, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.Equal("2/5", Label("GUIWdCurrency", "wdTickets/lbAmount"));
        GameSetup.AwayFor(86400);
        // A whole day away refills only up to the cap of 5.
        Assert.Equal(5, Balance(CurrencyType.TICKET_CURRENCY));

        Do("tap ManagerTime.LauncNewDay"); // a new day starts the unlimited-ticket period
        Assert.True(ManagerTickets.instance.hasIlimitedTicket());
        bool started = false;
        ManagerTickets.instance.UseTicket(() => started = true);
        Assert.True(started);
        // With the unlimited period active, the game starts and the balance stays at 5.
        Assert.Equal(5, Balance(CurrencyType.TICKET_CURRENCY));
        GameSetup.AwayFor(1300); // the period runs out with a full holder too
        Assert.False(ManagerTickets.instance.hasIlimitedTicket());
    }

    // The roulette tile nearest the wheel's centre mark.
    static GUIWdRouletteInfo CentreTile(RouletteController wheel) =>
        wheel.itemPrizes.OrderBy(t => Math.Abs(t.transform.position.x - wheel.center.transform.position.x)).First();

    [Fact]
    public void DailyRouletteSpinsStopsOnTheWeightedPrizeAndGivesIt()
    {
        GameSetup.Menu();
        // The roulette is not available on a fresh start until its first timer runs out.
        Assert.False(ManagerRoulette.instance.isRouletteAvailable);
        GameSetup.AwayFor(300); // its first timer: it pops up by itself in the main menu
        var ui = Object.FindObjectOfType<GUIWdRoulette>();
        Assert.True(ui.wdTirar.gameObject.activeSelf);
        Do("tap GUIWdRoulette.Tirar");
        Do("wait 3");
        Assert.True(ui.wdParar.gameObject.activeSelf);
        // The prize is read after the spin starts and before it stops, so the stop can be checked
        // against it.
        var prize = ManagerRoulette.instance.prizeNotClaimed;
        Do("tap GUIWdRoulette.Parar");
        Do("wait 20");
        Assert.True(ui.wdClaimButtons.gameObject.activeSelf);
        // The wheel stops with the chosen prize's tile at the centre, labelled with "x" and the
        // amount.
        Assert.Equal("x" + prize.amount, CentreTile(ui.ruleta).lbAmount.text);

        GameSetup.NextStart(); // not claimed: still there, and the roulette opens on it
        Do("wait 10");
        ui = Object.FindObjectOfType<GUIWdRoulette>();
        Assert.Equal(prize.amount, ManagerRoulette.instance.prizeNotClaimed.amount);
        Assert.True(ui.wdClaimButtons.gameObject.activeSelf);
        Assert.Equal("x" + prize.amount, CentreTile(ui.ruleta).lbAmount.text);
        Do("tap GUIWdRoulette.DoubleClaim"); // the video plays: given twice
        Do("wait 1");
        // Hard currency starts at 0 in this test, so a balance of twice the amount shows the prize
        // was given twice.
        Assert.Equal(2 * prize.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(ManagerRoulette.instance.isRouletteAvailable);
        // Claiming starts the 14400-second wait, and the daily button shows its waiting state.
        Assert.InRange(ManagerRoulette.instance.chronoController.data.timeLeft, 14390, 14400);
        Assert.True(Object.FindObjectOfType<DailyRewardsButton>().wdDailyWaiting.gameObject.activeSelf);
        Do("tap GUIWdRoulette.Tirar"); // not available: no spin
        Assert.Null(ManagerRoulette.instance.prizeNotClaimed);

        GameSetup.NextStart();
        Do("wait 10");
        Assert.Null(ManagerRoulette.instance.prizeNotClaimed);
        Assert.False(Open<GUIWdRoulette>());
        Do("tap ManagerRoulette.LaunchRoulette"); // hidden and shown again, the back button still closes it
        Do("wait 1");
        // Hides the window without closing it. The next launch shows it again, and the back key
        // must still close it.
        Object.FindObjectOfType<GUIWdRoulette>().gameObject.SetActive(false);
        Do("tap ManagerRoulette.LaunchRoulette");
        Do("key Escape");
        Assert.False(Open<GUIWdRoulette>());
    }

    [Fact]
    public void GachaFreeBoxOpensItsCardsAndGivesEachPrize()
    {
        GameSetup.Menu();
        Do("tap GUIWdTopBar.ShowGacha");
        var gacha = Object.FindObjectOfType<GachaController>();
        // At first only the paid button shows.
        Assert.True(gacha.wdPayButton.gameObject.activeSelf);
        Do("tap GachaController.GachaFromMainButton"); // not free yet and no hard currency: the not-enough window
        Assert.True(Open<GUIWdNotifyHC>());

        GameSetup.AwayFor(300);
        Do("tap GUIWdTopBar.ShowGacha");
        Do("wait 0.5");
        gacha = Object.FindObjectOfType<GachaController>();
        Assert.True(gacha.wdFreeButton.gameObject.activeSelf);
        // After 300 seconds away, the free button shows and the countdown reads zero.
        Assert.Equal("00:00:00", Label("GachaController", "pnGacha/lbCrono"));
        // Sums the balances of currency values 1 to 12, which this test counts as blueprints.
        int Blueprints() => Enumerable.Range(1, 12).Sum(i => Balance((CurrencyType)i));
        int before = Blueprints();
        Do("tap GachaController.GachaFromMainButton");
        // Opening the free box uses it up.
        Assert.False(ManagerGacha.instance.isItemAvailable);
        Do("wait 12");
        var cards = gacha.gridGachaRewards.GetComponentsInChildren<GUIWdGachaItem>();
        Assert.Equal(6, cards.Length); // rolls 3 + 2 + 1, each card opened and its prize given
        Assert.True(gacha.wdFinishElements.gameObject.activeSelf);
        // The total rises by one for each card that is not a ticket.
        Assert.Equal(before + cards.Count(c => !c.spIcon.spriteName.StartsWith("tiket")), Blueprints());
    }

    [Fact]
    public void GachaEventNamesTheCardsThatAreGiven()
    {
        GameSetup.Menu();
        GameSetup.AwayFor(300);
        Do("tap GUIWdTopBar.ShowGacha");
        Do("wait 0.5");
        string log = Do("tap GachaController.GachaFromMainButton");
        Do("wait 12");
        var cards = Object.FindObjectOfType<GachaController>().gridGachaRewards.GetComponentsInChildren<GUIWdGachaItem>();
        // a blueprint card's icon is CarIconAlpha_<n>; a ticket prize is reported as HARD_CURRENCY
        var names = cards.Take(5).Select(c => c.spIcon.spriteName.StartsWith("tiket") ? CurrencyType.HARD_CURRENCY : (CurrencyType)int.Parse(c.spIcon.spriteName.Split('_')[1]));
        // Builds "card_1_reward=X, card_2_reward=Y, ..." for the first five cards and expects that
        // text in the open command's log.
        Assert.Contains(string.Join(", ", names.Select((n, i) => "card_" + (i + 1) + "_reward=" + n)), log);
    }

    [Fact]
    public void StarterPackThenRotatingBundlesCarOffersAndPackOffers()
    {
        GameSetup.Menu();
        Do("wait 1");
        Assert.Equal(("offer_starter", "70"), (Label("GUIPnOffer", "pnOffer/lbTitle"), Label("GUIPnOffer", "pnOffer/lbDiscount")));
        // The starter offer's countdown starts just under 24 hours.
        Assert.StartsWith("23:59:", Label("GUIPnOffer", "pnOffer/lbCrono"));
        Assert.Equal(CreditStore.PACK_STARTER, ManagerOffer.instance.datas.currentOffert.creditStore);
        string offerPanel = "UIRoot/PersistentElements/TopBar/pnOffer";
        Do("tap " + offerPanel); // the offer pop-up: the starter bundle
        // All four values come from the starter bundle's pop-up: blueprints, soft amount, discount
        // and price.
        Assert.Equal(("10", "150", "70", "1.99 USD"), (Label("GUIPnPopUpOffer", "wdBundle/lbBluePrintAmount"), Label("GUIPnPopUpOffer", "wdBundle/lbSoftAmount"),
            Label("GUIPnPopUpOffer", "wdBundle/lbDiscount"), Label("GUIPnPopUpOffer", "pnPopUpCurrentOffert/lbPrice")));
        Do("tap GUIPnPopUpOffer.Buy");
        // Without a payment, the purchase fails and gives nothing.
        Assert.True(Object.FindObjectOfType<GUIWdPurchaseFinishController>().wrong);
        Assert.Equal(0, Balance(CurrencyType.HARD_CURRENCY));
        Do("key Escape"); // the failed window, then the pop-up
        Do("key Escape");
        Assert.False(Open<GUIPnPopUpOffer>());

        GameSetup.AwayFor(86400 + 7200 + 60); // the starter period, then the wait, are over: a limited bundle and car offers
        Do("wait 1");
        var bundle = ManagerBundle.instance.currentBundle;
        Assert.False(ManagerBundle.instance.data.isStarterPack);
        Assert.Equal("offer_limited", Label("GUIPnOffer", "pnOffer/lbTitle"));
        Assert.True(ManagerCarDiscountOffer.instance.isCarOfferAvailable);
        // At least one car offer matches the bundle's blueprint currency, either by currency or by
        // car id.
        Assert.Contains(ManagerCarDiscountOffer.instance.dataManager.carOfferSelected, o => o.currency == bundle.bluprintsCurrency || o.carID == (int)bundle.bluprintsCurrency);
        Assert.Equal(CreditStore.PACK_1, ManagerOffer.instance.datas.currentOffert.creditStore);

        // Taken before buying, because its cash amount is needed for the check after the purchase.
        var offer = ManagerOffer.instance.datas.currentOffert;
        Do("tap " + offerPanel); // the next bundle
        Assert.Equal(bundle.discount.ToString(), Label("GUIPnPopUpOffer", "wdBundle/lbDiscount"));
        UnityPurchasing.TestPays = true;
        try
        {
            Do("tap GUIPnPopUpOffer.Buy"); // paid: the bundle is given and the pop-up closes
            Do("wait 1");
            Assert.False(Open<GUIPnPopUpOffer>());
            Do("tap " + offerPanel); // no bundle now: the pack offer
            // With the bundle bought, the panel opens the pack offer at 4.99 USD.
            Assert.Equal("4.99 USD", Label("GUIPnPopUpOffer", "pnPopUpCurrentOffert/lbPrice"));
            Do("tap GUIPnPopUpOffer.Buy");
        }
        finally { UnityPurchasing.TestPays = false; }
        // Both balances started at 0. The bundle's blueprints arrive in full, and hard currency
        // equals the bundle's soft amount plus the pack offer's first cash amount.
        Assert.Equal((bundle.bluprintsAmount, bundle.softAmount + offer.cash[0].amount), (Balance(bundle.bluprintsCurrency), Balance(CurrencyType.HARD_CURRENCY)));
        Assert.Null(ManagerBundle.instance.currentBundle);
        // After the purchase, the current offer moves on to PACK_2.
        Assert.Equal(CreditStore.PACK_2, ManagerOffer.instance.datas.currentOffert.creditStore);
    }

    [Fact]
    public void PlayerProgressPanelOpensOnItsExplorationTab()
    {
        GameSetup.Menu();
        Do("tap UIRoot/PersistentElements/TopBar/btnPlayerProgress");
        var panel = Object.FindObjectOfType<GUIPnPlayerProgress>();
        Assert.True(ManagerRoulette.instance.isPlayerProgressOpened);
        Do("tap GUIPnPlayerProgress.OpenExplorationProgress");
        var tabs = panel.guiWdProgress;
        // Only the exploration grid is visible.
        Assert.Equal((false, false, true), (tabs.wdDailyTask.gameObject.activeSelf, tabs.wdCarsGrid.gameObject.activeSelf, tabs.wdExplorationGrid.gameObject.activeSelf));
        // The exploration tab's button takes the highlight colour, and the daily-task button goes
        // back to black.
        Assert.Equal(GUIUtils.instance.RojoPrincipal, tabs.explorationProgressButtonColor.spSquareBase.color);
        Assert.Equal(GUIUtils.instance.Negro, tabs.dailyTaskProgressButtonColor.spSquareBase.color);
    }

    [Fact]
    public void ThimblerigPanelDrawsEachOfTheChallengesThreePrizesOnce()
    {
        GameSetup.Menu();
        var prizes = Object.FindObjectsOfType<ChallengeInfo>().First().slotsThimblerig.GetRoulettePrizeList();
        // The first challenge found has exactly three thimblerig prizes with a weight above zero.
        Assert.Equal(3, prizes.Count(p => p != null && p.weight > 0));
        Do("tap GUIControllerMainMenu.AuxCartas");
        var panel = Object.FindObjectOfType<ThimblerigController>();
        panel.Initialice(prizes.ToArray());
        var picks = new[] { panel.ElegirPremio(), panel.ElegirPremio(), panel.ElegirPremio() };
        // Both lists are ordered by hash code so they compare as sets. Three draws return each of
        // the three prizes once.
        Assert.Equal(prizes.OrderBy(p => p.GetHashCode()), picks.OrderBy(p => p.GetHashCode()));
        // A fourth draw finds nothing left and returns null.
        Assert.Null(panel.ElegirPremio());
    }
}
