// The boot as the player starts it: engine settings, the scenes up to the main menu, the first-run screen, the internet clock.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    /// <summary>
    /// True only once the named scene has finished loading; a scene still loading or never loaded
    /// reads false.
    /// </summary>
    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

    [Fact]
    public void EngineBootSetsFrameRateAndRotation()
    {
        GameSetup.FirstStart();
        GameSetup.Do("wait 1");
        // One second into the boot the frame rate is already capped at 30 and the screen set to
        // rotate freely, while 0PreStart is still among the scenes.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.Contains("0PreStart", GameSetup.Do("scenes"));
    }

    [Fact]
    public void FirstRunWaitsForPlayThenNextStartGoesStraightOn()
    {
        GameSetup.FirstStart();
        GameSetup.Do("wait 10");
        Assert.True(Loaded("1MainMenu"));
        Assert.Equal(MainScene.MAIN_MENU, ManagerScenes.instance.GetCurrentMainScene());
        var tutorial = UnityEngine.Object.FindObjectOfType<SceneLoadingTutorialController>();
        Assert.NotNull(tutorial);
        // On a first start the first-run window is shown over the main menu and the played flag is
        // still unset.
        Assert.False(ManagerPlayerPrefs.instance.prefsData.isPlayedYet);

        GameSetup.Do("tap SceneLoadingTutorialController.CloseWindow");
        GameSetup.Do("wait 1");
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null on the kept
        // reference would not see.
        Assert.True(tutorial == null);
        Assert.True(ManagerPlayerPrefs.instance.prefsData.isPlayedYet);

        // The next start reads the played flag saved above, so the first-run window is skipped.
        GameSetup.NextStart();
        GameSetup.Do("wait 10");
        Assert.True(Loaded("1MainMenu"));
        Assert.True(UnityEngine.Object.FindObjectOfType<SceneLoadingTutorialController>() == null);
    }

    [Fact]
    public void InternetClockComesFromTheTimeServer()
    {
        GameSetup.FirstStart();
        GameSetup.Do("wait 3");
        Assert.True(ManagerTime.instance.isInternetAvailable);
        // The internet clock must lie within one minute of the machine's UTC time, either way.
        Assert.InRange((ManagerTime.instance.currentDateTime - DateTime.UtcNow).TotalMinutes, -1, 1);
    }
}
