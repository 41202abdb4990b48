/*
 * Halts this AI mover when an object tagged Car enters its trigger, and resumes it at speed 5 one
 * second after the car leaves; stopRotation is static, so all instances share it.
 */
using UnityEngine;
using System.Collections;

namespace SWS {
public class AiBehave : MonoBehaviour {
	private minimalMove _move;
	public static bool stopRotation=false;

	public bool fixedRotation;

	// Use this for initialization
	void Start ()
	{
		_move = gameObject.GetComponent<minimalMove> ();
		
		stopRotation = false;
			
	}

	void Update()
	{
		if (fixedRotation) {
			transform.localRotation = Quaternion.Euler (new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 0));
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car") {
			// Stopping the pending restart keeps the mover halted when a car leaves and re-enters
			// within the second.
			StopCoroutine ("startcar");
			stopRotation = true;
            _move.ChangeSpeed (0);
		}

	}

	void  OnTriggerExit (Collider col) {
		
			if (col.gameObject.tag == "Car") {
				StartCoroutine ("startcar");

			}
		
	}

	IEnumerator startcar()
	{
		yield return new WaitForSeconds(1);

		stopRotation = false;
		_move.ChangeSpeed (5);
		StopCoroutine ("startcar");
	}

}
}
