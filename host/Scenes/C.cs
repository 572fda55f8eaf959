// Area C's scene parts: the cars, their loader, the paint catalogue and car trials (0PreStart, kept alive), and the main menu with the garage and the top bar (1MainMenu).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // 12 cars, ids 1..12 (CurrencyType.BLUE_PRINT_n is car n; src/Data/economy.json has their prices, 5 upgrade and trunk levels each).
    [Builds("0PreStart")]
    static void CManagers()
    {
        // The paint catalogue; the tones wait under an inactive holder until EconomyManager has started (CTones), as ColorToneInfo.OnEnable reads its DAO.
        var workshop = Root("ManagerWorkshop", typeof(ManagerWorkshop)).GetComponent<ManagerWorkshop>();
        var tones = Child(workshop.gameObject, "Tones", false);
        workshop.bodyRange.tone = new[] { CTone(tones, "tone_basic", "body_01", "body_02", "body_03"), CTone(tones, "tone_metal", "body_04", "body_05") };
        workshop.WindScreenRange.tone = new[] { CTone(tones, "tone_glass", "window_01", "window_02") };
        workshop.WheelCoverRange.tone = new[] { CTone(tones, "tone_rims", "rims_01", "rims_02") };

        var info = Root("ManagerCarInfo", typeof(ManagerCarInfo), typeof(ManagerCarInfoTrunkChronometer)).GetComponent<ManagerCarInfo>();
        for (int id = 1; id <= 12; id++)
        {
            var go = Child(info.gameObject, "Car" + id, true);
            var ci = go.AddComponent<CarInfo>();
            (ci.ID, ci.IR) = (id, 100 * id);
            ci.carProgress = go.AddComponent<CarProgressController>();
            ci.carTrunkChronometer = go.AddComponent<CarTrunkChronometer>();
            ci.carVisualsConfiguration = go.AddComponent<CarVisualConfiguration>();
            var colors = ci.carVisualsConfiguration.colorConfiguration = go.AddComponent<CarColorConfiguration>();
            colors.carID = id;
            colors.defaultColors = new CarColorsInfo(workshop.bodyRange.tone[0].background[0], workshop.WindScreenRange.tone[0].background[0], workshop.WheelCoverRange.tone[0].background[0]);
            ci.dummyCar = CCarPrefab(ci, "Dummy" + id, true);
            ci.carPrefab = CCarPrefab(ci, "Car" + id, false);
            info.cars.Add(ci);
        }
        info.tutorialCarInfo = info.cars[0];
        Root("ManagerCarLoader", typeof(ManagerCarLoader));
        Root("ManagerCarTrials", typeof(ManagerCarTrials));
        Root("ManagerCarDiscountOffer", typeof(ManagerCarDiscountOffer));
    }

    // 0Start comes after 0PreStart's Start, so EconomyManager's DAOs are ready: the paint tones wake and load their prices.
    [Builds("0Start")]
    static void CTones() => UnityEngine.Object.FindObjectOfType<ManagerWorkshop>().transform.Find("Tones").gameObject.SetActive(true);

    static ColorToneInfo CTone(GameObject parent, string name, params string[] ids)
    {
        var tone = Add<ColorToneInfo>(parent, name);
        tone.nameTone = "workshop_" + name;
        tone.background = ids.Select(id =>
        {
            var c = Add<ColorInfo>(tone.gameObject, id);
            c.id = id;
            c.material.materialHigh = new Material((Shader)null) { name = (id.StartsWith("window") ? "M_Glass_" : "M_") + id };
            return c;
        }).ToArray();
        return tone;
    }

    // The showroom dummy (CarDummyInfo on the root, CarStatus on a child, its painted meshes, no handling) or the driven car (CarStatus and its vehicle on the root; E2 adds the driving rig).
    static GameObject CCarPrefab(CarInfo ci, string name, bool dummy)
    {
        var root = EngineLoop.NewPrefab(name);
        var car = dummy ? Child(root, "Car", true) : root;
        var status = car.AddComponent<CarStatus>();
        (status.carID, status.carInfo, status.dummy) = (ci.ID, ci, dummy);
        status.carColorApplyConfiguration = car.AddComponent<CarColorApplyConfiguration>();
        status.carColorApplyConfiguration.isDummy = dummy;
        if (dummy)
        {
            (status.carColorApplyConfiguration.meshbody, status.carColorApplyConfiguration.window, status.carColorApplyConfiguration.rims) =
                (new Renderer[] { Add<MeshRenderer>(car, "Body") }, new Renderer[] { Add<MeshRenderer>(car, "Window") }, new Renderer[] { Add<MeshRenderer>(car, "Rims") });
            root.AddComponent<CarDummyInfo>().dummyCarStatus = status;
            CUnused(status);
            return root;
        }
        status.upgradeManager = car.AddComponent<UpgradeManagerSimple>();
        status.carRigidbody = status.upgradeManager.rb = car.AddComponent<Rigidbody>();
        status.vehicleParentReference = status.upgradeManager.vp = car.AddComponent<VehicleParent>();
        status.mobileImputGet = car.AddComponent<MobileInputGet>();
        return root;
    }

    // The main menu: the UI root with its Menu, Garage and PersistentElements (top bar), and the 3D garage with one dummy per car.
    [Builds("1MainMenu")]
    static void CMainMenu()
    {
        var garage3D = Root("Garage3D", typeof(GarageCarsManager), typeof(GarageCameraBehaviour));
        var cars = garage3D.GetComponent<GarageCarsManager>();
        var cam = garage3D.GetComponent<GarageCameraBehaviour>();
        var camera = Add<Camera>(garage3D, "GarageCamera");
        camera.gameObject.tag = "MainCamera";
        cam.cameraTransition = camera.gameObject.AddComponent<CameraTransition>();
        cam.generalViewPoint = Child(garage3D, "generalViewPoint", true).transform;
        cam.detailViewPoint = Child(garage3D, "detailViewPoint", true).transform;
        foreach (var ci in Singleton<ManagerCarInfo>.instance.cars)
            cars.carListLogic.carList.Add(UnityEngine.Object.Instantiate(ci.dummyCar, garage3D.transform).GetComponent<CarDummyInfo>());

        var ui = Root("UIRoot", typeof(UIRoot), typeof(GUIControllerMainMenu));
        var menu = ui.GetComponent<GUIControllerMainMenu>();
        Add<UICamera>(ui, "Camera");
        menu.Menu = Child(ui, "Menu", true);
        menu.Garage = Child(ui, "Garage", true);
        menu.PersistentElements = Child(ui, "PersistentElements", true);
        menu.pnPlayerSettings = Add<UIPanel>(ui, "pnPlayerSettings", false);
        menu.pnPopUpCloseApplication = Add<UIPanel>(ui, "pnPopUpCloseApplication", false);
        menu.pnNoInternet = Add<UIPanel>(ui, "pnNoInternet", false);
        menu.garageCarsManager = cars;
        Button(menu.Menu, "GarageButton", menu, "GoToGarage");
        Button(menu.Menu, "DriveButton", menu, "GoToGame");

        // The garage screen (GUICarView on it too, as its back action hides itself) with the car view, which free view swaps out.
        var garage = menu.Garage.AddComponent<GUIControllerGarage>();
        var carView = menu.Garage.AddComponent<GUICarView>();
        (garage.controllerMainMenu, garage.garageCameraBehaviour, garage.garageCarsManager) = (menu, cam, cars);
        garage.pnCarView = Child(menu.Garage, "pnCarView", true);
        garage.pnFreeView = Add<GUIPnFreeView>(menu.Garage, "pnFreeView", false);
        var view = (garage.pnGeneralView = Add<UIPanel>(garage.pnCarView, "pnGeneralView")).gameObject;
        view.AddComponent<TweenAlpha>().enabled = false;
        var strip = Add<UIPanel>(view, "CarsStrip");
        strip.clipping = UIDrawCall.Clipping.SoftClip;
        strip.gameObject.AddComponent<UIScrollView>();
        garage.guiWdCarsGrid = Add<UIGrid>(strip.gameObject, "Grid").gameObject.AddComponent<GUIWdCarsGrid>();
        garage.guiWdCarsGrid.wdScrollCarElementPrefab = CScrollElement(Singleton<ManagerCarInfo>.instance.cars[0]);
        foreach (var (name, target, method) in new (string, MonoBehaviour, string)[] { ("NextButton", carView, "NextCar"), ("PreviousButton", carView, "PreviousCar"),
            ("WorkshopButton", garage, "GoToWorkshop"), ("MapButton", garage, "OpenMap"), ("FreeViewButton", garage, "GoToFreeView") })
            Button(view, name, target, method);

        var locked = (garage.wdLockedCarParent = Add<UIWidget>(view, "wdLockedCarParent")).gameObject;
        garage.wdCarLockedRequirement = CRequirements(garage.gridCarLockedRequirement = Add<UIGrid>(locked, "gridCarLockedRequirement"));
        var unlocked = (garage.wdUnlockedCarParent = Add<UIWidget>(view, "wdUnlockedCarParent")).gameObject;
        var trunk = garage.guiWdCarTrunkMain = Add<GUIWdCarTrunkMain>(unlocked, "wdCarTrunk");
        garage.wdCarTrunk = trunk.gameObject.AddComponent<UIWidget>();
        Tap(trunk.wdClaimButton = Add<UIWidget>(trunk.gameObject, "wdClaimButton"), trunk, "Claim");
        garage.guiWdCarProgress = Add<GUIWdCarProgress>(unlocked, "guiWdCarProgress");
        // The level panel: the pay button carries the prices (hidden at the top level, where wdMaxLevel shows).
        var progress = cars.pnCarProgress = Add<GUIPnCarProgress>(unlocked, "pnCarProgress");
        Tap(progress.wdButtonPay = Add<UIWidget>(progress.gameObject, "wdButtonPay"), progress, "IncreaseCarLevel");
        progress.lbPriceSC = Add<UILabel>(progress.wdButtonPay.gameObject, "lbPriceSC");
        progress.wdBluePrint = Add<UIWidget>(progress.wdButtonPay.gameObject, "wdBluePrint");
        progress.lbPriceSCBluePrint = Add<UILabel>(progress.wdBluePrint.gameObject, "lbPriceSCBluePrint");
        Tap(garage.driveButton = Add<UIWidget>(unlocked, "driveButton"), garage, "GoToGame");
        var upgradeable = (garage.wdUpgradeableCarParent = Add<UIWidget>(view, "wdUpgradeableCarParent")).gameObject;
        garage.guiWdCarProgressUpgradesPerfomance = Add<GUIWdCarProgressUpgradesPerfomance>(upgradeable, "guiWdCarProgressUpgradesPerfomance");
        garage.guiWdCarProgressUpgradesTrunk = Add<GUIWdCarProgressUpgradesTrunk>(upgradeable, "guiWdCarProgressUpgradesTrunk");
        garage.guiWdCarUpgradeController = Add<GUIWdCarUpgradeController>(upgradeable, "guiWdCarUpgradeController");
        var hover = garage.guiWdCarLockedRequirementHoverUpgradesButton = Add<GUIWdCarLockedRequirementHoverUpgradesButton>(upgradeable, "guiWdCarLockedRequirementHoverUpgradesButton");
        Tap(hover, hover, "Purchase");
        var requirements = (garage.wdUpgradeableCarRequirementsParent = Add<UIWidget>(upgradeable, "wdUpgradeableCarRequirementsParent")).gameObject;
        garage.wdUpgradeableRequirement = CRequirements(garage.gridUpgradeableRequirement = Add<UIGrid>(requirements, "gridUpgradeableRequirement"));

        CTopBar(menu.PersistentElements);
    }

    // The top bar (here and in 2Game's pause); the panels it opens start hidden (areas A1, D1, D2 fill theirs), and the map controller is an idle
    // stand-in until the map's own registers.
    static void CTopBar(GameObject persistent)
    {
        var bar = Add<GUIWdTopBar>(persistent, "TopBar");
        bar.gameObject.AddComponent<TweenAlpha>().enabled = false;
        (bar.wdSettings = Add<UIWidget>(bar.gameObject, "wdSettings")).gameObject.AddComponent<GUITopBarButtonColors>();
        (bar.pnSettings, bar.pnMissions) = (Add<UIPanel>(bar.gameObject, "pnSettings", false), Add<UIPanel>(bar.gameObject, "pnMissions", false));
        (bar.pnTesting, bar.pnTestingChallenges, bar.pnTestingMission) = (Add<UIPanel>(bar.gameObject, "pnTesting", false), Add<UIPanel>(bar.gameObject, "pnTestingChallenges", false), Add<UIPanel>(bar.gameObject, "pnTestingMission", false));
        CUnused(bar, "guiPnMapController");
        foreach (string m in new[] { "ShowSettings", "ShowGacha", "ShowMissions", "ShowChallenges", "OpenCreditStore" }) Button(bar.gameObject, m + "Button", bar, m);
        Tap(bar.wdBackButton = Add<UIWidget>(bar.gameObject, "wdBackButton"), bar, "BackButtonClick");
    }

    // The workshop: the showroom spot with the camera and its points, the three clickable car parts, and the paint screen with its grids,
    // swatch and tone prefabs, pay and apply buttons and the lost-changes dialog.
    [Builds("4Workshop")]
    static void CWorkshop()
    {
        var world = Root("Workshop3D");
        var cam = Add<Camera>(world, "MainCamera");
        cam.gameObject.tag = "MainCamera";
        cam.gameObject.AddComponent<CameraTransition>();
        var ui = Root("UIRootWorkshop", typeof(UIRoot), typeof(UIRootController), typeof(GUIControllerWorkshop));
        var w = ui.GetComponent<GUIControllerWorkshop>();
        CUnused(w, "carInfo", "carStatus", "colorInfoSelected", "carDummyInfo");
        var uiCamera = Add<Camera>(ui, "Camera");
        uiCamera.gameObject.AddComponent<UICamera>();
        (w.spawnPoint, w.mainCamera) = (Child(world, "spawnPoint", true), cam);
        foreach (string f in new[] { "cameraMainPosition", "cameraBodyPosition", "cameraWindowPosition", "cameraWheelPosition" })
            typeof(GUIControllerWorkshop).GetField(f).SetValue(w, Child(world, f, true).transform);
        foreach (var (part, field, point) in new[] { (CarPart.Body, "carPartBodyButton", w.cameraBodyPosition), (CarPart.WindScreen, "carPartWindScreenButton", w.cameraWindowPosition), (CarPart.WheelCover, "carPartWheelCoverButton", w.cameraWheelPosition) })
        {
            var sel = Add<CarPartSelector>(world, part + "Selector");
            sel.gameObject.AddComponent<BoxCollider>();
            (sel.carPart, sel.guiControllerWorkshop, sel.cameraPosition, sel.NGUICamera) = (part, w, point, uiCamera);
            sel.wdButtonCover = Add<UIWidget>(ui, "wdButtonCover" + part);
            typeof(GUIControllerWorkshop).GetField(field).SetValue(w, sel);
        }

        w.pnWorkshopCarPartSelection = Add<UIPanel>(ui, "pnWorkshopCarPartSelection");
        foreach (var (name, method) in new[] { ("MapButton", "OpenMap"), ("GarageButton", "OpenGarage"), ("DriveButton", "GoTo2Game") })
            Button(w.pnWorkshopCarPartSelection.gameObject, name, w, method);
        var paint = (w.pnWorkshopCarpainting = Add<UIPanel>(ui, "pnWorkshopCarpainting")).gameObject;
        (w.lblCarPartSelected, w.icCarpartSelected) = (Add<UILabel>(paint, "lblCarPartSelected"), Add<UILabel>(paint, "icCarpartSelected"));
        (w.wdTonePickerGrid, w.wdColorPickerGrid) = (Add<UIGrid>(paint, "wdTonePickerGrid"), Add<UIGrid>(paint, "wdColorPickerGrid"));
        Tap(w.wdPayButton = Add<UIWidget>(paint, "wdPayButton", false), w, "PayColor");
        w.lbPayButton = Add<UILabel>(w.wdPayButton.gameObject, "lbPayButton");
        Tap(w.wdApplyButton = Add<UIWidget>(paint, "wdApplyButton", false), w, "ApplyChanges");
        w.lblApplyButton = Add<UILabel>(w.wdApplyButton.gameObject, "lblApplyButton");
        Tap(w.wdFreeViewButton = Add<UIWidget>(paint, "wdFreeViewButton", false), w, "EnterFreeView");
        w.pnFreeView = Add<UIPanel>(ui, "pnFreeView", false);
        w.pnFreeView.gameObject.AddComponent<GUIPnFreeView>();
        w.cameraFreeView = Add<Camera>(world, "cameraFreeView", false);

        var lost = Add<GUIWdWorkshopLostLastChanges>(ui, "pnLostLastChanges", false);
        (w.pnLostLastChanges, lost.controllerWorkshop) = (lost.gameObject.AddComponent<UIPanel>(), w);
        (w.lbElementName, w.lbElementPrice, w.lbAlreadyBought) = (Add<UILabel>(lost.gameObject, "lbElementName"), Add<UILabel>(lost.gameObject, "lbElementPrice"), Add<UILabel>(lost.gameObject, "lbAlreadyBought"));
        Button(lost.gameObject, "DiscardButton", lost, "DiscardChanges");
        Button(lost.gameObject, "ApplyButton", lost, "ApplyChanges");

        // The tone button (its click is set by the controller) and the swatch (a button calling Clicked, with its audio and markers).
        var tone = EngineLoop.NewPrefab("Tone");
        tone.AddComponent<UIButton>();
        Wiring.Wire(tone.AddComponent<GUIWdWorkshopTone>());
        w.prefabTone = tone;
        var swatch = EngineLoop.NewPrefab("Swatch");
        swatch.AddComponent<GUIAudioButton>();
        var color = swatch.AddComponent<GUIWdWorkshopColor>();
        color.colorInfo = UnityEngine.Object.FindObjectOfType<ManagerWorkshop>().bodyRange.tone[0].background[0];
        Tap(color, color, "Clicked");
        color.wdPrice = Add<UIWidget>(swatch, "wdPrice");
        color.lblPrice = Add<UILabel>(color.wdPrice.gameObject, "lblPrice");
        Wiring.Wire(color);
        w.prefabBackground = swatch;
    }

    // One strip element (GUIWdCarsGrid copies it per car at Start, so it is complete here: a prefab is not wired by the player).
    static UIWidget CScrollElement(CarInfo anyCar)
    {
        var p = EngineLoop.NewPrefab("ScrollCarElement");
        var w = p.AddComponent<UIWidget>();
        p.AddComponent<TweenScale>().enabled = false;
        var e = p.AddComponent<GUIWdScrollCarElement>();
        e.carInfo = anyCar;
        Tap(e, e, "SelectCar");
        Wiring.Wire(e);
        e.spDepthArray = new UIWidget[] { e.spCar, e.spBorder };
        return w;
    }

    // The three buy-or-upgrade widgets of a requirement grid, each a button; the blueprint and hard-currency ones with their offer overlay.
    static GUIWdCarLockedRequirement[] CRequirements(UIGrid grid) =>
        new[] { typeof(GUIWdCarLockedRequirementBlueprint), typeof(GUIWdCarLockedRequirementHardCurrency), typeof(GUIWdCarLockedRequirementBoth) }.Select(t =>
        {
            var go = Child(grid.gameObject, t.Name.Substring(25), true);
            go.AddComponent<BoxCollider2D>();
            var r = (GUIWdCarLockedRequirement)go.AddComponent(t);
            Tap(r, r, "Purchase");
            var offer = t.GetField("wdOffer");
            if (offer != null)
            {
                var o = Add<UIWidget>(go, "wdOffer", false);
                o.gameObject.AddComponent<GUIWdCarOffer>();
                Tap(o, r, "OfferPurchase");
                offer.SetValue(r, o);
            }
            return r;
        }).ToArray();

    // Stands for references the scene leaves empty: the named (or every null game-typed) fields get their component on an inactive child, which never wakes, so the wiring adds no live parts (a showroom car has no traffic, camera rig or stunt detector).
    static void CUnused(MonoBehaviour c, params string[] names)
    {
        var unused = Child(c.gameObject, "unused", false);
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (names.Length == 0 ? typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == c.GetType().Assembly && f.GetValue(c) == null : names.Contains(f.Name))
                f.SetValue(c, unused.AddComponent(f.FieldType));
    }
}
