/*
 * Runs the shop screen: it shows the coin balance, coin pack sizes and store prices, starts in-app
 * purchases and rewarded videos, and applies what a bought product grants. Each purchase button
 * checks reachability, shows an activity view, and in the purchase callback writes the result to
 * shared game constants and prefs before refreshing labels through SetPurchasedIAPTexts. Update
 * re-reads the coin balance every frame. OnEnable and OnDisable keep the isStoreLoaded flag and
 * the banner in step with the screen, and BackButton uses that flag to choose between unloading
 * the store scene and loading LevelSelect.
 */
using LanleRex;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour {


    public Text coinPack_1;
    public Text coinPack_2;
    public Text coinPack_3;
    public Text removeAdsPrice;

    public Text LocalizedCoinPack1;
    public Text LocalizedCoinPack2;
    public Text LocalizedCoinPack3;
    public Text localizedCombo;

    public GameObject CarUnlockBlip;

    public Text TotalCoins;

    public Image CarOnGarageBtn;

    public Button ComboButton;
    public Button noAdsButton;

    /// <summary>
    /// Sets the flag BackButton reads and hides the banner while the store is visible.
    /// </summary>
    private void OnEnable()
    {
        RALVENIXGameConstants.isStoreLoaded = true;
        Debug.Log("ActiveScene -  store");
        RALVENIXAdHelper.ToggleBanner(false);
        Debug.Log("Store - onenable");
    }

    /// <summary>
    /// Clears the flag; the banner is shown again only when the active scene is GameOver, otherwise
    /// its state is left as it is.
    /// </summary>
    private void OnDisable()
    {
        RALVENIXGameConstants.isStoreLoaded = false;
        if (SceneManager.GetActiveScene().name == "GameOver")
        {
            RALVENIXAdHelper.ToggleBanner(true);
        }
    }

    /// <summary>
    /// Refreshes the combo and no-ads labels and buttons from the purchase flags. A bought combo
    /// also marks no-ads as bought, and the no-ads block below then runs as well. DynamicPrices
    /// slot 3 supplies the combo price and slot 7 the no-ads price.
    /// </summary>
    private void SetPurchasedIAPTexts()
    {
        //Set Combo Text
        if (RALVENIXGameConstants.ComboPurchased)
        {
            localizedCombo.text = "PURCHASED";
            ComboButton.interactable = false;

            removeAdsPrice.text = "PURCHASED";
            noAdsButton.interactable = false;
        }
        else
        {
            localizedCombo.text = G2WIAPHelper.DynamicPrices[3].ToString();
            ComboButton.interactable = true;
        }

        //Set No Ads Text
        if (RALVENIXGameConstants.AdsRemoved)
        {
            removeAdsPrice.text = "PURCHASED";
            noAdsButton.interactable = false;
        }
        else
            removeAdsPrice.text = G2WIAPHelper.DynamicPrices[7].ToString();
    }

    private void Start()
    {
        // Random.Range with int bounds excludes the upper one, so this loads resource "1", "2" or
        // "3" as the garage button image.
        CarOnGarageBtn.sprite = GetSpriteFromResources(Random.Range(1, 4).ToString());
        TotalCoins.text = ScoreManager.GetCoinBalance().ToString();

        coinPack_1.text = RALVENIXGameConstants.CoinPack_1.ToString();
        coinPack_2.text = RALVENIXGameConstants.CoinPack_2.ToString();
        coinPack_3.text = RALVENIXGameConstants.CoinPack_3.ToString();

        // Price slots 0 to 2 line up with the three coin pack labels above.
        LocalizedCoinPack1.text = G2WIAPHelper.DynamicPrices[0].ToString();
        LocalizedCoinPack2.text = G2WIAPHelper.DynamicPrices[1].ToString();
        LocalizedCoinPack3.text = G2WIAPHelper.DynamicPrices[2].ToString();

        SetPurchasedIAPTexts();
    }
    public void WatchVideoBtn()
    {
        // Logs the count of rewarded videos watched for coins, then the last unlocked level with
        // the video coin reward.
        GAHelper.LogEvent("Get IAP 1", "VideoWatched", RALVENIXGameConstants.NoOFAdsWatchedForCoins.ToString(), 1);
        GAHelper.LogEvent("Get IAP 1", RALVENIXGameConstants.LastUnlockedLevel.ToString(), RALVENIXGameConstants.RewardVideo_Coins.ToString(), 1);
        GAHelper.LogRichEvent("Get IAP 1");

        // The flag is set before the video is requested, so it is already in place whenever the
        // reward comes back.
        RALVENIXGameConstants.isRewardFromStore = true;
        RALVENIXAdHelper.ShowRewardedVideo();
    }

    public void RemoveAds()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            
            GAHelper.LogEvent("Get IAP 1", "Tapped");
            Debug.Log("Remove ads");
            EtceteraBinding.showActivityView();

            // Only a successful purchase destroys the banner and exit ad for this device size and
            // flags ads as removed; the activity view is hidden in either case.
            IAP.purchaseNonconsumableProduct(RALVENIXGameConstants.IAP_REMOVE_ADS, (didSucceed, error) =>
            {
                if (didSucceed)
                {
                    // The phone or tablet ad ID is picked by DeviceSize.isPhone.
                    MoPub.destroyBanner((DeviceSize.isPhone()) ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);

                    MoPub.destroyBanner((DeviceSize.isPhone()) ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);

                    RALVENIXGameConstants.AdsRemoved = true;
                    SetPurchasedIAPTexts();
                }

                EtceteraBinding.hideActivityView();
            });
        }
        else
        {
            EtceteraAndroid.showAlert(
                  "NO INTERNET CONNECTION.",
                  "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                  "OK");
        }
    }
    public void BuyCoinPack_1()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GAHelper.LogEvent("Get IAP 2", "Tapped");
            GAHelper.LogRichEvent("Get IAP 2");
            EtceteraBinding.showActivityView();
            IAP.purchaseConsumableProduct(RALVENIXGameConstants.IAP_PACK_1, (didSucceed, error) =>
            {
                Debug.Log("Purchasing: " + RALVENIXGameConstants.IAP_PACK_1);
                if (!didSucceed)
                {
                    // This condition holds for every error value, null and empty included, so any
                    // failed purchase logs and returns before coins are credited.
                    if (error != string.Empty || string.IsNullOrEmpty(error))
                    {
                        Debug.Log("Purchase Error: " + error);
                        EtceteraBinding.hideActivityView();
                        return;
                    }
                }
                EtceteraBinding.hideActivityView();

                // The balance logged here is read before the pack is added.
                GAHelper.LogEvent("Buy IAP 2", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString(), 1);
                GAHelper.LogEvent("Buy IAP 2", RALVENIXGameConstants.LastUnlockedLevel.ToString(), ScoreManager.GetCoinBalance().ToString(), 1);


                GAHelper.LogRichEvent("Buy IAP 2");
                Debug.Log("Purchase Succeed");
                // Credits the pack on top of the stored balance: 500 coins plus a 1000-coin pack
                // writes 1500. PlayerPrefs.Save then flushes it, and the label is refreshed from
                // the new balance.
                P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + RALVENIXGameConstants.CoinPack_1);
                PlayerPrefs.Save();
                TotalCoins.text = ScoreManager.GetCoinBalance().ToString();
            });
        }
        else
        {
            EtceteraAndroid.showAlert(
                  "NO INTERNET CONNECTION.",
                  "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                  "OK");
        }
    }
    public void BuyCoinPack_2()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            GAHelper.LogEvent("Get IAP 3", "Tapped");
            GAHelper.LogRichEvent("Get IAP 3");
            EtceteraBinding.showActivityView();
            IAP.purchaseConsumableProduct(RALVENIXGameConstants.IAP_PACK_2, (didSucceed, error) =>
            {
                Debug.Log("Purchasing: " + RALVENIXGameConstants.IAP_PACK_2);
                if (!didSucceed)
                {
                    // As in BuyCoinPack_1, every failure logs and returns here.
                    if (error != string.Empty || string.IsNullOrEmpty(error))
                    {
                        Debug.Log("Purchase Error: " + error);
                        EtceteraBinding.hideActivityView();
                        return;
                    }
                }


                Debug.Log("Purchase Succeed");
                GAHelper.LogEvent("Buy IAP 3", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString(), 1);
                GAHelper.LogEvent("Buy IAP 3", RALVENIXGameConstants.LastUnlockedLevel.ToString(), ScoreManager.GetCoinBalance().ToString(), 1);
                GAHelper.LogRichEvent("Buy IAP 3");
                // Same crediting as pack 1 with CoinPack_2; here the activity view is hidden after
                // crediting, not before.
                P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + RALVENIXGameConstants.CoinPack_2);
                PlayerPrefs.Save();
                TotalCoins.text = ScoreManager.GetCoinBalance().ToString();

                EtceteraBinding.hideActivityView();
            });
        }
        else
        {
            EtceteraAndroid.showAlert(
                  "NO INTERNET CONNECTION.",
                  "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                  "OK");
        }
    }
    public void BuyCoinPack_3()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            GAHelper.LogEvent("Get IAP 4", "Tapped");
            GAHelper.LogRichEvent("Get IAP 4");
            EtceteraBinding.showActivityView();
            IAP.purchaseConsumableProduct(RALVENIXGameConstants.IAP_PACK_3, (didSucceed, error) =>
            {
                Debug.Log("Purchasing: " + RALVENIXGameConstants.IAP_PACK_3);
                if (!didSucceed)
                {
                    // Every failure returns here, so only a success reaches the credit below.
                    if (error != string.Empty || string.IsNullOrEmpty(error))
                    {
                        Debug.Log("Purchase Error: " + error);
                        EtceteraBinding.hideActivityView();
                        return;
                    }
                }

                GAHelper.LogEvent("Buy IAP 4", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString(), 1);
                GAHelper.LogEvent("Buy IAP 4", RALVENIXGameConstants.LastUnlockedLevel.ToString(), ScoreManager.GetCoinBalance().ToString(), 1);
                GAHelper.LogRichEvent("Buy IAP 4");
                // Adds CoinPack_3 to the stored balance, saves, and refreshes the label.
                P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + RALVENIXGameConstants.CoinPack_3);
                PlayerPrefs.Save();
                TotalCoins.text = ScoreManager.GetCoinBalance().ToString();

                EtceteraBinding.hideActivityView();
            });
        }
        else
        {
            EtceteraAndroid.showAlert(
                  "NO INTERNET CONNECTION.",
                  "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                  "OK");
        }
    }
    public void IAP_Combo()
    {
        // Unlike the other purchase buttons, the tap is logged before the reachability check, so
        // it is counted even offline.
        GAHelper.LogEvent("Get IAP 5", "Tapped");
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            EtceteraBinding.showActivityView();
            IAP.purchaseNonconsumableProduct(RALVENIXGameConstants.IAP_Combo_MegaPack, (didSucceed, error) =>
            {
                if (!didSucceed)
                {
                    // Every failure logs and returns here, leaving the ads, flags, cars and levels
                    // untouched.
                    if (error != string.Empty || string.IsNullOrEmpty(error))
                    {
                        Debug.Log("Purchase Error: " + error);
                        EtceteraBinding.hideActivityView();
                        return;
                    }
                }

                MoPub.destroyBanner((DeviceSize.isPhone()) ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);

                MoPub.destroyBanner((DeviceSize.isPhone()) ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);

                // The combo grants no-ads as well, so both flags are set before the labels
                // refresh.
                RALVENIXGameConstants.ComboPurchased = true;
                RALVENIXGameConstants.AdsRemoved = true;

                SetPurchasedIAPTexts();

                GAHelper.LogEvent("Buy IAP 5", RALVENIXGameConstants.LastUnlockedLevel.ToString(), ScoreManager.GetCoinBalance().ToString(), 1);


                ComboButton.interactable = false;
                localizedCombo.text = "PURCHASED";
                GAHelper.LogRichEvent("Buy IAP 5");

                // Unlocks every car in memory, clears both unlock-method flags, and persists each
                // under "CarIsUnlock_" plus its name. If a garage instance exists, its ReInit
                // coroutine is started once per car.
                for (int k = 0; k < CarProperties._instance.Cars.Length; k++)
                {
                    CarProperties._instance.Cars[k]._IsCarUnlocked = true;
                    CarProperties._instance.Cars[k]._UnlockByIAP = false;
                    CarProperties._instance.Cars[k]._UnlockByCoin = false;
                    P31Prefs.setBool("CarIsUnlock_" + CarProperties._instance.Cars[k]._CarName, true);
                    PlayerPrefs.Save();

                    if (BaseGarage._inst != null)
                        StartCoroutine(BaseGarage._inst.ReInit());
                }


                // Persists three level unlocks; the key numbers 6, 11 and 16 are one above the
                // levels array indices 5, 10 and 15 set below, which update the in-memory copy.
                P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + 6, 1);
                P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + 11, 1);
                P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + 16, 1);

                GarageDriveManager.instance.levels[5].isLevelUnlocked = true;
                GarageDriveManager.instance.levels[10].isLevelUnlocked = true;
                GarageDriveManager.instance.levels[15].isLevelUnlocked = true;

                EtceteraBinding.hideActivityView();
            });
        }
        else
        {
            EtceteraAndroid.showAlert(
                  "NO INTERNET CONNECTION.",
                  "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.",
                  "OK");
        }
    }



    private void Update()
    {


        // Mirrors the shared blip flag every frame, so whichever code sets it shows the blip
        // without calling into the store.
        if (RALVENIXGameConstants.CarUnlockBlip)
        {
            CarUnlockBlip.SetActive(true);
        }
        else
        {
            CarUnlockBlip.SetActive(false);
        }
        // Re-reading the balance each frame keeps the label current after coins are credited
        // elsewhere, such as by a rewarded video.
        TotalCoins.text = ScoreManager.GetCoinBalance().ToString();
    }
    Sprite GetSpriteFromResources(string name)
    {
        // Wraps the whole loaded texture in a sprite with a centred pivot at 100 pixels per unit;
        // if no Texture2D of that name exists, myTexture is null and reading its width throws.
        var myTexture = Resources.Load(name) as Texture2D;
        var sprite = Sprite.Create(myTexture, new Rect(0, 0, myTexture.width, myTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
        return sprite;
    }
    public void GarageBtn()
    {
        SceneManager.LoadScene("Garage");
    }

    public void SettingsBtn()
    {
        // Loaded additively, so the store scene stays underneath.
        SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
    }

    public void BackButton()
    {
        // With the flag set, the store unloads itself and sets the banner for the scene left
        // active: hidden over ChapterSelect or Garage, shown anywhere else. Without it, level
        // select is loaded as a full scene.
        if (RALVENIXGameConstants.isStoreLoaded)
        {
            if (SceneManager.GetActiveScene().name == "ChapterSelect" || SceneManager.GetActiveScene().name == "Garage")
            {
                RALVENIXAdHelper.ToggleBanner(false);
            }
            else
            {
                RALVENIXAdHelper.ToggleBanner(true);
            }

            SceneManager.UnloadScene("Store");
        }
        else
        {
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            SceneManager.LoadScene("LevelSelect");
        }
    }

    public void OpenDailyRewards()
    {
        RALVENIXGameConstants.dailyRewardsButtonClicked = true;
        // Loads the daily reward scene additively only when it is not already open; otherwise its
        // canvas is activated through the existing instance instead of loading a second copy.
        if (!RALVENIXGameConstants.isDailyRewardScreenOpen)
        {
            SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
        }
        else
        {
            DailyRewardsInterface.instance.ActivateDailyRewardsCanvas();
        }

        GAHelper.LogEvent("Select Daily Reward", "Source", "Store");
    }
}
