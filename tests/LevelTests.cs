/*
 * Plays levels and the menu scene through scripted taps, touches, tilts, key presses, hits and
 * waits, then reads HUD objects, car physics values, PlayerPrefs and the loaded scene. Helpers
 * reach a level the way a player does and run or set the level clock. They also finish and restart
 * a level, so one test can check several finish times. In these tests a level's scene index is its
 * number plus one, so level 1 is scene 2 and level 5 is scene 6, while scene 1 is level selection.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Quoted, as every object name containing spaces is in the Do command strings.
    /// </summary>
    const string Hud = "\"UI Root (2D)\"";

    /// <summary>To level n the way a player goes: menu, level selection, its button.</summary>
    static void ToLevel(int level)
    {
        ToMenu();
        // The Level{n} flag is set first, so the selection button opens the scene instead of the
        // locked-level ad prompt seen in LevelSelectionTests.
        PlayerPrefs.SetInt("Level" + level, 1);
        // SelectLevel takes a zero-based index, so level 10 is button 9.
        Do("tap \"GUI/UI Root (2D)\" OnPlay", $"tap {Hud} SelectLevel {level - 1}", "wait 0.1");
    }

    /// <summary>
    /// Looked up on each access, so after a restart these getters reach the reloaded scene's
    /// objects.
    /// </summary>
    static InGame InGame => Get<InGame>("UI Root (2D)");
    static CarControlScript Car => Get<CarControlScript>("Player");
    /// <summary>
    /// Order is front left, front right, rear left, rear right; the pedal, tilt and gear tests read
    /// all four through this array.
    /// </summary>
    static WheelCollider[] Wheels => new[] { Car.FrontLeftWheel, Car.FrontRightWheel, Car.RearLeftWheel, Car.RearRightWheel };

    /// <summary>Runs the level clock up to that time.</summary>
    static void Clock(int minutes, int seconds)
    {
        // Steps about one 30 fps frame at a time until the minutes counter reaches the target, so
        // the minute is not overshot by a long wait.
        while (ScoreCounter.minutes < minutes)
            Do("wait 0.0333");
        // Then waits half a second less than the target seconds. In the timer test 4.5 s past
        // 01.00 reads 01.05, so Clock(1, 10) waits 9.5 s after the minute.
        Do($"wait {seconds - 0.5f}");
    }

    /// <summary>Finishes at the time given, returns recentScore and restarts the level.</summary>
    static string FinishAt(int minutes, float seconds)
    {
        // Sets the clock fields directly instead of waiting, so a 12-minute finish costs no real
        // play time.
        ScoreCounter.minutes = minutes;
        ScoreCounter.seconds = seconds;
        Do("hit Finish Player");
        // Read right after the hit, before the restart below reloads the level.
        string score = LoadNextLevel.recentScore;
        // Pause then Restart reloads the level, so the next FinishAt starts from a fresh scene
        // with the clock back at zero.
        Do($"tap {Hud} PauseAction", "tap Pause Restart", "wait 0.1");
        return score;
    }

    /// <summary>Runs the action as on a device whose decimal separator is a comma.</summary>
    static void OnACommaLocale(Action action)
    {
        // Kept so the finally block can restore the culture the test run had.
        var culture = CultureInfo.CurrentCulture;
        // An empty name gives the invariant culture, and a new instance is writable, so its
        // decimal separator can become a comma and its group separator a dot.
        CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = ",", NumberGroupSeparator = "." } };
        try
        {
            action();
        }
        finally
        {
            // Restored even when the action throws, so a failing assert does not leave later tests
            // formatting numbers with commas.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ARainLevelStartsWithItsWeatherTheChosenCarsPedalsAndFiveLives()
    {
        // Car 3, five hearts and owned weather are stored before the level loads, so the HUD reads
        // them on start.
        PlayerPrefs.SetInt("Player", 3);
        PlayerPrefs.SetInt("Player_hearts", 5);
        PlayerPrefs.SetInt("Weather", 1);
        ToLevel(10);
        var hud = InGame;
        Assert.True(Find("Weather").activeSelf);
        Assert.True(hud.WeatherButton.activeSelf);
        // Each pedal sprite name ends in the chosen car number.
        Assert.Equal(new[] { "accelerator3", "reverse3", "brake3" }, new[] { hud.Accelarator.spriteName, hud.ReversePadel.spriteName, hud.brakePadal.spriteName });
        Assert.Equal(-25, hud.Accelarator.transform.parent.localPosition.y);
        Assert.Equal(-110.5f, hud.brakePadal.transform.parent.localPosition.y);
        Assert.All(hud.lifes, life => Assert.True(life.activeSelf));
        // Controls is unset here, and the Steering object stays hidden.
        Assert.False(Find("Steering").activeSelf);
        // OnWeather toggles the rain: off here, and on in the next test, where it starts without
        // rain.
        Do($"tap {Hud} OnWeather");
        Assert.False(Find("Weather").activeSelf);
    }

    [Fact]
    public void ADryLevelStartsWithoutRainAndThreeHeartsShowThreeLives()
    {
        // Controls 1 shows the Steering object.
        PlayerPrefs.SetInt("Controls", 1);
        ToLevel(1);
        var hud = InGame;
        Assert.False(Find("Weather").activeSelf);
        Assert.False(hud.WeatherButton.activeSelf);
        // With no car stored, the accelerator sprite name is expected to be empty.
        Assert.Equal("", hud.Accelarator.spriteName);
        // A first run seeds three hearts, so only the first three of the five life icons are lit.
        Assert.Equal(new[] { true, true, true, false, false }, hud.lifes.Select(life => life.activeSelf));
        Assert.True(Find("Steering").activeSelf);
        Do($"tap {Hud} OnWeather");
        Assert.True(Find("Weather").activeSelf);
    }

    [Fact]
    public void TheTimerCountsUpInMinutesAndSeconds()
    {
        ToLevel(1);
        // After ToLevel's 0.1 s, 6.5 s more reads 00.07: minutes and seconds are two digits each,
        // joined by a dot.
        Do("wait 6.5");
        Assert.Equal("00.07", InGame.Timer.text);
        Clock(1, 0);
        Assert.Equal("01.00", InGame.Timer.text);
        Do("wait 4.5");
        Assert.Equal("01.05", InGame.Timer.text);
        Do("wait 25");
        Assert.Equal("01.30", InGame.Timer.text);
        // One frame on a comma locale must still show the dot, so the timer text does not follow
        // the current culture.
        OnACommaLocale(() => PlayerLoop.Frame());
        Assert.Equal("01.30", InGame.Timer.text);
    }

    [Fact]
    public void EachPressOfAStepsNearFollowHighFollowOrbitAndTheViewSurvivesAReload()
    {
        ToLevel(7);
        var follow = Get<FollowObject>("Camera");
        var orbit = Get<TouchLogic>("Camera");
        // The level starts in the orbit view, with the follow script off.
        Assert.True(orbit.enabled);
        Assert.False(follow.enabled);
        // Each press of A steps the view: near follow at distance 15 and height 7, then high
        // follow at 10 and 35, then orbit again.
        Do("key A");
        Assert.True(follow.enabled);
        Assert.False(orbit.enabled);
        Assert.Equal((15f, 7f), (follow.distance, follow.height));
        Do("wait 0.5", "key A");
        Assert.Equal((10f, 35f), (follow.distance, follow.height));
        Do("key A");
        Assert.True(orbit.enabled);
        Assert.False(follow.enabled);
        // A fourth press returns to near follow just before the restart, and the reload keeps that
        // view.
        Do("key A", $"tap {Hud} PauseAction", "tap Pause Restart", "wait 0.1");
        // Fetched again because the restart replaced the camera's components.
        follow = Get<FollowObject>("Camera");
        Assert.True(follow.enabled);
        Assert.False(Get<TouchLogic>("Camera").enabled);
        Assert.Equal((15f, 7f), (follow.distance, follow.height));
    }

    [Fact]
    public void ThePedalsDriveBrakeAndReverseAllFourWheels()
    {
        ToLevel(1);
        // Brake puts 60 brake torque and no drive on each wheel. Forward then clears the brake and
        // gives each wheel 100/3 motor torque.
        Do($"tap {Hud} OnBreak");
        Assert.All(Wheels, wheel => Assert.Equal((60f, 0f), (wheel.brakeTorque, wheel.motorTorque)));
        Do($"tap {Hud} OnForward");
        Assert.All(Wheels, wheel => Assert.Equal((0f, 100f / 3), (wheel.brakeTorque, wheel.motorTorque)));
        // Releasing both pedals leaves zero drive. Reverse gives the same torque negated, and its
        // release zeroes it again.
        Do($"tap {Hud} OnBreakRelease", $"tap {Hud} OnForwardRelease");
        Assert.All(Wheels, wheel => Assert.Equal(0, wheel.motorTorque));
        Do($"tap {Hud} OnBackward");
        Assert.All(Wheels, wheel => Assert.Equal(-100f / 3, wheel.motorTorque));
        Do($"tap {Hud} OnBackwardRelease");
        Assert.All(Wheels, wheel => Assert.Equal(0, wheel.motorTorque));
    }

    [Fact]
    public void TiltSteersTheFrontWheelsAHundredTimesItsXWithinThirtyFiveDegrees()
    {
        ToLevel(1);
        // The front wheels steer a hundred times the tilt x, so 0.2 gives 20 degrees. 0.5 and -0.9
        // would give 50 and -90 and are held at 35 and -35. The rear wheels stay at 0.
        Do("tilt 0.2");
        Assert.Equal(20, Car.FrontLeftWheel.steerAngle, 3);
        Assert.Equal(20, Car.FrontRightWheel.steerAngle, 3);
        Assert.Equal(0, Car.RearLeftWheel.steerAngle);
        Do("tilt 0.5");
        Assert.Equal((35f, 35f), (Car.FrontLeftWheel.steerAngle, Car.FrontRightWheel.steerAngle));
        Do("tilt -0.9");
        Assert.Equal((-35f, -35f), (Car.FrontLeftWheel.steerAngle, Car.FrontRightWheel.steerAngle));
    }

    [Fact]
    public void TheGearShiftsWithTheRpmAndTheEnginePitchFollowsItUpToTwo()
    {
        ToLevel(1);
        var engine = Get<AudioSource>("Player");
        // At 300 rpm on every wheel, one frame puts the car in gear 2 with the pitch at its cap of
        // 2. One frame later the pitch is 1.4.
        foreach (var wheel in Wheels)
            wheel.rpm = 300;
        Do("wait 0.0333");
        Assert.Equal(2, Car.VehilcleCurrentGear);
        Assert.Equal(2, engine.pitch);
        Do("wait 0.0333");
        Assert.Equal(1.4f, engine.pitch, 3);
        // At 40 rpm the gear drops to 0.
        foreach (var wheel in Wheels)
            wheel.rpm = 40;
        Do("wait 0.0333");
        Assert.Equal(0, Car.VehilcleCurrentGear);
        // With SOUND stored as 0, the next frame's pitch is expected to be 0.62.
        PlayerPrefs.SetInt("SOUND", 0);
        Do("wait 0.0333");
        Assert.Equal(0.62f, engine.pitch, 3);
    }

    [Fact]
    public void ATouchOnTheWheelTurnsItAndTheFrontWheelsAndItSpringsBackWhenReleased()
    {
        PlayerPrefs.SetInt("Controls", 1);
        ToLevel(1);
        // A touch that starts at (600, 300) leaves the steering angle at zero.
        Do("touch 600 300 Began", "touch 700 175 Moved", "touch 700 175 Ended", "wait 0.1");
        Assert.Equal(0, Steering.angle);
        // A touch starting at (185, 300) and dragged to (300, 175) turns the wheel 13.5 degrees
        // within 0.07 s. The front wheels take the same angle.
        Do("touch 185 300 Began", "touch 300 175 Moved", "wait 0.07");
        Assert.Equal(13.5f, Steering.angle, 3);
        Assert.Equal(13.5f, Car.FrontLeftWheel.steerAngle, 3);
        // After the finger lifts, the wheel is back at zero within half a second.
        Do("touch 300 175 Ended", "wait 0.5");
        Assert.Equal(0, Steering.angle);
    }

    [Fact]
    public void TheNguiWheelTurnsWithADragWithinOneAndSpringsBack()
    {
        PlayerPrefs.SetInt("Controls", 1);
        ToLevel(1);
        var wheel = Get<CarSteeringWheel>("SteeringWheel");
        // The raw touch and the NGUI press and drag events are sent together. A drag of (100,
        // -100) gives 0.18 of the full turn.
        Do("touch 800 300 Began", "tap SteeringWheel OnPress true", "touch 900 200 Moved", "tap SteeringWheel OnDrag 100,-100");
        Assert.Equal(0.18f, wheel.wheelAngleScaledToOne, 3);
        // Releasing springs the value back to zero within 0.2 s.
        Do("tap SteeringWheel OnPress false", "wait 0.2");
        Assert.Equal(0, wheel.wheelAngleScaledToOne);
        // With wheelAngleMax at 50, the same drag reaches the top of the 0..1 range and is held at
        // 1.
        wheel.wheelAngleMax = 50;
        Do("touch 800 300 Moved", "tap SteeringWheel OnPress true", "touch 900 200 Moved", "tap SteeringWheel OnDrag 100,-100");
        Assert.Equal(1, wheel.wheelAngleScaledToOne);
        // reset puts the value back to zero at once, without a release.
        Do("tap SteeringWheel reset");
        Assert.Equal(0, wheel.wheelAngleScaledToOne);
    }

    [Fact]
    public void CrashesCostALifeEachUntilTheRepairPanelCountsDownAndReloadsTheLevel()
    {
        ToLevel(1);
        var hud = InGame;
        // Two hits with no wait in between each cost a life, taking the default three down to two,
        // and a life particle is spawned.
        Do("hit Player Obstacle", "hit Player Obstacle");
        Assert.Equal(2, HealthScript.Lifes);
        Assert.Equal(new[] { true, true, false, false, false }, hud.lifes.Select(life => life.activeSelf));
        Assert.NotNull(Find("LifeParticle(Clone)"));
        // Two more hits empty the lives. This opens the repair panel showing the five seeded
        // repairs and a five-second count, freezes the car, and blocks pause and the controls.
        Do("wait 0.5", "hit Player Obstacle", "wait 0.5", "hit Player Obstacle");
        Assert.Equal(0, HealthScript.Lifes);
        Assert.All(hud.lifes, life => Assert.False(life.activeSelf));
        Assert.True(hud.QuickRepairObject.activeSelf);
        Assert.Equal(("x 5", "5"), (hud.QuickRepairLabel.text, hud.DeathTimer.text));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Player").constraints);
        Assert.False(Get<Collider>("PauseButton").enabled);
        Assert.False(Find("Controls").activeSelf);
        // Three seconds into the count it reads 2.
        Do("wait 3");
        Assert.Equal("2", hud.DeathTimer.text);
        Do("wait 2.1");
        // A destroyed Unity object converts to false, so this shows the old HUD went away. Scene 2
        // is level 1 reloaded, and no repair was spent.
        Assert.False(hud);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(5, PlayerPrefs.GetInt("QuickRepair"));
    }

    [Fact]
    public void AQuickRepairSpendsOneAndGivesBackTheCarControlsLivesAndTimer()
    {
        PlayerPrefs.SetInt("Player_hearts", 5);
        ToLevel(1);
        var hud = InGame;
        // With five hearts, an obstacle hit leaves four lives, yet a SnowPile hit then opens the
        // repair panel.
        Do("hit Player Obstacle", "wait 0.5", "hit Player SnowPile");
        Assert.True(hud.QuickRepairObject.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Player").constraints);
        // Two seconds into the count, a repair spends one of the five. It refills the lives to the
        // five hearts, unfreezes the car, and brings back the controls and pause.
        Do("wait 2", $"tap {Hud} QuickRepair");
        Assert.Equal(4, PlayerPrefs.GetInt("QuickRepair"));
        Assert.Equal(5, HealthScript.Lifes);
        Assert.All(hud.lifes, life => Assert.True(life.activeSelf));
        Assert.False(hud.QuickRepairObject.activeSelf);
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Player").constraints);
        Assert.True(Find("Controls").activeSelf);
        Assert.True(Get<Collider>("PauseButton").enabled);
        // The level timer starts over after the repair.
        Assert.Equal("00.01", hud.Timer.text);
        // Four seconds later the count would long have run out, yet the HUD still exists, so the
        // repair stopped the countdown.
        Do("wait 4");
        Assert.True(hud);
    }

    [Fact]
    public void AtThreeHeartsARepairGivesThreeLivesAndWithNoneLeftTheCountdownRunsOn()
    {
        PlayerPrefs.SetInt("QuickRepair", 1);
        ToLevel(1);
        var hud = InGame;
        // With one repair stored, the repair gives back three lives, matching the default three
        // hearts.
        Do("hit Player Obstacle", "wait 0.5", "hit Player SnowPile", $"tap {Hud} QuickRepair");
        Assert.Equal(3, HealthScript.Lifes);
        // A second crash with no repairs left shows x 0, and after tapping repair the panel stays
        // until the count reloads the level.
        Do("hit Player SnowPile", $"tap {Hud} QuickRepair");
        Assert.Equal("x 0", hud.QuickRepairLabel.text);
        Assert.True(hud.QuickRepairObject.activeSelf);
        Do("wait 5.2");
        Assert.False(hud);
    }

    [Fact]
    public void OnLevelsTwentyFourToTwentyEightARepairSetsTheCarBackOnItsSpot()
    {
        ToLevel(24);
        var player = Find("Player").transform;
        // The car is moved far from its start. After a repair and one frame it is back at a fixed
        // spot for this level.
        player.localPosition = new Vector3(50, 0, 50);
        Do("hit Player SnowPile", $"tap {Hud} QuickRepair", "wait 0.0333");
        Assert.Equal((-0.9931985f, 4.780123f, 39.38135f), (player.localPosition.x, player.localPosition.y, player.localPosition.z));
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Player").constraints);
    }

    [Fact]
    public void PauseFreezesTimeAndHidesTheControlsUntilCrossOrResume()
    {
        ToLevel(1);
        // Each pass pauses and resumes once, first by the cross and then by the pause panel's
        // Resume, with the same checks both times.
        foreach (var resume in new[] { $"tap {Hud} OnCross", "tap Pause Resume" })
        {
            Do($"tap {Hud} PauseAction");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Find("Pause").activeSelf);
            Assert.False(Find("Controls").activeSelf);
            Assert.False(Get<Collider>("PauseButton").enabled);
            string timer = InGame.Timer.text;
            // Two seconds of waiting at time scale 0 leave the timer text unchanged.
            Do("wait 2");
            Assert.Equal(timer, InGame.Timer.text);
            Do(resume);
            Assert.Equal(1, Time.timeScale);
            Assert.False(Find("Pause").activeSelf);
            Assert.True(Find("Controls").activeSelf);
            Assert.True(Get<Collider>("PauseButton").enabled);
        }
    }

    [Fact]
    public void RestartReloadsTheLevelWithTheTimerAtZeroAndMainMenuGoesToLevelSelection()
    {
        ToLevel(1);
        var hud = InGame;
        // The clock is run past a minute so that the reset after the restart is visible.
        Clock(1, 10);
        Do($"tap {Hud} PauseAction", "tap Pause Restart", "wait 0.5");
        // The reload destroyed the old HUD, the time scale is back to 1 after the paused restart,
        // and the new timer reads 00.01.
        Assert.False(hud);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("00.01", InGame.Timer.text);
        // MainMenu from the pause panel loads scene 1, level selection, and also resets the time
        // scale.
        Do($"tap {Hud} PauseAction", "tap Pause MainMenu");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FinishingStoresTheTimeThenShowsItOnTheCompletionPanelWithTheNextLevelAndStars()
    {
        ToLevel(1);
        var hud = InGame;
        // The keys differ by a space: "Level 2" holds the float best time written by this finish,
        // as minutes.seconds, while "Level2" is the int unlock flag.
        Do("wait 6.5", "hit Finish Player");
        Assert.Equal(0.07f, PlayerPrefs.GetFloat("Level 2"));
        Assert.Equal("00.07", LoadNextLevel.recentScore);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("Controls").activeSelf);
        Assert.False(Get<HealthScript>("Player").enabled);
        // Screens[3] is the completion panel; the panel at index 2 is hidden.
        Assert.True(hud.Screens[3].activeSelf);
        Assert.False(hud.Screens[2].activeSelf);
        Assert.Equal("00.07", hud.Levelcomplete.TimeLabel.text);
        // A 7-second finish of level 1 unlocks level 2 and stores three stars for level 1.
        Assert.Equal((1, 3), (PlayerPrefs.GetInt("Level2"), PlayerPrefs.GetInt("StarLevel1")));
        // OnCancle swaps the completion panel for the one at index 1, whose MainMenu loads level
        // selection with time running again.
        Do($"tap {Hud} OnCancle");
        Assert.False(hud.Screens[3].activeSelf);
        Assert.True(hud.Screens[1].activeSelf);
        Do("tap LevelMenu MainMenu");
        Assert.Equal((1, 1f), (Application.loadedLevel, Time.timeScale));
    }

    [Fact]
    public void TheFinishTimeReadsMinutesDotSecondsAndTheStarsFollowTheMinutes()
    {
        ToLevel(1);
        // 3 minutes 7 seconds reads 03.07 and earns one star.
        Assert.Equal("03.07", FinishAt(3, 7));
        Assert.Equal(1, PlayerPrefs.GetInt("StarLevel1"));
        // Setting minutes to 12 in mid-run shows the counter keeps two-digit minutes.
        ScoreCounter.minutes = 12;
        Do("wait 4.5");
        Assert.Equal("12.05", InGame.Timer.text);
        Assert.Equal("12.05", FinishAt(12, 5));
        Assert.Equal("12.00", FinishAt(12, 0));
        // Expected stars: one minute gives 2 and under a minute gives 3. A later two-minute finish
        // leaves the 3 in place.
        Assert.Equal("01.00", FinishAt(1, 0));
        Assert.Equal(2, PlayerPrefs.GetInt("StarLevel1"));
        FinishAt(0, 9);
        Assert.Equal(3, PlayerPrefs.GetInt("StarLevel1"));
        FinishAt(2, 0);
        Assert.Equal(3, PlayerPrefs.GetInt("StarLevel1"));
    }

    [Fact]
    public void OnlyAFasterTimeReplacesTheBestAndTheSecondsArePadded()
    {
        ToLevel(1);
        // A stored 2.40 stands for 2 minutes 40 seconds.
        PlayerPrefs.SetFloat("Level 2", 2.40f);
        // 2 minutes 5 seconds is faster and is stored as 2.05. The 2:40 finish after it does not
        // replace that.
        FinishAt(2, 5);
        Assert.Equal(2.05f, PlayerPrefs.GetFloat("Level 2"));
        FinishAt(2, 40);
        Assert.Equal(2.05f, PlayerPrefs.GetFloat("Level 2"));
        // 2 minutes 1 second on a comma locale must store 2.01, with the seconds padded to two
        // digits. Unpadded it would be 2.1, which is larger than the stored 2.05.
        ScoreCounter.minutes = 2;
        ScoreCounter.seconds = 1;
        OnACommaLocale(() => Do("hit Finish Player"));
        Assert.Equal(2.01f, PlayerPrefs.GetFloat("Level 2"));
    }

    [Fact]
    public void AnInterstitialFollowsAFinishPastSceneFour()
    {
        ToLevel(3);
        // Level 3 is scene 4, and finishing there prints no interstitial.
        Assert.DoesNotContain("Interstitial opened", Printed("hit Finish Player"));
        // From level selection, button 3 opens scene 5, where a finish prints that an interstitial
        // opened.
        Do($"tap {Hud} PauseAction", "tap Pause MainMenu", $"tap {Hud} SelectLevel 3");
        Assert.Equal(5, Application.loadedLevel);
        Assert.Contains("Interstitial opened", Printed("wait 0.1", "hit Finish Player"));
    }

    [Fact]
    public void InALevelTheRatePanelAndTheRewardPopUpsWorkAsInTheMenu()
    {
        ToLevel(1);
        var hud = InGame;
        // The rate panel opens from the completion screen and turns off every collider in
        // hud.Buttons until it is dismissed.
        Do("hit Finish Player", $"tap {Hud} OnReview");
        Assert.True(hud.RateObject.activeSelf);
        Assert.All(Colliders(hud.Buttons), Assert.False);
        Do($"tap {Hud} OnRateDismiss");
        Assert.False(hud.RateObject.activeSelf);
        Assert.All(Colliders(hud.Buttons), Assert.True);
        // BuyHearts shows panel 5 in place of the completion panel. A finished rewarded video
        // grants five hearts, labels that store entry Purchased and returns to panel 3.
        Do("tap CameraHUD BuyHearts");
        Assert.True(hud.Screens[5].activeSelf);
        Assert.False(hud.Screens[3].activeSelf);
        Do("tap ADS ShowRewarded");
        Assert.Equal(5, PlayerPrefs.GetInt("Player_hearts"));
        Assert.Equal("Purchased", Get<SoreMenuController>("CameraHUD").ButtonsTitle[7].text);
        Assert.False(hud.Screens[5].activeSelf);
        Assert.True(hud.Screens[3].activeSelf);
        // Offline, the rewarded video falls back to panel 4 and grants nothing, so repairs stay at
        // the seeded 5. Its dismiss returns to panel 3.
        Do("tap CameraHUD BuyQuickRepair", "offline", "tap ADS ShowRewarded");
        Assert.True(hud.Screens[4].activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("QuickRepair"));
        Do($"tap {Hud} OnRewardPopUpDismiss");
        Assert.False(hud.Screens[4].activeSelf);
        Assert.True(hud.Screens[3].activeSelf);
    }

    [Fact]
    public void TheChaseCameraKeepsItsDistanceBehindTheCarAndEasesToItsHeight()
    {
        ToLevel(1);
        var camera = Find("Camera").transform;
        // Two presses select the high follow view. After 5 s the camera sits at x 0, z -10 and
        // height 20.
        Do("key A", "key A", "wait 5");
        Assert.Equal((0f, -10f), (camera.position.x, camera.position.z));
        Assert.Equal(20, camera.position.y, 2);
        // After the car jumps to (5, 1, 20), x and z follow within one frame to 10 behind at z 10.
        // The height closes 2/30 of the gap to 21, the car's height plus 20, in that 1/30 s frame.
        Find("Player").transform.position = new Vector3(5, 1, 20);
        float before = camera.position.y;
        Do("wait 0.0333");
        Assert.Equal((5f, 10f), (camera.position.x, camera.position.z));
        Assert.Equal(before + (21 - before) * 2 / 30f, camera.position.y, 3);
        // A dot product of 1 means the camera looks straight at the car's new position.
        Assert.Equal(1, Vector3.Dot(camera.rotation * Vector3.forward, (new Vector3(5, 1, 20) - camera.position).normalized), 3);
    }

    [Fact]
    public void TheOrbitCameraTurnsAroundTheCarWithAHorizontalDragAtTwentyDegrees()
    {
        ToLevel(1);
        var camera = Find("Camera").transform;
        float yaw = camera.eulerAngles.y;
        // A drag of 20 px right and 30 px up sets the pitch to 20 degrees and lowers the yaw by
        // 20, wrapped into 0..360. The camera keeps a distance of about 10.07, the length of (1.2,
        // 10).
        Do("touch 500 400 Began", "touch 520 430 Moved");
        Assert.Equal(20, camera.eulerAngles.x, 2);
        Assert.Equal(Mathf.Repeat(yaw - 20, 360), camera.eulerAngles.y, 2);
        Assert.Equal(new Vector2(1.2f, 10).magnitude, camera.position.magnitude, 3);
    }

    [Fact]
    public void AWheelSitsOnTheGroundOrHangsInTheAirAndSpinsAndSteersWithItsCollider()
    {
        ToLevel(1);
        var wheel = Find("FrontLeftWheel").transform;
        // On the ground the wheel mesh sits at 0.4; with the car raised to 10 it hangs at 10.3.
        Assert.Equal(0.4f, wheel.position.y, 3);
        Find("Player").transform.position = new Vector3(0, 10, 0);
        // 150 rpm is 2.5 turns, or 900 degrees, a second. One 1/30 s frame therefore spins the
        // wheel 30 degrees, and its forward axes before and after differ by cos(pi/6).
        Car.FrontLeftWheel.rpm = 150;
        Do("tilt 0.2", "wait 0.0333");
        Assert.Equal(10.3f, wheel.position.y, 3);
        var spin = wheel.rotation * Vector3.forward;
        Do("wait 0.0333");
        Assert.Equal(System.Math.Cos(System.Math.PI / 6), Vector3.Dot(spin, wheel.rotation * Vector3.forward), 3);
        // The mesh's right axis matches a 20-degree yaw, the steer angle from a 0.2 tilt.
        Assert.Equal(1, Vector3.Dot(wheel.rotation * Vector3.right, Quaternion.Euler(0, 20, 0) * Vector3.right), 3);
    }

    [Fact]
    public void TheArrowBobsAroundItsCentreAndTheFanPlays()
    {
        ToLevel(1);
        // Samples the height over 30 frames, about one second. The min and max bands show a bob of
        // nearly 5 either side of 100.
        var heights = Enumerable.Range(0, 30).Select(frame =>
        {
            Do("wait 0.0333");
            return Find("Arrow").transform.localPosition.y;
        }).ToArray();
        Assert.InRange(heights.Min(), 95, 95.7f);
        Assert.InRange(heights.Max(), 104.3f, 105);
        // The fan's clip named Take 001 must be playing.
        Assert.True(Get<Animation>("Fan").IsPlaying("Take 001"));
    }
}

/// <summary>
/// Checks menu behaviours that run on their own over time, by reading positions before and after a
/// wait.
/// </summary>
public class MenuBehaviourTests : Play
{
    [Fact]
    public void TheMenuCameraOrbitsItsTargetAtFifteenDegreesASecondFacingIt()
    {
        ToMenu();
        var camera = Find("Camera").transform;
        var car = Find("MenuCar").transform.position;
        var before = camera.position - car;
        // Two seconds at 15 degrees a second turn the camera's horizontal offset from the car by
        // 30 degrees. The dot product of 1 shows it faces the car.
        Do("wait 2");
        var after = camera.position - car;
        Assert.Equal(30, Vector2.Angle(new Vector2(before.x, before.z), new Vector2(after.x, after.z)), 1);
        Assert.Equal(1, Vector3.Dot(camera.rotation * Vector3.forward, -after.normalized), 3);
    }

    [Fact]
    public void TheStoreCameraFacesItsTargetAndStepsSideways()
    {
        ToMenu();
        var camera = Find("StoreCamera").transform;
        var start = camera.position;
        // One frame moves the store camera 5/30, which is 5 units a second, at right angles to the
        // line toward the car.
        Do("wait 0.0333");
        var step = camera.position - start;
        Assert.Equal(5 / 30f, step.magnitude, 3);
        Assert.Equal(0, Vector3.Dot(step, Find("MenuCar").transform.position - start), 3);
    }

    [Fact]
    public void TheRestoreNoteHidesAfterTwoSecondsAndTheShareCallbacksShowTheirMessages()
    {
        ToMenu();
        // The restore note is up at 1.8 s and hidden by 2 s.
        Do("wait 1.8");
        Assert.True(Find("Restored").activeSelf);
        Do("wait 0.2");
        Assert.False(Find("Restored").activeSelf);
        // Each share callback prints its own message.
        Assert.Contains("Status Posted successfully!", Printed("tap Share shareFacebookCompleted"));
        Assert.Contains("Please login from facebook settings!", Printed("tap Share facebookNotAvailable"));
    }
}
