using UnityEngine;

public class CheckpointCollision : MonoBehaviour {
	private Checkpointer cpr;
	
	void Start () {
		cpr = transform.GetComponentInParent<Checkpointer>();
	}
	
	void OnTriggerEnter (Collider c) {
		if (c.gameObject.tag == "Car")
		{
			cpr.SetLast(int.Parse(gameObject.name));
			Debug.Log("boom");
		}
	}
}
