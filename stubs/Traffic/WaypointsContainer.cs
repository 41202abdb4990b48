// Stand-in for the route object of the traffic kit's smart AI car: the waypoints SAICSmartAICar drives
// through, in order.
using System.Collections.Generic;
using UnityEngine;

public class WaypointsContainer : MonoBehaviour
{
	public List<Transform> waypoints = new List<Transform>();
}
