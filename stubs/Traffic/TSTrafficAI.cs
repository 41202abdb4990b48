// Stand-in for the TS traffic kit's AI driver (TSTrafficAI), written from how src/ calls it. Each
// FixedUpdate it asks the body it drives for its speed (UpdateCarSpeed) and hands back its orders
// (OnUpdateAI): full throttle below the cruise speed, full brake above it, no steering, and whether the
// body is upside down.
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
	public delegate void UpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
	public delegate void UpdateCarSpeedDelegate(out float carSpeed);

	const float CruiseSpeed = 1.5f;	// metres a second

	public UpdateAIDelegate OnUpdateAI;
	public UpdateCarSpeedDelegate UpdateCarSpeed;

	void FixedUpdate()
	{
		float carSpeed = 0f;
		if (UpdateCarSpeed != null)
			UpdateCarSpeed(out carSpeed);
		if (OnUpdateAI != null)
			OnUpdateAI(0f, carSpeed > CruiseSpeed ? 1f : 0f, carSpeed < CruiseSpeed ? 1f : 0f, transform.up.y < 0f);
	}
}
