// Stand-in for the vehicle kit's on-screen steering wheel (Steering), written from how src/ calls it.
// Nothing is drawn or touched: a host turns the wheel by setting wheelAngle (degrees, right positive;
// 0 = released), and GetAngle gives it normalized to -1..1 by maximumSteeringAngle.
using UnityEngine;

public class Steering : MonoBehaviour
{
	public float maximumSteeringAngle = 200f;
	public float wheelAngle;

	public float GetAngle()
	{
		return Mathf.Clamp(wheelAngle / maximumSteeringAngle, -1f, 1f);
	}
}
