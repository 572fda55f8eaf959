// The boot scene as the player starts it.
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void EngineBootSetsFrameRateAndRotation()
    {
        GameSetup.FirstStart();
        GameSetup.Do("wait 1");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.Contains("0PreStart", GameSetup.Do("scenes"));
    }
}
