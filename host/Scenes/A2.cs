// Area A2's scene parts: analytics, social, ads, pop-up, notification and tutorial managers and the credit store's video tile (0PreStart,
// kept alive), the main menu's banner, interstitial and notification toggle (1MainMenu), the HUD notification queue and trunk widget (2Game).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    [Builds("0PreStart")]
    static void A2Managers()
    {
        Root("ManagerAnalitycs", typeof(ManagerAnalitycs));
        Root("CampaignTracking", typeof(CampaignTracking));
        Root("ManagerSocial", typeof(ManagerSocial));
        Root("AdsPlayerManager", typeof(AdsPlayerManager));
        Root("ManagerAds", typeof(ManagerAds)).GetComponent<ManagerAds>().pnCustomAds = Prefab("pnCustomAds", typeof(GUIWdCustomAds)).GetComponent<GUIWdCustomAds>();
        Root("ManagerAdsChronometer", typeof(ManagerAdsChronometer));
        var popUps = Root("ManagerPopUps", typeof(ManagerPopUps)).GetComponent<ManagerPopUps>();
        popUps.pnTicketTimer = Prefab("pnTicketTimer", typeof(GUIWdTicketsTimer));
        popUps.pnCarDeny = Prefab("pnCarDeny", typeof(GUIWdCarDeny));
        var tuto = Root("ManagerTutorial", typeof(ManagerTutorial)).GetComponent<ManagerTutorial>();
        tuto.isTutorial = true;
        tuto.infoFirstTimeTrunkFullInGame = A2Step(tuto, "FirstTimeTrunkFullInGame", typeof(GUIPnTutoTrunkFilled));
        tuto.infoFirstTimeTrunkFullGarage = A2Step(tuto, "FirstTimeTrunkFullGarage", typeof(GUIWdTutorialInfoMessage));
        tuto.infoFirstTimeCarUpgradeable = A2Step(tuto, "FirstTimeCarUpgradeable", typeof(GUIWdTutoUpgrade));
        tuto.info2GameMessage = A2Step(tuto, "2GameMessage", typeof(GUIPnTutoIngame));
    }

    // The credit store's rewarded-video tile: the gold it gives, and the watch button shown only while a video may be watched (limited per cool-down).
    [Builds("0PreStart", Order = 50)]
    static void A2CreditStoreVideo()
    {
        var store = UnityEngine.Object.FindObjectOfType<ManagerCreditStore>().pnCreditStore.GetComponent<GUIWdCreditStoreController>();
        var tile = store.wdVideoReward.gameObject;
        FillChildren(tile.AddComponent<GUIWdCreditStoreVideoRewards>(), tile.transform);
        var video = tile.AddComponent<GUIWdVideoRewardButton>();
        FillChildren(video, tile.transform);
        video.needLimit = true;
        video.lbNoVideoReason.gameObject.AddComponent<TweenColor>();
        var watch = EngineLoop.NewPrefab("btnWatch");
        watch.transform.SetParent(video.wdClaimOn.transform, false);
        watch.AddComponent<UIButton>().onClick.Add(new EventDelegate(store, "GiveCreditsByAds"));
    }

    // The reminder scheduler starts after the cars, bundles and missions it reads at Start have loaded theirs (its elements exist from the start).
    [Builds("0PreStart", Order = 50)]
    static void A2Notifications()
    {
        Root("LocalNotificationsManager", typeof(LocalNotificationsManager));
        Root("PushNotificationsManager", typeof(PushNotificationsManager));
    }

    // The menu screen shows the banner and paces interstitials; the settings panel (top bar) holds the notifications toggle with its confirm panel.
    [Builds("1MainMenu", Order = 50)]
    static void A2MainMenu()
    {
        foreach (var menu in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIControllerMainMenu>()).Where(m => m.Menu != null))
        {
            menu.Menu.AddComponent<GUIWdLoadBanner>();
            menu.Menu.AddComponent<GUIWdLoadInterstitial>();
        }
        foreach (var bar in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIWdTopBar>()).Where(b => b.pnSettings != null))
        {
            var n = Add<GUIWdEnableNotificationButton>(bar.pnSettings.gameObject, "wdNotifications");
            Tap(n, n, "NotificationClick");
            n.pnDisableNotifications = Add<UIPanel>(n.gameObject, "pnDisableNotifications", false);
            var pn = n.pnDisableNotifications.gameObject;
            var confirm = Add<UIButton>(pn, "ConfirmButton");
            confirm.onClick.Add(new EventDelegate(n, "DisableNotifications"));
            // Confirm and Cancel each close the panel.
            foreach (var b in new[] { confirm, Add<UIButton>(pn, "CancelButton") }) b.onClick.Add(new EventDelegate(() => NGUITools.SetActive(pn, false)));
        }
    }

    // The in-game HUD notification queue lives with the HUD that subscribes to it; the HUD's trunk widget holds the trunk-claim pop-up.
    [Builds("2Game")]
    static void A2Game()
    {
        Root("GameNotificationManager", typeof(GameNotificationManager));
        var hud = UnityEngine.Object.FindObjectOfType<GUIWdHUD>().gameObject;
        var trunk = Add<GUIWdCarTrunkGame>(hud, "wdCarTrunkGame");
        trunk.trungGamePopUp = Add<UIPanel>(trunk.gameObject, "trungGamePopUp", false);
    }

    static TutorialStepInfoMessage A2Step(ManagerTutorial tuto, string id, Type panel)
    {
        var step = Add<TutorialStepInfoMessage>(tuto.gameObject, id);
        step.id = id;
        step.pnInfoMessage = Prefab("pn" + id, panel);
        return step;
    }
}
