using UnityEngine;
using Xunit;

public class BootTests : Play
{
    [Fact]
    public void FirstRunGoesFromMenuToSplashThenAfterItsDelayToConsent()
    {
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.1");
        Assert.Equal(Scenes.SplashScreen, Application.loadedLevel);
        Do("wait 2.8");
        Assert.Equal(Scenes.SplashScreen, Application.loadedLevel);
        Do("wait 0.3");
        Assert.Equal(Scenes.GDPRConsent, Application.loadedLevel);
    }

    [Fact]
    public void WithConsentStoredTheSplashGoesToMenu()
    {
        PlayerPrefs.SetInt("AcceptConsent", 1);
        Do("wait 3.2");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Find("GUI").activeSelf);
    }
}
