/*
 * Handles car collisions and trigger zones. Zones tagged slow or DownCam change the speed
 * multiplier and the camera. A pedestrian sets the damage counter to 0 and moves the car back to
 * the current parking spot. Solid hits decrease the counter through ApplyDamage, gated by two
 * timers. These hits also show warnings and set the lose state when the counter reaches zero.
 */
using UnityEngine;
using Prime31;

public class CustomPlayerController : MonoBehaviour
{
	bool blinked;

	Rigidbody myRigidbody;
	[HideInInspector]public bool noDamage = true;
	string msg1,msg2;
	VehicleControl myVehicle;
	/// <summary>
	/// Two gates: canTakeDamage reopens after 0.7 s, and readyToCollide reopens 1 s after a hit has
	/// been counted.
	/// </summary>
	bool readyToCollide = true;
	string[] texts = {("Careful! You’ll ruin the car."),
		("Ouch! We could’ve gotten hurt."
		)
	};

	bool canTakeDamage = true;

	// Use this for initialization
	void Start ()
	{
		myVehicle = GetComponent<VehicleControl> ();
		// Messages are chosen only when a GameManager exists. Random.Range with int arguments
		// excludes the upper bound, so msg1 is either entry of texts.
		if(GameManager.gameManager != null)
		{
			if(GameManager.gameManager.CompanionSelect.justin)
			{
				msg1 = "BE CAREFUL. THAT CAUSES DAMAGE TO THE CAR.";
				msg2 = "UH! ONE MORE CRASH AND WE'LL HAVE TO START OVER.";
			}
			else
			{
				msg1 = texts[Random.Range(0,texts.Length)];
				msg2 = "Gosh! Another hit and you’ll have to start over.";
			}
		}
	}
	//------------------------------

	// Update is called once per frame
	void Update ()
	{
		// Pressing O moves the car to the position of the current parking slot.
		if (Input.GetKeyDown (KeyCode.O))
		{
			transform.position = GameManager.gameManager.allParkings[GameManager.gameManager.currentParkingNumber].transform.position;
		}
	}

	//------------------------------
	void OnTriggerEnter(Collider other)
	{
		// Exiting a slow zone sets the multiplier to 1, not to its earlier value.
		if (other.gameObject.tag == "slow") 
		{	myVehicle.speedMultiplier = .45f;
		}
		if (other.gameObject.tag == "DownCam") 
		{
			Camera.main.GetComponent<CarCameras>().moveCamDown = true;
			
		}
		// In scene 0, or while "First Time" is 1, only the slow and DownCam handling above runs.
		if (Application.loadedLevel == 0) {
			return;
		}
		if (PlayerPrefs.GetInt ("First Time") == 1) 
		{
			return;
		}

		if (UIManager.ui.brakeButton != null)
			UIManager.ui.brakeButton.gameObject.SetActive (true);
		blinked = true;

		if (other.gameObject.tag == "Pedestrian")
		{
			GameManager.gameManager.currentDamage = 0;
			other.gameObject.SetActive(false);

			RALVENIXGameConstants.gameOverByPedestrian = true;

			// At parking number 0, the car is not moved.
			if (GameManager.gameManager.currentParkingNumber > 0)
			{
				transform.position = GameManager.gameManager.allParkings[GameManager.gameManager.currentParkingNumber].transform.position;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				transform.eulerAngles = GameManager.gameManager.allParkings[GameManager.gameManager.currentParkingNumber].transform.eulerAngles;
			}
			
		}
	}
	//------------------------------
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "slow") 
		{
			myVehicle.speedMultiplier = 1;
		}
		if (other.gameObject.tag == "DownCam") 
		{
			Camera.main.GetComponent<CarCameras>().moveCamDown = false;
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Street contacts, a combo purchase and free mode all skip damage entirely.
		if (other.collider.tag == "Street")
			return;

		if (GameConstants.ComboPurchased)
			return;
		
		if (GameManager.gameManager != null && GameManager.gameManager.isFreeMode)
			return;

		if (GameManager.gameManager != null)
		{
			GameManager.gameManager.ignoredRule = false;
		}

		if (canTakeDamage) 
		{
			canTakeDamage = false;
			// The cooldown starts before readyToCollide is checked, so even an ignored hit closes
			// the gate for 0.7 s.
			Invoke ("CanTakeDamage", 0.7f);

			if (readyToCollide)
			{
				if (GameManager.gameManager == null)
					return;

				// The counter drops before the pedestrian check. A pedestrian hit then forces the
				// counter to 0.
				ApplyDamage ();
				Profile.Crashes++;
				GameConstants.citydamage++;

				GameManager.gameManager.notificationTime = 3;
				noDamage = true;

				if (other.gameObject.tag == "Pedestrian") {
					GameManager.gameManager.currentDamage = 0;
					other.gameObject.SetActive (false);

					RALVENIXGameConstants.gameOverByPedestrian = true;

					if (GameManager.gameManager.currentParkingNumber > 0) {
						transform.position = GameManager.gameManager.allParkings [GameManager.gameManager.currentParkingNumber].transform.position;
						GetComponent<Rigidbody> ().velocity = Vector3.zero;
						GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
						transform.eulerAngles = GameManager.gameManager.allParkings [GameManager.gameManager.currentParkingNumber].transform.eulerAngles;
					}
			
				}
				// Warnings appear only while "Level5" is below 1. At a counter of 2, msg1 is
				// shown, and at 1, msg2. The first check also shows msg1 at 3, or on any hit while
				// maxDamage is 4.
				if (PlayerPrefs.GetInt ("Level5", 0) < 1) 
				{
					if (GameManager.gameManager.currentDamage == 3 ||
						GameManager.gameManager.maxDamage == 4
						)
					if (UIManager.ui != null)
						{
							UIManager.ui.ShowNotificationPanel (msg1,false);
						}

					if (GameManager.gameManager.currentDamage == 2) 
					{

						if (UIManager.ui != null) 
						{
							UIManager.ui.ShowNotificationPanel (msg1,false);
						}
			
					} 
					else if (GameManager.gameManager.currentDamage == 1)
					if (UIManager.ui != null) 
						{
							UIManager.ui.ShowNotificationPanel (msg2,false);
						}
				}
				UIManager.ui.UpdateDamage ();
		
				GameManager.gameManager.ignoredRule = false;
				// A counter of 0 or less ends the game unless revive is on.
				if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
				{
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					print("death from here");
				} 

				readyToCollide = false;
				Invoke ("Collide", 1);

				if (other.gameObject.tag == "ai") 
				{
					GameManager.gameManager.gotHitwithAi = true;
				}
			}	
		}
	}
	//------------------------------


	void CanTakeDamage()
	{
		canTakeDamage = true;
	}

	void Collide()
	{
		readyToCollide = true;
	}
    //------------------------------

    public static void ApplyDamage() //No damage in tutorial to first level
    {
		Debug.Log("Active scene " + GameManager.gameManager.thisLevelNumber);

		// Training mode on levels 1 and 2 leaves the counter unchanged.
		if (RALVENIXGameConstants.gameModePF == GameModePF.TRAINING && (GameManager.gameManager.thisLevelNumber == 1 || GameManager.gameManager.thisLevelNumber == 2))
			return;

		GameManager.gameManager.currentDamage--;
    }
  }
