// Area E2's jobs from the player's start: the car in 2Game, its touch controls, stunts, traffic, the world, the HUD's buttons and the interface helpers.
// The vehicle physics is a plain stand-in: the pedals and the wheel move the car; where a job needs a given speed, slide or air time, the test sets the
// rigidbody and wheels as the physics would.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class E2Tests
{
    static string Do(string c) => GameSetup.Do(c);
    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    static bool Active(string path) => GameObject.Find(path) != null;
    const string Hud = "UIRoot2Game/pnHud/wdHUD/";

    // From the main menu (past the first-run screen on a first start) the drive button, then the first-game tip closed.
    static CarStatus Drive(bool first = true)
    {
        if (first) GameSetup.FirstStart();
        Do("wait 10");
        if (first) Do("tap SceneLoadingTutorialController.CloseWindow");
        Do("wait 1");
        Do("tap GUIControllerMainMenu.GoToGame");
        Do("wait 3");
        if (first) Do("tap GUIPnTutoIngame.Complete");
        Do("wait 0.1");
        return Singleton<ManagerCarLoader>.instance.selectedCarStatus;
    }

    static string Label(string path) => Do("show GUIWdHUD").Split('\n').First(l => l.StartsWith(Hud + path + ":")).Substring(Hud.Length + path.Length + 1).Trim();

    // The car at the garage's spawn point with its paint, upgrade and camera; the HUD's dashboard; the camera switch kept for the next start; the kill zone.
    [Fact]
    public void CarIn2GameWithHudCameraAndLifeGuard()
    {
        var car = Drive();
        Assert.Equal(new Vector3(0, 0, 10), car.transform.position);
        Assert.Equal("M_body_01", car.carColorApplyConfiguration.meshbody[0].sharedMaterial.name);
        Assert.Equal(car.carInfo.GetUpgradePercentage() / 100f, car.upgradeManager.upgradeValue);
        Assert.Equal(RigidbodyConstraints.None, car.carRigidbody.constraints);
        Assert.Equal(CarCamera.BACK_CAMERA, car.cameraMode);
        Assert.Equal("ExteriorCamera", Camera.main.name);
        Assert.Equal("KMH", Label("lbUnit"));

        // 20 m/s in third gear, of a top speed of 49 m/s (7000 rpm / top ratio 1 over 0.35 m wheels).
        car.carRigidbody.velocity = new Vector3(0, 0, 20);
        car.vehicleParentReference.engine.GetComponent<GasMotor>().transmission.currentGear = 3;
        Do("wait 0.1");
        Assert.Equal("72", Label("lbSpeed"));
        Assert.Equal("2", Label("lbGear"));
        Assert.Equal(0.6f * 20 / car.vehicleParentReference.topSpeed, GameObject.Find(Hud + "spGearFill").GetComponent<UISprite>().fillAmount, 3);
        // Miles chosen in the pause menu's settings.
        Do("tap " + Hud + "wdPauseButton");
        Do("tap GUIWdTopBar.ShowSettings");
        Do("wait 0.1");
        Do("tap UIRoot2Game/PersistentElements/TopBar/pnSettings/Units/MPH");
        Do("tap GUIPnPause.Continue");
        Do("wait 0.1");
        Assert.Equal(("MPH", "45"), (Label("lbUnit"), Label("lbSpeed")));

        // The respawn button: back to the last safe pose (taken every 2 s with all wheels down and the car upright), inputs and speed cleared.
        car.carRigidbody.velocity = Vector3.zero;
        car.transform.position = new Vector3(0, 0, 50);
        Do("wait 2.1");
        (car.transform.position, car.transform.rotation) = (new Vector3(5, 2, 70), Quaternion.Euler(0, 0, 180));   // rolled over
        Do("wait 2.1");
        Do("press " + Hud + "wdDriveControls/GAS");
        Do("tap CarStatus.ReSpawnCar");
        Assert.Equal(new Vector3(0, 0, 50), car.transform.position);
        Assert.Equal(0, Quaternion.Angle(Quaternion.identity, car.transform.rotation), 2);
        Assert.Equal(0, Object.FindObjectOfType<MobileInput>().accel);

        Do("tap GUIWdHUD.SwitchCamera");
        Assert.Equal(CarCamera.INNER_CAMERA, car.cameraMode);
        Assert.Equal("InteriorCamera", Camera.main.name);
        Assert.False(car.carExterior.gameObject.activeSelf);

        // Fallen off the road: the kill zone puts it back at its last point behind a loading screen for 2 s.
        car.transform.position = new Vector3(300, -60, 40);
        Do("enter CarLifeGuard");
        Assert.Equal(new Vector3(0, 0, 10), car.transform.position);
        Assert.True(Loaded("LoadingScene"));
        Do("wait 2.5");
        Assert.False(Loaded("LoadingScene"));

        GameSetup.NextStart();
        car = Drive(false);
        Assert.Equal(CarCamera.INNER_CAMERA, car.cameraMode);
        Assert.True(car.carInterior.gameObject.activeSelf);
    }

    // Stunts (drift, jump, a broken lamp post, burnout, speed, distance) reach the free-mode reader and the missions it feeds;
    // the missions are put in the slots with the game's own testing panel call.
    [Fact]
    public void StuntsFeedTheFreeModeReader()
    {
        var car = Drive();
        var mm = Singleton<MissionsManager>.instance;
        Do("tap MissionsManager.TestUpdateMissionSlot DRIFT_DISTANCE 1");
        Do("tap MissionsManager.TestUpdateMissionSlot JUMP_TIME 2");
        Do("tap MissionsManager.TestUpdateMissionSlot DESTROY_BREAKABLES 3");
        car.carRigidbody.velocity = new Vector3(8, 0, 10);   // sliding sideways
        Do("wait 1");
        car.carRigidbody.velocity = new Vector3(0, 0, 10);
        Do("wait 0.5");
        var wheels = car.GetComponentsInChildren<Wheel>();
        foreach (var w in wheels) w.grounded = false;       // airborne for a second
        Do("wait 1");
        foreach (var w in wheels) w.grounded = true;
        Do("wait 0.2");
        Do("enter GameplayElements/Breakables/LampPost");
        Assert.InRange(mm.slot1.mission.missionDataPrefs.currentValue, 12.8f, 15.5f);   // 12.8 m/s for 1 s and the grace
        Assert.InRange(mm.slot2.mission.missionDataPrefs.currentValue, 0.9f, 1.1f);
        Assert.Equal(1, mm.slot3.mission.missionDataPrefs.currentValue);

        Do("tap MissionsManager.TestUpdateMissionSlot BURNOUT_TIME_AT_ONCE 1");
        Do("tap MissionsManager.TestUpdateMissionSlot SPEED_LIMIT_TIME 2");
        Do("tap MissionsManager.TestUpdateMissionSlot DRIVEN_DISTANCE 3");
        car.carRigidbody.velocity = Vector3.zero;
        Do("press " + Hud + "wdDriveControls/GAS");      // gas and brake at a standstill: a burnout
        Do("press " + Hud + "wdDriveControls/BRAKES");
        Do("wait 0.5");
        Do("release " + Hud + "wdDriveControls/GAS");
        Do("release " + Hud + "wdDriveControls/BRAKES");
        car.carRigidbody.velocity = new Vector3(0, 0, 45);  // 162 km/h for a second
        Do("wait 1");
        Assert.Equal(0, mm.slot1.mission.missionDataPrefs.currentValue);   // the streak ended with the burnout
        Assert.InRange(mm.slot2.mission.missionDataPrefs.currentValue, 0.9f, 1.6f);   // time at or over the mission's speed
        Assert.InRange(mm.slot3.mission.missionDataPrefs.currentValue, 44f, 46f);
    }

    // The HUD's pedals and direction buttons, pressed and released, reach the car's vehicle input through the scene's touch input.
    [Fact]
    public void TouchControlsReachTheVehicle()
    {
        var vp = Drive().vehicleParentReference;
        const string c = Hud + "wdDriveControls/";
        Do("press " + c + "GAS");
        Do("press " + c + "DIR_LEFT");
        Do("wait 0.1");
        Assert.Equal((1f, -1f), (vp.accelInput, vp.steerInput));
        Assert.True(GameObject.Find(c + "DIR_LEFT/controllerRing").GetComponent<TweenColor>().enabled);
        Do("release " + c + "GAS");
        Do("release " + c + "DIR_LEFT");
        Do("press " + c + "BRAKES");
        Do("press " + c + "HANDBRAKE");
        Do("press " + c + "DIR_RIGHT");
        Do("wait 0.1");
        Assert.Equal((0f, 1f, 1f, 1f), (vp.accelInput, vp.brakeInput, vp.ebrakeInput, vp.steerInput));
        Do("release " + c + "DIR_RIGHT");

        // The steering wheel (centred on screen): a finger from its top to its right turns it 90 of its 500 degrees to the right.
        int x = Screen.width / 2, y = Screen.height / 2;
        Do($"press {c}DriveInputWheel {x} {y + 100}");
        Do($"drag {c}DriveInputWheel {x + 100} {y}");
        Do("wait 0.1");
        Assert.Equal(90f / 500, vp.steerInput, 3);
        Do("release " + c + "DriveInputWheel");
        Do("wait 0.1");
        Assert.Equal(0, vp.steerInput);
        Do("press " + c + "DIR_RIGHT");

        // Back from a pause every control is let go.
        Do("tap " + Hud + "wdPauseButton");
        Do("tap GUIPnPause.Continue");
        Do("wait 0.1");
        Assert.Equal((0f, 0f, 0f), (vp.brakeInput, vp.ebrakeInput, vp.steerInput));
    }

    // The pedals and the wheel drive the car: gas raises the HUD's speed and gear, the wheel turns it as it moves, the brake stops it.
    [Fact]
    public void PedalsAndWheelDriveTheCar()
    {
        var car = Drive();
        const string c = Hud + "wdDriveControls/";
        Do("press " + c + "GAS");
        Do("wait 3");
        Do("release " + c + "GAS");
        Assert.Equal(("54", "2"), (Label("lbSpeed"), Label("lbGear")));   // 5 m/s each second: 15 m/s, over first gear's 14
        int x = Screen.width / 2, y = Screen.height / 2;
        Do($"press {c}DriveInputWheel {x} {y + 100}");
        Do($"drag {c}DriveInputWheel {x + 100} {y}");
        Do("wait 1");
        Do("release " + c + "DriveInputWheel");
        Assert.InRange(car.transform.eulerAngles.y, 7, 9);   // a fifth of the wheel at 15 m/s: 8 degrees a second to the right
        Assert.True(car.transform.position.x > 0 && car.transform.position.z > 45);
        Do("press " + c + "BRAKES");
        Do("wait 3");
        Do("release " + c + "BRAKES");
        Do("wait 0.1");
        Assert.Equal(("0", "N"), (Label("lbSpeed"), Label("lbGear")));
    }

    // The traffic spawner rides 40 m ahead of the car's camera (and stretches with speed), leaves it in a challenge (the props hide too)
    // and comes back after;
    // each pooled traffic car takes a paint of its type whenever it is enabled.
    [Fact]
    public void TrafficFollowsTheCarInFreeModeOnly()
    {
        var car = Drive();
        var spawner = Object.FindObjectOfType<TSTrafficSpawner>();
        Assert.Equal("ExteriorCamera", spawner.transform.parent.name);
        Assert.Equal(new Vector3(0, 0, 40), spawner.transform.localPosition);
        Assert.Equal(2, spawner.amount);
        foreach (var p in Object.FindObjectsOfType<PaintTrafficCar>())
            Assert.StartsWith("M_traffic_" + p.GetComponent<DRATAVIOInputGetTrafficAILow>().typeOfVehicle + "_", p.carRenderer[0].sharedMaterial.name);

        car.carRigidbody.velocity = new Vector3(0, 0, car.vehicleParentReference.topSpeed);
        Do("wait 0.1");
        Assert.Equal(160, spawner.despawnDistance, 1);
        Do("tap GUIWdHUD.SwitchCamera");
        Assert.Equal("InteriorCamera", spawner.transform.parent.name);

        Do("tap Scene2GameLogic.ChallengeModeEnter");   // what a challenge's start calls
        Assert.Null(spawner.transform.parent);
        Assert.False(Active("GameplayElements/Breakables"));
        Assert.Equal(new Vector3(0, -1000, 0), spawner.transform.position);
        Do("wait 1.1");
        Assert.False(spawner.gameObject.activeSelf);
        Do("tap Scene2GameLogic.FreeModeEnter");
        Assert.True(spawner.gameObject.activeSelf && Active("GameplayElements/Breakables"));
        Assert.Equal("InteriorCamera", spawner.transform.parent.name);
    }

    // A lamp post falls apart and scores, a box bursts; both are rebuilt once the car is 60 m away. The car's light goes to the nearest
    // streetlight it passes. Day and night follow the clock.
    [Fact]
    public void BreakablePropsComeBackAndDayTurns()
    {
        var car = Drive();
        const string post = "GameplayElements/Breakables/LampPost", box = "GameplayElements/Breakables/Box";
        var hits = 0f;
        DRATAVIOStuntDetect.OnBreakableObjectHit += v => hits += v.value;
        car.carRigidbody.velocity = new Vector3(0, 0, 10);
        Do("enter " + post);
        Do("enter " + box);
        Assert.Equal(75, hits);
        Assert.False(Active(post + "/Body") || Active(box + "/Body"));
        Assert.NotNull(GameObject.Find(post + "/Piece1").GetComponent<Rigidbody>());
        Assert.Equal(Mathf.Lerp(4, 15, 0.5f), GameObject.Find(box + "/Particles").GetComponent<ParticleSystem>().startSpeed);
        Assert.Contains("trigger off", Do("enter " + post));   // scored once until rebuilt

        Do("wait 1.5");
        Assert.False(Active(post + "/Body"));
        car.carRigidbody.velocity = Vector3.zero;
        car.transform.position = new Vector3(0, 0, 120);
        Do("wait 1.1");
        Assert.True(Active(post + "/Body") && Active(box + "/Body"));
        Assert.Null(GameObject.Find(post + "/Piece1").GetComponent<Rigidbody>());
        Assert.Equal(BreakableProp.CRASHABLE_OFF_LAYER, GameObject.Find(post).layer);
        Do("enter " + post);
        Assert.Equal(100, hits);

        var light = car.transform.Find("StreetlightSensor/PointLight") ?? GameObject.Find("Streetlight2/lightTransform/PointLight")?.transform;
        Do("enter Streetlight1");
        Do("enter Streetlight2");
        car.transform.position = new Vector3(0, 0, 55);
        Do("wait 0.6");
        Assert.Equal("Streetlight2/lightTransform/PointLight", Player.PathOf(light));
        Assert.True(light.gameObject.activeSelf);
        Do("leave Streetlight1");
        Do("leave Streetlight2");
        Do("wait 0.6");
        Assert.False(light.gameObject.activeSelf);

        Assert.Equal((Mathf.Sin(Time.time * 0.01f) + 1) / 2, Shader.GetGlobalFloat("_DayNight"), 3);
    }

    // The HUD's top notification (a gas station repairs the car), pause (button and back key), chronometer, car settings and map buttons.
    [Fact]
    public void HudButtons()
    {
        Drive();
        Do("enter GasStations/GasStation_1");
        Assert.Equal("ingame_message_car_repaired", Label("wdTopNotification/lbTopNotification"));
        Do("wait 3.1");
        Assert.False(Active(Hud + "wdTopNotification"));

        Do("tap " + Hud + "wdPauseButton");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("UIRoot2Game/pnPause") && Active("UIRoot2Game/PersistentElements") && !Active(Hud.TrimEnd('/')));
        Do("key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active(Hud.TrimEnd('/')) && !Active("UIRoot2Game/pnPause"));
        Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        Do("tap GUIPnPause.Continue");
        Assert.Equal(1, Time.timeScale);

        Do("tap " + Hud + "wdFreeModeElements/CronosButton");
        Assert.True(Active(Hud + "wdFreeModeElements/cronos"));
        Do("tap " + Hud + "wdFreeModeElements/CronosButton");
        Assert.False(Active(Hud + "wdFreeModeElements/cronos"));

        Do("tap " + Hud + "wdFreeModeElements/CarSettingsButton");
        Do("wait 0.5");
        var settings = GameObject.Find(Hud + "wdFreeModeElements/wdCarSettings").GetComponent<UIWidget>();
        Assert.Equal(1, settings.alpha);
        Do("tap " + Hud + "wdFreeModeElements/CarSettingsButton");
        Do("wait 0.5");
        Assert.False(settings.gameObject.activeSelf);

        Do("tap " + Hud + "wdFreeModeElements/Radar");
        Do("wait 2");
        Assert.True(Loaded("MapAditive"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(ManagerScenes.instance.mapOpen);
        Do("tap " + Hud + "wdFreeModeElements/Radar");   // already open: ignored
        Do("wait 1");
        Assert.Equal(1, Enumerable.Range(0, SceneManager.sceneCount).Count(i => SceneManager.GetSceneAt(i).name == "MapAditive"));
    }

    // The game's UI root takes over from the persistent one (popups open under its camera); the touch controls scale to the screen.
    [Fact]
    public void UiRootSwitchAndResponsiveControls()
    {
        Drive();
        Assert.Equal("UIRoot2Game", UIRoot.list[0].name);
        Assert.Single(UIRoot.list);
        Assert.Equal("UIRoot2Game", UIRootController.currentUIRoot.transform.parent.name);

        var controls = GameObject.Find(Hud + "wdDriveControls").GetComponent<UIWidget>();
        var responsive = controls.GetComponent<UIResponsive>();
        float ratio = responsive.screenWidthLimit / (float)Screen.width, scale = responsive.scaleCurve.Evaluate(ratio);
        Assert.Equal(Mathf.RoundToInt(500 * Screen.dpi / 100), responsive.screenWidthLimit);
        Assert.Equal(scale, controls.transform.localScale.x, 3);
        Assert.Equal(Mathf.RoundToInt(Mathf.RoundToInt(40 * scale) + 90 * responsive.adjustAnchorsCurve.Evaluate(ratio)), controls.leftAnchor.absolute);
        Assert.Equal(Mathf.RoundToInt(260 * scale), controls.topAnchor.absolute);
    }
}
