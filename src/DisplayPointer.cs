using UnityEngine;
using System.Collections;

public class DisplayPointer : MonoBehaviour 
{
	public GameObject pointingArrows;
	Transform _object;
	bool lookat = false;

	void Start () 
	{
		this.pointingArrows.SetActive(false);
	}

	void Update () 
	{
		if(_object!=null && lookat)
			pointingArrows.transform.LookAt(_object.transform.position);
	}

	public void EnablePointer(Transform obj)
	{
		this.pointingArrows.SetActive(true);
		this._object=obj;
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
