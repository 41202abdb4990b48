/*
 * Exercises the popups, Escape handling, loading screens and ads one component at a time, building
 * each with Build or Make and stepping frames instead of playing through full menus. Screen
 * returns the active scene's name, which most tests use to see where a button led. OnSceneLoaded
 * hooks add the components that the DailyReward, Store and GameOver scenes need when those scenes
 * load. Several tests store a value in a local before acting and assert it at the end.
 */
using LanleRex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Prime31;

public class PopupTests : HostTest
{
    static string Screen() { return SceneManager.GetActiveScene().name; }

    // Job 12: the new-car popup.
    [Fact]
    public void NewCarPopupOkClosesAndTryNowOpensTheGarageOnThatCar()
    {
        // Popup number 2 is the car that Try Now must open in the garage, read back through
        // Last_Current_Index.
        RALVENIXGameConstants.CarUnlockPopUpNumber = 2;
        var later = Build<NewCarUnlocked>();
        Step();
        // shown is read before OK destroys the popup. After the step, Unity's null comparison on
        // later shows that it was destroyed.
        bool shown = later.popup1.activeSelf;
        later.OK();
        Step();
        var tryNow = Build<NewCarUnlocked>();
        Step();
        tryNow.TryNow();

        Assert.True(shown && later == null);
        Assert.Equal("Garage", Screen());
        Assert.Equal(2, RALVENIXGameConstants.Last_Current_Index);
        Assert.True(RALVENIXGameConstants.CarUnlockBlip);
    }

    // Job 12: the new-chapter popup over the level just won, with the game paused.
    [Fact]
    public void ChapterPopupViewNowPlaysTheVehiclesFirstMission()
    {
        RALVENIXGameConstants.gameModePF = GameModePF.TRAINING;
        // Level 10 stands for the level just won. With missions set, ViewNow must unlock
        // Level_2_6, load it alongside roadsigns as the active scene and switch the mode to
        // challenge.
        Level(10);
        var popup = Build<NewChapterUnlocked>(p => p.isMissions = true);
        Step();
        // The time scale is 0, as it is while paused, yet the popup must still reach the mission
        // within the 0.3 seconds stepped.
        Time.timeScale = 0f;
        popup.ViewNow();
        StepSeconds(0.3f);

        Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_Level_2_6"));
        Assert.True(SceneManager.GetSceneByName("Level_2_6").isLoaded);
        Assert.StartsWith("roadsigns", Screen());
        Assert.Equal(GameModePF.CHALLENGE, RALVENIXGameConstants.gameModePF);
    }

    [Fact]
    public void ChapterPopupLaterClosesAndUnlockNowOpensSpecialOps()
    {
        // 6000 coins minus the 5000 the label asks for leave the 1000 asserted below.
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 6000);
        Level(5);
        var later = Build<NewChapterUnlocked>();
        Step();
        // letsTakeMissions is raised while the popup shows. Later must clear it and destroy the
        // popup.
        bool offered = RALVENIXGameConstants.letsTakeMissions;
        later.Later();
        Step();
        bool closed = later == null && !RALVENIXGameConstants.letsTakeMissions;
        var unlock = Build<NewChapterUnlocked>();
        Step();
        string text = unlock.coinsReqText.text;
        unlock.UnlockNow();

