/*
 * Exposes a single GameObject field, cam, with no per-frame behaviour.
 */
using UnityEngine;

public class CamEffect : MonoBehaviour {

    public GameObject cam;
	
	// Update is called once per frame
	void Update () {
	}
}
