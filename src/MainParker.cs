/*
 * Decides when the player's car counts as parked in this spot or has reached this checkpoint, and
 * reports it to the GameManager. fullParked is a polling coroutine: each pass reads the public
 * checks count and the car's yaw, acts, then starts a fresh copy after 0.1 s. Polling therefore
 * ends once a pass finds checks no longer at its required count. In the parking branches noVelo is
 * a one-shot latch: a successful park clears it, so Parked fires once until outside code resets
 * it.
 */
using UnityEngine;
using System.Collections;

public class MainParker : MonoBehaviour
{
    private int checkpoints;
    public int checks;
	public int cargoChecks;
    public bool noVelo;
    public int myParkingNumber;
    public string notificationText;
    private GameManager gm;
    public bool CheckDirection;
    public bool checkDirection2;
    public bool checkDirection3;
    public int minAngle;
    public int maxAngle;
    public int notificationTimer=5;
    public GameObject cameraBtn;
	public bool _checkpoint;
	public GameObject myCheckPoint;
	public bool isEndSpot;
	public bool showReversePointer;
	public GameObject tickMark,reversePoint;
	public GameObject refrence_for_compass;

    void Start()
    {
        if (GameObject.Find("Game Manager"))
        {
            gm = GameObject.Find("Game Manager").GetComponent<GameManager>();
        }
        else
        {
            Debug.LogError("Main Parker cannot find the Game Manager.");
        }
    }

	void ShowRevMark()
	{
		if (showReversePointer)
		{
			if(reversePoint!=null)
			{
			}
		}
	}

	void Awake()
	{
		// An inspector-assigned camera button marks this spot as one that switches the camera
		// after parking.
		if (cameraBtn != null)
		{
			hadBlinkAnimation = true;
		}
		if (transform.FindChild("CheckPoint") != null) {
			myCheckPoint = transform.FindChild("CheckPoint").gameObject;
		}
		if (_checkpoint && myCheckPoint != null && myCheckPoint.GetComponent<Animator> () != null) {
			myCheckPoint.GetComponent<Animator> ().enabled = false;
		}
	}
   public IEnumerator fullParked()
	{
		float carYaw = 0f;
		if (GameManager.gameManager.myCarRigidbody != null)
		{
			carYaw = GameManager.gameManager.myCarRigidbody.gameObject.transform.eulerAngles.y;
		}
        if (CheckDirection)
        {
		// eulerAngles.y lies in [0, 360), and && binds tighter than ||, so this accepts either end
		// of a window that wraps through 0. With minAngle 300 and maxAngle 60, yaw 30 and yaw 330
		// pass while 180 fails.
		if (carYaw>0 && carYaw < maxAngle  ||  carYaw<360 && carYaw > minAngle  )
		{
                if (checks == 4)
                {
                    if (noVelo)
                    {
                        gm.notificationTime = notificationTimer;
                        gm.Parked(myParkingNumber, notificationText,false);
                        UIManager.ui.instructorFace.sprite = UIManager.ui.happyFace;
                        noVelo = false;
                    }
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(fullParked());
                }
            }
            else
            {
                // On a wrong heading noVelo stays set, so the warning is shown again on every 0.1
                // s pass until the car turns or checks changes.
                if (checks == 4)
                {
                    if (noVelo)
                    {
                        gm.notificationTime = notificationTimer;
                        UIManager.ui.ShowNotificationPanel("HEY! YOU NEED TO PARK IN REVERSE ONLY.",true);
                    }
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(fullParked());
                }
            }
        }
        else if (checkDirection2)
        {
            // Accepts only a heading within 30 degrees of 180, facing the opposite way from yaw 0.
            if (carYaw > 150 && carYaw < 210)
            {
                if (checks == 4)
                {
                    if (noVelo)
                    {
                        gm.notificationTime = notificationTimer;
                        gm.Parked(myParkingNumber, notificationText,false);
                        UIManager.ui.instructorFace.sprite = UIManager.ui.happyFace;
                        noVelo = false;
                    }
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(fullParked());
                }
            }
            else
            {
                if (checks == 4)
                {
                    if (noVelo)
                    {
                        gm.notificationTime = notificationTimer;
                        UIManager.ui.ShowNotificationPanel("HEY! YOU NEED TO PARK IN REVERSE ONLY.", true);
                    }
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(fullParked());
                }
            }
        }
        else if (checkDirection3)
        {
            // A wider window: any yaw strictly between 100 and 280 degrees.
            if (carYaw > 100 && carYaw < 280)
            {
                if (checks == 4)
                {
                    if (noVelo)
                    {
                        gm.notificationTime = notificationTimer;
                        gm.Parked(myParkingNumber, notificationText,false);
                        UIManager.ui.instructorFace.sprite = UIManager.ui.happyFace;
                        noVelo = false;
                    }
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(fullParked());
                }
            }
            else
            {
                if (checks == 4)
                {
                    if (noVelo)
                    {
                        gm.notificationTime = notificationTimer;
                        UIManager.ui.ShowNotificationPanel("HEY! YOU NEED TO PARK IN REVERSE ONLY.", true);
                    }
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(fullParked());
                }
            }
        }                                                                                                                                          //normal parking ecnes here
        else if (checks == 4 && !_checkpoint)
        {
                // Reached when no direction flag is set, checks is 4 and the spot is not a
                // checkpoint; parking is then reported without a heading test.
                if (noVelo)
                {
                    gm.notificationTime = notificationTimer;
                    gm.Parked(myParkingNumber, notificationText,false);
                    UIManager.ui.instructorFace.sprite = UIManager.ui.happyFace;
                    if (cameraBtn != null)
                    {
                        print("forced back cam from here");
                        // The message matches CamAutoStop's public method, which plays the
                        // Animator's Empty state five seconds later.
                        cameraBtn.SendMessage("StartIenumeratoe");
                    }
                    noVelo = false;
            }
                yield return new WaitForSeconds(0.1f);
            StartCoroutine(fullParked());
			// Runs on every pass, but changedCam lets it switch to NormalCam at most once, and
			// only while the camera's yaw is 0.
			if (hadBlinkAnimation && Camera.main.GetComponent<CarCameras>().yawAngle == 0 && !changedCam )
			{
				Camera.main.GetComponent<CarCameras>().NormalCam ();	
				changedCam = true;
			}
            }                                                       //this section is for check points
		else if (_checkpoint && checks == 1)                                                                              
		{
			// Checkpoints need only one check. An end spot reports a park once the car moves
			// slower than 0.4 units per second and keeps polling until then.
			if (isEndSpot)
			{
				if (gm.myCarRigidbody.velocity.magnitude < 0.4f)
				{
					Debug.Log ("touch down");
				//parked here
				gm.notificationTime = notificationTimer;
					gm.Parked (myParkingNumber, notificationText,true);
				}
				yield return new WaitForSeconds (0.1f);
				StartCoroutine (fullParked ());
			}
			else if (!isEndSpot)
			{
				//hit checkpoint
				if (tickMark != null)
				{
					tickMark.SetActive (true);
					tickMark.SendMessage ("showTickMark");
				}
				if (cameraBtn != null)
				{
					print("forced back cam from here");
					if (hadBlinkAnimation && Camera.main.GetComponent<CarCameras>().yawAngle == 0 && !changedCam )
					{
						Camera.main.GetComponent<CarCameras>().NormalCam ();	
						changedCam = true;
					}
					cameraBtn.SendMessage("StartIenumeratoe");
				}
				// A passed checkpoint is reported with the checkpoint flag, and the coroutine ends
				// without rescheduling, so one call gives one report.
				gm.notificationTime = notificationTimer;
				gm.Parked (myParkingNumber, notificationText,true);
				yield return null;
		   }
		}
    }


