// Areas E1/E2's scene parts: bull's-eye, photo and gas-station managers, map points of interest, UI palette (0PreStart, kept alive); the free view of the garage (1MainMenu) and the workshop (4Workshop).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // After A1's managers (ManagerScenes shares the POIsMap); each ITimeable on its own object, as ManagerTime takes one per object.
    [Builds("0PreStart", Order = 10)]
    static void EManagers()
    {
        // ManagerBulleye's badgesMaterials field is non-public, so it is set by reflection with a
        // one-element array holding a material made with no shader.
        var bulleye = Root("ManagerBulleye", typeof(ManagerBulleye)).GetComponent<ManagerBulleye>();
        typeof(ManagerBulleye).GetField("badgesMaterials", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bulleye, new[] { new Material((Shader)null) });
        Root("BulleyeChronometer", typeof(BulleyeChronometer));
        Root("PhotoChronometer", typeof(PhotoChronometer));
        Root("GasStationChronoController", typeof(GasStationChronoController));
        // ManagerPlayerProgress, Photos and GasStations share this one object, so GetComponent on
        // it reaches all three; the photo reward is 10 of hard currency.
        var progress = Root("ManagerPlayerProgress", typeof(ManagerPlayerProgress), typeof(Photos), typeof(GasStations));
        progress.GetComponent<ManagerPlayerProgress>().reward = new PhotoReward { currency = new Price(10, CurrencyType.HARD_CURRENCY) };
        var photos = progress.GetComponent<Photos>();
        // E1Game places one photo point per entry here, so the length of this list sets how many
        // photo points 2Game gets.
        photos.photoInfos = new List<PhotoInfo> { new PhotoInfo { id = "PHOTO_1" }, new PhotoInfo { id = "PHOTO_2" }, new PhotoInfo { id = "PHOTO_3" } };
        photos.dailyPhoto = new PhotoInfo { id = "" };
        // E1Game parses each id as an int and subtracts one to index E1GasStations, which holds
        // two positions; for example, "2" gives index 1, (-50, 0, 400). An id that is not numeric,
        // or outside 1..2, makes that lookup throw.
        progress.GetComponent<GasStations>().gasStationInfos = new List<GasStationInfo> { new GasStationInfo { id = "1" }, new GasStationInfo { id = "2" } };

        var poi = Root("ManagerPOIInfo", typeof(ManagerPOIInfo)).GetComponent<ManagerPOIInfo>();
        var map = Add<POIsMap>(poi, "POIsMap");
        // The spawn point is the garage position moved 10 units along z.
        map.poisGarageInfo = new List<POIGarageInfo> { new POIGarageInfo { id = "POI_GARAGE", position = new Vector3(0, 0, 0), spawnPoint = new Vector3(0, 0, 10) } };
        map.poisWorkshopInfo = new List<POIWorkshopInfo> {
            new POIWorkshopInfo { id = "POI_WORKSHOP_1", position = new Vector3(200, 0, 0), spawnPoint = new Vector3(200, 0, 10) },
            new POIWorkshopInfo { id = "POI_WORKSHOP_2", position = new Vector3(-200, 0, 0), spawnPoint = new Vector3(-200, 0, 10) } };
        map.poisChallengeInfo = new List<POIChallengeInfo>();
        // Challenge c sits at x = 100c with cluster c, and its spawn is 10 units short of it in z.
        // For example, c = 3 gives (300, 0, 300), a spawn at (300, 0, 290) and cluster 3.
        for (int c = 1; c <= 4; c++) map.poisChallengeInfo.Add(new POIChallengeInfo { id = "POI_CHALLENGE_" + c, cluster = c, position = new Vector3(100 * c, 0, 300), spawnPoint = new Vector3(100 * c, 0, 290) });
        // The same POIsMap instance is shared, not copied. If no ManagerScenes is found, only
        // ManagerPOIInfo holds it.
        poi.poisMap = map;
        var scenes = Object.FindObjectOfType<ManagerScenes>();
        if (scenes != null) scenes.poisMap = map;
        // GUIUtils and GrantPermission are made only when no live instance is found, so this step
        // adds at most one of each.
        if (Object.FindObjectOfType<GUIUtils>() == null) Root("GUIUtils", typeof(GUIUtils));
        if (Object.FindObjectOfType<GrantPermission>() == null) Root("GrantPermission", typeof(GrantPermission));
    }

    // The garage's free-view panel (C's part makes it, inactive): its orbit camera, screenshot logic, preview and buttons.
    [Builds("1MainMenu", Order = 10)]
    static void EMainMenu()
    {
        // With no garage controller in the scene, nothing is built. Here pnFreeView is passed as
        // it stands, while the workshop looks up the component.
        var garage = Object.FindObjectOfType<GUIControllerGarage>();
        if (garage != null) EFreeView(garage.pnFreeView);
    }

    // The workshop's free view orbits the workshop's own free-view camera.
    [Builds("4Workshop", Order = 10)]
    static void EWorkshop()
    {
        var w = Object.FindObjectOfType<GUIControllerWorkshop>();
        // The workshop passes its own camera, so EFreeView makes no FreeViewCamera here.
        if (w != null) EFreeView(w.pnFreeView.GetComponent<GUIPnFreeView>(), w.cameraFreeView);
    }

    /// <summary>
    /// When cam is null, a new inactive camera is added under the panel. Either way, the
    /// RotateAround is put on the camera's own object and points back at that camera.
    /// </summary>
    static void EFreeView(GUIPnFreeView fv, Camera cam = null)
    {
        var go = fv.gameObject;
        cam ??= Add<Camera>(go, "FreeViewCamera", false);
        fv.freeViewCamera = cam.gameObject.AddComponent<RotateAround>();
        fv.freeViewCamera.camera = cam;
        // The curve is linear, running from 0 at time 0 to 1 at time 1.
        fv.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        fv.wdFreeViewElements = Add<UIWidget>(go, "wdFreeViewElements", false);
        fv.elementsToDisable = new[] { fv.wdFreeViewElements.gameObject };
        fv.screenshotPreview = Add<UIWidget>(go, "screenshotPreview", false);
        fv.screenshotLogic = go.AddComponent<ScreenshotLogic>();
        fv.screenshotLogic.screenShootDummy = Add<UITexture>(fv.screenshotPreview.gameObject, "screenShootDummy");
        // The handlers are bound by method name as a string, so renaming those methods on
        // GUIPnFreeView breaks the binding without a compile error. The screenshot button sits
        // under the hidden free-view elements, and save and cancel sit under the hidden preview.
        Tap(Add<UIButton>(go, "ActiveFreeViewButton"), fv, "ActiveFreeView");
        Tap(Add<UIButton>(fv.wdFreeViewElements.gameObject, "TakeScreenshotButton"), fv, "TakeScreenshot");
        Tap(Add<UIButton>(fv.screenshotPreview.gameObject, "SaveScreenshotButton"), fv, "SaveScreenshot");
        Tap(Add<UIButton>(fv.screenshotPreview.gameObject, "CancelScreenshotButton"), fv, "CancelScreenshot");
    }
}
