// Area A2's jobs from the player's start: analytics, sign-in, local and in-game notifications, ads, tutorial, pop-ups, campaign attribution.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

public class A2Tests
{
    static string Do(string c) => GameSetup.Do(c);
    static T Live<T>() where T : Object => Object.FindObjectOfType<T>();

    static int Balance(CurrencyType c) => ManagerBilling.instance.GetBalance(c);

    // Each event goes to both back ends; the session counters are saved and read back by the next start.
    [Fact]
    public void AnalyticsEventsReachBothBackEndsAndSessionCountersSurvive()
    {
        GameSetup.Menu();
        var data = ManagerAnalitycs.instance.managerData;
        Assert.Equal(0, data.sessionNumber);
        string store = Do("tap GUIWdTopBar.OpenCreditStore");
        Assert.Contains("GameAnalytics: iap_store_access:TOP_BAR = 1", store);
        Assert.Contains("Amplitude: iap_store_access {access_attribution=TOP_BAR}", store);
        Do("wait 1");
        string video = Do("tap UIRoot/Camera/pnCreditStore/wdVideoReward/wdClaimOn/btnWatch");
        Assert.Contains(":CREDIT_STORE:", video);
        Assert.Contains("Amplitude: incentivized_video_played {video_location=CREDIT_STORE", video);
        UnityPurchasing.TestPays = true;
        string paid;
        try { paid = Do("tap GUIWdCreditStoreButton.Buy"); } finally { UnityPurchasing.TestPays = false; }
        Assert.Contains("Amplitude: IAP_purchase {id_item=", paid);
        Assert.Contains("GameAnalytics: dimension03 = [0,5]", paid); // 1.99 spent in all
        Do("wait 20");
        string quit = Do("quit");
        Assert.Contains("GameAnalytics: close_app:", quit);
        Assert.Contains("Amplitude: close_app {session_length=", quit);

        GameSetup.NextStart();
        Do("wait 10");
        data = ManagerAnalitycs.instance.managerData;
        Assert.Equal(1, data.sessionNumber);
        Assert.Equal(1, data.dailySessionNumber);
        Assert.True(data.gameplayTime > 20);
        Assert.Equal(0f, data.sessionTime, 1);
    }

    // The native plugin's message (UnitySendMessage) with a source sets the attribution in both back ends; none without a source.
    [Fact]
    public void CampaignAttributionSourceReachesAnalytics()
    {
        GameSetup.Menu();
        string sent = Do("message CampaignTracking campaignTrackingRequestCallbackInternal {\"source\":\"facebook\", \"medium\":\"cpc\"}");
        Assert.Contains("GameAnalytics: dimension02 = facebook", sent);
        Assert.Contains("Amplitude: user Atributtion=facebook", sent);
        Assert.DoesNotContain("Atributtion", Do("message CampaignTracking campaignTrackingRequestCallbackInternal {\"medium\":\"cpc\"}"));
    }