        Assert.True(offered && closed);
        Assert.Equal("UNLOCK THIS MODE WITH 5000 COINS.", text);
        Assert.Equal(1000, ScoreManager.GetCoinBalance());
        Assert.True(P31Prefs.getBool("IsChallengeUnlocked"));
        Assert.Equal("LevelSelect_SpecialOps", Screen());
    }

    // Job 12: rate us (and the stars-required label) hides once the app is rated.
    [Fact]
    public void RateUsHidesOnceTheAppIsRated()
    {
        // Both are made before AppRated is set and must be showing. A button made afterwards must
        // hide itself, and the existing stars label must hide as well.
        var button = Make<RateUsButton>();
        var stars = Make<StarsRequired>();
        Step();
        bool shownBefore = button.gameObject.activeSelf && stars.gameObject.activeSelf;
        AppraterManager.AppRated = 1;
        var later = Make<RateUsButton>();
        Step();

        Assert.True(shownBefore);
        Assert.False(later.gameObject.activeSelf || stars.gameObject.activeSelf);
    }

    // Job 13: the button hides offline and after day 7; the store opens the daily-reward screen.
    [Fact]
    public void DailyRewardsOpenFromTheStoreWhileTheButtonShows()
    {
        // The hook adds a DailyRewardsInterface as DailyReward loads, so that opening the screen
        // can set isDailyRewardScreenOpen.
        OnSceneLoaded("DailyReward", () => new GameObject("DailyRewards").AddComponent<DailyRewardsInterface>());
        DailyRewardsInterface.currentDay = 3;
        // Made before Online, this button must hide for lack of a connection. The one made after
        // it shows on day 3.
        var offline = Make<DailyRewardButton>();
        Online();
        var button = Make<DailyRewardButton>();
        var store = Build<Store>();
        Step();
        store.OpenDailyRewards();
        Step();
        bool open = SceneManager.GetSceneByName("DailyReward").isLoaded && RALVENIXGameConstants.isDailyRewardScreenOpen;
        // Day 8 is past the days the button offers. Turning it off and on makes it check again, so
        // it must end up hidden.
        DailyRewardsInterface.currentDay = 8;
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);

        Assert.False(offline.gameObject.activeSelf);
        Assert.True(open);
        Assert.False(button.gameObject.activeSelf);
        Assert.Empty(exceptions);
    }

    // Job 14: Escape goes one screen back.
    [Theory]
    [InlineData("LevelSelect_Challenge", GameModePF.CHALLENGE, "ChapterSelect")]
    [InlineData("GameOver", GameModePF.SPECIAL_OPS, "LevelSelect_SpecialOps")]
    [InlineData("GameOver", GameModePF.CHALLENGE, "LevelSelect_Challenge")]
    [InlineData("GameOver", GameModePF.TRAINING, "LevelSelect")]
    public void BackButtonGoesOneScreenBack(string screen, GameModePF chapter, string back)
    {
        // GameOver gets an empty stars array so that it can start without star objects.
        OnSceneLoaded("GameOver", () => Build<GameOver>(g => g.stars = new GameObject[0]));
        Make<RALVENIXBackButtonHelper>();
        RALVENIXGameConstants.gameModePF = chapter;
        // Each case gives the starting screen, the chapter mode and the screen Escape must lead
        // to. From GameOver, the mode decides which level list is reached.
        SceneManager.LoadScene(screen);
        Step();
        Escape();
        Step();

        Assert.Equal(back, Screen());
        Assert.Empty(exceptions);
    }

    // Job 14 with the popups of jobs 12-13: Escape closes the top one first.
    [Fact]
    public void BackButtonClosesTheTopPopupFirst()
    {
        OnSceneLoaded("DailyReward", () => new GameObject("DailyRewards").AddComponent<DailyRewardsInterface>());
        OnSceneLoaded("Store", () => Build<Store>());
        // Both flags are cleared so that only the popups built here sit above the level list.
        RALVENIXGameConstants.letsTakeMissions = RALVENIXGameConstants.SettingsOpen = false;
        Make<RALVENIXBackButtonHelper>();
        SceneManager.LoadScene("LevelSelect");
        var noCar = Make<RequiredCar>();
        var noTraining = Make<CompleteTrainingFirst>();
        // Escape must close these from the top: DailyReward first, then the required-car and
        // complete-training popups, then the Store. Only after that does it leave the level list.
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
        SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
        Step();

        Escape();
        Assert.False(SceneManager.GetSceneByName("DailyReward").isLoaded);
        Escape();
        Assert.False(noCar.gameObject.activeSelf || RALVENIXGameConstants.carRequired);
        Escape();
        Assert.False(noTraining.gameObject.activeSelf);
        Escape();
        Assert.False(SceneManager.GetSceneByName("Store").isLoaded || RALVENIXGameConstants.isStoreLoaded);
        Escape();
        // Only the last Escape changes scene, and the change needs a step to take effect.
        Step();
        Assert.Equal("ChapterSelect", Screen());
        Assert.Empty(exceptions);
    }

    // Job 15: the loading screens.
    [Fact]
    public void LoadingScreensShowProgressAndLeaveOnceTheLevelIsIn()
    {
        // With the counter at 5, the tip shown must be the parking one, and the counter must go
        // back to 0.
        RALVENIXGameConstants.hintCounter = 5;
        var tips = Build<LoadingTips>(t => t.gameObject.AddComponent<Text>());
        Step();
        string firstPercentage = tips.loadingPercentage.text;
        // Five seconds must be enough for the percentage to climb from its first value to 100%.
        StepSeconds(5);

        var loading = Build<Loading>();
        GameObject panel = Child(loading.gameObject, "Panel");
        // The panel starts hidden, so the checks show that LoadLevelWithPercentage turns it on and
        // the finished load turns it off.
        panel.SetActive(false);
        Tap(loading, () => loading.LoadLevelWithPercentage("Garage"));
        bool panelWhileLoading = panel.activeSelf;
        Step();
        string percentage = loading.loadingPercent.text;

        // LoadingScene must stay while roadsigns loads for 2.5 seconds and be gone one second
        // later.
        var loadingScene = Make<LoadingScene>();
        Step();
        RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
        SceneManager.LoadScene("roadsigns");
        StepSeconds(2.5f);
        bool stayedWhileLoading = loadingScene != null;
        StepSeconds(1);

        Assert.StartsWith("HAVING TROUBLE WITH PARKING?", tips.signText.text);
        Assert.Equal(0, RALVENIXGameConstants.hintCounter);
        Assert.NotNull(tips.CarOnGarageBtn.sprite);
        Assert.NotEqual("LOADING...100%", firstPercentage);
        Assert.Equal("LOADING...100%", tips.loadingPercentage.text);
        Assert.True(panelWhileLoading && !panel.activeSelf);
        Assert.Equal("100", percentage);
        Assert.True(stayedWhileLoading && loadingScene == null);
    }

    // Job 16: banner in the level lists only, interstitial after the cool-down when a level is left from Pause.
    [Fact]
    public void BannerShowsInLevelListsAndTheInterstitialWaitsForTheCoolDown()
    {
        Online();
        // Banner lists and flags are reset and the timer is zeroed, so the cool-down is counted
        // from here.
        MoPub.createdBanners.Clear();
        RALVENIXAdHelper.interstitialTimer = 0f;
        RALVENIXGameConstants.isInterstitialLoaded = RALVENIXGameConstants.isInterstitialRequested = false;
        int shownBefore = IronSource.Agent.interstitialsShown;
        Make<RALVENIXAdHelper>();
        Step();
        SceneManager.LoadScene("LevelSelect_Challenge");
        // Banner state is read right after each load: shown in a level list, hidden again in the
        // chapter menu.
        bool bannerInList = MoPub.shownBanners.Contains(RALVENIXGameConstants.mopubBannerTabID);
        SceneManager.LoadScene("ChapterSelect");
        bool bannerInMenu = MoPub.shownBanners.Contains(RALVENIXGameConstants.mopubBannerTabID);

        RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
        // Two exits before the cool-down must show nothing. After 61 seconds, stepped half a
        // second at a time, the third exit must show exactly one interstitial and return to the
        // challenge level list.
        LeaveLevelFromPause();
        LeaveLevelFromPause();
        int shownBeforeCoolDown = IronSource.Agent.interstitialsShown - shownBefore;
        StepSeconds(61, 0.5f);
        LeaveLevelFromPause();

        Assert.True(bannerInList && !bannerInMenu);
        Assert.Equal(0, shownBeforeCoolDown);
        Assert.Equal(1, IronSource.Agent.interstitialsShown - shownBefore);
        Assert.Equal("LevelSelect_Challenge", Screen());
    }

    /// <summary>
    /// Enters level 3, then leaves it with Yes on a Pause popup.
    /// </summary>
    void LeaveLevelFromPause()
    {
        Level(3);
        Build<Pause>().Yes();
    }

    [Fact]
    public void NoBannerOnceAdsAreRemoved()
    {
        MoPub.createdBanners.Clear();
        MoPub.shownBanners.Clear();
        // With AdsRemoved set, a level list must show no banner at all.
        RALVENIXGameConstants.AdsRemoved = true;
        Make<RALVENIXAdHelper>();
        SceneManager.LoadScene("LevelSelect");

        Assert.Empty(MoPub.shownBanners);
    }

    // Job 16: a rewarded video pays the store's coins, online only.
    [Fact]
    public void RewardedVideoPaysCoinsOnlineOnly()
    {
        Make<RALVENIXAdHelper>();
        var store = Build<Store>();
        Step();
        // Offline, the video button must raise the no-internet alert and pay nothing. Online, one
        // step must be enough for the reward to arrive.
        store.WatchVideoBtn();
        string offlineAlert = EtceteraAndroid.lastAlertTitle;
        int offlineCoins = ScoreManager.GetCoinBalance();
        Online();
        store.WatchVideoBtn();
        Step();

        Assert.Equal(("NO INTERNET CONNECTION.", 0), (offlineAlert, offlineCoins));
        Assert.Equal(RALVENIXGameConstants.RewardVideo_Coins, ScoreManager.GetCoinBalance());
    }
}
