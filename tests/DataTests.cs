/*
 * Checks how remote data reaches the host. FirstScreen.FetchConfig and RALVENIXDynamic store the
 * config document, LoadDynamicData writes each level group's target arrays into PlayerPrefsX, and
 * DynamicAlsoPlay fills the promotion panel. Every test except the offline one calls Online first.
 * Each then starts the component and steps frames, most with StepUntil, until a flag or stored key
 * shows the work is done, and reads the results back from RALVENIXGameConstants and the prefs.
 * HostTest's exceptions list gathers the messages of exceptions logged while stepping, so an empty
 * list means no frame threw.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class DataTests : HostTest
{
    /// <summary>
    /// Indexing [0] throws on an empty array, so a key left empty, like challenge_star_1 in the
    /// version test, is checked with Assert.Empty instead.
    /// </summary>
    static int Target(string key) { return PlayerPrefsX.GetIntArray(key)[0]; }

    /// <summary>
    /// The four Pages and four Selected children are set here because Build fills only single
    /// GameObject, Sprite and UnityEngine component fields and leaves array fields unset.
    /// </summary>
    DynamicAlsoPlay AlsoPlayPanel()
    {
        return Build<DynamicAlsoPlay>(p =>
        {
            p.Pages = Enumerable.Range(1, 4).Select(i => Child(p.gameObject, "Page" + i)).ToArray();
            p.selectedImages = Enumerable.Range(1, 4).Select(i => Child(p.gameObject, "Selected" + i)).ToArray();
        });
    }

    // Job 2: the server's prices, timers, links, daily rewards and the welcome coins, given once.
    [Fact]
    public void ServerConfigIsStoredAndTheWelcomeCoinsGivenOnce()
    {
        Online();
        FirstScreen.FetchConfig();
        int coinsAfterFirstStart = ScoreManager.GetCoinBalance();
        // The balance is zeroed before the second fetch, so any repeat of the welcome grant would
        // show as a nonzero balance below.
        Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 0);
        // The second fetch runs without the first run's RALVENIXDynamic object and without its
        // stored CityDrivingDynamicLevelDataURL key, but on the same coin prefs.
        Object.Destroy(Object.FindObjectOfType<RALVENIXDynamic>().gameObject);
        PlayerPrefs.DeleteKey("CityDrivingDynamicLevelDataURL");
        FirstScreen.FetchConfig();

        Assert.Equal(500, coinsAfterFirstStart);
        Assert.Equal(0, ScoreManager.GetCoinBalance());
        Assert.Equal((45, 12000, 2500, 40, 35, 85), (RALVENIXGameConstants.InterstitialTimer, RALVENIXGameConstants.CoinPack_1,
            RALVENIXGameConstants.Ambulance_coins, RALVENIXGameConstants.Revive_Coins, RALVENIXGameConstants.Challenges_Timer_Level_2,
            RALVENIXGameConstants.Minimum_Speed_Level_4));
        Assert.Equal(GameServer.BaseAddress + "Missions_Level_Data_911DS_v_1_1.json", RALVENIXGameConstants.ChallengeDynamicLevelDataURL);
        Assert.Equal(("coins:600", "coins:6200"), (RALVENIXGameConstants.GetDailyReward(0), RALVENIXGameConstants.GetDailyRewardAlternate(7)));
        Assert.Empty(exceptions);
    }

    // Job 2: a document that omits an extras key, a level-data link, a day and the alternate table keeps those defaults and applies the rest.
    [Fact]
    public void ServerConfigMissingSomeKeysKeepsTheirDefaultsAndAppliesTheRest()
    {
        Online();
        var root = new WWW(RALVENIXGameConstants.dynamicDataLink);
        StepUntil(() => root.isDone);
        // Each alternative takes one neighbouring comma so the JSON stays valid. For example,
        // "coin_pack_1": 12000, loses its trailing comma and space, and day8 and the alternate
        // table lose their leading comma. The [^}]* part stops at the first closing brace, so the
        // table is removed whole only if it holds no nested object.
        string doc = Regex.Replace(root.text, "\"coin_pack_1\": \\d+, |\"challenge_dynamic_level_data_url\": \"[^\"]*\",|, \"day8\": \"coins:6500\"|,\\s*\"dailyrewards_alternate\": \\{[^}]*\\}", "");
        File.WriteAllText(Path.Combine(dataPath, "init.json"), doc);
        // AbsoluteUri turns the temp file path into a file URI, so WWW reads the edited document
        // instead of the server's.
        RALVENIXGameConstants.dynamicDataLink = new System.Uri(Path.Combine(dataPath, "init.json")).AbsoluteUri;
        // This is read before RALVENIXDynamic is created, so it holds the default that the missing
        // key should leave in place.
        string challengeLink = RALVENIXGameConstants.ChallengeDynamicLevelDataURL;
        Make<RALVENIXDynamic>();
        StepUntil(() => PlayerPrefs.HasKey("DailyRewards"));

        // CoinPack_1 stays at its default of 10000 instead of the server's 12000, while
        // Revive_Coins and the speed value still come from the document.
        Assert.Equal((10000, 40, 135), (RALVENIXGameConstants.CoinPack_1, RALVENIXGameConstants.Revive_Coins, RALVENIXGameConstants.Minimum_Speed_Level_23));
        Assert.Equal((challengeLink, GameServer.BaseAddress + "Special_Ops_Level_Data_911DS_v_1_1.json"),
            (RALVENIXGameConstants.ChallengeDynamicLevelDataURL, RALVENIXGameConstants.SpecialOpsDynamicLevelDataURL));
        Assert.Equal(("coins:600", "coins:6000", "coins:6000"), (RALVENIXGameConstants.GetDailyReward(0), RALVENIXGameConstants.GetDailyReward(7), RALVENIXGameConstants.GetDailyRewardAlternate(7)));
        Assert.Empty(exceptions);
    }

    // Job 3: bundled targets at once, then the server's newer ones, and the loaded flag.
    [Fact]
    public void LevelTargetsComeBundledThenFromTheServer()
    {
        Online();
        FirstScreen.FetchConfig();
        Make<LoadDynamicData>();
        // A single frame is enough for the bundled targets: 55 is read before the download
        // finishes.
        Step();
        int bundled = Target("city_driving_star_1");
        StepUntil(() => RALVENIXGameConstants.isLevelDynamicDataLoaded);

        Assert.Equal(55, bundled);
        Assert.Equal((60, 110, 85), (Target("city_driving_star_1"), Target("challenge_star_3"), Target("special_ops_star_2")));
        Assert.Equal(20, PlayerPrefsX.GetIntArray("special_ops_bonus").Length);
        // A float 1.1 is not exact, so both sides are compared rounded to three decimal places.
        Assert.Equal(1.1f, RALVENIXGameConstants.dynamicVersionChallenge, 3);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void FailedDownloadsKeepTheBundledTargetsAndStillFinish()
    {
        Online();
        string missing = GameServer.BaseAddress + "missing.json";
        RALVENIXGameConstants.dynamicDataLink = missing;
        RALVENIXGameConstants.CityDrivingDynamicLevelDataURL = RALVENIXGameConstants.ChallengeDynamicLevelDataURL = RALVENIXGameConstants.SpecialOpsDynamicLevelDataURL = missing;
        Make<LoadDynamicData>();
        StepUntil(() => RALVENIXGameConstants.isLevelDynamicDataLoaded);

        Assert.True(RALVENIXGameConstants.isLevelDynamicDataLoaded);
        // These equal the bundled values. The server would give 110 and 85 for the last two.
        Assert.Equal((55, 105, 80), (Target("city_driving_star_1"), Target("challenge_star_3"), Target("special_ops_star_2")));
        Assert.Empty(exceptions);
    }

    [Fact]
    public void AGroupOlderThanTheStoredVersionIsNotApplied()
    {
        Online();
        FirstScreen.FetchConfig();
        // A stored version of 2 is above the server's 1.1, so the challenge group is skipped. City
        // driving still takes the server's 60.
        RALVENIXGameConstants.dynamicVersionChallenge = 2f;
        Make<LoadDynamicData>();
        StepUntil(() => RALVENIXGameConstants.isLevelDynamicDataLoaded);

        Assert.Equal(60, Target("city_driving_star_1"));
        // No array at all is written under challenge_star_1, not even a bundled one.
        Assert.Empty(PlayerPrefsX.GetIntArray("challenge_star_1"));
        Assert.Equal(2f, RALVENIXGameConstants.dynamicVersionChallenge);
    }

    // Job 4: the server's more_games entries, and a click opens the entry's link.
    [Fact]
    public void CrossPromotionShowsTheServersGamesAndOpensAClickedOne()
    {
        Online();
        DynamicAlsoPlay panel = AlsoPlayPanel();
        StepUntil(() => DynamicAlsoPlay.bDataLoad);
        // The third entry's link is expected as the last URL opened.
        panel.promoClick3();

        Assert.Equal(new[] { true, false, false, false }, panel.Pages.Select(p => p.activeSelf));
        // The downloaded texture's name is compared with the picture's URL.
        Assert.Equal(GameServer.BaseAddress + "promo.png", panel.alsoPlayImg04.texture.name);
        Assert.Equal(GameServer.BaseAddress + "promo.png", panel.thumb01.texture.name);
        Assert.Equal(("one", "four"), (panel.promo01, panel.promo04));
        Assert.Equal("market://details?id=stand.in.game.three", Application.openedURLs.Last());
    }

    [Fact]
    public void APromoTappedBeforeItsDataArrivesOpensNothing()
    {
        Online();
        DynamicAlsoPlay panel = AlsoPlayPanel();
        // One frame is not enough for the promo data, so the tap arrives before it.
        Step();
        int opened = Application.openedURLs.Count;
        panel.promoClick1();

        Assert.Equal(opened, Application.openedURLs.Count);
    }

    // Jobs 2-4 offline: nothing is asked of the server.
    [Fact]
    public void OfflineTheConfigStaysAndTheBundledDataAndDefaultPicturesShow()
    {
        // Online is not called, so internet reachability stays unset from GameTest's constructor.
        Make<RALVENIXDynamic>();
        Make<LoadDynamicData>();
        DynamicAlsoPlay panel = AlsoPlayPanel();
        StepSeconds(1);
        panel.promoClick1();

        // The default interstitial timer of 60 (the server's is 45) and a zero balance show that
        // no config was applied and no welcome coins were given.
        Assert.Equal((60, 0), (RALVENIXGameConstants.InterstitialTimer, ScoreManager.GetCoinBalance()));
        Assert.Equal(55, Target("city_driving_star_1"));
        Assert.False(RALVENIXGameConstants.isLevelDynamicDataLoaded);
        Assert.Same(panel.defaultImage02.texture, panel.alsoPlayImg02.texture);
        Assert.Same(panel.defThumb04.texture, panel.thumb04.texture);
        Assert.Equal("NO INTERNET CONNECTION.", Prime31.EtceteraAndroid.lastAlertTitle);
        Assert.Empty(exceptions);
    }
}