    // Signed in as GAME_PLAYER_ID at the first-run screen: the account is linked, a score reaches the leaderboard, its board opens.
    [Fact]
    public void SignInLinksThePlayerAndReportsScores()
    {
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "player7");
        try
        {
            GameSetup.Menu();
            Assert.True(ManagerSocial.instance.IsPlayerLoged());
            Assert.Equal("player7", ManagerPlayerPrefs.instance.prefsData.idGooglePlay);
            Assert.Contains("ReportScore leaderboard1 60 -> True", Do("tap ManagerSocial.ReportScoreToLeaderboard1"));
            string board = File.ReadAllText(Path.Combine(Application.persistentDataPath, "GooglePlayGames", "player7", "leaderboards.json"));
            Assert.Contains("\"leaderboard1\":60", board);
            Assert.Contains("ShowLeaderboardUI", Do("tap GUIWdTopBar.ShowLeaderBoards"));
            Assert.Contains("ShowAchievementsUI", Do("tap ManagerSocial.ShowAchievementsUI"));
        }
        finally { Environment.SetEnvironmentVariable("GAME_PLAYER_ID", null); }
    }

    // Sign-in that fails: the login-cancelled window, no automatic prompt on the next start; its button signs in by hand.
    [Fact]
    public void FailedSignInIsNotAskedAgainButCanBeDoneByHand()
    {
        GameSetup.FirstStart();
        Do("wait 10");
        Assert.False(ManagerSocial.instance.IsPlayerLoged());
        Assert.NotNull(Live<GUIWdLoginCanceled>());
        Assert.True(ManagerSocial.instance.userCanceledLogin);
        Do("tap GUIWdLoginCanceled.ContinueAnyway");
        Do("tap SceneLoadingTutorialController.CloseWindow");
        Assert.Contains("ReportScore leaderboard1 60 -> False", Do("tap ManagerSocial.ReportScoreToLeaderboard1"));

        GameSetup.NextStart();
        string start = Do("wait 10");
        Assert.DoesNotContain("Authenticate", start);
        Assert.False(ManagerSocial.instance.IsPlayerLoged());
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "player8");
        try { Do("tap GUIWdTopBar.ShowSettings"); Do("tap GUIWdPlayerSettingsLeaderboards.ShowLedearBoards"); }
        finally { Environment.SetEnvironmentVariable("GAME_PLAYER_ID", null); }
        Assert.True(ManagerSocial.instance.IsPlayerLoged());
        Assert.False(ManagerSocial.instance.userCanceledLogin);
        Assert.Equal("player8", ManagerPlayerPrefs.instance.prefsData.idGooglePlay);
    }

    // Notifications on in the settings: on pause each timer's reminder is scheduled from its time left, on resume cleared; turned off: none, and no push.
    [Fact]
    public void RemindersScheduledOnPauseOnlyWhenNotificationsAreOn()
    {
        GameSetup.Menu();
        Do("pause"); // off by default
        Assert.Empty(NativeToolkit.Scheduled);
        Do("tap GUIWdTopBar.ShowSettings");
        var toggle = Live<GUIWdEnableNotificationButton>();
        Assert.False(toggle.wdToggleOn.gameObject.activeSelf);
        Do("tap GUIWdEnableNotificationButton.NotificationClick");
        Assert.True(toggle.wdToggleOn.gameObject.activeSelf);
        Assert.True(OneSignal.Subscribed);
        ManagerBilling.instance.Buy(() => { }, new Price(1, CurrencyType.TICKET_CURRENCY)); // a challenge's ticket
        Do("wait 60");
        Do("pause");
        var s = NativeToolkit.Scheduled;
        Assert.Equal(new[] { 1, 2, 4, 5, 12 }, s.Keys.OrderBy(k => k).ToArray()); // roulette, gacha, tickets, starter pack, 5 days away
        Assert.Equal(("local_notifications_free_spin_title", 3), (s[1].title, s[1].delayInMinutes)); // 300 s to the first spin, 70 s gone
        Assert.Equal((int)ManagerGacha.instance.chronoController.data.timeLeft / 60, s[2].delayInMinutes);
        Assert.Equal((int)ManagerTickets.instance.TimeToCompleteAllTickets() / 60, s[4].delayInMinutes); // all 5 again in ~19 min
        Assert.Equal((int)(Live<IAPChronometer>().chronoController.data.timeLeft - 14400) / 60, s[5].delayInMinutes); // 4 h before the starter pack ends
        Assert.Equal(7200, s[12].delayInMinutes);
        Do("resume");
        Assert.Empty(NativeToolkit.Scheduled); // back in the game: none of them fires while it is played
        Do("pause");

        Do("tap GUIWdEnableNotificationButton.NotificationClick"); // asks first
        Assert.True(toggle.pnDisableNotifications.gameObject.activeSelf);
        Do("tap " + Player.PathOf(toggle.pnDisableNotifications.transform) + "/ConfirmButton");
        Assert.Equal((false, false), (ManagerPlayerSettigns.instance.enabledNotifications, toggle.pnDisableNotifications.gameObject.activeSelf)); // off, and the panel closed
        Assert.False(OneSignal.Subscribed);
        Assert.Empty(NativeToolkit.Scheduled);
        Do("pause");
        Assert.Empty(NativeToolkit.Scheduled);
    }

    // The player quits and comes back after that many seconds (the game's clock, saved each tick, set back).
    static string AwayFor(double seconds)
    {
        ManagerPlayerPrefs.instance.SetString(Application.bundleIdentifier + "_ManagerTime", DateTime.UtcNow.AddSeconds(-seconds).ToString());
        GameSetup.NextStart();
        return Do("wait 10");
    }

    static void Drive()
    {
        Do("tap GUIControllerMainMenu.GoToGame");
        Do("wait 3");
        Do("tap GUIPnTutoIngame.Complete");
    }

    // The HUD's top message in turn (null while none shows) and for how many half seconds, over that many seconds.
    static (string text, int halves)[] TopMessages(float seconds)
    {
        var hud = Live<GUIWdHUD>();
        var seen = new System.Collections.Generic.List<(string text, int halves)>();
        for (float t = 0; t < seconds; t += 0.5f)
        {
            string m = hud.wdTopNotification.gameObject.activeInHierarchy ? hud.lbTopNotification.text : null;
            if (seen.Count > 0 && seen[^1].text == m) seen[^1] = (m, seen[^1].halves + 1);
            else seen.Add((m, 1));
            Do("wait 0.5");
        }
        return seen.ToArray();
    }

    // In 2Game, two gas-station repairs and the free spin come on the HUD one after another (3 s each); later a refilled ticket.
    [Fact]
    public void InGameMessagesQueueOnTheHud()
    {
        GameSetup.Menu();
        AwayFor(270); // the first free spin is ~20 s away
        Drive();
        Assert.False(ManagerRoulette.instance.isRouletteAvailable);
        Do("enter GasStations/GasStation_1");
        Do("enter GasStations/GasStation_2");
        var shown = TopMessages(30);
        Assert.Equal(("ingame_message_car_repaired", 12), shown[0]); // both repairs, one after the other
        Assert.Contains(shown, m => m.text == "spinwheel_free_spin_available" && m.halves is 6 or 7); // 3 s, sampled every half second

        ManagerBilling.instance.Buy(() => { }, new Price(1, CurrencyType.TICKET_CURRENCY)); // a challenge's ticket
        Do("wait 1");
        AwayFor(ManagerTickets.instance.chronoTickets.data.timeLeft - 25); // its refill is due in ~12 s of play
        Drive();
        Assert.Equal(4, Balance(CurrencyType.TICKET_CURRENCY));
        shown = TopMessages(25);
        Assert.Equal(5, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.Contains(shown, m => m.text == "ingame_message_ticket" && m.halves is 6 or 7);
    }

    // The menu shows the banner and the garage hides it; an interstitial once the first wait is over, then not again until the
    // next interval; the credit store's video gives its gold up to the limit per cool-down, which the cool-down resets.
    [Fact]
    public void BannerInterstitialPacingAndRewardedVideoLimit()
    {
        GameSetup.Menu();
        Assert.True(HeyzapController.isBannerShown);
        Do("tap GUIControllerMainMenu.GoToGarage");
        Assert.False(HeyzapController.isBannerShown);
        Assert.DoesNotContain("Interstitial", Do("tap GUIControllerMainMenu.GoToMainMenu") + Do("wait 1")); // before time_first_ad (120 s)
        Assert.True(HeyzapController.isBannerShown);

        string back = AwayFor(125); // the menu comes back: the interstitial
        var ad = (ADS_TYPE_CONTROLLER)ManagerAds.instance.currentsAdsView; // 70 % the network's, 30 % the in-house pop-up
        Assert.True(ad == ADS_TYPE_CONTROLLER.INTERSTICIAL_HEYZAP ? back.Contains("Interstitial shown") : Live<GUIWdCustomAds>() != null);
        Do("tap GUIWdCustomAds.Close");
        Do("tap GUIControllerMainMenu.GoToGarage");
        Assert.DoesNotContain("Interstitial", Do("tap GUIControllerMainMenu.GoToMainMenu") + Do("wait 1"));
        Assert.Null(Live<GUIWdCustomAds>());

        Do("tap GUIWdTopBar.OpenCreditStore");
        Do("wait 1");
        var video = Live<GUIWdVideoRewardButton>();
        Assert.Equal("5", Live<GUIWdCreditStoreVideoRewards>().lbCoins.text);
        const string Watch = "tap UIRoot/Camera/pnCreditStore/wdVideoReward/wdClaimOn/btnWatch";
        for (int i = 0; i < 5; i++) { Assert.Contains("Rewarded video watched", Do(Watch)); Do("wait 1"); }
        Assert.Equal(25, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(video.wdClaimOn.gameObject.activeSelf); // max_amount_video_reward 5
        Assert.True(video.wdClainOf.gameObject.activeSelf);
        Assert.Equal("F", video.lbNoVideoReason.text);
        Assert.Contains("no active object", Do(Watch));
        Assert.Equal(25, Balance(CurrencyType.HARD_CURRENCY));

        AwayFor(3600); // video_reward_cooldown
        Do("tap GUIWdTopBar.OpenCreditStore");
        Do("wait 1");
        Assert.True(Live<GUIWdVideoRewardButton>().wdClaimOn.gameObject.activeSelf);
        Assert.Contains("Rewarded video watched", Do(Watch));
        Assert.Equal(30, Balance(CurrencyType.HARD_CURRENCY));
    }

    // Each tutorial window shows once when its condition holds, its buttons complete or close it, and done steps stay done.
    [Fact]
    public void TutorialStepsShowOnceAndStayDone()
    {
        GameSetup.Menu();
        var tuto = ManagerTutorial.instance;
        Do("tap GUIControllerMainMenu.GoToGame");
        Do("wait 3");
        Assert.NotNull(Live<GUIPnTutoIngame>()); // the first message in 2Game pauses it
        Assert.Equal(0, Time.timeScale);
        Do("tap GUIPnTutoIngame.Complete");
        Do("wait 0.1");
        Assert.Null(Live<GUIPnTutoIngame>());
        Assert.Equal(1, Time.timeScale);
        var car = ManagerCarLoader.instance.selectedCarInfo;
        car.carTrunkChronometer.PickItem(30); // bull's-eyes fill the trunk
        Do("wait 0.1");
        Assert.Equal("30/30", Live<GUIPnTutoTrunkFilled>().lbAmount.text);
        Do("tap GUIPnTutoTrunkFilled.TutoClaimTrunkButton");
        Assert.True(Live<GUIWdCarTrunkGame>().trungGamePopUp.gameObject.activeSelf);
        Assert.True(tuto.info2GameMessage.isComplete && tuto.infoFirstTimeTrunkFullInGame.isComplete);
        Do("wait 1"); // the trunk is saved on the clock's tick

        GameSetup.NextStart();
        Do("wait 10");
        tuto = ManagerTutorial.instance;
        Do("tap GUIControllerMainMenu.GoToGarage"); // the full trunk, in the garage
        Do("wait 0.5");
        Assert.Same(tuto.infoFirstTimeTrunkFullGarage, Live<GUIWdTutorialInfoMessage>().step);
        Do("tap GUIWdTutorialInfoMessage.Complete");
        Do("wait 0.1");
        Assert.Null(Live<GUIWdTutorialInfoMessage>());
        ManagerBilling.instance.Give(new Price(50, CurrencyType.HARD_CURRENCY)); // a challenge's prizes: the upgrade is affordable
        Assert.Null(Live<GUIWdTutoUpgrade>());
        ManagerBilling.instance.Give(new Price(3, CurrencyType.BLUE_PRINT_1));
        Assert.NotNull(Live<GUIWdTutoUpgrade>());
        string up = Do("tap GUIWdTutoUpgrade.Upgrade");
        Assert.Contains("GameAnalytics: upgrade_purchased:1:2:", up);
        Assert.Contains("Amplitude: upgrade_purchased {", up);
        Assert.Equal(2, ManagerCarLoader.instance.selectedCarInfo.carProgress.level);
        Assert.Equal(0, Balance(CurrencyType.HARD_CURRENCY));
        Do("wait 0.1");
        Assert.Null(Live<GUIWdTutoUpgrade>());

        GameSetup.NextStart();
        Do("wait 10");
        Do("tap GUIControllerMainMenu.GoToGarage");
        Do("wait 0.5");
        ManagerBilling.instance.Give(new Price(100, CurrencyType.HARD_CURRENCY));
        ManagerBilling.instance.Give(new Price(4, CurrencyType.BLUE_PRINT_1));
        Assert.Null(Live<GUIWdTutorialInfoMessage>());
        Assert.Null(Live<GUIWdTutoUpgrade>());
        Drive();
        Assert.Null(Live<GUIPnTutoIngame>());
        ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer.PickItem(1);
        Do("wait 0.1");
        Assert.Null(Live<GUIPnTutoTrunkFilled>());
    }

    // The car-needed window for a board challenge that asks for a locked car, with its icon; the ticket-timer window after a refill.
    [Fact]
    public void CarNeededAndTicketTimerWindowsOpenWithTheirData()
    {
        GameSetup.Menu();
        Do("tap GUIWdTopBar.ShowChallenges");
        var board = Live<GUIPnChallengeMain>();
        var info = board.guiWdChallengePanelInfo;
        _ = board.challengesArray.First(r => { Do("tap " + Player.PathOf(r.transform)); return info.spCar.gameObject.activeSelf && info.spCar.spriteName != "CarIconAlpha_1"; });
        string icon = info.spCar.spriteName;
        Do("tap GUIWdChallengePanelInfo.Play");
        var deny = Live<GUIWdCarDeny>();
        Assert.Equal(icon, deny.spCarIcon.spriteName);
        Assert.Equal(5, Balance(CurrencyType.TICKET_CURRENCY)); // nothing charged
        Do("key Escape");
        Do("wait 0.1");
        Assert.Null(Live<GUIWdCarDeny>());

        UnityPurchasing.TestPays = true;
        try { Do("tap GUIPnChallengeMain.RefillTickets"); } finally { UnityPurchasing.TestPays = false; }
        var timer = Live<GUIWdTicketsTimer>();
        Do("wait 0.1");
        Assert.Equal(("5/5", "1.99 USD", "00:00"), (timer.lbTicketsAmount.text, timer.lbTicketsPrice.text, timer.lbCrono.text));
        Assert.True(timer.wdTicketsPurchased.gameObject.activeSelf);
    }
}
