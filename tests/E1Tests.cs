// Area E1's jobs as the player runs them: the map and its fast travel, bull's-eyes, photos, gas stations, the free view's screenshot.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test drives the running game with GameSetup's text commands (tap, wait, enter, leave, key,
/// show), then reads live singletons, scene state and the panels' shown text to check the outcome.
/// Every test begins with Start, which goes through GameSetup.Menu before heading to the garage or
/// the game. GameSetup.NextStart relaunches the game so a test can check what was saved. Timers are
/// moved forward with AddTime rather than waited out.
/// </summary>
public class E1Tests
{
    /// <summary>
    /// Checks by scene name, so it also covers additive scenes loaded alongside 1MainMenu or 2Game.
    /// </summary>
    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    /// <summary>
    /// FindObjectOfType returns the first active object of that type, or null if there is none.
    /// </summary>
    static T Live<T>() where T : Object => Object.FindObjectOfType<T>();

    // A fresh start past the first-run screen, in the garage (or driving, from the main menu's drive button).
    static void Start(string to)
    {
        GameSetup.Menu();
        // Any value other than "garage" taps the drive button, but only "game" goes on to close
        // the tutorial message.
        GameSetup.Do(to == "garage" ? "tap GUIControllerMainMenu.GoToGarage" : "tap GUIControllerMainMenu.GoToGame");
        // The game scene gets the longer wait because it needs more time to load.
        GameSetup.Do(to == "garage" ? "wait 1" : "wait 3");
        if (to != "game") return;
        GameSetup.Do("tap GUIPnTutoIngame.Complete"); // the first drive's tutorial message
        GameSetup.Do("wait 0.1");
    }

    static void OpenMapFromGarage()
    {
        // The one-second wait lets the map scene finish loading before any assertion reads it.
        GameSetup.Do("tap GUIControllerGarage.OpenMap");
        GameSetup.Do("wait 1");
    }

    [Fact]
    public void MapOpensFromGarageShowsCardsTravelsAndCloses()
    {
        Start("garage");
        OpenMapFromGarage();
        Assert.True(Loaded("MapAditive"));
        // Expects the map to open without a loading screen, so the garage scene stays underneath.
        Assert.False(Loaded("LoadingScene"));
        var pn = Live<GUIPnMapController>();
        Assert.True(ManagerScenes.instance.mapOpen);
        // The top bar holds the same panel instance that the scene search finds.
        Assert.Same(pn, GUIWdTopBar.instance.guiPnMapController);
        // Opening the map from the garage preselects the garage's own marker.
        Assert.IsType<BlipGarageInfo>(pn.selectedBlip);
        // Markers sit at their world x/z; a challenge marker shows only while its cluster's challenge is available.
        GameSetup.Do("wait 0.1");
        var ctl = Live<BlipsControllerMap>();
        // Expects the first station's marker at local x 50, y 100, with z left at 0.
        Assert.Equal(new Vector3(50, 100, 0), ctl.blipsGasStation[0].transform.localPosition);
        foreach (var b in ctl.blipsInfo.OfType<BlipChallengeInfo>())
        {
            var ci = ManagerChallenge.instance.FindChallengeInfoByCluster(b.poiInfo.cluster);
            // Builds the expected visibility for each marker: hidden when no challenge matches the
            // cluster, or when its prefs key is missing from the available challenges.
            Assert.Equal(ci != null && ManagerChallengeChronometer.instance.managerData.availablesChallenges.ContainsKey(ci.playerPrefsKey), b.gameObject.activeSelf);
        }

        // Selecting a marker sets the car loader's current POI as well as filling the card.
        GameSetup.Do("tap BlipWorkshopInfo.Click");
        string card = GameSetup.Do("show GUIPnMapController");
        Assert.Contains("wdFreeLocation/lbTitle: workshop_workshop", card);
        Assert.Equal("POI_WORKSHOP_1", ManagerCarLoader.instance.currentPOIInfo.id);
        GameSetup.Do("tap BlipChallengeInfo.Click");
        card = GameSetup.Do("show GUIPnMapController");
        // The challenge card replaces the workshop card rather than being added beside it.
        Assert.DoesNotContain("workshop_workshop", card);
        // A fresh start has every ticket, so it shows 5/5.
        Assert.Contains("wdChallenge/lbTickets: 5/5", card);

        // Back closes the map; the garage is still there.
        GameSetup.Do("key Escape");
        Assert.False(Loaded("MapAditive"));
        Assert.False(ManagerScenes.instance.mapOpen);
        Assert.True(Loaded("1MainMenu"));

        // Fast travel to the second workshop loads the workshop scene with that workshop current.
        OpenMapFromGarage();
        // The blip is clicked directly, not through a tap command, to select the second workshop
        // before fast travel.
        var second = Live<BlipsControllerMap>().FindBlipInfoByPOIId("POI_WORKSHOP_2");
        second.Click();
        GameSetup.Do("tap GUIPnMapController.FastTravel");
        GameSetup.Do("wait 3");
        Assert.True(Loaded("4Workshop"));
        Assert.Equal(MainScene.WORKSHOP, ManagerScenes.instance.GetCurrentMainScene());
        // The workshop manager now points at the chosen workshop, not the first one.
        Assert.Equal("POI_WORKSHOP_2", ManagerPOIInfo.instance.poisWorkshop.id);
    }

