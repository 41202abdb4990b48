/*
 * Stops a TSSimpleCar when this trigger meets an AI_Stop marker. It finds the car's Rigidbody
 * three levels above the marker's collider and calls StopCarMovement on it.
 */
using UnityEngine;

public class AICarFollowSigns : MonoBehaviour {

    Rigidbody body;
    TSSimpleCar myCar;
    SAICSmartAICar myTriggerCar;
    bool StopCar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "AI_Stop")
        {
            // This throws if the collider has fewer than three ancestors or no Rigidbody there.
            body = col.transform.parent.parent.parent.GetComponent<Rigidbody>();
            myCar = null;
            if (body.GetComponent<TSSimpleCar>() != null)
            {
                myCar = body.GetComponent<TSSimpleCar>();
            }
            StopCar = true;
            if (myCar != null)
            {
                myCar.StopCarMovement();
            }
           
        }

    }

}
