// Stand-in for the simple traffic car of the TS traffic kit (TSSimpleCar), written from how src/ calls
// it: StopCarMovement halts the car, zeroing its Rigidbody's velocity and spin.
using UnityEngine;

public class TSSimpleCar : MonoBehaviour
{
	public void StopCarMovement()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}
}
