using UnityEngine;

public class CorrectEntryForStop : MonoBehaviour {

	public StopSign myStop;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//------------------------------
	
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.tag == "Car"){
			
			myStop.collidedWithWrongSide = true;
		}
	}
}
