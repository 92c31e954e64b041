/*
 * Runs the consent scene, the main menu's settings, rating and store, and level selection through
 * scripted taps. It then checks PlayerPrefs keys, panel and button collider states, labels, opened
 * pages and the loaded scene. Store items go through rewarded ads: picking one not yet owned
 * stores a buybutton flag and opens an ad prompt, and a finished video grants the flagged item and
 * clears the flags. Offline, the video falls back to a pop-up instead. Level selection shows 33
 * levels on four pages and unlocks a locked level in the same way.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class ConsentAndAdsTests : Play
{
    [Fact]
    public void AcceptStoresConsentAndLoadsTheMenuWhilePrivacyAndOptOutOpenTheirPages()
    {
        // At 3.1 s the boot has reached the consent scene. Privacy and opt-out each open their
        // page without storing consent.
        Do("wait 3.1", "tap Consent ClickPrivacy");
        Assert.Equal("https://www.appodeal.com/privacy-policy", Application.lastOpenedURL);
        Do("tap Consent ClickOptout");
        Assert.Equal("https://www.appodeal.com/sdk_opt_out", Application.lastOpenedURL);
        Assert.False(PlayerPrefs.HasKey("AcceptConsent"));
        // Only Accept writes AcceptConsent as 1 and loads the menu, scene 0.
        Do("tap Consent ClickAccept");
        Assert.Equal(1, PlayerPrefs.GetInt("AcceptConsent"));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void WithConsentTheMenuSetsUpTheAdsAndShowsTheBanner()
    {
        // With consent, the menu prints that the banner was shown and loads all three ad kinds,
        // which isLoaded receives joined into one flag set.
        string printed = Printed("wait 3.1", "tap Consent ClickAccept", "wait 0.1");
        Assert.Contains("banner Shown", printed);
        Assert.True(Appodeal.isLoaded(Appodeal.BANNER_VIEW | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO));
    }

    [Fact]
    public void WithoutConsentNoAdIsSetUpAndARewardFallsBackToThePopUp()
    {
        Do("wait 3.1");
        Assert.False(Appodeal.isLoaded(Appodeal.BANNER_VIEW));
        Assert.False(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO));
        // Setting splashmanager.firsttime to 1 and loading scene 0 reaches the menu with no
        // consent stored.
        splashmanager.firsttime = 1;
        Application.LoadLevel(0);
        Do("wait 0.1", "tap \"GUI/UI Root (2D)\" OnStore", "tap GUI BuyHearts", "tap ADS ShowRewarded");
        // With no rewarded ad set up, the pop-up opens and the hearts stay at the seeded 3.
        Assert.True(Find("PopUpADS").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Player_hearts"));
    }
}

public class MenuTests : Play
{
    /// <summary>
    /// Quoted because the object path contains spaces.
    /// </summary>
    const string Menu = "\"GUI/UI Root (2D)\"";
    readonly GUIManager menu;
    readonly UILabel[] labels;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts on a freshly loaded menu
    /// with these lookups.
    /// </summary>
    public MenuTests()
    {
        ToMenu();
        menu = Get<GUIManager>("GUI/UI Root (2D)");
        labels = Get<SoreMenuController>("GUI").ButtonsTitle;
    }

    [Fact]
    public void SettingsLockTheOtherButtonsAndSwitchSoundAndControls()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
        Do($"tap {Menu} OnSettings");
        Assert.True(menu.SettingObject.activeSelf);
        // While settings are open, only the button at index 1 keeps its collider on.
        Assert.Equal(new[] { false, true, false, false, false }, Colliders(menu.Buttons));
        // Each sound press flips SOUND between 1 and 0, swaps its sprite, and stops or restarts
        // the music on the camera.
        Do($"tap {Menu} OnSoundPress");
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
        Assert.Equal("music_off", menu.SoundSprite.spriteName);
        Assert.False(Get<AudioSource>("Camera").isPlaying);
        Do($"tap {Menu} OnSoundPress");
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
        Assert.Equal("music_on", menu.SoundSprite.spriteName);
        Assert.True(Get<AudioSource>("Camera").isPlaying);
        // Steering stores Controls 1 and Tilt stores 0. The first two sprites show the choice, and
        // of the sprites after them only the one for the chosen control is enabled.
        Do($"tap {Menu} OnSteering");
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Assert.Equal(new[] { "sterring_on", "tilt_off" }, menu.ControlSprites.Take(2).Select(sprite => sprite.spriteName));
        Assert.Equal(new[] { true, false }, menu.ControlSprites.Skip(2).Select(sprite => sprite.enabled));
        Do($"tap {Menu} OnTilt");
        Assert.Equal(0, PlayerPrefs.GetInt("Controls"));
        Assert.Equal(new[] { "steering_off", "tilt_on" }, menu.ControlSprites.Take(2).Select(sprite => sprite.spriteName));
        Assert.Equal(new[] { false, true }, menu.ControlSprites.Skip(2).Select(sprite => sprite.enabled));
        // Closing settings turns every button collider back on.
        Do($"tap {Menu} OnCross");
        Assert.All(Colliders(menu.Buttons), Assert.True);
        Assert.False(menu.SettingObject.activeSelf);
    }

    [Fact]
    public void TheMenuShowsTheStoredSoundAndControlsWhenItLoads()
    {
        PlayerPrefs.SetInt("SOUND", 0);
        PlayerPrefs.SetInt("Controls", 1);
        // Going to level selection and back home reloads the menu, which then shows the stored
        // SOUND and Controls.
        Do($"tap {Menu} OnPlay", "tap \"UI Root (2D)\" OnHome");
        var reloaded = Get<GUIManager>("GUI/UI Root (2D)");
        Assert.Equal("music_off", reloaded.SoundSprite.spriteName);
        Assert.Equal(new[] { "sterring_on", "tilt_off" }, reloaded.ControlSprites.Take(2).Select(sprite => sprite.spriteName));
    }

    [Fact]
    public void PlayLoadsLevelSelectionAndLikeOpensThePage()
    {
        // Like opens a page, and Play loads level selection, scene 1.
        Do($"tap {Menu} OnLike");
        Assert.Equal("https://fb.me/ExampleStudioGamePage", Application.lastOpenedURL);
        Do($"tap {Menu} OnPlay");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void RatingTwoStarsMailsFeedbackAndFourOpensTheStorePage()
    {
        var rate = menu.RateObject.GetComponent<RateMe>();
        // Opening the rate panel turns off every menu button collider and hides the rate button.
        Do($"tap {Menu} OnReview", "wait 0.1");
        Assert.True(menu.RateObject.activeSelf);
        Assert.All(Colliders(menu.Buttons), Assert.False);
        Assert.False(rate.RateButton.activeSelf);
        // Two stars fill the first two star sprites and turn the button into contact, so rating
        // opens a mail link. Its subject and body hold no spaces, and the body writes its spaces
        // as plus signs.
        Do("tap Rate OnStarHover 2");
        Assert.Equal(new[] { "star", "star", "star-base", "star-base", "star-base" }, rate.StarSprites.Select(sprite => sprite.spriteName));
        Assert.Equal("contact", rate.BTSprite.spriteName);
        Do("tap Rate OnRate");
        Assert.DoesNotContain(" ", rate.subject);
        Assert.Equal("Please+share+your+feedback+so+that+we+can+greatly+improve+the+game+in+the+future.", rate.body);
        Assert.Equal("mailto:feedback@studio.example?subject=" + rate.subject + "&body=" + rate.body, Application.lastOpenedURL);
        // Four stars switch the button to rate, which opens the store page.
        Do("tap Rate OnStarHover 4");
        Assert.Equal("rate", rate.BTSprite.spriteName);
        Do("tap Rate OnRate");
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.lastOpenedURL);
        Do($"tap {Menu} OnRateDismiss");
        Assert.False(menu.RateObject.activeSelf);
        Assert.All(Colliders(menu.Buttons), Assert.True);
    }

    [Fact]
    public void TheStoreSeedsAFirstRunAndLabelsWhatIsOwned()
    {
        // GetInt with a default of -1 tells a missing key from 0, so this proves the first run
        // wrote each key as 0, along with 3 hearts and 5 repairs.
        foreach (var key in new[] { "Weather", "Player", "control1", "control2", "control3", "control4", "control5" })
            Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
        Assert.Equal(3, PlayerPrefs.GetInt("Player_hearts"));
        Assert.Equal(5, PlayerPrefs.GetInt("QuickRepair"));
        // Labels index cars from 0 while car keys count from 1. Owned car 1 reads Select, selected
        // car 4 reads Selected, and unowned cars 2, 3 and 5 read Watch ad. Indices 5 and 6 are
        // empty, and owned hearts and weather at 7 and 8 read Purchased.
        PlayerPrefs.SetInt("control1", 1);
        PlayerPrefs.SetInt("control4", 1);
        PlayerPrefs.SetInt("Player", 4);
        PlayerPrefs.SetInt("Player_hearts", 5);
        PlayerPrefs.SetInt("Weather", 1);
        // Leaving and returning reloads the store labels from the stored keys.
        Do($"tap {Menu} OnPlay", "tap \"UI Root (2D)\" OnHome");
        var reloaded = Get<SoreMenuController>("GUI").ButtonsTitle;
        Assert.Equal(new[] { "Select", "Watch ad", "Watch ad", "Selected", "Watch ad", "", "", "Purchased", "Purchased" }, reloaded.Select(label => label.text));
    }

    [Fact]
    public void BuyingAnOwnedCarSelectsItAndTheOtherOwnedCarsGoBackToSelect()
    {
        PlayerPrefs.SetInt("control1", 1);
        PlayerPrefs.SetInt("control3", 1);
        // Picking owned car 1 selects it. Picking owned car 3 then stores Player 3 and sets car 1
        // back to Select, with no ad prompt.
        Do($"tap {Menu} OnStore", "tap GUI BuyControls1");
        Assert.Equal(new[] { "Selected", "Select" }, new[] { labels[0].text, labels[2].text });
        Do("tap GUI BuyControls3");
        Assert.Equal(3, PlayerPrefs.GetInt("Player"));
        Assert.Equal(new[] { "Select", "Selected" }, new[] { labels[0].text, labels[2].text });
        Assert.True(menu.StoreObject.activeSelf);
        Assert.False(menu.PopUpADSYesNo.activeSelf);
    }

    [Fact]
    public void BuyingACarNotOwnedFlagsItAndAsksForAnAd()
    {
        // Only buybutton2 is flagged. The store closes for the ad prompt and the selected car
        // stays 0.
        Do($"tap {Menu} OnStore", "tap GUI BuyControls2");
        Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Enumerable.Range(1, 5).Select(car => PlayerPrefs.GetInt("buybutton" + car)));
        Assert.True(menu.PopUpADSYesNo.activeSelf);
        Assert.False(menu.StoreObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Player"));
    }

    [Fact]
    public void HeartsAtFiveAndOwnedWeatherOfferNoAdButQuickRepairAlwaysDoes()
    {
        PlayerPrefs.SetInt("Player_hearts", 5);
        PlayerPrefs.SetInt("Weather", 1);
        // Hearts already at 5 and weather already owned open no ad prompt, while repairs can
        // always be bought.
        Do($"tap {Menu} OnStore", "tap GUI BuyHearts", "tap GUI BuyWeatherControl");
        Assert.False(menu.PopUpADSYesNo.activeSelf);
        Do("tap GUI BuyQuickRepair");
        Assert.True(menu.PopUpADSYesNo.activeSelf);
    }

    [Fact]
    public void AFinishedVideoGrantsTheFlaggedCar()
    {
        // The video grants car 2, selects it, clears every buybutton flag and returns to the
        // store.
        Do($"tap {Menu} OnStore", "tap GUI BuyControls2", "tap ADS ShowRewarded");
        Assert.Equal(1, PlayerPrefs.GetInt("control2"));
        Assert.Equal(2, PlayerPrefs.GetInt("Player"));
        Assert.Equal("Selected", labels[1].text);
        Assert.All(Enumerable.Range(1, 5), car => Assert.Equal(0, PlayerPrefs.GetInt("buybutton" + car)));
        Assert.False(menu.PopUpADSYesNo.activeSelf);
        Assert.True(menu.StoreObject.activeSelf);
    }

    [Fact]
    public void AFinishedVideoGrantsHeartsWeatherOrFiveMoreRepairs()
    {
        Do($"tap {Menu} OnStore", "tap GUI BuyHearts", "tap ADS ShowRewarded");
        Assert.Equal(5, PlayerPrefs.GetInt("Player_hearts"));
        Assert.Equal("Purchased", labels[7].text);
        Do("tap GUI BuyWeatherControl", "tap ADS ShowRewarded");
        Assert.Equal(1, PlayerPrefs.GetInt("Weather"));
        Assert.Equal("Purchased", labels[8].text);
        // Each repair video adds 5, so two take the seeded 5 to 15.
        Do("tap GUI BuyQuickRepair", "tap ADS ShowRewarded", "tap GUI BuyQuickRepair", "tap ADS ShowRewarded");
        Assert.Equal(15, PlayerPrefs.GetInt("QuickRepair"));
        // Every reward flag is cleared once its video has paid out.
        foreach (var flag in new[] { "buybuttonBUYHEART", "buybuttonWEATHERCONTROL", "buybuttonQUICKREPAIR" })
            Assert.Equal(0, PlayerPrefs.GetInt(flag));
    }

    [Fact]
    public void OfflineTheFallbackPopUpOpensAndItsDismissReopensTheStore()
    {
        // Offline, the video opens the pop-up instead of the store and car 2 is not granted;
        // dismissing the pop-up reopens the store.
        Do($"tap {Menu} OnStore", "tap GUI BuyControls2", "offline", "tap ADS ShowRewarded");
        Assert.True(menu.PopUpADS.activeSelf);
        Assert.False(menu.StoreObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("control2"));
        Do($"tap {Menu} OnRewardPopUpDismiss");
        Assert.False(menu.PopUpADS.activeSelf);
        Assert.True(menu.StoreObject.activeSelf);
    }
}

public class LevelSelectionTests : Play
{
    const string Root = "\"UI Root (2D)\"";

    /// <summary>
    /// Runs before each test, so every test begins at the menu.
    /// </summary>
    public LevelSelectionTests()
    {
        ToMenu();
    }

    static void Enter()
    {
        Do("tap \"GUI/UI Root (2D)\" OnPlay");
    }

    /// <summary>
    /// Each grid item nests a child of the same name that holds its label and background.
    /// </summary>
    static string Label(int index) => Get<UILabel>($"item {index}/{index}/Label").text;
    static string Background(int index) => Get<UISprite>($"item {index}/{index}/Background").spriteName;
    /// <summary>
    /// Reads the box collider on the first child of each grid item, in grid order.
    /// </summary>
    static bool[] Colliders() => Find("UIGrid").transform.Cast<Transform>().Select(item => item.GetChild(0).GetComponent<BoxCollider>().enabled).ToArray();

    [Fact]
    public void UnlockedLevelsShowTheirNumberAndStarsAndLockedOnesALock()
    {
        // Level 1 shows its number and stored stars even with its flag at 0. Level 2 has no flag
        // and shows a lock, and level 3 has its flag and shows 0 stars.
        PlayerPrefs.SetInt("Level1", 0);
        PlayerPrefs.SetInt("StarLevel1", 2);
        PlayerPrefs.SetInt("Level3", 1);
        Enter();
        Assert.Equal(33, Find("UIGrid").transform.childCount);
        Assert.Equal(new[] { "1", "", "3" }, new[] { Label(0), Label(1), Label(2) });
        Assert.Equal(new[] { "stars2", "lock", "stars0" }, new[] { Background(0), Background(1), Background(2) });
    }

    [Fact]
    public void NextAndPreviousMoveBetweenTheFourPages()
    {
        Enter();
        var selection = Get<LevelSelection>("UI Root (2D)");
        // The grid sits at x 133, -478, -975 and -1471 on pages 1 to 4.
        Do($"tap {Root} OnNext");
        Assert.Equal(new[] { false, true, false, false }, selection.ScreenSprites.Select(sprite => sprite.enabled));
        Assert.Equal(-478, selection.Grid.transform.localPosition.x);
        // Three more presses from page 2 stop at page 4, so the extra press does not move the
        // grid.
        Do($"tap {Root} OnNext", $"tap {Root} OnNext", $"tap {Root} OnNext");
        Assert.Equal(new[] { false, false, false, true }, selection.ScreenSprites.Select(sprite => sprite.enabled));
        Assert.Equal(-1471, selection.Grid.transform.localPosition.x);
        Do($"tap {Root} OnPrevious");
        Assert.Equal(-975, selection.Grid.transform.localPosition.x);
        // Likewise three presses back from page 3 stop at page 1.
        Do($"tap {Root} OnPrevious", $"tap {Root} OnPrevious", $"tap {Root} OnPrevious");
        Assert.Equal(new[] { true, false, false, false }, selection.ScreenSprites.Select(sprite => sprite.enabled));
        Assert.Equal(133, selection.Grid.transform.localPosition.x);
    }

    [Fact]
    public void AnUnlockedLevelLoadsItsSceneWhileHomeLoadsTheMenuAndLikeOpensThePage()
    {
        Enter();
        // Like opens a page, Home loads the menu, and button 0 loads scene 2, level 1.
        Do($"tap {Root} Like");
        Assert.Equal("https://fb.me/ExampleGamePage", Application.lastOpenedURL);
        Do($"tap {Root} OnHome");
        Assert.Equal(0, Application.loadedLevel);
        Enter();
        Do($"tap {Root} SelectLevel 0");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void AFinishedVideoUnlocksAPickedLockedLevel()
    {
        Enter();
        // Picking locked level 5 opens the ad prompt and turns off every grid button collider.
        Do($"tap {Root} SelectLevel 4");
        Assert.True(Find("PopUpADSYesNo").activeSelf);
        Assert.All(Colliders(), Assert.False);
        // A finished video stores Level5, stays in level selection and relabels item 4 as 5. The
        // next pick loads scene 6.
        Do("tap ADS1 ShowRewarded");
        Assert.Equal(1, PlayerPrefs.GetInt("Level5"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("5", Label(4));
        Do($"tap {Root} SelectLevel 4");
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void ALockedPickLocksTheButtonsForASecondAndHomeAndLikeForTwo()
    {
        Enter();
        // Right after a locked pick, Home and Like do nothing: the scene stays 1 and no page
        // opens.
        Do($"tap {Root} SelectLevel 4", $"tap {Root} OnHome", $"tap {Root} Like");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(Application.lastOpenedURL);
        // Grid buttons work again after one second, Home and Like after two.
        Do("wait 1");
        Assert.All(Colliders(), Assert.True);
        Do("wait 1", $"tap {Root} Like", $"tap {Root} OnHome");
        Assert.Equal("https://fb.me/ExampleGamePage", Application.lastOpenedURL);
        Assert.Equal(0, Application.loadedLevel);
    }
}
