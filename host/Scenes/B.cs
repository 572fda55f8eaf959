// Area B's scene parts: the economy tables, the store, currency, ticket, roulette, gacha, offer and bundle managers (0PreStart), and the main menu's counters.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    // The economy tables first: every other manager reads its DAOs from Start.
    [Builds("0PreStart", Order = -100)]
    static void BEconomy() =>
        typeof(EconomyManager).GetField("economyJSONString", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(Root("EconomyManager", typeof(EconomyManager)).GetComponent<EconomyManager>(), Data("economy.json"));

    [Builds("0PreStart")]
    static void BManagers()
    {
        var billing = Root("ManagerBilling", typeof(ManagerBilling)).GetComponent<ManagerBilling>();
        billing.pnNotifyHC = BPrefab("pnNotifyHC", typeof(GUIWdNotifyHC));
        billing.pnNotifyCC = BPrefab("pnNotifyCC", typeof(GUIWdNotifyCC));
        billing.pnPurchaseFinish = BPrefab("pnPurchaseFinish", typeof(GUIWdPurchaseFinishController));
        billing.pnPurchaseFailed = BPrefab("pnPurchaseFailed", typeof(GUIWdPurchaseFinishController));
        billing.pnPurchaseFailed.GetComponent<GUIWdPurchaseFinishController>().wrong = true;
        var store = BPrefab("pnCreditStore", typeof(GUIWdCreditStoreController));
        for (var cs = CreditStore.MINI_PACK; cs <= CreditStore.DEFINITIVE_PACK; cs++)
        {
            var b = EngineLoop.NewPrefab("btn" + cs);
            b.transform.SetParent(store.transform, false);
            ((GUIWdCreditStoreButton)BFill(b, typeof(GUIWdCreditStoreButton))).creditStore = cs;
        }
        Root("ManagerCreditStore", typeof(ManagerCreditStore)).GetComponent<ManagerCreditStore>().pnCreditStore = store;
        Root("ManagerTickets", typeof(ManagerTickets));
        var roulette = Root("ManagerRoulette", typeof(ManagerRoulette)).GetComponent<ManagerRoulette>();
        roulette.minutesFirstTime = 5;
        roulette.pnRoulette = BPrefab("pnRoulette", typeof(GUIWdRoulette));
        roulette.pnRoulette.GetComponent<GUIWdRoulette>().scrollView.gameObject.AddComponent<AutoScroll>();
        var wheel = roulette.pnRoulette.GetComponent<GUIWdRoulette>().ruleta;
        wheel.speedSmooth = 0.5f; // tiles a second; the tiles are 100 wide, five of them centred on the wheel's centre mark
        wheel.prefab = BPrefab("RoulettePrize", typeof(GUIWdRouletteInfo));
        var tile = wheel.prefab.GetComponent<GUIWdRouletteInfo>();
        (tile.separationMarginRight.transform.localPosition, tile.separationMarginLeft.transform.localPosition) = (new Vector3(100, 0, 0), new Vector3(-100, 0, 0));
        wheel.positions = new GameObject[5];
        for (int i = 0; i < 5; i++) { wheel.positions[i] = EngineLoop.NewPrefab("position" + i); wheel.positions[i].transform.SetParent(wheel.transform, false); wheel.positions[i].transform.localPosition = new Vector3(100 * (i - 2), 0, 0); }
        var gacha = Root("ManagerGacha", typeof(ManagerGacha)).GetComponent<ManagerGacha>();
        gacha.minutesFirstTime = 5;
        gacha.pnGacha = BPrefab("pnGacha", typeof(GachaController));
        var gc = gacha.pnGacha.GetComponent<GachaController>();
        gc.timeRewardShow = 1; gc.timeAutoShow = 1;
        gc.prefabGachaReward = BPrefab("GachaReward", typeof(GUIWdGachaItem));
        gc.prefabGachaReward.AddComponent<BoxCollider2D>();
        var card = gc.prefabGachaReward.GetComponent<GUIWdGachaItem>();
        card.tweenRotationDown.onFinished.Add(new EventDelegate(card, "OpenAfterRotate"));
        foreach (var w in new[] { gc.wdGachaMain, gc.wdGachaRewards, gc.wdBoxAnimation, gc.boxAnimation.spFlare }) w.gameObject.AddComponent<TweenAlpha>();
        gc.boxAnimation.gameObject.AddComponent<UISprite>();
        (gc.boxAnimation.tapaSprites, gc.boxAnimation.duration, gc.boxAnimation.delayStart, gc.boxAnimation.delayFinish) = (8, 1, 0.5f, 0.5f); // the lid's frames and timing
        foreach (string limit in new[] { "LimitLeft", "LimitRight" })
        {
            var l = EngineLoop.NewPrefab(limit);
            l.transform.SetParent(gacha.pnGacha.transform, false);
            l.AddComponent<BoxCollider2D>().isTrigger = true;
        }
        gacha.pnGachaAvailable = EngineLoop.NewPrefab("pnGachaAvailable");
        var offer = Root("ManagerOffer", typeof(ManagerOffer)).GetComponent<ManagerOffer>();
        foreach (var o in offer.ofertas) (o.time, o.cash) = (86400, new[] { new Price(100 * (int)o.creditStore - 500, CurrencyType.HARD_CURRENCY) });
        (offer.ofertaInicial.time, offer.ofertaInicial.cash, offer.ofertaRecomenda.time) = (86400, new[] { new Price(150, CurrencyType.HARD_CURRENCY) }, 86400);
        Root("ManagerBundle", typeof(ManagerBundle));
        Root("IAPChronometer", typeof(IAPChronometer));
        Root("ManagerThimblerig", typeof(ManagerThimblerig)).GetComponent<ManagerThimblerig>().pnThimblerig = D1Thimblerig();
    }

    // The main menu's currency counters, offer panel, daily-roulette button and player-progress panel, in the top bar (or the UI root) that area C builds; UIRootController on that root.
    [Builds("1MainMenu", Order = 10)]
    static void BMainMenu()
    {
        var root = SceneManager.GetSceneByName("1MainMenu").GetRootGameObjects().Select(r => r.GetComponent<UIRoot>()).FirstOrDefault(r => r != null);
        if (root.GetComponent<UIRootController>() == null) root.gameObject.AddComponent<UIRootController>();
        // _lastUIRoot is the root it hides (the persistent one), else the wiring would give it a UIRoot of its own.
        root.GetComponent<UIRootController>()._lastUIRoot = UnityEngine.Object.FindObjectsOfType<UIRoot>().FirstOrDefault(r => r != root);
        var bar = (Component)root.GetComponentInChildren<GUIWdTopBar>(true) ?? root;
        Add<GUIWdCurrency>(bar, "wdHardCurrency").guiAudioClip = GUIAudioClip.None;
        var tickets = Add<GUIWdCurrency>(bar, "wdTickets");
        tickets.currencyType = CurrencyType.TICKET_CURRENCY;
        tickets.guiAudioClip = GUIAudioClip.None;
        // The offer panel opens its pop-up on a tap; the pop-up's buy button, and the bundle's parts under the bundle view.
        var offerPanel = Add<GUIPnOffer>(bar, "pnOffer");
        Tap(offerPanel, offerPanel, "ShowPopUp");
        offerPanel.pnPopUpCurrentOffert = BPrefab("pnPopUpCurrentOffert", typeof(GUIPnPopUpOffer));
        var popUp = offerPanel.pnPopUpCurrentOffert.GetComponent<GUIPnPopUpOffer>();
        foreach (Component c in new Component[] { popUp.spBluePrint, popUp.lbBluePrintAmount, popUp.lbSoftAmount, popUp.lbDiscount }) c.transform.SetParent(popUp.wdBundle.transform, false);
        popUp.spOffer.transform.SetParent(popUp.wdOffer.transform, false);
        var buy = EngineLoop.NewPrefab("btnBuy");
        buy.transform.SetParent(popUp.transform, false);
        buy.AddComponent<UIButton>().onClick.Add(new EventDelegate(popUp, "Buy"));
        Add<DailyRewardsButton>(bar, "DailyRewardsButton");
        // The player-progress panel (its tabs are wired after the build) and the top-bar button that shows it.
        var progress = Add<GUIPnPlayerProgress>(bar, "pnPlayerProgress", false);
        Add<UIButton>(bar, "btnPlayerProgress").onClick.Add(new EventDelegate(() => NGUITools.SetActive(progress.gameObject, true)));
        // The panel's three tab buttons (cars, daily tasks, exploration) on its progress window.
        foreach (var (name, tab) in new (string, Action<GUIWdProgress>)[] { ("btnCarProgress", w => w.ShowCarProgress()), ("btnDailyProgress", w => w.ShowDailyProgress()), ("btnExplorationProgress", w => w.ShowExplorationProgress()) })
        {
            Add<UIButton>(progress, name).onClick.Add(new EventDelegate(() => tab(progress.guiWdProgress)));
        }
    }

    // A prefab holding one component, its reference fields filled with child objects as a scene file would.
    static GameObject BPrefab(string name, Type type)
    {
        var p = EngineLoop.NewPrefab(name);
        BFill(p, type);
        return p;
    }

    // Adds the component and fills each null GameObject / component field with a prefab child (an ancestor's when it holds the type; singletons stay live).
    static Component BFill(GameObject go, Type type)
    {
        var c = go.AddComponent(type);
        for (Type t = type; t != null && t.Assembly == type.Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) as UnityEngine.Object != null) continue;
                if (ft != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || Wiring.IsSingleton(ft))) continue;
                if (ft.Assembly == type.Assembly && Array.Exists(t.GetFields(BindingFlags.Instance | BindingFlags.Public), a => a.FieldType == ft.MakeArrayType())) continue; // a runtime pointer into a filled list
                Component held = null;
                for (Transform a = go.transform; a != null && held == null && ft != typeof(GameObject); a = a.parent) held = a.GetComponent(ft);
                if (held != null) { f.SetValue(c, held); continue; }
                var child = EngineLoop.NewPrefab(f.Name);
                child.transform.SetParent(go.transform, false);
                f.SetValue(c, ft == typeof(GameObject) ? (UnityEngine.Object)child : ft == typeof(Transform) ? child.transform : ft.Assembly == type.Assembly ? BFill(child, ft) : child.AddComponent(ft));
            }
        return c;
    }
}
