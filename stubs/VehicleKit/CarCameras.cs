// Stand-in for the vehicle kit's follow camera (CarCameras), written from how src/ calls it. Each
// LateUpdate it sets its transform distance behind and height above the target (half the height with
// moveCamDown), turned by yawAngle and by 180 degrees for the rear view (isBackCam), looking at the
// target tilted by pitchAngle. It holds still while stopCameraUpdate or overrideCam (interior view) is
// set. RefreshVehicle, and LateUpdate while there is no target, take the controlled car (the
// VehicleControl with active set, else the first found) as target; NormalCam goes back to the default
// view and StartCam does both.
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public Transform target;
	public float distance = 13.33f;
	public float height = 6.5f;
	public float pitchAngle = -4.93f;
	public float yawAngle;
	public bool isBackCam;
	public bool moveCamDown;
	public bool overrideCam;
	public bool stopCameraUpdate;

	public void StartCam()
	{
		RefreshVehicle();
		NormalCam();
	}

	public void NormalCam()
	{
		yawAngle = 0f;
		isBackCam = false;
	}

	public void RefreshVehicle()
	{
		VehicleControl found = null;
		foreach (VehicleControl car in FindObjectsOfType<VehicleControl>())
			if (found == null || (car.active && !found.active))
				found = car;
		if (found != null)
			target = found.transform;
	}

	void LateUpdate()
	{
		if (target == null)
			RefreshVehicle();
		if (target == null || stopCameraUpdate || overrideCam)
			return;
		Quaternion turn = Quaternion.Euler(0f, target.eulerAngles.y + yawAngle + (isBackCam ? 180f : 0f), 0f);
		transform.position = target.position + turn * new Vector3(0f, moveCamDown ? height * 0.5f : height, -distance);
		transform.rotation = Quaternion.LookRotation(target.position - transform.position) * Quaternion.Euler(pitchAngle, 0f, 0f);
	}
}