    [Fact]
    public void MapFromRadarPausesTheGameUntilClosed()
    {
        Start("game");
        GameSetup.Do("tap GUIWdHUD.MapFromRadar");
        GameSetup.Do("wait 1");
        Assert.True(Loaded("MapAditive"));
        // Opening the map from the radar pauses the game by setting timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        // The map's own position marker follows the map's target transform.
        Assert.Same(Live<TargetMap>().transform, Live<MyPosition>().GetComponent<Blip1>().target);
        // A second tap while the map is open must not add a second panel.
        GameSetup.Do("tap GUIWdHUD.MapFromRadar");
        Assert.Single(Object.FindObjectsOfType<GUIPnMapController>());

        GameSetup.Do("key Escape");
        Assert.False(Loaded("MapAditive"));
        Assert.Equal(1f, Time.timeScale);
        // Closing the map restores timeScale to 1 and clears the radar flag.
        Assert.False(Scene2GameLogic.instance.mapFromRadar);
    }

    [Fact]
    public void BulleyePickFillsTrunkAndZonesRollAgainOnTimer()
    {
        Start("game");
        var mgr = ManagerBulleye.instance;
        // Each zone shows one bull's-eye of each tier (diana_tier [1,1,1]), with a rolled reward.
        foreach (int zone in new[] { 1, 2 })
            Assert.Equal(new[] { 1, 2, 3 }, mgr.getCollectionablesByCluster(zone).Where(b => b.isBulleyeActive).Select(b => b.tier).OrderBy(t => t));
        // After rolling, no cluster entry is left without a reward type.
        Assert.DoesNotContain(mgr.bulleyesClusters, b => b.type == BulleyesRewardType.NONE);
        // A tier rolls bronze/silver/gold by its own column of dianas_entrypoints_chances (rows read last to first).
        var dao = EconomyManager.instance.bulleyesDAO;
        // Tier 1 and tier 3 get mirrored percentage rows, each adding up to 100.
        Assert.Equal(new[] { 10, 30, 60 }, dao.GetPercentageByTier(1));
        Assert.Equal(new[] { 60, 30, 10 }, dao.GetPercentageByTier(3));

        var trunk = ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer;
        var first = mgr.getCollectionableById(1);
        GameSetup.Do("enter Bulleyes/bulleEye_1/Bulleye");
        Assert.True(first.collected);
        // The trunk starts empty on a fresh start, so it holds exactly the first reward's amount.
        Assert.Equal(mgr.GetRewardByType(first.type).amount, trunk.amount);
        Assert.False(GameObject.Find("Bulleyes/bulleEye_1/Bulleye") != null);

        // A full trunk picks nothing.
        trunk.PickItem(trunk.trunk.size);
        GameSetup.Do("enter Bulleyes/bulleEye_2/Bulleye");
        Assert.False(mgr.getCollectionableById(2).collected);
        Assert.Equal(trunk.trunk.size, trunk.amount);

        // The pick is saved; the next start keeps it and the spawner hides that bull's-eye.
        GameSetup.NextStart();
        // The ten-second wait lets the relaunch finish loading before the menu is tapped.
        GameSetup.Do("wait 10");
        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        GameSetup.Do("wait 3");
        Assert.True(ManagerBulleye.instance.getCollectionableById(1).collected);
        // The saved pick makes the spawner with id 1 keep its bull's-eye object inactive.
        Assert.False(Object.FindObjectsOfType<BulleEyeSpawner>().First(s => s.id == 1).bulleyeObject.activeSelf);

        // The zone timer (diana_timers, seconds) ends: every zone rolls again.
        Live<BulleyeChronometer>().AddTime(86400);
        // After the new roll, even the saved bull's-eye is active and uncollected.
        Assert.DoesNotContain(ManagerBulleye.instance.bulleyesClusters, b => b.collected || !b.isBulleyeActive);
    }

