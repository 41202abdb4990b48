// Stand-in for the path mover of the Simple Waypoint System kit (SWS.bezierMove), written from how
// src/ calls it. From Start its object travels its waypoints in order, in straight legs, facing the way
// it goes, and stops at the last one. speed is a time: the seconds one leg takes (AIController brakes
// by raising it); ChangeSpeed sets it.
using UnityEngine;

namespace SWS
{
	public class bezierMove : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
		public float speed = 5f;

		int leg;
		float t;

		public void ChangeSpeed(float value)
		{
			speed = value;
		}

		void Update()
		{
			if (leg + 1 >= waypoints.Length)
				return;
			Vector3 from = waypoints[leg].position;
			Vector3 to = waypoints[leg + 1].position;
			t += Time.deltaTime / speed;
			transform.position = Vector3.Lerp(from, to, t);
			if (to != from)
				transform.rotation = Quaternion.LookRotation(to - from);
			if (t >= 1f)
			{
				leg++;
				t -= 1f;
			}
		}
	}
}
