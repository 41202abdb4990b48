/*
 * Pauses the shared car camera's updating while this trigger overlaps a wall-tagged collider, and
 * resumes it when they separate.
 */
using UnityEngine;

public class Chaser : MonoBehaviour {

	CarCameras cam;

	void Start ()
	{	
		cam = FindObjectOfType<CarCameras>();
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="wall")
		{	
			cam.stopCameraUpdate=true;
		}
	}
	void OnTriggerExit(Collider col)
	{	
		if(col.gameObject.tag=="wall")
		{
			cam.stopCameraUpdate=false;
		}
	}
}
