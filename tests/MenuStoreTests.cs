/*
 * Checks the store, opened from the chapter select and from the garage: price labels, coin packs,
 * the remove-ads and combo purchases, rewarded-video coins and the daily-reward link.
 * OpenStoreFromChapterSelect goes through the menu and returns the opened Store. EveryCarUnlocked
 * reads the unlock flag of each car in CarProperties. In the purchase tests, nothing is granted
 * until IAP.answerPaid is set.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuStoreTests : MenuTest
{
    static Store OpenStoreFromChapterSelect()
    {
        SceneManager.LoadScene("ChapterSelect");
        Step();
        Find<ChapterSelect>().OpenStore();
        Step();
        return Find<Store>();
    }

    static bool EveryCarUnlocked()
    {
        // This returns false at the first car whose CarIsUnlock_ key is unset, and true when the
        // car list is empty.
        foreach (_CarProperties car in CarProperties._instance.Cars)
            if (!P31Prefs.getBool("CarIsUnlock_" + car._CarName)) return false;
        return true;
    }

    [Fact]
    public void PurchasesGrantNothingUnpaidAndCoinsNoAdsAndEveryCarPaid()
    {
        Online();
        Coins(100);
        Store store = OpenStoreFromChapterSelect();
        Assert.Equal("10000", store.coinPack_1.text);
        Assert.Equal(G2WIAPHelper.DynamicPrices[0], store.LocalizedCoinPack1.text);

        // Unpaid, none of the three purchases may change anything: the balance stays at the 100
        // coins set above and no car is unlocked.
        store.BuyCoinPack_1();
        store.RemoveAds();
        store.IAP_Combo();
        Step();
        Assert.Equal("100", store.TotalCoins.text);
        Assert.NotEqual("PURCHASED", store.removeAdsPrice.text);
        Assert.False(EveryCarUnlocked());

        IAP.answerPaid = true;
        // Paid, the 100 starting coins plus the 10000 shown on the first pack make 10100.
        store.BuyCoinPack_1();
        store.RemoveAds();
        Assert.Equal("10100", store.TotalCoins.text);
        Assert.Equal("PURCHASED", store.removeAdsPrice.text);
        Assert.False(store.noAdsButton.interactable);
        // The combo must also unlock every car and the Level_1_16 key.
        store.IAP_Combo();
        Assert.Equal("PURCHASED", store.localizedCombo.text);
        Assert.True(EveryCarUnlocked());
        Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_Level_1_16"));
    }

    [Fact]
    public void ComboBoughtFromTheGarageRefreshesTheShownCar()
    {
        Online();
        IAP.answerPaid = true;
        PlayerPrefs.SetString("CurrentCar", "FireTruck");
        SceneManager.LoadScene("Garage");
        Step(2);
        BaseGarage garage = Find<BaseGarage>();
        // _Next moves to a car the player does not own yet, which shows the coins button. After
        // the combo, the same garage must swap that button for the select button without being
        // reloaded.
        garage._Next();
        Assert.True(garage.CoinsButton.gameObject.activeSelf);

        garage.OpenStore();
        Step();
        Find<Store>().IAP_Combo();
        Step();
        Assert.False(garage.CoinsButton.gameObject.activeSelf);
        Assert.True(garage.SelectCurrentCar.gameObject.activeSelf);
    }

    [Fact]
    public void WatchingAVideoAddsRewardCoinsAndDailyRewardsOpen()
    {
        Online();
        Make<RALVENIXAdHelper>();
        Store store = OpenStoreFromChapterSelect();
        store.WatchVideoBtn();
        Step();
        // The balance must equal the whole reward, so no other coins may have been added before
        // the video.
        Assert.Equal(RALVENIXGameConstants.RewardVideo_Coins, ScoreManager.GetCoinBalance());

        store.OpenDailyRewards();
        Assert.True(Loaded("DailyReward"));
    }
}
