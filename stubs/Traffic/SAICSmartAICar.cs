// Stand-in for the traffic kit's smart AI car (SAICSmartAICar), written from how src/ calls it. While
// enabled it drives toward the next waypoint of its waypointsContainer, facing it, at motorInput (which
// its AI sets to full while a waypoint is left, and to 0 after the last) times its top speed, and counts
// each waypoint it reaches in totalWaypointPassed. No physics is computed, so it moves its transform.
using UnityEngine;

public class SAICSmartAICar : MonoBehaviour
{
	const float TopSpeed = 10f, Reach = 2f;	// metres a second, metres

	public WaypointsContainer waypointsContainer;
	public float motorInput;
	public int totalWaypointPassed;

	void Update()
	{
		motorInput = totalWaypointPassed < waypointsContainer.waypoints.Count ? 1f : 0f;
		if (motorInput == 0f)
			return;
		Vector3 to = waypointsContainer.waypoints[totalWaypointPassed].position;
		if (Vector3.Distance(transform.position, to) < Reach)
		{
			totalWaypointPassed++;
			return;
		}
		transform.rotation = Quaternion.LookRotation(to - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, to, motorInput * TopSpeed * Time.deltaTime);
	}
}
