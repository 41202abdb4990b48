/*
 * Drives a barrier's Animator from a car trigger, and isEntryStopper picks the entry or exit
 * clips. With autoOpen set, the barrier opens when a car enters and returns to its idle clip when
 * the car leaves. Without autoOpen, the barrier opens once and this trigger object is destroyed.
 */
using UnityEngine;

public class GatePassScript : MonoBehaviour {

	public GameObject exitpass;
	public bool autoOpen;


	public bool isEntryStopper;

	void Start () 
	{
		if (!isEntryStopper)
		{
			this.exitpass.GetComponent<Animator>().Play("idel");
		}else if(isEntryStopper)
		{
			this.exitpass.GetComponent<Animator>().Play("idel2");
		}
	} 

	void OnTriggerEnter(Collider col)
	{
		if (autoOpen)
		{
				if(col.gameObject.tag == "Car")
				{	
					if (!isEntryStopper)
					this.exitpass.GetComponent<Animator>().Play("Exit_Stoper_Animation");
					else if(isEntryStopper)
					this.exitpass.GetComponent<Animator>().Play("Entry_Stoper_Animation");
				}	
		}else if (!autoOpen)
		{
				if(col.gameObject.tag == "Car")
				{	
					this.exitpass.GetComponent<Animator>().Play(isEntryStopper ? "Entry_Stoper_Animation" : "Exit_Stoper_Animation");
					// Once the trigger is gone, later cars get no idle reset for a barrier that
					// does not open automatically.
					Destroy(this.gameObject);
				}
		}
	
	}
	void OnTriggerExit(Collider col)
	{
		if (autoOpen)
		{
			if(col.gameObject.tag == "Car")
			{	

				if (!isEntryStopper)
					this.exitpass.GetComponent<Animator>().Play("idel");
				else if(isEntryStopper)
					this.exitpass.GetComponent<Animator>().Play("idel2");


			}	
		}
	}
}
