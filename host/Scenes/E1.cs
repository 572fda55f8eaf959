// Area E1's scene parts: the map (MapAditive: markers, info cards, fast travel) and 2Game's bull's-eyes, photo points and gas stations.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Gas stations (GasStations ids "1", "2") and the car store: the map and the game world put them at the same places.
    static readonly Vector3[] E1GasStations = { new Vector3(50, 0, 100), new Vector3(-50, 0, 400) };
    static readonly Vector3 E1CarStore = new Vector3(0, 0, -200);

    // The map panel over a uGUI minimap: one marker per point of interest (ManagerPOIInfo's map, the gas stations, the car store) and the player's own.
    [Builds("MapAditive")]
    static void E1Map()
    {
        var pn = Add<GUIPnMapController>(Root("MapAditive"), "pnMap");
        var go = pn.gameObject;
        pn.wdFreeLocation = Add<GUIWdFreeLocation>(go, "wdFreeLocation", false);
        var gas = pn.wdGasStation = Add<GUIWdGasStation>(go, "wdGasStation", false);
        Button(gas.gameObject, "FreeTravelButton", gas, "FreeFastTravel");
        var ch = pn.wdChallenge = Add<GUIWdChallenge>(go, "wdChallenge", false);
        ch.guiWdInfoReward = Enumerable.Range(1, 3).Select(i => Add<GUIWdInfoReward>(ch.gameObject, "reward" + i)).ToArray();
        Button(ch.gameObject, "FastTravelButton", ch, "FastTravel");
        (pn.wdLegendAlfa = Add<TweenAlpha>(go, "wdLegend")).enabled = false;
        foreach (string m in new[] { "FastTravel", "CloseBlipInfo", "HideAll", "ShowLegend" }) Button(go, m + "Button", pn, m);
        // The top bar of the scene underneath (the pause's in 2Game); a scene without one gets an idle stand-in.
        pn.guiWdTopBar = EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIWdTopBar>()).FirstOrDefault() ?? Add<GUIWdTopBar>(go, "unusedTopBar", false);

        var map = Add<Minimap>(go, "Minimap");
        map.gameObject.AddComponent<RectTransform>().rect = new Rect(-600, -600, 1200, 1200);
        Button(go, "CloseButton", map, "Close");
        var pois = Object.FindObjectOfType<ManagerPOIInfo>().poisMap;
        var garage = E1Blip<BlipGarageInfo>(map, "BlipGarage", MainScene.MAIN_MENU, pois.poisGarageInfo[0].position);
        garage.poiInfo = pois.poisGarageInfo[0];
        var blips = new BlipInfo[] { garage }.Concat(pois.poisWorkshopInfo.Select(w =>
        {
            var b = E1Blip<BlipWorkshopInfo>(map, "Blip" + w.id, MainScene.WORKSHOP, w.position);
            b.poiInfo = w;
            return (BlipInfo)b;
        })).Concat(pois.poisChallengeInfo.Select(c =>
        {
            var b = E1Blip<BlipChallengeInfo>(map, "Blip" + c.id, MainScene.NONE, c.position);
            b.poiInfo = new POIChallengeInfo { id = c.id, cluster = c.cluster, position = c.position, spawnPoint = c.spawnPoint };
            return (BlipInfo)b;
        })).ToList();
        var stations = E1GasStations.Select((at, i) =>
        {
            var b = E1Blip<BlipInfoGasStation>(map, "BlipGasStation" + (i + 1), MainScene.NONE, at);
            b.poiInfo = new POIGasStationInfo { id = "POI_GAS_STATION_" + (i + 1), number = i + 1, position = at, spawnPoint = at + new Vector3(0, 0, -8) };
            return b;
        }).ToArray();
        var store = E1Blip<BlipInfoCarStore>(map, "BlipCarStore", MainScene.CAR_STORE, E1CarStore);
        store.poiInfo = new POICarStoreInfo { id = "POI_CAR_STORE", position = E1CarStore, spawnPoint = E1CarStore + new Vector3(0, 0, 10) };
        var me = Child(map.gameObject, "MyPosition", true);
        me.AddComponent<RectTransform>();
        me.AddComponent<Blip1>().isMap = true;
        pn.myPositionBlip = me.AddComponent<MyPosition>();

        var ctl = pn.blipsControllerMap = go.AddComponent<BlipsControllerMap>();
        (ctl.blipsInfo, ctl.blipsGasStation, ctl.garageInfo) = (blips.Concat(stations).Append(store).ToArray(), stations, garage);
    }

    // 2Game: a bull's-eye spawner per badge of the tables (its model under it, hidden until rolled), a photo point per photo, a gas station per GasStations entry.
    [Builds("2Game", Order = 70)]
    static void E1Game()
    {
        var bulleyes = Root("Bulleyes");
        foreach (var info in Object.FindObjectOfType<ManagerBulleye>().bulleyesClusters)
        {
            var sp = Add<BulleEyeSpawner>(bulleyes, "bulleEye_" + info.id);
            sp.id = info.id;
            sp.transform.position = new Vector3(20 * info.tier, 0, 200 * info.cluster);
            sp.bulleyeObject = Child(sp.gameObject, "Bulleye", false);
            sp.bulleyeObject.AddComponent<BoxCollider>().isTrigger = true;
            sp.bulleyeObject.AddComponent<RadarElement>();
            var bit = sp.bit = sp.bulleyeObject.AddComponent<BulleyeInfoTrigger>();
            (bit.GoldBulleye, bit.SilverBulleye, bit.BronzeBulleye) = (Child(bit.gameObject, "Gold", false), Child(bit.gameObject, "Silver", false), Child(bit.gameObject, "Bronze", false));
        }
        var photos = Root("PhotoPoints");
        int n = 0;
        foreach (var p in Object.FindObjectOfType<Photos>().photoInfos)
        {
            var pt = Add<PhotoEntryPointBehaviour>(photos, "PhotoPoint_" + p.id);
            (pt.photoId, pt.transform.position) = (p.id, new Vector3(-100, 0, 150 * ++n));
            pt.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
        var stations = Root("GasStations");
        foreach (var s in Object.FindObjectOfType<GasStations>().gasStationInfos)
        {
            var gs = Add<GasStationTrigger>(stations, "GasStation_" + s.id);
            (gs.id, gs.transform.position) = (s.id, E1GasStations[int.Parse(s.id) - 1]);
            gs.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
    }

    // The player-progress panel's exploration tab (B's panel under the top bar): the photos and gas stations counts.
    [Builds("1MainMenu", Order = 20)]
    static void E1Exploration()
    {
        foreach (var pp in EngineLoop.AllLiveObjects().SelectMany(g => g.GetComponents<GUIPnPlayerProgress>()).ToList())
        {
            var progress = pp.guiWdProgress ??= Add<GUIWdProgress>(pp.gameObject, "guiWdProgress");
            var grid = (progress.wdExplorationGrid ??= Add<UIWidget>(progress.gameObject, "wdExplorationGrid", false)).gameObject;
            Add<GUIWdPhotosEntry>(grid, "wdPhotos");
            Add<GUIWdGasStationsEntry>(grid, "wdGasStations");
        }
    }

    // A map marker: its place on the minimap (Blip1), the point's info and a uGUI button whose click selects it (BlipInfo.Click).
    static T E1Blip<T>(Minimap map, string name, MainScene scene, Vector3 at) where T : BlipInfo
    {
        var go = Child(map.gameObject, name, true);
        go.AddComponent<RectTransform>().rect = new Rect(-16, -16, 32, 32);
        go.AddComponent<CanvasGroup>();
        var blip = go.AddComponent<Blip1>();
        (blip.position, blip.isMap) = (at, true);
        // The wiring would give the empty target a child that moves with the marker: a fixed point at the same place stands for the empty one.
        blip.target = Child(map.transform.root.gameObject, name + "Point", true).transform;
        blip.target.position = at;
        var b = go.AddComponent<T>();
        b.mainScene = scene;
        go.AddComponent<Button>().onClick.AddListener(b.Click);
        return b;
    }
}