    [Fact]
    public void PhotoPointIsMarkedSavedAndTheTimerClearsIt()
    {
        Start("game");
        var photos = ManagerPlayerProgress.instance.photos;
        GameSetup.Do("enter PhotoPoints/PhotoPoint_PHOTO_2");
        var photo = photos.GetPhotoById("PHOTO_2");
        // A visit marks the photo both completed and visited today.
        Assert.True(photo.completed && photo.visitToday);
        Assert.Equal(1, photos.PhotosCompleted());

        GameSetup.NextStart();
        GameSetup.Do("wait 10");
        Assert.True(ManagerPlayerProgress.instance.photos.GetPhotoById("PHOTO_2").completed);
        // A day on the photo timer clears the completed photos.
        Live<PhotoChronometer>().AddTime(86400);
        Assert.Equal(0, ManagerPlayerProgress.instance.photos.PhotosCompleted());
    }

    [Fact]
    public void GasStationFreeTravelRepairsCountsAndWaitsItsTimer()
    {
        Start("garage");
        OpenMapFromGarage();
        GameSetup.Do("tap BlipInfoGasStation.Click");
        Assert.True(Live<GUIWdGasStation>() != null);
        GameSetup.Do("tap GUIWdGasStation.FreeFastTravel");
        GameSetup.Do("wait 4");
        Assert.True(Loaded("2Game"));
        // Free travel puts the car at the station's spot, (50, 0, 92).
        Assert.Equal(new Vector3(50, 0, 92), ManagerCarLoader.instance.selectedCarTransform.position);
        var chrono = GasStationChronoController.instance;
        // The free travel is now used up.
        Assert.Equal(0, chrono.data.gasStationAvailable);

        var damage = ManagerCarLoader.instance.selectedCarTransform.GetComponent<VehicleDamage>();
        // With 40 damage set, entering the station should repair it down to 0.
        damage.damage = 40;
        GameSetup.Do("enter GasStations/GasStation_1");
        Assert.Equal(0, damage.damage);
        GameSetup.Do("wait 0.5");
        Assert.Contains("lbTopNotification: ingame_message_car_repaired", GameSetup.Do("show GUIWdHUD"));
        Assert.True(ManagerPlayerProgress.instance.gasStations.GetGasStationInfoById("1").visited);

        // The free travel comes back when AdsPlayerManager.timeFuelStation (300 s) has run (ManagerTime's tick).
        Assert.InRange(chrono.data.timeToNext, 290, 300);
        // Stopping one second short keeps travel unavailable; the last second flips it to 1, so
        // the boundary is exactly timeToNext.
        chrono.AddTime(chrono.data.timeToNext - 1);
        Assert.Equal(0, chrono.data.gasStationAvailable);
        chrono.AddTime(1);
        Assert.Equal(1, chrono.data.gasStationAvailable);

        // The visited count is saved: the next start's exploration tab shows it.
        GameSetup.NextStart();
        GameSetup.Do("wait 10");
        GameSetup.Do("tap UIRoot/PersistentElements/TopBar/btnPlayerProgress");
        GameSetup.Do("tap GUIPnPlayerProgress.OpenExplorationProgress");
        // One of the two stations has been visited.
        Assert.Contains("wdGasStations/lbProgress: 1 / 2", GameSetup.Do("show GUIWdProgress"));
    }

    [Fact]
    public void FreeViewScreenshotIsSavedAsPngAndBackRestoresTheCamera()
    {
        Start("garage");
        // Kept before switching views, because Camera.main changes once the free-view camera is
        // active.
        var garageCamera = Camera.main;
        GameSetup.Do("tap GUIControllerGarage.GoToFreeView");
        var fv = Live<GUIPnFreeView>();
        Assert.True(fv.freeViewCamera.gameObject.activeSelf);
        Assert.False(garageCamera.gameObject.activeSelf);
        GameSetup.Do("tap GUIPnFreeView.ActiveFreeView");
        GameSetup.Do("tap GUIPnFreeView.TakeScreenshot");
        GameSetup.Do("wait 0.2");
        Assert.True(fv.screenshotPreview.gameObject.activeSelf);

        string dir = fv.screenshotLogic.pathFolderName();
        // Files already in the folder are listed first so only the new screenshot counts; a
        // missing folder counts as empty.
        var before = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        GameSetup.Do("tap GUIPnFreeView.SaveScreenshot");
        GameSetup.Do("wait 0.2");
        var saved = Directory.GetFiles(dir).Except(before).ToList();
        // The new files are deleted even when an assertion fails, so later runs still find exactly
        // one new file.
        try
        {
            Assert.Single(saved);
            // The file must start with the first four bytes of the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(saved[0]).Take(4));
            Assert.False(fv.screenshotPreview.gameObject.activeSelf);
        }
        finally { saved.ForEach(File.Delete); }

        // The back key leaves the free view, turns the garage camera back on and hides the panel.
        GameSetup.Do("key Escape");
        GameSetup.Do("wait 1");
        Assert.True(garageCamera.gameObject.activeSelf);
        Assert.False(fv.gameObject.activeSelf);
    }
}
