/*
 * Checks the chapter menu. Each test loads ChapterSelect through OpenChapterSelect, presses its
 * buttons, and asserts on popups, the coin label and which scene became active. Locked chapters
 * show popups until they are bought with coins or unlocked by saved stars.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuChapterTests : MenuTest
{
    /// <summary>
    /// Steps one frame after loading so the host's scene-loaded hook has built the ChapterSelect
    /// object before it is looked up.
    /// </summary>
    static ChapterSelect OpenChapterSelect()
    {
        SceneManager.LoadScene("ChapterSelect");
        Step();
        return Find<ChapterSelect>();
    }

    static string Active { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void ChaptersOpenTheirLevelListsOnceUnlocked()
    {
        // Starting from 5500 coins, special ops is bought and the label reads 500, so it cost
        // 5000. The free drive popup, shown before that purchase, reports the full 5500.
        Coins(5500);
        ChapterSelect chapters = OpenChapterSelect();
        Assert.Equal("5500", chapters.coinBalance.text);

        chapters.OpenChallenge();
        Assert.True(chapters.missionsLockedPanel.activeSelf);
        chapters.OpenFreeDrive();
        Assert.True(chapters.FreeDriveLockedPopUp.activeSelf);
        Assert.Equal("You only have 5500 coins.", chapters.totalCoins.text);

        chapters.OpenSpecialOps();
        Assert.True(chapters.ChallengeUnLockedPopUp.activeSelf);
        chapters.ChallengeUnlockNowUnlocked();
        Assert.Equal("500", chapters.coinBalance.text);
        chapters.ChallengeDriveNowCongrats();
        Assert.Equal("LevelSelect_SpecialOps", Active);

        OpenChapterSelect().OpenSpecialOps();
        Assert.Equal("LevelSelect_SpecialOps", Active);
        // One star on Level_1_5 is enough to open the challenge list.
        PlayerPrefs.SetInt("levelstars_Level_1_5", 1);
        OpenChapterSelect().OpenChallenge();
        Assert.Equal("LevelSelect_Challenge", Active);
        OpenChapterSelect().OpenCityDrive();
        Assert.Equal("LevelSelect", Active);
    }

    [Fact]
    public void FreeDriveBoughtWithCoinsStartsTheChosenTimeOfDay()
    {
        Coins(6000);
        ChapterSelect chapters = OpenChapterSelect();
        chapters.OpenFreeDrive();
        chapters.UnlockNowUnlocked();
        Assert.Equal("0", chapters.coinBalance.text);
        chapters.DriveNowCongrats();
        Assert.True(chapters.TimePanel.activeSelf);

        // Picking dusk passes through the Loading scene, then makes roadsigns_dusk active with
        // Level_free loaded.
        chapters.StartFreeModeScene("dusk");
        Assert.True(Loaded("Loading"));
        StepSeconds(0.2f);
        Assert.Equal("roadsigns_dusk", Active);
        Assert.True(Loaded("Level_free"));
    }

    [Fact]
    public void MenuButtonsOpenStoreSettingsIntroAndGarage()
    {
        ChapterSelect chapters = OpenChapterSelect();
        chapters.OpenStore();
        chapters.OpenSettings();
        // Store and Settings load without changing the active scene, so they open over the chapter
        // menu.
        Assert.True(Loaded("Store") && Loaded("Settings"));
        Assert.Equal("ChapterSelect", Active);
        chapters.BacktoIntro();
        Assert.Equal("Intro", Active);
        OpenChapterSelect().Garage();
        Assert.Equal("Garage", Active);
    }
}
