/*
 * Points a compass object at the current parking target, and uses that spot's checkpoint instead
 * whenever one is set. The compass turns smoothly about the vertical axis only, because pitch and
 * roll are zeroed after the slerp. Each frame it also measures the distance from the car to the
 * spot, which raises the look point on the next frame, and it blanks the UI distance text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Compass : MonoBehaviour 
{
	public Transform target;
	Vector3 t;

	public CarCameras cam;
	public Text distance;

	float _distance;

	void Start () 
	{
		this.transform.localPosition = new Vector3(0,0.47f,1.885f);
		this.transform.localScale=Vector3.one*1.5f;
	}

	void Update () 
	{
		Transform spot =GameManager.gameManager.currentParkingspot.transform;

		if (GameManager.gameManager.currentParkingspot.GetComponent<MainParker>().myCheckPoint!= null)
		{
			spot = GameManager.gameManager.currentParkingspot.GetComponent<MainParker>().myCheckPoint.transform;
		}

		// This uses the previous frame's distance, so a spot 50 units away lifts the look point by
		// 5.
		Vector3 targetPos = new Vector3(spot.position.x, spot.position.y + _distance/10, spot.position.z);
		transform.LookAt (targetPos);

		Vector3 targetDir = spot.position;
		targetDir.y = this.transform.position.y; 
		Quaternion targetRotation = Quaternion.LookRotation(targetDir - this.transform.position); 
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 5 * Time.deltaTime); 
		transform.localEulerAngles = new Vector3(0,transform.localEulerAngles.y,0);

		if(distance!=null)
		{
			_distance = Vector3.Distance(GameManager.gameManager.myCar.transform.position, GameManager.gameManager.currentParkingspot.transform.position);

			if(UIManager.ui != null && UIManager.ui.distanceText != null)
			{
					UIManager.ui.distanceText.text = string.Empty;
			}
		}
	}
}
