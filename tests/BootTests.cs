/*
 * Drives the game from a cold start with scripted waits and taps and checks which scene is loaded.
 * It also checks that progress saved to a file by one Game.Boot comes back on the next.
 */
using System.IO;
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
        // The splash must still show at 2.9 s and consent must be loaded by 3.2 s, so the splash
        // delay lies between those two times.
        Do("wait 2.8");
        Assert.Equal(Scenes.SplashScreen, Application.loadedLevel);
        Do("wait 0.3");
        Assert.Equal(Scenes.GDPRConsent, Application.loadedLevel);
    }

    [Fact]
    public void ProgressSavedToAFileComesBackOnTheNextStartPastConsentToTheUnlockedLevel()
    {
        string file = Path.GetTempFileName();
        Game.Boot(file);
        ToMenu();
        Do("tap \"UI Root (2D)\" OnPlay", "tap \"UI Root (2D)\" SelectLevel 0", "wait 1", "hit Finish Player", "wait 0.1");
        PlayerPrefs.SetString("CurrentButtonName", "1");
        PlayerPrefs.Save();
        Game.Boot(file);
        // Deleted before the asserts, so a failing assert still leaves no temp file behind.
        File.Delete(file);
        Assert.Equal((0.01f, "1"), (PlayerPrefs.GetFloat("Level 2"), PlayerPrefs.GetString("CurrentButtonName")));
        Do("wait 3.2");
        Assert.Equal(0, Application.loadedLevel);
        Do("tap \"UI Root (2D)\" OnPlay");
        Assert.Equal("2", Get<UILabel>("item 1/1/Label").text);
    }
}
