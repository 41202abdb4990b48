/*
 * Shows this tick mark object for two seconds when showTickMark is called, then hides it again.
 */
using UnityEngine;
using System.Collections;

public class TickmarkScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void showTickMark()
	{
		StartCoroutine ("show");
	}

	IEnumerator show()
	{
		this.gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		this.gameObject.SetActive (false);
	}
}
