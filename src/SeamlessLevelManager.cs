/*
 * Streams scenes in and out as the car drives through trigger volumes, so the world changes
 * without a loading screen. Start adds the tunnel scene additively when no tunnel object is found.
 * Each trigger is configured by four flags. The create flags start coroutines that add the city or
 * road-sign scene only when its root object is missing, and the destroy flags schedule the
 * matching unload two seconds later. A trigger marked isFade instead saves the car's and camera's
 * pose and velocity in GameConstants, then replaces the whole level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SeamlessLevelManager : MonoBehaviour {

	/// <summary>
	/// Per-trigger switches set in the Inspector; several can be true at once, but isFade takes
	/// precedence and the others are skipped when it is set.
	/// </summary>
	public bool createCity, createRoadSigns, destroyCity, destroyRoadSigns,isFade;

	void Start ()
	{
		if (GameObject.Find ("HS_Tunnel_Part") == null)
		{
			Application.LoadLevelAdditiveAsync ("HS_TunnelPart");
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Car") {
			if (isFade) {
				print (FindObjectOfType<VehicleControl> ().transform.position);
				GameConstants.constants.keepPlayerStats = true;
				// The car's root transform is taken as two levels above the collider, so a
				// collider at another depth would store another object's pose.
				GameConstants.constants.playerPos = col.transform.parent.parent.position;
				GameConstants.constants.playerRot = col.transform.parent.parent.eulerAngles;
				GameConstants.constants.cameraPos = Camera.main.transform.position;
				GameConstants.constants.cameraRot = Camera.main.transform.eulerAngles;
				GameConstants.constants.playerVelocity = col.transform.parent.parent.GetComponent<Rigidbody> ().velocity;
				// LoadLevelAsync replaces every loaded scene, which is why player and camera state
				// are copied into GameConstants, with keepPlayerStats set, before it runs.
				Application.LoadLevelAsync ("cityday");
				Application.LoadLevelAdditive (140);
				return;
			}

			if (createCity) {
				StartCoroutine ("LoadCity");
			}
			if (createRoadSigns) {
				StartCoroutine ("LoadRoadSigns");
			}		
			if (destroyCity) {
				// Unloading is deferred two seconds through Invoke rather than done at the moment
				// of contact.
				Invoke ("DestroyCity", 2f);
			}
			if (destroyRoadSigns) {
				Invoke ("DestroyRoadSigns", 2f);
			}
		}
	}



	void DestroyCity ()
	{
		SceneManager.UnloadScene ("cityday");
		CancelInvoke ("DestroyCity");
	}

	void DestroyRoadSigns ()
	{
		SceneManager.UnloadScene ("roadsigns");
		CancelInvoke ("DestroyRoadSigns");
	}

	IEnumerator LoadCity ()
	{
		// Checking for the root object stops a second additive copy of the city from loading when
		// the trigger is entered again.
		if (GameObject.Find ("City") == null)
		{
			Application.LoadLevelAdditiveAsync ("cityday");
		}
		yield return new WaitForSeconds (0.01f);
	}

	IEnumerator LoadRoadSigns ()
	{
		if (GameObject.Find ("RoadSigns") == null)
		{
			Application.LoadLevelAdditiveAsync ("roadsigns");
		}
		yield return new WaitForSeconds (0.01f);
	}
}
