/*
 * Covers what the game sets up at start and reads back from storage: the first screen's single
 * managers and the level records file, profile statistics, the instructor, intro and driving-side
 * choices, the device-size sort and car unlock thresholds. Each test first primes PlayerPrefs,
 * P31Prefs or static fields, then builds the component and steps so that its start-up reads them.
 * The SYSLIB0011 warning is silenced because BinaryFormatter is used to write a level file of the
 * wrong type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

#pragma warning disable SYSLIB0011
public class StartupTests : HostTest
{
    // Job 1: the first screen's managers, one of each across scene loads, the advertising ID withheld as the phone limits ad tracking, and the level records file.
    [Fact]
    public void FirstScreenManagersStayOnceAndKeepTheLevelRecords()
    {
        // A non-empty advertising ID is set so the test can show it is cleared to empty and that
        // no user ID reaches the ad agent.
        RALVENIXGameConstants.advertising_ID = "38400000-8cf0-11bd-b23e-10b96e40000d";
        PlayerPrefs.SetInt("islevelunlocked_Level_2_3", 1);
        PlayerPrefs.SetInt("islevelunlocked_Level_3_2", 1);
        // CreateManagers runs on each ChapterSelect load. Loading twice shows that the second run
        // adds no second copy of any manager.
        OnSceneLoaded("ChapterSelect", FirstScreen.CreateManagers);
        SceneManager.LoadScene("ChapterSelect");
        Step();
        GarageDriveManager records = GarageDriveManager.instance;
        // Index 5 is unlocked in memory only. The pause message must save it so that a new
        // GarageDriveManager reads it back from garageDrive.noo.
        records.levels[5].isLevelUnlocked = true;
        SceneManager.LoadScene("ChapterSelect");
        Step();
        records.gameObject.SendMessage("OnApplicationPause", true);

        Type[] managers = { typeof(AudioManager), typeof(LevelDataManager), typeof(GarageDriveManager), typeof(Profile),
            typeof(AppraterManager), typeof(CarAndLevelUnlockManager), typeof(RALVENIXBackButtonHelper), typeof(RALVENIXAdHelper),
            typeof(RALVENIXDynamic), typeof(LoadDynamicData), typeof(CarProperties), typeof(GameConstants) };
        Assert.All(managers, t => Assert.Single(Object.FindObjectsOfType(t)));
        Assert.Equal(60, records.levels.Count);
        Assert.Equal(new[] { "Training", "Missions", "SpecialOps" }, records.levels.Select(l => l.levelMode).Distinct());
        // Index 5 comes from the in-memory change. The other three unlocked indices must come from
        // the start state and the two islevelunlocked keys set above.
        Assert.Equal(new[] { 0, 5, 22, 41 }, Enumerable.Range(0, 60).Where(i => records.levels[i].isLevelUnlocked));
        Assert.True(File.Exists(Path.Combine(dataPath, "garageDrive.noo")));
        Assert.Equal(string.Empty, RALVENIXGameConstants.advertising_ID);
        Assert.Null(IronSource.Agent.userId);
        Assert.Empty(exceptions);

        // Destroy takes effect at the end of the frame, and the new manager starts on the step
        // after it, so it must load index 5 from the file.
        Object.Destroy(records.gameObject);
        var next = Make<GarageDriveManager>();
        Step();
        Assert.True(next.levels[5].isLevelUnlocked);
    }

    [Fact]
    public void LevelRecordsFileOfAnotherTypeIsRefused()
    {
        // A list of strings is a valid binary file of the wrong type. The manager must report the
        // type error and leave levels null.
        using (FileStream file = File.Create(Path.Combine(dataPath, "garageDrive.noo")))
            new BinaryFormatter().Serialize(file, new List<string> { "not a level" });

        var manager = Make<GarageDriveManager>();

        Assert.Contains(exceptions, e => e.Contains("Unexpected type in level data"));
        Assert.Null(manager.levels);
    }

    // Job 10: the stats, 20 s of play time per tick, and the edited name saved.
    [Fact]
    public void ProfileShowsTheStatsAndSavesAnEditedName()
    {
        // 3725 seconds plus two 20-second ticks in 41 seconds make 3765, shown as 1h:2m:45s. Three
        // wins out of four games give 75%.
        Profile.WinCount = 3;
        Profile.LoseCount = 1;
        Profile.TimeSpent = 3725;
        PlayerPrefs.SetInt("islevelunlocked_Level_1_1", 1);
        PlayerPrefs.SetInt("islevelunlocked_Level_3_1", 1);
        Make<Profile>();
        StepSeconds(41);

        var screen = Build<ProfileUI>();
        Step();
        screen.usernameInput.text = "Sam";
        screen.EditNameEndEdit();

        Assert.Equal("1h:2m:45s", screen.TimeSpend.text);
        Assert.Equal("75%", screen.WinPercentage.text);
        Assert.Equal("2%", screen.GameProgressPercentage.text);
        Assert.Equal("1/50", screen.ChallangesCompleted.text);
        Assert.Equal("Player", screen.usernamePlaceholder.text);
        Assert.Equal("Sam", PlayerPrefs.GetString("UserName"));
    }

    // Job 11: the chosen instructor, the vehicle intro shown once, the driving side on the HUD, kept by Settings in the menu.
    [Fact]
    public void InstructorIntroAndControlsAreRemembered()
    {
        // The four ticks are children named after the instructors, in the order SelectCharacter
        // indexes. Choosing 2 must show only Beckie's tick and enable Continue.
        var instructors = Build<SelectInstructor>(s => s.Chosen_CharacterTick = new[] { "Katie", "Owen", "Beckie", "Lucas" }.Select(n => Child(s.gameObject, n)).ToArray());
        Step();
        bool lockedAtFirst = !instructors.ContinueCharacterSelection.interactable;
        instructors.SelectCharacter(2);

        var intro = Build<CharacterIntro>(i => i.isPoliceIntro = true);
        Step();
        // This second intro must be gone after its step, because the police intro has already been
        // shown.
        var introAgain = Build<CharacterIntro>(i => i.isPoliceIntro = true);
        Step();

        Level(4);
        // The wheel starts at x -1 and the brake at +1. The right-hand choice must swap their
        // sides.
        UIManager hud = UIManager.ui = Build<UIManager>(u => { u.steeringWheel.transform.localPosition = Vector3.left; u.brakeButton.transform.localPosition = Vector3.right; }, asleep: true);
        var controls = Build<ControlSelect>();
        Step();
        // Right-hand drive is stored as drive 2. A second ControlSelect must show it by leaving
        // only the left-hand button usable.
        controls.SelectRHC();
        var controlsAgain = Build<ControlSelect>();
        Step();
        // The HUD and game manager are removed before Settings is built, so Settings starts as it
        // would in the menu.
        Object.Destroy(hud.gameObject);
        Object.Destroy(GameManager.gameManager.gameObject);
        Build<Settings>(s => { s.controlBtnImages = new[] { s.buttonControlsImage, s.steeringCongrolImage, s.tiltCongrolImage }; s.audioButton.gameObject.AddComponent<Image>(); });
        Step();

        Assert.True(lockedAtFirst && instructors.ContinueCharacterSelection.interactable);
        Assert.Equal("Beckie", PlayerPrefs.GetString("CurrentlyChosenCharacter"));
        Assert.Equal(new[] { false, false, true, false }, instructors.Chosen_CharacterTick.Select(t => t.activeSelf));
        Assert.True(intro != null && introAgain == null);
        Assert.True(hud.steeringWheel.transform.localPosition.x > 0f && hud.brakeButton.transform.localPosition.x < 0f);
        Assert.Equal(2, PlayerPrefs.GetInt("drive"));
        Assert.Equal(GameManager.allDrives.RIGHT_HAND, GameManager.gameManager.currentDrive);
        Assert.True(controlsAgain.LHC.interactable && !controlsAgain.RHC.interactable);
    }

    // Job 30: aspect ratio sorted from the screen's size; phone below a 6.5 inch diagonal at the screen's dpi.
    [Theory]
    [InlineData(1280, 720, 320f, DeviceSize.ScreenAspect.ASPECT_427_240, true)]
    [InlineData(2048, 1536, 264f, DeviceSize.ScreenAspect.ASPECT_4_3, false)]
    [InlineData(2560, 1600, 480f, DeviceSize.ScreenAspect.ASPECT_16_10, true)]
    public void DeviceSizeSortsTheAspectAndTellsPhoneFromTablet(int width, int height, float dpi, DeviceSize.ScreenAspect sorted, bool phone)
    {
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        // Worked diagonals: 1280x720 at 320 dpi is about 4.6 inches (phone), 2048x1536 at 264 dpi
        // about 9.7 (tablet), and 2560x1600 at 480 dpi about 6.3 (phone). 427:240 is close to
        // 16:9.
        Screen.SetResolution(width, height, true);
        Screen.dpi = dpi;
        Make<DeviceSize>();
        bool isPhone = DeviceSize.isPhone();
        // The screen is put back to 1920 by 1080 at 320 dpi straight after the check, so other
        // tests see the same screen.
        Screen.SetResolution(1920, 1080, true);
        Screen.dpi = 320f;

        Assert.Equal(sorted, DeviceSize.m_curAspectRatio);
        Assert.Equal(phone, isPhone);
    }

    // Job 31: thresholds read from the keys each car record names.
    [Fact]
    public void UnlockThresholdsComeFromTheKeysTested()
    {
        // The first record names keys that are set, so its entry must read 10 and 25. The second
        // names keys that were never set and must read 0 and 0. For 12 stars, the nearest bounds
        // are therefore 10 below and 25 above.
        PlayerPrefs.SetInt("ambulance_min_stars", 10);
        PlayerPrefs.SetInt("ambulance_max_stars", 25);
        var unlocks = Build<CarAndLevelUnlockManager>(m =>
        {
            m.carStats = new[] {
                new carUnlockStats { minPlayerPrefs = "ambulance_min_stars", maxPlayerPrefs = "ambulance_max_stars", carNumber = 1 },
                new carUnlockStats { minPlayerPrefs = "police_min_stars", maxPlayerPrefs = "police_max_stars", carNumber = 2 } };
            m.minMaxStarForCars = new Vector3[2];
        });
        Step();

        Assert.Equal((10f, 25f), (unlocks.minMaxStarForCars[0].x, unlocks.minMaxStarForCars[0].y));
        Assert.Equal((0f, 0f), (unlocks.minMaxStarForCars[1].x, unlocks.minMaxStarForCars[1].y));
        Assert.Equal((10, 25), (unlocks.GetNextLowerStars(12), unlocks.GetNextHigherStars(12)));
    }
}
