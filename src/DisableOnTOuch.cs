/*
 * Hides this object's mesh once a Car-tagged collider enters its trigger.
 */
using UnityEngine;

public class DisableOnTOuch : MonoBehaviour 
{
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="Car")
		{
			this.gameObject.GetComponent<MeshRenderer>().enabled=false;
		}
	}
}
