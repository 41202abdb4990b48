/*
 * Shows an arrow object aimed at a given target for five seconds after EnablePointer is called,
 * then hides it again.
 */
using UnityEngine;
using System.Collections;

public class DisplayPointer : MonoBehaviour 
{
	public GameObject pointingArrows;
	Transform target;
	bool lookat = false;

	void Start () 
	{
		this.pointingArrows.SetActive(false);
	}

	void Update () 
	{
		if(target!=null && lookat)
			pointingArrows.transform.LookAt(target.transform.position);
	}

	public void EnablePointer(Transform target)
	{
		this.pointingArrows.SetActive(true);
		this.target=target;
		// Restarting the string-named coroutine resets the five-second window when the pointer is
		// enabled again.
		StopCoroutine ("directToward");
		StartCoroutine ("directToward");
	}

	IEnumerator directToward()
	{
		lookat = true;
		yield return new WaitForSeconds(5f);
		lookat = false;
		this.pointingArrows.SetActive(false);
	}
}
