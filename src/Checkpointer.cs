/*
 * Points a scene arrow at the next checkpoint. Start collects the checkpoint transforms, PointAt
 * turns the arrow every 0.05 s, and SetLast either advances the target or hides the arrow.
 */
using UnityEngine;

public class Checkpointer : MonoBehaviour
{
	private Transform[] cp;
	private Vector3 cpPosition;
	private int lookAtIndex;
	private Transform arrow;
	
	void Start ()
	{
		if (GameObject.Find("CheckpointArrow")) //make sure there is one in the level
		{
			arrow = GameObject.Find("CheckpointArrow").transform;
		}
		else
		{
			Debug.LogWarning("No Checkpoint Arrow found.");
		}

		int numOfCheckpoints = 0;
		// The result includes this object's own transform at index 0, plus all descendants. So the
		// checkpoint named 2 leads to cp[3].
		var children = GetComponentsInChildren<Transform>();
		foreach (var child in children)
		{
			numOfCheckpoints++;
		}

		cp = new Transform[numOfCheckpoints];
		
		numOfCheckpoints = 0;
		foreach (var child in children)
		{
			cp[numOfCheckpoints] = child;
			numOfCheckpoints++;
		}

		Debug.Log(cp.Length);


		InvokeRepeating("PointAt", 0.05f, 0.05f); //limit the updates to 20fps for optimization
	}
	
	private void PointAt ()
	{
		// Before the first SetLast, cpPosition is the zero vector, so the arrow turns toward the
		// world origin.
		if (lookAtIndex < cp.Length && arrow != null)
		{
		    var lookDirection = Quaternion.LookRotation(cpPosition - arrow.position);
			arrow.rotation = Quaternion.Slerp(arrow.rotation, lookDirection, 5f * Time.deltaTime);
		}
	}
	
	public void SetLast (int last)
	{
		// The index is stored even without an arrow, so PointAt's bounds check stays valid.
		lookAtIndex = last + 1;
		if (arrow == null) return;
		
		if (lookAtIndex < cp.Length)
		{
			cpPosition = cp[lookAtIndex].position;
			arrow.gameObject.SetActive(true);
		}
		else
		{
			arrow.gameObject.SetActive(false);
		}
	}
}
