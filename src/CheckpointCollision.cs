/*
 * Checkpoint trigger that reports its own number, parsed from the object name, to the parent
 * Checkpointer when a Car-tagged collider enters.
 */
using UnityEngine;

public class CheckpointCollision : MonoBehaviour {
	private Checkpointer checkpointer;
	
	void Start () {
		checkpointer = transform.GetComponentInParent<Checkpointer>();
	}
	
	void OnTriggerEnter (Collider c) {
		if (c.gameObject.tag == "Car")
		{
			// The object name must be an integer, or int.Parse throws.
			checkpointer.SetLast(int.Parse(gameObject.name));
			Debug.Log("boom");
		}
	}
}
