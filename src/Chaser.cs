using UnityEngine;

public class Chaser : MonoBehaviour {

	CarCameras cam;

	void Start ()
	{	
		cam = FindObjectOfType<CarCameras>();
	}

	void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.tag=="wall")
		{	
			cam.stopCameraUpdate=true;
		}
	}
	void OnTriggerExit(Collider obj)
	{	
		if(obj.gameObject.tag=="wall")
		{
			cam.stopCameraUpdate=false;
		}
	}
}
