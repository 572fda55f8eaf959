// Area E2's scene parts: each driven car prefab's rig (drivetrain, cameras, respawn, stunts; 0PreStart), 2Game's base (Scene2GameLogic, touch input,
// UI root with GUIControllerGame, the HUD and its drive buttons) and its additive scenes: the world (2GameWorld) and, in free mode, the traffic (2GameTraffic).
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // After C's part has made the car prefabs (CarStatus, VehicleParent, Rigidbody, MobileInputGet on each driven car's root).
    [Builds("0PreStart", Order = 20)]
    static void E2CarRigs()
    {
        // This needs a ManagerCarInfo in the scene, otherwise FindObjectOfType returns null and
        // the loop throws. Cars with no prefab are skipped.
        foreach (var ci in Object.FindObjectOfType<ManagerCarInfo>().cars)
            if (ci.carPrefab != null) E2Rig(ci.carPrefab.GetComponent<CarStatus>());
    }

    /// <summary>
    /// The prefab root must carry a CarStatus, otherwise s is null and the first line fails.
    /// </summary>
    static void E2Rig(CarStatus s)
    {
        var car = s.gameObject;
        // The car root goes on the player layer, while its detector child goes on the layer that
        // breakable props look for.
        car.layer = BreakableProp.PLAYER_LAYER;
        // The car's first collider, on the layer that breakable props react to (its rigidbody is the car's).
        Add<BoxCollider>(car, "CrashableDetector").gameObject.layer = BreakableProp.CRASHABLE_DETECTOR_LAYER;
        // Engine -> gearbox (R, N, 1..5) -> rear suspension and its wheel: CarStatus.CalculateMaxSpeed walks this chain (7000 / 1 / 314.16 * 0.7 pi = 49 m/s).
        var motor = Add<GasMotor>(car, "Engine");
        // The torque curve is linear, from 0 at key 0 to 1 at key 7.
        motor.torqueCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(7, 1));
        var box = Add<GearboxTransmission>(car, "Transmission");
        // The index follows the array: 0 is reverse (-3.5), 1 is neutral (0) and 2 to 6 are first
        // to fifth. With currentGear 1, each car starts in neutral.
        box.gears = new[] { -3.5f, 0, 3.5f, 2.2f, 1.6f, 1.2f, 1f }.Select(r => new Gear { ratio = r }).ToArray();
        box.currentGear = 1;
        (motor.transmission, motor.outputDrives) = (box, new[] { box.gameObject.AddComponent<DriveForce>() });
        // The four corners are made in the order FL, FR, RL, RR, and each returns its DriveForce.
        // That order is what the indices on the next lines rely on.
        var wheels = new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }.Select(n =>
        {
            var sus = Add<Suspension>(car, n);
            sus.wheel = Add<Wheel>(sus.gameObject, "Wheel");
            return sus.gameObject.AddComponent<DriveForce>();
        }).ToArray();
        // Indices 2 and 3 are the rear pair, so only the rear wheels receive drive; reordering the
        // names array would change which wheels are driven.
        box.outputDrives = new[] { wheels[2], wheels[3] };
        // The engine is handed to the VehicleParent that the earlier part already put on the root.
        s.vehicleParentReference.engine = motor;
        car.AddComponent<VehicleDamage>();

        // Exterior rig (the main camera sits under the pivot) and the interior one, hidden until chosen.
        s.carExterior = Child(car, "carExterior", true).transform;
        s.carInterior = Child(car, "carInterior", false).transform;
        // The paintable meshes: body, windows and the four rims.
        var paint = s.carColorApplyConfiguration;
        // Each slot is a Renderer array; the rims are cast so that the four MeshRenderers form a
        // Renderer[].
        paint.meshbody = new Renderer[] { Add<MeshRenderer>(s.carExterior.gameObject, "Body") };
        paint.window = new Renderer[] { Add<MeshRenderer>(s.carExterior.gameObject, "Windows") };
        paint.rims = Enumerable.Range(1, 4).Select(i => (Renderer)Add<MeshRenderer>(s.carExterior.gameObject, "Rim" + i)).ToArray();
        s.exteriorCameraSystem = Child(car, "exteriorCameraSystem", true);
        s.cameraPivot = Child(s.exteriorCameraSystem, "cameraPivot", true).transform;
        var ext = Add<Camera>(s.cameraPivot.gameObject, "ExteriorCamera");
        ext.gameObject.AddComponent<VehicleAxesCameraController>();
        // The interior pivot is the interior system's own transform, and the interior camera sits
        // directly under it.
        s.interiorCameraSystem = Child(car, "interiorCameraSystem", false);
        s.interiorCameraPivot = s.interiorCameraSystem.transform;
        var inner = Add<Camera>(s.interiorCameraSystem, "InteriorCamera");
        // Both cameras carry the MainCamera tag. Since the interior system starts inactive, only
        // the exterior camera is active at first.
        ext.tag = inner.tag = "MainCamera";
        s.interiorSpeedFeedback = inner.gameObject.AddComponent<SpeedFeedbackInterior>();
        (s.interiorSpeedFeedback.carStatus, s.interiorSpeedFeedback.camera) = (s, inner);
        // CarStatus keeps both camera fields non-public, so they are set by reflection;
        // cameraReference starts on the exterior camera.
        typeof(CarStatus).GetField("exteriorCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(s, ext);
        typeof(CarStatus).GetField("interiorCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(s, inner);
        s.cameraReference = ext;
        s.cameraTransformFollow = Child(car, "cameraTransformFollow", true).transform;
        // The follow point is 1 unit above the root. The reset point is 2 up and 6 behind along
        // local z.
        s.cameraTransformFollow.localPosition = new Vector3(0, 1, 0);
        s.cameraResetTransform = Child(car, "cameraResetTransform", true).transform;
        s.cameraResetTransform.localPosition = new Vector3(0, 2, -6);

        (s.reSpawnBehaviour = car.AddComponent<AxesRepositionCarBehaviour>()).carStatus = s;
        // The stunt detector reads the root transform and the same engine that drives the gearbox.
        var stunts = s.dratavioStuntDetectReference = car.AddComponent<DRATAVIOStuntDetect>();
        (stunts.tr, stunts.engine) = (car.transform, motor);
        // The crash particles object carries a ParticleSystem and its renderer, next to the
        // RubbishParticles that CarStatus keeps.
        var crash = Child(car, "crashParticles", true);
        crash.AddComponent<ParticleSystem>();
        crash.AddComponent<ParticleSystemRenderer>();
        s.crashParticles = crash.AddComponent<RubbishParticles>();
        s.breakableObjectsAudioSource = Add<AudioSource>(car, "breakableObjectsAudioSource");

        // The streetlight sensor moves the car's one point light to the nearest streetlight; the scratch shells report grazes to ScratchDetection.
        var lights = Add<StreetlightController>(car, "StreetlightSensor");
        lights.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // checkTime and light are private, so reflection sets them. The light is an inactive child
        // of the sensor, so it moves with the sensor.
        typeof(StreetlightController).GetField("checkTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lights, 0.5f);
        typeof(StreetlightController).GetField("light", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lights, Child(lights.gameObject, "PointLight", false).transform);
        var scratch = Add<ScratchDetection>(car, "ScratchDetection");
        scratch.stuntDetect = stunts;
        foreach (var role in new[] { ScratchColliderRole.exterior, ScratchColliderRole.interior })
        {
            // The shell names come from the enum's ToString, giving "exteriorShell" and
            // "interiorShell", one trigger box each.
            var shell = Add<ScratchColliderBehaviour>(scratch.gameObject, role + "Shell");
            shell.role = role;
            shell.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
    }

    // The game scene's base: areas D1, D2 and E1 add their parts after it (Order >= 0).
    [Builds("2Game", Order = -20)]
    static void E2Game()
    {
        var logic = Root("Scene2GameLogic", typeof(Scene2GameLogic)).GetComponent<Scene2GameLogic>();
        logic.spawnPoint = Child(logic.gameObject, "spawnPoint", true).transform;
        logic.directionalLightWorld = Root("DirectionalLight").transform;
        // The world light is pitched 50 degrees down and turned -30 degrees about y.
        logic.directionalLightWorld.rotation = Quaternion.Euler(50, -30, 0);
        logic.targetMap = Root("TargetMap", typeof(TargetMap)).GetComponent<TargetMap>();
        (logic.AditiveScenes, logic.AditiveScenesIfNotChallengeMode) = (new[] { "2GameWorld" }, new[] { "2GameTraffic" });
        logic.trafficContainer = Root("TrafficContainer");
        // MobileInput, VehicleAxesInput and DriveInput share one object; the logic keeps only the
        // VehicleAxesInput.
        var input = Root("TouchInput", typeof(MobileInput), typeof(VehicleAxesInput), typeof(DRATAVIO.DriveInput));
        logic.vehicleAxesInput = input.GetComponent<VehicleAxesInput>();
        Root("StuntReader", typeof(StuntReaderFreeMode));
        // The vehicle package's stunt settings: a drift lasts 20 steps' grace (0.2 s) after the slide ends; a barrel roll is a full turn about the car's length.
        var stunts = Root("StuntManager", typeof(StuntManager)).GetComponent<StuntManager>();
        (stunts.driftConnectDelay, stunts.rollStunts) = (20, new[] { new Stunt { name = "BarrelRoll", rotationAxis = Vector3.forward, precision = 0.8f, angleThreshold = 360 } });

        // UIRootController._lastUIRoot is the root it hides (the persistent one), else the wiring would give it a UIRoot of its own.
        var persistentRoot = Object.FindObjectOfType<UIRoot>();
        var ui = Root("UIRoot2Game", typeof(UIRoot), typeof(UIRootController), typeof(GUIControllerGame));
        ui.GetComponent<UIRootController>()._lastUIRoot = persistentRoot;
        Add<UICamera>(ui, "Camera");
        logic.uiRoot2Game = ui.GetComponent<UIRoot>();
        var game = ui.GetComponent<GUIControllerGame>();
        // The exit-challenge loading panel and the persistent elements start hidden; the HUD panel
        // and the entry-point container start active.
        logic.pnLoadingExitChallenge = Add<UIPanel>(ui, "pnLoadingExitChallenge", false);
        logic.pnEntryPoints = Child(ui, "pnEntryPoints", true).transform;
        logic.pnHud = Add<UIPanel>(ui, "pnHud");
        game.persistenElements = Add<GUIControllerPersistentElements>(ui, "PersistentElements", false);
        // D2Game later looks for a GUIWdTopBar among the controller's children, inactive ones
        // included. That is how it can reach a bar under this inactive object.
        CTopBar(game.persistenElements.gameObject);
        var pause = game.guiPnPause = Add<GUIPnPause>(ui, "pnPause", false);
        Button(pause.gameObject, "ContinueButton", pause, "Continue");
        // The HUD is built here, at Order -20, so game.guiWdHUD is already set when D2Game runs at
        // Order 60. D2Game returns early when guiWdHUD is null.
        E2Hud(game, logic.pnHud.gameObject);
    }

    static void E2Hud(GUIControllerGame game, GameObject pnHud)
    {
        var hud = game.guiWdHUD = Add<GUIWdHUD>(pnHud, "wdHUD");
        var go = hud.gameObject;
        hud.guiControllerGame = game;
        hud.spGearFill = Add<UISprite>(go, "spGearFill");
        (hud.lbSpeed, hud.lbGear, hud.lbUnit) = (Add<UILabel>(go, "lbSpeed"), Add<UILabel>(go, "lbGear"), Add<UILabel>(go, "lbUnit"));
        hud.wdTopNotification = Add<UIWidget>(go, "wdTopNotification", false);
        hud.lbTopNotification = Add<UILabel>(hud.wdTopNotification.gameObject, "lbTopNotification");
        var bot = (hud.wdBotNotification = Add<UIWidget>(go, "wdBotNotification", false)).gameObject;
        (hud.lbBotNotification, hud.lbBotProgress, hud.icBotNotification) = (Add<UILabel>(bot, "lbBotNotification"), Add<UILabel>(bot, "lbBotProgress"), Add<UILabel>(bot, "icBotNotification"));
        hud.wdBotCollectableReward = Add<UIWidget>(bot, "wdBotCollectableReward");
        var reward = hud.wdBotCollectableReward.gameObject.AddComponent<GUICollectedReward>();
        (reward.spBulleye, reward.spKit) = (Add<UISprite>(reward.gameObject, "spBulleye"), Add<UISprite>(reward.gameObject, "spKit"));
        hud.wdPauseNotification = Add<UIWidget>(go, "wdPauseNotification", false);
        hud.lbPausenotificacion = Add<UILabel>(hud.wdPauseNotification.gameObject, "lbPausenotificacion");
        // The pause button calls OnPause on the game controller, while the pause panel's Continue
        // button calls the panel itself.
        hud.wdPauseButton = Button(go, "wdPauseButton", game, "OnPause");

        // Car settings: the panel fades in and out (its fade's end hides it), the car icon's ring and shadow follow.
        var offChallenge = Child(go, "wdFreeModeElements", true);
        // This is the only entry in offChallengeElements, so everything under it belongs to one
        // group.
        hud.offChallengeElements = new[] { offChallenge };
        Button(offChallenge, "CarSettingsButton", hud, "ShowCarSettings");
        hud.icCar = Add<UILabel>(offChallenge, "icCar");
        hud.icRing = Add<UILabel>(offChallenge, "icRing");
        hud.spCarShadow = Add<UISprite>(offChallenge, "spCarShadow");
        hud.wdCarSettings = Add<UIWidget>(offChallenge, "wdCarSettings", false);
        // The alpha starts at 0, matching the fade's "from" value, so the hidden panel does not
        // flash at full alpha when the fade first plays.
        hud.wdCarSettings.alpha = 0;
        var fade = hud.wdCarSettings.gameObject.AddComponent<TweenAlpha>();
        (fade.from, fade.to, fade.duration, fade.enabled) = (0, 1, 0.3f, false);
        fade.onFinished.Add(new EventDelegate(hud, "DisableCarSettings"));
        // The car and ring icons are UILabels, and they are listed as UIWidgets so that one loop
        // gives each a disabled TweenColor.
        foreach (var w in new UIWidget[] { hud.icCar, hud.icRing }) w.gameObject.AddComponent<TweenColor>().enabled = false;
        hud.spCarShadow.gameObject.AddComponent<TweenAlpha>().enabled = false;
        // There are two SwitchCamera buttons: one inside the car settings panel and one directly
        // on the HUD. Both call the same HUD method.
        Button(hud.wdCarSettings.gameObject, "SwitchCameraButton", hud, "SwitchCamera");
        // The radar: a minimap kept on the car; a tap on it opens the map.
        hud.radarController = Button(offChallenge, "Radar", hud, "MapFromRadar").gameObject.AddComponent<RadarController>();
        hud.radarController.minimap = Add<Minimap>(hud.radarController.gameObject, "Minimap");
        Button(offChallenge, "CronosButton", hud, "OpenCronos");
        // The cronos panel starts hidden under the free-mode group, and the CronosButton calls
        // OpenCronos.
        hud.cronos = Add<UIPanel>(offChallenge, "cronos", false);
        Button(go, "SwitchCameraButton", hud, "SwitchCamera");

        // The touch controls (scaled and pulled in on narrow screens): pedals, the two direction buttons (ring and shadow tint) and the steering wheel.
        var panel = Add<UIWidget>(go, "wdDriveControls");
        (panel.leftAnchor.absolute, panel.rightAnchor.absolute, panel.bottomAnchor.absolute, panel.topAnchor.absolute) = (40, -40, 20, 260);
        var responsive = panel.gameObject.AddComponent<UIResponsive>();
        (responsive.scaleCurve, responsive.adjustAnchorsCurve, responsive.adjustToLeft) = (AnimationCurve.Linear(0.5f, 1, 2, 0.6f), AnimationCurve.Linear(0.5f, 0, 2, 1), true);
        var controls = panel.gameObject;
        foreach (var f in new[] { GUIDriveButtons.CarFeature.GAS, GUIDriveButtons.CarFeature.BRAKES, GUIDriveButtons.CarFeature.HANDBRAKE, GUIDriveButtons.CarFeature.DIR_LEFT, GUIDriveButtons.CarFeature.DIR_RIGHT })
        {
            var b = Add<GUIDriveButtons>(controls, f.ToString());
            b.gameObject.AddComponent<BoxCollider>();
            b.carFeature = f;
            b.gameObject.AddComponent<TweenScale>().enabled = false;
            // This range test relies on the enum's declared order. Only features declared from
            // DIR_LEFT through DIR_RIGHT get a ring and controller shadow; GAS, BRAKES and
            // HANDBRAKE get a treadle shadow.
            if (f >= GUIDriveButtons.CarFeature.DIR_LEFT && f <= GUIDriveButtons.CarFeature.DIR_RIGHT)
            {
                (b.controllerRing = Add<UILabel>(b.gameObject, "controllerRing")).gameObject.AddComponent<TweenColor>().enabled = false;
                (b.controllerShadow = Add<UISprite>(b.gameObject, "controllerShadow")).gameObject.AddComponent<TweenColor>().enabled = false;
            }
            else (b.treadleShadow = Add<UISprite>(b.gameObject, "treadleShadow")).gameObject.AddComponent<TweenColor>().enabled = false;
        }
        var wheel = Add<UIWidget>(controls, "DriveInputWheel");
        wheel.gameObject.AddComponent<BoxCollider>();
        // The steering wheel gets a BoxCollider for touches plus the package's DriveInputWheel,
        // and no tween.
        wheel.gameObject.AddComponent<DRATAVIO.DriveInputWheel>();
    }

    // The world around the road: the kill zone under it, day and night, two streetlights, breakable props (a lamp post that falls apart, a box that
    // bursts and comes back), the streaming zones around the car, and what a challenge hides.
    [Builds("2GameWorld")]
    static void E2World()
    {
        var guard = Root("CarLifeGuard", typeof(BoxCollider), typeof(CarLifeGuard));
        guard.GetComponent<BoxCollider>().isTrigger = true;
        // The guard's trigger box sits 50 units below the origin.
        guard.transform.position = new Vector3(0, -50, 0);
        Root("DayNightManager", typeof(DayNightManager)).GetComponent<DayNightManager>().speed = 0.01f;
        for (int i = 1; i <= 2; i++)
        {
            var lamp = Root("Streetlight" + i, typeof(BoxCollider), typeof(StreetlightProp));
            (lamp.tag, lamp.transform.position) = ("Streetlight", new Vector3(8, 0, 30 * i));
            lamp.GetComponent<BoxCollider>().isTrigger = true;
            lamp.GetComponent<StreetlightProp>().lightTransform = Child(lamp, "lightTransform", true).transform;
        }

        var props = Root("GameplayElements", typeof(GamePlayElementsVisibility));
        var breakables = Child(props, "Breakables", true);
        // Only the Breakables group is listed, so the world's other objects stay visible whatever
        // GamePlayElementsVisibility does.
        props.GetComponent<GamePlayElementsVisibility>().gameplayElementsToDisable = new[] { breakables };
        // The lamp post scores 25 as LAMP_POST, and the box scores 50 as BOX.
        var bin = E2Prop(breakables, "LampPost", new Vector3(-6, 0, 20), MissionBreakableType.LAMP_POST, 25);
        var fall = bin.AddComponent<BreakableProp>();
        // Each of the two pieces gets its own collider and a link back to the BreakableProp that
        // owns it.
        fall.pieces = Enumerable.Range(1, 2).Select(i =>
        {
            var piece = Add<BreakablePropChild>(bin, "Piece" + i);
            piece.gameObject.AddComponent<BoxCollider>();
            piece.parentBreakableProp = fall;
            return piece;
        }).ToArray();
        (fall.scoreBreakabeProp, fall.soundBreakableProp) = (bin.GetComponent<ScoreBreakableProp>(), bin.AddComponent<SoundBreakableProp>());
        fall.soundBreakableProp.clips = new[] { new AudioClip() };
        var box = E2Prop(breakables, "Box", new Vector3(6, 0, 40), MissionBreakableType.BOX, 50);
        // The explosion effect is stored on the score component and explodes the same Body child
        // that E2Prop made, with respawn switched on.
        var burst = box.GetComponent<ScoreBreakableProp>().explosionEffect = box.AddComponent<BreakablePropExplode>();
        (burst.body, burst.respawn) = (box.GetComponent<ScoreBreakableProp>().Body, true);
        var fx = Child(box, "Particles", true);
        fx.AddComponent<ParticleSystemRenderer>();
        burst.particles = new[] { new ParticleVisualsSetting { particleSystem = fx.AddComponent<ParticleSystem>(), particleColor = Color.red } };

        var streamer = Root("Streamer", typeof(DRATAVIOStreamer)).GetComponent<DRATAVIOStreamer>();
        (streamer.streamingLayerName, streamer.bubbleCenter) = ("Streaming", Object.FindObjectOfType<TargetMap>().transform);
        for (int i = 1; i <= 2; i++)
        {
            var zone = Add<DRATAVIOStreamingZone>(streamer.gameObject, "Zone" + i);
            (zone.zoneName, zone.transform.position) = ("Zone" + i, new Vector3(0, 0, 200 * i));
            zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }
    }

    // A breakable prop: a trigger that scores its value once (the body hides) until it is rebuilt.
    static GameObject E2Prop(GameObject parent, string name, Vector3 at, MissionBreakableType type, float value)
    {
        var go = Child(parent, name, true);
        go.transform.position = at;
        // The prop is put on CRASHABLE_OFF_LAYER, a different layer from the car's
        // CrashableDetector child.
        go.layer = BreakableProp.CRASHABLE_OFF_LAYER;
        go.AddComponent<BoxCollider>().isTrigger = true;
        var score = go.AddComponent<ScoreBreakableProp>();
        score.breakablePropValue = new BreakablePropValue { value = value, breakablePropType = type };
        score.Body = Child(go, "Body", true);
        return go;
    }

    // Free-roam traffic: the launcher puts the spawner ahead of the car's camera and its speed behaviour stretches it; the spawner's pool
    // holds three traffic cars (a saloon, a van and a bus) that the paint pool colours each time they are enabled.
    [Builds("2GameTraffic")]
    static void E2Traffic()
    {
        var launcher = Root("TrafficLauncher");
        var spawner = Add<TSTrafficSpawner>(launcher, "TrafficSpawnerLow");
        (spawner.unusedCarsPosition, spawner.despawnDistance) = (new Vector3(0, -1000, 0), 80);
        var speed = spawner.gameObject.AddComponent<TrafficSpawnerSpeedBehaviour>();
        (speed.trafficSpawner, speed.trafficSpawnerPivot, speed.velocityCurve) = (spawner, Child(spawner.gameObject, "Pivot", true).transform, AnimationCurve.Linear(0, 0, 1, 1));
        launcher.AddComponent<TrafficLauncher>().trafficSpawnerLow = spawner;

        var pool = Root("TrafficCarPaintsPool", typeof(TrafficCarPaintsPool)).GetComponent<TrafficCarPaintsPool>();
        // Each category gets three materials named by type and index; for example, "ban" gives
        // M_traffic_ban_1 to M_traffic_ban_3. All six categories are filled, though only three car
        // types are built below.
        Material[] Paints(string type) => Enumerable.Range(1, 3).Select(i => new Material((Shader)null) { name = "M_traffic_" + type + "_" + i }).ToArray();
        (pool.berlinaCarMaterials, pool.banCarMaterials, pool.suvCarMaterials) = (Paints("berlina"), Paints("ban"), Paints("suv"));
        (pool.pickupCarMaterials, pool.truckCarMaterials, pool.busCarMaterials) = (Paints("pickup"), Paints("truck"), Paints("bus"));
        var cars = Root("TrafficCars");
        int n = 0;
        foreach (var type in new[] { TrafficCarType.berlina, TrafficCarType.ban, TrafficCarType.bus })
        {
            var car = Child(cars, "Traffic_" + type, true);
            // n is incremented after use, so the cars stand at z = 60, 90 and 120, all at x = 4.
            car.transform.position = new Vector3(4, 0, 60 + 30 * n++);
            car.AddComponent<Rigidbody>();
            car.AddComponent<TSTrafficAI>();
            var audio = car.AddComponent<TrafficCarAudioManager>();
            audio.collisionClips = new[] { new AudioClip() };
            audio.maxCollisionMagnitude = 10;
            var driver = car.AddComponent<DRATAVIOInputGetTrafficAILow>();
            (driver.typeOfVehicle, driver.audioManager, driver.rb) = (type, audio, car.GetComponent<Rigidbody>());
            foreach (string w in new[] { "FL", "FR", "RL", "RR" })
            {
                var col = Add<WheelCollider>(car, "Wheel" + w);
                driver.wheels.Add(new AxesSimplePhysicsCarWheel { colliderWheel = col, visualWheel = Child(col.gameObject, "visual", true).transform });
            }
            // These indices follow the loop's order FL, FR, RL, RR: the rear pair drives and the
            // front pair steers.
            driver.tractorWheels = new[] { driver.wheels[2].colliderWheel, driver.wheels[3].colliderWheel };
            driver.steeringWheels = new[] { driver.wheels[0].colliderWheel, driver.wheels[1].colliderWheel };
            (driver.turnLeftLight, driver.turnRightLight) = (Child(car, "turnLeftLight", false), Child(car, "turnRightLight", false));
            car.AddComponent<TrafficCarCollisionDetection>().audioManager = audio;
            // Each car's single Body renderer is the only one its PaintTrafficCar paints.
            car.AddComponent<PaintTrafficCar>().carRenderer = new Renderer[] { Add<MeshRenderer>(car, "Body") };
        }
    }
}
