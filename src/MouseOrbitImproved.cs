/*
 * Orbits the camera around target from mouse drags while canRotate is set, or turns a platform
 * that holds the vehicle instead. Drag deltas are clamped horizontally, eased toward zero and
 * added into yaw x and pitch y, and pitch stays within yMinLimit and yMaxLimit. Separately, once a
 * Cars object is found, the local position eases each frame toward an offset chosen by carName,
 * with a fixed 14-degree tilt. ResetPos restores the local pose captured in Start.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour 
{
	public Transform target;
	Rigidbody rigidbody;
	public float distance = 5.0f;

	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float distanceMin = .5f;
	public float distanceMax = 15f;
	
	float x = 0.0f;
	float y = 0.0f;

	public bool canRotate;

	Vector3 delta = Vector3.zero;
	Vector3 lastPos = Vector3.zero;

	Quaternion rotation;
	public Transform center;
	public Transform rotationCenter;

	public bool rotatePlatform;

	public Transform platform;

	Vector3 negDistance;
	Vector3 position ;

	public Cars tempCar;

	Vector3 originalPos;
	Vector3 originalRot;

	// Use this for initialization
	void Start () 
	{
		negDistance = new Vector3(0.0f, 0.0f, -this.distance);
		
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		rigidbody=this.GetComponent<Rigidbody>();
		
		if (rigidbody != null)
		{
			rigidbody.freezeRotation = true;
		}

		originalPos = transform.localPosition;
		originalRot = transform.localEulerAngles;
	}

	void Update()
	{
		if(center!=null)
			center.eulerAngles = new Vector3(0,rotationCenter.eulerAngles.y,0);

		if(canRotate)
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				lastPos = Input.mousePosition;
			}	
			else if (Input.GetMouseButton(0))
			{
				// Drags in the bottom fifth of the screen are ignored, and delta keeps its last
				// value.
				if( Input.mousePosition.y>Screen.height/5)
				{
					delta = (Input.mousePosition - lastPos)*2;
					lastPos = Input.mousePosition;
				}
			}
			
			// Limits horizontal speed; for example, a delta.x of 80 becomes 30.
			float clampedX = Mathf.Clamp( delta.x, -30, 30);
			delta = new Vector3(clampedX, delta.y, delta.z);

			// With no touches, as with a mouse, this runs every frame and removes only a small
			// fraction of delta; at 60 fps each frame keeps about 99.8% of it.
			if (Input.touchCount==0 || Input.GetMouseButtonUp(0))
			{
				delta.x = Mathf.Lerp(delta.x, 0, 0.1f*Time.deltaTime);
				delta.y = Mathf.Lerp(delta.y, 0, 0.1f*Time.deltaTime);
			}
			
			x += delta.x* Time.deltaTime * 6f;
			y -= delta.y* Time.deltaTime * 3f;
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			rotation =Quaternion.Euler(y, x, 0);
			
			// Eases the orbit radius toward distance instead of snapping to it when distance
			// changes.
			negDistance = Vector3.Lerp(negDistance, new Vector3(0,0,-distance) ,2 *Time.deltaTime);
			
			if(!rotatePlatform)
			{
				position = rotation * negDistance + target.position;
				transform.rotation = rotation;
				transform.position = position;
			}
			else
			{

				// Reparents the found vehicle under the platform so that it turns with the
				// platform.
				if(FindObjectOfType<VehicleControl>()!=null)
				{
					FindObjectOfType<VehicleControl>().transform.parent = platform;
				}

				platform.rotation = rotation;

				platform.eulerAngles  = new Vector3(0,-platform.eulerAngles.y,0);
			}
		}

		// p stays zero for car names that are not listed, which eases the camera toward its
		// parent's origin.
		Vector3 p = Vector3.zero;
		if(null == tempCar)
		{
			tempCar = FindObjectOfType<Cars>();
		}
		else
		{
			if(tempCar.carName == "firetruck")
			{
				p = new Vector3(-5.64f,4.1f,-21.43f);
				
			}
			
			if(tempCar.carName == "Ambulance")
			{
				p = new Vector3(-5.64f,3.3f,-17.39f);
				
			}
			
			if(tempCar.carName == "Dodge_Charger_Police")
			{
				p = new Vector3(-5.64f,2.1f,-15.2f);
				
			}
			
			if(tempCar.carName == "GazTiger")
			{
				p = new Vector3(-5.64f,2.6f,-16.2f);
				
			}
			
			transform.localPosition = Vector3.Lerp(transform.localPosition, p , 2* Time.deltaTime);
			
			transform.localEulerAngles = new Vector3(14,0,0);
		}

	}

	public void ResetPos()
	{
		transform.localPosition = originalPos;
		transform.localEulerAngles = originalRot;
	}

	/// <summary>
	/// Wraps one full turn before clamping, so 370 becomes 10 and is then clamped into the range.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) 
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}

}
