// Area A1's scene parts: the persistent managers (scenes, prefs, cloud, time, audio, settings), the loading scenes, 0Start, 00Reset and the main menu's start gate.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    [Builds("0PreStart", Order = -50)]
    static void A1Managers()
    {
        Root("ManagerScenes", typeof(ManagerScenes), typeof(SceneLoader));
        var prefs = Root("ManagerPlayerPrefs", typeof(ManagerPlayerPrefs)).GetComponent<ManagerPlayerPrefs>();
        prefs.wdCloudConflict = Prefab("wdCloudConflict", typeof(GUIWdCloudConflict));
        prefs.wdOverriteData = Prefab("wdOverriteData", typeof(GUIWdOverrideCloudData));
        prefs.wdLoginCanceled = Prefab("wdLoginCanceled", typeof(GUIWdLoginCanceled));
        prefs.wdCloudConflictBetweenAccounts = Prefab("wdCloudConflictBetweenAccounts", typeof(GUIWdCloudConflictBetweenUser));
        Root("CloudManager", typeof(CloudManager));
        Root("ManagerTime", typeof(ManagerTime)).GetComponent<ManagerTime>().pnNoInternetGameObject = EngineLoop.NewPrefab("pnNoInternet");

        var audio = Root("ManagerAudio", typeof(ManagerAudio), typeof(EffectsAudioController), typeof(GUIAudioController));
        var ma = audio.GetComponent<ManagerAudio>();
        ma.masterMixer = new AudioMixer();
        foreach (var (field, group) in new[] { ("masterGroup", AudioGroup.MASTER), ("musicGroup", AudioGroup.MUSIC), ("fxGroup", AudioGroup.FX),
            ("carFxGroup", AudioGroup.CAR_FX), ("gameplayFxGroup", AudioGroup.GAMEPLAY_FX), ("guiGroup", AudioGroup.GUI) })
        {
            var g = Add<AudioGroupController>(audio, field);
            (g.audioGroup, g.volCurve) = (group, AnimationCurve.Linear(0, 0, 1, 1));
            typeof(ManagerAudio).GetField(field).SetValue(ma, g);
        }
        var fx = audio.GetComponent<EffectsAudioController>();
        fx.audioSources = new[] { Add<AudioSource>(audio, "audioSource0"), Add<AudioSource>(audio, "audioSource1") };
        (fx.rouletteClipsIn, fx.rouletteClipsOut, fx.rouletteClipsWin) = (A1Clips(1), A1Clips(1), A1Clips(1)[0]);
        (fx.startRewindAS, fx.loopRewindAS, fx.endRewindAS) = (Add<AudioSource>(audio, "startRewindAS"), Add<AudioSource>(audio, "loopRewindAS"), Add<AudioSource>(audio, "endRewindAS"));
        (fx.startRewindAS.clip, fx.loopRewindAS.clip, fx.endRewindAS.clip) = (A1Clips(1)[0], A1Clips(1)[0], A1Clips(1)[0]);
        audio.GetComponent<GUIAudioController>().clips = A1Clips(Enum.GetValues(typeof(GUIAudioClip)).Length);
        var music = Root("MusicAudioController", typeof(MusicAudioController)).GetComponent<MusicAudioController>();
        (music.mainMenuClips, music.freeRoamClips, music.interiorClips) = (A1Clips(1), A1Clips(2), A1Clips(1));

        Root("ManagerPlayerSettigns", typeof(ManagerPlayerSettigns));
        Root("QualityManager", typeof(QualityManager));
        Root("RemoteDataManager", typeof(RemoteDataManager));
        Root("BackButton", typeof(BackButton));
        Root("AutoSave", typeof(AutoSave));
        Root("PreGoToStart", typeof(PreGoToStart));
        // The persistent UI root (UIRootController hides it behind each scene's own root); the cloud popups open under its camera.
        Add<UICamera>(Root("UIRoot", typeof(UIRoot)), "Camera");
    }

    // ManagerTime's timeables: the other areas' 0PreStart roots holding one ITimeable each (the cars under ManagerCarInfo register themselves).
    [Builds("0PreStart", Order = 100)]
    static void A1Timeables()
    {
        var names = new[] { "ManagerTickets", "ManagerRoulette", "ManagerGacha", "ManagerOffer", "IAPChronometer", "ManagerAdsChronometer", "ManagerChallengeChronometer",
            "BulleyeChronometer", "PhotoChronometer", "GasStationChronoController", "ManagerCarInfo", "MissionSlot1", "MissionSlot2", "MissionSlot3" };
        var roots = SceneManager.GetSceneByName("0PreStart").GetRootGameObjects();
        UnityEngine.Object.FindObjectOfType<ManagerTime>().timeablesObjects = names.Select(n => roots.FirstOrDefault(r => r.name == n)).Where(g => g != null).ToList();
    }

    // 0Start only sends the game on to the main menu, behind the first loading screen.
    [Builds("0Start")] static void A1Start() => Root("StartMainScene", typeof(StartMainScene));

    // The first loading screen outlives 0Start's Single load of 1MainMenu (it removes itself in Close), so it is kept alive like the managers; the wiring does not reach it, so it is filled here.
    [Builds("LoadingScene0Start")]
    static void A1LoadingStart()
    {
        var go = Root("LoadingScene0Start", typeof(SceneLoadingTutorialController));
        var c = go.GetComponent<SceneLoadingTutorialController>();
        c.GUILoadingTutorial = Add<UIWidget>(go, "GUILoadingTutorial");
        c.wdPlayButton = Add<UIWidget>(go, "wdPlayButton");
        Tap(c.wdPlayButton, c, "CloseWindow");
        c.wdLoading = Add<UIWidget>(go, "wdLoading");
        c.wdMsgLoadingContainer = Add<UIWidget>(go, "wdMsgLoadingContainer");
        c.lbLoadPercentage = Add<UILabel>(c.wdLoading.gameObject, "lbLoadPercentage");
        c.spFill = Add<UISprite>(c.wdLoading.gameObject, "spFill");
        c.spFillShadow = Add<UISprite>(c.wdLoading.gameObject, "spFillShadow");
        var lang = Add<GUIWdLanguageButtonTutorial>(c.GUILoadingTutorial.gameObject, "btnLanguage");
        lang.image = lang.gameObject.AddComponent<UnityEngine.UI.Image>();
        UnityEngine.Object.DontDestroyOnLoad(go);
    }

    [Builds("LoadingScene")] static void A1Loading() => A1LoadingRoot("LoadingScene", true);
    // Before a reset the prefs were just rewritten from the cloud: the overlay launches no autosave.
    [Builds("LoadingSceneReset")] static void A1LoadingReset() => A1LoadingRoot("LoadingSceneReset", false);

    static void A1LoadingRoot(string name, bool autoSave)
    {
        var go = Root(name, typeof(LoadingScene), typeof(LoadingMsg));
        go.GetComponent<LoadingScene>().mustLaunchAutoSave = autoSave;
        go.GetComponent<LoadingMsg>().msgKeys = new[] { "loading_tip_1", "loading_tip_2", "loading_tip_3" };
    }

    // After the reset signal nothing in the tree loads on, so the reset scene restarts the way 0Start does.
    [Builds("00Reset")] static void A1Reset() => Root("ResetScene", typeof(ResetScene), typeof(StartMainScene));

    // The main menu's start gate goes first, so its OnEnable hides the UI root before the root's own components wake; the first loading screen shows it again.
    [Builds("1MainMenu", Order = -50)] static void A1MainMenuGate() => Root("SceneMainLogic", typeof(SceneMainLogic));

    [Builds("1MainMenu", Order = 100)]
    static void A1MainMenuRoot() =>
        UnityEngine.Object.FindObjectOfType<SceneMainLogic>().uiRootGame = SceneManager.GetSceneByName("1MainMenu").GetRootGameObjects().Select(r => r.GetComponent<UIRoot>()).FirstOrDefault(r => r != null);

    // The top bar's settings panel: quality, units and car camera toggles, the cloud and leaderboard tiles, the flag button, a volume slider and a mute
    // button per sound group; the cloud icon sits on the top bar.
    [Builds("1MainMenu", Order = 60)] static void A1MenuSettings() => A1Settings("1MainMenu");
    // The pause menu's top bar in 2Game holds the same panel (its car camera switch moves the driven car's camera).
    [Builds("2Game", Order = 60)] static void A1GameSettings() => A1Settings("2Game");

    static void A1Settings(string scene)
    {
        var bar = SceneManager.GetSceneByName(scene).GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<GUIWdTopBar>(true)).First();
        Add<GUICloudState>(bar.gameObject, "wdCloudState");
        var pn = bar.pnSettings.gameObject;
        var q = Add<GUIWdPlayerSettingsQuality>(pn, "Quality");
        q.toggleQuality = new[] { Quality.HIGH, Quality.LOW }.Select(v => { var t = A1Toggle<GUIWdToggleQuality>(q, v.ToString(), 3); t.quality = v; return t; }).ToArray();
        var u = Add<GUIWdPlayerSettingsUnits>(pn, "Units");
        u.toggleUnit = new[] { Units.KMH, Units.MPH }.Select(v => { var t = A1Toggle<GUIWdToggleUnits>(u, v.ToString(), 1); t.units = v; return t; }).ToArray();
        var c = Add<GUIWdPlayerSettingsCarCamera>(pn, "CarCamera");
        c.guiWdToggleElements = new[] { CarCamera.BACK_CAMERA, CarCamera.INNER_CAMERA }.Select(v => { var t = A1Toggle<GUIWdToggleCarCamera>(c, v.ToString(), 2); t.carCamera = v; return t; }).ToArray();
        var cloud = Add<GUIWdPlayerSettingsCloudSystem>(pn, "Cloud");
        Tap(cloud, cloud, "ConnectToCloudSystem");
        cloud.guiWdPlayerSettingsLeaderboards = Add<GUIWdPlayerSettingsLeaderboards>(pn, "Leaderboards");
        Tap(cloud.guiWdPlayerSettingsLeaderboards, cloud.guiWdPlayerSettingsLeaderboards, "ShowLedearBoards");
        Add<GUIWdLanguageButton>(pn, "Language");
        foreach (AudioGroup g in Enum.GetValues(typeof(AudioGroup)))
        {
            // Each mute button stands before its slider, so it is awake when the slider's first saved value refreshes it.
            var mute = Add<MuteGroupButton>(pn, "Mute" + g);
            mute.audioGroup = g;
            Tap(mute, mute, "SetMute");
            var slider = Add<UISlider>(pn, "Volume" + g);
            var vs = slider.gameObject.AddComponent<VolumeSlider>();
            vs.audioGroup = g;
            var ed = new EventDelegate(vs, "OnValueChange");
            ed.parameters[0] = new EventDelegate.Parameter(slider, "value");
            slider.onChange.Add(ed);
            vs.muteGroupButton = mute;
        }
    }

    // 2Game's world doors: driving into one loads the garage (main menu) or a workshop, to come back at the door's spawn point (the game has no car-store screen).
    [Builds("2Game", Order = 80)]
    static void A1Doors()
    {
        var pois = UnityEngine.Object.FindObjectOfType<ManagerPOIInfo>().poisMap;
        A1Door<POIGarage>("DoorGarage", MainScene.MAIN_MENU, pois.poisGarageInfo[0]).poiInfo = pois.poisGarageInfo[0];
        for (int i = 0; i < pois.poisWorkshopInfo.Count; i++) A1Door<POIWorkshop>("DoorWorkshop" + (i + 1), MainScene.WORKSHOP, pois.poisWorkshopInfo[i]).poiInfo = pois.poisWorkshopInfo[i];
    }

    static T A1Door<T>(string name, MainScene scene, POIInfo at) where T : Component
    {
        var go = Root(name, typeof(BoxCollider), typeof(T), typeof(GoToSceneInGame));
        (go.GetComponent<BoxCollider>().isTrigger, go.transform.position) = (true, at.position);
        var door = go.GetComponent<GoToSceneInGame>();
        door.mainScene = scene;
        door.spawnPointReference = Child(go, "spawnPoint").transform;
        door.spawnPointReference.position = at.spawnPoint;
        return go.GetComponent<T>();
    }

    static T A1Toggle<T>(MonoBehaviour panel, string name, int group) where T : UIToggle
    {
        var t = Add<T>(panel.gameObject, name);
        t.group = group;
        t.onChange.Add(new EventDelegate(panel, "OnValueChange"));
        return t;
    }

    static AudioClip[] A1Clips(int n) => Enumerable.Range(0, n).Select(i => new AudioClip { length = 120 }).ToArray();
}
