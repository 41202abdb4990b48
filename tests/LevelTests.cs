/*
 * Drives each level scenario end to end through the base class's helpers. A test sets static or
 * saved state, starts or plays a level, advances frames or simulated seconds, and then asserts on
 * the game manager gm, the UI controller ui, saved prefs and loaded scenes. Order within a test
 * matters: rain and spot layouts are set before StartLevel or Play so the level reads them at
 * start. Frames are stepped before assertions so the game's updates have run.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 17-22: start, drive, park, win, lose and revive, through the host's level scene.</summary>
public class LevelTests : LevelTest
{
    [Fact]
    public void StartLevel_SpawnsTheCarInTheSlotAndStartsTheHud()
    {
        // Rain and the saved firetruck paint are set before StartLevel so the level reads them
        // while spawning. The assertions below expect the rain object to be parented to the car
        // and the saved red channel to reach the body's third material.
        PlayLevel.rainy = true;
        PlayerPrefs.SetInt("CurrentColorOf_firetruck", 4);
        PlayerPrefs.SetFloat("ColorCodeOf5thMat_red_firetruck", 1f);
        string exception = null;
        // Records the text of any exception Unity logs during the start call and the following
        // frame, so a failure there shows as a non-null value instead of passing silently. The
        // handler is removed right after the step so it cannot catch logs from later tests.
        Application.LogCallback log = (text, trace, type) => { if (type == LogType.Exception) exception = text; };
        Application.logMessageReceived += log;
        PlayLevel.StartLevel(GameModePF.TRAINING, 3);
        Step();
        Application.logMessageReceived -= log;

        Assert.Null(exception);
        // The level is expected as the last loaded scene. Training level 3 becomes Level_1_3, so
        // training levels live in chapter 1.
        Assert.Equal("Level_1_3", SceneManager.GetSceneAt(SceneManager.sceneCount - 1).name);
        Assert.Equal("firetruck", gm.myCar.GetComponent<Cars>().carName);
        Assert.Equal(new Color(1f, 0f, 0f, 0f), gm.myCar.GetComponent<Cars>().body.materials[2].color);
        Assert.Equal(new Vector3(0f, 0.55f, 0f), gm.myCar.transform.position);
        Assert.Equal(gm.myCar.transform, GameObject.Find("Rain").transform.parent);
        Assert.Equal(4, HealthBars);
        Assert.True(UnityEngine.Object.FindObjectOfType<Compass>().enabled);
        Assert.Equal(gm.myCar.transform, Camera.main.GetComponent<CarCameras>().target);
        // Starting leaves the game in WAITING; the next test shows that play only begins on a tap.
        Assert.Equal(GameManager.AllGameStates.WAITING, gm.currentGameState);
    }

    [Fact]
    public void CameraButton_GoesRoundTheInteriorBonnetAndFollowViews()
    {
        Play(1);
        Step();
        // The interior seat is read before any press so the first press can be checked by
        // reference.
        Transform seat = gm.curCar.interiorPoint;
        ui.ChangeCamera();
        Step();
        Assert.Same(seat, Camera.main.transform.parent);
        ui.ChangeCamera();
        Step();
        Assert.NotSame(seat, Camera.main.transform.parent);
        Assert.Equal(2, GameConstants.camCounter);
        // The third press brings the car back to the normal camera position, closing a cycle of
        // three views.
        ui.ChangeCamera();
        Assert.Equal(Cars.allCamPos.normal, gm.curCar.currentCamPos);
    }

    [Fact]
    public void Drive_TapStartsAndTheWheelButtonsOrTiltSteerTheCar()
    {
        PlayLevel.StartLevel(GameModePF.TRAINING, 1);
        // The wheel is turned before any tap, yet after five frames steer is still 0, so steering
        // input is ignored while the level waits.
        ui.steering.wheelAngle = 100f;
        Step(5);
        Assert.Equal(0f, gm.myCar.steer);

        // With the wheel still at 100, steer after the tap is 0.5 times the sensitivity table
        // entry chosen by tiltSensitivity, compared to three decimal places.
        PlayLevel.Tap();
        Step();
        Assert.Equal(0.5f * RALVENIXGameConstants.sensitivity[RALVENIXGameConstants.tiltSensitivity], gm.myCar.steer, 3);

        // Control mode 1 shows the button controls and hides the wheel. The left button gives
        // negative steer while the car's wheel model turns to a positive z angle, so the model
        // rotates opposite to the steer sign.
        RALVENIXGameConstants.CurrentControl = 1;
        ui.UpdateDrive();
        Assert.True(ui.buttonControls.activeSelf);
        Assert.False(ui.steeringWheel.activeSelf);
        ui.SteerButton(-1);
        Step();
        Assert.True(gm.myCar.steer < 0f);
        Assert.True(gm.curCar.steeringWheel.localEulerAngles.z > 0f);

        RALVENIXGameConstants.CurrentControl = 2;
        ui.UpdateDrive();
        // Control mode 2 steers by tilt. An x acceleration of 0.5 is applied for one frame and
        // then reset at once, so later steps see no tilt.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Step();
        Input.acceleration = Vector3.zero;
        Assert.Equal(0.5f * 0.5f * RALVENIXGameConstants.sensitivity[RALVENIXGameConstants.tiltSensitivity] * 2f, gm.myCar.steer, 3);

        // One simulated second of full throttle must pass speed 15. The label shows the speed cast
        // to int, which truncates, so a speed of 15.9 reads 15.
        ui.Accelerator(1);
        StepSeconds(1f);
        Assert.Equal(((int)gm.myCar.speed).ToString(), ui.speedText.text);
        Assert.True(gm.myCar.speed > 15f);
    }

    [Fact]
    public void SwitchingCars_TheButtonsTurnTheNewCarsWheel()
    {
        Play(1);
        VehicleControl first = gm.myCar;
        // The second car is built from the registered prefab path and handed to the game manager.
        // The buttons must then steer it, while the first car's wheel stays at 0.
        GameObject second = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("CarsPrefab/Ambulance"));
        gm.chagecarfortimetrial(second);

        RALVENIXGameConstants.CurrentControl = 1;
        ui.UpdateDrive();
        ui.SteerButton(1);
        Step();

        Assert.True(second.GetComponent<VehicleControl>().steer > 0f);
        Assert.NotEqual(0f, second.GetComponent<Cars>().steeringWheel.localEulerAngles.z);
        Assert.Equal(0f, first.GetComponent<Cars>().steeringWheel.localEulerAngles.z);
    }

    [Fact]
    public void Park_SpotsGoInOrderWithArrowPointerAndCheckpointTick()
    {
        // Three spots are placed before Play so the level builds its parking list from them. Spot
        // 1 is then made a checkpoint with a reverse pointer and a child named CheckPoint.
        PlayLevel.spots = new[] { new Vector3(0f, 0f, 12f), new Vector3(0f, 0f, 40f), new Vector3(20f, 0f, 60f) };
        Play(1);
        MainParker[] spots = gm.allParkings;
        spots[1]._checkpoint = true;
        spots[1].showReversePointer = true;
        new GameObject("CheckPoint").transform.SetParent(spots[1].transform, false);

        // Parking in spot 0 shows the praise with the happy face, hides spot 0 and makes spot 1
        // the current spot. The arrow sits 5 units above that spot, so (0, 0, 40) gives (0, 5,
        // 40).
        PlayLevel.DriveInto(spots[0]);
        StepSeconds(0.3f);
        Assert.True(ui.goodText.activeSelf);
        Assert.Equal("WELL PARKED!", ui.notificationText.text);
        Assert.Equal(ui.happyFace, ui.instructorFace.sprite);
        Assert.False(spots[0].gameObject.activeSelf);
        Assert.True(spots[1].gameObject.activeSelf);
        Assert.Equal(spots[1].gameObject, gm.currentParkingspot);
        Assert.Equal(new Vector3(0f, 5f, 40f), gm.arrow.position);
        Assert.True(gm.myCar.GetComponent<DisplayPointer>().pointingArrows.activeSelf);

        // Triggering the checkpoint's park check ticks it, activates spot 2 and moves the arrow to
        // (20, 5, 60). The tick is gone after 2.1 seconds and the game stays INGAME, so passing a
        // checkpoint does not end the level.
        Trigger(spots[1].GetComponentInChildren<ParkCheck>());
        Assert.True(spots[1].tickMark.activeSelf);
        Assert.True(spots[2].gameObject.activeSelf);
        Assert.Equal(new Vector3(20f, 5f, 60f), gm.arrow.position);
        StepSeconds(2.1f);
        Assert.False(spots[1].tickMark.activeSelf);
        Assert.Equal(GameManager.AllGameStates.INGAME, gm.currentGameState);
    }

    [Fact]
    public void Win_SavesStarsAndCoinsUnlocksTheNextLevelAndOffersDoubleCoins()
    {
        Play(5);
        // Reachability and an ad helper are set up before the win so that the DoubleCoins call
        // below can go through.
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
        Make<RALVENIXAdHelper>();
        PlayLevel.DriveInto(gm.allParkings[0]);
        GameOver screen = PlayLevel.StepToGameOver();

        // Traced payout: 75 + 100 + 125 + 45 = 345 coins for a three-star win. It is both credited
        // and shown, and doubling later makes it 690.
        int earned = 75 + 100 + 125 + 3 * 15;
        Assert.Equal("LEVEL COMPLETE", screen.resultText.text);
        Assert.Equal(3, screen.stars.Count(s => s.activeSelf));
        Assert.Equal(earned.ToString(), screen.coinsText.text);
        Assert.Equal(earned, ScoreManager.GetCoinBalance());
        // Winning level 1_5 saves 3 stars, unlocks 1_6 and marks level record index 4, the fifth
        // level, as completed.
        Assert.Equal(3, PlayerPrefs.GetInt("levelstars_Level_1_5"));
        Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_Level_1_6"));
        Assert.True(GarageDriveManager.instance.levels[4].isLevelCompleted);
        Assert.Equal(1, Profile.WinCount);
        Assert.Contains(RALVENIXGameConstants.ACH_Fire_Fighter, GameServicesHelper.unlockedAchievements);

        screen.DoubleCoins();
        Step();
        Assert.Equal(2 * earned, ScoreManager.GetCoinBalance());
        Assert.Equal((2 * earned).ToString(), screen.coinsText.text);
        Assert.False(screen.doubleCoinsButton.activeSelf);

        // One more frame loads the car-unlock and chapter-unlock scenes, sets popup number 1 and
        // unlocks Level_2_1. RateNow then opens the rate link, and a RateUsButton made afterwards
        // hides itself once a frame runs.
        Step();
        Assert.True(SceneManager.GetSceneByName("CarUnlocked").isLoaded);
        Assert.Equal(1, RALVENIXGameConstants.CarUnlockPopUpNumber);
        Assert.True(SceneManager.GetSceneByName("ChapterUnlocked").isLoaded);
        Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_Level_2_1"));
        Assert.True(screen.appRaterPopup.activeSelf);
        screen.RateNow();
        Assert.Equal(RALVENIXGameConstants.RateUsLink, Application.openedURLs.Last());
        RateUsButton rateUs = Make<RateUsButton>();
        Step();
        Assert.False(rateUs.gameObject.activeSelf);
    }

    [Fact]
    public void RatePrompt_OnceADayAfterAThreeStarWinOfANewLevel()
    {
        // Levels 1 and 2 are won in turn with three stars. Only the first win shows the rate
        // popup, and choosing later leaves AppRated at 0.
        bool[] shown = new bool[2];
        for (int level = 1; level <= 2; level++)
        {
            Play(level);
            PlayLevel.DriveInto(gm.allParkings[0]);
            GameOver screen = PlayLevel.StepToGameOver();
            shown[level - 1] = screen.appRaterPopup.activeSelf;
            screen.RateLater();
        }
        Assert.Equal(new[] { true, false }, shown);
        Assert.Equal(0, AppraterManager.AppRated);
    }

    [Fact]
    public void Crash_TakesAHealthBarAndTheInstructorWarns()
    {
        Play(3);
        // One crash in level 3 takes the health bars from 4 to 3, warns with the angry face and
        // counts one crash in the profile.
        Crash();

        Assert.Equal(3, HealthBars);
        Assert.True(ui.notificationPanel.activeSelf);
        Assert.Equal("BE CAREFUL. THAT CAUSES DAMAGE TO THE CAR.", ui.notificationText.text);
        Assert.Equal(ui.angryFace, ui.instructorFace.sprite);
        Assert.Equal(1, Profile.Crashes);
    }

    [Fact]
    public void Lose_NoHealthLeftShowsReviveThenGameOverCountsTheLoss()
    {
        Play(3);
        // Four crashes empty all four bars, which moves the game into REVIVE with the on-screen UI
        // hidden. Stepping on without reviving ends in LEVEL FAILED with no stars saved.
        for (int i = 0; i < 4; i++) Crash();

        Assert.Equal(0, HealthBars);
        Assert.True(ui.revivePanel.activeSelf);
        Assert.False(ui.onScreenUIPanel.activeSelf);
        Assert.Equal(GameManager.AllGameStates.REVIVE, gm.currentGameState);

        GameOver screen = PlayLevel.StepToGameOver();
        Assert.Equal("LEVEL FAILED", screen.resultText.text);
        Assert.Equal(0, screen.stars.Count(s => s.activeSelf));
        Assert.Equal(1, Profile.LoseCount);
        Assert.Equal(0, PlayerPrefs.GetInt("levelstars_Level_1_3"));
    }

    [Fact]
    public void Revive_CoinsCostReviveCoinsThenTheSecondAndThirdPrice()
    {
        // The balance is seeded through P31Prefs before Play. Each round empties the health with
        // four crashes and revives with coins at a rising price, so 1000 goes to 950, then 880,
        // then 780, with health back at 4 each time.
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 1000);
        Play(3);
        int coins = 1000;
        foreach (int price in new[] { 50, 70, 100 })
        {
            for (int i = 0; i < 4; i++) Crash();
            Assert.Equal(price.ToString(), ui.reviveCoinsText.text);
            ui.ReviveWithCoins();
            coins -= price;
            Assert.Equal(coins, ScoreManager.GetCoinBalance());
            Assert.Equal(4, HealthBars);
            Assert.False(ui.revivePanel.activeSelf);
            Assert.True(ui.onScreenUIPanel.activeSelf);
            Assert.Equal(GameManager.AllGameStates.INGAME, gm.currentGameState);
        }
        Assert.Equal(3, Profile.RevivesUsed);
    }

    [Fact]
    public void MissionTimer_ShowsTheTimeDropsStarsAndTimesOut()
    {
        // Challenge level 1 is run in half-second steps. After 70 seconds the timer starts with
        // 01:1 and two stars remain; after 100 seconds one star remains. Running on then ends in
        // LEVEL FAILED with the reason Time Up.
        Play(1, GameModePF.CHALLENGE);
        StepSeconds(70f, 0.5f);
        Assert.StartsWith("01:1", ui.timer.text);
        Assert.Equal(2, ui.stars.Count(s => s.activeSelf));
        StepSeconds(30f, 0.5f);
        Assert.Equal(1, ui.stars.Count(s => s.activeSelf));

        GameOver screen = PlayLevel.StepToGameOver();
        Assert.Equal("LEVEL FAILED", screen.resultText.text);
        Assert.Equal("Time Up", screen.reasonText.text);
        Assert.Equal(1, Profile.LoseCount);
    }

    [Fact]
    public void SpecialOps_PlaysTheLevelsVehicleAgainstItsTimer()
    {
        // Special ops level 1 plays the Ambulance. Its timer reads 01:07 after 67 seconds, with
        // two stars left.
        Play(1, GameModePF.SPECIAL_OPS);
        Assert.Equal("Ambulance", gm.myCar.GetComponent<Cars>().carName);
        StepSeconds(67f, 0.5f);
        Assert.StartsWith("01:07", ui.timer.text);
        Assert.Equal(2, ui.stars.Count(s => s.activeSelf));
    }

    [Fact]
    public void MissionWin_StarsByTimeAndCoinsForTheNewStarsOnly()
    {
        // Challenge level 1 is Level_2_1, seeded with a saved best of 1 star. Parking after 70
        // seconds earns 2 stars, so the best rises to 2 and the balance ends at 80 + 2 * 11 = 102.
        PlayerPrefs.SetInt("levelstars_Level_2_1", 1);
        Play(1, GameModePF.CHALLENGE);
        StepSeconds(70f, 0.5f);
        PlayLevel.DriveInto(gm.allParkings[0]);
        GameOver screen = PlayLevel.StepToGameOver();

        Assert.Equal(2, screen.stars.Count(s => s.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("levelstars_Level_2_1"));
        Assert.Equal(80 + 2 * 11, ScoreManager.GetCoinBalance());
        Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_Level_2_2"));
    }

    [Fact]
    public void TrainingWin_FewerStarsThanTheBestKeepsTheBestAndPaysTheBonus()
    {
        // A saved best of 3 plus two crashes gives a 2-star win. The best stays at 3, the balance
        // is 2 * 13 = 26, and no unlock scene or rate popup appears.
        PlayerPrefs.SetInt("levelstars_Level_1_3", 3);
        Play(3);
        Crash();
        Crash();
        PlayLevel.DriveInto(gm.allParkings[0]);
        GameOver screen = PlayLevel.StepToGameOver();

        Assert.Equal(2, screen.stars.Count(s => s.activeSelf));
        Assert.Equal(3, PlayerPrefs.GetInt("levelstars_Level_1_3"));
        Assert.Equal(2 * 13, ScoreManager.GetCoinBalance());
        Step();
        Assert.False(SceneManager.GetSceneByName("CarUnlocked").isLoaded || SceneManager.GetSceneByName("ChapterUnlocked").isLoaded);
        Assert.False(screen.appRaterPopup.activeSelf);
    }

    [Fact]
    public void Revive_VideoRestoresHealthAndVolumesButCoinsMustSuffice()
    {
        Play(3);
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
        Make<RALVENIXAdHelper>();
        // With zero coins, the coin revive raises an alert naming the balance and leaves the panel
        // open. The video revive then restores health and state and leaves the manager's audio
        // source enabled at volume 0.5, after music was set to 3.
        RALVENIXGameConstants.music = 3f;
        for (int i = 0; i < 4; i++) Crash();

        ui.ReviveWithCoins();
        Assert.Equal("You only have 0 coins.", EtceteraAndroid.lastAlertMessage);
        Assert.True(ui.revivePanel.activeSelf);

        ui.ReviveWithVideo();
        Step();
        Assert.Equal(4, HealthBars);
        Assert.False(ui.revivePanel.activeSelf);
        Assert.Equal(GameManager.AllGameStates.INGAME, gm.currentGameState);
        Assert.Equal(0.5f, gm.GetComponent<AudioSource>().volume);
        Assert.True(gm.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void TimeTrial_RevivePanelShowsOnlyWhenItsTimeRunsOut()
    {
        Play(2);
        // Time trial is switched on after Play with a 10-second limit. At 5 seconds there is no
        // revive panel even while driving fast; at 10.5 seconds the panel shows and the state is
        // REVIVE.
        gm.isTimetrial = true;
        gm.maxTimeInSeconds = 10;
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
        Make<RALVENIXAdHelper>();
        ui.Accelerator(1);
        StepSeconds(5f);
        Assert.False(ui.revivePanel.activeSelf);
        Assert.True(gm.myCar.speed > 15f);

        StepSeconds(5.5f);
        Assert.True(ui.revivePanel.activeSelf);
        Assert.Equal(GameManager.AllGameStates.REVIVE, gm.currentGameState);
    }

    [Fact]
    public void Park_NotWhileMovingNorOutsideTheHeadingWindow()
    {
        Play(1);
        MainParker spot = gm.allParkings[0];
        ui.Accelerator(1);
        StepSeconds(1f);
        // Every park check is triggered while the car still moves after a second of throttle, and
        // no parking must result.
        foreach (ParkCheck each in spot.GetComponentsInChildren<ParkCheck>()) Trigger(each);
        StepSeconds(0.5f);
        Assert.False(ui.goodText.activeSelf);

        // The heading check is enabled with minAngle 150. Once the car is braked below speed 0.5,
        // it is refused with the reverse-only message; after turning it to yaw 180, the level
        // completes.
        spot.CheckDirection = true;
        spot.minAngle = 150;
        ui.Accelerator(0);
        ui.Brake(1);
        while (gm.myCar.speed > 0.5f) Step();
        ui.Brake(0);
        StepSeconds(0.2f);
        Assert.Equal("HEY! YOU NEED TO PARK IN REVERSE ONLY.", ui.notificationText.text);
        Assert.False(ui.goodText.activeSelf);

        gm.myCar.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        Assert.Equal("LEVEL COMPLETE", PlayLevel.StepToGameOver().resultText.text);
    }

    [Fact]
    public void Park_AnAiRivalInTheSpotFirstLosesTheLevel()
    {
        Play(1);
        // A collider named AI Car and tagged Obstacles enters a park check that has checkForAi
        // set, so it counts as a rival taking the spot. Two seconds later the game is in REVIVE.
        ParkCheck check = gm.allParkings[0].GetComponentInChildren<ParkCheck>();
        check.checkForAi = true;
        BoxCollider rival = Make<BoxCollider>("AI Car");
        rival.tag = "Obstacles";
        check.SendMessage("OnTriggerEnter", rival);
        StepSeconds(2f);

        Assert.True(ui.revivePanel.activeSelf);
        Assert.Equal(GameManager.AllGameStates.REVIVE, gm.currentGameState);
    }
}
