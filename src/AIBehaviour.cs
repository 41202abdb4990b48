/*
 * Trigger detector under an AI car that keeps the car frozen, with its SAICSmartAICar disabled,
 * until something enters the trigger. The front detector stops the car while another car or an
 * AI_Stop marker is inside it, and restarts it on exit. A rear detector releases the car when a
 * car touches it. Update parks the car once it has passed every waypoint.
 */
using UnityEngine;

public class AIBehaviour : MonoBehaviour {

	public bool isFrontDetector;
    SAICSmartAICar myCar;
    private Rigidbody rigid;
	// Use this for initialization
	void Start () {
        myCar = transform.parent.GetComponent<SAICSmartAICar>();
        rigid = transform.parent.GetComponent<Rigidbody>();
        // Cars start fully frozen with no motor input; only a trigger event can release them.
        rigid.constraints = RigidbodyConstraints.FreezeAll;
        myCar.motorInput = 0;
        myCar.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        if(myCar != null && rigid != null && myCar.waypointsContainer != null && myCar.totalWaypointPassed >= myCar.waypointsContainer.waypoints.Count)
        {
            rigid.constraints = RigidbodyConstraints.FreezeAll;
            myCar.enabled = false;
        }
	}

    private void OnTriggerEnter(Collider col)
    {
        if(col.transform.parent != null && col.transform.parent.parent != null)
        if(col.gameObject.tag == "Car" || col.gameObject.name == "body")
        {
            // Only colliders whose grandparent carries a Rigidbody count as cars. For the front
            // detector the car is unfrozen but its driving script stays off, so it can still be
            // pushed.
            if (col.transform.parent.parent.GetComponent<Rigidbody>() != null)
            {
                if (isFrontDetector)
                {
                    rigid.constraints = RigidbodyConstraints.None;
                    myCar.enabled = false;
                }
                else
                {
                    rigid.constraints = RigidbodyConstraints.None;
                    myCar.enabled = true;
                }
            }

        }

        // This check runs after the block above, so for the front detector a "body" collider ends
        // up frozen even when the first branch has just unfrozen it.
        if(col.gameObject.name == "body" || col.gameObject.tag == "AI_Stop")
        {
            if (isFrontDetector)
            {
                rigid.constraints = RigidbodyConstraints.FreezeAll;
                myCar.enabled = false;
            }
        }

    }

    private void OnTriggerStay(Collider col)
    {
        // The freeze is applied again every physics step while a car stays inside, overriding any
        // release from other triggers.
        if (col.transform.parent != null && col.transform.parent.parent != null &&col.transform.parent.parent.GetComponent<Rigidbody>() != null && isFrontDetector)
        {
            rigid.constraints = RigidbodyConstraints.FreezeAll;
            myCar.enabled = false;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.transform.parent != null && col.transform.parent.parent != null && col.transform.parent.parent.GetComponent<Rigidbody>() != null && isFrontDetector)
        {
            myCar.enabled = true;
            rigid.constraints = RigidbodyConstraints.None;
        }

        if (col.gameObject.name == "body" || col.gameObject.tag == "AI_Stop")
        {
            if (isFrontDetector)
            {
                rigid.constraints = RigidbodyConstraints.None;
                myCar.enabled = true;
            }
        }

    }

}
