/*
 * Runs a multi-car mode where one car from cars is drivable and the others stay active but parked
 * and very heavy. Start selects the first car and sets the maximum damage, pressing R selects the
 * next car, and each frame the UI receives the current index and the count. carchanging connects
 * the chosen car to GameManager and the main camera. When cam is already set, it also starts a
 * coroutine that re-enables camera updates after time seconds.
 */
using UnityEngine;
using System.Collections;

public class TimeTrail : MonoBehaviour {

	public GameObject[] cars;
	public CarCameras cam;

	float time=5;
	public int[] timers;
	public Tag tag;
	int timetoadd;
	int carCounter;
	GameObject carobj;

	void Start ()
	{
		carchanging(carCounter++);
		GameManager.gameManager.maxDamage=4;
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.R))
			carchanging(++carCounter);
		
		cam = Camera.main.GetComponent<CarCameras>();

		if(UIManager.ui != null)
		{
			UIManager.ui.UpdateMultiCarText(this.carCounter,this.cars.Length);
		}
	}

	public void carchanging(int carIndex)
	{
		carCounter = carIndex;
		for (int j=0; j<cars.Length; j++)
		{
			cars[j].SetActive(false);
			cars[j].GetComponent<Cars>().enabled=false;

			if(j==carIndex)
			{
				cars[j].SetActive(true);
				timetoadd = 0;

				cars[j].SetActive(true);
				cars[j].GetComponent<Rigidbody>().isKinematic = false;
				cars[j].GetComponent<VehicleControl>().enabled=true;
				cars[j].GetComponent<Cars>().enabled = true;
				cars[j].GetComponent<VehicleControl>().active = true;
				GameManager.gameManager.myCar = cars[j].GetComponent<VehicleControl>();
				GameManager.gameManager.myCarRigidbody = cars[j].GetComponent<Rigidbody>();
				cars[j].GetComponent<Rigidbody>().mass = 3000;
				cars[j].GetComponent<Cars>().enabled=true;
				cars[j].GetComponent<Cars>().currentCamPos=Cars.allCamPos.normal;
				
				GameConstants.camCounter=0;
				Camera.main.GetComponent<CarCameras>().RefreshVehicle();
				GameManager.gameManager.chagecarfortimetrial(cars[j]);
				
				Camera.main.GetComponent<CarCameras>().target = cars[j].transform;
				GameManager.gameManager.timer=0;

				// When cam is still unset, as it can be before Update first assigns it, only the
				// reference is stored and no delay coroutine runs.
				if(cam==null)
				{
					cam = Camera.main.GetComponent<CarCameras>();
				}
				else
				{
					cam.target = null;
					cam.target = cars[carIndex].transform;
					// Waits for the time field, 5 seconds, before clearing stopCameraUpdate.
					StartCoroutine ("startupdatingin");
				}
			}
			else
			{
				cars[j].SetActive(true);
				cars[j].GetComponent<Cars>().enabled=false;
				cars[j].GetComponent<Cars>().body.enabled=true;

				if(cars[j].GetComponent<Cars>().interior.GetComponent<Renderer>()!=null)
					cars[j].GetComponent<Cars>().interior.GetComponent<Renderer>().enabled=false;

				cars[j].GetComponent<VehicleControl>().active = false;
				// The very large mass keeps unselected cars from being pushed around while they
				// stay non-kinematic.
				cars[j].GetComponent<Rigidbody>().mass=3000000;
				cars[j].GetComponent<Rigidbody>().isKinematic=false;
				cars[j].GetComponent<VehicleControl>().enabled=true;
			}
		}
		
		GameConstants.camCounter=0;

		Camera.main.GetComponent<CarCameras>().yawAngle =0f;
		Camera.main.GetComponent<CarCameras>().RefreshVehicle();
	}

	IEnumerator carDisapear()
	{
		yield return new WaitForSeconds (2);
		carobj.SetActive (false);
	
		StopCoroutine ("carDisapear");
	}
	
	IEnumerator startupdatingin()
	{
		Debug.Log("in the coroutine");
		yield return new WaitForSeconds(time);
		cam.stopCameraUpdate=false;
		StopCoroutine ("startupdatingin");
	}
}
