// Area C's jobs from the player's start: the garage, buying and upgrading cars, the trunk, the workshop, the top bar, the car-needed window,
// the progress tabs and driving off; then the rules they rest on (too little currency, the top level, a trunk not yet full).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class CTests
{
    const string View = "UIRoot/Garage/pnCarView/pnGeneralView/";
    const string Locked = View + "wdLockedCarParent/gridCarLockedRequirement/";
    const string Unlocked = View + "wdUnlockedCarParent/";
    const string Pay = Unlocked + "pnCarProgress/wdButtonPay";
    const string Bar = "UIRoot/PersistentElements/TopBar/";
    const string Paint = "UIRootWorkshop/pnWorkshopCarpainting/";

    static string Do(string c) => GameSetup.Do(c);
    static string Label(string path) => Do("show").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2);
    static bool Shown(string path) => GameObject.Find(path) != null;
    static int Balance(CurrencyType c) => ManagerBilling.instance.GetBalance(c);
    static void Give(CurrencyType c, int n) => Do($"tap ManagerBilling.Give {c} {n}");
    static CarInfo Car(int id) => ManagerCarInfo.instance.GetCarInfoById(id);
    static CarInfo Shown() => ManagerCarLoader.instance.selectedCarInfo;
    static bool NotEnough() => Object.FindObjectOfType<GUIWdNotifyHC>() != null;

    // The main menu of a first start, past the first-run screen; the garage when asked.
    static void Menu(bool garage = false)
    {
        GameSetup.Menu();
        if (garage) Do("tap GUIControllerMainMenu.GoToGarage");
    }

    // Quit, the next start, and the garage.
    static void NextGarage()
    {
        GameSetup.NextStart();
        Do("wait 10");
        Do("tap GUIControllerMainMenu.GoToGarage");
    }

    // The player quits and comes back that many seconds later (the saved clock set back), in the garage.
    static void AwayFor(double seconds)
    {
        GameSetup.AwayFor(seconds);
        Do("tap GUIControllerMainMenu.GoToGarage");
    }

    // Owned car 1 with level, trunk and upgrade price; locked cars with their prices; the arrows wrap; a locked car shown is not saved.
    [Fact]
    public void GarageShowsEachCarsState()
    {
        Menu(true);
        Assert.Equal(1, Shown().ID);
        Assert.Equal(("1/5", "0/30"), (Label(Unlocked + "guiWdCarProgress/lbLevel"), Label(Unlocked + "wdCarTrunk/lbAmount")));
        Assert.Equal(("50", "3"), (Label(Pay + "/lbPriceSC"), Label(Pay + "/wdBluePrint/lbPriceSCBluePrint")));
        Assert.False(Shown(View + "wdLockedCarParent"));

        Do("tap GUIControllerGarage.NextCar");
        Assert.Equal(2, Shown().ID);
        Assert.False(Shown(Unlocked));
        Assert.Equal("0/" + Car(2).pricesInOffers.Single().amount, Label(Locked + "Blueprint/amount")); // 10, or its offer price
        Assert.False(Shown(Locked + "HardCurrency"));
        Do("tap GUIControllerGarage.NextCar");
        Assert.Equal(("750", "0/15"), (Label(Locked + "Both/amountHardCurrency"), Label(Locked + "Both/amount")));
        Do("tap GUIControllerGarage.PreviousCar");
        Do("tap GUIControllerGarage.PreviousCar");
        Do("tap GUIControllerGarage.PreviousCar");
        Assert.Equal(12, Shown().ID);
        Assert.Equal("3,000", Label(Locked + "Both/amountHardCurrency"));

        NextGarage();
        Assert.Equal(1, Shown().ID);
    }

    // Bought with blueprints, with hard currency, and at an offer's price: charged, unlocked, and the next start has them (the garage on the last one shown).
    [Fact]
    public void BuyingCarsChargesUnlocksAndSaves()
    {
        Menu(true);
        var offers = ManagerCarDiscountOffer.instance.dataManager.carOfferSelected;
        int bp = new[] { 2, 4, 5, 7 }.First(id => offers.All(o => o.carID != id)), hc = new[] { 6, 9, 12, 3 }.First(id => offers.All(o => o.carID != id));
        var offer = offers[0];

        Give(CurrencyType.BLUE_PRINT_1 + bp - 1, Car(bp).prices.Single(p => p.currency != CurrencyType.HARD_CURRENCY).amount);
        Do("tap GarageCarsManager.ShowCarWithID " + bp);
        Do("tap " + Locked + "Blueprint");
        Assert.True(Car(bp).IsUnlock());
        Assert.Equal(0, Balance(CurrencyType.BLUE_PRINT_1 + bp - 1));
        Assert.Equal("1/5", Label(Unlocked + "guiWdCarProgress/lbLevel"));

        Give(CurrencyType.HARD_CURRENCY, 3000);
        Do("tap GarageCarsManager.ShowCarWithID " + hc);
        Do("tap " + Locked + "HardCurrency");
        Assert.True(Car(hc).IsUnlock());
        Assert.Equal(3000 - Car(hc).prices.Single(p => p.currency == CurrencyType.HARD_CURRENCY).amount, Balance(CurrencyType.HARD_CURRENCY));

        int before = Balance(offer.currency);
        Give(offer.currency, offer.offerPrize);
        Do("tap GarageCarsManager.ShowCarWithID " + offer.carID);
        Do("tap " + Locked + (offer.currency == CurrencyType.HARD_CURRENCY ? "HardCurrency" : "Blueprint") + "/wdOffer");
        Assert.True(Car(offer.carID).IsUnlock());
        Assert.Equal(before, Balance(offer.currency));
        Assert.True(offer.offerPrize < Car(offer.carID).prices.Single(p => p.currency == offer.currency).amount);

        NextGarage();
        Assert.True(Car(bp).IsUnlock() && Car(hc).IsUnlock() && Car(offer.carID).IsUnlock());
        Assert.Equal(8, ManagerCarInfo.instance.GetCars(false).Length);
        Assert.Equal(offer.carID, Shown().ID);
    }

    // Each upgrade charges the level's prices; level, trunk and handling follow; at the top level the pay button is gone and the next start keeps it.
    [Fact]
    public void UpgradingRaisesTheLevelUpToTheTop()
    {
        Menu(true);
        Give(CurrencyType.HARD_CURRENCY, 600);
        Give(CurrencyType.BLUE_PRINT_1, 20);
        Do("tap " + Pay);
        Assert.Equal((550, 17), (Balance(CurrencyType.HARD_CURRENCY), Balance(CurrencyType.BLUE_PRINT_1)));
        Assert.Equal(("2/5", "0/40", "100"), (Label(Unlocked + "guiWdCarProgress/lbLevel"), Label(Unlocked + "wdCarTrunk/lbAmount"), Label(Pay + "/lbPriceSC")));
        Assert.Equal(25f, Car(1).GetUpgradePercentage());
        for (int i = 0; i < 3; i++) Do("tap " + Pay);
        Assert.Equal((100, 2), (Balance(CurrencyType.HARD_CURRENCY), Balance(CurrencyType.BLUE_PRINT_1)));
        Assert.Equal(("5/5", "0/70"), (Label(Unlocked + "pnCarProgress/lbAmount"), Label(Unlocked + "wdCarTrunk/lbAmount")));
        Assert.Equal(100f, Car(1).GetUpgradePercentage());
        Assert.False(Shown(Pay));
        Assert.True(Shown(Unlocked + "pnCarProgress/wdMaxLevel"));
        Assert.False(Shown(View + "wdUpgradeableCarParent/wdUpgradeableCarRequirementsParent"));
        Assert.Contains("no active object", Do("tap " + Pay));

        NextGarage();
        Assert.Equal((5, 70), (Car(1).carProgress.level, Car(1).carTrunkChronometer.trunk.size));
        Assert.False(Shown(Pay));
    }

    // Driving into bull's-eyes fills the selected car's trunk (they come back a day later); full, it raises the not-claimed notice; in the garage
    // the claim gives 10 per item and starts the cool-down, whose notice follows it to the end.
    [Fact]
    public void TrunkFillsClaimsAndCoolsDown()
    {
        Menu(true);
        for (int day = 0; day < 5 && !Car(1).carTrunkChronometer.IsFull(); day++)
        {
            if (day > 0) AwayFor(86400);
            Do("tap " + Unlocked + "driveButton");
            Do("wait 4");
            for (int i = 1; i <= 6; i++) Do("enter Bulleyes/bulleEye_" + i + "/Bulleye");
        }
        Assert.True(Car(1).carTrunkChronometer.IsFull());
        Assert.True(LocalNotificationsManager.instance.notificacionCarTruckNotClaimed.mustShow);
        NextGarage();
        var trunk = Car(1).carTrunkChronometer;
        var notices = LocalNotificationsManager.instance;
        Do("wait 0.1");
        Assert.Equal(("30/30", "300"), (Label(Unlocked + "wdCarTrunk/lbAmount"), Label(Unlocked + "wdCarTrunk/lbReward")));

        Do("tap " + Unlocked + "wdCarTrunk/wdClaimButton");
        Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal((0, 600f), (trunk.amount, trunk.timeLeft));
        Assert.False(notices.notificacionCarTruckNotClaimed.mustShow);
        Do("wait 1.1");
        Assert.True(notices.notificacionCarTruckAvailable.mustShow);
        Assert.InRange(notices.notificacionCarTruckAvailable.timeLeft, 590, 600);
        Assert.False(Shown(Unlocked + "wdCarTrunk/wdClaimButton"));

        // Away for the cool-down: the next start counts it off.
        AwayFor(700);
        Do("wait 1.1");
        Assert.Equal((0, 0f), (Car(1).carTrunkChronometer.amount, Car(1).carTrunkChronometer.timeLeft));
        Assert.False(LocalNotificationsManager.instance.notificacionCarTruckAvailable.mustShow);
        Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
    }

    // The body's swatches, a colour previewed, paid for with hard currency and applied; the next start has it; an unapplied preview asks on leaving.
    [Fact]
    public void WorkshopPaintsAndKeepsTheColour()
    {
        Menu(true);
        Do("tap GUIControllerGarage.GoToWorkshop");
        Do("wait 3");
        Do("tap Workshop3D/BodySelector");
        Assert.Equal("workshop_body_paint", Label(Paint + "lblCarPartSelected"));
        Do("tap " + Paint + "wdColorPickerGrid/Swatch#2");
        var body = Car(1).carVisualsConfiguration.colorConfiguration;
        Assert.Equal("body_02", body.colorInfo.bodyColor.id);
        Assert.StartsWith("M_body_02", Object.FindObjectOfType<GUIControllerWorkshop>().carStatus.carColorApplyConfiguration.meshbody[0].sharedMaterial.name);
        Assert.Equal("200", Label(Paint + "wdPayButton/lbPayButton"));
        Give(CurrencyType.HARD_CURRENCY, 200);
        Do("tap " + Paint + "wdPayButton");
        Assert.Equal(0, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(PurchaseStatus.Purchase, body.colorInfo.bodyColor.status);
        Do("tap " + Paint + "wdApplyButton");
        Assert.False(Shown("UIRootWorkshop/pnWorkshopCarpainting"));

        Do("tap Workshop3D/WindScreenSelector");
        Do("tap " + Paint + "wdColorPickerGrid/Swatch#2");
        Assert.Equal("window_02", body.colorInfo.windowColor.id);
        Do("key Escape");
        Assert.Equal(("workshop_part_windscreen", "200"), (Label("UIRootWorkshop/pnLostLastChanges/lbElementName"), Label("UIRootWorkshop/pnLostLastChanges/lbElementPrice")));
        Do("tap UIRootWorkshop/pnLostLastChanges/DiscardButton");
        Assert.Equal("window_01", body.colorInfo.windowColor.id);
        Assert.False(Shown("UIRootWorkshop/pnLostLastChanges"));

        GameSetup.NextStart();
        Do("wait 10");
        var colors = Car(1).carVisualsConfiguration.colorConfiguration.colorInfo;
        Assert.Equal(("body_02", "window_01", PurchaseStatus.Purchase), (colors.bodyColor.id, colors.windowColor.id, colors.bodyColor.status));
    }

    // Each top-bar section opens alone, back closes it; the gacha and missions badges.
    [Fact]
    public void TopBarOpensOneSectionAtATime()
    {
        Menu();
        var bar = GUIWdTopBar.instance;
        Do("tap " + Bar + "ShowSettingsButton");
        Assert.True(bar.pnSettings.gameObject.activeSelf);
        Do("tap " + Bar + "ShowGachaButton");
        Assert.False(bar.pnSettings.gameObject.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<GachaController>());
        Do("tap " + Bar + "ShowMissionsButton");
        Assert.Null(Object.FindObjectOfType<GachaController>());
        Assert.True(bar.pnMissions.gameObject.activeSelf);
        Do("tap " + Bar + "ShowChallengesButton");
        Assert.False(bar.pnMissions.gameObject.activeSelf);
        Assert.True(bar.pnChallengeMain.gameObject.activeSelf);
        Do("tap " + Bar + "OpenCreditStoreButton");
        Assert.False(bar.pnChallengeMain.gameObject.activeSelf);
        Assert.True(ManagerCreditStore.instance.pnInstantiate.activeSelf);
        Do("key Escape");
        Assert.False(ManagerCreditStore.instance.pnInstantiate.activeSelf);
        Do("tap " + Bar + "ShowChallengesButton");
        Do("tap " + Bar + "ShowChallengesButton");
        Assert.False(bar.pnChallengeMain.gameObject.activeSelf);

        Assert.False(bar.wdMissionsNotification.gameObject.activeSelf);
        Do("tap MissionsManager.TestUpdateMissionSlot DRIVEN_DISTANCE 1");
        Do("tap MissionRecorder.UpdateDriveDistanceMissions 5000");
        Assert.True(bar.wdMissionsNotification.gameObject.activeSelf);
        Assert.False(bar.wdGachaNotification.gameObject.activeSelf);
        AwayFor(14400);
        Assert.True(GUIWdTopBar.instance.wdGachaNotification.gameObject.activeSelf);
    }

    // A challenge that needs a locked car opens the car-needed window, which leads to the garage on that car.
    [Fact]
    public void CarNeededWindowLeadsToTheGarage()
    {
        Menu();
        Do("tap " + Bar + "ShowChallengesButton");
        var rows = GUIWdTopBar.instance.pnChallengeMain.challengesArray;
        var carOf = typeof(GUIWdChallengeMain).GetField("carId", BindingFlags.Instance | BindingFlags.NonPublic);
        var row = rows.First(r => (int)carOf.GetValue(r) > 0 && !Car((int)carOf.GetValue(r)).IsUnlock());
        int id = (int)carOf.GetValue(row);
        row.ChallengeSelected();
        Do("tap GUIWdChallengePanelInfo.Play");
        Assert.NotNull(Object.FindObjectOfType<GUIWdCarDeny>());
        Assert.Equal(5, Balance(CurrencyType.TICKET_CURRENCY));

        Do("tap GUIWdCarDeny.GoToGarage");
        Do("wait 0.1");
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
        Assert.Equal(id, Shown().ID);
        Assert.True(Shown(Locked + "Blueprint"));
        Assert.False(GUIWdTopBar.instance.pnChallengeMain.gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<GUIWdCarDeny>());
    }

    // The player-progress tabs show one grid each, its button pressed.
    [Fact]
    public void ProgressTabsShowOneGridEach()
    {
        Menu();
        Do("tap " + Bar + "btnPlayerProgress");
        var p = Object.FindObjectOfType<GUIWdProgress>();
        var grids = new[] { p.wdCarsGrid, p.wdDailyTask, p.wdExplorationGrid };
        var buttons = new[] { p.carsGridProgressButtonColor, p.dailyTaskProgressButtonColor, p.explorationProgressButtonColor };
        foreach (var (tab, n) in new[] { ("GUIWdProgress.ShowCarProgress", 0), ("GUIWdProgress.ShowDailyProgress", 1), ("GUIPnPlayerProgress.OpenExplorationProgress", 2) })
        {
            Do("tap " + tab);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i == n, grids[i].gameObject.activeSelf);
                Assert.Equal(i == n ? GUIUtils.instance.RojoPrincipal : GUIUtils.instance.Negro, buttons[i].spSquareBase.color);
            }
        }
    }

    // Driving off from the garage puts the selected car, with its level and colours, at the garage's spawn point in 2Game.
    [Fact]
    public void DrivingOffLoadsTheSelectedCar()
    {
        Menu(true);
        Give(CurrencyType.HARD_CURRENCY, 50);
        Give(CurrencyType.BLUE_PRINT_1, 3);
        Do("tap " + Pay);
        Do("tap " + Unlocked + "driveButton");
        Do("wait 3");
        Assert.True(SceneManager.GetSceneByName("2Game").isLoaded);
        var loader = ManagerCarLoader.instance;
        Assert.Equal((1, 1), (loader.selectedCarInfo.ID, GarageCarsManager.currentCarId));
        Assert.True(loader.selectedCarTransform.gameObject.activeInHierarchy);
        Assert.Equal(ManagerPOIInfo.instance.poisGarage.spawnPoint, loader.selectedCarTransform.position);
        var car = loader.selectedCarStatus;
        Assert.Equal((1, false), (car.carInfo.ID, car.dummy));
        Assert.Equal(0.25f, car.upgradeManager.upgradeValue);
        Assert.StartsWith("M_body_01", car.carColorApplyConfiguration.meshbody[0].sharedMaterial.name);
    }

    // Too little to pay: a locked car (blueprints, hard currency), an upgrade and a paint each open the not-enough window and change nothing.
    [Fact]
    public void TooLittleCurrencyChangesNothing()
    {
        Menu(true);
        Do("tap GarageCarsManager.ShowCarWithID 6");
        Do("tap " + Locked + "HardCurrency");
        Assert.True(NotEnough());
        Assert.False(Car(6).IsUnlock());
        Do("tap GarageCarsManager.ShowCarWithID 3");
        Give(CurrencyType.HARD_CURRENCY, 1000);
        Do("tap " + Locked + "Both");
        Assert.False(Car(3).IsUnlock());
        Assert.Equal(1000, Balance(CurrencyType.HARD_CURRENCY));
        Assert.NotNull(Object.FindObjectOfType<GUIWdNotifyCC>());

        Do("tap GarageCarsManager.ShowCarWithID 1");
        Do("tap " + Pay);
        Assert.Equal(1, Car(1).carProgress.level);
        Assert.Equal(1000, Balance(CurrencyType.HARD_CURRENCY));
    }
}
