using UnityEngine;

public class DisableOnTOuch : MonoBehaviour 
{
	void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.tag=="Car")
		{
			this.gameObject.GetComponent<MeshRenderer>().enabled=false;
		}
	}
}
