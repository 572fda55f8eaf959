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
        var tones = CChild(workshop.gameObject, "Tones", false);
        workshop.bodyRange.tone = new[] { CTone(tones, "tone_basic", "body_01", "body_02", "body_03"), CTone(tones, "tone_metal", "body_04", "body_05") };
        workshop.WindScreenRange.tone = new[] { CTone(tones, "tone_glass", "window_01", "window_02") };
        workshop.WheelCoverRange.tone = new[] { CTone(tones, "tone_rims", "rims_01", "rims_02") };

        var info = Root("ManagerCarInfo", typeof(ManagerCarInfo), typeof(ManagerCarInfoTrunkChronometer)).GetComponent<ManagerCarInfo>();
        for (int id = 1; id <= 12; id++)
        {
            var go = CChild(info.gameObject, "Car" + id, true);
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
        var tone = CAdd<ColorToneInfo>(parent, name);
        tone.nameTone = "workshop_" + name;
        tone.background = ids.Select(id =>
        {
            var c = CAdd<ColorInfo>(tone.gameObject, id);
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
        var car = dummy ? CChild(root, "Car", true) : root;
        var status = car.AddComponent<CarStatus>();
        (status.carID, status.carInfo, status.dummy) = (ci.ID, ci, dummy);
        status.carColorApplyConfiguration = car.AddComponent<CarColorApplyConfiguration>();
        status.carColorApplyConfiguration.isDummy = dummy;
        if (dummy)
        {
            (status.carColorApplyConfiguration.meshbody, status.carColorApplyConfiguration.window, status.carColorApplyConfiguration.rims) =
                (new Renderer[] { CAdd<MeshRenderer>(car, "Body") }, new Renderer[] { CAdd<MeshRenderer>(car, "Window") }, new Renderer[] { CAdd<MeshRenderer>(car, "Rims") });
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
        var camera = CAdd<Camera>(garage3D, "GarageCamera");
        camera.gameObject.tag = "MainCamera";
        cam.cameraTransition = camera.gameObject.AddComponent<CameraTransition>();
        cam.generalViewPoint = CChild(garage3D, "generalViewPoint", true).transform;
        cam.detailViewPoint = CChild(garage3D, "detailViewPoint", true).transform;
        foreach (var ci in Singleton<ManagerCarInfo>.instance.cars)
            cars.carListLogic.carList.Add(((GameObject)UnityEngine.Object.Instantiate(ci.dummyCar, garage3D.transform)).GetComponent<CarDummyInfo>());

        var ui = Root("UIRoot", typeof(UIRoot), typeof(GUIControllerMainMenu));
        var menu = ui.GetComponent<GUIControllerMainMenu>();
        CAdd<UICamera>(ui, "Camera");
        menu.Menu = CChild(ui, "Menu", true);
        menu.Garage = CChild(ui, "Garage", true);
        menu.PersistentElements = CChild(ui, "PersistentElements", true);
        menu.pnPlayerSettings = CAdd<UIPanel>(ui, "pnPlayerSettings", false);
        menu.pnPopUpCloseApplication = CAdd<UIPanel>(ui, "pnPopUpCloseApplication", false);
        menu.pnNoInternet = CAdd<UIPanel>(ui, "pnNoInternet", false);
        menu.garageCarsManager = cars;
        CButton(menu.Menu, "GarageButton", menu, "GoToGarage");
        CButton(menu.Menu, "DriveButton", menu, "GoToGame");

        // The garage screen (GUICarView on it too, as its back action hides itself) with the car view, which free view swaps out.
        var garage = menu.Garage.AddComponent<GUIControllerGarage>();
        var carView = menu.Garage.AddComponent<GUICarView>();
        (garage.controllerMainMenu, garage.garageCameraBehaviour, garage.garageCarsManager) = (menu, cam, cars);
        garage.pnCarView = CChild(menu.Garage, "pnCarView", true);
        garage.pnFreeView = CAdd<GUIPnFreeView>(menu.Garage, "pnFreeView", false);
        var view = (garage.pnGeneralView = CAdd<UIPanel>(garage.pnCarView, "pnGeneralView")).gameObject;
        view.AddComponent<TweenAlpha>().enabled = false;
        var strip = CAdd<UIPanel>(view, "CarsStrip");
        strip.clipping = UIDrawCall.Clipping.SoftClip;
        strip.gameObject.AddComponent<UIScrollView>();
        garage.guiWdCarsGrid = CAdd<UIGrid>(strip.gameObject, "Grid").gameObject.AddComponent<GUIWdCarsGrid>();
        garage.guiWdCarsGrid.wdScrollCarElementPrefab = CScrollElement(Singleton<ManagerCarInfo>.instance.cars[0]);
        foreach (var (name, target, method) in new (string, MonoBehaviour, string)[] { ("NextButton", carView, "NextCar"), ("PreviousButton", carView, "PreviousCar"),
            ("WorkshopButton", garage, "GoToWorkshop"), ("MapButton", garage, "OpenMap"), ("FreeViewButton", garage, "GoToFreeView") })
            CButton(view, name, target, method);

        var locked = (garage.wdLockedCarParent = CAdd<UIWidget>(view, "wdLockedCarParent")).gameObject;
        garage.wdCarLockedRequirement = CRequirements(garage.gridCarLockedRequirement = CAdd<UIGrid>(locked, "gridCarLockedRequirement"));
        var unlocked = (garage.wdUnlockedCarParent = CAdd<UIWidget>(view, "wdUnlockedCarParent")).gameObject;
        var trunk = garage.guiWdCarTrunkMain = CAdd<GUIWdCarTrunkMain>(unlocked, "wdCarTrunk");
        garage.wdCarTrunk = trunk.gameObject.AddComponent<UIWidget>();
        CTap(trunk.wdClaimButton = CAdd<UIWidget>(trunk.gameObject, "wdClaimButton"), trunk, "Claim");
        garage.guiWdCarProgress = CAdd<GUIWdCarProgress>(unlocked, "guiWdCarProgress");
        // The level panel: the pay button carries the prices (hidden at the top level, where wdMaxLevel shows).
        var progress = cars.pnCarProgress = CAdd<GUIPnCarProgress>(unlocked, "pnCarProgress");
        CTap(progress.wdButtonPay = CAdd<UIWidget>(progress.gameObject, "wdButtonPay"), progress, "IncreaseCarLevel");
        progress.lbPriceSC = CAdd<UILabel>(progress.wdButtonPay.gameObject, "lbPriceSC");
        progress.wdBluePrint = CAdd<UIWidget>(progress.wdButtonPay.gameObject, "wdBluePrint");
        progress.lbPriceSCBluePrint = CAdd<UILabel>(progress.wdBluePrint.gameObject, "lbPriceSCBluePrint");
        CTap(garage.driveButton = CAdd<UIWidget>(unlocked, "driveButton"), garage, "GoToGame");
        var upgradeable = (garage.wdUpgradeableCarParent = CAdd<UIWidget>(view, "wdUpgradeableCarParent")).gameObject;
        garage.guiWdCarProgressUpgradesPerfomance = CAdd<GUIWdCarProgressUpgradesPerfomance>(upgradeable, "guiWdCarProgressUpgradesPerfomance");
        garage.guiWdCarProgressUpgradesTrunk = CAdd<GUIWdCarProgressUpgradesTrunk>(upgradeable, "guiWdCarProgressUpgradesTrunk");
        garage.guiWdCarUpgradeController = CAdd<GUIWdCarUpgradeController>(upgradeable, "guiWdCarUpgradeController");
        var hover = garage.guiWdCarLockedRequirementHoverUpgradesButton = CAdd<GUIWdCarLockedRequirementHoverUpgradesButton>(upgradeable, "guiWdCarLockedRequirementHoverUpgradesButton");
        CTap(hover, hover, "Purchase");
        var requirements = (garage.wdUpgradeableCarRequirementsParent = CAdd<UIWidget>(upgradeable, "wdUpgradeableCarRequirementsParent")).gameObject;
        garage.wdUpgradeableRequirement = CRequirements(garage.gridUpgradeableRequirement = CAdd<UIGrid>(requirements, "gridUpgradeableRequirement"));

        // The top bar; the panels it opens start hidden (areas A1, D1, D2 fill theirs), and the map controller is null until the map's own registers.
        var bar = CAdd<GUIWdTopBar>(menu.PersistentElements, "TopBar");
        bar.gameObject.AddComponent<TweenAlpha>().enabled = false;
        (bar.wdSettings = CAdd<UIWidget>(bar.gameObject, "wdSettings")).gameObject.AddComponent<GUITopBarButtonColors>();
        (bar.pnSettings, bar.pnMissions) = (CAdd<UIPanel>(bar.gameObject, "pnSettings", false), CAdd<UIPanel>(bar.gameObject, "pnMissions", false));
        (bar.pnTesting, bar.pnTestingChallenges, bar.pnTestingMission) = (CAdd<UIPanel>(bar.gameObject, "pnTesting", false), CAdd<UIPanel>(bar.gameObject, "pnTestingChallenges", false), CAdd<UIPanel>(bar.gameObject, "pnTestingMission", false));
        CUnused(bar, "guiPnMapController");
        foreach (string m in new[] { "ShowSettings", "ShowGacha", "ShowMissions", "ShowChallenges", "OpenCreditStore" }) CButton(bar.gameObject, m + "Button", bar, m);
        CTap(bar.wdBackButton = CAdd<UIWidget>(bar.gameObject, "wdBackButton"), bar, "BackButtonClick");
    }

    // The workshop: the showroom spot with the camera and its points, the three clickable car parts, and the paint screen with its grids,
    // swatch and tone prefabs, pay and apply buttons and the lost-changes dialog.
    [Builds("4Workshop")]
    static void CWorkshop()
    {
        var world = Root("Workshop3D");
        var cam = CAdd<Camera>(world, "MainCamera");
        cam.gameObject.tag = "MainCamera";
        cam.gameObject.AddComponent<CameraTransition>();
        var ui = Root("UIRootWorkshop", typeof(UIRoot), typeof(UIRootController), typeof(GUIControllerWorkshop));
        var w = ui.GetComponent<GUIControllerWorkshop>();
        CUnused(w, "carInfo", "carStatus", "colorInfoSelected", "carDummyInfo");
        var uiCamera = CAdd<Camera>(ui, "Camera");
        uiCamera.gameObject.AddComponent<UICamera>();
        (w.spawnPoint, w.mainCamera) = (CChild(world, "spawnPoint", true), cam);
        foreach (string f in new[] { "cameraMainPosition", "cameraBodyPosition", "cameraWindowPosition", "cameraWheelPosition" })
            typeof(GUIControllerWorkshop).GetField(f).SetValue(w, CChild(world, f, true).transform);
        foreach (var (part, field, point) in new[] { (CarPart.Body, "carPartBodyButton", w.cameraBodyPosition), (CarPart.WindScreen, "carPartWindScreenButton", w.cameraWindowPosition), (CarPart.WheelCover, "carPartWheelCoverButton", w.cameraWheelPosition) })
        {
            var sel = CAdd<CarPartSelector>(world, part + "Selector");
            sel.gameObject.AddComponent<BoxCollider>();
            (sel.carPart, sel.guiControllerWorkshop, sel.cameraPosition, sel.NGUICamera) = (part, w, point, uiCamera);
            sel.wdButtonCover = CAdd<UIWidget>(ui, "wdButtonCover" + part);
            typeof(GUIControllerWorkshop).GetField(field).SetValue(w, sel);
        }

        w.pnWorkshopCarPartSelection = CAdd<UIPanel>(ui, "pnWorkshopCarPartSelection");
        foreach (var (name, method) in new[] { ("MapButton", "OpenMap"), ("GarageButton", "OpenGarage"), ("DriveButton", "GoTo2Game") })
            CButton(w.pnWorkshopCarPartSelection.gameObject, name, w, method);
        var paint = (w.pnWorkshopCarpainting = CAdd<UIPanel>(ui, "pnWorkshopCarpainting")).gameObject;
        (w.lblCarPartSelected, w.icCarpartSelected) = (CAdd<UILabel>(paint, "lblCarPartSelected"), CAdd<UILabel>(paint, "icCarpartSelected"));
        (w.wdTonePickerGrid, w.wdColorPickerGrid) = (CAdd<UIGrid>(paint, "wdTonePickerGrid"), CAdd<UIGrid>(paint, "wdColorPickerGrid"));
        CTap(w.wdPayButton = CAdd<UIWidget>(paint, "wdPayButton", false), w, "PayColor");
        w.lbPayButton = CAdd<UILabel>(w.wdPayButton.gameObject, "lbPayButton");
        CTap(w.wdApplyButton = CAdd<UIWidget>(paint, "wdApplyButton", false), w, "ApplyChanges");
        w.lblApplyButton = CAdd<UILabel>(w.wdApplyButton.gameObject, "lblApplyButton");
        CTap(w.wdFreeViewButton = CAdd<UIWidget>(paint, "wdFreeViewButton", false), w, "EnterFreeView");
        w.pnFreeView = CAdd<UIPanel>(ui, "pnFreeView", false);
        w.pnFreeView.gameObject.AddComponent<GUIPnFreeView>();
        w.cameraFreeView = CAdd<Camera>(world, "cameraFreeView", false);

        var lost = CAdd<GUIWdWorkshopLostLastChanges>(ui, "pnLostLastChanges", false);
        (w.pnLostLastChanges, lost.controllerWorkshop) = (lost.gameObject.AddComponent<UIPanel>(), w);
        (w.lbElementName, w.lbElementPrice, w.lbAlreadyBought) = (CAdd<UILabel>(lost.gameObject, "lbElementName"), CAdd<UILabel>(lost.gameObject, "lbElementPrice"), CAdd<UILabel>(lost.gameObject, "lbAlreadyBought"));
        CButton(lost.gameObject, "DiscardButton", lost, "DiscardChanges");
        CButton(lost.gameObject, "ApplyButton", lost, "ApplyChanges");

        // The tone button (its click is set by the controller) and the swatch (a button calling Clicked, with its audio and markers).
        var tone = EngineLoop.NewPrefab("Tone");
        tone.AddComponent<UIButton>();
        Wiring.Wire(tone.AddComponent<GUIWdWorkshopTone>());
        w.prefabTone = tone;
        var swatch = EngineLoop.NewPrefab("Swatch");
        swatch.AddComponent<GUIAudioButton>();
        var color = swatch.AddComponent<GUIWdWorkshopColor>();
        color.colorInfo = UnityEngine.Object.FindObjectOfType<ManagerWorkshop>().bodyRange.tone[0].background[0];
        CTap(color, color, "Clicked");
        color.wdPrice = CAdd<UIWidget>(swatch, "wdPrice");
        color.lblPrice = CAdd<UILabel>(color.wdPrice.gameObject, "lblPrice");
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
        CTap(e, e, "SelectCar");
        Wiring.Wire(e);
        e.spDepthArray = new UIWidget[] { e.spCar, e.spBorder };
        return w;
    }

    // The three buy-or-upgrade widgets of a requirement grid, each a button; the blueprint and hard-currency ones with their offer overlay.
    static GUIWdCarLockedRequirement[] CRequirements(UIGrid grid) =>
        new[] { typeof(GUIWdCarLockedRequirementBlueprint), typeof(GUIWdCarLockedRequirementHardCurrency), typeof(GUIWdCarLockedRequirementBoth) }.Select(t =>
        {
            var go = CChild(grid.gameObject, t.Name.Substring(25), true);
            go.AddComponent<BoxCollider2D>();
            var r = (GUIWdCarLockedRequirement)go.AddComponent(t);
            CTap(r, r, "Purchase");
            var offer = t.GetField("wdOffer");
            if (offer != null)
            {
                var o = CAdd<UIWidget>(go, "wdOffer", false);
                o.gameObject.AddComponent<GUIWdCarOffer>();
                CTap(o, r, "OfferPurchase");
                offer.SetValue(r, o);
            }
            return r;
        }).ToArray();

    // Stands for references the scene leaves empty: the named (or every null game-typed) fields get their component on an inactive child, which never wakes, so the wiring adds no live parts (a showroom car has no traffic, camera rig or stunt detector).
    static void CUnused(MonoBehaviour c, params string[] names)
    {
        var unused = CChild(c.gameObject, "unused", false);
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (names.Length == 0 ? typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == c.GetType().Assembly && f.GetValue(c) == null : names.Contains(f.Name))
                f.SetValue(c, unused.AddComponent(f.FieldType));
    }

    static GameObject CChild(GameObject parent, string name, bool active)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T CAdd<T>(GameObject parent, string name, bool active = true) where T : Component => CChild(parent, name, active).AddComponent<T>();

    static void CTap(Component on, MonoBehaviour target, string method) =>
        (on.GetComponent<UIButton>() ?? on.gameObject.AddComponent<UIButton>()).onClick.Add(new EventDelegate(target, method));

    static void CButton(GameObject parent, string name, MonoBehaviour target, string method) => CTap(CAdd<UIWidget>(parent, name), target, method);
}
