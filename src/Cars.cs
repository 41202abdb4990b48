/*
 * Per-vehicle component that turns saved progress into the car's setup and handles in-car
 * presentation. Awake sets upgrade prices for four named cars, then copies the stats of the saved
 * upgrade level into VehicleControl and health. Start restores the saved paint and the custom
 * colour of material slot 4, and creates the honk and blinker audio sources. Each frame, Update
 * moves the main camera for the chosen view and turns the speed and rev needles. Progress is kept
 * in PlayerPrefs under keys prefixed with carName, so cars that share a name share their saved
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class Cars : MonoBehaviour 
{
	/// <summary>
	/// Chosen view. ChangeCamera reads it every frame, so assigning it is enough to switch views.
	/// </summary>
	public enum allCamPos
	{
		interior,
		bonet,
		normal,
	}

	public float			speedMultiplier						= 2.0f;
	public bool				unlockedByDefualt					= true;


	public string			carName							= "";
	public int				carUnlockCost					= 0;
	public int				health							= 100;

	
	/// <summary> Vehicle Colour attributes. </summary>
	public Renderer			body;
	public Material[]		myMaterials,myDecalMaterials;
	/// <summary>
	/// myMaterialNumInOrder is the body renderer slot that paint replaces, and myDecalMaterialNum
	/// is the slot for decals. SwitchColor indexes myMaterials and myDecalMaterials by the same
	/// colour index, so both arrays need an entry for every colour used.
	/// </summary>
	public int 				myMaterialNumInOrder = 2, myDecalMaterialNum = 0;

	//// <summary> Vehicle Door attributes. </summary>
	public Renderer 		leftDoor,rightDoor;
	public int				leftDoorMaterilNum,rightDoorMaterialNum;

	public GameObject			character;
	public Transform 		interiorPoint;
	public Transform 		interiorPoint2;							// Newly added for having secong interiorPoint

	[HideInInspector]public bool 			overrideCam = false;
	[HideInInspector]public bool 			overrideCam2 = false;	// Newly added for having secong interiorPoint

	
	/// <summary> Speedometer & tacometer needle attributes </summary>
	public Transform		speedometer					= null;
	public Transform		tacometer					= null;

	private VehicleControl myCar;

	public allCamPos currentCamPos = allCamPos.normal;


	/// <summary> Array of vehicle upgrade attributes </summary>
	public CarUpdates[] 	upgradeValues;

	/// <summary> Vehicle type attributes </summary>
	public RALVENIXGameConstants.AllVehicleTypes thisVehicle;

	public AudioSource sirenAudio;
	CarCameras cam;
	public Transform steeringWheel;
	[HideInInspector]public Steering tempSteering;
	public float camFOV = 40;
	AudioSource honk;
	private AudioSource blinkerAudio;

	/// <summary>
	/// Main camera field of view, captured in Start. The normal and bonnet views restore it after
	/// the interior view has applied camFOV.
	/// </summary>
	float originalFov = 0;

	public GameObject interior;

	//// <summary> Get&Set current vehicle color No. </summary>
	public int currentColor
	{
		// Saved under carName + "Color Number" with a default of 0. Setting it writes and saves
		// immediately.
		get
		{return PlayerPrefs.GetInt(carName + "Color Number",0);}
		set
		{PlayerPrefs.SetInt(carName + "Color Number",value);
			PlayerPrefs.Save();}
	}

	
	//// <summary> Get&Set current vehicle upgrade level. </summary>
	public int currentLevel
	{
		// Upgrade level, which is 0 when never saved. UpgradeCar caps it at 2, and Awake uses it
		// as an index into upgradeValues.
		get
		{return P31Prefs.getInt(carName + "Level",0);}
		set
		{P31Prefs.setInt(carName + "Level",value);
			PlayerPrefs.Save();}
	}

	//// <summary> Get&Set if the car is already unlocked </summary>
	public bool isCarUnlocked
	{
		get
		{ if (carUnlockCost == 0 )
			{
				return true;
			}
			return PlayerPrefs.GetInt(carName + "unlocked") == 1;}
		set
		{PlayerPrefs.SetInt(carName + "unlocked",value?1:0);
			PlayerPrefs.Save();}
	}

	//// <summary> CHECK if the Color 2 of the Vehicle is Unlocked </summary>
	public bool isColor2Unlocked
	{
		get
		{return PlayerPrefs.GetInt(carName + "Color2 unlocked") == 1;}
		set
		{PlayerPrefs.SetInt(carName + "Color2 unlocked",value?1:0);
			PlayerPrefs.Save();}
	}

	//// <summary> CHECK if the Color 3 of the Vehicle is Unlocked </summary>
	public bool isColor3Unlocked
	{
		get
		{return PlayerPrefs.GetInt(carName + "Color3 unlocked") == 1;}
		set
		{PlayerPrefs.SetInt(carName + "Color3 unlocked",value?1:0);
			PlayerPrefs.Save();}
	}

	//// <summary> CHECK if the Color 4 of the Vehicle is Unlocked </summary>
	public bool isColor4Unlocked
	{
		get
		{return PlayerPrefs.GetInt(carName + "Color4 unlocked") == 1;}
		set
		{PlayerPrefs.SetInt(carName + "Color4 unlocked",value?1:0);
			PlayerPrefs.Save();}
	}

	void Awake()
	{
		if (GameManager.gameManager != null) 
		{
			if(sirenAudio != null)sirenAudio.enabled = true;
		}

		// For these four names, the prices of levels 1 and 2 are overwritten, so their
		// upgradeValues arrays need at least three entries. Other cars keep the prices set on the
		// component.
		if (carName == "Ambulance") 
		{
			upgradeValues[1].upgradeCoins = RALVENIXGameConstants.Ambulance_upgrade_1;
			upgradeValues[2].upgradeCoins = RALVENIXGameConstants.Ambulance_upgrade_2;
		}
		else if (carName == "Dodge_Charger_Police") 
		{
			upgradeValues[1].upgradeCoins = RALVENIXGameConstants.Dodge_Charger_Police_upgrade_1;
			upgradeValues[2].upgradeCoins = RALVENIXGameConstants.Dodge_Charger_Police_upgrade_2;
		}
		else if (carName == "firetruck") 
		{
			upgradeValues[1].upgradeCoins = RALVENIXGameConstants.firetruck_upgrade_1;
			upgradeValues[2].upgradeCoins = RALVENIXGameConstants.firetruck_upgrade_2;
		}
		else if (carName == "GazTiger") 
		{
			upgradeValues[1].upgradeCoins = RALVENIXGameConstants.GazTiger_upgrade_1;
			upgradeValues[2].upgradeCoins = RALVENIXGameConstants.GazTiger_upgrade_2;
		}

		myCar = GetComponent<VehicleControl>();
		
		// A level past the end of the table leaves VehicleControl and health unchanged. Example:
		// at level 1, upgradeValues[1].topSpeed goes into speedMultiplier, braking into
		// brakePower, handling into maxSteerAngle and durability into health.
		if (currentLevel < upgradeValues.Length)
		{
			// Area to send revised values to vehicle control.
			myCar.speedMultiplier = upgradeValues[currentLevel].topSpeed;
			myCar.carSetting.brakePower = upgradeValues[currentLevel].braking;
			myCar.carSetting.maxSteerAngle = upgradeValues[currentLevel].handling;
			health = upgradeValues[currentLevel].durability;
		}
		// Refreshes the garage sliders if a garage is in the scene, after the stats above have
		// been applied.
		if(FindObjectOfType<BaseGarage>() != null )
		FindObjectOfType<BaseGarage>().UpdateUpgradeSliders();
	}

	void Start()
	{
		// Persists the unlocked flag, so isCarUnlocked returns true later even for cars that have
		// a cost.
		if (unlockedByDefualt) 
		{
			isCarUnlocked = true;
		}

		// Zeroes only the local x of the second camera point, centring it sideways while keeping
		// its height and depth.
		if(interiorPoint2 != null)
	    interiorPoint2.localPosition = new Vector3(0, interiorPoint2.localPosition.y, interiorPoint2.localPosition.z);

		// Get color which is saved
		currentColor = PlayerPrefs.GetInt ("CurrentColorOf_" + carName);
		Color current;
		current = new Color ();
		print(PlayerPrefs.GetFloat ("ColorCodeOf5thMat_red_" + carName) + " " + PlayerPrefs.GetFloat ("ColorCodeOf5thMat_green_" + carName) + " " + PlayerPrefs.GetFloat ("ColorCodeOf5thMat_blue_" + carName));
		// Slot 4 of myMaterials gets a colour built from three saved floats, with alpha left at 0.
		// Missing keys read as 0, so an unsaved car gets black there, and myMaterials needs at
		// least five entries.
		current.r = PlayerPrefs.GetFloat ("ColorCodeOf5thMat_red_" + carName);
		current.g = PlayerPrefs.GetFloat ("ColorCodeOf5thMat_green_" + carName);
		current.b = PlayerPrefs.GetFloat ("ColorCodeOf5thMat_blue_" + carName);
		myMaterials[4].color = current;
		// Applies the restored index to the body and doors, which also writes it back through
		// currentColor.
		SwitchColor(currentColor);
		if(interior != null)
		interior.SetActive(false);

		cam = Camera.main.GetComponent<CarCameras>();
		tempSteering = FindObjectOfType<Steering>();
		originalFov = Camera.main.fieldOfView;
		// Audio sources are added only when a GameManager exists. Honk, StartBlinker and
		// PlayBlinkerAudio use these sources.
		if (GameManager.gameManager != null) 
		{
			honk = gameObject.AddComponent<AudioSource>();
			honk.playOnAwake = false;
			honk.clip = AudioManager.aud.honkAudio;
			
			blinkerAudio = gameObject.AddComponent<AudioSource>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Steering may appear after Start, so it is looked up again each frame until it is found.
		if (tempSteering == null)
		{
			tempSteering = FindObjectOfType<Steering>();
		}

		ChangeCamera();
		UpdateGuages();
	}

	/// <summary> Update Guages On Screen.. </summary>
	public void UpdateGuages()
	{
		if (UIManager.ui != null) 
		{

			// The needle turns 220 degrees per 80 units of speed, clamped to the range 0 to -220.
			// Speed 40 gives -110, and 80 or more gives -220.
			if (speedometer != null)
				speedometer.localEulerAngles = new Vector3( speedometer.localEulerAngles.x,0, Mathf.Clamp(((-myCar.speed*220)/80f), -220f, 0) );
			
			
			if (UIManager.ui.engineStarted && tacometer != null)
			{
				// With the engine running, the needle turns 220 degrees per 2000 RPM, clamped to
				// the range -10 to -220. So 1000 RPM gives -110 and 0 RPM gives -10. With the
				// engine off, the needle sits at 0.
				tacometer.localEulerAngles = new Vector3( tacometer.localEulerAngles.x,0, Mathf.Clamp(((-myCar.motorRPM*220)/2000f), -220f, -10f) );
			}
			else if (tacometer != null)
			{
				tacometer.localEulerAngles = new Vector3(tacometer.localEulerAngles.x,0,0);
			}
		}
	}

	public void UpgradeCar()
	{
		// Levels stop at 2, matching the three upgrade entries that Awake indexes.
		if (currentLevel < 2) {
			currentLevel++;
		}
	}
	
	/// <summary> Changes the camera. </summary>
	public void ChangeCamera()
	{
		if (GameManager.gameManager != null && myCar.enabled)
		{
			
			// Only the car the GameManager currently drives moves the camera, so other Cars in the
			// scene leave it alone.
			if (GameManager.gameManager.myCar != myCar)
				return;
			if (currentCamPos == allCamPos.interior)
			{
				{
					if(interiorPoint != null)
					{
						// Override Cameras
						if(interior != null)
						interior.SetActive(true);

						// Parents the camera to the interior point so it follows the car. The
						// body, driver and blinker group are hidden, and a 0.01 near plane keeps
						// close cockpit geometry visible.
						Camera.main.transform.parent = interiorPoint;
						Camera.main.transform.position = interiorPoint.position;
						Camera.main.transform.rotation = interiorPoint.rotation;
						cam.overrideCam = true;
						Camera.main.nearClipPlane = 0.01f;
						// Rotates the wheel around its local z by the steering input times the
						// maximum steering angle, negated.
						if (steeringWheel != null && tempSteering != null)
							steeringWheel.localEulerAngles = new Vector3 (steeringWheel.localEulerAngles.x, steeringWheel.localEulerAngles.y, -tempSteering.GetAngle () * tempSteering.maximumSteeringAngle);


						Camera.main.fieldOfView = camFOV;
						body.enabled = false;

						if (myCar.leftBlinker.Length > 0) {
							myCar.leftBlinker [0].transform.parent.gameObject.SetActive (false);
						}

						if(character != null)
						{
							character.SetActive(false);
						}
					}
				}
			}
			else if (currentCamPos == allCamPos.bonet)
			{
				if (interiorPoint2 != null)
				{
					// The bonnet view keeps the body, character and blinkers visible and restores
					// the original FOV.
					Camera.main.transform.parent = interiorPoint2;
					Camera.main.transform.position = interiorPoint2.position;
					Camera.main.transform.rotation = interiorPoint2.rotation;
					cam.overrideCam = true;
					Camera.main.nearClipPlane = 1.0f;
					Camera.main.fieldOfView = originalFov;
					body.enabled = true;

					if (character != null)
						character.SetActive (true);
					if(interior != null)
						interior.SetActive(false);

					if (myCar.leftBlinker.Length > 0 && myCar != null) {
						myCar.leftBlinker [0].transform.parent.gameObject.SetActive (true);
					}
				}
			}
			else
			{
				// The normal view returns the camera to the car's parent and clears the override
				// flag on CarCameras.
				Camera.main.transform.parent = transform.parent;
				cam.overrideCam = false;
				Camera.main.nearClipPlane = 1.0f;
				Camera.main.fieldOfView = originalFov;
				body.enabled = true;

				if (character != null)
					character.SetActive (true);
				if(interior != null)
					interior.SetActive(false);

				if (myCar.leftBlinker.Length > 0 && myCar != null) {
					myCar.leftBlinker [0].transform.parent.gameObject.SetActive (true);
				}
			}
		}
	}


	public void Honk()
	{
		honk.clip = AudioManager.aud.honkAudio;
		honk.PlayOneShot(AudioManager.aud.honkAudio);
	}

	public void StartBlinker()
	{
		blinkerAudio.clip = AudioManager.aud.blipAudio;
		// Plays the blip every 0.5 s after a 0.5 s delay until StopBlinker is called. A second
		// call before stopping schedules another repeat, and CancelInvoke removes all of them.
		InvokeRepeating("PlayBlinkerAudio", 0.5f, 0.5f);
	}

	public void StopBlinker()
	{
		CancelInvoke("PlayBlinkerAudio");
	}

	void PlayBlinkerAudio()
	{
		blinkerAudio.PlayOneShot(AudioManager.aud.blipAudio);
	}
	
	public void SwitchColor(int colorIndex)
	{
		// Renderer.materials returns a copy, so the slot is changed in that array and the whole
		// array is assigned back.
		Material[] allMaterials =  body.GetComponent<Renderer>().materials;
		allMaterials[myMaterialNumInOrder] = myMaterials[colorIndex];
		if(myDecalMaterials.Length > 0)
		{
			allMaterials[myDecalMaterialNum] = myDecalMaterials[colorIndex];
		}

		body.GetComponent<Renderer>().materials = allMaterials;
		currentColor = colorIndex;

		// Doors, when set, receive the same paint material in their own slot.
		if(leftDoor != null)
		{
			print(colorIndex);
			Material[] leftDoorMaterials = leftDoor.GetComponent<Renderer>().materials;
			leftDoorMaterials[leftDoorMaterilNum] = myMaterials[colorIndex];
			leftDoor.GetComponent<Renderer>().materials = leftDoorMaterials;
		}
		if(rightDoor != null)
		{
			Material[] rightDoorMaterials = rightDoor.GetComponent<Renderer>().materials;
			rightDoorMaterials[rightDoorMaterialNum] = myMaterials[colorIndex]; 
			rightDoor.GetComponent<Renderer>().materials = rightDoorMaterials;
		}
		
	}
}

[System.Serializable]
public class Pallete
{
	public Texture myColor;
}

/// <summary>
/// Stats for one upgrade level. Awake copies durability, topSpeed, braking and handling into the
/// car, and upgradeCoins holds that level's price.
/// </summary>
[System.Serializable]
public class CarUpdates
{
	public int durability;
	public int durabilityBar;
	public float durabilityScale;
	public float topSpeed;
	public int topSpeedBar;
	public float topSpeedScale;
	public int braking;
	public int handling;
	public int handlingBar;
	public float handlingScale;
	public int upgradeCoins;
}