  IEnumerator stopanim()
    {
        yield return new WaitForSeconds(5);
    }

    public void AIwin()
    {
        // Marks the game lost only while the level is still running; after levelEnd nothing
        // changes.
        if (!GameManager.levelEnd)
        {
            gm.currentGameState = GameManager.AllGameStates.GAMELOSE;
            return;
        }
    }

    void Update()
	{
		if (target == null)
		{
			// Looks up the vehicle's transform every frame until one is found, then keeps it.
			target = FindObjectOfType<VehicleControl> ().transform;
		}
		if (_checkpoint)
		{
			// Turns the marker about the vertical axis to face the camera; copying this object's
			// height into the target removes any tilt. Slerp clamps its factor to 1, and 500 ×
			// deltaTime exceeds 1 below 500 frames per second, so the turn is immediate.
			Vector3 _targetdir=Camera.main.transform.position;
			_targetdir.y = transform.position.y;
			Quaternion _lookrot = Quaternion.LookRotation(_targetdir - transform.position);
			myCheckPoint.transform.rotation = Quaternion.Slerp(transform.rotation, _lookrot, 500* Time.deltaTime);
		}
        // When blinking is wanted but no button was assigned, the button is taken from UIManager's
        // camButton2 once UIManager exists.
        if (hadBlinkAnimation && cameraBtn == null && UIManager.ui != null)
        {
            cameraBtn = UIManager.ui.camButton2.gameObject;
        }
    }

    public bool hadBlinkAnimation;
	bool changedCam;
	
	Transform target;
    public void checkCargoCount()
    {
    }
}
