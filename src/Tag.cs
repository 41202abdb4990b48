/*
 * Moves this object toward a vehicle while the camera follows it, then hands the camera over to
 * the vehicle. LerpHeight steps the camera height to a target value in about ten increments.
 */
using UnityEngine;
using System.Collections;

public class Tag : MonoBehaviour {

	public CarCameras cam;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update () 
	{	
	}
	
	public IEnumerator LerpToVehicle(Transform to)
	{
		cam.target = transform;
		StartCoroutine(LerpHeight (cam.height,10));
		float speed = 1;
		while(Vector3.Distance(transform.position, to.position) >= 0.25f)
		{
			transform.position = Vector3.Lerp (transform.position, to.position, speed * Time.deltaTime);
			transform.rotation = Quaternion.Lerp(transform.rotation,to.rotation,speed * Time.deltaTime);
			// Because speed grows on each step, each step closes more of the remaining gap, and
			// the loop ends within 0.25 units.
			speed+=0.2f;
			yield return new WaitForSeconds(.01f);
		}
		cam.target = to;
	}

	public IEnumerator LerpHeight(float from, float to)
	{
		float difference = Mathf.Abs(from - to);

		// For example, going from 4 to 10 gives a step of 0.6, so the height rises in about ten
		// steps spaced 0.025 s apart.
		float step = difference / 10;

		if(to>from)
		{
			while(cam.height<to)
			{
				cam.height+=step;
				yield return new WaitForSeconds(0.025f);
			}
		}
		else if(to<from)
		{
			while(cam.height>to)
			{
				cam.height-=step;
				yield return new WaitForSeconds (0.025f);
			}
		}
	}
}
