// Area A1's jobs as the player runs them: saving, time away, settings, sound, cloud save, loading tips, the back button.
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test drives the game with text commands through GameSetup.Do and then checks manager state,
/// scene flags, UI labels or the command's returned log. Dispose puts back the environment
/// variables that the tests change.
/// </summary>
public class A1Tests : IDisposable
{
    const string Pn = "UIRoot/PersistentElements/TopBar/pnSettings/";
    /// <summary>
    /// Both are read when the test object is built, before any test sets them, so Dispose can
    /// restore them. GAME_PLAYER_ID is not captured, and Dispose clears it instead.
    /// </summary>
    readonly string timeServer = Environment.GetEnvironmentVariable("GAME_TIME_SERVER"), s3 = Environment.GetEnvironmentVariable("GAME_S3_DIR");


    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so a server, folder or
    /// player id set by one test does not carry into the next.
    /// </summary>
    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", null);
        Environment.SetEnvironmentVariable("GAME_TIME_SERVER", timeServer);
        Environment.SetEnvironmentVariable("GAME_S3_DIR", s3);
    }

    // Past the first-run screen into the main menu.
    static void Play()
    {
        // The play button is tapped only after the first wait has let the first-run screen load.
        // The last wait gives the main menu time to come up before the caller's next command.
        GameSetup.Do("wait 10");
        GameSetup.Do("tap LoadingScene0Start/wdPlayButton");
        GameSetup.Do("wait 1");
    }

    /// <summary>
    /// Returns null when no active object of the type is loaded. The tests use that null to tell
    /// that a window has closed.
    /// </summary>
    static T Live<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for a missing path and
    /// for a hidden object.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path) != null;
    /// <summary>
    /// Reads an exposed parameter of the master mixer by name. The bool that GetFloat returns is
    /// not checked.
    /// </summary>
    static float Mixer(string name) { ManagerAudio.instance.masterMixer.GetFloat(name, out float v); return v; }
    static string Key(string k) => Application.bundleIdentifier + k;
    /// <summary>
    /// The file for player p lives under persistentDataPath/GooglePlayGames/p/. The tests read,
    /// write and re-date it to set up and check cloud saves.
    /// </summary>
    static string CloudFile(string player) => Path.Combine(Application.persistentDataPath, "GooglePlayGames", player, Application.bundleIdentifier + "_SavedGame_test2.sav");

    [Fact]
    public void SavedStateIsReadBackOnTheNextStart()
    {
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("wait 5");
        DateTime clock = ManagerTime.instance.lastDateTime;
        GameSetup.NextStart();
        GameSetup.Do("wait 1");
        var prefs = ManagerPlayerPrefs.instance.prefsData;
        // The waits before this point add up to 16 seconds (10 + 1 in Play, plus 5 here). The
        // range 15 to 30 allows for time spent between commands.
        Assert.InRange(prefs.playerGlobalPlayTime, 15f, 30f);
        Assert.Contains("obscured." + Key("_ManagerTime"), prefs.keys);
        Assert.Equal(AndroidJavaObject.DeviceId, prefs.id);
        // TEMPlastDateTime holds the clock as read back at start. Staying within one second of the
        // earlier clock shows that no time away was added for an immediate restart.
        Assert.InRange((ManagerTime.instance.TEMPlastDateTime - clock).TotalSeconds, -1, 1);
    }

    [Fact]
    public void TimeAwayIsAddedToEveryTimeable()
    {
        GameSetup.FirstStart();
        Play();
        DateTime clock = ManagerTime.instance.lastDateTime;
        // The quit comes first so that anything it saves is written before the edit, and cannot
        // overwrite the older clock. PlayerPrefs.Save flushes the edit to storage before the next
        // start reads it.
        Player.Quit();
        // An hour away: the clock that the game stored is an hour older than the time server's.
        ObscuredPrefs.SetString(Key("_ManagerTime"), clock.AddHours(-1).ToString());
        PlayerPrefs.Save();
        GameSetup.NextStart();
        GameSetup.Do("wait 3");
        Assert.InRange(ManagerTime.instance.TEMP_timeInLastTime, 3580, 3610);
        Assert.Contains("pnOffer/lbCrono: 22:59:", GameSetup.Do("show GUIWdTopBar"));
    }

    [Fact]
    public void AStartOnALaterDayThanTheStoredClockAndAMonthsEndAreEachOneNewDay()
    {
        GameSetup.FirstStart();
        Play();
        DateTime clock = ManagerTime.instance.lastDateTime;
        Player.Quit();
        ObscuredPrefs.SetString(Key("_ManagerTime"), clock.AddDays(-1).ToString());
        PlayerPrefs.Save();
        GameSetup.NextStart();
        int days = 0;
        // The handler is attached before the wait, so it counts each new day raised while the
        // following waits run.
        ManagerTime.OnNewDay += () => days++;
        GameSetup.Do("wait 5");
        Assert.Equal(1, days);
        Assert.Equal(1, ManagerAnalitycs.instance.managerData.consecutiveDaysPlaying);   // played yesterday and today: a streak of one
        // The clock is set two seconds before midnight on a month's last day, with today at 31.
        // The five-second wait carries it into the 1st, and the count reaching 2 shows the change
        // is caught even though the day number drops.
        ManagerTime.instance.lastDateTime = new DateTime(2026, 1, 31, 23, 59, 58); // the clock runs on from a month's last day to the 1st
        ManagerTime.instance.today = 31;
        GameSetup.Do("wait 5");
        Assert.Equal(2, days);
    }

    [Fact]
    public void AfterALongPauseTheClockAsksTheServerAgainAndKeepsOneSecondASecond()
    {
        GameSetup.FirstStart();
        Play();
        // The game is held paused for 95 seconds. The check then looks for the time manager's
        // re-request message in the log returned by resume.
        GameSetup.Do("pause");
        GameSetup.Do("wait 95");
        Assert.Contains("volvemos a pedir la hora de internet", GameSetup.Do("resume"));
        GameSetup.Do("wait 2");
        Assert.True(ManagerTime.instance.isInternetAvailable);
        DateTime before = ManagerTime.instance.lastDateTime;
        GameSetup.Do("wait 10");
        // Ten seconds of waiting must move the clock by 9 to 11 seconds after the re-sync, so it
        // advances with real time instead of jumping.
        Assert.InRange((ManagerTime.instance.lastDateTime - before).TotalSeconds, 9, 11);
    }

    [Fact]
    public void WithoutTimeServerTheNoInternetPopUpShowsAndCloudWaits()
    {
        Environment.SetEnvironmentVariable("GAME_TIME_SERVER", "127.0.0.2");
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p1");
        GameSetup.FirstStart();
        Play();
        Assert.False(ManagerTime.instance.isInternetAvailable);
        Assert.True(Active("UIRoot/Camera/pnNoInternet"));   // the garage screen asks for it as the menu opens
        Assert.Contains("internet is not started", GameSetup.Do("tap GUIControllerMainMenu.GoToGame"));
    }

    [Fact]
    public void SettingsAreStoredReadBackAndApplied()
    {
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("wait 0.1");
        // Each control is tapped once in order. The one Language tap switches the language to ES,
        // as the next checks require.
        foreach (string t in new[] { "Quality/LOW", "Units/MPH", "CarCamera/INNER_CAMERA", "Language" }) GameSetup.Do("tap " + Pn + t);
        Assert.True(TireMarkCreate.disableOnStart);
        Assert.Equal("ES", Localization.language);
        Assert.Equal("ES", GameObject.Find(Pn + "Language/spFlagIcon").GetComponent<UISprite>().spriteName);
        // The back key must close the settings panel. Its path is the prefix without the trailing
        // slash.
        GameSetup.Do("key Escape");
        Assert.False(Active(Pn.TrimEnd('/')));

        GameSetup.NextStart();
        GameSetup.Do("wait 10");
        var s = ManagerPlayerSettigns.instance;
        // Comparing one tuple checks all four stored settings in a single assertion after the
        // restart.
        Assert.Equal((Quality.LOW, Units.MPH, CarCamera.INNER_CAMERA, Languages.ES), (s.quality, s.units, s.carCamera, s.language));
        Assert.True(TireMarkCreate.disableOnStart);
        Assert.Equal("ES", Localization.language);
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("wait 0.1");
        // The toggles must be rebuilt from the stored settings when the panel reopens. BACK_CAMERA
        // is off because INNER_CAMERA was chosen.
        Assert.True(GameObject.Find(Pn + "Quality/LOW").GetComponent<UIToggle>().value);
        Assert.True(GameObject.Find(Pn + "Units/MPH").GetComponent<UIToggle>().value);
        Assert.False(GameObject.Find(Pn + "CarCamera/BACK_CAMERA").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void VolumesAndMuteReachTheMixer()
    {
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("wait 0.1");
        // Sets the slider value directly, as a drag would. The mixer is read straight afterwards,
        // so it must update at once, to -60 for 0.25.
        GameObject.Find(Pn + "VolumeMUSIC").GetComponent<UISlider>().value = 0.25f;   // the player drags the music slider
        Assert.Equal(-60f, Mixer("MusicVol"));
        GameSetup.Do("tap " + Pn + "MuteFX");
        // Muting sets FxVol to -80, and the mute button swaps its sprites to match.
        Assert.Equal(-80f, Mixer("FxVol"));
        Assert.True(Active(Pn + "MuteFX/mutedSprite"));
        Assert.False(Active(Pn + "MuteFX/unmutedSprite"));

        GameSetup.NextStart();
        GameSetup.Do("wait 10");
        Assert.Equal(-60f, Mixer("MusicVol"));
        Assert.Equal(0f, Mixer("FxVol"));   // a mute is not stored
        Assert.DoesNotContain("Error", GameSetup.Do("tap GUIWdTopBar.ShowSettings"));   // the saved volume refreshes its awake mute button
        GameSetup.Do("wait 0.1");
        // The slider is rebuilt from the stored music volume, not from a default.
        Assert.Equal(0.25f, GameObject.Find(Pn + "VolumeMUSIC").GetComponent<UISlider>().value);
    }

    [Fact]
    public void CloudAndLeaderboardTilesSignIn()
    {
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("wait 0.1");
        Assert.Contains("Cloud/lbText: cloud_saving_not_activated", GameSetup.Do("show GUIWdPlayerSettingsCloudSystem"));
        // Before sign-in, tapping the leaderboard tile must not open the leaderboard UI.
        Assert.DoesNotContain("ShowLeaderboardUI", GameSetup.Do("tap " + Pn + "Leaderboards"));
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p1");
        GameSetup.Do("tap " + Pn + "Cloud");
        Assert.Contains("Cloud/lbText: cloud_saving_activated", GameSetup.Do("show GUIWdPlayerSettingsCloudSystem"));
        // After sign-in, the leaderboard tile's background turns to the signed-in colour, and its
        // tap now opens the leaderboard UI.
        Assert.Equal(GUIUtils.instance.VerdeAguaClaro, GameObject.Find(Pn + "Leaderboards/spBakcground").GetComponent<UISprite>().color);
        Assert.Equal("p1", ManagerPlayerPrefs.instance.prefsData.idGooglePlay);
        Assert.Contains("ShowLeaderboardUI", GameSetup.Do("tap " + Pn + "Leaderboards"));
    }

    // Device A signs in as p1, sets miles and drives off: the loading screen writes the cloud copy. Then a fresh device B with that cloud copy.
    static string CloudFromAnotherDevice()
    {
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p1");
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("wait 0.1");
        GameSetup.Do("tap " + Pn + "Units/MPH");
        ManagerRoulette.instance.SetPrizeWinned(EconomyManager.instance.rouletteDAO.GetPrizes()[0]);   // a spin won and not yet claimed
        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        GameSetup.Do("wait 0.1");
        // Going to the game wrote this file. It must hold the signed-in id and the MPH setting
        // before it is carried to the second device.
        string cloud = File.ReadAllText(CloudFile("p1"));
        Assert.Contains("\"idGooglePlay\":\"p1\"", cloud);
        Assert.Contains("s:MPH", cloud);
        // FirstStart after the quit begins a fresh device. The saved text is then written back
        // under p1's folder, so this device finds a cloud copy it did not write, and the
        // ten-second wait lets the start read it.
        Player.Quit();
        GameSetup.FirstStart();
        Directory.CreateDirectory(Path.GetDirectoryName(CloudFile("p1")));
        File.WriteAllText(CloudFile("p1"), cloud);
        GameSetup.Do("wait 10");
        return cloud;
    }

    [Fact]
    public void CloudCopyWithMorePlayTimeOpensTheConflictAndChoosingCloudOverwritesThePrefs()
    {
        CloudFromAnotherDevice();
        string boards = GameSetup.Do("show GUIWdCloudConflict");
        // The fresh device has played no time, while the cloud side shows the ten-odd seconds
        // device A ran, so the cloud copy counts as the one with more play.
        Assert.Contains("currentData/lblTimePlayed: 00:00", boards);
        Assert.Matches("cloudData/lblTimePlayed: 00:1[0-9]", boards);
        // Nothing from the cloud copy is applied until the player chooses.
        Assert.Equal(Units.KMH, ManagerPlayerSettigns.instance.units);
        GameSetup.Do("tap GUIWdCloudConflict.ChooseCloud");
        GameSetup.Do("tap GUIWdCloudConflict.Accept");
        Assert.Contains("lblMessageInfo: permission_progress_conflict_keep_cloud_description", GameSetup.Do("show GUIWdOverrideCloudData"));
        GameSetup.Do("tap GUIWdOverrideCloudData.OverrideDataFromCloud");
        GameSetup.Do("wait 1");
        // One second after the override, the main scene reads RESET. After three more seconds, the
        // main menu has been loaded again.
        Assert.Equal(MainScene.RESET, ManagerScenes.instance.GetCurrentMainScene());
        GameSetup.Do("wait 3");
        Assert.True(SceneManager.GetSceneByName("1MainMenu").isLoaded);
        Assert.Equal(Units.MPH, ManagerPlayerSettigns.instance.units);
        // The unclaimed prize set on device A comes back from the cloud copy.
        Assert.Equal(EconomyManager.instance.rouletteDAO.GetPrizes()[0].id, ManagerRoulette.instance.prizeNotClaimed.id);
        Assert.InRange(ManagerPlayerPrefs.instance.prefsData.playerGlobalPlayTime, 10f, 30f);
        // Still MPH after another restart, so the cloud data were written to the local prefs and
        // not only held in memory.
        GameSetup.NextStart();
        Assert.Equal(Units.MPH, ManagerPlayerSettigns.instance.units);
    }

    [Fact]
    public void KeepingLocalOverwritesTheCloudAndBackReturnsToTheConflict()
    {
        CloudFromAnotherDevice();
        GameSetup.Do("tap GUIWdCloudConflict.ChooseLocal");
        GameSetup.Do("tap GUIWdCloudConflict.Accept");
        Assert.Contains("permission_progress_conflict_keep_local_description", GameSetup.Do("show GUIWdOverrideCloudData"));
        // The back key closes only the override window and returns to the conflict window.
        GameSetup.Do("key Escape");
        Assert.Null(Live<GUIWdOverrideCloudData>());
        Assert.NotNull(Live<GUIWdCloudConflict>());
        GameSetup.Do("key Escape");   // the conflict window keeps the back button
        Assert.NotNull(Live<GUIWdCloudConflict>());
        GameSetup.Do("tap GUIWdCloudConflict.ChooseLocal");
        GameSetup.Do("tap GUIWdCloudConflict.Accept");
        // The same confirm button that took the cloud copy in the previous test here writes the
        // local data over the cloud file. The MPH mark is gone from the file, and the local KMH
        // setting stays.
        GameSetup.Do("tap GUIWdOverrideCloudData.OverrideDataFromCloud");
        GameSetup.Do("wait 1");
        Assert.DoesNotContain("s:MPH", File.ReadAllText(CloudFile("p1")));
        Assert.Equal(Units.KMH, ManagerPlayerSettigns.instance.units);
        Assert.True(SceneManager.GetSceneByName("1MainMenu").isLoaded);
    }

    [Fact]
    public void AnotherAccountOrNoSignInOpenTheirWindows()
    {
        GameSetup.FirstStart();
        GameSetup.Do("wait 0.5");
        // GAME_PLAYER_ID is unset here, so the first-run sign-in fails, and half a second in, its
        // window is open.
        Assert.NotNull(Live<GUIWdLoginCanceled>());   // the first-run screen's sign-in failed
        GameSetup.Do("tap GUIWdLoginCanceled.ContinueAnyway");
        GameSetup.Do("wait 0.1");
        Assert.Null(Live<GUIWdLoginCanceled>());
        Play();
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p1");
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("tap " + Pn + "Cloud");
        Assert.Equal("p1", ManagerPlayerPrefs.instance.prefsData.idGooglePlay);

        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p2");
        // The next start signs in as p2 while p1 is stored, which opens the window for a conflict
        // between users. The back button is off while that window is open.
        GameSetup.NextStart();
        GameSetup.Do("wait 10");
        Assert.NotNull(Live<GUIWdCloudConflictBetweenUser>());
        Assert.False(BackButton.instance.enabled);
        GameSetup.Do("tap GUIWdCloudConflictBetweenUser.ChooseLocal");
        GameSetup.Do("wait 0.1");
        // Choosing local turns the back button back on and disables the cloud for this user
        // conflict.
        Assert.True(BackButton.instance.enabled);
        Assert.True(ManagerPlayerPrefs.instance.disableCloudByConflictUser);
        GameSetup.Do("tap GUIWdTopBar.ShowSettings");
        GameSetup.Do("wait 0.1");
        GameSetup.Do("tap " + Pn + "Cloud");   // signing in again asks once more
        // Both logs are joined, so ResetGameApp is found whether it appears at the tap or during
        // the second after it.
        Assert.Contains("ResetGameApp", GameSetup.Do("tap GUIWdCloudConflictBetweenUser.ChooseCloud") + GameSetup.Do("wait 1"));
        Assert.Equal("p2", ManagerPlayerPrefs.instance.prefsData.idGooglePlay);
        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        // After choosing the cloud, p2 is the stored id, and going to the game writes p2's own
        // cloud file.
        Assert.True(File.Exists(CloudFile("p2")));
    }

    [Fact]
    public void CloudIconShowsASaveRunningAndASaveQueued()
    {
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", "p1");
        GameSetup.FirstStart();
        // The cloud copy is dated ahead of this device's clock: the write deletes it first and takes half a second.
        Directory.CreateDirectory(Path.GetDirectoryName(CloudFile("p1")));
        File.WriteAllText(CloudFile("p1"), "");
        // Dated an hour after the current time.
        File.SetLastWriteTimeUtc(CloudFile("p1"), DateTime.UtcNow.AddHours(1));
        Play();
        var icon = Live<GUICloudState>();
        // Before any save, the cloud icon is hidden.
        Assert.False(icon.wdCloud.gameObject.activeSelf);
        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        GameSetup.Do("wait 0.1");
        // The icon shows while the write runs. The queued sprite stays off because no second save
        // is waiting yet.
        Assert.True(icon.wdCloud.gameObject.activeSelf);
        Assert.False(icon.spMustSave.gameObject.activeSelf);
        bool queued = false;
        // Using |= keeps a single true. The flag records whether the queued sprite was already
        // visible at any event that reported a save must run.
        CloudManager.OnGameCloudMustSaved += must => queued |= must && icon.spMustSave.gameObject.activeSelf;
        Player.Quit();   // the player leaves while the save runs: the quit's save waits its turn, and the icon shows it
        Assert.True(queued);
    }

    [Fact]
    public void LoadingScreensShowRotatingTipsAndHoldTheBackButton()
    {
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        GameSetup.Do("wait 0.1");
        // The first loading screen shows the first tip.
        Assert.Contains("LoadingScene/lbMsg: loading_tip_1", GameSetup.Do("show LoadingMsg"));
        // During loading, the back key neither leaves the loading scene nor opens the
        // close-application pop-up.
        GameSetup.Do("key Escape");
        Assert.True(SceneManager.GetSceneByName("LoadingScene").isLoaded);
        Assert.False(Active("UIRoot/pnPopUpCloseApplication"));
        // After 1.1 seconds, the game scene is loaded, while the loading scene is still up with
        // its next tip.
        GameSetup.Do("wait 1.1");
        Assert.True(SceneManager.GetSceneByName("2Game").isLoaded);
        Assert.Contains("LoadingScene/lbMsg: loading_tip_2", GameSetup.Do("show LoadingMsg"));   // the game's own loading screen goes on with the next tip
        GameSetup.Do("wait 1");
        Assert.False(SceneManager.GetSceneByName("LoadingScene").isLoaded);   // and leaves once the game's scenes are in
    }

    [Fact]
    public void MusicFollowsTheSceneEffectsPlayAndPauseMutesTheCar()
    {
        GameSetup.FirstStart();
        Play();
        var music = Live<MusicAudioController>();
        // In the main menu, the first menu clip plays at a volume above zero, while the free-roam
        // source stays silent.
        Assert.True(music.mainMenuSource.isPlaying && music.mainMenuSource.clip == music.mainMenuClips[0] && music.mainMenuSource.volume > 0);
        Assert.Equal(0f, music.freeRoamSource.volume);
        var fx = Live<EffectsAudioController>();
        GameSetup.Do("tap ManagerRoulette.LaunchRoulette");
        GameSetup.Do("wait 0.1");
        // Starting the free spin plays the first spin-in clip on one of the effect sources.
        // Stopping it plays the first spin-out clip.
        GameSetup.Do("tap RouletteController.TirarRuletaGratis");
        Assert.Contains(fx.audioSources, a => a.isPlaying && a.clip == fx.rouletteClipsIn[0]);
        GameSetup.Do("tap RouletteController.ParaRuleta");
        Assert.Contains(fx.audioSources, a => a.isPlaying && a.clip == fx.rouletteClipsOut[0]);
        GameSetup.Do("tap ManagerRoulette.CloseRoulette");

        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        GameSetup.Do("wait 3");
        GameSetup.Do("tap GUIPnTutoIngame.Complete");   // the first drive's tip had paused the game
        GameSetup.Do("wait 1");
        // In the game, the free-roam source plays one of its clips and the menu music gives way.
        Assert.True(music.freeRoamSource.isPlaying && music.freeRoamClips.Contains(music.freeRoamSource.clip) && music.freeRoamSource.volume > 0);
        GameSetup.Do("tap GUIControllerGame.OnPause");
        // Pausing stops time and sets both car and gameplay effects to -80, while the music stays
        // at 0.
        Assert.Equal((0f, -80f, -80f, 0f), (Time.timeScale, Mixer("CarFxVol"), Mixer("GameplayFxVol"), Mixer("MusicVol")));
        GameSetup.Do("key Escape");
        // The back key resumes the game: the time scale returns to 1 and both effect groups return
        // to 0.
        Assert.Equal((1f, 0f, 0f), (Time.timeScale, Mixer("CarFxVol"), Mixer("GameplayFxVol")));
    }

    [Fact]
    public void RemoteSettingsComeFromTheS3FolderOrFallBackToDefaults()
    {
        // A new folder for each run, so no settings file is left over from another run.
        string dir = Path.Combine(Path.GetTempPath(), "game-s3-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_S3_DIR", dir);
        GameSetup.FirstStart();
        GameSetup.Do("wait 0.1");
        // With the folder empty, the defaults hold exactly one screenshot entry, and Assert.Single
        // hands it to Assert.Null.
        Assert.Null(Assert.Single(RemoteDataManager.instance.remoteData.screenshots));
        // The file is written after the first start, so only the next start can read it. The
        // assertion at the end expects game 2 to be read as GAME.SUV.
        File.WriteAllText(Path.Combine(dir, "ECDS2_DEVELOP.json"), "{\"screenshots\":[{\"game\":2,\"screenshotNumber\":3,\"postProcess\":true}]}");
        GameSetup.NextStart();
        GameSetup.Do("wait 0.1");
        var shot = Assert.Single(RemoteDataManager.instance.remoteData.screenshots);
        Assert.Equal((RemoteDataManager.GAME.SUV, 3, true), (shot.game, shot.screenshotNumber, shot.postProcess));
    }

    [Fact]
    public void WorldDoorsLoadTheirScenesAndTheCarComesBackAtTheDoor()
    {
        GameSetup.FirstStart();
        Play();
        GameSetup.Do("tap GUIControllerMainMenu.GoToGame");
        GameSetup.Do("wait 3");
        GameSetup.Do("tap GUIPnTutoIngame.Complete");
        // Entering the workshop door loads the workshop scene. The chosen workshop point's id is
        // POI_WORKSHOP_2.
        GameSetup.Do("enter DoorWorkshop2");
        GameSetup.Do("wait 3");
        Assert.True(SceneManager.GetSceneByName("4Workshop").isLoaded);
        Assert.Equal("POI_WORKSHOP_2", ManagerPOIInfo.instance.poisWorkshop.id);
        GameSetup.Do("tap GUIControllerWorkshop.GoTo2Game");
        GameSetup.Do("wait 3");
        // Back in the game, the selected car stands at this exact position.
        Assert.Equal(new Vector3(-200, 0, 10), ManagerCarLoader.instance.selectedCarTransform.position);
        GameSetup.Do("enter DoorGarage");
        GameSetup.Do("wait 3");
        // The garage door returns to the main menu with goToTierView set.
        Assert.True(SceneManager.GetSceneByName("1MainMenu").isLoaded && ManagerScenes.instance.goToTierView);
    }
}
