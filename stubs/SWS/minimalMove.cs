// Stand-in for the minimal waypoint mover of the Simple Waypoint System kit (SWS.minimalMove), written
// from how src/ calls it. After StartMove (or from Start, with onStart) its object goes to each of its
// waypoints in turn at speed units a second, facing the way it goes, and stops at the last one.
// ChangeSpeed sets speed (0 halts it).
using UnityEngine;

namespace SWS
{
	public class minimalMove : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
		public float speed = 5f;
		public bool onStart;

		int next = -1;

		void Start()
		{
			if (onStart)
				StartMove();
		}

		public void StartMove()
		{
			next = 0;
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}

		void Update()
		{
			if (next < 0 || next >= waypoints.Length)
				return;
			Vector3 to = waypoints[next].position;
			if (to != transform.position)
				transform.rotation = Quaternion.LookRotation(to - transform.position);
			transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
			if (transform.position == to)
				next++;
		}
	}
}
