/*
 * Runs the garage screen. It builds a list of every car sorted by garage position, shows one car
 * model at a time at a spawn point, and updates the price, stat, colour and upgrade widgets for
 * that car. The shared static RALVENIXGameConstants.Last_Current_Index picks the car in
 * LocalGarageOrder: Start sets it, _PreInitializing fills the list and spawns the first model, and
 * _Next, _Previous and SelectCar move it. Coin and store purchases write unlock flags through
 * P31Prefs, then ReInit rereads those flags and redraws. Many methods find the shown car with
 * FindObjectOfType<Cars>, so the spawned model is expected to be the scene's only Cars object.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;
using UnityEngine.SceneManagement;

/// <summary>
/// Public fields are assigned in the Unity Inspector. Methods with no caller in this class are
/// entry points for UI events.
/// </summary>
public class BaseGarage : MonoBehaviour
{
	/// <summary>
	/// Supplies the position and rotation for every car model this class instantiates.
	/// </summary>
	public Transform carSpawnPoint;

	/// <summary>
	/// Holds every car from CarProperties._instance.Cars, sorted by _CarNumbInGarage.
	/// RALVENIXGameConstants.Last_Current_Index indexes into this list, and Reiterate_Cars and
	/// ReInit clear and rebuild it.
	/// </summary>
	public List<_CarProperties> LocalGarageOrder = new List<_CarProperties>();

	public Text CarSpeed;

	public Text CarHealth;

	public Text IAPButtonText;

	public Text CoinButtonText;

	public GameObject ColorButtonParent;

	public GameObject ColorSliderParent;

	public GameObject ColorSliderPurchase;

	public Button ColorButton_1;

	public Button ColorButton_2;

	public Button ColorButton_3;

	public Button ColorButton_4;

	public Button ColorSliderButton;

	/// <summary>
	/// Working colour built by ColorSliderValueChange. Only r, g and b are ever written, so alpha
	/// keeps whatever value it was given in the Inspector.
	/// </summary>
	public Color ColorFromSlider;

	public Slider ColorSlider;

	/// <summary>
	/// Preview colour built by Demo_ColorSliderValueChange with the same mapping; it is never
	/// saved.
	/// </summary>
	public Color DemoColorFromSlider;

	public Slider DemoSlider;

	public Button IAPButton;

	public Button CoinsButton;

	public Button SelectCurrentCar;

	public Button NextButton;

	public Button PreviousButton;

	/// <summary>
	/// Car count recorded in _PreInitializing after its frame wait. ReInit and Reiterate_Cars
	/// reread unlock flags for this many cars.
	/// </summary>
	private int CurrentListSize;

	/// <summary>
	/// Starts equal to CurrentListSize and drops by one each time Reiterate_Cars starts another
	/// copy of itself.
	/// </summary>
	private int counter;

	public Text coinBalance;

	/// <summary>
	/// Six slots whose sprites switch between barON and barOFF according to the shown car's
	/// _Health.
	/// </summary>
	public GameObject[] healthBars;

	public GameObject[] speedBars;

	public Sprite barON;

	public Sprite barOFF;

	public GameObject CarLockedPopUp;

	public Text CarNumber;

	/// <summary>
	/// One-based display number of the shown car, recomputed every frame in Update.
	/// </summary>
	private int carnumb;

	public Sprite WhiteSelected;

	public Sprite YellowUnselected;

	public GameObject OrText;

	public GameObject NotEnoughCoinsSlider;

	public GameObject notEnoughtCoinsUpgrades;

	public Text ComboPrice;

	public Text ColorSliderDynamic;

	public GameObject ComboButton;

	/// <summary>
	/// Model instantiated at carSpawnPoint for the selected car. It is destroyed and replaced each
	/// time the selection changes.
	/// </summary>
	[HideInInspector]
	public GameObject CurrentVisibleCar;

	private Vector3 IAPButtonPosition = new Vector3(0f, -142.9f);

	private Vector3 CoinButtonPosition = new Vector3(0f, -75.4f);

	/// <summary>
	/// Holds the first instance that runs Awake; later instances leave it unchanged.
	/// </summary>
	public static BaseGarage _inst;

	public Text upgradeCostText;
	
	public Image[] healthBarsMini;

	public Image[] topSpeedBars;

	public Image[] handlingBars;

	/// <summary>
	/// UpdateUpgradeSliders shows these on every call and hides them only when the car is at
	/// upgrade level 2.
	/// </summary>
	public GameObject[] objectToHideAfterMaxUpgrade;

	public GameObject specialOpsUnlockNowPopup;

	public GameObject specialOpsNotEnoughCoinsPopup;

	public Text specialOpsCoinReqText;

	public Text notEnoughCoinsText;

	public Text notEnoughCoinsReqCoinsText;

	/// <summary>
	/// Three bar segments per stat, one per upgrade level. Their widths come from the car's
	/// upgradeValues scales, and segments turn green up to the current level.
	/// </summary>
	public RectTransform healthSlider1;

	public RectTransform topSpeedSlider1;

	public RectTransform handlingSlider1;

	public RectTransform healthSlider2;

	public RectTransform topSpeedSlider2;

	public RectTransform handlingSlider2;

	public RectTransform healthSlider3;

	public RectTransform topSpeedSlider3;

	public RectTransform handlingSlider3;

	/// <summary>
	/// Label colour for the chosen car button and for the idle DRIVE label.
	/// </summary>
	public Color selectedTextColor;

	public Text upgradeText;

	/// <summary>
	/// One button per car, indexed like the garage list. The chosen car's button is made
	/// non-interactable and tinted with selectedTextColor.
	/// </summary>
	public Button[] allCarButtons;

	/// <summary>
	/// Written by CalculateLevelToPlay and read by DriveNow straight afterwards, together with
	/// levelNum.
	/// </summary>
	int chapterNum;

	int levelNum;

	/// <summary>
	/// Keeps the first garage as the static instance. It also resets timeScale to 1, so time-scaled
	/// motion runs even if an earlier scene left time paused or slowed.
	/// </summary>
	private void Awake()
	{
		if (_inst == null)
		{
			_inst = this;
		}
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Chooses the starting car index, starts _PreInitializing to build the list and spawn the car,
	/// and sets up the colour and combo panels. The sources are tried in order: the one-shot
	/// takeToCarDirectly request, then the saved CurrentCar name, then the car announced by the
	/// unlock pop-up. With no saved car, the first car is used.
	/// </summary>
	private void Start()
	{
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
		ComboPrice.text = G2WIAPHelper.DynamicPrices[3].ToString();
		// Any value other than -1 asks to open on one specific car. The branch resets it to -1, so
		// the request lasts for one visit only.
		if (RALVENIXGameConstants.takeToCarDirectly != -1)
		{
			RALVENIXGameConstants.CarUnlockBlip = false;
			RALVENIXGameConstants.Last_Current_Index = RALVENIXGameConstants.takeToCarDirectly;
			// Only indexes 0, 1 and 2 get a price label here, taken from DynamicPrices entries 4,
			// 5 and 6. Other indexes leave IAPButtonText unchanged.
			if (RALVENIXGameConstants.takeToCarDirectly == 0)
			{
				IAPButtonText.text = G2WIAPHelper.DynamicPrices[4].ToString();
			}
			else if (RALVENIXGameConstants.takeToCarDirectly == 1)
			{
				IAPButtonText.text = G2WIAPHelper.DynamicPrices[5].ToString();
			}
			else if (RALVENIXGameConstants.takeToCarDirectly == 2)
			{
				IAPButtonText.text = G2WIAPHelper.DynamicPrices[6].ToString();
			}
			allCarButtons[RALVENIXGameConstants.takeToCarDirectly].interactable = false;
			allCarButtons[RALVENIXGameConstants.takeToCarDirectly].GetComponentInChildren<Text>().color = selectedTextColor;
			RALVENIXGameConstants.takeToCarDirectly = -1;
		}
		else
		{
			// With no pending unlock pop-up, the saved name is compared with each car, and the
			// matching position becomes the index and gets the chosen-button look. If no name
			// matches, the static index keeps its earlier value.
			if (PlayerPrefs.HasKey("CurrentCar") && !RALVENIXGameConstants.CarUnlockBlip)
			{
				for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
				{
					if (PlayerPrefs.GetString("CurrentCar") == CarProperties._instance.Cars[i]._CarName)
					{
						RALVENIXGameConstants.Last_Current_Index = i;
						allCarButtons[i].interactable = false;
						allCarButtons[i].GetComponentInChildren<Text>().color = selectedTextColor;
					}
				}
			}
			else if (PlayerPrefs.HasKey("CurrentCar") && RALVENIXGameConstants.CarUnlockBlip)
			{
				// After an unlock pop-up, opens on the car it announced and clears the flag, so
				// the next visit falls back to the saved car.
				RALVENIXGameConstants.Last_Current_Index = RALVENIXGameConstants.CarUnlockPopUpNumber;
				RALVENIXGameConstants.CarUnlockBlip = false;
			}
			else
			{
				// No car has been saved yet, so the first car in the list is shown.
				RALVENIXGameConstants.Last_Current_Index = 0;
			}
		}
		// StartCoroutine runs _PreInitializing up to its first yield before returning.
		// LocalGarageOrder is therefore already filled when ColorSlider reads from it below.
		StartCoroutine(_PreInitializing());
		Debug.Log("count : " + LocalGarageOrder.Count);
		Debug.Log("last current val : " + RALVENIXGameConstants.Last_Current_Index.ToString());
		Debug.Log("Coin Val : " + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE));
		// Once the colour picker has been bought, the slider replaces both the preset colour
		// buttons and the picker purchase panel.
		if (RALVENIXGameConstants.IsColorPickerPurchased)
		{
			ColorButtonParent.SetActive(false);
			ColorSliderPurchase.SetActive(false);
			ColorSliderParent.SetActive(true);
		}
		// Restores this car's saved slider position. PlayerPrefs.GetFloat returns 0 when no value
		// has been saved.
		ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
		ColorSliderDynamic.text = RALVENIXGameConstants.colorsliderunlock_coins.ToString();
		if (RALVENIXGameConstants.ComboPurchased)
		{
			ComboButton.SetActive(false);
		}
		else
		{
			ComboButton.SetActive(true);
		}
	}

	/// <summary>
	/// Redraws the upgrade panel from the Cars object in the scene: the segment widths for three
	/// levels, which segments are green, the next upgrade cost and the mini stat bars. It expects
	/// upgradeValues to hold at least three entries and each mini-bar array to hold six images.
	/// Example: at currentLevel 1, segments one and two are green, the cost shows
	/// upgradeValues[2].upgradeCoins and the mini bars follow upgradeValues[1].
	/// </summary>
	public void UpdateUpgradeSliders()
	{
		Cars cars = UnityEngine.Object.FindObjectOfType<Cars>();
		// Fixed bar height; only the width changes with the scale values.
		float sizeDeltaY = 13.6f;
		healthSlider1.sizeDelta = new Vector2(cars.upgradeValues[0].durabilityScale, sizeDeltaY);
		topSpeedSlider1.sizeDelta = new Vector2(cars.upgradeValues[0].topSpeedScale, sizeDeltaY);
		handlingSlider1.sizeDelta = new Vector2(cars.upgradeValues[0].handlingScale, sizeDeltaY);
		healthSlider2.sizeDelta = new Vector2(cars.upgradeValues[1].durabilityScale, sizeDeltaY);
		topSpeedSlider2.sizeDelta = new Vector2(cars.upgradeValues[1].topSpeedScale, sizeDeltaY);
		handlingSlider2.sizeDelta = new Vector2(cars.upgradeValues[1].handlingScale, sizeDeltaY);
		healthSlider3.sizeDelta = new Vector2(cars.upgradeValues[2].durabilityScale, sizeDeltaY);
		topSpeedSlider3.sizeDelta = new Vector2(cars.upgradeValues[2].topSpeedScale, sizeDeltaY);
		handlingSlider3.sizeDelta = new Vector2(cars.upgradeValues[2].handlingScale, sizeDeltaY);
		// Shows again anything a maxed car hid, so a car below level 2 that is shown next gets
		// these controls back.
		for(int i = 0; i < objectToHideAfterMaxUpgrade.Length; i++){
			objectToHideAfterMaxUpgrade[i].gameObject.SetActive(true);
		}
		if(cars.currentLevel == 0){
			healthSlider1.GetComponent<Image>().color = Color.green;
			healthSlider2.GetComponent<Image>().color = Color.white;
			healthSlider3.GetComponent<Image>().color = Color.white;
			topSpeedSlider1.GetComponent<Image>().color = Color.green;
			topSpeedSlider2.GetComponent<Image>().color = Color.white;
			topSpeedSlider3.GetComponent<Image>().color = Color.white;
			handlingSlider1.GetComponent<Image>().color = Color.green;
			handlingSlider2.GetComponent<Image>().color = Color.white;
			handlingSlider3.GetComponent<Image>().color = Color.white;
			upgradeCostText.text = cars.upgradeValues[1].upgradeCoins.ToString();
			// Each stat has six slots, and slot i is shown when i is below that level's bar count.
			// A count of 4 shows slots 0 to 3 and hides slots 4 and 5.
			for(int i = 0; i < 6; i++){
				if(i < cars.upgradeValues[0].durabilityBar){
					healthBarsMini[i].gameObject.SetActive(true);
				}else{
					healthBarsMini[i].gameObject.SetActive(false);
				}
				if(i < cars.upgradeValues[0].topSpeedBar){
					topSpeedBars[i].gameObject.SetActive(true);
				}else{
					topSpeedBars[i].gameObject.SetActive(false);
				}
				if(i < cars.upgradeValues[0].handlingBar){
					handlingBars[i].gameObject.SetActive(true);
				}else{
					handlingBars[i].gameObject.SetActive(false);
				}
			}
		}else if(cars.currentLevel == 1){
			healthSlider1.GetComponent<Image>().color = Color.green;
			healthSlider2.GetComponent<Image>().color = Color.green;
			healthSlider3.GetComponent<Image>().color = Color.white;
			topSpeedSlider1.GetComponent<Image>().color = Color.green;
			topSpeedSlider2.GetComponent<Image>().color = Color.green;
			topSpeedSlider3.GetComponent<Image>().color = Color.white;
			handlingSlider1.GetComponent<Image>().color = Color.green;
			handlingSlider2.GetComponent<Image>().color = Color.green;
			handlingSlider3.GetComponent<Image>().color = Color.white;
			upgradeCostText.text = cars.upgradeValues[2].upgradeCoins.ToString();
			for(int i = 0; i < 6; i++){
				if(i < cars.upgradeValues[1].durabilityBar){
					healthBarsMini[i].gameObject.SetActive(true);
				}else{
					healthBarsMini[i].gameObject.SetActive(false);
				}
				if(i < cars.upgradeValues[1].topSpeedBar){
					topSpeedBars[i].gameObject.SetActive(true);
				}else{
					topSpeedBars[i].gameObject.SetActive(false);
				}
				if(i < cars.upgradeValues[1].handlingBar){
					handlingBars[i].gameObject.SetActive(true);
				}else{
					handlingBars[i].gameObject.SetActive(false);
				}
			}
		}else if(cars.currentLevel == 2){
			healthSlider1.GetComponent<Image>().color = Color.green;
			healthSlider2.GetComponent<Image>().color = Color.green;
			healthSlider3.GetComponent<Image>().color = Color.green;
			topSpeedSlider1.GetComponent<Image>().color = Color.green;
			topSpeedSlider2.GetComponent<Image>().color = Color.green;
			topSpeedSlider3.GetComponent<Image>().color = Color.green;
			handlingSlider1.GetComponent<Image>().color = Color.green;
			handlingSlider2.GetComponent<Image>().color = Color.green;
			handlingSlider3.GetComponent<Image>().color = Color.green;
			// Level 2 is the top level handled here, so "MAX" replaces the cost and the
			// upgrade-only objects are hidden.
			upgradeCostText.text = "MAX";
			for(int i = 0; i < objectToHideAfterMaxUpgrade.Length; i++){
				objectToHideAfterMaxUpgrade[i].gameObject.SetActive(false);
			}
			for(int i = 0; i < 6; i++){
				if(i < cars.upgradeValues[2].durabilityBar){
					healthBarsMini[i].gameObject.SetActive(true);
				}else{
					healthBarsMini[i].gameObject.SetActive(false);
				}
				if(i < cars.upgradeValues[2].topSpeedBar){
					topSpeedBars[i].gameObject.SetActive(true);
				}else{
					topSpeedBars[i].gameObject.SetActive(false);
				}
				if(i < cars.upgradeValues[2].handlingBar){
					handlingBars[i].gameObject.SetActive(true);
				}else{
					handlingBars[i].gameObject.SetActive(false);
				}
			}
		}
		// If currentLevel is outside 0 to 2, only this label changes, and the colours and bars
		// keep their earlier state.
		upgradeText.text = "UPGRADE " + cars.currentLevel + "/2";
	}

	/// <summary>
	/// Fills and sorts the garage list and applies saved unlock flags. After the frame ends, it
	/// records the car count, sets up buttons and stats through Init, swaps the shown model for the
	/// selected car's prefab and draws the upgrade panel.
	/// </summary>
	private IEnumerator _PreInitializing()
	{
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			LocalGarageOrder.Add(CarProperties._instance.Cars[i]);
		}
		// LINQ orderby is a stable sort, so cars sharing a _CarNumbInGarage keep their order from
		// the Cars array.
		LocalGarageOrder = (from x in LocalGarageOrder
		orderby x._CarNumbInGarage
		select x).ToList();
		// Stops scanning at the first car whose saved unlock flag is true, marks it unlocked with
		// no purchase route, and starts Reiterate_Cars to reread the flags and rebuild the list.
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			if (P31Prefs.hasKey("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName) && P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
			{
				CarProperties._instance.Cars[i]._IsCarUnlocked = true;
				CarProperties._instance.Cars[i]._UnlockByCoin = false;
				CarProperties._instance.Cars[i]._UnlockByIAP = false;
				StartCoroutine(Reiterate_Cars());
				break;
			}
		}
		yield return new WaitForEndOfFrame();
		// counter begins at the car count, which bounds how many times Reiterate_Cars restarts
		// itself.
		CurrentListSize = CarProperties._instance.Cars.Length;
		counter = CurrentListSize;
		Init();
		// Removes any model left from an earlier call before the selected car is instantiated.
		Destroy(CurrentVisibleCar);
		// The prefab is loaded from Resources by the car's _CarName, so each car needs a prefab
		// with that exact name under a Resources/CarsPrefab folder.
		CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
		UpdateUpgradeSliders();
	}

	/// <summary>
	/// Rereads every car's unlock flag, rebuilds the sorted list, waits for the frame to end and
	/// redraws through Init. While counter is zero or more, it starts a new copy of itself and
	/// lowers counter by one, so the chain stops once counter goes below zero.
	/// </summary>
	private IEnumerator Reiterate_Cars()
	{
		LocalGarageOrder.Clear();
		// A saved true flag marks the car unlocked and clears both purchase routes. Nothing here
		// clears an unlock, so a car already unlocked in memory stays unlocked.
		for (int i = 0; i < CurrentListSize; i++)
		{
			if (P31Prefs.hasKey("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName) && P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
			{
				CarProperties._instance.Cars[i]._IsCarUnlocked = true;
				CarProperties._instance.Cars[i]._UnlockByCoin = false;
				CarProperties._instance.Cars[i]._UnlockByIAP = false;
			}
		}
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			LocalGarageOrder.Add(CarProperties._instance.Cars[i]);
		}
		LocalGarageOrder = (from x in LocalGarageOrder
		orderby x._CarNumbInGarage
		select x).ToList();
		yield return new WaitForEndOfFrame();
		if (counter >= 0)
		{
			StartCoroutine(Reiterate_Cars());
			counter--;
		}
		Init();
	}

	/// <summary>
	/// Public refresh that runs after purchases. It does the same flag reread and list rebuild as
	/// Reiterate_Cars, then calls Init once after the frame ends, with no restarts.
	/// </summary>
	public IEnumerator ReInit()
	{
		LocalGarageOrder.Clear();
		for (int i = 0; i < CurrentListSize; i++)
		{
			if (P31Prefs.hasKey("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName) && P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
			{
				CarProperties._instance.Cars[i]._IsCarUnlocked = true;
				CarProperties._instance.Cars[i]._UnlockByCoin = false;
				CarProperties._instance.Cars[i]._UnlockByIAP = false;
			}
		}
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			LocalGarageOrder.Add(CarProperties._instance.Cars[i]);
		}
		LocalGarageOrder = (from x in LocalGarageOrder
		orderby x._CarNumbInGarage
		select x).ToList();
		yield return new WaitForEndOfFrame();
		Init();
	}

	/// <summary>
	/// Sets the purchase and drive buttons, health bars, speed, palette swatches and navigation
	/// arrows for the car at the current index. The three flags pick the buttons: coins only, store
	/// purchase only, both (coin price plus purchase label), or unlocked, which shows the drive
	/// button instead. Any other mix of flags leaves the buttons as they were.
	/// </summary>
	private void Init()
	{
		if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: true);
			IAPButton.gameObject.SetActive(value: false);
			SelectCurrentCar.gameObject.SetActive(value: false);
			CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
		}
		else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: false);
			IAPButton.gameObject.SetActive(value: true);
			SelectCurrentCar.gameObject.SetActive(value: false);
			// The saved purchase label is keyed by the carName of the Cars object found in the
			// scene, which is the spawned model rather than the list entry.
			string key = UnityEngine.Object.FindObjectOfType<Cars>().carName + "_IAP";
			IAPButtonText.text = PlayerPrefs.GetString(key);
		}
		else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: true);
			IAPButton.gameObject.SetActive(value: true);
			SelectCurrentCar.gameObject.SetActive(value: false);
			CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
			if (UnityEngine.Object.FindObjectOfType<Cars>())
			{
				string key2 = UnityEngine.Object.FindObjectOfType<Cars>().carName + "_IAP";
				// If no label is saved, the fallback is the DynamicPrices entry at index plus 3;
				// for example, index 1 reads entry 4.
				IAPButtonText.text = PlayerPrefs.GetString(key2, G2WIAPHelper.DynamicPrices[RALVENIXGameConstants.Last_Current_Index + 3]);
			}
		}
		else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: false);
			IAPButton.gameObject.SetActive(value: false);
			SelectCurrentCar.gameObject.SetActive(value: true);
		}
		// Example: with _Health 3, slots 0 to 2 use barON and slots 3 to 5 use barOFF.
		for (int i = 0; i < 6; i++)
		{
			if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
			{
				healthBars[i].GetComponent<Image>().sprite = barON;
			}
			else
			{
				healthBars[i].GetComponent<Image>().sprite = barOFF;
			}
		}
		CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed + "mph";
		ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
		ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
		ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
		ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
		// At the first car only Next is usable, and at the last car only Previous. A middle index
		// leaves both arrows as they were.
		if (RALVENIXGameConstants.Last_Current_Index == 0)
		{
			PreviousButton.interactable = false;
			NextButton.interactable = true;
		}
		else if (RALVENIXGameConstants.Last_Current_Index >= LocalGarageOrder.Count - 1)
		{
			NextButton.interactable = false;
			PreviousButton.interactable = true;
		}
		else if (RALVENIXGameConstants.Last_Current_Index == 0)
		{
			PreviousButton.interactable = false;
			NextButton.interactable = true;
		}
	}

	/// <summary>
	/// Runs every frame. The drive button reads DRIVING when the shown car is both the saved
	/// current car and unlocked, otherwise DRIVE; the car number and coin balance are refreshed
	/// each frame too.
	/// </summary>
	private void Update()
	{
		if (PlayerPrefs.GetString("CurrentCar") == LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName &&
		    LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			SelectCurrentCar.GetComponentInChildren<Text>().text = "DRIVING";
			SelectCurrentCar.GetComponent<Image>().sprite = WhiteSelected;
			SelectCurrentCar.GetComponentInChildren<Text>().color = Color.white;
		}
		else
		{
			// Passing true lets GetComponentInChildren find the label while the drive button is
			// inactive, which it is for locked cars.
			SelectCurrentCar.GetComponentInChildren<Text>(true).text = "DRIVE";
			SelectCurrentCar.GetComponent<Image>().sprite = YellowUnselected;
			SelectCurrentCar.GetComponentInChildren<Text>(true).color = selectedTextColor;
		}
		// Index 0 displays as 1.
		carnumb = RALVENIXGameConstants.Last_Current_Index + 1;
		CarNumber.text = carnumb.ToString();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
		// Pressing the U key also runs UpgradeCar.
		if (Input.GetKeyDown(KeyCode.U))
		{
			UpgradeCar();
		}
	}

	/// <summary>
	/// Jumps straight to car carIndex by setting the index one below it and letting _Next step
	/// forward, so _Next does all of the redrawing. For example, carIndex 2 sets the index to 1 and
	/// _Next lands on 2. All car buttons are then reset, and the chosen one is disabled and tinted.
	/// </summary>
	public void SelectCar(int carIndex)
	{
		RALVENIXGameConstants.Last_Current_Index = carIndex - 1;
		_Next();
		for (int i = 0; i < allCarButtons.Length; i++)
		{
			allCarButtons[i].interactable = true;
			allCarButtons[i].transform.GetChild(0).GetComponent<Text>().color = Color.white;
		}
		allCarButtons[carIndex].GetComponent<Button>().interactable = false;
		allCarButtons[carIndex].transform.GetChild(0).GetComponent<Text>().color = selectedTextColor;
	}

	/// <summary>
	/// Enables the upgrade button (the parent of upgradeCostText) always for the fire truck. For
	/// the ambulance, police car or SWAT vehicle it is enabled only when that car's CarIsUnlock_
	/// flag is true; every other case disables it.
	/// </summary>
	public void UpdateUpgradeButton()
	{
		Cars cars = FindObjectOfType<Cars>();
		if ((cars.thisVehicle == RALVENIXGameConstants.AllVehicleTypes.AMBULANCE && P31Prefs.getBool("CarIsUnlock_" + cars.carName)) || (cars.thisVehicle == RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR && P31Prefs.getBool("CarIsUnlock_" + cars.carName)) || (cars.thisVehicle == RALVENIXGameConstants.AllVehicleTypes.SWAT && P31Prefs.getBool("CarIsUnlock_" + cars.carName)) || cars.thisVehicle == RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK)
		{
			upgradeCostText.transform.parent.GetComponent<Button>().interactable = true;
		}else{
			upgradeCostText.transform.parent.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// Moves to the next car: it replaces the model, then redraws the buttons, stats, palette,
	/// arrows, colour slider and upgrade panel. The method has no upper bound check of its own, so
	/// callers must not call it at the last index.
	/// </summary>
	public void _Next()
	{
		RALVENIXGameConstants.Last_Current_Index++;
		Debug.Log("last index next : " + RALVENIXGameConstants.Last_Current_Index);
		GAHelper.LogEvent("View Car " + RALVENIXGameConstants.Last_Current_Index, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1L);
		// DestroyImmediate removes the old model at once, so later FindObjectOfType<Cars> calls in
		// this method find only the new one. A plain Destroy would leave the old model in the
		// scene until the frame ends.
		UnityEngine.Object.DestroyImmediate(CurrentVisibleCar);
		CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
		if (RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count)
		{
			if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
			{
				CoinsButton.gameObject.SetActive(value: true);
				IAPButton.gameObject.SetActive(value: false);
				SelectCurrentCar.gameObject.SetActive(value: false);
				CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
				// The "or" label appears only when both the coin button and the purchase button
				// are visible.
				OrText.SetActive(value: false);
			}
			else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
			{
				CoinsButton.gameObject.SetActive(value: false);
				IAPButton.gameObject.SetActive(value: true);
				SelectCurrentCar.gameObject.SetActive(value: false);
				string key = UnityEngine.Object.FindObjectOfType<Cars>().carName + "_IAP";
				IAPButtonText.text = PlayerPrefs.GetString(key);
				OrText.SetActive(value: false);
			}
			else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
			{
				CoinsButton.gameObject.SetActive(value: true);
				IAPButton.gameObject.SetActive(value: true);
				SelectCurrentCar.gameObject.SetActive(value: false);
				CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
				string key2 = UnityEngine.Object.FindObjectOfType<Cars>().carName + "_IAP";
				IAPButtonText.text = PlayerPrefs.GetString(key2, G2WIAPHelper.DynamicPrices[RALVENIXGameConstants.Last_Current_Index + 3]);
				OrText.SetActive(value: true);
			}
			else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
			{
				CoinsButton.gameObject.SetActive(value: false);
				IAPButton.gameObject.SetActive(value: false);
				SelectCurrentCar.gameObject.SetActive(value: true);
			}
			for (int i = 0; i < 6; i++)
			{
				if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
				{
					healthBars[i].GetComponent<Image>().sprite = barON;
				}
				else
				{
					healthBars[i].GetComponent<Image>().sprite = barOFF;
				}
			}
			CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed + "mph";
			ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
			ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
			ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
			ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
		}
		// At the last index Next is disabled; past the first car, Previous is enabled again.
		if (RALVENIXGameConstants.Last_Current_Index >= LocalGarageOrder.Count - 1)
		{
			NextButton.interactable = false;
			PreviousButton.interactable = true;
		}
		else if (RALVENIXGameConstants.Last_Current_Index > 0)
		{
			PreviousButton.interactable = true;
		}
		else
		{
			NextButton.interactable = true;
		}
		if (RALVENIXGameConstants.IsColorPickerPurchased)
		{
			ColorButtonParent.SetActive(false);
			ColorSliderPurchase.SetActive(false);
			ColorSliderParent.SetActive(true);
		}
		ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
		// The upgrade panel and upgrade button follow the newly spawned model.
		UpdateUpgradeSliders();
		UpdateUpgradeButton();
	}

	/// <summary>
	/// Mirror of _Next that steps back one car. Callers must keep the index above zero, and the
	/// stat redraw runs only while the index is inside the list.
	/// </summary>
	public void _Previous()
	{
		RALVENIXGameConstants.Last_Current_Index--;
		UnityEngine.Object.DestroyImmediate(CurrentVisibleCar);
		CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
		if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: true);
			IAPButton.gameObject.SetActive(value: false);
			SelectCurrentCar.gameObject.SetActive(value: false);
			CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
			OrText.SetActive(value: false);
		}
		else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: false);
			IAPButton.gameObject.SetActive(value: true);
			SelectCurrentCar.gameObject.SetActive(value: false);
			string key = UnityEngine.Object.FindObjectOfType<Cars>().carName + "_IAP";
			IAPButtonText.text = PlayerPrefs.GetString(key);
			OrText.SetActive(value: false);
		}
		else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: true);
			IAPButton.gameObject.SetActive(value: true);
			SelectCurrentCar.gameObject.SetActive(value: false);
			CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
			string key2 = UnityEngine.Object.FindObjectOfType<Cars>().carName + "_IAP";
			IAPButtonText.text = PlayerPrefs.GetString(key2, G2WIAPHelper.DynamicPrices[RALVENIXGameConstants.Last_Current_Index + 3]);
			OrText.SetActive(value: true);
		}
		else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
		{
			CoinsButton.gameObject.SetActive(value: false);
			IAPButton.gameObject.SetActive(value: false);
			SelectCurrentCar.gameObject.SetActive(value: true);
		}
		if (RALVENIXGameConstants.Last_Current_Index >= 0 && RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count)
		{
			for (int i = 0; i < 6; i++)
			{
				if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
				{
					healthBars[i].GetComponent<Image>().sprite = barON;
				}
				else
				{
					healthBars[i].GetComponent<Image>().sprite = barOFF;
				}
			}
			CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed + "mph";
			ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
			ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
			ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
			ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
		}
		// At index 0 Previous is disabled; at any other index Next is enabled again.
		if (RALVENIXGameConstants.Last_Current_Index == 0)
		{
			PreviousButton.interactable = false;
			NextButton.interactable = true;
		}
		else if (RALVENIXGameConstants.Last_Current_Index > 0)
		{
			NextButton.interactable = true;
		}
		else
		{
			PreviousButton.interactable = true;
		}
		if (RALVENIXGameConstants.IsColorPickerPurchased)
		{
			ColorButtonParent.SetActive(false);
			ColorSliderPurchase.SetActive(false);
			ColorSliderParent.SetActive(true);
		}
		ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
		UpdateUpgradeSliders();
		UpdateUpgradeButton();
	}

	/// <summary>
	/// Buys the shown car through the store. It logs the tap, checks connectivity and, if the car
	/// is sold this way and has a product id, requests a nonconsumable purchase. On success the
	/// callback saves the unlock flag and current car, counts the car as owned, selects it, unlocks
	/// its training level, updates the per-type flags and refreshes through ReInit.
	/// </summary>
	public void IAPPurchaseButton()
	{
		GAHelper.LogEvent("Get Car " + RALVENIXGameConstants.Last_Current_Index, "Tapped");
		// An internetReachability of 0 means NetworkReachability.NotReachable; any other value
		// counts as online.
		if (Application.internetReachability != 0)
		{
			if (CurrentVisibleCar.GetComponent<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.AMBULANCE)
			{
				GAHelper.LogRichEvent("Get Car 2");
			}
			else if (CurrentVisibleCar.GetComponent<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR)
			{
				GAHelper.LogRichEvent("Get Car 3");
			}
			else if (CurrentVisibleCar.GetComponent<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.SWAT)
			{
				GAHelper.LogRichEvent("Get Car 4");
			}
			// A car without _UnlockByIAP or without an _IAP_id gets no purchase request and no
			// message.
			if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IAP_id != null)
			{
				IAP.purchaseNonconsumableProduct(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IAP_id, delegate(bool didSucceed, string error)
				{
					if (!didSucceed)
					{
						Debug.Log("purchase error: " + error);
					}
					else
					{
						// The index is read when the callback runs, not when the button was
						// tapped, so the flag goes to whichever car is shown at that moment.
						P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, val: true);
						PlayerPrefs.SetString("CurrentCar", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
						PlayerPrefs.Save();
						Profile.CarsOwned++;
						GAHelper.LogEvent("Buy Car " + RALVENIXGameConstants.Last_Current_Index, "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString(), 1L);
						// SelectCar also calls DriveNow, so driving is started from inside this
						// callback. The steps below still run afterwards in the same call.
						SelectCar();
						UnlockTrainingLevelsOnCarPurchase();
						if (FindObjectOfType<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.AMBULANCE)
						{
							RALVENIXGameConstants.isAmbulanceUnlocked = true;
							GAHelper.LogRichEvent("Buy Car 2");
							GAHelper.LogEvent("Buy Car 2", RALVENIXGameConstants.LastUnlockedLevel, ScoreManager.GetCoinBalance().ToString(), 1L);
						}
						else if (FindObjectOfType<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR)
						{
							RALVENIXGameConstants.isPoliceCarUnlocked = true;
							GAHelper.LogRichEvent("Buy Car 3");
							GAHelper.LogEvent("Buy Car 3", RALVENIXGameConstants.LastUnlockedLevel, ScoreManager.GetCoinBalance().ToString(), 1L);
						}
						else if (FindObjectOfType<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.SWAT)
						{
							RALVENIXGameConstants.isSwatCarUnlocked = true;
							GAHelper.LogRichEvent("Buy Car 4");
							GAHelper.LogEvent("Buy Car 4", RALVENIXGameConstants.LastUnlockedLevel, ScoreManager.GetCoinBalance().ToString(), 1L);
						}
						UpdateUpgradeButton();
						StartCoroutine(ReInit());
					}
				});
			}
		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Buys the shown car with coins if its price fits the balance, and otherwise opens the
	/// locked-car pop-up. Example: a balance of 5000 and a CoinValue of 3000 leaves 2000 saved and
	/// the car unlocked, and ReInit then redraws the buttons in the unlocked state.
	/// </summary>
	public void CoinPurchaseButton()
	{
		// Taps on cars that are not sold for coins are ignored.
		if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin)
		{
			return;
		}
		Debug.Log("coin blanc :" + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE) + "current coins : " + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue);
		if (ScoreManager.GetCoinBalance() >= LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue)
		{
			P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE) - LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue);
			RALVENIXGameConstants.TotalCreditsUsed += LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue;
			Profile.CarsOwned++;
			GAHelper.LogEvent("Total Credits Used ", "Coins", RALVENIXGameConstants.TotalCreditsUsed.ToString(), 1L);
			P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, val: true);
			PlayerPrefs.Save();
			coinBalance.text = ScoreManager.GetCoinBalance().ToString();
			GAHelper.LogEvent("Unlock Car " + RALVENIXGameConstants.Last_Current_Index, RALVENIXGameConstants.LastUnlockedLevel, LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString(), 1L);
			UnlockTrainingLevelsOnCarPurchase();
			// The static per-type unlock flags follow the vehicle type of the model on screen.
			if (CurrentVisibleCar.GetComponent<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.AMBULANCE)
			{
				RALVENIXGameConstants.isAmbulanceUnlocked = true;
			}
			else if (CurrentVisibleCar.GetComponent<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR)
			{
				RALVENIXGameConstants.isPoliceCarUnlocked = true;
			}
			else if (CurrentVisibleCar.GetComponent<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.SWAT)
			{
				RALVENIXGameConstants.isSwatCarUnlocked = true;
			}
			UpdateUpgradeButton();
			StartCoroutine(ReInit());
		}
		else
		{
			CarLockedPopUp.SetActive(value: true);
		}
	}

	/// <summary>
	/// Unlocks the first-chapter training level tied to the shown vehicle type, both in saved prefs
	/// and in GarageDriveManager's list: level 6 for the ambulance, 11 for the police car and 16
	/// for SWAT. The number in the pref key is one above the list index, so Level_1_6 pairs with
	/// levels[5]. Other vehicle types change nothing.
	/// </summary>
	public void UnlockTrainingLevelsOnCarPurchase()
	{
		if(FindObjectOfType<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.AMBULANCE)
		{
			P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_" + 1 + "_" + 6, 1);
			GarageDriveManager.instance.levels[5].isLevelUnlocked = true;
		}else if(FindObjectOfType<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR)
		{
			P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_" + 1 + "_" + 11, 1);
			GarageDriveManager.instance.levels[10].isLevelUnlocked = true;
		}
		else if(FindObjectOfType<Cars>().thisVehicle == RALVENIXGameConstants.AllVehicleTypes.SWAT)
		{
			P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_" + 1 + "_" + 16, 1);
			GarageDriveManager.instance.levels[15].isLevelUnlocked = true;
		}
	}

	public void LaterCar()
	{
		CarLockedPopUp.SetActive(value: false);
	}

	/// <summary>
	/// Closes both not-enough-coins pop-ups, then opens the store on top of the garage.
	/// </summary>
	public void CarPopUpStore()
	{
		notEnoughtCoinsUpgrades.SetActive(false);
		CarLockedPopUp.SetActive(value: false);
		OpenStore();
	}

	public void LaterColorSlider()
	{
		NotEnoughCoinsSlider.SetActive(value: false);
	}

	public void ColorSliderStore()
	{
		notEnoughtCoinsUpgrades.SetActive(false);
		NotEnoughCoinsSlider.SetActive(value: false);
		OpenStore();
	}

	/// <summary>
	/// Makes the shown car the current one: it saves the car's name, records its vehicle type in
	/// the shared constants and goes straight on to DriveNow.
	/// </summary>
	public void SelectCar()
	{
		SelectCurrentCar.GetComponentInChildren<Text>().text = "DRIVING";
		// The name comes from CarProperties._instance.Cars at the garage index. It matches the
		// shown car only when Cars is in the same order as LocalGarageOrder.
		PlayerPrefs.SetString("CurrentCar", CarProperties._instance.Cars[RALVENIXGameConstants.Last_Current_Index]._CarName);
		PlayerPrefs.Save();
		GAHelper.LogEvent("Select Car " + RALVENIXGameConstants.Last_Current_Index, "Tapped");
		// Both the enum and its text form are stored; DriveNow itself reads the saved CurrentCar
		// name instead.
		string carType = UnityEngine.Object.FindObjectOfType<Cars>().thisVehicle.ToString();
		RALVENIXGameConstants.CurrentCarType = carType;
		RALVENIXGameConstants.currentVehicleType = UnityEngine.Object.FindObjectOfType<Cars>().thisVehicle;
		DriveNow();
	}

	/// <summary>
	/// Turns the slider value into a colour over five segments, applies it to the car and saves the
	/// value for that car. From 0 to 1 it fades red to green, 1 to 2 green to blue, 2 to 3 blue to
	/// red and 3 to 4 red to black; above 4 all three channels rise together from black. Example:
	/// 1.25 gives fraction 0.25, so g is 0.75, b is 0.25 and r is 0.
	/// </summary>
	public void ColorSliderValueChange()
	{
		// While the slider panel is hidden, value changes are neither applied nor saved.
		if (!ColorSliderParent.activeInHierarchy)
		{
			return;
		}
		if (ColorSlider.value >= 0f && ColorSlider.value <= 1f)
		{
			ColorFromSlider.r = 1f - ColorSlider.value;
			ColorFromSlider.g = ColorSlider.value;
			ColorFromSlider.b = 0f;
			SliderColorApplication(ColorFromSlider);
		}
		else if (ColorSlider.value > 1f && ColorSlider.value <= 2f)
		{
			float fraction = ColorSlider.value - 1f;
			ColorFromSlider.g = 1f - fraction;
			ColorFromSlider.b = fraction;
			ColorFromSlider.r = 0f;
			SliderColorApplication(ColorFromSlider);
		}
		else if (ColorSlider.value > 2f && ColorSlider.value <= 3f)
		{
			float fraction = ColorSlider.value - 2f;
			ColorFromSlider.g = 0f;
			ColorFromSlider.b = 1f - fraction;
			ColorFromSlider.r = fraction;
			SliderColorApplication(ColorFromSlider);
		}
		else if (ColorSlider.value > 3f && ColorSlider.value <= 4f)
		{
			float fraction = ColorSlider.value - 3f;
			ColorFromSlider.g = 0f;
			ColorFromSlider.b = 0f;
			ColorFromSlider.r = 1f - fraction;
			SliderColorApplication(ColorFromSlider);
		}
		else if (ColorSlider.value > 4f)
		{
			float fraction = ColorSlider.value - 4f;
			ColorFromSlider.g = fraction;
			ColorFromSlider.b = fraction;
			ColorFromSlider.r = fraction;
			SliderColorApplication(ColorFromSlider);
		}
		// A negative value matches no segment, so the colour stays as it was, but the value is
		// still saved.
		PlayerPrefs.SetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal", ColorSlider.value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Uses the same colour mapping as ColorSliderValueChange but reads DemoSlider, has no panel
	/// check and saves nothing, so it only previews the colour on the car.
	/// </summary>
	public void Demo_ColorSliderValueChange()
	{
		if (DemoSlider.value >= 0f && DemoSlider.value <= 1f)
		{
			DemoColorFromSlider.r = 1f - DemoSlider.value;
			DemoColorFromSlider.g = DemoSlider.value;
			DemoColorFromSlider.b = 0f;
			Demo_SliderColorApplication(DemoColorFromSlider);
		}
		else if (DemoSlider.value > 1f && DemoSlider.value <= 2f)
		{
			float fraction = DemoSlider.value - 1f;
			DemoColorFromSlider.g = 1f - fraction;
			DemoColorFromSlider.b = fraction;
			DemoColorFromSlider.r = 0f;
			Demo_SliderColorApplication(DemoColorFromSlider);
		}
		else if (DemoSlider.value > 2f && DemoSlider.value <= 3f)
		{
			float fraction = DemoSlider.value - 2f;
			DemoColorFromSlider.g = 0f;
			DemoColorFromSlider.b = 1f - fraction;
			DemoColorFromSlider.r = fraction;
			Demo_SliderColorApplication(DemoColorFromSlider);
		}
		else if (DemoSlider.value > 3f && DemoSlider.value <= 4f)
		{
			float fraction = DemoSlider.value - 3f;
			DemoColorFromSlider.g = 0f;
			DemoColorFromSlider.b = 0f;
			DemoColorFromSlider.r = 1f - fraction;
			Demo_SliderColorApplication(DemoColorFromSlider);
		}
		else if (DemoSlider.value > 4f)
		{
			float fraction = DemoSlider.value - 4f;
			DemoColorFromSlider.g = fraction;
			DemoColorFromSlider.b = fraction;
			DemoColorFromSlider.r = fraction;
			Demo_SliderColorApplication(DemoColorFromSlider);
		}
	}

	/// <summary>
	/// Slots 0 to 3 apply a preset material and save it as the car's colour. Slot 4 is the custom
	/// slider colour: if the picker has not been bought it opens the purchase panel, otherwise it
	/// only records slot 4. Analytics counts slots from 1.
	/// </summary>
	public void ColorButton_MultipleColor_func(int MatNo)
	{
		GAHelper.LogEvent("Select Color " + (MatNo + 1), "Tapped");
		if (MatNo != 4)
		{
			UnityEngine.Object.FindObjectOfType<Cars>().SwitchColor(MatNo);
			PlayerPrefs.SetInt("CurrentColorOf_" + UnityEngine.Object.FindObjectOfType<Cars>().carName, MatNo);
			PlayerPrefs.Save();
		}
		else if (!RALVENIXGameConstants.IsColorPickerPurchased)
		{
			ColorButtonParent.SetActive(false);
			ColorSliderPurchase.SetActive(true);
		}
		else
		{
			// The custom colour itself is saved by SliderColorApplication; this only marks slot 4
			// as the current slot.
			PlayerPrefs.SetInt("CurrentColorOf_" + UnityEngine.Object.FindObjectOfType<Cars>().carName, MatNo);
			PlayerPrefs.Save();
		}
	}

	public void CloseSlider()
	{
		ColorSliderParent.SetActive(false);
		ColorButtonParent.SetActive(true);
	}

	/// <summary>
	/// Writes the colour into material slot 4 of the car in the scene and switches to that slot. It
	/// saves the slot and the r, g and b values under the car name so the colour can be rebuilt
	/// later. With no Cars object in the scene, it does nothing.
	/// </summary>
	public void SliderColorApplication(Color SliderVal)
	{
		if (UnityEngine.Object.FindObjectOfType<Cars>())
		{
			UnityEngine.Object.FindObjectOfType<Cars>().myMaterials[4].color = SliderVal;
			UnityEngine.Object.FindObjectOfType<Cars>().SwitchColor(4);
			string carName = UnityEngine.Object.FindObjectOfType<Cars>().carName;
			print("Car name " + carName);
			PlayerPrefs.SetInt("CurrentColorOf_" + UnityEngine.Object.FindObjectOfType<Cars>().carName, 4);
			PlayerPrefs.SetFloat("ColorCodeOf5thMat_red_" + carName, SliderVal.r);
			PlayerPrefs.SetFloat("ColorCodeOf5thMat_green_" + carName, SliderVal.g);
			PlayerPrefs.SetFloat("ColorCodeOf5thMat_blue_" + carName, SliderVal.b);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Shows a colour on material slot 4 without saving it. The parameter is overwritten with
	/// DemoColorFromSlider first, so the value passed in has no effect.
	/// </summary>
	public void Demo_SliderColorApplication(Color DemoSliderVal)
	{
		DemoSliderVal = DemoColorFromSlider;
		if (UnityEngine.Object.FindObjectOfType<Cars>())
		{
			UnityEngine.Object.FindObjectOfType<Cars>().myMaterials[4].color = DemoSliderVal;
			UnityEngine.Object.FindObjectOfType<Cars>().SwitchColor(4);
		}
	}

	/// <summary>
	/// Leaves the garage according to the game mode. Challenge and training load their own
	/// level-select scenes and clear GarageFromLevelSelect. Other modes check and clear the
	/// GarageFromLevelSelect and GarageFromLevelEnd flags, and if neither is set the chapter-select
	/// scene loads.
	/// </summary>
	public void BackToChapterSelectButton()
	{
		if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
		{
			RALVENIXGameConstants.GarageFromLevelSelect = false;
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			SceneManager.LoadScene("LevelSelect_Challenge");
		}
		else if (RALVENIXGameConstants.gameModePF == GameModePF.TRAINING)
		{
			RALVENIXGameConstants.GarageFromLevelSelect = false;
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			SceneManager.LoadScene("LevelSelect");
		}
		else if (RALVENIXGameConstants.GarageFromLevelSelect)
		{
			RALVENIXGameConstants.GarageFromLevelSelect = false;
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			if (RALVENIXGameConstants.gameModePF == GameModePF.TRAINING)
			{
				SceneManager.LoadScene("LevelSelect");
			}
			else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
			{
				SceneManager.LoadScene("LevelSelect_Challenge");
			}
		}
		else if (RALVENIXGameConstants.GarageFromLevelEnd)
		{
			RALVENIXGameConstants.GarageFromLevelSelect = false;
			RALVENIXGameConstants.GarageFromLevelEnd = false;
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			if (RALVENIXGameConstants.gameModePF == GameModePF.TRAINING)
			{
				SceneManager.LoadScene("LevelSelect");
			}
			else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
			{
				SceneManager.LoadScene("LevelSelect_Challenge");
			}
		}
		else
		{
			RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
			SceneManager.LoadScene("ChapterSelect");
		}
	}

	/// <summary>
	/// Closes the picker purchase panel and restores the car's saved colour slot. If no slot was
	/// saved, PlayerPrefs.GetInt returns 0 and slot 0 is used.
	/// </summary>
	public void CloseSliderPurchaseButton()
	{
		ColorButtonParent.SetActive(true);
		ColorSliderPurchase.SetActive(false);
		int index = PlayerPrefs.GetInt("CurrentColorOf_" + UnityEngine.Object.FindObjectOfType<Cars>().carName);
		Debug.Log("Color code : " + index);
		UnityEngine.Object.FindObjectOfType<Cars>().SwitchColor(index);
	}

	/// <summary>
	/// Buys the colour picker for colorsliderunlock_coins. It swaps to the slider panel, sets the
	/// purchase flag, paints the car pure red (the colour a slider value of 0 gives) and deducts
	/// the price. If the balance is too low, the not-enough-coins pop-up opens instead.
	/// </summary>
	public void ColorSliderPurchaseButton()
	{
		if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.colorsliderunlock_coins)
		{
			ColorSliderPurchase.SetActive(false);
			ColorButtonParent.SetActive(false);
			ColorSliderParent.SetActive(true);
			RALVENIXGameConstants.IsColorPickerPurchased = true;
			Color sliderVal = new Color(1f, 0f, 0f, 1f);
			SliderColorApplication(sliderVal);
			P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.colorsliderunlock_coins);
			PlayerPrefs.Save();
			RALVENIXGameConstants.TotalCreditsUsed += RALVENIXGameConstants.colorsliderunlock_coins;
			GAHelper.LogEvent("Total Credits Used ", "Coins", RALVENIXGameConstants.TotalCreditsUsed.ToString(), 1L);
			coinBalance.text = ScoreManager.GetCoinBalance().ToString();
			GAHelper.LogEvent("Unlock Color Palette", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString(), 1L);
		}
		else
		{
			NotEnoughCoinsSlider.SetActive(value: true);
		}
	}

	/// <summary>
	/// Loads the store scene additively, so the garage stays loaded underneath it.
	/// </summary>
	public void OpenStore()
	{
		GAHelper.LogEvent("Open Store", "Source", "Garage", 1L);
		RALVENIXGameConstants.gameState = GameStates.STORE;
		SceneManager.LoadScene("Store", LoadSceneMode.Additive);
	}

	/// <summary>
	/// Buys the combo pack. On success it removes the banner and exit ad slots, sets the combo and
	/// ad-free flags, hides the combo button, unlocks every car and the three car training levels,
	/// and refreshes through ReInit.
	/// </summary>
	public void IAP_Combo()
	{
		if (Application.internetReachability != 0)
		{
			IAP.purchaseNonconsumableProduct(RALVENIXGameConstants.IAP_Combo_MegaPack, delegate(bool didSucceed, string error)
			{
				Debug.Log("Purchasing: " + RALVENIXGameConstants.IAP_Combo_MegaPack);
				// Taken together, the two error tests are true for any error string, null
				// included, so this branch depends on didSucceed alone.
				if (!didSucceed && (error != string.Empty || string.IsNullOrEmpty(error)))
				{
					Debug.Log("Purchase Error: " + error);
				}
				else
				{
					// DeviceSize.isPhone() decides whether the phone or the tablet ad IDs are
					// used.
					MoPub.destroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
					MoPub.destroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
					RALVENIXGameConstants.ComboPurchased = true;
					RALVENIXGameConstants.AdsRemoved = true;
					ComboButton.SetActive(false);
					for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
					{
						// Pref keys are written by position in the garage list and in-memory flags
						// by position in Cars. Both loops cover the same cars as long as the list
						// holds each car once.
						P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[i]._CarName, val: true);
						PlayerPrefs.Save();
						CarProperties._instance.Cars[i]._IsCarUnlocked = true;
						CarProperties._instance.Cars[i]._UnlockByCoin = false;
						CarProperties._instance.Cars[i]._UnlockByIAP = false;
					}
						P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_" + 1 + "_" + 6, 1);
						P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_" + 1 + "_" + 11, 1);
						P31Prefs.setInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_" + 1 + "_" + 16, 1);
						GarageDriveManager.instance.levels[5].isLevelUnlocked = true;
						GarageDriveManager.instance.levels[10].isLevelUnlocked = true;
						GarageDriveManager.instance.levels[15].isLevelUnlocked = true;
					StartCoroutine(ReInit());
				}
			});
		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Buys the next upgrade level for the Cars in the scene when a level is left and the balance
	/// covers upgradeValues[currentLevel + 1].upgradeCoins. Example: at level 0 with three entries,
	/// it checks and deducts the price in entry 1. A low balance opens the pop-up, and at the top
	/// level nothing happens.
	/// </summary>
	public void UpgradeCar()
	{
		Cars cars = UnityEngine.Object.FindObjectOfType<Cars>();
		if (cars.currentLevel < cars.upgradeValues.Length - 1 && ScoreManager.GetCoinBalance() >= cars.upgradeValues[cars.currentLevel+1].upgradeCoins)
		{
			P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - cars.upgradeValues[cars.currentLevel+1].upgradeCoins);
			PlayerPrefs.Save();
			cars.UpgradeCar();
			UpdateUpgradeSliders();
			// Reads currentLevel after cars.UpgradeCar() and logs that level's price, labelled by
			// car name.
			if(cars.currentLevel == 1){
				if(cars.carName == "firetruck"){
					GAHelper.LogEvent("Upgrade Fire Brigade - 1", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}else if(cars.carName == "Ambulance"){
					GAHelper.LogEvent("Upgrade Ambulance - 1", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}else if(cars.carName == "Dodge_Charger_Police"){
					GAHelper.LogEvent("Upgrade Police Car - 1", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}else if(cars.carName == "GazTiger"){
					GAHelper.LogEvent("Upgrade SWAT Car - 1", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}
			}else if(cars.currentLevel == 2){
				if(cars.carName == "firetruck"){
					GAHelper.LogEvent("Upgrade Fire Brigade - 2", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}else if(cars.carName == "Ambulance"){
					GAHelper.LogEvent("Upgrade Ambulance - 2", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}else if(cars.carName == "Dodge_Charger_Police"){
					GAHelper.LogEvent("Upgrade Police Car - 2", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}else if(cars.carName == "GazTiger"){
					GAHelper.LogEvent("Upgrade SWAT Car - 2", RALVENIXGameConstants.LastUnlockedLevel, cars.upgradeValues[cars.currentLevel].upgradeCoins.ToString(), 1L);
				}
			}
			GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Its_Upgraded);
		}
		else if (cars.currentLevel < cars.upgradeValues.Length - 1)
		{
			notEnoughtCoinsUpgrades.SetActive(true);
		}
	}

	public void LaterNotEnoughCoinsUpgrade()
	{
		notEnoughtCoinsUpgrades.SetActive(false);
	}

	/// <summary>
	/// Picks and loads a level for the saved current car. It takes the first level of that car's
	/// type, or the first uncompleted one unless every level is unlocked. An index of 40 or more,
	/// or no match, moves on to Special Ops: if that mode is locked, the unlock pop-up shows and
	/// nothing loads. Otherwise the first uncompleted Special Ops level is used, with a fixed
	/// per-car fallback when that index is 59 or nothing matches.
	/// </summary>
	public void DriveNow()
	{
		int levelIndex = 0;
		Debug.Log("DriveNow - Current car " + PlayerPrefs.GetString("CurrentCar"));
		// The saved name must exactly equal one of these four strings, or nothing loads. At most
		// one block runs, because the name can equal only one of them.
		if (PlayerPrefs.GetString("CurrentCar") == "FireTruck")
		{
			if (!GarageDriveManager.AllLevelsUnlocked)
			{
				// FindIndex returns -1 when no level matches, and the range check below treats
				// that the same as an index of 40 or more.
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Fire" && !x.isLevelCompleted);
			}
			else
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Fire");
			}
			if (levelIndex >= 40 || levelIndex < 0)
			{
				if (!P31Prefs.getBool("IsChallengeUnlocked"))
				{
					ShowSpecialOpsUnlockPopup();
					return;
				}
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => !x.isLevelCompleted && x.levelMode == "SpecialOps");
				if (levelIndex == 59 || levelIndex < 0)
				{
					levelIndex = 0;
				}
			}
			// Turns the list index into chapter and level numbers, sets the game mode from the
			// chapter and loads that level.
			CalculateLevelToPlay(levelIndex);
			SelectChapter(chapterNum);
			LevelDataManager.instance.LoadNextLevel(levelNum);
		}
		if (PlayerPrefs.GetString("CurrentCar") == "Ambulance")
		{
			if (!GarageDriveManager.AllLevelsUnlocked)
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Amb" && !x.isLevelCompleted);
			}
			else
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Amb");
			}
			if (levelIndex >= 40 || levelIndex < 0)
			{
				if (!P31Prefs.getBool("IsChallengeUnlocked"))
				{
					ShowSpecialOpsUnlockPopup();
					return;
				}
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => !x.isLevelCompleted && x.levelMode == "SpecialOps");
				if (levelIndex == 59 || levelIndex < 0)
				{
					levelIndex = 5;
				}
			}
			CalculateLevelToPlay(levelIndex);
			SelectChapter(chapterNum);
			LevelDataManager.instance.LoadNextLevel(levelNum);
		}
		if (PlayerPrefs.GetString("CurrentCar") == "Dodge_Charger_Police")
		{
			if (!GarageDriveManager.AllLevelsUnlocked)
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Police" && !x.isLevelCompleted);
			}
			else
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Police");
			}
			if (levelIndex >= 40 || levelIndex < 0)
			{
				if (!P31Prefs.getBool("IsChallengeUnlocked"))
				{
					ShowSpecialOpsUnlockPopup();
					return;
				}
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => !x.isLevelCompleted && x.levelMode == "SpecialOps");
				if (levelIndex == 59 || levelIndex < 0)
				{
					levelIndex = 10;
				}
			}
			CalculateLevelToPlay(levelIndex);
			SelectChapter(chapterNum);
			LevelDataManager.instance.LoadNextLevel(levelNum);
		}
		if (PlayerPrefs.GetString("CurrentCar") == "GazTiger")
		{
			if (!GarageDriveManager.AllLevelsUnlocked)
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Swat" && !x.isLevelCompleted);
			}
			else
			{
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => x.carType == "Swat");
			}
			if (levelIndex >= 40 || levelIndex < 0)
			{
				if (!P31Prefs.getBool("IsChallengeUnlocked"))
				{
					ShowSpecialOpsUnlockPopup();
					return;
				}
				levelIndex = GarageDriveManager.instance.levels.FindIndex((GarageDriveManager.LevelData x) => !x.isLevelCompleted && x.levelMode == "SpecialOps");
				if (levelIndex == 59 || levelIndex < 0)
				{
					levelIndex = 15;
				}
			}
			CalculateLevelToPlay(levelIndex);
			SelectChapter(chapterNum);
			LevelDataManager.instance.LoadNextLevel(levelNum);
		}
	}

	/// <summary>
	/// Maps a vehicle type name to the carType text that LevelData entries use in DriveNow; unknown
	/// names give an empty string.
	/// </summary>
	private string GetCurrentCarType(string name)
	{
		if(name == "FIRE_TRUCK"){
			return "Fire";
		}else if(name == "AMBULANCE"){
			return "Amb";
		}else if(name == "POLICE_CAR"){
			return "Police";
		}else if(name == "SWAT"){
			return "Swat";
		}
		return string.Empty;
	}

	/// <summary>
	/// Twenty levels per chapter, both numbers one-based. Index 0 gives chapter 1 level 1, index 25
	/// gives chapter 2 level 6, and index 59 gives chapter 3 level 20.
	/// </summary>
	private void CalculateLevelToPlay(int levelIndex)
	{
		chapterNum = (levelIndex / 20) + 1;
		levelNum = (levelIndex % 20) + 1;
	}

	/// <summary>
	/// If no IsChallengeUnlocked key is saved, it shows either the unlock offer or the
	/// not-enough-coins pop-up, depending on the balance. If the key exists, whatever its value, it
	/// goes straight to Special Ops level select.
	/// </summary>
	public void ShowSpecialOpsUnlockPopup()
	{
		if (!P31Prefs.hasKey("IsChallengeUnlocked"))
		{
			if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.UnlockChallenges_Coins)
			{
				specialOpsUnlockNowPopup.SetActive(value: true);
				specialOpsCoinReqText.text = "UNLOCK THIS MODE WITH " + RALVENIXGameConstants.UnlockChallenges_Coins + " COINS.";
			}
			else
			{
				specialOpsNotEnoughCoinsPopup.SetActive(value: true);
				notEnoughCoinsText.text = "You only have " + ScoreManager.GetCoinBalance() + " coins.";
				notEnoughCoinsReqCoinsText.text = "UNLOCK THIS MODE WITH " + RALVENIXGameConstants.UnlockChallenges_Coins + " COINS.";
			}
		}
		else
		{
			GAHelper.LogEvent("Select Chapter 3", "Tapped");
			GAHelper.LogEvent("Select Chapter 3", "Last unlocked level", RALVENIXGameConstants.LastUnlockedLevel, 1L);
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			RALVENIXGameConstants.gameModePF = GameModePF.SPECIAL_OPS;
			SceneManager.LoadScene("LevelSelect_SpecialOps");
		}
	}

	/// <summary>
	/// Chapters 1, 2 and 3 set training, challenge and Special Ops mode; any other number keeps the
	/// current mode.
	/// </summary>
	private void SelectChapter(int chapter)
	{
		if (chapter == 1)
		{
			RALVENIXGameConstants.gameModePF = GameModePF.TRAINING;
		}
		else if (chapter == 2)
		{
			RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
		}
		else if (chapter == 3)
		{
			RALVENIXGameConstants.gameModePF = GameModePF.SPECIAL_OPS;
		}
	}

	/// <summary>
	/// Deducts the unlock price, saves IsChallengeUnlocked and opens Special Ops level select. The
	/// balance is not checked here; in this class, the unlock offer this answers is shown only when
	/// the balance covers the price.
	/// </summary>
	public void UnlockSpecialOps()
	{
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockChallenges_Coins);
		RALVENIXGameConstants.TotalCreditsUsed += RALVENIXGameConstants.UnlockChallenges_Coins;
		GAHelper.LogEvent("Total Credits Used ", "Coins", RALVENIXGameConstants.TotalCreditsUsed.ToString(), 1L);
		GAHelper.LogEvent("Unlock SO ", RALVENIXGameConstants.LastUnlockedLevel, RALVENIXGameConstants.UnlockChallenges_Coins.ToString(), 1L);
		P31Prefs.setBool("IsChallengeUnlocked", val: true);
		PlayerPrefs.Save();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
		specialOpsUnlockNowPopup.SetActive(value: false);
		RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
		RALVENIXGameConstants.gameModePF = GameModePF.SPECIAL_OPS;
		SceneManager.LoadScene("LevelSelect_SpecialOps");
	}
}
