/*
 * Checks the garage. OpenGarage seeds coins and the saved current car, loads the Garage scene and
 * steps two frames before finding the BaseGarage the host built. Tests then page between the four
 * registered cars and buy cars, paints and upgrades with coins. They check the balance label,
 * saved prefs and the scene that the drive button loads.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuGarageTests : MenuTest
{
    /// <summary>
    /// currentCar defaults to the prefab name FireTruck, while that car reports the carName
    /// firetruck.
    /// </summary>
    static BaseGarage OpenGarage(int coins, string currentCar = "FireTruck")
    {
        Coins(coins);
        PlayerPrefs.SetString("CurrentCar", currentCar);
        SceneManager.LoadScene("Garage");
        Step(2);
        return Find<BaseGarage>();
    }

    static string ShownCar { get { return Find<Cars>().carName; } }

    [Fact]
    public void GarageBuysACarWithCoinsNotWithUnpaidBillingAndDrivesItsNextLevel()
    {
        // Reachability is set, but the host resets the IAP answer to unpaid, so the billing button
        // must leave the car locked.
        Online();
        BaseGarage garage = OpenGarage(5000);
        Assert.Equal("firetruck", ShownCar);
        Assert.Equal("DRIVING", garage.SelectCurrentCar.GetComponentInChildren<Text>().text);

        garage._Next();
        Step();
        Assert.Equal("Ambulance", ShownCar);
        Assert.Equal("2", garage.CarNumber.text);
        Assert.Equal("3000", garage.CoinButtonText.text);
        garage.IAPPurchaseButton();
        Step();
        Assert.True(garage.CoinsButton.gameObject.activeSelf && garage.IAPButton.gameObject.activeSelf);
        Assert.False(P31Prefs.getBool("CarIsUnlock_Ambulance"));

        // The Ambulance costs 3000, so buying it from 5000 leaves 2000 and swaps the buy buttons
        // for the select button.
        garage.CoinPurchaseButton();
        Step();
        Assert.Equal("2000", garage.coinBalance.text);
        Assert.True(garage.SelectCurrentCar.gameObject.activeSelf);
        Assert.False(garage.CoinsButton.gameObject.activeSelf);

        // The police car cannot be afforded with 2000 coins: a locked popup shows, and both the
        // balance and its unlock flag are unchanged.
        garage._Next();
        garage.CoinPurchaseButton();
        Assert.True(garage.CarLockedPopUp.activeSelf);
        Assert.Equal(2000, ScoreManager.GetCoinBalance());
        Assert.False(P31Prefs.getBool("CarIsUnlock_Dodge_Charger_Police"));

        garage._Previous();
        GarageDriveManager.instance.levels[5].isLevelCompleted = true; // level 6 won
        // With level 6 won, driving the Ambulance saves it as the current car and goes via Loading
        // to the training ground with Level_1_7.
        garage.SelectCar();
        Assert.Equal("Ambulance", PlayerPrefs.GetString("CurrentCar"));
        Assert.True(Loaded("Loading"));
        StepSeconds(0.2f);
        Assert.Equal("Training_Ground_Day", SceneManager.GetActiveScene().name);
        Assert.True(Loaded("Level_1_7"));
    }

    [Fact]
    public void PaintPresetsAndTheColourPickerBoughtWithCoins()
    {
        // The test starts one coin short of the slider price. Preset 2 puts material 2 on the body
        // by reference and saves choice 2, which survives paging away and back. Choice 4 needs the
        // slider bought, and the purchase is refused.
        int price = RALVENIXGameConstants.colorsliderunlock_coins;
        BaseGarage garage = OpenGarage(price - 1);
        garage.ColorButton_MultipleColor_func(2);
        Assert.Same(Find<Cars>().myMaterials[2], Find<Cars>().body.materials[2]);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentColorOf_firetruck"));
        garage._Next();
        garage._Previous();
        Step();
        Assert.Same(Find<Cars>().myMaterials[2], Find<Cars>().body.materials[2]);

        garage.ColorButton_MultipleColor_func(4);
        Assert.True(garage.ColorSliderPurchase.activeSelf);
        garage.ColorSliderPurchaseButton();
        Assert.True(garage.NotEnoughCoinsSlider.activeSelf);

        // With exactly the price, the slider opens, the balance drops to 0 and material 4 starts
        // red. Moving the slider to 1.5 makes it (0, 0.5, 0.5, 0) and saves 0.5 under the blue
        // key.
        Coins(price);
        garage.ColorSliderPurchaseButton();
        Assert.True(garage.ColorSliderParent.activeSelf);
        Assert.Equal("0", garage.coinBalance.text);
        Assert.Equal(Color.red, Find<Cars>().myMaterials[4].color);
        garage.ColorSlider.value = 1.5f;
        Assert.Equal(new Color(0f, 0.5f, 0.5f, 0f), Find<Cars>().myMaterials[4].color);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("ColorCodeOf5thMat_blue_firetruck"));
    }

    [Fact]
    public void UpgradesCostCoinsAndAreRefusedWithoutThem()
    {
        // The coins equal the first upgrade price, so the first upgrade leaves 0 and shows the
        // second price. The second upgrade is refused, and the label stays at 1/2.
        int first = RALVENIXGameConstants.firetruck_upgrade_1;
        BaseGarage garage = OpenGarage(first);
        garage.UpgradeCar();
        Step();
        Assert.Equal("UPGRADE 1/2", garage.upgradeText.text);
        Assert.Equal("0", garage.coinBalance.text);
        Assert.Equal(RALVENIXGameConstants.firetruck_upgrade_2.ToString(), garage.upgradeCostText.text);

        garage.UpgradeCar();
        Assert.True(garage.notEnoughtCoinsUpgrades.activeSelf);
        Assert.Equal("UPGRADE 1/2", garage.upgradeText.text);
    }

    [Fact]
    public void NextCarShowsItsOwnUpgradesInTheFrameItIsTapped()
    {
        // The firetruck is at upgrade level 2. Tapping Next must show the Ambulance's own 0/2,
        // with its upgrade button disabled on zero coins.
        PlayerPrefs.SetInt("firetruckLevel", 2);
        BaseGarage garage = OpenGarage(0);
        Tap(garage, garage._Next);
        Assert.Equal("UPGRADE 0/2", garage.upgradeText.text);
        Assert.False(garage.upgradeCostText.transform.parent.GetComponent<Button>().interactable);
    }

    [Fact]
    public void DriveWithEveryLevelWonPlaysTheCarsFirstLevel()
    {
        P31Prefs.setBool("IsChallengeUnlocked", true);
        BaseGarage garage = OpenGarage(0);
        // With every level marked won, the drive button falls back to Level_1_1.
        GarageDriveManager.instance.levels.ForEach(l => l.isLevelCompleted = true);
        garage.SelectCar();
        StepSeconds(0.2f);
        Assert.True(Loaded("Level_1_1"));
    }

    [Fact]
    public void TryNowOnTheCarUnlockPopupOpensTheGarageOnThatCar()
    {
        PlayerPrefs.SetString("CurrentCar", "FireTruck");
        // Popup number 2 opens the garage on the police car, shown as car 3, even though FireTruck
        // is saved as the current car.
        RALVENIXGameConstants.CarUnlockPopUpNumber = 2;
        Make<NewCarUnlocked>().TryNow();
        Step(2);
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Equal("Dodge_Charger_Police", ShownCar);
        Assert.Equal("3", Find<BaseGarage>().CarNumber.text);
    }
}
